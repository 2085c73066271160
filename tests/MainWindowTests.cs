/*
 * Exercises the main window's event handlers directly, without generating. Covered are device
 * changes that hide and restore device-specific controls, the clock frequency edit that rebuilds
 * every prescaler list, and the port boxes that redraw per-pin labels. Also covered are the
 * parsing of register entries, the enable checkboxes, and the prompts raised when the ADC and
 * analog comparator clash. Controls and fields are reached by name through the Wizard helper, and
 * any modal form is caught with Answering, which presses the form's accept button unless told
 * otherwise.
 */
using System.Linq;
using System.Windows.Forms;
using WinAVR_Wizard;
using Xunit;

public class MainWindowTests
{
    [Fact]
    public void ATmega8HidesWhatItLacksAndATmega16BringsItBack()
    {
        using (var wizard = Wizard.Start())
        {
            var lcdPorts = wizard.Get<ComboBox>("comboboxCLCDPort");
            // Timer0 and the graphic LCD are turned on first, so the switch to the ATmega8 acts on
            // enabled controls rather than ones already greyed out.
            wizard.Check("checkboxTimer0Enabled");
            wizard.Check("checkboxGLCDEnabled");
            wizard.Pick("comboboxDeviceName", 0);
            // Index 0 is the ATmega8: port A, pin C7, INT2 and Timer0's extra features are flagged
            // as missing, and their inputs are disabled.
            Assert.True(Wizard.Shown(wizard.C("noPortA")));
            Assert.False(wizard.C("inputboxDDRA").Enabled);
            Assert.True(Wizard.Shown(wizard.C("labelIOPortC7NotAvailable")));
            Assert.True(Wizard.Shown(wizard.C("labelINT2NotAvailable")));
            Assert.False(wizard.C("groupboxINT2").Enabled);
            Assert.True(Wizard.Shown(wizard.C("labelTimer0FeaturesNotAvailable")));
            Assert.False(wizard.C("comboboxTimer0Mode").Enabled);
            // The LCD port list shrinks to the two ports the ATmega8 offers, and the graphic LCD
            // moves to data B and control C, with port A disabled.
            Assert.Equal(new[] { "Port B", "Port D" }, lcdPorts.Items.Cast<string>());
            Assert.True(wizard.Get<RadioButton>("radiobuttonGLCDDataB").Checked);
            Assert.True(wizard.Get<RadioButton>("radiobuttonGLCDControlC").Checked);
            Assert.False(wizard.C("radiobuttonGLCDDataA").Enabled);

            // Back on the ATmega16 everything returns; Timer0 mode is enabled again because its
            // checkbox is still ticked.
            wizard.Pick("comboboxDeviceName", 1);
            Assert.False(Wizard.Shown(wizard.C("noPortA")));
            Assert.True(wizard.C("inputboxDDRA").Enabled);
            Assert.False(Wizard.Shown(wizard.C("labelINT2NotAvailable")));
            Assert.True(wizard.C("comboboxTimer0Mode").Enabled);
            Assert.Equal(4, lcdPorts.Items.Count);
            Assert.True(wizard.C("radiobuttonGLCDDataA").Enabled);
            // Data C and control B stay disabled because control already holds C and data holds B,
            // so no port serves both sides.
            Assert.False(wizard.C("radiobuttonGLCDDataC").Enabled);
            Assert.False(wizard.C("radiobuttonGLCDControlB").Enabled);
        }
    }

    [Fact]
    public void FrequencyEditRewritesTheClockLists()
    {
        using (var wizard = Wizard.Start())
        {
            // The box takes megahertz, so 16 gives 16000 kHz, and each list divides that by its
            // own prescalers, e.g. 16000/256 = 62.5 and 16000/1024 = 15.625 for Timer0.
            wizard.Type("textboxFrequency", "16");
            // The lists are rebuilt on leaving the box, so the leave handler is called by name.
            wizard.Call("textboxFrequency_Leave");
            Assert.Equal(new[] { "16000 kHz", "2000 kHz", "250 kHz", "62.5 kHz", "15.625 kHz" },
                wizard.Get<ComboBox>("comboboxTimer0ClockFrequency").Items.Cast<string>());
            // Timer1 index 3 is /256, Timer2 index 2 is /32 = 500, SPI index 0 is /4 = 4000, and
            // ADC index 6 is /128 = 125.
            Assert.Equal("62.5 kHz", wizard.Get<ComboBox>("comboboxTimer1ClockFrequency").Items[3]);
            Assert.Equal("500 kHz", wizard.Get<ComboBox>("comboboxTimer2ClockFrequency").Items[2]);
            Assert.Equal("4000 kHz", wizard.Get<ComboBox>("comboboxSPIFrequency").Items[0]);
            Assert.Equal("125 kHz", wizard.Get<ComboBox>("comboboxADCClock").Items[6]);

            wizard.Type("textboxFrequency", "");
            // An empty frequency raises the invalid-value dialog and leaves the lists as they were
            // for 16 MHz.
            Assert.IsType<errorInputInvalid>(Assert.Single(Wizard.Answering(() => wizard.Call("textboxFrequency_Leave"))));
            Assert.Equal("62.5 kHz", wizard.Get<ComboBox>("comboboxTimer0ClockFrequency").Items[3]);
        }
    }

