/*
 * Prompt raised when the ADC is switched on while the comparator uses its multiplexer.
 */
using System.Windows.Forms;

namespace WinAVR_Wizard
{
    public partial class errorADCAnalog : Form
    {
        public errorADCAnalog()
        {
            InitializeComponent();
        }
    }
}
