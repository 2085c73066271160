/*
 * Shows the about dialog and fills its version label from the running assembly's version number.
 */
using System.Windows.Forms;

namespace WinAVR_Wizard
{
    public partial class aboutBox : Form
    {
        public aboutBox()
        {
            InitializeComponent();
            labelVersion.Text = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
