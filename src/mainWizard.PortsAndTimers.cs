/*
 * Keeps the form's port register fields (PORTB/DDRB, PORTC/DDRC, PORTD/DDRD) and timer fields
 * (TCNT0, OCR0, TCNT1, ICR1, OCR1A, OCR1B, TCNT2, OCR2) in step with what the user types, and
 * switches related controls on or off as checkboxes and combo boxes change. Each TextChanged
 * handler parses its box as decimal first and then as hexadecimal into a field shared across the
 * partial class. When both parses fail, it puts the old value back, shows the errorInputInvalid
 * dialog and refocuses the box. A Leave handler for the same box catches text left empty or
 * holding only "0x". The port handlers then redraw per-pin labels from the PORT and DDR fields of
 * that port, so a DDR change redraws both the direction and level labels while a PORT change
 * redraws only the level labels. The timer, watchdog and USART handlers either just store a parsed
 * value or only toggle the Enabled state of controls.
 */
namespace WinAVR_Wizard
{
    public partial class mainWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs on every edit of the PORTB box. It writes the parsed value into the PORTB field and
        /// redraws the eight B*Val labels from PORTB together with the current DDRB. The direction
        /// labels are left alone because PORTB plays no part in them.
        /// </summary>
        void inputboxPORTB_TextChanged(System.Object sender, System.EventArgs e)
        {
            // A bare "0x" or an empty box is skipped so the user can finish typing a value
            // without getting an error. The Leave handler rejects it if it is still there when
            // focus moves away.
            if (string.Compare(inputboxPORTB.Text, "0x") != 0 && string.Compare(inputboxPORTB.Text, "") != 0)
            {
                // When TryParse fails, it sets PORTB to 0 before the hex attempt. If the hex
                // attempt also fails, PORTB gets its previous value back and the labels keep
                // their old text.
                byte previous = PORTB;
                // byte.TryParse reads decimal only, so "10" is taken as ten here and never reaches
                // the hex branch, while "0x1F" or "FF" fail here and go on to the hex attempt.
                if (!byte.TryParse(inputboxPORTB.Text, out PORTB))
                {
                    try
                    {
                        // Convert.ToByte with base 16 accepts an optional 0x prefix, so "0x1F"
                        // gives 31 and "FF" gives 255. Text such as "300" fails the decimal parse
                        // because it is too large for a byte; read as hex it is 0x300, 768, which
                        // overflows here too and lands in the catch.
                        PORTB = System.Convert.ToByte(inputboxPORTB.Text, 16);
                        // Each label is picked from two bits of the same pin: the PORTB bit
                        // chooses a pair and the DDRB bit picks within it. Clear/clear gives
                        // "Pulldown", PORT clear with DDR set gives "LOW", PORT set with DDR clear
                        // gives "Pullup", and both set gives "HIGH". For PORTB 0x05 and DDRB 0x01,
                        // B0 reads HIGH, B1 Pulldown and B2 Pullup.
                        B0Val.Text = ((PORTB & 0x01) == 0 ? ((DDRB & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x01) == 0 ? "Pullup" : "HIGH"));
                        // The same test repeats for B1 through B7, with the mask doubling per pin,
                        // so pin n uses 1 shifted left by n and B7 uses 0x80.
                        B1Val.Text = ((PORTB & 0x02) == 0 ? ((DDRB & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x02) == 0 ? "Pullup" : "HIGH"));
                        B2Val.Text = ((PORTB & 0x04) == 0 ? ((DDRB & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x04) == 0 ? "Pullup" : "HIGH"));
                        B3Val.Text = ((PORTB & 0x08) == 0 ? ((DDRB & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x08) == 0 ? "Pullup" : "HIGH"));
                        B4Val.Text = ((PORTB & 0x10) == 0 ? ((DDRB & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x10) == 0 ? "Pullup" : "HIGH"));
                        B5Val.Text = ((PORTB & 0x20) == 0 ? ((DDRB & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x20) == 0 ? "Pullup" : "HIGH"));
                        B6Val.Text = ((PORTB & 0x40) == 0 ? ((DDRB & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x40) == 0 ? "Pullup" : "HIGH"));
                        B7Val.Text = ((PORTB & 0x80) == 0 ? ((DDRB & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x80) == 0 ? "Pullup" : "HIGH"));
                    }
                    catch (System.Exception)
                    {
                        PORTB = previous;
                        // ShowDialog is modal, so the handler waits here until the error box is
                        // closed before focus is moved back.
                        new errorInputInvalid().ShowDialog();
                        // Focus returns to the rejected entry, and the text is left exactly as
                        // typed for the user to correct.
                        inputboxPORTB.Focus();
                    }
                }
                else
                {
                    // Decimal path. It applies the same two-bit mapping as the hex branch to the
                    // value TryParse produced.
                    B0Val.Text = ((PORTB & 0x01) == 0 ? ((DDRB & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x01) == 0 ? "Pullup" : "HIGH"));
                    B1Val.Text = ((PORTB & 0x02) == 0 ? ((DDRB & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x02) == 0 ? "Pullup" : "HIGH"));
                    B2Val.Text = ((PORTB & 0x04) == 0 ? ((DDRB & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x04) == 0 ? "Pullup" : "HIGH"));
                    B3Val.Text = ((PORTB & 0x08) == 0 ? ((DDRB & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x08) == 0 ? "Pullup" : "HIGH"));
                    B4Val.Text = ((PORTB & 0x10) == 0 ? ((DDRB & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x10) == 0 ? "Pullup" : "HIGH"));
                    B5Val.Text = ((PORTB & 0x20) == 0 ? ((DDRB & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x20) == 0 ? "Pullup" : "HIGH"));
                    B6Val.Text = ((PORTB & 0x40) == 0 ? ((DDRB & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x40) == 0 ? "Pullup" : "HIGH"));
                    B7Val.Text = ((PORTB & 0x80) == 0 ? ((DDRB & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRB & 0x80) == 0 ? "Pullup" : "HIGH"));
                }
            }
        }
        /// <summary>
        /// Catches a field left holding only the "0x" prefix or nothing, which TextChanged lets
        /// through while typing.
        /// </summary>
        void inputboxDDRB_Leave(System.Object sender, System.EventArgs e)
        {
            // string.Compare with no options is case-sensitive and compares the whole text, so
            // only an exact "0x" or an empty box shows the dialog. Text such as "0X" or a single
            // space passes this test.
            if (string.Compare(inputboxDDRB.Text, "0x") == 0 || string.Compare(inputboxDDRB.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                // Focus is set back on the box from inside its own Leave handler, and moving away
                // again fires Leave again and repeats the check.
                inputboxDDRB.Focus();
            }
        }
        /// <summary>
        /// This is the same empty-or-prefix check as the other Leave handlers, applied to the PORTB
        /// box. It pairs with inputboxPORTB_TextChanged, which skips exactly these two texts while
        /// the user types.
        /// </summary>
        void inputboxPORTB_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(inputboxPORTB.Text, "0x") == 0 || string.Compare(inputboxPORTB.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                inputboxPORTB.Focus();
            }
        }
        /// <summary>
        /// A DDRC change can switch a pin between input and output. This handler therefore redraws
        /// the C*IO direction labels and also the C*Val level labels, whose wording depends on DDRC
        /// as well as PORTC.
        /// </summary>
        void inputboxDDRC_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(inputboxDDRC.Text, "0x") != 0 && string.Compare(inputboxDDRC.Text, "") != 0)
            {
                // When the decimal parse fails, DDRC is set to 0 before the hex attempt. If
                // that also fails, DDRC gets its previous value back and the labels are not
                // touched.
                byte previous = DDRC;
                // Decimal is tried first: "8" becomes 8, making only C3 an output. "0x08" fails
                // here and is read as hex on the next attempt, with the same result.
                if (!byte.TryParse(inputboxDDRC.Text, out DDRC))
                {
                    try
                    {
                        // Hex parse. "F0" gives 240, so C4 to C7 become Output and C0 to C3 Input.
                        DDRC = System.Convert.ToByte(inputboxDDRC.Text, 16);
                        // A clear DDRC bit reads as Input and a set bit as Output, one label per
                        // pin, with the mask doubling from 0x01 for C0 to 0x80 for C7.
                        C0IO.Text = ((DDRC & 0x01) == 0 ? "Input" : "Output");
                        C1IO.Text = ((DDRC & 0x02) == 0 ? "Input" : "Output");
                        C2IO.Text = ((DDRC & 0x04) == 0 ? "Input" : "Output");
                        C3IO.Text = ((DDRC & 0x08) == 0 ? "Input" : "Output");
                        C4IO.Text = ((DDRC & 0x10) == 0 ? "Input" : "Output");
                        C5IO.Text = ((DDRC & 0x20) == 0 ? "Input" : "Output");
                        C6IO.Text = ((DDRC & 0x40) == 0 ? "Input" : "Output");
                        C7IO.Text = ((DDRC & 0x80) == 0 ? "Input" : "Output");
                        // The level labels are written after the direction labels and use the new
                        // DDRC with the unchanged PORTC. With PORTC 0x01 and DDRC going from 0x00
                        // to 0x01, C0 changes from Pullup to HIGH.
                        C0Val.Text = ((PORTC & 0x01) == 0 ? ((DDRC & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x01) == 0 ? "Pullup" : "HIGH"));
                        C1Val.Text = ((PORTC & 0x02) == 0 ? ((DDRC & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x02) == 0 ? "Pullup" : "HIGH"));
                        C2Val.Text = ((PORTC & 0x04) == 0 ? ((DDRC & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x04) == 0 ? "Pullup" : "HIGH"));
                        C3Val.Text = ((PORTC & 0x08) == 0 ? ((DDRC & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x08) == 0 ? "Pullup" : "HIGH"));
                        C4Val.Text = ((PORTC & 0x10) == 0 ? ((DDRC & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x10) == 0 ? "Pullup" : "HIGH"));
                        C5Val.Text = ((PORTC & 0x20) == 0 ? ((DDRC & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x20) == 0 ? "Pullup" : "HIGH"));
                        C6Val.Text = ((PORTC & 0x40) == 0 ? ((DDRC & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x40) == 0 ? "Pullup" : "HIGH"));
                        C7Val.Text = ((PORTC & 0x80) == 0 ? ((DDRC & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x80) == 0 ? "Pullup" : "HIGH"));
                    }
                    catch (System.Exception)
                    {
                        DDRC = previous;
                        // The dialog is modal, so DDRC is already back at its saved value before
                        // the user sees the error.
                        new errorInputInvalid().ShowDialog();
                        inputboxDDRC.Focus();
                    }
                }
                else
                {
                    // Decimal path. It writes the same two label sets as the hex branch, in the
                    // same order.
                    C0IO.Text = ((DDRC & 0x01) == 0 ? "Input" : "Output");
                    C1IO.Text = ((DDRC & 0x02) == 0 ? "Input" : "Output");
                    C2IO.Text = ((DDRC & 0x04) == 0 ? "Input" : "Output");
                    C3IO.Text = ((DDRC & 0x08) == 0 ? "Input" : "Output");
                    C4IO.Text = ((DDRC & 0x10) == 0 ? "Input" : "Output");
                    C5IO.Text = ((DDRC & 0x20) == 0 ? "Input" : "Output");
                    C6IO.Text = ((DDRC & 0x40) == 0 ? "Input" : "Output");
                    C7IO.Text = ((DDRC & 0x80) == 0 ? "Input" : "Output");
                    C0Val.Text = ((PORTC & 0x01) == 0 ? ((DDRC & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x01) == 0 ? "Pullup" : "HIGH"));
                    C1Val.Text = ((PORTC & 0x02) == 0 ? ((DDRC & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x02) == 0 ? "Pullup" : "HIGH"));
                    C2Val.Text = ((PORTC & 0x04) == 0 ? ((DDRC & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x04) == 0 ? "Pullup" : "HIGH"));
                    C3Val.Text = ((PORTC & 0x08) == 0 ? ((DDRC & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x08) == 0 ? "Pullup" : "HIGH"));
                    C4Val.Text = ((PORTC & 0x10) == 0 ? ((DDRC & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x10) == 0 ? "Pullup" : "HIGH"));
                    C5Val.Text = ((PORTC & 0x20) == 0 ? ((DDRC & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x20) == 0 ? "Pullup" : "HIGH"));
                    C6Val.Text = ((PORTC & 0x40) == 0 ? ((DDRC & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x40) == 0 ? "Pullup" : "HIGH"));
                    C7Val.Text = ((PORTC & 0x80) == 0 ? ((DDRC & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x80) == 0 ? "Pullup" : "HIGH"));
                }
            }
        }
        /// <summary>
        /// Port C counterpart of the PORTB handler. Only the C*Val labels depend on PORTC, so the
        /// C*IO labels are not touched here.
        /// </summary>
        void inputboxPORTC_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(inputboxPORTC.Text, "0x") != 0 && string.Compare(inputboxPORTC.Text, "") != 0)
            {
                // TryParse writes PORTC through its out argument even when it fails, so the old
                // value is saved here for the catch to put back.
                byte previous = PORTC;
                // Decimal parse. A value above 255, such as "256", fails here and moves on to the
                // hex attempt.
                if (!byte.TryParse(inputboxPORTC.Text, out PORTC))
                {
                    try
                    {
                        // Hex parse. "256" read this way is 0x256, 598, which is out of byte range
                        // and throws, so PORTC is restored in the catch.
                        PORTC = System.Convert.ToByte(inputboxPORTC.Text, 16);
                        // Same pin mapping as port B. PORTC 0xFF with DDRC 0x0F shows HIGH on C0
                        // to C3 and Pullup on C4 to C7.
                        C0Val.Text = ((PORTC & 0x01) == 0 ? ((DDRC & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x01) == 0 ? "Pullup" : "HIGH"));
                        C1Val.Text = ((PORTC & 0x02) == 0 ? ((DDRC & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x02) == 0 ? "Pullup" : "HIGH"));
                        C2Val.Text = ((PORTC & 0x04) == 0 ? ((DDRC & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x04) == 0 ? "Pullup" : "HIGH"));
                        C3Val.Text = ((PORTC & 0x08) == 0 ? ((DDRC & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x08) == 0 ? "Pullup" : "HIGH"));
                        C4Val.Text = ((PORTC & 0x10) == 0 ? ((DDRC & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x10) == 0 ? "Pullup" : "HIGH"));
                        C5Val.Text = ((PORTC & 0x20) == 0 ? ((DDRC & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x20) == 0 ? "Pullup" : "HIGH"));
                        C6Val.Text = ((PORTC & 0x40) == 0 ? ((DDRC & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x40) == 0 ? "Pullup" : "HIGH"));
                        C7Val.Text = ((PORTC & 0x80) == 0 ? ((DDRC & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x80) == 0 ? "Pullup" : "HIGH"));
                    }
                    catch (System.Exception)
                    {
                        // Restoring here keeps PORTC matching the labels, which were not written
                        // because the hex parse threw first.
                        PORTC = previous;
                        new errorInputInvalid().ShowDialog();
                        inputboxPORTC.Focus();
                    }
                }
                else
                {
                    // Decimal path, using the same PORTC and DDRC mapping.
                    C0Val.Text = ((PORTC & 0x01) == 0 ? ((DDRC & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x01) == 0 ? "Pullup" : "HIGH"));
                    C1Val.Text = ((PORTC & 0x02) == 0 ? ((DDRC & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x02) == 0 ? "Pullup" : "HIGH"));
                    C2Val.Text = ((PORTC & 0x04) == 0 ? ((DDRC & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x04) == 0 ? "Pullup" : "HIGH"));
                    C3Val.Text = ((PORTC & 0x08) == 0 ? ((DDRC & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x08) == 0 ? "Pullup" : "HIGH"));
                    C4Val.Text = ((PORTC & 0x10) == 0 ? ((DDRC & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x10) == 0 ? "Pullup" : "HIGH"));
                    C5Val.Text = ((PORTC & 0x20) == 0 ? ((DDRC & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x20) == 0 ? "Pullup" : "HIGH"));
                    C6Val.Text = ((PORTC & 0x40) == 0 ? ((DDRC & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x40) == 0 ? "Pullup" : "HIGH"));
                    C7Val.Text = ((PORTC & 0x80) == 0 ? ((DDRC & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRC & 0x80) == 0 ? "Pullup" : "HIGH"));
                }
            }
        }
        /// <summary>
        /// Rejects a box left holding only "0x" or nothing when focus leaves it.
        /// </summary>
        void inputboxDDRC_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(inputboxDDRC.Text, "0x") == 0 || string.Compare(inputboxDDRC.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                // The box gets focus back so the user returns to the empty or prefix-only entry.
                inputboxDDRC.Focus();
            }
        }
        /// <summary>
        /// Rejects a PORTC box left holding only "0x" or nothing when focus leaves it.
        /// </summary>
        void inputboxPORTC_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(inputboxPORTC.Text, "0x") == 0 || string.Compare(inputboxPORTC.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                inputboxPORTC.Focus();
            }
        }
        /// <summary>
        /// Port D version of the DDRC handler. The DDRD field drives both the D*IO and D*Val
        /// labels, while PORTD is read but never changed here.
        /// </summary>
        void inputboxDDRD_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(inputboxDDRD.Text, "0x") != 0 && string.Compare(inputboxDDRD.Text, "") != 0)
            {
                // Saved because the out argument below overwrites DDRD whether or not the decimal
                // parse succeeds.
                byte previous = DDRD;
                // A plain decimal string such as "255" succeeds here and sets all eight pins to
                // Output.
                if (!byte.TryParse(inputboxDDRD.Text, out DDRD))
                {
                    try
                    {
                        // Hex fallback. "0x80" gives 128, making only D7 an output.
                        DDRD = System.Convert.ToByte(inputboxDDRD.Text, 16);
                        // Direction labels come from DDRD bits alone: clear means Input, set means
                        // Output.
                        D0IO.Text = ((DDRD & 0x01) == 0 ? "Input" : "Output");
                        D1IO.Text = ((DDRD & 0x02) == 0 ? "Input" : "Output");
                        D2IO.Text = ((DDRD & 0x04) == 0 ? "Input" : "Output");
                        D3IO.Text = ((DDRD & 0x08) == 0 ? "Input" : "Output");
                        D4IO.Text = ((DDRD & 0x10) == 0 ? "Input" : "Output");
                        D5IO.Text = ((DDRD & 0x20) == 0 ? "Input" : "Output");
                        D6IO.Text = ((DDRD & 0x40) == 0 ? "Input" : "Output");
                        D7IO.Text = ((DDRD & 0x80) == 0 ? "Input" : "Output");
                        // Level labels are redrawn with the new DDRD, because a pin whose PORTD
                        // bit is set reads Pullup as an input and HIGH as an output.
                        D0Val.Text = ((PORTD & 0x01) == 0 ? ((DDRD & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x01) == 0 ? "Pullup" : "HIGH"));
                        D1Val.Text = ((PORTD & 0x02) == 0 ? ((DDRD & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x02) == 0 ? "Pullup" : "HIGH"));
                        D2Val.Text = ((PORTD & 0x04) == 0 ? ((DDRD & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x04) == 0 ? "Pullup" : "HIGH"));
                        D3Val.Text = ((PORTD & 0x08) == 0 ? ((DDRD & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x08) == 0 ? "Pullup" : "HIGH"));
                        D4Val.Text = ((PORTD & 0x10) == 0 ? ((DDRD & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x10) == 0 ? "Pullup" : "HIGH"));
                        D5Val.Text = ((PORTD & 0x20) == 0 ? ((DDRD & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x20) == 0 ? "Pullup" : "HIGH"));
                        D6Val.Text = ((PORTD & 0x40) == 0 ? ((DDRD & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x40) == 0 ? "Pullup" : "HIGH"));
                        D7Val.Text = ((PORTD & 0x80) == 0 ? ((DDRD & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x80) == 0 ? "Pullup" : "HIGH"));
                    }
                    catch (System.Exception)
                    {
                        // Both label sets keep their earlier text, since they are written only
                        // after a successful parse.
                        DDRD = previous;
                        new errorInputInvalid().ShowDialog();
                        inputboxDDRD.Focus();
                    }
                }
                else
                {
                    // Decimal path. It redraws direction labels first and then level labels, as in
                    // the hex branch.
                    D0IO.Text = ((DDRD & 0x01) == 0 ? "Input" : "Output");
                    D1IO.Text = ((DDRD & 0x02) == 0 ? "Input" : "Output");
                    D2IO.Text = ((DDRD & 0x04) == 0 ? "Input" : "Output");
                    D3IO.Text = ((DDRD & 0x08) == 0 ? "Input" : "Output");
                    D4IO.Text = ((DDRD & 0x10) == 0 ? "Input" : "Output");
                    D5IO.Text = ((DDRD & 0x20) == 0 ? "Input" : "Output");
                    D6IO.Text = ((DDRD & 0x40) == 0 ? "Input" : "Output");
                    D7IO.Text = ((DDRD & 0x80) == 0 ? "Input" : "Output");
                    D0Val.Text = ((PORTD & 0x01) == 0 ? ((DDRD & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x01) == 0 ? "Pullup" : "HIGH"));
                    D1Val.Text = ((PORTD & 0x02) == 0 ? ((DDRD & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x02) == 0 ? "Pullup" : "HIGH"));
                    D2Val.Text = ((PORTD & 0x04) == 0 ? ((DDRD & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x04) == 0 ? "Pullup" : "HIGH"));
                    D3Val.Text = ((PORTD & 0x08) == 0 ? ((DDRD & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x08) == 0 ? "Pullup" : "HIGH"));
                    D4Val.Text = ((PORTD & 0x10) == 0 ? ((DDRD & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x10) == 0 ? "Pullup" : "HIGH"));
                    D5Val.Text = ((PORTD & 0x20) == 0 ? ((DDRD & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x20) == 0 ? "Pullup" : "HIGH"));
                    D6Val.Text = ((PORTD & 0x40) == 0 ? ((DDRD & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x40) == 0 ? "Pullup" : "HIGH"));
                    D7Val.Text = ((PORTD & 0x80) == 0 ? ((DDRD & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x80) == 0 ? "Pullup" : "HIGH"));
                }
            }
        }
        /// <summary>
        /// Port D counterpart of the PORTC handler. Only the D*Val labels change, and DDRD is read
        /// as it stands.
        /// </summary>
        void inputboxPORTD_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(inputboxPORTD.Text, "0x") != 0 && string.Compare(inputboxPORTD.Text, "") != 0)
            {
                // Kept for the catch, because TryParse sets PORTD to 0 when the decimal parse
                // fails.
                byte previous = PORTD;
                if (!byte.TryParse(inputboxPORTD.Text, out PORTD))
                {
                    try
                    {
                        // Hex fallback. "AA" gives 170, so with DDRD 0x00 the odd pins read Pullup
                        // and the even pins Pulldown.
                        PORTD = System.Convert.ToByte(inputboxPORTD.Text, 16);
                        D0Val.Text = ((PORTD & 0x01) == 0 ? ((DDRD & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x01) == 0 ? "Pullup" : "HIGH"));
                        D1Val.Text = ((PORTD & 0x02) == 0 ? ((DDRD & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x02) == 0 ? "Pullup" : "HIGH"));
                        D2Val.Text = ((PORTD & 0x04) == 0 ? ((DDRD & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x04) == 0 ? "Pullup" : "HIGH"));
                        D3Val.Text = ((PORTD & 0x08) == 0 ? ((DDRD & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x08) == 0 ? "Pullup" : "HIGH"));
                        D4Val.Text = ((PORTD & 0x10) == 0 ? ((DDRD & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x10) == 0 ? "Pullup" : "HIGH"));
                        D5Val.Text = ((PORTD & 0x20) == 0 ? ((DDRD & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x20) == 0 ? "Pullup" : "HIGH"));
                        D6Val.Text = ((PORTD & 0x40) == 0 ? ((DDRD & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x40) == 0 ? "Pullup" : "HIGH"));
                        D7Val.Text = ((PORTD & 0x80) == 0 ? ((DDRD & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x80) == 0 ? "Pullup" : "HIGH"));
                    }
                    catch (System.Exception)
                    {
                        // Puts PORTD back to its last good value before the dialog appears.
                        PORTD = previous;
                        new errorInputInvalid().ShowDialog();
                        inputboxPORTD.Focus();
                    }
                }
                else
                {
                    // Decimal path, with the same PORTD and DDRD mapping.
                    D0Val.Text = ((PORTD & 0x01) == 0 ? ((DDRD & 0x01) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x01) == 0 ? "Pullup" : "HIGH"));
                    D1Val.Text = ((PORTD & 0x02) == 0 ? ((DDRD & 0x02) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x02) == 0 ? "Pullup" : "HIGH"));
                    D2Val.Text = ((PORTD & 0x04) == 0 ? ((DDRD & 0x04) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x04) == 0 ? "Pullup" : "HIGH"));
                    D3Val.Text = ((PORTD & 0x08) == 0 ? ((DDRD & 0x08) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x08) == 0 ? "Pullup" : "HIGH"));
                    D4Val.Text = ((PORTD & 0x10) == 0 ? ((DDRD & 0x10) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x10) == 0 ? "Pullup" : "HIGH"));
                    D5Val.Text = ((PORTD & 0x20) == 0 ? ((DDRD & 0x20) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x20) == 0 ? "Pullup" : "HIGH"));
                    D6Val.Text = ((PORTD & 0x40) == 0 ? ((DDRD & 0x40) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x40) == 0 ? "Pullup" : "HIGH"));
                    D7Val.Text = ((PORTD & 0x80) == 0 ? ((DDRD & 0x80) == 0 ? "Pulldown" : "LOW") : ((DDRD & 0x80) == 0 ? "Pullup" : "HIGH"));
                }
            }
        }
        /// <summary>
        /// Rejects a DDRD box left holding only "0x" or nothing.
        /// </summary>
        void inputboxDDRD_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(inputboxDDRD.Text, "0x") == 0 || string.Compare(inputboxDDRD.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                // Focus goes back to the DDRD box after the dialog closes.
                inputboxDDRD.Focus();
            }
        }
        /// <summary>
        /// Rejects a PORTD box left holding only "0x" or nothing.
        /// </summary>
        void inputboxPORTD_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(inputboxPORTD.Text, "0x") == 0 || string.Compare(inputboxPORTD.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                inputboxPORTD.Focus();
            }
        }
        /// <summary>
        /// Disabling a GroupBox disables the controls inside it, so unchecking this box locks every
        /// Timer 0 setting at once without clearing their values.
        /// </summary>
        void checkboxTimer0Enabled_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            groupboxTimer0Settings.Enabled = checkboxTimer0Enabled.Checked;
        }
        /// <summary>
        /// Only the first clock source entry lets the user pick a clock frequency. Any other index,
        /// including -1 when nothing is selected, disables the frequency combo box and its label.
        /// </summary>
        void comboboxTimer0ClockSource_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (comboboxTimer0ClockSource.SelectedIndex == 0)
            {
                comboboxTimer0ClockFrequency.Enabled = true;
                labelTimer0ClockFrequency.Enabled = true;
            }
            else
            {
                comboboxTimer0ClockFrequency.Enabled = false;
                labelTimer0ClockFrequency.Enabled = false;
            }
        }
        /// <summary>
        /// Parses the Timer 0 counter value into TCNT0. No label depends on it, so the value is
        /// only stored in the field.
        /// </summary>
        void textboxTimer0Timer_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer0TimerValue.Text, "0x") != 0 && string.Compare(textboxTimer0TimerValue.Text, "") != 0)
            {
                // When the decimal parse fails, TCNT0 is set to 0 before the hex attempt and
                // gets its previous value back if that also fails.
                byte previous = TCNT0;
                // Byte range applies. "200" is taken as decimal 200, while "C8" fails the decimal
                // parse and becomes 200 through the hex path.
                if (!byte.TryParse(textboxTimer0TimerValue.Text, out TCNT0))
                {
                    try
                    {
                        // "1FF" is 511 in hex and does not fit a byte, so the conversion throws
                        // and the catch restores TCNT0.
                        TCNT0 = System.Convert.ToByte(textboxTimer0TimerValue.Text, 16);
                    }
                    catch (System.Exception)
                    {
                        TCNT0 = previous;
                        new errorInputInvalid().ShowDialog();
                        // Focus returns to the counter box after the dialog closes.
                        textboxTimer0TimerValue.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Rejects a field left holding only the "0x" prefix or nothing.
        /// </summary>
        void textboxTimer0Timer_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer0TimerValue.Text, "0x") == 0 || string.Compare(textboxTimer0TimerValue.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                // Focus is pulled back so the field is not left empty or prefix-only.
                textboxTimer0TimerValue.Focus();
            }
        }
        /// <summary>
        /// Uses the same decimal-then-hex parse as the counter handler, storing into OCR0 and
        /// leaving the display unchanged.
        /// </summary>
        void textboxTimer0OCR_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer0OCR.Text, "0x") != 0 && string.Compare(textboxTimer0OCR.Text, "") != 0)
            {
                // Kept for the catch, because the out argument below replaces OCR0 with 0 when
                // decimal parsing fails.
                byte previous = OCR0;
                if (!byte.TryParse(textboxTimer0OCR.Text, out OCR0))
                {
                    try
                    {
                        // Hex example: "7F" gives 127, while "100" never gets here because it
                        // parses as decimal 100 first.
                        OCR0 = System.Convert.ToByte(textboxTimer0OCR.Text, 16);
                    }
                    catch (System.Exception)
                    {
                        // OCR0 keeps its last accepted value when both readings fail.
                        OCR0 = previous;
                        new errorInputInvalid().ShowDialog();
                        textboxTimer0OCR.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Rejects an OCR0 field left holding only "0x" or nothing.
        /// </summary>
        void textboxTimer0OCR_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer0OCR.Text, "0x") == 0 || string.Compare(textboxTimer0OCR.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                textboxTimer0OCR.Focus();
            }
        }
        /// <summary>
        /// Same rule as Timer 0: the Timer 1 frequency combo box and label are enabled only for
        /// index 0.
        /// </summary>
        void comboboxTimer1ClockSource_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (comboboxTimer1ClockSource.SelectedIndex == 0)
            {
                comboboxTimer1ClockFrequency.Enabled = true;
                labelTimer1ClockFrequency.Enabled = true;
            }
            else
            {
                comboboxTimer1ClockFrequency.Enabled = false;
                labelTimer1ClockFrequency.Enabled = false;
            }
        }
        /// <summary>
        /// Timer 1 values are 16-bit, so this handler parses into a ushort with the range 0 to
        /// 65535 instead of a byte.
        /// </summary>
        void textboxTimer1TimerValue_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer1TimerValue.Text, "0x") != 0 && string.Compare(textboxTimer1TimerValue.Text, "") != 0)
            {
                ushort previous = TCNT1;
                // Decimal "1000" is taken as 1000. "70000" is too large for a ushort and falls
                // through to the hex attempt.
                if (!ushort.TryParse(textboxTimer1TimerValue.Text, out TCNT1))
                {
                    try
                    {
                        // Hex example: "FFFF" gives 65535. "70000" read as hex is 458752, which
                        // overflows UInt16 and goes to the catch.
                        TCNT1 = System.Convert.ToUInt16(textboxTimer1TimerValue.Text, 16);
                    }
                    catch (System.Exception)
                    {
                        // Restoring keeps TCNT1 at its last good value, since TryParse above set
                        // it to 0.
                        TCNT1 = previous;
                        new errorInputInvalid().ShowDialog();
                        textboxTimer1TimerValue.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same 16-bit decimal-then-hex parse as the Timer 1 counter handler, storing into
        /// ICR1.
        /// </summary>
        void textboxTimer1ICR1_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer1ICR1.Text, "0x") != 0 && string.Compare(textboxTimer1ICR1.Text, "") != 0)
            {
                // Saved because ushort.TryParse overwrites ICR1 through its out argument when it
                // fails.
                ushort previous = ICR1;
                if (!ushort.TryParse(textboxTimer1ICR1.Text, out ICR1))
                {
                    try
                    {
                        // Hex fallback. "0x03E8" gives 1000.
                        ICR1 = System.Convert.ToUInt16(textboxTimer1ICR1.Text, 16);
                    }
                    catch (System.Exception)
                    {
                        ICR1 = previous;
                        new errorInputInvalid().ShowDialog();
                        textboxTimer1ICR1.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same 16-bit parse, storing into OCR1A. No label is updated from it.
        /// </summary>
        void textboxTimer1OCR1A_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer1OCR1A.Text, "0x") != 0 && string.Compare(textboxTimer1OCR1A.Text, "") != 0)
            {
                // Saved before the out argument below can reset OCR1A to 0.
                ushort previous = OCR1A;
                if (!ushort.TryParse(textboxTimer1OCR1A.Text, out OCR1A))
                {
                    try
                    {
                        // Hex fallback. "8000" never reaches here because it parses as decimal
                        // 8000, while "8000h" fails both parses and is rejected.
                        OCR1A = System.Convert.ToUInt16(textboxTimer1OCR1A.Text, 16);
                    }
                    catch (System.Exception)
                    {
                        // OCR1A goes back to its saved value before the error dialog appears.
                        OCR1A = previous;
                        new errorInputInvalid().ShowDialog();
                        textboxTimer1OCR1A.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same 16-bit parse, storing into OCR1B.
        /// </summary>
        void textboxTimer1OCR1B_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer1OCR1B.Text, "0x") != 0 && string.Compare(textboxTimer1OCR1B.Text, "") != 0)
            {
                // Saved so that a failed hex attempt can undo the 0 written by TryParse.
                ushort previous = OCR1B;
                if (!ushort.TryParse(textboxTimer1OCR1B.Text, out OCR1B))
                {
                    try
                    {
                        // Hex fallback. "FF00" gives 65280.
                        OCR1B = System.Convert.ToUInt16(textboxTimer1OCR1B.Text, 16);
                    }
                    catch (System.Exception)
                    {
                        OCR1B = previous;
                        new errorInputInvalid().ShowDialog();
                        textboxTimer1OCR1B.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Rejects an OCR1B field left holding only "0x" or nothing.
        /// </summary>
        void textboxTimer1OCR1B_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer1OCR1B.Text, "0x") == 0 || string.Compare(textboxTimer1OCR1B.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                // The field is refocused so the user comes back to it.
                textboxTimer1OCR1B.Focus();
            }
        }
        /// <summary>
        /// Rejects an OCR1A field left holding only "0x" or nothing.
        /// </summary>
        void textboxTimer1OCR1A_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer1OCR1A.Text, "0x") == 0 || string.Compare(textboxTimer1OCR1A.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                textboxTimer1OCR1A.Focus();
            }
        }
        /// <summary>
        /// Rejects an ICR1 field left holding only "0x" or nothing.
        /// </summary>
        void textboxTimer1ICR1_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer1ICR1.Text, "0x") == 0 || string.Compare(textboxTimer1ICR1.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                textboxTimer1ICR1.Focus();
            }
        }
        /// <summary>
        /// Rejects a TCNT1 field left holding only "0x" or nothing.
        /// </summary>
        void textboxTimer1TimerValue_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer1TimerValue.Text, "0x") == 0 || string.Compare(textboxTimer1TimerValue.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                textboxTimer1TimerValue.Focus();
            }
        }
        /// <summary>
        /// Like Timer 0, disabling the group disables every Timer 1 setting inside it while keeping
        /// their values.
        /// </summary>
        void checkboxTimer1Enabled_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            groupboxTimer1Settings.Enabled = checkboxTimer1Enabled.Checked;
        }
        /// <summary>
        /// Index 0 enables the Timer 2 frequency selector and every other index disables it, as for
        /// timers 0 and 1.
        /// </summary>
        void comboboxTimer2ClockSource_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (comboboxTimer2ClockSource.SelectedIndex == 0)
            {
                comboboxTimer2ClockFrequency.Enabled = true;
                labelTimer2ClockFrequency.Enabled = true;
            }
            else
            {
                comboboxTimer2ClockFrequency.Enabled = false;
                labelTimer2ClockFrequency.Enabled = false;
            }
        }
        /// <summary>
        /// Timer 2 values are 8-bit like those of Timer 0, so they go into a byte, and text above
        /// 255 in both readings is rejected.
        /// </summary>
        void textboxTimer2TimerValue_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer2TimerValue.Text, "0x") != 0 && string.Compare(textboxTimer2TimerValue.Text, "") != 0)
            {
                // Saved because the out argument below overwrites TCNT2 with 0 on a failed decimal
                // parse.
                byte previous = TCNT2;
                if (!byte.TryParse(textboxTimer2TimerValue.Text, out TCNT2))
                {
                    try
                    {
                        // Hex fallback. "0x40" gives 64.
                        TCNT2 = System.Convert.ToByte(textboxTimer2TimerValue.Text, 16);
                    }
                    catch (System.Exception)
                    {
                        // TCNT2 keeps its last accepted value after a rejected entry.
                        TCNT2 = previous;
                        new errorInputInvalid().ShowDialog();
                        textboxTimer2TimerValue.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Rejects a TCNT2 field left holding only "0x" or nothing.
        /// </summary>
        void textboxTimer2TimerValue_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer2TimerValue.Text, "0x") == 0 || string.Compare(textboxTimer2TimerValue.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                textboxTimer2TimerValue.Focus();
            }
        }
        /// <summary>
        /// Uses the same byte parse as the Timer 2 counter handler, storing into OCR2.
        /// </summary>
        void textboxTimer2OCR2_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer2OCR2.Text, "0x") != 0 && string.Compare(textboxTimer2OCR2.Text, "") != 0)
            {
                // Kept for the catch, because TryParse replaces OCR2 even on failure.
                byte previous = OCR2;
                if (!byte.TryParse(textboxTimer2OCR2.Text, out OCR2))
                {
                    try
                    {
                        // Hex fallback. "FA" gives 250, while "FAB" is 4011 and overflows a byte.
                        OCR2 = System.Convert.ToByte(textboxTimer2OCR2.Text, 16);
                    }
                    catch (System.Exception)
                    {
                        OCR2 = previous;
                        new errorInputInvalid().ShowDialog();
                        textboxTimer2OCR2.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Rejects an OCR2 field left holding only "0x" or nothing.
        /// </summary>
        void textboxTimer2OCR2_Leave(System.Object sender, System.EventArgs e)
        {
            if (string.Compare(textboxTimer2OCR2.Text, "0x") == 0 || string.Compare(textboxTimer2OCR2.Text, "") == 0)
            {
                new errorInputInvalid().ShowDialog();
                textboxTimer2OCR2.Focus();
            }
        }
        /// <summary>
        /// Unchecking disables the Timer 2 group and every control inside it.
        /// </summary>
        void checkboxTimer2Enabled_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            groupboxTimer2Settings.Enabled = checkboxTimer2Enabled.Checked;
        }
        /// <summary>
        /// The watchdog timeout label and combo box follow this checkbox together, so a timeout can
        /// be chosen only while the watchdog is enabled.
        /// </summary>
        void checkboxWatchdogEnabled_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            labelWatchdogTimeout.Enabled = checkboxWatchdogEnabled.Checked;
            comboboxWatchdogFrequency.Enabled = checkboxWatchdogEnabled.Checked;
        }
        /// <summary>
        /// The receiver interrupt option follows the receiver checkbox alone, while the shared
        /// protocol group stays enabled as long as either direction is on.
        /// </summary>
        void checkboxUSARTReceiverEnabled_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            checkboxUSARTReceiverInterrupt.Enabled = checkboxUSARTReceiverEnabled.Checked;
            // Both USART handlers compute this same OR from the two checkboxes, so the group's
            // state does not depend on which box was clicked last. Unchecking both disables it.
            groupboxUARTProtocol.Enabled = (checkboxUSARTTransmitterEnabled.Checked) || (checkboxUSARTReceiverEnabled.Checked);
        }
        void checkboxUSARTTransmitterEnabled_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            checkboxUSARTTransmitterInterrupt.Enabled = checkboxUSARTTransmitterEnabled.Checked;
            // Same expression as in the receiver handler, so unchecking the transmitter leaves the
            // protocol group enabled while the receiver is still checked.
            groupboxUARTProtocol.Enabled = (checkboxUSARTTransmitterEnabled.Checked) || (checkboxUSARTReceiverEnabled.Checked);
        }
    }
}
