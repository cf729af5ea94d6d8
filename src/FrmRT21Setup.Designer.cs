namespace RT21_Setup
{
    partial class FrmRT21Setup
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rotorPort = new System.IO.Ports.SerialPort(this.components);
            this.cboPort = new System.Windows.Forms.ComboBox();
            this.cboBaud = new System.Windows.Forms.ComboBox();
            this.txtHeading = new System.Windows.Forms.TextBox();
            this.lblOffset = new System.Windows.Forms.Label();
            this.lblRXLed = new System.Windows.Forms.Label();
            this.btnCalibrateOrion = new System.Windows.Forms.Button();
            this.btnLoadFirmware = new System.Windows.Forms.Button();
            this.lblStatusOutput = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rotorPort
            // 
            this.rotorPort.ReadTimeout = 500;
            // 
            // cboPort
            // 
            this.cboPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPort.Location = new System.Drawing.Point(12, 12);
            this.cboPort.Name = "cboPort";
            this.cboPort.Size = new System.Drawing.Size(160, 21);
            this.cboPort.TabIndex = 0;
            this.cboPort.SelectedIndexChanged += new System.EventHandler(this.cboPort_SelectedIndexChanged);
            // 
            // cboBaud
            // 
            this.cboBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBaud.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cboBaud.Location = new System.Drawing.Point(190, 12);
            this.cboBaud.Name = "cboBaud";
            this.cboBaud.Size = new System.Drawing.Size(160, 21);
            this.cboBaud.TabIndex = 1;
            this.cboBaud.SelectedIndexChanged += new System.EventHandler(this.cboPort_SelectedIndexChanged);
            // 
            // txtHeading
            // 
            this.txtHeading.Location = new System.Drawing.Point(12, 47);
            this.txtHeading.Name = "txtHeading";
            this.txtHeading.ReadOnly = true;
            this.txtHeading.Size = new System.Drawing.Size(60, 20);
            this.txtHeading.TabStop = false;
            // 
            // lblOffset
            // 
            this.lblOffset.AutoSize = true;
            this.lblOffset.Location = new System.Drawing.Point(190, 50);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Text = "0";
            // 
            // lblRXLed
            // 
            this.lblRXLed.BackColor = System.Drawing.Color.DarkGreen;
            this.lblRXLed.Location = new System.Drawing.Point(320, 47);
            this.lblRXLed.Name = "lblRXLed";
            this.lblRXLed.Size = new System.Drawing.Size(30, 20);
            this.lblRXLed.Text = "RX";
            this.lblRXLed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCalibrateOrion
            // 
            this.btnCalibrateOrion.Location = new System.Drawing.Point(12, 85);
            this.btnCalibrateOrion.Name = "btnCalibrateOrion";
            this.btnCalibrateOrion.Size = new System.Drawing.Size(160, 23);
            this.btnCalibrateOrion.TabIndex = 2;
            this.btnCalibrateOrion.Text = "Calibrate Orion";
            this.btnCalibrateOrion.UseVisualStyleBackColor = true;
            this.btnCalibrateOrion.Click += new System.EventHandler(this.btnCalibrateOrion_Click);
            // 
            // btnLoadFirmware
            // 
            this.btnLoadFirmware.Location = new System.Drawing.Point(190, 85);
            this.btnLoadFirmware.Name = "btnLoadFirmware";
            this.btnLoadFirmware.Size = new System.Drawing.Size(160, 23);
            this.btnLoadFirmware.TabIndex = 3;
            this.btnLoadFirmware.Text = "Load Firmware";
            this.btnLoadFirmware.UseVisualStyleBackColor = true;
            this.btnLoadFirmware.Click += new System.EventHandler(this.btnLoadFirmware_Click);
            // 
            // lblStatusOutput
            // 
            this.lblStatusOutput.Location = new System.Drawing.Point(12, 120);
            this.lblStatusOutput.Name = "lblStatusOutput";
            this.lblStatusOutput.Size = new System.Drawing.Size(338, 20);
            // 
            // FrmRT21Setup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 150);
            this.Controls.Add(this.cboPort);
            this.Controls.Add(this.cboBaud);
            this.Controls.Add(this.txtHeading);
            this.Controls.Add(this.lblOffset);
            this.Controls.Add(this.lblRXLed);
            this.Controls.Add(this.btnCalibrateOrion);
            this.Controls.Add(this.btnLoadFirmware);
            this.Controls.Add(this.lblStatusOutput);
            this.Name = "FrmRT21Setup";
            this.Text = "RT21 Setup";
            this.Load += new System.EventHandler(this.FrmRT21Setup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.IO.Ports.SerialPort rotorPort;
        public System.Windows.Forms.ComboBox cboPort;
        public System.Windows.Forms.ComboBox cboBaud;
        public System.Windows.Forms.TextBox txtHeading;
        public System.Windows.Forms.Label lblOffset;
        private System.Windows.Forms.Label lblRXLed;
        private System.Windows.Forms.Button btnCalibrateOrion;
        private System.Windows.Forms.Button btnLoadFirmware;
        public System.Windows.Forms.Label lblStatusOutput;
    }
}
