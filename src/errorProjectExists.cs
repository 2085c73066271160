/*
 * Dialog asking whether to overwrite a same-named project, where OK overwrites.
 */
using System.Windows.Forms;

namespace WinAVR_Wizard
{
    public partial class errorProjectExists : Form
    {
        public errorProjectExists()
        {
            InitializeComponent();
        }
    }
}
