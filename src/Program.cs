/*
 * Starts the setup window on an STA thread with visual styles enabled.
 */
using System;
using System.Windows.Forms;

namespace RT21_Setup
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FrmRT21Setup());
        }
    }
}
