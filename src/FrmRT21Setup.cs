/*
 * Drives a serial rotor controller from a WinForms window. Choosing a port reopens rotorPort,
 * GetRotorData writes commands to it, and a background reader turns the replies into heading and
 * offset labels. On load the form starts the polling thread and the reader, plus a 100 ms timer
 * that advances two shared tick counters, which other classes reset and read to time their waits.
 * Background threads change controls only through UpdateOnUIThread. The firmware path stops
 * polling first, and it relies on RXeventForBoot to send raw bytes to InputChar instead of to
 * reply parsing.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
namespace RT21_Setup
{
    public partial class FrmRT21Setup : Form
    {
        private delegate void updateLabelTextDelegate(string newText);

        /// <summary>
        /// Cleared whenever the port changes and set only once a heading reply has been parsed.
        /// </summary>
        public bool OKRotor = false;
        public string versionName = "";
        public bool RXeventForBoot = false;
        /// <summary>
        /// Volatile so that other threads see each byte the reader stores. It holds only the latest
        /// byte, so a byte that is not read in time is overwritten by the next one.
        /// </summary>
        public volatile int InputChar = 0;
        Class_PollRotorThread pollRotor;
        // Counter 0 times the firmware loader's ACK wait, counter 1 the Orion calibration.
        readonly int[] ticks = new int[2];
        /// <summary>
        /// System.Timers raises Elapsed on a pool thread, so the counters advance off the UI
        /// thread. Each tick is a tenth of a second, so 30 ticks is about 3 seconds.
        /// </summary>
        readonly System.Timers.Timer tickTimer = new System.Timers.Timer(100);

        public FrmRT21Setup()
        {
            InitializeComponent();
            cboPort.Items.Add("none");
            cboPort.Items.AddRange(SerialPort.GetPortNames());
            cboPort.SelectedIndex = 0;
            // Index 0 is "none", so the change event raised by the line above returns before it
            // parses cboBaud.Text, which is set only here.
            cboBaud.SelectedItem = "9600";
        }

        private void FrmRT21Setup_Load(object sender, EventArgs e)
        {
            pollRotor = new Class_PollRotorThread(this);
            new Thread(pollRotor.RunPolling) { IsBackground = true }.Start();
            new Thread(ReadRotorPort) { IsBackground = true }.Start();
            tickTimer.Elapsed += tickTimer_Elapsed;
            tickTimer.Start();
        }

        /// <summary>
        /// Reopens rotorPort with the chosen port and rate; "none" leaves it closed.
        /// </summary>
        private void cboPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rotorPort.IsOpen) rotorPort.Close();
            OKRotor = false;
            if (cboPort.Text == "none") return;
            rotorPort.PortName = cboPort.Text;
            rotorPort.BaudRate = Int32.Parse(cboBaud.Text);
            rotorPort.RtsEnable = true;
            // WriteLine appends NewLine, so each command sent by GetRotorData ends with ';', the
            // same terminator the reader uses to split replies.
            rotorPort.NewLine = ";";
            try
            {
                rotorPort.Open();
            }
            catch (System.SystemException)
            {
                MessageBox.Show("Cannot Open Rotor Port");
            }
        }

        private void btnCalibrateOrion_Click(object sender, EventArgs e)
        {
            new Thread(new Class_OrionAutoCalThread(this).RunTheOrion) { IsBackground = true }.Start();
        }

        private void btnLoadFirmware_Click(object sender, EventArgs e)
        {
            // Polling stops before the modal loader opens; StartPolling is public so that it can
            // be resumed.
            StopPolling();
            new frmBootload(this).ShowDialog();
        }

        public void StopPolling()
        {
            pollRotor.StopPolling();
        }

        public void StartPolling()
        {
            pollRotor.StartPolling();
        }

        public void GetRotorData(string cmd)
        {
            try
            {
                if (rotorPort.IsOpen) rotorPort.WriteLine(cmd);
            }
            catch (System.SystemException)
            {
                // The port was closed under the write.
            }
        }

        /// <summary>
        /// Reads the controller a byte at a time. While RXeventForBoot is set each byte goes to
        /// InputChar; otherwise replies end with ';' and are "NAME,OFFSET" or the heading.
        /// </summary>
        private void ReadRotorPort()
        {
            string reply = "";
            while (true)
            {
                int rxByte = -1;
                try
                {
                    // ReadByte blocks until a byte arrives or the read times out, and returns -1
                    // at end of stream.
                    if (rotorPort.IsOpen) rxByte = rotorPort.ReadByte();
                }
                catch (System.SystemException)
                {
                    // Timed out, or the port was closed under the read.
                }
                if (rxByte < 0)
                {
                    // Closed, silent or gone: wait rather than spin.
                    Thread.Sleep(100);
                    continue;
                }
                // In boot mode a ';' is passed on as an ordinary byte, and any partial reply stays
                // buffered until boot mode ends.
                if (RXeventForBoot) InputChar = rxByte;
                else if (rxByte != ';') reply += (char)rxByte;
                else
                {
                    string[] fields = reply.Split(',');
                    // "V2,015" gives versionName "V2" and the offset "015". "123" has one field
                    // and becomes the heading, and so does any other field count, such as "a,b,c".
                    if (fields.Length == 2)
                    {
                        versionName = fields[0];
                        UpdateOnUIThread(delegate (string text) { lblOffset.Text = text; }, fields[1]);
                    }
                    else
                    {
                        UpdateOnUIThread(delegate (string text) { txtHeading.Text = text; }, reply);
                        OKRotor = true;
                    }
                    reply = "";
                }
            }
        }

        public void RXLed(string state)
        {
            UpdateOnUIThread(delegate (string text) { lblRXLed.BackColor = text == "on" ? Color.Lime : Color.DarkGreen; }, state);
        }

        private void UpdateOnUIThread(updateLabelTextDelegate update, string newText)
        {
            try
            {
                // Invoke blocks the caller until the UI thread has run the delegate.
                Invoke(update, newText);
            }
            catch (System.SystemException)
            {
                // The form has been closed.
            }
        }

        public string Convert_Head_Leadzeros(int heading)
        {
            // Pads to three digits, so 5 becomes "005". Values above 999 keep all their digits.
            return heading.ToString("000");
        }

        public void ResetTimer(int counter)
        {
            ticks[counter] = 0;
        }

        public int ElapsedTicks(int counter)
        {
            return ticks[counter];
        }

        private void tickTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Both counters run all the time; a caller measures an interval by calling ResetTimer
            // and then reading ElapsedTicks.
            ticks[0]++;
            ticks[1]++;
        }
    }
}
