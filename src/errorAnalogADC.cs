/*
 * Prompt raised when the comparator is routed to the ADC multiplexer while the ADC is on.
 */
using System.Windows.Forms;

namespace WinAVR_Wizard
{
    public partial class errorAnalogADC : Form
    {
        public errorAnalogADC()
        {
            InitializeComponent();
        }
    }
}
