/*
 * Dialog telling the user the project folder could not be written.
 */
using System.Windows.Forms;

namespace WinAVR_Wizard
{
    public partial class errorAccessDenied : Form
    {
        public errorAccessDenied()
        {
            InitializeComponent();
        }
    }
}