    [Fact]
    public void PortEntriesRedrawThePinLabels()
    {
        using (var wizard = Wizard.Start())
        {
            foreach (string port in new[] { "A", "B", "C", "D" })
            {
                wizard.Type("inputboxDDR" + port, "3");          // decimal: pins 0 and 1 are outputs
                wizard.Type("inputboxPORT" + port, "0x05");      // hex: pins 0 and 2 set
                // Each direction label follows its DDR bit: 3 is binary 011, so pins 0 and 1 read
                // Output and pin 2 reads Input.
                Assert.Equal(new[] { "Output", "Output", "Input" }, new[] { 0, 1, 2 }.Select(i => wizard.C(port + i + "IO").Text));
                // Value labels combine both registers: PORT 0x05 is 0101, which with DDR 011 gives
                // pin 0 output high and pin 1 output low. Pin 2 is an input with its bit set
                // (Pullup), and pin 3 is an input with its bit clear (Pulldown).
                Assert.Equal(new[] { "HIGH", "LOW", "Pullup", "Pulldown" }, new[] { 0, 1, 2, 3 }.Select(i => wizard.C(port + i + "Val").Text));
                // FF with no prefix is taken as hex 255, turning every pin to output, so pin 7
                // reads Output and pin 2's set bit now reads HIGH.
                wizard.Type("inputboxDDR" + port, "FF");
                Assert.Equal("Output", wizard.C(port + "7IO").Text);
                Assert.Equal("HIGH", wizard.C(port + "2Val").Text);
            }
        }
    }

    [Fact]
    public void InvalidEntriesShowErrorInputInvalid()
    {
        using (var wizard = Wizard.Start())
        {
            // Pairs of an entry box and the field it stores into, covering 8-bit port registers
            // and 8- or 16-bit timer registers.
            var fields = new[] { "inputboxDDRA", "DDRA", "inputboxPORTB", "PORTB", "inputboxDDRC", "DDRC", "inputboxPORTD", "PORTD",
                                 "textboxTimer0TimerValue", "TCNT0", "textboxTimer0OCR", "OCR0", "textboxTimer1OCR1B", "OCR1B", "textboxTimer2OCR2", "OCR2" };
            for (int i = 0; i < fields.Length; i += 2)
            {
                wizard.Type(fields[i], "7");
                // 0x1FFFF is 131071, too big even for a 16-bit register, so every box must refuse
                // it with one error dialog.
                var shown = Wizard.Answering(() => wizard.Type(fields[i], "0x1FFFF"));
                Assert.IsType<errorInputInvalid>(Assert.Single(shown));
                Assert.Equal(7, System.Convert.ToInt32(wizard.Get<object>(fields[i + 1])));    // the value before the typo stays
            }
            Assert.Empty(Wizard.Answering(() => wizard.Type("inputboxPORTB", "")));              // cleared to type anew
            // Leaving the emptied box is what reports the error.
            Assert.IsType<errorInputInvalid>(Assert.Single(Wizard.Answering(() => wizard.Call("inputboxPORTB_Leave"))));
            // 300 is above 255 but fits the 16-bit ICR1, so no dialog appears.
            Assert.Empty(Wizard.Answering(() => wizard.Type("textboxTimer1ICR1", "300")));
            // A bare 0x prefix with no digits is reported when the box is left.
            wizard.Type("inputboxPORTC", "0x");
            Assert.IsType<errorInputInvalid>(Assert.Single(Wizard.Answering(() => wizard.Call("inputboxPORTC_Leave"))));
        }
    }

