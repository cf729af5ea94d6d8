namespace RT21_Setup
{
    partial class frmBootload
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBootload));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.upload = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblLoadFWinfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "\"Firmware|*.hex\"";
            // 
            // upload
            // 
            this.upload.Location = new System.Drawing.Point(153, 187);
            this.upload.Name = "upload";
            this.upload.Size = new System.Drawing.Size(75, 23);
            this.upload.TabIndex = 0;
            this.upload.Text = "Load FW";
            this.upload.UseVisualStyleBackColor = true;
            this.upload.Click += new System.EventHandler(this.upload_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(68, 227);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(261, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 1;
            // 
            // lblLoadFWinfo
            // 
            this.lblLoadFWinfo.AutoSize = true;
            this.lblLoadFWinfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadFWinfo.Location = new System.Drawing.Point(40, 9);
            this.lblLoadFWinfo.Name = "lblLoadFWinfo";
            this.lblLoadFWinfo.Size = new System.Drawing.Size(315, 160);
            this.lblLoadFWinfo.TabIndex = 2;
            this.lblLoadFWinfo.Text = resources.GetString("lblLoadFWinfo.Text");
            // 
            // frmBootload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 262);
            this.Controls.Add(this.lblLoadFWinfo);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.upload);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmBootload";
            this.Text = "Load Firmware";
            this.Load += new System.EventHandler(this.frmBootload_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBootload_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button upload;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblLoadFWinfo;
    }
}
