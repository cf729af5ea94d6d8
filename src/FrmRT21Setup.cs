using System.Timers;
using System.Windows.Forms;
namespace RT21_Setup
{
    public partial class FrmRT21Setup : Form
    {
        /// <summary>
        /// Signature for marshalling label text updates from background threads onto the UI thread.
        /// </summary>
        private delegate void updateLabelTextDelegate(string newText);
    }
}
