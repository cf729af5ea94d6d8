using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RT21_Setup.Tests
{
    public class JobTests
    {
        [Fact]
        public void MainWindowStarts()
        {
            using (Rig rig = new Rig())
                Assert.True(rig.OnUI(() => rig.Form.Visible && rig.Form.cboPort.Text == "none"));
        }

        [Theory]
        [InlineData("--offset 90", "180.0")]
        [InlineData("--name DRC4 --offset 90", "180")]
        public void PollingShowsHeadingOffsetAndRXLed(string options, string heading)
        {
            using (Rig rig = new Rig(options))
            {
                rig.ChoosePort();
                Rig.WaitFor(() => rig.OnUI(() => rig.Form.lblOffset.Text) == "90");
                // lblRXLed is private, so it is reached through the Controls collection.
                Rig.WaitFor(() => rig.OnUI(() => rig.Form.Controls["lblRXLed"].BackColor) == Color.Lime);
                Assert.Equal(heading, rig.Heading);

                rig.OnUI(() => rig.Form.cboPort.SelectedItem = "none");
                Assert.False(rig.Form.rotorPort.IsOpen);
                Rig.WaitFor(() => rig.OnUI(() => rig.Form.Controls["lblRXLed"].BackColor) == Color.DarkGreen);
            }
        }

        /// <summary>
        /// The centre is offset plus 180 wrapped into 0 to 359, so offset 180 ends at 0.0; the
        /// asserted AP1 target lies 14 past the centre and is zero-padded to three digits, as in
        /// 014.
        /// </summary>
        [Theory]
        [InlineData("0", "180.0")]
        [InlineData("180", "0.0")]
        public void OrionCalibrationEndsAtCentre(string offset, string heading)
        {
            using (Rig rig = new Rig("--offset " + offset))
            {
                rig.ChoosePort();
                Rig.WaitFor(() => rig.OnUI(() => rig.Form.lblOffset.Text) == offset);
                Rig.Click(rig.Form, "btnCalibrateOrion");
                Rig.AnswerMessageBox(DialogResult.OK);
                Rig.WaitFor(() => rig.OnUI(() => rig.Form.lblStatusOutput.Text) == "ORION: Auto Calibrate Complete", 120);
                // Polling, stopped while the heading is set, shows it once it goes on.
                Rig.WaitFor(() => rig.Heading == heading);
                Assert.Equal("", rig.OnUI(() => rig.Form.lblStatusOutput.Text));
                Assert.Contains("> AP1" + (offset == "0" ? "194" : "014"), rig.ControllerOutput);
            }
        }

        [Fact]
        public void OrionCancelSendsNothing()
        {
            using (Rig rig = new Rig(""))
            {
                rig.ChoosePort();
                Rig.Click(rig.Form, "btnCalibrateOrion");
                Rig.AnswerMessageBox(DialogResult.Cancel);
                System.Threading.Thread.Sleep(1000);
                rig.AssertPollingGoesOn();
                Assert.DoesNotContain("> WG", rig.ControllerOutput);
            }
        }

        const string Record = ":10000000000102030405060708090A0B0C0D0E0F78\n";

        /// <summary>
        /// Returns the pending upload click so a caller can wait for its handler with EndInvoke;
        /// 19200 is chosen so AssertPortRestored can check the port comes back at that rate.
        /// </summary>
        static IAsyncResult LoadFirmware(Rig rig, string hex, bool unplugged = false)
        {
            string path = Path.GetTempPath() + "rt21-test.hex";
            File.WriteAllText(path, hex);
            rig.OnUI(() => rig.Form.cboBaud.SelectedItem = "19200");
            rig.ChoosePort();
            if (unplugged) rig.Unplug();
            Rig.Click(rig.Form, "btnLoadFirmware");
            if (unplugged) Rig.AnswerMessageBox(DialogResult.OK);
            Rig.AnswerFileDialog(path);
            // A click dispatched by the file dialog's own message loop would find no file open.
            Form loader = Rig.WaitForForm("frmBootload");
            Rig.WaitFor(() => typeof(frmBootload).GetField("hexFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loader) != null);
            return Rig.Click(loader, "upload");
        }

        static void AssertPortRestored(Rig rig)
        {
            // The loader must be gone and the port reopened with the chosen baud rate and the ';'
            // line ending.
            Rig.WaitFor(() => Application.OpenForms.Count == 1);
            Assert.True(rig.Form.rotorPort.IsOpen);
            Assert.Equal(19200, rig.Form.rotorPort.BaudRate);
            Assert.Equal(";", rig.Form.rotorPort.NewLine);
        }

        [Fact]
        public void FirmwareLoadsRecordByRecord()
        {
            using (Rig rig = new Rig(""))
            {
                // The empty line is skipped; 145 bytes take the progress value past 100.
                LoadFirmware(rig, Record + "\n:10001000101112131415161718191A1B1C1D1E1F68\n" +
                    ":10002000202122232425262728292A2B2C2D2E2F58\n:00000001FF\n");
                AssertPortRestored(rig);
                Assert.Contains("boot: 3 records, 48 data bytes", rig.ControllerOutput);
                rig.AssertPollingGoesOn();
            }
        }

        [Fact]
        public void FirmwareWithBadChecksumEndsInAckTimeout()
        {
            using (Rig rig = new Rig(""))
            {
                LoadFirmware(rig, Record.Replace("0F78", "0F79") + ":00000001FF\n");
                Rig.AnswerMessageBox(DialogResult.OK);
                AssertPortRestored(rig);
                Assert.DoesNotContain("boot:", rig.ControllerOutput);
            }
        }

        [Fact]
        public void UnpluggedControllerStopsUploadAndClosesLoader()
        {
            using (Rig rig = new Rig(""))
            {
                IAsyncResult upload = LoadFirmware(rig, Record, true);
                // The first box reports the failed upload; EndInvoke waits until the click handler
                // has returned, and closing the loader then shows a second box.
                Rig.AnswerMessageBox(DialogResult.OK);
                rig.Form.EndInvoke(upload);
                Form loader = Rig.WaitForForm("frmBootload");
                IAsyncResult close = loader.BeginInvoke(new Action(loader.Close));
                Rig.AnswerMessageBox(DialogResult.OK);
                rig.Form.EndInvoke(close);
                Rig.WaitFor(() => Application.OpenForms.Count == 1);
            }
        }

        [Fact]
        public void CancelledFileDialogWithNoPortClosesLoader()
        {
            // No controller and no port: cancelling the file dialog must still close the loader.
            using (Rig rig = new Rig())
            {
                Rig.Click(rig.Form, "btnLoadFirmware");
                Rig.AnswerFileDialog(null);
                Rig.WaitFor(() => Application.OpenForms.Count == 1);
            }
        }
    }
}
