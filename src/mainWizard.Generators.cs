/*
 * Backs the wizard form: change handlers gray out option controls whose feature is off, stop the
 * ADC and the comparator's negative-input option from being on together, and keep the graphic
 * LCD's data and control ports from being the same port. GenerateRegisters turns the form's
 * settings into the class's register fields, clearing each one before OR-ing in bit fields.
 * GenerateDebugDialog, GenerateInitC and GenerateProjectC read whatever values those fields last
 * held, so GenerateRegisters has to run first for their output to match the form. The other
 * Generate methods return file text as strings, most of them opening with the comment block from
 * GenerateHeader: project and workspace files in the format radiobuttonProjectIDE4 picks,
 * includes.h, init.h, init.c, and a main C file with an empty handler for each enabled interrupt.
 */
using System;
using System.Windows.Forms;
using System.Reflection;


namespace WinAVR_Wizard
{
    public partial class mainWizard : Form
    {
        /// <summary>
        /// The protocol group, the interrupt box and the master/slave choice follow the enable
        /// checkbox, so they are grayed out while SPI is off; GenerateRegisters reads SPI settings
        /// only when it is on.
        /// </summary>
        private void checkboxSPIEnabled_CheckedChanged(object sender, EventArgs e)
        {
            groupboxSPIProtocol.Enabled = checkboxSPIEnabled.Checked;
            checkboxSPIInterrupt.Enabled = checkboxSPIEnabled.Checked;

            labelSPIModuleType.Enabled = checkboxSPIEnabled.Checked;
            radiobuttonSPIMaster.Enabled = checkboxSPIEnabled.Checked;
            radiobuttonSPISlave.Enabled = checkboxSPIEnabled.Checked;
        }

        /// <summary>
        /// Turning on the ADC while the comparator's negative-input option is on asks the user,
        /// through errorADCAnalog, which of the two to keep, because both write to SFIOR in
        /// GenerateRegisters and the form treats them as exclusive.
        /// </summary>
        private void checkboxADCEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (checkboxADCEnabled.Checked == true && checkboxAnalogComparatorNegativeInput.Checked == true)
            {
                errorADCAnalog error = new errorADCAnalog();
                error.ShowDialog();
                // Cancel turns the ADC back off; any other result keeps it and clears the
                // negative-input option instead. Either assignment re-enters the matching
                // CheckedChanged handler, where the conflict test is now false, so no second
                // dialog appears.
                if (error.DialogResult == DialogResult.Cancel)
                    checkboxADCEnabled.Checked = false;
                else
                    checkboxAnalogComparatorNegativeInput.Checked = false;            
            }
            // Runs after the dialog so that the settings group follows the box's final state,
            // which is off when Cancel was chosen.
            groupboxADCSettings.Enabled = checkboxADCEnabled.Checked;
        }

        /// <summary>
        /// Only the INT0 label and trigger list are grayed out; GenerateRegisters also reads the
        /// trigger index only when this box is checked.
        /// </summary>
        private void checkboxINT0Enabled_CheckedChanged(object sender, EventArgs e)
        {
            labelINT0.Enabled = checkboxINT0Enabled.Checked;
            comboboxINT0Trigger.Enabled = checkboxINT0Enabled.Checked;
        }

        private void checkboxINT1Enabled_CheckedChanged(object sender, EventArgs e)
        {
            labelINT1.Enabled = checkboxINT1Enabled.Checked;
            comboboxINT1Trigger.Enabled = checkboxINT1Enabled.Checked;
        }

        private void checkboxINT2Enabled_CheckedChanged(object sender, EventArgs e)
        {
            labelINT2.Enabled = checkboxINT2Enabled.Checked;
            comboboxINT2Trigger.Enabled = checkboxINT2Enabled.Checked;
        }

        /// <summary>
        /// Only the port group follows this box; the same box decides whether GenerateIncludesH,
        /// GenerateInitC and the project files emit the character LCD defines, lcdInit call and lcd
        /// files.
        /// </summary>
        private void checkboxCLCDEnabled_CheckedChanged(object sender, EventArgs e)
        {
            groupboxCLCDPortSettings.Enabled = checkboxCLCDEnabled.Checked;            
        }

