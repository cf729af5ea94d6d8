/*
 * Polls the rotator in an endless loop that is meant to run on its own thread. Every 200 ms,
 * unless StopPoll is set, it sends a status command and then "R01" through mainForm.GetRotorData,
 * and sets the RX LED from mainForm.OKRotor. Other code pauses and resumes this loop through
 * StopPolling and StartPolling.
 */
namespace RT21_Setup
{
    class Class_PollRotorThread
    {
        FrmRT21Setup mainForm;
        public bool StopPoll;
        public string pollcmd;
        public Class_PollRotorThread(FrmRT21Setup form)
        {
            mainForm = form;
            StopPoll = false;
            // Default status command, replaced through SetPollCMD; it is ignored when versionName
            // is "DRC4".
            pollcmd = "BI1";
        }

        // set the StopPoll variable to true to pause the polling
        public void StopPolling()
        {
            StopPoll = true;
        }

        public void StartPolling()
        {
            StopPoll = false;
        }

        public void SetPollCMD(string command)
        {
            pollcmd = command;
        }

        public void RunPolling()
        {
            // No exit condition, so this runs until its thread is ended.
            while (true)
            {
                if (!StopPoll)
                { 
                   if (mainForm.versionName == "DRC4") mainForm.GetRotorData("AI1"); //If this is the DRC4, give it the short Status Read
                   else mainForm.GetRotorData(pollcmd);
                   mainForm.GetRotorData("R01");
                   if (mainForm.OKRotor == true)
                      mainForm.RXLed("on");
                   else
                      mainForm.RXLed("off");
               }
                // Also runs while paused, so a cleared StopPoll takes effect within about 200 ms.
                System.Threading.Thread.Sleep(200);
            }
        }
    }
}
