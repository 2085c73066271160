using System.Windows.Forms;

namespace WinAVR_Wizard
{
    public partial class formDebug : Form
    {
        /// <summary>
        /// A plain form whose constructor only builds its designer-made layout.
        /// </summary>
        public formDebug()
        {
            InitializeComponent();
        }
    }
}
