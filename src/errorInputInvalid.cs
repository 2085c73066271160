/*
 * Dialog reporting a register value that can't be parsed or doesn't fit.
 */
using System.Windows.Forms;

namespace WinAVR_Wizard
{
    public partial class errorInputInvalid : Form
    {
        public errorInputInvalid()
        {
            InitializeComponent();
        }
    }
}
