using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RT21_Setup.Tests
{
    /// <summary>
    /// The program started through its own Main, with the controller stand-in on Port when it is
    /// given options.
    /// </summary>
    public sealed class Rig : IDisposable
    {
        static int rigs = 0;
        // A link of its own, so that a stand-in still ending cannot answer for the next one.
        public readonly string Port = "/dev/ttyUSB" + (90 + rigs++);
        public FrmRT21Setup Form;
        readonly Process controller;
        readonly string log;

        /// <summary>
        /// A negative pid sends the signal to the whole process group; 15 is SIGTERM.
        /// </summary>
        [DllImport("libc")]
        static extern int kill(int pid, int signal);

        public Rig(string controllerOptions = null)
        {
            if (controllerOptions != null)
            {
                string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
                log = Path.GetTempPath() + Path.GetFileName(Port) + ".log";
                File.WriteAllText(log, "");
                // A process group of its own, so that Dispose ends socat with it.
                controller = Process.Start("setsid", $"sh -c \"exec bash {root}/stubs/controller {Port} {controllerOptions} > {log} 2>&1\"");
                WaitFor(() => ControllerOutput.Contains("controller "));
            }
            // Main takes no arguments; WinForms needs an STA thread, and a background one does not
            // keep the test process alive.
            Thread ui = new Thread(() => typeof(FrmRT21Setup).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            WaitFor(() => (Form = Application.OpenForms.OfType<FrmRT21Setup>().FirstOrDefault()) != null);
            // Invoke returns only once the UI thread has run the call, so the message loop is
            // running before a test starts.
            OnUI(() => 0);
        }

        public string ControllerOutput => File.ReadAllText(log);

        public T OnUI<T>(Func<T> action) => (T)Form.Invoke(action);

        public string Heading => OnUI(() => Form.txtHeading.Text);

        /// <summary>
        /// Checks ten times a second, so the default 20 gives 200 tries, then once more; a failure
        /// names the open forms, showing any dialog left waiting.
        /// </summary>
        public static void WaitFor(Func<bool> done, int seconds = 20)
        {
            for (int i = 0; i < seconds * 10 && !done(); i++) Thread.Sleep(100);
            Assert.True(done(), "timed out; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)));
        }

        /// <summary>
        /// Selecting the port runs the form's SelectedIndexChanged handler; a heading appearing
        /// shows that polling works.
        /// </summary>
        public void ChoosePort()
        {
            OnUI(() => Form.cboPort.SelectedItem = Port);
            WaitFor(() => Heading != "");
        }

        public void AssertPollingGoesOn()
        {
            OnUI(() => Form.txtHeading.Text = "");
            WaitFor(() => Heading != "");
        }

        /// <summary>Clicks without waiting for the handler, which may show a dialog.</summary>
        public static IAsyncResult Click(Form form, string button) =>
            form.BeginInvoke(new Action(((Button)form.Controls[button]).PerformClick));

        public static Form WaitForForm(string typeName)
        {
            Form found = null;
            WaitFor(() => (found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName)) != null);
            return found;
        }

        /// <summary>
        /// Setting DialogResult closes the modal box, as pressing its button would.
        /// </summary>
        public static void AnswerMessageBox(DialogResult answer)
        {
            Form box = WaitForForm("MessageBoxForm");
            box.Invoke(new Action(() => box.DialogResult = answer));
        }

        /// <summary>Types path into the file dialog and presses Open, or Cancel for null.</summary>
        public static void AnswerFileDialog(string path)
        {
            Form dialog = WaitForForm("DialogForm");
            dialog.Invoke(new Action(() =>
            {
                if (path != null)
                    dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == (path != null ? "Open" : "Cancel")).PerformClick();
            }));
        }

        public void Unplug()
        {
            kill(-controller.Id, 15);
            WaitFor(() => !File.Exists(Port));
        }

        public void Dispose()
        {
            try
            {
                OnUI(() => { Form.Close(); return 0; });
                WaitFor(() => Application.OpenForms.Count == 0);
            }
            finally
            {
                if (controller != null) kill(-controller.Id, 15);
            }
        }
    }
}
