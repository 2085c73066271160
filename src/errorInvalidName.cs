/*
 * Dialog rejecting an empty project name or one unusable as a file name.
 */
using System.Windows.Forms;

namespace WinAVR_Wizard
{
    public partial class errorInvalidName : Form
    {
        public errorInvalidName()
        {
            InitializeComponent();
        }
    }
}