    [Fact]
    public void EnableCheckboxesEnableTheirSettings()
    {
        using (var wizard = Wizard.Start())
        {
            var pairs = new[] {
                new[] { "checkboxTimer0Enabled", "groupboxTimer0Settings" }, new[] { "checkboxTimer1Enabled", "groupboxTimer1Settings" },
                new[] { "checkboxTimer2Enabled", "groupboxTimer2Settings" }, new[] { "checkboxWatchdogEnabled", "comboboxWatchdogFrequency" },
                new[] { "checkboxUSARTReceiverEnabled", "checkboxUSARTReceiverInterrupt" },
                new[] { "checkboxUSARTTransmitterEnabled", "checkboxUSARTTransmitterInterrupt" },
                new[] { "checkboxSPIEnabled", "groupboxSPIProtocol" },
                new[] { "checkboxADCEnabled", "groupboxADCSettings" }, new[] { "checkboxINT0Enabled", "comboboxINT0Trigger" },
                new[] { "checkboxINT1Enabled", "comboboxINT1Trigger" }, new[] { "checkboxINT2Enabled", "comboboxINT2Trigger" },
                new[] { "checkboxCLCDEnabled", "groupboxCLCDPortSettings" }, new[] { "checkboxGLCDEnabled", "groupboxGLCDPortSettings" },
                new[] { "checkboxAnalogComparatorEnabled", "groupboxAnalogComparatorOptions" },
                new[] { "checkboxAnalogComparatorInterrupt", "groupboxAnalogComparatorInterruptType" } };
            // Every target starts disabled and becomes enabled once its checkbox is ticked; the
            // checkboxes are ticked in order and left on.
            foreach (var pair in pairs)
            {
                Assert.False(wizard.C(pair[1]).Enabled, pair[1]);
                wizard.Check(pair[0]);
                Assert.True(wizard.C(pair[1]).Enabled, pair[1]);
            }
            // The SPI slave option becomes usable along with the rest of the SPI settings.
            Assert.True(wizard.C("radiobuttonSPISlave").Enabled);
            var protocol = wizard.C("groupboxUARTProtocol");
            // The UART protocol group stays enabled while either direction is on, and greys out
            // only when both receiver and transmitter are off.
            wizard.Check("checkboxUSARTReceiverEnabled", false);
            Assert.True(protocol.Enabled);
            wizard.Check("checkboxUSARTTransmitterEnabled", false);
            Assert.False(protocol.Enabled);
            // Clock source index 2 disables the Timer1 frequency list.
            wizard.Pick("comboboxTimer1ClockSource", 2);
            Assert.False(wizard.C("comboboxTimer1ClockFrequency").Enabled);
            // Character count index 6 relabels pin 3 as the second enable line, EN2.
            wizard.Pick("comboboxCLCDChars", 6);
            Assert.Equal("EN2", wizard.C("labelCLCDPin3").Text);
        }
    }

    [Fact]
    public void AdcAndComparatorConflictKeepsTheChosenSide()
    {
        using (var wizard = Wizard.Start())
        {
            // Both checkboxes are set directly, so their change handlers, and any prompt those
            // raise, run as they do in the window.
            var adc = wizard.Get<CheckBox>("checkboxADCEnabled");
            var negative = wizard.Get<CheckBox>("checkboxAnalogComparatorNegativeInput");
            wizard.Check("checkboxAnalogComparatorEnabled");

            negative.Checked = true;                 // ADC on: OK keeps the ADC and clears the option
            Assert.IsType<errorADCAnalog>(Assert.Single(Wizard.Answering(() => adc.Checked = true)));
            Assert.True(adc.Checked && !negative.Checked);

            // Option ticked with the ADC on: OK turns the ADC off, Cancel clears the option
            Assert.IsType<errorAnalogADC>(Assert.Single(Wizard.Answering(() => negative.Checked = true)));
            Assert.True(!adc.Checked && negative.Checked);
            // Cancel on the ADC prompt switches the ADC back off, leaving the option ticked and
            // the ADC settings group disabled.
            Assert.IsType<errorADCAnalog>(Assert.Single(Wizard.Answering(() => adc.Checked = true, form => form.CancelButton)));
            Assert.True(!adc.Checked && negative.Checked);
            Assert.False(wizard.C("groupboxADCSettings").Enabled);
            negative.Checked = false;
            // With the option cleared, the ADC turns on without a prompt; ticking the option
            // afterwards and cancelling clears the option instead.
            adc.Checked = true;
            Assert.IsType<errorAnalogADC>(Assert.Single(Wizard.Answering(() => negative.Checked = true, form => form.CancelButton)));
            Assert.True(adc.Checked && !negative.Checked);
        }
    }
}
