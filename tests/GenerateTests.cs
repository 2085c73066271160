/*
 * Builds whole projects through the wizard for each IDE layout and device, then reads the written
 * files back: which files exist, which register values init.c assigns, which macros includes.h
 * defines and which interrupt handlers the main file holds. Each test ends by compiling the output
 * with avr-gcc for the matching part, so a generated project that no longer builds fails the test.
 * Each test makes a fresh folder and deletes it only after every check has passed.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using WinAVR_Wizard;
using Xunit;

public class GenerateTests
{
    /// <summary>
    /// Helper files copied in when the character LCD or the graphic LCD is enabled; the first test
    /// expects both sets in the project.
    /// </summary>
    static readonly string[] CharacterLcdFiles = { "avrlibdefs.h", "avrlibtypes.h", "global.h", "lcd.h", "lcd.c", "lcdconf.h" };
    static readonly string[] GraphicLcdFiles = { "font5x7.h", "fontgr.h", "glcd.c", "glcd.h", "ks0108.c", "ks0108.h", "ks0108conf.h" };

    /// <summary>
    /// Reads a generated file given a base folder and the path parts below it, joined in order.
    /// </summary>
    static string Generated(string folder, params string[] path) { return File.ReadAllText(Path.Combine(folder, Path.Combine(path))); }

    [Fact]
    public void AvrStudio4ProjectHoldsTheSettingsAndCompiles()
    {
        string folder = Wizard.NewFolder();
        using (var wizard = Wizard.Start())
        {
            wizard.Type("textboxProjectName", "blink");
            wizard.Type("textboxProjectAuthor", "Jörg Müller");      // two bytes each for ö and ü
            wizard.Check("radiobuttonProjectIDE4");
            wizard.Type("inputboxDDRB", "0xFF");
            wizard.Type("inputboxPORTD", "15");
            wizard.Check("checkboxTimer1Enabled");
            wizard.Pick("comboboxTimer1ClockFrequency", 2);
            wizard.Check("checkboxTimer1Overflow");
            wizard.Check("checkboxUSARTReceiverEnabled");
            wizard.Check("checkboxUSARTTransmitterEnabled");
            wizard.Check("checkboxCLCDEnabled");
            wizard.Pick("comboboxCLCDPort", 2);
            wizard.Check("checkboxGLCDEnabled");
            wizard.Check("radiobuttonGLCDControlD");
            // With no error, the folder prompt is the only form shown.
            Assert.Equal("Browse For Folder", Assert.Single(wizard.Generate(folder)).Text);
        }
        string project = Path.Combine(folder, "blink");
        // The IDE4 layout puts every file straight into folder/name, beside the .aps and .aws
        // files.
        foreach (string file in new[] { "blink.aps", "blink.aws", "blink.c", "includes.h", "init.h", "init.c" }.Concat(CharacterLcdFiles).Concat(GraphicLcdFiles))
            Assert.True(File.Exists(Path.Combine(project, file)), file);
        // No device was picked, so the default part is expected to be the ATmega16.
        Assert.Equal("ATMEGA16", XDocument.Load(Path.Combine(project, "blink.aws")).Root.Element("part").Attribute("name").Value);
        Assert.Contains("<SOURCEFILE>lcd.c</SOURCEFILE>", Generated(project, "blink.aps"));
        // The copied library file keeps its banner, with a tab before the file name and Windows
        // line ends.
        Assert.StartsWith("/*****", Generated(project, "ks0108.c"));
        Assert.Contains("*\tks0108.c\r\n", Generated(project, "ks0108.c"));

        string init = Generated(project, "init.c");
        // Worked values: 15 is written as 0x0F; TCCR1B 0x03 is clock list index 2 plus one; TIMSK
        // 0x04 sets TOIE1, bit 2; UCSRB 0x18 is RXEN 0x10 plus TXEN 0x08; UCSRC 0x86 is URSEL 0x80
        // plus 8-bit characters 0x06; ACSR 0x80 keeps the comparator off. Each value is expected
        // on its own tab-indented CRLF line.
        foreach (string line in new[] { "DDRB = 0xFF;", "PORTD = 0x0F;", "TCCR1B = 0x03;", "TIMSK = 0x04;", "UBRRL = 0x33;", "UCSRB = 0x18;",
                                         "UCSRC = 0x86;", "ACSR = 0x80;", "lcdInit();", "glcdInit();" })
            Assert.Contains("\t" + line + "\r\n", init);
        string includes = Generated(project, "includes.h");
        // The frequency box was left untouched, so 8 MHz is the value expected by default.
        Assert.Contains("#define F_CPU 8000000UL", includes);
        Assert.Contains("#define LCD_PORT PORTC", includes);
        Assert.Contains("#define GLCD_CTRL_PORT PORTD", includes);
        string main = Generated(project, "blink.c");
        // Ticking the overflow interrupt adds its handler, and the global enable sei() is expected
        // in main too.
        Assert.Contains("ISR(TIMER1_OVF_vect)", main);
        Assert.Contains("\tsei();", main);
        Wizard.CompileWithAvrGcc(project, "atmega16");
        Directory.Delete(folder, true);
    }

    [Fact]
    public void AvrStudio5SolutionHoldsTheProjectAndCompiles()
    {
        string folder = Wizard.NewFolder();
        using (var wizard = Wizard.Start())
        {
            wizard.Type("textboxProjectName", "clock");
            wizard.Check("radiobuttonProjectIDE5");
            wizard.Pick("comboboxDeviceName", 2);
            wizard.Check("checkboxTimer0Enabled");
            wizard.Pick("comboboxTimer0Mode", 1);
            wizard.Type("textboxTimer0OCR", "0x7D");
            wizard.Check("checkboxTimer0CompareMatch");
            wizard.Check("checkboxSPIEnabled");
            wizard.Check("checkboxSPIInterrupt");
            wizard.Check("checkboxCLCDEnabled");
            wizard.Pick("comboboxCLCDChars", 6);
            wizard.Generate(folder);
        }
        // The IDE5 layout nests one level deeper: folder/name holds the .avrsln, and
        // folder/name/name holds the project and its sources.
        string project = Path.Combine(folder, "clock", "clock");
        Assert.Contains("clock\\clock.avrgccproj", Generated(folder, "clock", "clock.avrsln"));
        XNamespace ms = "http://schemas.microsoft.com/developer/msbuild/2003";
        var proj = XDocument.Load(Path.Combine(project, "clock.avrgccproj")).Root;
        // The project GUID must match this fixed value, not one made per run.
        Assert.Equal("{7C841CBB-1E9A-4451-B6BC-DFB8E6BF921F}", proj.Descendants(ms + "ProjectGuid").Single().Value);
        // Device list index 2 gives the ATmega32; in the other tests, index 0 gives the ATmega8
        // and index 1 the ATmega16.
        Assert.Equal("ATmega32", proj.Descendants(ms + "avrdevice").Single().Value);
        // Every written file other than the project file must appear as a Compile item, and
        // nothing else may, compared after sorting by name.
        var compiled = proj.Descendants(ms + "Compile").Select(c => c.Attribute("Include").Value).OrderBy(n => n);
        var written = Directory.GetFiles(project).Select(Path.GetFileName).Where(n => n != "clock.avrgccproj").OrderBy(n => n);
        Assert.Equal(written, compiled);

        string init = Generated(project, "init.c");
        // Timer0 mode index 1 with 0x7D writes OCR0 before TCCR0 = 0x09, which is WGM01 0x08 for
        // clear-on-compare plus CS00 0x01. SPCR 0xD0 is SPIE 0x80, SPE 0x40 and MSTR 0x10.
        Assert.Contains("\tOCR0 = 0x7D;\r\n\tTCCR0 = 0x09;", init);
        Assert.Contains("\tSPCR = 0xD0;", init);
        // Character count index 6 selects the two-controller display, the same choice that
        // relabels pin 3 as EN2 in the window tests.
        Assert.Contains("#define LCD_TWO_CONTROLLERS 1", Generated(project, "includes.h"));
        string main = Generated(project, "clock.c");
        Assert.Contains("ISR(TIMER0_COMP_vect)", main);
        Assert.Contains("ISR(SPI_STC_vect)", main);
        Wizard.CompileWithAvrGcc(project, "atmega32");
        Directory.Delete(folder, true);
    }

    [Fact]
    public void ATmega8ProjectLeavesOutWhatTheDeviceLacks()
    {
        string folder = Wizard.NewFolder();
        using (var wizard = Wizard.Start())
        {
            wizard.Type("textboxProjectName", "small");
            // Features are ticked while the default device is set, and the ATmega8 is picked
            // afterwards, so the switch itself must drop them from the output.
            wizard.Check("checkboxTimer0Enabled");
            wizard.Check("checkboxTimer0CompareMatch");
            wizard.Check("checkboxINT0Enabled");
            wizard.Check("checkboxINT2Enabled");
            wizard.Check("checkboxCLCDEnabled");
            wizard.Check("checkboxGLCDEnabled");
            wizard.Pick("comboboxDeviceName", 0);
            // On the ATmega8 the LCD port list is Port B, Port D, so index 1 gives PORTD.
            wizard.Pick("comboboxCLCDPort", 1);
            wizard.Generate(folder);
        }
        string project = Path.Combine(folder, "small");
        string init = Generated(project, "init.c");
        // Port A, OCR0, INT2 and the compare handler must all be absent while INT0 stays, and the
        // graphic LCD falls back to data B and control C.
        Assert.DoesNotContain("DDRA", init);
        Assert.DoesNotContain("OCR0", init);
        string main = Generated(project, "small.c");
        Assert.Contains("ISR(INT0_vect)", main);
        Assert.DoesNotContain("INT2_vect", main);
        Assert.DoesNotContain("TIMER0_COMP_vect", main);
        string includes = Generated(project, "includes.h");
        Assert.Contains("#define LCD_PORT PORTD", includes);
        Assert.Contains("#define GLCD_DATA_PORT PORTB", includes);
        Assert.Contains("#define GLCD_CTRL_PORT PORTC", includes);
        Wizard.CompileWithAvrGcc(project, "atmega8");
        Directory.Delete(folder, true);
    }
}
