/*
 * Checks that the private GenerateRegisters method turns the form's settings into register values
 * held in mainWizard fields, and that GenerateDebugDialog shows them. Each test opens a real form,
 * sets controls through the reflection helpers, calls the private method and reads the fields
 * back, so generation must come before any read.
 */
using System.Windows.Forms;
using WinAVR_Wizard;
using Xunit;

public class RegisterTests
{
    [Fact]
    public void RegistersFollowTheSettings()
    {
        using (var wizard = Wizard.Start())
        {
            wizard.Check("checkboxTimer1Enabled");             // Timer 0 stays off
            wizard.Pick("comboboxTimer1ClockFrequency", 2);    // clk/64: CS1 = 3
            wizard.Check("checkboxUSARTTransmitterEnabled");
            wizard.Pick("comboboxUARTDataBits", 4);            // 9 data bits, one stop bit
            wizard.Check("checkboxTimer2Enabled");
            wizard.Pick("comboboxTimer2ClockSource", 1);
            wizard.Check("checkboxINT2Enabled");
            wizard.Pick("comboboxINT2Trigger", 1);
            wizard.Check("checkboxADCEnabled");
            wizard.Pick("comboboxADCTrigger", 4);              // Timer1 compare match B: ADTS = 5
            wizard.Check("checkboxAnalogComparatorEnabled");
            // The register fields are asserted only after this call, so every check below depends
            // on it.
            wizard.Call("GenerateRegisters");
            // TCCR1 is kept as one 16-bit value; shifting right by 8 leaves the upper byte, where
            // the clk/64 choice is expected to show as CS1 = 3.
            Assert.Equal(0x03, wizard.Get<ushort>("TCCR1") >> 8);
            Assert.Equal(0x86, wizard.Get<byte>("UCSRC"));
            Assert.Equal(0x0C, wizard.Get<byte>("UCSRB"));
            Assert.Equal(0x08, wizard.Get<byte>("ASSR"));
            Assert.Equal(0x40, wizard.Get<byte>("MCUCSR"));
            Assert.Equal(0xA0, wizard.Get<byte>("SFIOR"));
            Assert.Equal(0x00, wizard.Get<byte>("ACSR"));

            // This second pass turns settings back off and checks that generation recomputes the
            // registers rather than keeping earlier bits: ASSR and MCUCSR drop to zero, and ACSR
            // goes from 0x00 to 0x80.
            wizard.Pick("comboboxTimer2ClockSource", 0);
            wizard.Pick("comboboxINT2Trigger", 0);
            wizard.Check("checkboxAnalogComparatorEnabled", false);
            wizard.Call("GenerateRegisters");
            Assert.Equal(0x00, wizard.Get<byte>("ASSR"));
            Assert.Equal(0x00, wizard.Get<byte>("MCUCSR"));
            Assert.Equal(0x80, wizard.Get<byte>("ACSR"));
        }
    }

    [Fact]
    public void DebugDialogShowsTheRegisterValues()
    {
        using (var wizard = Wizard.Start())
        {
            wizard.Type("inputboxDDRC", "0xF0");
            wizard.Check("checkboxTimer1Enabled");
            wizard.Type("textboxTimer1OCR1A", "0x1234");
            wizard.Check("checkboxWatchdogEnabled");
            wizard.Pick("comboboxWatchdogFrequency", 7);
            wizard.Call("GenerateRegisters");
            formDebug debug = null;
            // Answering clicks the dialog's accept button once it shows and keeps the form in
            // debug, so its labels can still be read after it closes.
            Wizard.Answering(() => wizard.Call("GenerateDebugDialog"), form => { debug = (formDebug)form; return form.AcceptButton; });
            Assert.Equal("0xF0", debug.label13.Text);
            Assert.Equal("0x1234", debug.label36.Text);
            Assert.Equal("0x0F", debug.label19.Text);
            Assert.Equal("0x80", debug.label72.Text);
        }
    }
}
