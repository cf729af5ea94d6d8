/*
 * Uploads a .hex firmware file line by line over mainForm.rotorPort and shows progress. The
 * constructor reopens the port with the user's port and baud settings. Load asks for the file and
 * closes the form on cancel. upload_Click sends "B21;", reopens the port at 115200 baud, and sends
 * each ':' record, waiting for mainForm.InputChar to become 6 (ASCII ACK). FormClosing puts the
 * port back to the user settings with ";" as line terminator, clears RXeventForBoot, and resumes
 * polling, whichever way the form closes.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace RT21_Setup
{
    public partial class frmBootload : Form
    {
        StreamReader hexFile;
        FrmRT21Setup mainForm;
        int hexFileSize = 0;

        public frmBootload(FrmRT21Setup form)
        {
            InitializeComponent();

            mainForm = form;
            // "none" means no port was chosen, and the port is then left closed.
            if (mainForm.cboPort.Text != "none")
            {
                if(mainForm.rotorPort.IsOpen)mainForm.rotorPort.Close();
                mainForm.rotorPort.PortName = mainForm.cboPort.Text;
                mainForm.rotorPort.BaudRate = Int32.Parse(mainForm.cboBaud.Text);
                mainForm.rotorPort.RtsEnable = true;
                // WriteLine in upload_Click ends each record with this LF; FormClosing sets it
                // back to ";".
                mainForm.rotorPort.NewLine = "\n";
                try
                {
                    mainForm.rotorPort.Open();
                }
                catch (System.SystemException)
                {
                    MessageBox.Show("Cannot Open Rotor Port");
                }
            }
        }

        private void frmBootload_Load(object sender, EventArgs e)
        {
             OpenFileDialog fileToLoad = new OpenFileDialog();
             fileToLoad.FileName = "";
             fileToLoad.Filter = "RT-21 Firmware Files|*.hex";
             fileToLoad.Title = "Select a Firmware File (.hex)";
            // Call ShowDialog
             if(fileToLoad.ShowDialog() == DialogResult.OK)
              {
                  hexFile = new StreamReader(fileToLoad.FileName); 
                  // hexFileSize is the divisor for the progress value. An empty file yields no
                  // lines, so that division never runs with zero.
                  hexFileSize = (int)new FileInfo(fileToLoad.FileName).Length;
              } 
              else 
              {
                  try
                  {
                  // On cancel, hexFile stays null, which FormClosing checks before closing it.
                  Close();
                  }
                  catch (System.SystemException)
                  {
                      MessageBox.Show("CANCEL ERROR");
                  }
              }

        }

        private void upload_Click(object sender, EventArgs e)
        {
            if (mainForm.rotorPort.IsOpen) mainForm.rotorPort.Write("B21;");
            System.Threading.Thread.Sleep(100);
            if(mainForm.rotorPort.IsOpen)mainForm.rotorPort.Close();
            // Fixed bootload speed; FormClosing restores the baud from cboBaud.
            mainForm.rotorPort.BaudRate = 115200;
            System.Threading.Thread.Sleep(100);
            try
            {
                mainForm.rotorPort.Open();
            }
            catch (System.SystemException)
            {
                MessageBox.Show("Cannot Open Rotor Port");
                return;
            }
            // Set before any record is sent so replies are available through InputChar during the
            // upload.
            mainForm.RXeventForBoot = true;

            string inputLine = "";
            int i = 0;
            bool aborted = false;
            mainForm.rotorPort.WriteLine(":");
            System.Threading.Thread.Sleep(50);
            while ((inputLine = hexFile.ReadLine()) != null)
            {
               
                   // Only lines starting with ':' are sent; empty lines are skipped too.
                   if(inputLine.StartsWith(":"))
                   {
                       // Cleared before each record so an earlier ACK cannot satisfy this record's
                       // wait.
                       mainForm.InputChar = 0;
                        mainForm.rotorPort.WriteLine(inputLine);
                        // Timer 0 restarts per record; more than 20 ticks without an ACK aborts
                        // the whole upload.
                        mainForm.ResetTimer(0);
                        while (mainForm.InputChar != 6)
                        {
                            if (mainForm.ElapsedTicks(0) > 20)
                            {
                                MessageBox.Show("ACK Timeout");
                                // Closing runs FormClosing, which restores the port; aborted then
                                // ends the outer loop.
                                this.Close();
                                aborted = true;
                                break;
                            }
                            // In Intel HEX, index 8 is the low digit of the record type, and '1'
                            // marks the end-of-file record. Each ':' line must therefore have at
                            // least nine characters.
                            if (inputLine[8] == '1') break;//EOF record, don't need to wait for ACK, the ACK never comes
                         }
                        if (aborted) break;

                        i++;
                        // Gives a percentage when lines average 44 bytes: 500 lines of a
                        // 44,000-byte file give 50. Held at the Maximum of 100, which shorter
                        // lines would pass.
                        progressBar1.Value = Math.Min((i * 4400) / hexFileSize, progressBar1.Maximum);
                   }
            }
            // Reached after the last line or after an abort. A repeat Close after the ACK timeout
            // is handled by FormClosing's null check.
            hexFile.Close();
            Close();
                       
        }

        private void frmBootload_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mainForm.rotorPort.IsOpen) mainForm.rotorPort.Close();
            mainForm.rotorPort.PortName = mainForm.cboPort.Text;
            mainForm.rotorPort.BaudRate = Int32.Parse(mainForm.cboBaud.Text);
            mainForm.rotorPort.RtsEnable = true;
            mainForm.rotorPort.NewLine = ";";
            mainForm.RXeventForBoot = false;
            if (hexFile != null) hexFile.Close();
            try
            {
                // Reopened only when a port is chosen; a failed open shows a message and still
                // resumes polling.
                if (!mainForm.rotorPort.IsOpen && mainForm.cboPort.Text != "none") mainForm.rotorPort.Open();
            }
            catch (System.SystemException)
            {
                MessageBox.Show("Cannot Open Rotor Port");
            }
            mainForm.StartPolling();
        }
       
    }
}