        /// <summary>
        /// Index 6 is the size for which GenerateIncludesH writes LCD_TWO_CONTROLLERS 1, so the
        /// labels switch to two enable lines and a different connector pin numbering; every other
        /// index uses the single-controller labels.
        /// </summary>
        private void comboboxCLCDChars_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboboxCLCDChars.SelectedIndex)
            {
                case 6:
                    {
                        labelCLCDPin2.Text = "EN1";
                        labelCLCDPin3.Text = "EN2";
                        labelCLCDPinNo0.Text = "Pin 11";
                        labelCLCDPinNo1.Text = "Pin 10";
                        labelCLCDPinNo2.Text = "Pin 9";
                        labelCLCDPinNo3.Text = "Pin 15";
                        labelCLCDPinNo4.Text = "Pin 4";
                        labelCLCDPinNo5.Text = "Pin 3";
                        labelCLCDPinNo6.Text = "Pin 2";
                        labelCLCDPinNo7.Text = "Pin 1";
                        break;
                    }
                default:
                    {
                        labelCLCDPin2.Text = "EN";
                        labelCLCDPin3.Text = "Free";
                        labelCLCDPinNo0.Text = "Pin 4";
                        labelCLCDPinNo1.Text = "Pin 5";                        
                        labelCLCDPinNo2.Text = "Pin 6";
                        // Left blank to go with the Free label set on labelCLCDPin3 just above.
                        labelCLCDPinNo3.Text = "";
                        labelCLCDPinNo4.Text = "Pin 11";                      
                        labelCLCDPinNo5.Text = "Pin 12";
                        labelCLCDPinNo6.Text = "Pin 13";
                        labelCLCDPinNo7.Text = "Pin 14";
                        break;
                    }
            }
        }

        /// <summary>
        /// Grays out the control-port radio for whichever port is picked for data, so the two LCD
        /// buses cannot share a port; GLCDControlPortChanged does the same in the other direction.
        /// </summary>
        private void GLCDDataPortChanged()
        {
            // On ATmega8 the Enabled state of the port A control radio is left as it is; the
            // comment in GenerateInitC notes that the ATmega8 has no port A.
            if (String.Compare(comboboxDeviceName.Text, "ATmega8") != 0)
                radiobuttonGLCDControlA.Enabled = !radiobuttonGLCDDataA.Checked;
            radiobuttonGLCDControlB.Enabled = !radiobuttonGLCDDataB.Checked;
            radiobuttonGLCDControlC.Enabled = !radiobuttonGLCDDataC.Checked;
            radiobuttonGLCDControlD.Enabled = !radiobuttonGLCDDataD.Checked;
        }

        private void GLCDControlPortChanged()
        {
            if (String.Compare(comboboxDeviceName.Text, "ATmega8") != 0)
                radiobuttonGLCDDataA.Enabled = !radiobuttonGLCDControlA.Checked;
            radiobuttonGLCDDataB.Enabled = !radiobuttonGLCDControlB.Checked;
            // In this direction the port C data radio is also left untouched on ATmega8, along
            // with port A above.
            if (String.Compare(comboboxDeviceName.Text, "ATmega8") != 0)
                radiobuttonGLCDDataC.Enabled = !radiobuttonGLCDControlC.Checked;
            radiobuttonGLCDDataD.Enabled = !radiobuttonGLCDControlD.Checked;
        }

        /// <summary>
        /// A click raises CheckedChanged for both the radio losing and the radio gaining the check,
        /// so the helper runs twice; because it recomputes every radio from the current Checked
        /// states, the last run leaves them matching the final selection.
        /// </summary>
        private void radiobuttonGLCDDataA_CheckedChanged(object sender, EventArgs e)
        {
            GLCDDataPortChanged();
        }

        private void radiobuttonGLCDDataB_CheckedChanged(object sender, EventArgs e)
        {
            GLCDDataPortChanged();
        }

        private void radiobuttonGLCDDataC_CheckedChanged(object sender, EventArgs e)
        {
            GLCDDataPortChanged();
        }

        private void radiobuttonGLCDDataD_CheckedChanged(object sender, EventArgs e)
        {
            GLCDDataPortChanged();
        }

        /// <summary>
        /// Same pattern for the control-port radios, which update the data-port radios instead.
        /// </summary>
        private void radiobuttonGLCDControlA_CheckedChanged(object sender, EventArgs e)
        {
            GLCDControlPortChanged();
        }

        private void radiobuttonGLCDControlB_CheckedChanged(object sender, EventArgs e)
        {
            GLCDControlPortChanged();
        }

        private void radiobuttonGLCDControlC_CheckedChanged(object sender, EventArgs e)
        {
            GLCDControlPortChanged();
        }

        private void radiobuttonGLCDControlD_CheckedChanged(object sender, EventArgs e)
        {
            GLCDControlPortChanged();
        }

        /// <summary>
        /// The port group follows this box; the same box decides whether the ks0108 and glcd files,
        /// the GLCD defines and the glcdInit call are generated.
        /// </summary>
        private void checkboxGLCDEnabled_CheckedChanged(object sender, EventArgs e)
        {
            groupboxGLCDPortSettings.Enabled = checkboxGLCDEnabled.Checked;
        }

        private void checkboxAnalogComparatorEnabled_CheckedChanged(object sender, EventArgs e)
        {
            groupboxAnalogComparatorOptions.Enabled = checkboxAnalogComparatorEnabled.Checked;
        }

        /// <summary>
        /// The edge choice only matters with the interrupt on: GenerateRegisters reads the falling
        /// and rising radios only inside its interrupt branch.
        /// </summary>
        private void checkboxAnalogComparatorInterrupt_CheckedChanged(object sender, EventArgs e)
        {
            groupboxAnalogComparatorInterruptType.Enabled = checkboxAnalogComparatorInterrupt.Checked;
        }

        /// <summary>
        /// Mirror of the ADC handler using errorAnalogADC, but here OK turns the ADC off and any
        /// other result clears the negative-input option. Each assignment re-enters a handler whose
        /// conflict test is then false.
        /// </summary>
        private void checkboxAnalogComparatorNegativeInput_CheckedChanged(object sender, EventArgs e)
        {
            if (checkboxAnalogComparatorNegativeInput.Checked == true && checkboxADCEnabled.Checked == true)
            {
                errorAnalogADC error = new errorAnalogADC();
                error.ShowDialog();
                if (error.DialogResult == DialogResult.OK)
                    checkboxADCEnabled.Checked = false;
                else
                    checkboxAnalogComparatorNegativeInput.Checked = false;                
            }
        }

        /// <summary>
        /// Rebuilds the timer, watchdog, USART, SPI, ADC, external-interrupt and comparator
        /// register fields: each block first zeroes its registers and then ORs in bit fields taken
        /// from checkboxes, radios and list indices, so the item order in each list decides the
        /// codes written. TIMSK is zeroed once at the top because all three timers set bits in it.
        /// SFIOR is zeroed in the ADC block and later also receives the comparator's bit, so the
        /// comparator block has to stay after the ADC block.
        /// </summary>
        private void GenerateRegisters()
        {
            // Timer Interrupt Mask Register
            TIMSK = 0;

            // 8-bit timer 0
            TCCR0 = 0;              // Timer Control Register 0
            // With the internal source, frequency index n gives clock-select code n + 1, so index
            // 0 gives 1. Any other source index n gives n + 5, so source 1 gives 6 and source 2
            // gives 7; code 0 is never written while the timer is enabled.
            if (checkboxTimer0Enabled.Checked == true)
            {
                // Clock Select Bits (Prescaler)
                if (comboboxTimer0ClockSource.SelectedIndex == 0)
                    TCCR0 |= (byte)(comboboxTimer0ClockFrequency.SelectedIndex + 1);
                else
                    TCCR0 |= (byte)(comboboxTimer0ClockSource.SelectedIndex + 5);

                // Waveform Generation Mode
                if (comboboxTimer0Mode.SelectedIndex > 1)
                {
                    // Bits 6 and 3 are the two mode bits: index 1 sets only bit 3 (0x08), index 2
                    // sets both (0x48), index 3 and up set only bit 6 (0x40), and index 0 sets
                    // neither.
                    TCCR0 |= 0b01000000;
                    if (comboboxTimer0Mode.SelectedIndex == 2)
                        TCCR0 |= 0b00001000;
                }
                else if (comboboxTimer0Mode.SelectedIndex == 1)
                    TCCR0 |= 0b00001000;

                // Compare Match Output Mode
                TCCR0 |= (byte)(comboboxTimer0Output.SelectedIndex << 4);

                // Enable Flags
                if (checkboxTimer0Overflow.Checked == true)
                    TIMSK |= 0b00000001;
                // TIMSK bits are split by timer: timer 0 uses bits 0-1, timer 1 bits 2-5 and timer
                // 2 bits 6-7, so the blocks OR into it without overlapping.
                if (checkboxTimer0CompareMatch.Checked == true)
                    TIMSK |= 0b00000010;
            }

            // 16-bit timer 1
            TCCR1 = 0;
            // TCCR1 holds two 8-bit registers in one value; GenerateInitC writes the low byte as
            // TCCR1A and the high byte as TCCR1B, so the clock-select code, computed as for timer
            // 0, is shifted into bits 8-10.
            if (checkboxTimer1Enabled.Checked == true)
            {
                // Clock Select Bits (Prescaler)
                if (comboboxTimer1ClockSource.SelectedIndex == 0)
                    TCCR1 |= (UInt16)((comboboxTimer1ClockFrequency.SelectedIndex + 1) << 8);
                else
                    TCCR1 |= (UInt16)((comboboxTimer1ClockSource.SelectedIndex + 5) << 8);

                // List indices above 12 move up by one, so mode code 13 is never produced: index
                // 13 gives 14 and index 14 gives 15.
                UInt16 Mode = (UInt16)comboboxTimer1Mode.SelectedIndex;
                if (Mode > 12)
                    Mode++;

                // Spreads the 4-bit mode over both bytes: mode bits 3 and 2 go to bits 12 and 11
                // (bits 4 and 3 of the high byte), and mode bits 1 and 0 stay in bits 1 and 0 of
                // the low byte. Index 13 becomes mode 14 (binary 1110), giving 0x1000 | 0x0800 |
                // 0x0002 = 0x1802.
                TCCR1 |= (UInt16)(((Mode / 8) << 12) | (((Mode % 8) / 4) << 11) | (((Mode % 4) / 2) << 1) | (Mode % 2));

                // Compare Match Output Mode
                TCCR1 |= (UInt16)((comboboxTimer1OutputA.SelectedIndex << 6) | (comboboxTimer1OutputB.SelectedIndex << 4));

                // Input Capture Settings
                if (checkboxTimer1NoiseCancel.Checked == true)
                    TCCR1 |= 0b1000000000000000;
                // The input capture settings also sit in the high byte: bits 15 and 14 of TCCR1
                // become bits 7 and 6 of TCCR1B.
                if (checkboxTimer1RisingEdge.Checked == true)
                    TCCR1 |= 0b0100000000000000;

                // Enable Flags
                if(checkboxTimer1Overflow.Checked == true)
                    TIMSK |= 0b00000100;
                if(checkboxTimer1InputCapture.Checked == true)
                    TIMSK |= 0b00100000;
                // Compare A uses bit 4 and compare B bit 3, which is why GenerateProjectC pairs
                // 0x10 with TIMER1_COMPA_vect and 0x08 with TIMER1_COMPB_vect.
                if(checkboxTimer1CompareA.Checked == true)
                    TIMSK |= 0b00010000;
                if(checkboxTimer1CompareB.Checked == true)
                    TIMSK |= 0b00001000;
            }

            // 8-bit timer 2
            TCCR2 = 0;
            // ASSR is cleared together with TCCR2, so a disabled timer 2 keeps no asynchronous bit
            // from an earlier run.
            ASSR = 0;
            if (checkboxTimer2Enabled.Checked == true)
            {
                // Only source index 1 sets ASSR bit 3. Unlike timers 0 and 1, the clock-select
                // code below is always frequency index + 1, whatever the source.
                if (comboboxTimer2ClockSource.SelectedIndex == 1)
                    ASSR |= 0b00001000;         // External Timer

                // Clock Select Bits (Prescaler)
                TCCR2 |= (byte)(comboboxTimer2ClockFrequency.SelectedIndex + 1);

                // Waveform Generation Mode
                byte Mode = (byte)comboboxTimer2Mode.SelectedIndex;
                // Mode index bit 1 goes to TCCR2 bit 3 and bit 0 goes to bit 6: index 1 gives
                // 0x40, index 2 gives 0x08 and index 3 gives 0x48.
                TCCR2 |= (byte)((Mode / 2) << 3 | ((Mode % 2) << 6));

                // Compare Match Output Mode
                TCCR2 |= (byte)(comboboxTimer2Output.SelectedIndex << 4);

                // Enable Flags
                if (checkboxTimer2Overflow.Checked == true)
                    TIMSK |= 0b01000000;
                if (checkboxTimer2CompareMatch.Checked == true)
                    TIMSK |= 0b10000000;
            }


            // Watchdog Timer
            WDTCR = 0;              // Watchdog Timer Register
            // Bit 3 turns the watchdog on, and the frequency index goes straight into bits 0-2, so
            // index 5 yields 0x0D.
            if (checkboxWatchdogEnabled.Checked == true)
            {
                WDTCR |= 1 << 3;
                WDTCR |= (byte)comboboxWatchdogFrequency.SelectedIndex;
            }


            /* -- UART -- */
            UCSRA = 0;
            UCSRB = 0;
            UCSRC = 0;
            UBRR = 0;               // Baud Rate Register

            // Setup UART options
            if (checkboxUSARTReceiverEnabled.Checked == true)                       // Data Receive
            {
                // Bit 4 enables the receiver and bit 7 its interrupt, which GenerateProjectC turns
                // into a USART_RXC_vect handler.
                UCSRB |= 0b00010000;
                if (checkboxUSARTReceiverInterrupt.Checked == true)
                    UCSRB |= 0b10000000;
            }

            if (checkboxUSARTTransmitterEnabled.Checked == true)                    // Data Transmit
            {
                // Bit 3 enables the transmitter and bit 6 its interrupt, which becomes the
                // USART_TXC_vect entry in GenerateProjectC.
                UCSRB |= 0b00001000;
                if (checkboxUSARTTransmitterInterrupt.Checked == true)
                    UCSRB |= 0b01000000;
            }

            if (checkboxUSARTTransmitterEnabled.Checked == true || checkboxUSARTReceiverEnabled.Checked == true)
            {
                // Setup Speed
                if (radiobuttonUARTx1.Checked == true)
                    UBRR = (UInt16)(((Convert.ToDouble(textboxFrequency.Text) * 1000000) /
                        (16 * Convert.ToDouble(comboboxUARTBaudRate.SelectedItem))) - 1);
                else
                {
                    // Double-speed mode sets UCSRA bit 1 and divides by 8 instead of 16. At 8 MHz
                    // and 9600 baud, normal speed gives 8000000 / 153600 - 1 = 51.08, truncated to
                    // 51, and double speed gives 8000000 / 76800 - 1 = 103.17, truncated to 103.
                    UCSRA |= 1 << 1;
                    UBRR = (UInt16)(((Convert.ToDouble(textboxFrequency.Text) * 1000000) /
                        (8 * Convert.ToDouble(comboboxUARTBaudRate.SelectedItem))) - 1);
                }

                // Setup data bits

                byte numDataBits=0;
                // Index 4 becomes code 7 rather than 4; indices 0-3 pass through as codes 0-3.
                if (comboboxUARTDataBits.SelectedIndex == 4)
                {
                    numDataBits = 7;
                }
                else
                    numDataBits =(byte) comboboxUARTDataBits.SelectedIndex;

                // Bit 2 of the code goes to UCSRB bit 2: code 7 sets 0x04 here and 0x06 in UCSRC,
                // while code 3 sets nothing here and 0x06 in UCSRC.
                UCSRB |= (byte)((numDataBits >> 2) << 2);
                // The low two bits of numDataBits go to UCSZ1:0, bits 1-2 of UCSRC.
                UCSRC |= (byte)((numDataBits % 4) << 1);


                // Setup parity bits
                UCSRC |= 0b10000000;
                // Bit 7, set just above on every UCSRC value built here, is URSEL, which directs
                // the write to UCSRC rather than to UBRRH at the same address. Parity index 1
                // writes code 2 (0x20) and index 2 writes code 3 (0x30) to bits 5-4; index 0
                // leaves them clear, and code 1 is never produced.
                if (comboboxUARTParityBit.SelectedIndex > 0)
                    UCSRC |= (byte)((comboboxUARTParityBit.SelectedIndex + 1) << 4);

                // Setup Stop bits
                if (radiobuttonUARTTwoStopBit.Checked == true)
                    UCSRC |= 1 << 3;
            }

            // SPI Control and Status Register
            SPCR = 0;
            SPSR = 0;
            // SPCR bit 6 enables SPI, bit 7 its interrupt, bit 4 master mode, bits 0-1 the
            // frequency index, bit 2 the phase, bit 3 the polarity and bit 5 LSB-first order.
            if (checkboxSPIEnabled.Checked == true)
            {
                // Enable SPI
                SPCR |= 1 << 6;

                // Set interrupt
                if(checkboxSPIInterrupt.Checked == true)
                    SPCR |= 1 << 7;

                // Master or Slave                    
                if (radiobuttonSPIMaster.Checked == true)
                    SPCR |= 1 << 4;

                // Frequency 
                SPCR |= (byte)comboboxSPIFrequency.SelectedIndex;
                // The double-speed flag is the only SPSR bit set here, so SPSR ends up either 0 or
                // 1.
                if (radiobuttonSPIx2.Checked == true)
                    SPSR |= 1;

                // Clock Phase                
                if (radiobuttonSPIHalf.Checked == true)
                    SPCR |= 1 << 2;

                // Clock Polarity
                if (radiobuttonSPIHigh.Checked == true)
                    SPCR |= 1 << 3;

                // Data Order
                if (radiobuttonSPILSB.Checked == true)
                    SPCR |= 1 << 5;
            }


            // A/D Converter
            ADMUX = 0;
            // SFIOR is zeroed here, before the comparator block also ORs its bit 3 into it; moving
            // this reset below that block would lose the comparator setting.
            ADCSRA = 0;
            SFIOR = 0;

            // ADCSRA bit 7 enables the converter and bit 3 its interrupt, and clock index + 1
            // fills bits 0-2, so index 0 gives prescaler code 1. Reference index 2 writes 0b11 to
            // ADMUX bits 7-6 and indices 0 and 1 write themselves, so code 2 is never produced.
            if (checkboxADCEnabled.Checked == true)                 // ADC Enabled (ADCSRA)
            {
                // Set Enable Bit
                ADCSRA |= 1 << 7;        
                
                // Turn on Interrupt
                if(checkboxADCInterrupt.Checked == true)
                    ADCSRA |= 1 << 3;

                // Voltage Reference (ADMUX)
                if (comboboxADCReferenceVoltage.SelectedIndex == 2)
                    ADMUX |= 0b11000000;
                else
                    ADMUX |= (byte)(comboboxADCReferenceVoltage.SelectedIndex << 6);
                   
                // Prescalar Selection (ADCSRA)
                ADCSRA |= (byte)(comboboxADCClock.SelectedIndex + 1);
                
                // Trigger Source (SFIOR)
                if (comboboxADCTrigger.SelectedIndex > 0)
                {
                    ADCSRA |= 1 << 5;
                    // Trigger index 1 and up maps to code 2 and up, written to ADTS2:0, bits 7-5
                    // of SFIOR. Bit 5 of ADCSRA turns on auto-triggering.
                    SFIOR |= (byte)((comboboxADCTrigger.SelectedIndex+1) << 5);
                }
            }

            // External Interrupts
            GICR = 0;
            MCUCR = 0;
            MCUCSR = 0;

            // Each INT line sets its own GICR enable bit (INT0 bit 6, INT1 bit 7, INT2 bit 5). The
            // INT0 and INT1 trigger indices go to MCUCR bits 0-1 and 2-3, and the INT2 index goes
            // to MCUCSR bit 6.
            if (checkboxINT0Enabled.Checked == true)               
            {
                GICR |= 1 << 6;
                MCUCR |= (byte)comboboxINT0Trigger.SelectedIndex;                
            }

            if (checkboxINT1Enabled.Checked == true)
            {
                GICR |= 1 << 7;
                MCUCR |= (byte)(comboboxINT1Trigger.SelectedIndex << 2);                
            }

            if (checkboxINT2Enabled.Checked == true)
            {
                GICR |= 1 << 5;
                MCUCSR |= (byte)(comboboxINT2Trigger.SelectedIndex << 6);                
            }

            // Analog Comparator                           
            // ACD (bit 7) switches the comparator off; it stays set only while it is disabled.
            ACSR = (byte)((checkboxAnalogComparatorEnabled.Checked == true) ? 0 : 0b10000000);
            // Bits 6, 2 and 3 hold the bandgap, input-capture and interrupt options; none of them
            // is set while the comparator is off, when ACSR is just 0x80.
            if (checkboxAnalogComparatorEnabled.Checked == true)
            {
                if (checkboxAnalogComparatorBandgap.Checked == true)
                    ACSR |= 1 << 6;

                // The negative-input option sets SFIOR bit 3, in the register the ADC block also
                // uses for its trigger code; the handlers above keep this option and the ADC from
                // both being on.
                if (checkboxAnalogComparatorNegativeInput.Checked == true)
                    SFIOR |= 1 << 3;

                if (checkboxAnalogComparatorInputCapture.Checked == true)
                    ACSR |= 1 << 2;

                if (checkboxAnalogComparatorInterrupt.Checked == true)      // Enable analog comparator interrupt
                {
                    ACSR |= 1 << 3;

                    // The edge choice goes to bits 1-0: falling gives 0b10, rising gives 0b11, and
                    // if neither radio is checked they stay 0b00.
                    if (radiobuttonAnalogComparatorFalling.Checked == true)     // Interrupt on falling edge
                        ACSR |= 1 << 1;
                    if (radiobuttonAnalogComparatorRising.Checked == true)      // Interrupt on rising edge
                        ACSR |= 0b11;

                }
            }
        }

        /// <summary>
        /// Shows every stored register value, including the port and counter fields, in a modal
        /// form as 0x plus uppercase hex, with the 16-bit timer 1 values padded to four digits.
        /// </summary>
        private void GenerateDebugDialog()
        {
            formDebug generateDebug = new formDebug();

            generateDebug.label11.Text = "0x" + DDRA.ToString("X2");
            generateDebug.label12.Text = "0x" + DDRB.ToString("X2");
            generateDebug.label13.Text = "0x" + DDRC.ToString("X2");
            generateDebug.label14.Text = "0x" + DDRD.ToString("X2");

            generateDebug.label31.Text = "0x" + PORTA.ToString("X2");
            generateDebug.label32.Text = "0x" + PORTB.ToString("X2");
            generateDebug.label33.Text = "0x" + PORTC.ToString("X2");
            generateDebug.label34.Text = "0x" + PORTD.ToString("X2");

            generateDebug.label15.Text = "0x" + TIMSK.ToString("X2");

            generateDebug.label16.Text = "0x" + TCCR0.ToString("X2");
            generateDebug.label26.Text = "0x" + TCNT0.ToString("X2");
            generateDebug.label28.Text = "0x" + OCR0.ToString("X2");

            generateDebug.label17.Text = "0x" + TCCR1.ToString("X4");
            generateDebug.label30.Text = "0x" + TCNT1.ToString("X4");
            generateDebug.label36.Text = "0x" + OCR1A.ToString("X4");
            generateDebug.label38.Text = "0x" + OCR1B.ToString("X4");
            generateDebug.label40.Text = "0x" + ICR1.ToString("X4");

            generateDebug.label18.Text = "0x" + TCCR2.ToString("X2");
            generateDebug.label42.Text = "0x" + ASSR.ToString("X2");
            generateDebug.label44.Text = "0x" + TCNT2.ToString("X2");
            generateDebug.label46.Text = "0x" + OCR2.ToString("X2");

            generateDebug.label19.Text = "0x" + WDTCR.ToString("X2");

            generateDebug.label48.Text = "0x" + UCSRA.ToString("X2");
            generateDebug.label50.Text = "0x" + UCSRB.ToString("X2");
            generateDebug.label52.Text = "0x" + UCSRC.ToString("X2");
            // X2 is a minimum width, so a UBRR above 0xFF still prints in full, with three or four
            // digits.
            generateDebug.label54.Text = "0x" + UBRR.ToString("X2");

            generateDebug.label56.Text = "0x" + SPCR.ToString("X2");
            generateDebug.label58.Text = "0x" + SPSR.ToString("X2");

            generateDebug.label60.Text = "0x" + ADMUX.ToString("X2");
            generateDebug.label62.Text = "0x" + ADCSRA.ToString("X2");
            generateDebug.label64.Text = "0x" + SFIOR.ToString("X2");

            generateDebug.label66.Text = "0x" + MCUCR.ToString("X2");
            generateDebug.label68.Text = "0x" + MCUCSR.ToString("X2");
            generateDebug.label70.Text = "0x" + GICR.ToString("X2");
            generateDebug.label72.Text = "0x" + ACSR.ToString("X2");

            generateDebug.ShowDialog();
        }

        /// <summary>
        /// Builds the comment block that opens the generated files: the file name, the wizard's
        /// assembly version, the project fields from the form, the current date and time in the
        /// local culture's format, the device name and the frequency in MHz.
        /// </summary>
        private String GenerateHeader(String filename)
        {
            DateTime t = DateTime.Now;

            String comments = "";
            // Every comment line, the last one included, is followed by a line break and a star
            // with padding, so continuation lines line up under the first; with no lines the
            // Comments field is simply left empty.
            for(int i=0; i< textboxProjectComments.Lines.Length; i++)
            {
                comments += textboxProjectComments.Lines[i] + "\r\n*                   ";
            }            
            String header = "/***************************************************\r\n*\r\n" +
                 "*\t" + filename + "\r\n*\r\n*\tGenerated by\r\n*\tAVR Wizard v" +
                 Assembly.GetExecutingAssembly().GetName().Version.ToString() +
                "\r\n*\tCopyright 2011, Sam Sample\r\n*\tHobby Lab, Sample Institute\r\n*\thttp://lab.example\r\n*\r\n" +
                 "*\tProject Name:   " + textboxProjectName.Text + "\r\n" +
                 "*\tDate Created:   " + t.ToString() + "\r\n" +
                 "*\tAuthor:         " + textboxProjectAuthor.Text + "\r\n" +
                 "*   Company:        " + textboxProjectCompany.Text + "\r\n" +
                 "*\tComments:       " + comments +
            "\r\n*   \r\n*\tChip:           " + comboboxDeviceName.Text + "\r\n" +
                 "*\tFrequency:      " + textboxFrequency.Text + " MHz\r\n" +
                 "*\r\n***************************************************/\r\n\r\n";
            return header;
        }

        /// <summary>
        /// Returns the first project file for the chosen IDE: a Studio 4 .aps XML document built
        /// from fixed text and form values, or a Studio 5 solution. The folder path argument is
        /// used only in the Studio 4 SaveFolder element, and the single timestamp t fills every
        /// Created and LastEdit element.
        /// </summary>
        private String GenerateOutputProjectFile(String outputProjectFolderPath)
        {
            DateTime t = DateTime.Now;            
            if (radiobuttonProjectIDE4.Checked)     // Atmel AVR Studio 4
            {
                String outputProjectFile = "<!--\r\n\r\n" + GenerateHeader(textboxProjectName.Text + ".aps") +
                    "-->\r\n\r\n<AVRStudio>\r\n\t<MANAGEMENT>\r\n\t\t<ProjectName>" + textboxProjectName.Text +
                    "</ProjectName>\r\n\t\t<Created>" + t.ToString() + "</Created>\r\n\t\t<LastEdit>" + t.ToString() +
                    "</LastEdit>\r\n\t\t<ICON>241</ICON>\r\n\t\t<ProjectType>0</ProjectType>\r\n\t\t<Created>" + t.ToString() + "</Created>" +
                    "\r\n\t\t<Version>4</Version>\r\n\t\t<Build>4, 18, 0, 685</Build>\r\n\t\t<ProjectTypeName>AVR GCC</ProjectTypeName>\r\n\t</MANAGEMENT>\r\n\t<CODE_CREATION>" +
                    "\r\n\t\t<ObjectFile></ObjectFile>\r\n\t\t<EntryFile></EntryFile>\r\n\t\t<SaveFolder>" + outputProjectFolderPath +
                    "</SaveFolder>\r\n\t</CODE_CREATION>\r\n\t<DEBUG_TARGET>\r\n\t\t<CURRENT_TARGET>AVR Simulator</CURRENT_TARGET>\r\n\t\t<CURRENT_PART>" + comboboxDeviceName.Text +
                    ".xml</CURRENT_PART>\r\n\t\t<BREAKPOINTS></BREAKPOINTS>\r\n\t\t<IO_EXPAND>\r\n\t\t\t<HIDE>false</HIDE>\r\n\t\t</IO_EXPAND>\r\n\t\t<REGISTERNAMES>" +
                    "\r\n\t\t\t<Register>R00</Register>\r\n\t\t\t<Register>R01</Register>\r\n\t\t\t<Register>R02</Register>\r\n\t\t\t<Register>R03</Register>\r\n\t\t\t<Register>R04</Register>" +
                    "\r\n\t\t\t<Register>R05</Register>\r\n\t\t\t<Register>R06</Register>\r\n\t\t\t<Register>R07</Register>\r\n\t\t\t<Register>R08</Register>\r\n\t\t\t<Register>R09</Register>" +
                    "\r\n\t\t\t<Register>R10</Register>\r\n\t\t\t<Register>R11</Register>\r\n\t\t\t<Register>R12</Register>\r\n\t\t\t<Register>R13</Register>\r\n\t\t\t<Register>R14</Register>" +
                    "\r\n\t\t\t<Register>R15</Register>\r\n\t\t\t<Register>R16</Register>\r\n\t\t\t<Register>R17</Register>\r\n\t\t\t<Register>R18</Register>\r\n\t\t\t<Register>R19</Register>" +
                    "\r\n\t\t\t<Register>R20</Register>\r\n\t\t\t<Register>R21</Register>\r\n\t\t\t<Register>R22</Register>\r\n\t\t\t<Register>R23</Register>\r\n\t\t\t<Register>R24</Register>" +
                    "\r\n\t\t\t<Register>R25</Register>\r\n\t\t\t<Register>R26</Register>\r\n\t\t\t<Register>R27</Register>\r\n\t\t\t<Register>R28</Register>\r\n\t\t\t<Register>R29</Register>" +
                    "\r\n\t\t\t<Register>R30</Register>\r\n\t\t\t<Register>R31</Register>\r\n\t\t</REGISTERNAMES>\r\n\t\t<COM>Auto</COM>\r\n\t\t<COMType>0</COMType>\r\n" +
                    "\t\t<WATCHNUM>0</WATCHNUM>\r\n\t\t<WATCHNAMES>\r\n\t\t\t<Pane0></Pane0>\r\n\t\t\t<Pane1></Pane1>\r\n\t\t\t<Pane2></Pane2>\r\n\t\t\t<Pane3></Pane3>\r\n\t\t</WATCHNAMES>" +
                    "\r\n\t\t<BreakOnTrcaeFull>0</BreakOnTrcaeFull>\r\n\t</DEBUG_TARGET>\r\n\t<Debugger>\r\n\t\t<Triggers></Triggers>\r\n\t</Debugger>" +
                    "\r\n\t<AVRGCCPLUGIN>\r\n\t\t<FILES>\r\n            <SOURCEFILE>" + textboxProjectName.Text + ".c</SOURCEFILE>" +
                    "\r\n            <SOURCEFILE>init.c</SOURCEFILE>\r\n            <HEADERFILE>includes.h</HEADERFILE>\r\n            <HEADERFILE>init.h</HEADERFILE>";
                // global.h, avrlibdefs.h and avrlibtypes.h are listed once when either LCD is
                // enabled, not once per LCD. GenerateProjectAWS repeats these lists for Studio 5,
                // so a file added here belongs there too.
                outputProjectFile += ((checkboxCLCDEnabled.Checked == true) || (checkboxGLCDEnabled.Checked == true)) ?
                    ("\r\n            <HEADERFILE>global.h</HEADERFILE>\r\n            <HEADERFILE>avrlibdefs.h</HEADERFILE>\r\n            <HEADERFILE>avrlibtypes.h</HEADERFILE>") : "";
                outputProjectFile += (checkboxCLCDEnabled.Checked == true) ?
                    ("\r\n            <HEADERFILE>lcd.h</HEADERFILE>\r\n            <HEADERFILE>lcdconf.h</HEADERFILE>\r\n            <SOURCEFILE>lcd.c</SOURCEFILE>") : "";
                outputProjectFile += (checkboxGLCDEnabled.Checked == true) ?
                    ("\r\n            <HEADERFILE>font5x7.h</HEADERFILE>\r\n            <HEADERFILE>fontgr.h</HEADERFILE>\r\n            <HEADERFILE>glcd.h</HEADERFILE>" +
                    "\r\n            <HEADERFILE>ks0108.h</HEADERFILE>\r\n            <HEADERFILE>ks0108conf.h</HEADERFILE>\r\n            <SOURCEFILE>glcd.c</SOURCEFILE>" +
                    "\r\n            <SOURCEFILE>ks0108.c</SOURCEFILE>") : "";
                // The PART element takes the device name in lower case, while CURRENT_PART above
                // uses it as typed with .xml appended.
                outputProjectFile +=
                    "\r\n        </FILES>\r\n\t\t<CONFIGS>\r\n\t\t\t<CONFIG>\r\n\t\t\t\t<NAME>default</NAME>\r\n\t\t\t\t" +
                    "<USESEXTERNALMAKEFILE>NO</USESEXTERNALMAKEFILE>\r\n\t\t\t\t<EXTERNALMAKEFILE></EXTERNALMAKEFILE>\r\n\t\t\t\t<PART>" + comboboxDeviceName.Text.ToLower() +
                    "</PART>\r\n\t\t\t\t<HEX>1</HEX>\r\n\t\t\t\t<LIST>1</LIST>\r\n\t\t\t\t<MAP>0</MAP>\r\n\t\t\t\t" +
                    "<OUTPUTFILENAME>" + textboxProjectName.Text + ".elf</OUTPUTFILENAME>\r\n\t\t\t\t<OUTPUTDIR>default\\</OUTPUTDIR>\r\n\t\t\t\t<ISDIRTY>0</ISDIRTY>" +
                    "\r\n\t\t\t\t<OPTIONS/>\r\n\t\t\t\t<INCDIRS/>\r\n\t\t\t\t<LIBDIRS/>\r\n\t\t\t\t<LIBS/>\r\n\t\t\t\t<LINKOBJECTS/>" +
                    "\r\n\t\t\t\t<OPTIONSFORALL>-Wall -gdwarf-2 -Os -std=gnu99 -funsigned-char -funsigned-bitfields -fpack-struct -fshort-enums</OPTIONSFORALL>" +
                    "\r\n\t\t\t\t<LINKEROPTIONS></LINKEROPTIONS>\r\n\t\t\t\t<SEGMENTS/>\r\n\t\t\t</CONFIG>\r\n\t\t</CONFIGS>\r\n\t\t<LASTCONFIG>default</LASTCONFIG>" +
                    "\r\n        <USES_WINAVR>1</USES_WINAVR>\r\n        <GCC_LOC>C:\\</GCC_LOC>\r\n        <MAKE_LOC>C:\\</MAKE_LOC>" +
                    "\r\n\t</AVRGCCPLUGIN>\r\n\t<IOView>\r\n\t\t<usergroups/>\r\n\t\t<sort sorted=\"0\" column=\"0\" ordername=\"1\" orderaddress=\"1\" ordergroup=\"1\"/>" +
                    "\r\n\t</IOView>\r\n\t<Files>"+
                    "\r\n        <File00000><FileId>00000</FileId><FileName>" + textboxProjectName.Text + ".c</FileName><Status>1</Status></File00000>" +
                    "\r\n    </Files>\r\n\t<Events>\r\n\t\t<Bookmarks></Bookmarks>\r\n\t</Events>\r\n\t<Trace>\r\n\t\t<Filters></Filters>\r\n\t</Trace>" +
                    "\r\n</AVRStudio>\r\n";
                return outputProjectFile;
            }
            else    // Atmel Studio 5
            {
                // The solution points at Name\Name.avrgccproj, the project text that
                // GenerateProjectAWS returns in its Studio 5 branch; the same project GUID also
                // keys both configuration lines, so all three occurrences must stay equal.
                String outputSolutionFile = "\r\nMicrosoft Visual Studio Solution File, Format Version 11.00\r\n# AvrStudio Solution File, Format Version 11.00\r\nProject(\"{D1100916-62DA-4D80-A9B4-55A1E7CCEEB3}\") = \"" +
                    textboxProjectName.Text + "\", \"" +textboxProjectName.Text + "\\" + textboxProjectName.Text + 
                    ".avrgccproj\", \"{7C841CBB-1E9A-4451-B6BC-DFB8E6BF921F}\"" +
                    "\r\nEndProject\r\nGlobal\r\n\tGlobalSection(SolutionConfigurationPlatforms) = preSolution\r\n\t\tdefault|AVR = default|AVR\r\n\tEndGlobalSection" +
                    "\r\n\tGlobalSection(ProjectConfigurationPlatforms) = postSolution\r\n\t\t{7C841CBB-1E9A-4451-B6BC-DFB8E6BF921F}.default|AVR.ActiveCfg = default|AVR" +
                    "\r\n\t\t{7C841CBB-1E9A-4451-B6BC-DFB8E6BF921F}.default|AVR.Build.0 = default|AVR\r\n\tEndGlobalSection\r\n\tGlobalSection(SolutionProperties) = preSolution" +
                    "\r\n\t\tHideSolutionNode = FALSE\r\n\tEndGlobalSection\r\nEndGlobal\r\n";
                return outputSolutionFile;
            }
        }        

        /// <summary>
        /// Returns the second project file: a Studio 4 workspace that opens the main C file, or for
        /// Studio 5 the MSBuild .avrgccproj project that lists every source and header.
        /// </summary>
        private String GenerateProjectAWS()
        {
            if (radiobuttonProjectIDE4.Checked)     // Atmel AVR Studio 4 workspace
            {
                // The workspace names the part in upper case.
                String outputWorkspaceFile = "<!--\r\n\r\n" + GenerateHeader(textboxProjectName.Text + ".aws") +
                    "-->\r\n\r\n<AVRWorkspace>\r\n\t<IOSettings>\r\n\t\t<CurrentRegisters/>\r\n\t</IOSettings>\r\n\t<part name=\"" +
                    comboboxDeviceName.Text.ToUpper() + "\"/>\r\n\t<Files>\r\n\t\t<File00000 Name=\"" + textboxProjectName.Text +
                    ".c\" Position=\"0 0 0 0\" LineCol=\"1 1\" State=\"Maximized\"/>\r\n\t</Files>\r\n</AVRWorkspace>\r\n";
                return outputWorkspaceFile;
            }
            else    // Atmel Studio 5 project; the GUID is the one the .avrsln names
            {
                // The header goes inside an XML comment after the XML declaration, because the
                // declaration has to come first in the document.
                String outputProjectFile = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<!--\r\n\r\n" + GenerateHeader(textboxProjectName.Text + ".avrgccproj") +
                    "-->\r\n<Project DefaultTargets=\"Build\" ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">" +
                    "\r\n  <PropertyGroup>\r\n    <SchemaVersion>2.0</SchemaVersion>\r\n    <ProjectVersion>5.0</ProjectVersion>" +
                    "\r\n    <ProjectGuid>{7C841CBB-1E9A-4451-B6BC-DFB8E6BF921F}</ProjectGuid>\r\n    <avrdevice>" + comboboxDeviceName.Text +
                    "</avrdevice>\r\n    <OutputType>Executable</OutputType>\r\n    <Language>C</Language>\r\n    <OutputFileName>" + textboxProjectName.Text +
                    "</OutputFileName>\r\n    <OutputFileExtension>.elf</OutputFileExtension>\r\n    <AssemblyName>" + textboxProjectName.Text +
                    "</AssemblyName>\r\n    <Name>" + textboxProjectName.Text + "</Name>\r\n    <RootNamespace>" + textboxProjectName.Text +
                    "</RootNamespace>\r\n  </PropertyGroup>\r\n  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'default|AVR' \">" +
                    "\r\n    <OutputPath>default\\</OutputPath>\r\n  </PropertyGroup>\r\n  <ItemGroup>\r\n    <Compile Include=\"" + textboxProjectName.Text +
                    ".c\" />\r\n    <Compile Include=\"init.c\" />\r\n    <Compile Include=\"includes.h\" />\r\n    <Compile Include=\"init.h\" />";
                // The same files as the AVR Studio 4 project lists for the LCDs.
                outputProjectFile += ((checkboxCLCDEnabled.Checked == true) || (checkboxGLCDEnabled.Checked == true)) ?
                    ("\r\n    <Compile Include=\"global.h\" />\r\n    <Compile Include=\"avrlibdefs.h\" />\r\n    <Compile Include=\"avrlibtypes.h\" />") : "";
                outputProjectFile += (checkboxCLCDEnabled.Checked == true) ?
                    ("\r\n    <Compile Include=\"lcd.h\" />\r\n    <Compile Include=\"lcdconf.h\" />\r\n    <Compile Include=\"lcd.c\" />") : "";
                outputProjectFile += (checkboxGLCDEnabled.Checked == true) ?
                    ("\r\n    <Compile Include=\"font5x7.h\" />\r\n    <Compile Include=\"fontgr.h\" />\r\n    <Compile Include=\"glcd.h\" />" +
                    "\r\n    <Compile Include=\"ks0108.h\" />\r\n    <Compile Include=\"ks0108conf.h\" />\r\n    <Compile Include=\"glcd.c\" />" +
                    "\r\n    <Compile Include=\"ks0108.c\" />") : "";
                // $(AVRSTUDIO_EXE_PATH) is written literally; MSBuild expands it when the project
                // is built.
                outputProjectFile += "\r\n  </ItemGroup>\r\n  <Import Project=\"$(AVRSTUDIO_EXE_PATH)\\Vs\\AvrGCC.targets\" />\r\n</Project>\r\n";
                return outputProjectFile;
            }
        }

        /// <summary>
        /// Builds includes.h, which the generated init.c and main file include: an include guard,
        /// F_CPU, the avr-libc headers and init.h, then port settings for each LCD that is enabled.
        /// </summary>
        private String GenerateIncludesH()
        {
            // F_CPU is the MHz text times 1000000, rounded to a whole number by the "0" format, so
            // 7.3728 gives 7372800UL.
            String outputIncludesH = GenerateHeader("includes.h") + "#ifndef INCLUDES_H\r\n#define INCLUDES_H\r\n\r\n#define F_CPU " +
                (Convert.ToDouble(textboxFrequency.Text) * 1000000).ToString("0") + "UL\r\n\r\n#include <avr/io.h>\r\n#include <avr/interrupt.h>\r\n#include \"init.h\"\r\n";
            if (checkboxCLCDEnabled.Checked == true)
            {
                // "Port B" gives the letter B; "16x2" gives 16 characters on 2 lines.
                String port = comboboxCLCDPort.Text.Substring(5);
                // The size text must have the form COLUMNSxLINES, because size[0] is written as
                // the line length and size[1] as the line count.
                String[] size = comboboxCLCDChars.Text.Split('x');
                outputIncludesH += "\r\n/* Character LCD (lcdconf.h) */\r\n#define LCD_PORT PORT" + port + "\r\n#define LCD_DDR DDR" + port +
                    "\r\n#define LCD_LINES " + size[1] + "\r\n#define LCD_LINE_LENGTH " + size[0] + "\r\n#define LCD_TWO_CONTROLLERS " +
                    ((comboboxCLCDChars.SelectedIndex == 6) ? "1" : "0") + "\r\n#include \"lcd.h\"\r\n";
            }
            if (checkboxGLCDEnabled.Checked == true)
            {
                // Each letter comes from the first checked radio in A-D order, falling back to D
                // when none of A-C is checked.
                String data = radiobuttonGLCDDataA.Checked ? "A" : radiobuttonGLCDDataB.Checked ? "B" : radiobuttonGLCDDataC.Checked ? "C" : "D";
                String control = radiobuttonGLCDControlA.Checked ? "A" : radiobuttonGLCDControlB.Checked ? "B" : radiobuttonGLCDControlC.Checked ? "C" : "D";
                outputIncludesH += "\r\n/* Graphic LCD (ks0108conf.h) */\r\n#define GLCD_DATA_PORT PORT" + data + "\r\n#define GLCD_DATA_DDR DDR" + data +
                    "\r\n#define GLCD_CTRL_PORT PORT" + control + "\r\n#define GLCD_CTRL_DDR DDR" + control + "\r\n#include \"glcd.h\"\r\n";
            }
            return outputIncludesH + "\r\n#endif\r\n";
        }

        /// <summary>
        /// init.h only declares init(), which init.c defines and the main file calls first.
        /// </summary>
        private String GenerateInitH()
        {
            return GenerateHeader("init.h") + "#ifndef INIT_H\r\n#define INIT_H\r\n\r\nvoid init(void);\r\n\r\n#endif\r\n";
        }

        /// <summary>
        /// Writes init() as one hex assignment per register from the stored field values. Counters
        /// and compare values come before each timer's control register, SPSR before SPCR, ADMUX
        /// and SFIOR before ADCSRA, and the trigger-sense registers before GICR, so each enable bit
        /// is written after the settings it depends on.
        /// </summary>
        private String GenerateInitC()
        {
            // The ATmega8 has no port A and no OCR0.
            bool mega8 = (String.Compare(comboboxDeviceName.Text, "ATmega8") == 0);
            String outputInitC = GenerateHeader("init.c") + "#include \"includes.h\"\r\n\r\nvoid init(void)\r\n{\r\n\t/* I/O ports */\r\n";
            // The port A lines are left out for ATmega8.
            if (!mega8)
                outputInitC += "\tDDRA = 0x" + DDRA.ToString("X2") + ";\r\n\tPORTA = 0x" + PORTA.ToString("X2") + ";\r\n";
            // TCCR1 and UBRR are 16-bit fields split into high and low register writes; UBRR =
            // 0x0167 gives UBRRH = 0x01 and UBRRL = 0x67. OCR0 is dropped on ATmega8.
            outputInitC += "\tDDRB = 0x" + DDRB.ToString("X2") + ";\r\n\tPORTB = 0x" + PORTB.ToString("X2") + ";\r\n" +
                "\tDDRC = 0x" + DDRC.ToString("X2") + ";\r\n\tPORTC = 0x" + PORTC.ToString("X2") + ";\r\n" +
                "\tDDRD = 0x" + DDRD.ToString("X2") + ";\r\n\tPORTD = 0x" + PORTD.ToString("X2") + ";\r\n\r\n" +
                "\t/* Timer 0 */\r\n\tTCNT0 = 0x" + TCNT0.ToString("X2") + ";\r\n" + (mega8 ? "" : "\tOCR0 = 0x" + OCR0.ToString("X2") + ";\r\n") +
                "\tTCCR0 = 0x" + TCCR0.ToString("X2") + ";\r\n\r\n" +
                "\t/* Timer 1 */\r\n\tTCNT1 = 0x" + TCNT1.ToString("X4") + ";\r\n\tOCR1A = 0x" + OCR1A.ToString("X4") + ";\r\n" +
                "\tOCR1B = 0x" + OCR1B.ToString("X4") + ";\r\n\tICR1 = 0x" + ICR1.ToString("X4") + ";\r\n" +
                "\tTCCR1A = 0x" + (TCCR1 & 0xFF).ToString("X2") + ";\r\n\tTCCR1B = 0x" + (TCCR1 >> 8).ToString("X2") + ";\r\n\r\n" +
                "\t/* Timer 2 */\r\n\tASSR = 0x" + ASSR.ToString("X2") + ";\r\n\tTCNT2 = 0x" + TCNT2.ToString("X2") + ";\r\n" +
                "\tOCR2 = 0x" + OCR2.ToString("X2") + ";\r\n\tTCCR2 = 0x" + TCCR2.ToString("X2") + ";\r\n\r\n" +
                "\tTIMSK = 0x" + TIMSK.ToString("X2") + ";\r\n\r\n\t/* Watchdog timer */\r\n\tWDTCR = 0x" + WDTCR.ToString("X2") + ";\r\n\r\n" +
                "\t/* USART */\r\n\tUBRRH = 0x" + (UBRR >> 8).ToString("X2") + ";\r\n\tUBRRL = 0x" + (UBRR & 0xFF).ToString("X2") + ";\r\n" +
                "\tUCSRA = 0x" + UCSRA.ToString("X2") + ";\r\n\tUCSRB = 0x" + UCSRB.ToString("X2") + ";\r\n\tUCSRC = 0x" + UCSRC.ToString("X2") + ";\r\n\r\n" +
                "\t/* SPI */\r\n\tSPSR = 0x" + SPSR.ToString("X2") + ";\r\n\tSPCR = 0x" + SPCR.ToString("X2") + ";\r\n\r\n" +
                "\t/* ADC */\r\n\tADMUX = 0x" + ADMUX.ToString("X2") + ";\r\n\tSFIOR = 0x" + SFIOR.ToString("X2") + ";\r\n\tADCSRA = 0x" + ADCSRA.ToString("X2") + ";\r\n\r\n" +
                "\t/* External interrupts */\r\n\tMCUCR = 0x" + MCUCR.ToString("X2") + ";\r\n\tMCUCSR = 0x" + MCUCSR.ToString("X2") + ";\r\n\tGICR = 0x" + GICR.ToString("X2") + ";\r\n\r\n" +
                "\t/* Analog comparator */\r\n\tACSR = 0x" + ACSR.ToString("X2") + ";\r\n";
            // The LCD init calls come after all the port writes, so they run with DDR and PORT
            // already set.
            outputInitC += (checkboxCLCDEnabled.Checked == true) ? "\r\n\tlcdInit();\r\n" : "";
            outputInitC += (checkboxGLCDEnabled.Checked == true) ? "\r\n\tglcdInit();\r\n" : "";
            return outputInitC + "}\r\n";
        }

        /// <summary>
        /// Builds the main C file: an empty ISR for each enabled interrupt, then a main that calls
        /// init, enables interrupts with sei, and loops forever.
        /// </summary>
        private String GenerateProjectC()
        {
            // Each interrupt's enable bit in the register fields and its avr-libc vector; the
            // ATmega8 has no TIMER0_COMP and no INT2 vector.
            bool mega8 = (String.Compare(comboboxDeviceName.Text, "ATmega8") == 0);
            // enabled and vectors are parallel 16-entry arrays matched by position, so an entry
            // added to one must go at the same index in the other. Each enabled entry is the
            // masked bit, which is nonzero when that interrupt is on and forced to 0 for the two
            // vectors the ATmega8 lacks.
            int[] enabled = { TIMSK & 0x01, mega8 ? 0 : TIMSK & 0x02, TIMSK & 0x04, TIMSK & 0x08, TIMSK & 0x10, TIMSK & 0x20, TIMSK & 0x40, TIMSK & 0x80,
                UCSRB & 0x80, UCSRB & 0x40, SPCR & 0x80, ADCSRA & 0x08, GICR & 0x40, GICR & 0x80, mega8 ? 0 : GICR & 0x20, ACSR & 0x08 };
            String[] vectors = { "TIMER0_OVF_vect", "TIMER0_COMP_vect", "TIMER1_OVF_vect", "TIMER1_COMPB_vect", "TIMER1_COMPA_vect", "TIMER1_CAPT_vect",
                "TIMER2_OVF_vect", "TIMER2_COMP_vect", "USART_RXC_vect", "USART_TXC_vect", "SPI_STC_vect", "ADC_vect", "INT0_vect", "INT1_vect",
                "INT2_vect", "ANA_COMP_vect" };
            String interrupts = "";
            for (int i = 0; i < vectors.Length; i++)
            {
                // With TIMSK = 0x01 and GICR = 0x40, handlers are written for TIMER0_OVF_vect and
                // INT0_vect, in array order.
                if (enabled[i] != 0)
                    interrupts += "ISR(" + vectors[i] + ")\r\n{\r\n}\r\n\r\n";
            }
            // sei() is emitted only when interrupts is non-empty, so a project with no enabled
            // interrupt leaves interrupts globally off.
            return GenerateHeader(textboxProjectName.Text + ".c") + "#include \"includes.h\"\r\n\r\n" + interrupts +
                "int main(void)\r\n{\r\n\tinit();\r\n" + ((interrupts != "") ? "\tsei();\r\n" : "") + "\r\n\twhile (1)\r\n\t{\r\n\t}\r\n}\r\n";
        }
    }
}
