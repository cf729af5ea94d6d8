/*
 * Runs an automatic calibration of an Orion rotator, driven from a confirmation dialog, by sending
 * command strings through mainForm.GetRotorData and watching mainForm.txtHeading for movement. It
 * pauses polling, drives the rotator to one end twice, then commands a turn back and waits for the
 * heading to settle. If the heading settles in time, it sends a final heading value; otherwise it
 * shows an error. Motion is detected by sampling txtHeading two seconds apart, so polling must be
 * running during every wait loop for that text to change.
 */
using System;
using System.Windows.Forms;

namespace RT21_Setup
{
    class Class_OrionAutoCalThread
    {
        const string CR = "\r";
        FrmRT21Setup mainForm;
        public Class_OrionAutoCalThread(FrmRT21Setup form)
        {
            mainForm = form;
        }


        /// <summary>
        /// Blocks for many seconds through Thread.Sleep calls and updates mainForm labels directly
        /// while it runs.
        /// </summary>
        public void RunTheOrion()
        {
            DialogResult result = MessageBox.Show("Pressing OK will automatically calibrate your Orion to the center\nof its rotation.  Usually 0 or 180 depending on the OFFSET value\nDO NOT RUN THIS IF YOUR ROTATOR DOES NOT HAVE WORKING LIMIT SWITCHES", "Calibrate Orion", MessageBoxButtons.OKCancel);

            if (result == DialogResult.OK)
            {
                // Both values come from the offset label, so non-numeric text there throws in
                // Convert.ToInt32. With offset 0, AZVAL is 330 and COORDS is 30.
                int AZVAL = 330 + Convert.ToInt32(mainForm.lblOffset.Text);
                int COORDS = 30 + Convert.ToInt32(mainForm.lblOffset.Text);
                // Paused first so the poller's own GetRotorData calls don't interleave with the
                // commands sent here.
                mainForm.StopPolling();
                System.Threading.Thread.Sleep(250);
                mainForm.GetRotorData("WG04");
                System.Threading.Thread.Sleep(250);

                // Let's Find the limit switches
                for (int x = 1; x <= 2; x++)
                {
                  mainForm.GetRotorData("AW1" + mainForm.Convert_Head_Leadzeros(AZVAL));
                  System.Threading.Thread.Sleep(500);
                  mainForm.GetRotorData("AP1" + mainForm.Convert_Head_Leadzeros(COORDS) + CR);
                  // Timer 1 bounds each pass to 1800 ticks. Polling is restarted so txtHeading
                  // keeps updating while the loop samples it.
                  mainForm.ResetTimer(1);
                  mainForm.StartPolling();
                  while (mainForm.ElapsedTicks(1) < 1800)
                  {
                     if (x == 1) mainForm.lblStatusOutput.Text = "ORION: Finding CCW Limit Switch";
                     if (x == 2) mainForm.lblStatusOutput.Text = "ORION: Making sure we're at the CCW Limit switch";

                     string lastvalueread = mainForm.txtHeading.Text;
                     System.Threading.Thread.Sleep(2000);
                     // Equal samples two seconds apart are taken as the rotator having stopped.
                     if (lastvalueread == mainForm.txtHeading.Text)//When it stops moving we're at the CCW_limit switch
                     {
                        break;
                     }
                  }
                  // Polling is paused again before the next pass sends its commands.
                  mainForm.StopPolling();
                  System.Threading.Thread.Sleep(3000);
                }

                mainForm.lblStatusOutput.Text = "ORION: Found the CCW Limit Switch";
                mainForm.StopPolling();
                System.Threading.Thread.Sleep(3000);
                mainForm.GetRotorData("WG010");

                AZVAL = Convert.ToInt32(mainForm.lblOffset.Text);
                // Offset 200 gives 394, which the next line wraps to 34.
                COORDS = 194+(Convert.ToInt32(mainForm.lblOffset.Text));

                if (COORDS >= 360) COORDS -= 360;
                System.Threading.Thread.Sleep(250);
                mainForm.GetRotorData("AW1" + mainForm.Convert_Head_Leadzeros(AZVAL));
                System.Threading.Thread.Sleep(250);
                mainForm.GetRotorData("AP1" + mainForm.Convert_Head_Leadzeros(COORDS) + CR);

                // The polling loop reads OKRotor to switch the RX LED on.
                mainForm.OKRotor = true;
                mainForm.lblStatusOutput.Text = "ORION: Turning CW back to Center of Rotation, " + COORDS;
                mainForm.ResetTimer(1);
                // This value is used only by the success branch. Offset 0 gives 180, and offset
                // 200 gives 380, with no wrap applied.
                AZVAL += 180;
                mainForm.StartPolling();
                System.Threading.Thread.Sleep(1000);
                while (mainForm.ElapsedTicks(1) < 1200)
                {
                    string lastvalueread = mainForm.txtHeading.Text;
                    System.Threading.Thread.Sleep(2000);
                    if (lastvalueread==mainForm.txtHeading.Text)//When it stops moving we're here
                    {
                        break;
                    }
                }
                // Under the limit means the loop above ended by break on a settled heading, not by
                // running out of time.
                if (mainForm.ElapsedTicks(1) <= 1200)
                {
                    mainForm.lblStatusOutput.Text = "ORION: Recalibrating to Center "+AZVAL;
                    mainForm.StopPolling();
                    System.Threading.Thread.Sleep(1000);
                    mainForm.GetRotorData("AW1" + mainForm.Convert_Head_Leadzeros(AZVAL));
                    System.Threading.Thread.Sleep(250);
                    mainForm.lblStatusOutput.Text = "ORION: Auto Calibrate Complete";
                    System.Threading.Thread.Sleep(2000);
                    mainForm.lblStatusOutput.Text = "";
                }
                else
                {
                    // On timeout, two empty commands are sent 200 ms apart before the error
                    // dialog.
                    mainForm.GetRotorData("");
                    System.Threading.Thread.Sleep(200);
                    mainForm.GetRotorData("");
                    result = MessageBox.Show("Calibration Error - Stopped!", "Calibrate Orion", MessageBoxButtons.OK);
                    if (result == DialogResult.OK)
                    {
                        //do nothing
                    }
             
                }
            }
            else
            {
                //do nothing
            }
            // Reached on every path, including Cancel, so polling ends up running whatever its
            // earlier state.
            mainForm.StartPolling();
        }
    }
}
