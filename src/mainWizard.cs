/*
 * A Windows Forms wizard window that gathers settings for an AVR microcontroller project and
 * writes the project to disk. At startup it picks default entries in every option list and
 * restores three saved project preferences. While the user edits, event handlers keep dependent
 * controls in step: the chosen device enables or disables port A and other features, the clock
 * text rewrites the prescaler labels, and the register text boxes parse into byte fields whose
 * bits drive per-pin labels. Each PORTx/DDRx pair is read together, so a pin label always reflects
 * both fields. Generate runs the generators, checks the name, asks for a folder in a loop, writes
 * the project, source and header files plus any LCD library resources, and can then open the
 * project and close the window.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Text;

namespace WinAVR_Wizard
{

    public partial class mainWizard : Form
    {
        /// <summary>
        /// InitializeControls must run after InitializeComponent, because the designer code is what
        /// creates the controls it sets.
        /// </summary>
        public mainWizard()
        {
            InitializeComponent();
            InitializeControls();
        }

        /// <summary>
        /// Each SelectedIndex is a position in the item list defined on that control, not a value.
        /// Reordering or inserting items in the designer silently changes these defaults.
        /// </summary>
        private void InitializeControls()
        {
            //Device Name
            comboboxDeviceName.SelectedIndex = 1;
            //Timer 0
            comboboxTimer0ClockSource.SelectedIndex = 0;
            // Index 0 is the first prescaler entry; its text is rewritten by
            // textboxFrequency_Leave, but the selected position stays the same.
            comboboxTimer0ClockFrequency.SelectedIndex = 0;
            comboboxTimer0Mode.SelectedIndex = 0;
            comboboxTimer0Output.SelectedIndex = 0;
            //Timer 1
            comboboxTimer1ClockSource.SelectedIndex = 0;
            comboboxTimer1ClockFrequency.SelectedIndex = 0;
            comboboxTimer1Mode.SelectedIndex = 0;
            comboboxTimer1OutputA.SelectedIndex = 0;
            comboboxTimer1OutputB.SelectedIndex = 0;
            //Timer 2
            comboboxTimer2ClockFrequency.SelectedIndex = 0;
            comboboxTimer2ClockSource.SelectedIndex = 0;
            comboboxTimer2Mode.SelectedIndex = 0;
            comboboxTimer2Output.SelectedIndex = 0;
            //WatchDog Timer
            comboboxWatchdogFrequency.SelectedIndex = 0;
            //UART
            comboboxUARTBaudRate.SelectedIndex = 6;
            // Baud rate 6 and data bits 3 are positions in their lists, chosen so the UART starts
            // on a non-first entry.
            comboboxUARTDataBits.SelectedIndex = 3;
            comboboxUARTParityBit.SelectedIndex = 0;
            //SPI
            comboboxSPIFrequency.SelectedIndex = 0;
            //ADC
            comboboxADCClock.SelectedIndex = 0;
            comboboxADCReferenceVoltage.SelectedIndex = 0;
            comboboxADCTrigger.SelectedIndex = 0;
            //Character LCD
            comboboxCLCDPort.SelectedIndex = 0;
            // The LCD port list is rebuilt whenever the device changes, and that rebuild resets
            // the selection to index 0.
            comboboxCLCDChars.SelectedIndex = 2;
            //INT
            comboboxINT0Trigger.SelectedIndex = 0;
            comboboxINT1Trigger.SelectedIndex = 0;
            comboboxINT2Trigger.SelectedIndex = 0;
            //Project
            checkboxProjectClose.Checked = WinAVR_Wizard.Properties.Settings.Default.ProjectClose;
            checkboxProjectOpen.Checked = WinAVR_Wizard.Properties.Settings.Default.ProjectOpen;
            // The two IDE radio buttons act as a pair: IDE4 false selects IDE5, and the rest of
            // the form only ever tests radiobuttonProjectIDE4.
            if (WinAVR_Wizard.Properties.Settings.Default.IDE4)
                radiobuttonProjectIDE4.Checked = true;
            else
                radiobuttonProjectIDE5.Checked = true;
        }

        /// <summary>
        /// Closing this window ends the whole application. This includes the Exit button and the
        /// Close at the end of a successful generate.
        /// </summary>
        private void mainWizard_FormClosed(object sender, FormClosedEventArgs e)
        { Application.Exit(); }

        private void buttonExit_Click(object sender, EventArgs e)
        { Close(); }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            // Shown modally, so the wizard cannot be used until the about box is dismissed.
            aboutBox about = new aboutBox();
            about.ShowDialog();
        }

        /// <summary>
        /// Every click runs GenerateRegisters before any check. After that it validates the project
        /// name, then loops over folder selection and writing until the files are written or the
        /// user cancels.
        /// </summary>
        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            // This runs before the name check, so it runs even on a click that ends at the
            // invalid-name dialog.
            GenerateRegisters();

            // The first element is the program path; each later argument that exactly equals
            // "/debug" opens the debug dialog, so passing it twice shows the dialog twice.
            String[] arguments = System.Environment.GetCommandLineArgs();
            foreach (String argument in arguments)
            {
                // String.Compare here is case-sensitive, so "/DEBUG" does not match.
                if (String.Compare(argument, "/debug") == 0)
                {
                    GenerateDebugDialog();
                }
            }

            //Test for valid name
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                // The empty-name test sits inside the loop, so it relies on
                // GetInvalidFileNameChars returning at least one character. The name later becomes
                // both a folder name and the base of every file name, which is why invalid
                // file-name characters are rejected.
                if ((textboxProjectName.Text.Contains(c)) || (String.Compare(textboxProjectName.Text, "") == 0))
                {
                    errorInvalidName errorFilename = new errorInvalidName();
                    errorFilename.ShowDialog();
                    // Returning here means no folder dialog is shown and nothing is written.
                    return;
                }
            }

            // outputFile doubles as the loop flag: after the last Close it still holds a stream
            // reference, so the loop ends. The catch below resets it to null to ask for a folder
            // again.
            FileStream outputFile = null;
            String folderPath;
            // The loop keeps asking for a folder until every file has been written. Cancelling the
            // folder dialog or the "project exists" dialog is the only way out without writing
            // anything.
            while (outputFile == null)
            {
                folderBrowserDialog1.Description = "Select the folder where you want to save your project:";
                // The dialog keeps its last selected path between passes, so a retry after an
                // error starts from the same folder.
                DialogResult result = folderBrowserDialog1.ShowDialog();

                //User cancelled
                if (result == DialogResult.Cancel)
                    return;

                // For example, a selected path C:\Work and name Blink give C:\Work\Blink\.
                // CreateDirectory does nothing if that folder already exists.
                folderPath = folderBrowserDialog1.SelectedPath + "\\" + textboxProjectName.Text + "\\";
                Directory.CreateDirectory(folderPath);

                //Check if project exists
                if (System.IO.File.Exists(folderPath + textboxProjectName.Text + (radiobuttonProjectIDE4.Checked ? ".aps" : ".avrsln")))
                {
                    // Any result other than Cancel goes on and overwrites, because File.Create
                    // truncates existing files.
                    errorProjectExists errorExists = new errorProjectExists();
                    DialogResult dialogResult = errorExists.ShowDialog();
                    if (dialogResult == DialogResult.Cancel)
                        return;
                }

                try
                {
                    // IDE4 layout: Blink.aps and Blink.aws both go in C:\Work\Blink\, next to the
                    // source files.
                    if (radiobuttonProjectIDE4.Checked == true)
                    {
                        outputFile = System.IO.File.Create(folderPath + textboxProjectName.Text +".aps");
                        String outputProjectFile = GenerateOutputProjectFile(folderPath);
                        // GetBytes on a UTF8Encoding returns only the encoded text, without a
                        // byte-order mark. Its length therefore equals Encoding.UTF8.GetByteCount,
                        // and the whole array is written.
                        outputFile.Write(new UTF8Encoding(true).GetBytes(outputProjectFile), 0, Encoding.UTF8.GetByteCount(outputProjectFile));
                        outputFile.Close();

                        outputFile = System.IO.File.Create(folderPath + textboxProjectName.Text + ".aws");
                        String outputProjectAWS = GenerateProjectAWS();
                        outputFile.Write(new UTF8Encoding(true).GetBytes(outputProjectAWS), 0, Encoding.UTF8.GetByteCount(outputProjectAWS));
                        outputFile.Close();
                    }
                    else
                    {
                        /*  Generate a Solution File "SolutionName.avrsln"  */
                        outputFile = System.IO.File.Create(folderPath + textboxProjectName.Text + ".avrsln");
                        // The same project-file generator is used for the .avrsln solution file.
                        // It is passed the folder before the project subfolder is appended.
                        String outputProjectFile = GenerateOutputProjectFile(folderPath);
                        outputFile.Write(new UTF8Encoding(true).GetBytes(outputProjectFile), 0, Encoding.UTF8.GetByteCount(outputProjectFile));
                        outputFile.Close();

                        /*  Generate a Project Subfolder with path  /SolutionName/ProjectName/  */
                        folderPath = folderPath + textboxProjectName.Text + "\\";
                        // From here folderPath is the project subfolder, for example
                        // C:\Work\Blink\Blink\. All later files land there, and the open step
                        // climbs back with "..\\" to reach the solution.
                        Directory.CreateDirectory(folderPath);

                        /*  Generate .avrgccproj file inside the Project  */
                        outputFile = System.IO.File.Create(folderPath + textboxProjectName.Text + ".avrgccproj");
                        // The .avrgccproj file gets the same text as the IDE4 .aws file.
                        String outputProjectAWS = GenerateProjectAWS();
                        outputFile.Write(new UTF8Encoding(true).GetBytes(outputProjectAWS), 0, Encoding.UTF8.GetByteCount(outputProjectAWS));
                        outputFile.Close();
                    }

                    /*  Generate the project's main source file "ProjectName.c"  */
                    outputFile = System.IO.File.Create(folderPath + textboxProjectName.Text + ".c");
                    // The main source and the three headers go to folderPath, which is the
                    // solution folder for IDE4 and the project subfolder for IDE5.
                    String outputProjectC = GenerateProjectC();
                    outputFile.Write(new UTF8Encoding(true).GetBytes(outputProjectC), 0, Encoding.UTF8.GetByteCount(outputProjectC));
                    outputFile.Close();
                    outputFile = System.IO.File.Create(folderPath + "includes.h");
                    String outputIncludesH = GenerateIncludesH();
                    outputFile.Write(new UTF8Encoding(true).GetBytes(outputIncludesH), 0, Encoding.UTF8.GetByteCount(outputIncludesH));
                    outputFile.Close();
                    outputFile = System.IO.File.Create(folderPath + "init.h");
                    String outputInitH = GenerateInitH();
                    outputFile.Write(new UTF8Encoding(true).GetBytes(outputInitH), 0, Encoding.UTF8.GetByteCount(outputInitH));
                    outputFile.Close();
                    outputFile = System.IO.File.Create(folderPath + "init.c");
                    String outputInitC = GenerateInitC();
                    outputFile.Write(new UTF8Encoding(true).GetBytes(outputInitC), 0, Encoding.UTF8.GetByteCount(outputInitC));
                    outputFile.Close();

                    // Each exported resource gets a generated header prepended by ExportResource.
                    // When both LCD options are checked, the three shared avrlib and global
                    // headers are written twice with the same content.
                    if (checkboxCLCDEnabled.Checked)
                    {
                        ExportResource("avrlibdefsh", "avrlibdefs.h", folderPath);
                        ExportResource("avrlibtypesh", "avrlibtypes.h", folderPath);
                        ExportResource("globalh", "global.h", folderPath);
                        ExportResource("lcdh", "lcd.h", folderPath);
                        ExportResource("lcdc", "lcd.c", folderPath);
                        ExportResource("lcdconfh", "lcdconf.h", folderPath);
                    }

                    if (checkboxGLCDEnabled.Checked)
                    {
                        ExportResource("avrlibdefsh", "avrlibdefs.h", folderPath);
                        ExportResource("avrlibtypesh", "avrlibtypes.h", folderPath);
                        ExportResource("globalh", "global.h", folderPath);
                        ExportResource("font5x7h", "font5x7.h", folderPath);
                        ExportResource("fontgrh", "fontgr.h", folderPath);
                        ExportResource("glcdc", "glcd.c", folderPath);
                        ExportResource("glcdh", "glcd.h", folderPath);
                        ExportResource("ks0108c", "ks0108.c", folderPath);
                        ExportResource("ks0108h", "ks0108.h", folderPath);
                        ExportResource("ks0108confh", "ks0108conf.h", folderPath);
                    }

                    // Process.Start opens the file with whatever application is associated with
                    // its extension. If that fails it throws a Win32Exception, which the catch
                    // treats as "files already written".
                    if (checkboxProjectOpen.Checked)
                    {
                        if (radiobuttonProjectIDE4.Checked == true)
                            System.Diagnostics.Process.Start(folderPath + textboxProjectName.Text + ".aps");
                        else
                            System.Diagnostics.Process.Start(folderPath + "..\\" + textboxProjectName.Text + ".avrsln");
                    }

                    // Close raises FormClosed, which exits the application. It is skipped if
                    // opening the project threw, because control jumps to the catch.
                    if (checkboxProjectClose.Checked)
                        Close();
                }
                catch (Exception exception)
                {
                    // A file that could not be written asks for a folder again; a project that
                    // could not be opened is already written.
                    if (!(exception is System.ComponentModel.Win32Exception))
                        outputFile = null;
                    // Both failure kinds show the same dialog. After a Win32Exception, outputFile
                    // is still non-null, so the loop ends instead of asking for a folder again.
                    errorAccessDenied errorAccess = new errorAccessDenied();
                    errorAccess.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Only the IDE choice and the two project checkboxes are persisted. Save writes them to
        /// the user settings that InitializeControls reads at the next start.
        /// </summary>
        private void buttonProjectSaveSettings_Click(object sender, EventArgs e)
        {
            WinAVR_Wizard.Properties.Settings.Default.IDE4 = radiobuttonProjectIDE4.Checked;
            WinAVR_Wizard.Properties.Settings.Default.ProjectClose = checkboxProjectClose.Checked;
            WinAVR_Wizard.Properties.Settings.Default.ProjectOpen = checkboxProjectOpen.Checked;
            WinAVR_Wizard.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Reads a text resource embedded in this assembly and writes it to the project folder
        /// under a new name, with GenerateHeader output in front. For example, "lcdh" is read as
        /// "WinAVR_Wizard.lcdh.txt" and written as lcd.h.
        /// </summary>
        private void ExportResource(String ResourceName, String OutputName, String outputProjectFilePath)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The manifest name must match exactly. If no resource matches,
            // GetManifestResourceStream returns null, the StreamReader constructor throws, and the
            // generate catch asks for a folder again.
            Stream resource = assembly.GetManifestResourceStream("WinAVR_Wizard." + ResourceName + ".txt");
            StreamReader reader = new StreamReader(resource);
            String resourceText = GenerateHeader(OutputName) + reader.ReadToEnd();
            reader.Close();
            // File.Create replaces any existing file of that name, which is why a second export of
            // a shared header is harmless.
            FileStream resourceTemplateFile = System.IO.File.Create(outputProjectFilePath + OutputName);
            resourceTemplateFile.Write(new UTF8Encoding(true).GetBytes(resourceText), 0, Encoding.UTF8.GetByteCount(resourceText));
            resourceTemplateFile.Close();
        }

        /// <summary>
        /// Treats the text as a frequency in MHz, multiplies by 1000 and writes kHz labels for each
        /// prescaler entry. Only item text changes; selected indexes are kept.
        /// </summary>
        private void textboxFrequency_Leave(object sender, EventArgs e)
        {
            // On invalid text, focus is sent back to the box and every label keeps its previous
            // value.
            if (Double.TryParse(textboxFrequency.Text, out _) == false)
            {
                errorInputInvalid error = new errorInputInvalid();
                error.ShowDialog();
                textboxFrequency.Focus();
                return;
            }
            // For example, 8 gives 8000, 1000, 125, 31.25 and 7.8125 kHz for divisors 1, 8, 64,
            // 256 and 1024. Each list must already hold at least as many items as the indexes
            // written here.
            comboboxTimer0ClockFrequency.Items[00] = ((Convert.ToDouble(textboxFrequency.Text) * 1000)).ToString() + " kHz";
            comboboxTimer0ClockFrequency.Items[01] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 008).ToString() + " kHz";
            comboboxTimer0ClockFrequency.Items[02] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 064).ToString() + " kHz";
            comboboxTimer0ClockFrequency.Items[03] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 256).ToString() + " kHz";
            comboboxTimer0ClockFrequency.Items[04] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 1024).ToString() + " kHz";

            // Timer 1 uses the same five divisors as timer 0.
            comboboxTimer1ClockFrequency.Items[00] = ((Convert.ToDouble(textboxFrequency.Text) * 1000)).ToString() + " kHz";
            comboboxTimer1ClockFrequency.Items[01] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 008).ToString() + " kHz";
            comboboxTimer1ClockFrequency.Items[02] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 064).ToString() + " kHz";
            comboboxTimer1ClockFrequency.Items[03] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 256).ToString() + " kHz";
            comboboxTimer1ClockFrequency.Items[04] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 1024).ToString() + " kHz";

            // Timer 2 has a different divisor set: 1, 8, 32, 64, 128, 256 and 1024, so its list
            // needs seven items.
            comboboxTimer2ClockFrequency.Items[00] = ((Convert.ToDouble(textboxFrequency.Text) * 1000)).ToString() + " kHz";
            comboboxTimer2ClockFrequency.Items[01] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 008).ToString() + " kHz";
            comboboxTimer2ClockFrequency.Items[02] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 032).ToString() + " kHz";
            comboboxTimer2ClockFrequency.Items[03] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 064).ToString() + " kHz";
            comboboxTimer2ClockFrequency.Items[04] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 128).ToString() + " kHz";
            comboboxTimer2ClockFrequency.Items[05] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 256).ToString() + " kHz";
            comboboxTimer2ClockFrequency.Items[06] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 1024).ToString() + " kHz";

            // SPI divisors are 4, 16, 64 and 128; with 8 MHz this gives 2000, 500, 125 and 62.5
            // kHz.
            comboboxSPIFrequency.Items[0] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 4).ToString() + " kHz";
            comboboxSPIFrequency.Items[1] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 16).ToString() + " kHz";
            comboboxSPIFrequency.Items[2] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 64).ToString() + " kHz";
            comboboxSPIFrequency.Items[3] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 128).ToString() + " kHz";

            // ADC divisors run through the powers of two from 2 to 128, written to items 0 to 6.
            comboboxADCClock.Items[00] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 2).ToString() + " kHz";
            comboboxADCClock.Items[01] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 4).ToString() + " kHz";
            comboboxADCClock.Items[02] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 8).ToString() + " kHz";
            comboboxADCClock.Items[03] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 16).ToString() + " kHz";
            comboboxADCClock.Items[04] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 32).ToString() + " kHz";
            comboboxADCClock.Items[05] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 64).ToString() + " kHz";
            comboboxADCClock.Items[06] = ((Convert.ToDouble(textboxFrequency.Text) * 1000) / 128).ToString() + " kHz";
        }

        /// <summary>
        /// Only the exact text "ATmega8" takes the restricted branch; every other device name takes
        /// the full-feature branch.
        /// </summary>
        private void comboboxDeviceName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (String.Compare(comboboxDeviceName.Text, "ATmega8") == 0)
            {
                inputboxDDRA.Enabled = false;
                inputboxPORTA.Enabled = false;
                // Port A, INT2, pin C7 and the timer 0 mode, output and compare controls are
                // disabled together, with notice labels made visible in their place.
                groupboxIOPortAConfiguration.Enabled = false;
                groupboxINT2.Enabled = false;

                noPortA.Visible = true;
                labelIOCBit.Enabled = false;
                C7IO.Enabled = false;
                C7Val.Enabled = false;
                labelIOPortC7NotAvailable.Visible = true;
                labelINT2NotAvailable.Visible = true;
                labelTimer0Mode.Enabled = false;
                comboboxTimer0Mode.Enabled = false;
                labelTimer0Output.Enabled = false;
                comboboxTimer0Output.Enabled = false;
                checkboxTimer0CompareMatch.Enabled = false;
                labelTimer0OCR0.Enabled = false;
                textboxTimer0OCR.Enabled = false;
                labelTimer0FeaturesNotAvailable.Visible = true;
                // Clearing the items drops the selection, so index 0 is set again. On this list
                // index 0 means Port B, while on the full list it means Port A.
                comboboxCLCDPort.Items.Clear();
                comboboxCLCDPort.Items.AddRange(new object[] { "Port B", "Port D" });
                comboboxCLCDPort.SelectedIndex = 0;
                // The GLCD data and control choices are forced to port B and port C, because ports
                // A and C are disabled as data choices here and A is disabled as a control choice.
                radiobuttonGLCDDataA.Enabled = false;
                radiobuttonGLCDDataC.Enabled = false;
                radiobuttonGLCDControlA.Enabled = false;
                radiobuttonGLCDDataB.Checked = true;
                radiobuttonGLCDControlC.Checked = true;
            }
            else
            {
                // This branch undoes each enable and visibility change made by the ATmega8 branch.
                inputboxDDRA.Enabled = true;
                inputboxPORTA.Enabled = true;
                groupboxIOPortAConfiguration.Enabled = true;
                groupboxINT2.Enabled = true;

                noPortA.Visible = false;
                labelIOCBit.Enabled = true;
                C7IO.Enabled = true;
                C7Val.Enabled = true;
                labelIOPortC7NotAvailable.Visible = false;
                labelINT2NotAvailable.Visible = false;
                labelTimer0Mode.Enabled = true;
                comboboxTimer0Mode.Enabled = true;
                labelTimer0Output.Enabled = true;
                comboboxTimer0Output.Enabled = true;
                checkboxTimer0CompareMatch.Enabled = true;
                labelTimer0OCR0.Enabled = true;
                textboxTimer0OCR.Enabled = true;
                labelTimer0FeaturesNotAvailable.Visible = false;
                comboboxCLCDPort.Items.Clear();
                comboboxCLCDPort.Items.AddRange(new object[] { "Port A", "Port B", "Port C", "Port D" });
                comboboxCLCDPort.SelectedIndex = 0;
                // The GLCD radio buttons disabled above are not re-enabled directly in this
                // branch. These two calls are its only GLCD step.
                GLCDDataPortChanged();
                GLCDControlPortChanged();
            }
        }

        private void inputboxPORTA_TextChanged(object sender, EventArgs e)
        {
            // A bare "0x" or an empty box is skipped while typing, so a value can be entered
            // without an error after every keystroke. The Leave handler rejects it if editing
            // stops there.
            if (String.Compare(inputboxPORTA.Text, "0x") != 0 && String.Compare(inputboxPORTA.Text, "") != 0)
            {
                // Saved before TryParse, because TryParse sets PORTA to 0 when it fails, and the
                // catch must restore the last accepted value.
                byte previous = PORTA;
                // Decimal is tried first and hex second. "10" is therefore decimal 10 (0x0A),
                // while "0x10", "FF" or "1F" fail the decimal parse and are read as hex.
                // Convert.ToByte with base 16 accepts an optional "0x" prefix.
                if (byte.TryParse(inputboxPORTA.Text, out PORTA) == false)
                {
                    try
                    {
                        PORTA = Convert.ToByte(inputboxPORTA.Text, 16);
                        // Each pin label combines the PORTA and DDRA bits: an input shows Pullup
                        // or Pulldown by its PORTA bit, and an output shows HIGH or LOW. For
                        // example, PORTA 0x05 with DDRA 0x01 gives A0 HIGH, A1 Pulldown and A2
                        // Pullup.
                        A0Val.Text = (((PORTA & (1 << 0)) == 0x00) ? (((DDRA & (1 << 0)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 0)) == 0x00) ? "Pullup" : "HIGH"));
                        A1Val.Text = (((PORTA & (1 << 1)) == 0x00) ? (((DDRA & (1 << 1)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 1)) == 0x00) ? "Pullup" : "HIGH"));
                        A2Val.Text = (((PORTA & (1 << 2)) == 0x00) ? (((DDRA & (1 << 2)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 2)) == 0x00) ? "Pullup" : "HIGH"));
                        A3Val.Text = (((PORTA & (1 << 3)) == 0x00) ? (((DDRA & (1 << 3)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 3)) == 0x00) ? "Pullup" : "HIGH"));
                        A4Val.Text = (((PORTA & (1 << 4)) == 0x00) ? (((DDRA & (1 << 4)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 4)) == 0x00) ? "Pullup" : "HIGH"));
                        A5Val.Text = (((PORTA & (1 << 5)) == 0x00) ? (((DDRA & (1 << 5)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 5)) == 0x00) ? "Pullup" : "HIGH"));
                        A6Val.Text = (((PORTA & (1 << 6)) == 0x00) ? (((DDRA & (1 << 6)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 6)) == 0x00) ? "Pullup" : "HIGH"));
                        A7Val.Text = (((PORTA & (1 << 7)) == 0x00) ? (((DDRA & (1 << 7)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 7)) == 0x00) ? "Pullup" : "HIGH"));
                    }
                    catch (Exception)
                    {
                        // Reached for text that is neither a decimal byte nor a hex byte, such as
                        // "G1" or "300", since 0x300 overflows a byte. The pin labels keep their
                        // old text.
                        PORTA = previous;
                        errorInputInvalid error = new errorInputInvalid();
                        error.ShowDialog();
                        inputboxPORTA.Focus();
                    }
                }
                else
                {
                    // Only the value labels change here, because PORTA does not affect the
                    // Input/Output labels.
                    A0Val.Text = (((PORTA & (1 << 0)) == 0x00) ? (((DDRA & (1 << 0)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 0)) == 0x00) ? "Pullup" : "HIGH"));
                    A1Val.Text = (((PORTA & (1 << 1)) == 0x00) ? (((DDRA & (1 << 1)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 1)) == 0x00) ? "Pullup" : "HIGH"));
                    A2Val.Text = (((PORTA & (1 << 2)) == 0x00) ? (((DDRA & (1 << 2)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 2)) == 0x00) ? "Pullup" : "HIGH"));
                    A3Val.Text = (((PORTA & (1 << 3)) == 0x00) ? (((DDRA & (1 << 3)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 3)) == 0x00) ? "Pullup" : "HIGH"));
                    A4Val.Text = (((PORTA & (1 << 4)) == 0x00) ? (((DDRA & (1 << 4)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 4)) == 0x00) ? "Pullup" : "HIGH"));
                    A5Val.Text = (((PORTA & (1 << 5)) == 0x00) ? (((DDRA & (1 << 5)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 5)) == 0x00) ? "Pullup" : "HIGH"));
                    A6Val.Text = (((PORTA & (1 << 6)) == 0x00) ? (((DDRA & (1 << 6)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 6)) == 0x00) ? "Pullup" : "HIGH"));
                    A7Val.Text = (((PORTA & (1 << 7)) == 0x00) ? (((DDRA & (1 << 7)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 7)) == 0x00) ? "Pullup" : "HIGH"));
                }
            }
        }

        /// <summary>
        /// Empty text and a bare "0x" are accepted while typing but rejected on leaving. PORTA
        /// itself keeps the last value that parsed.
        /// </summary>
        private void inputboxPORTA_Leave(object sender, EventArgs e)
        {
            if (String.Compare(inputboxPORTA.Text, "0x") == 0 || String.Compare(inputboxPORTA.Text, "") == 0)
            {
                errorInputInvalid error = new errorInputInvalid();
                error.ShowDialog();
                inputboxPORTA.Focus();
            }
        }

        private void inputboxDDRA_TextChanged(object sender, EventArgs e)
        {
            if (String.Compare(inputboxDDRA.Text, "0x") != 0 && String.Compare(inputboxDDRA.Text, "") != 0)
            {
                // Saved because TryParse writes 0 to DDRA on failure; the catch restores it.
                byte previous = DDRA;
                if (byte.TryParse(inputboxDDRA.Text, out DDRA) == false)
                {
                    try
                    {
                        DDRA = Convert.ToByte(inputboxDDRA.Text, 16);

                        // A cleared DDRA bit makes the pin an input, a set bit an output. For
                        // example, 0xF0 gives A0 to A3 Input and A4 to A7 Output.
                        A0IO.Text = (((DDRA & (1 << 0)) == 0x00) ? "Input" : "Output");
                        A1IO.Text = (((DDRA & (1 << 1)) == 0x00) ? "Input" : "Output");
                        A2IO.Text = (((DDRA & (1 << 2)) == 0x00) ? "Input" : "Output");
                        A3IO.Text = (((DDRA & (1 << 3)) == 0x00) ? "Input" : "Output");
                        A4IO.Text = (((DDRA & (1 << 4)) == 0x00) ? "Input" : "Output");
                        A5IO.Text = (((DDRA & (1 << 5)) == 0x00) ? "Input" : "Output");
                        A6IO.Text = (((DDRA & (1 << 6)) == 0x00) ? "Input" : "Output");
                        A7IO.Text = (((DDRA & (1 << 7)) == 0x00) ? "Input" : "Output");

                        // The value labels are refreshed as well, because changing direction turns
                        // Pullup/Pulldown into HIGH/LOW for the same PORTA bit.
                        A0Val.Text = (((PORTA & (1 << 0)) == 0x00) ? (((DDRA & (1 << 0)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 0)) == 0x00) ? "Pullup" : "HIGH"));
                        A1Val.Text = (((PORTA & (1 << 1)) == 0x00) ? (((DDRA & (1 << 1)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 1)) == 0x00) ? "Pullup" : "HIGH"));
                        A2Val.Text = (((PORTA & (1 << 2)) == 0x00) ? (((DDRA & (1 << 2)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 2)) == 0x00) ? "Pullup" : "HIGH"));
                        A3Val.Text = (((PORTA & (1 << 3)) == 0x00) ? (((DDRA & (1 << 3)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 3)) == 0x00) ? "Pullup" : "HIGH"));
                        A4Val.Text = (((PORTA & (1 << 4)) == 0x00) ? (((DDRA & (1 << 4)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 4)) == 0x00) ? "Pullup" : "HIGH"));
                        A5Val.Text = (((PORTA & (1 << 5)) == 0x00) ? (((DDRA & (1 << 5)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 5)) == 0x00) ? "Pullup" : "HIGH"));
                        A6Val.Text = (((PORTA & (1 << 6)) == 0x00) ? (((DDRA & (1 << 6)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 6)) == 0x00) ? "Pullup" : "HIGH"));
                        A7Val.Text = (((PORTA & (1 << 7)) == 0x00) ? (((DDRA & (1 << 7)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 7)) == 0x00) ? "Pullup" : "HIGH"));
                    }
                    catch (Exception)
                    {
                        // Invalid text restores the previous DDRA, and both label rows keep their
                        // old text.
                        DDRA = previous;
                        errorInputInvalid error = new errorInputInvalid();
                        error.ShowDialog();
                        inputboxDDRA.Focus();
                    }
                }
                else
                {
                    A0IO.Text = (((DDRA & (1 << 0)) == 0x00) ? "Input" : "Output");
                    A1IO.Text = (((DDRA & (1 << 1)) == 0x00) ? "Input" : "Output");
                    A2IO.Text = (((DDRA & (1 << 2)) == 0x00) ? "Input" : "Output");
                    A3IO.Text = (((DDRA & (1 << 3)) == 0x00) ? "Input" : "Output");
                    A4IO.Text = (((DDRA & (1 << 4)) == 0x00) ? "Input" : "Output");
                    A5IO.Text = (((DDRA & (1 << 5)) == 0x00) ? "Input" : "Output");
                    A6IO.Text = (((DDRA & (1 << 6)) == 0x00) ? "Input" : "Output");
                    A7IO.Text = (((DDRA & (1 << 7)) == 0x00) ? "Input" : "Output");

                    A0Val.Text = (((PORTA & (1 << 0)) == 0x00) ? (((DDRA & (1 << 0)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 0)) == 0x00) ? "Pullup" : "HIGH"));
                    A1Val.Text = (((PORTA & (1 << 1)) == 0x00) ? (((DDRA & (1 << 1)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 1)) == 0x00) ? "Pullup" : "HIGH"));
                    A2Val.Text = (((PORTA & (1 << 2)) == 0x00) ? (((DDRA & (1 << 2)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 2)) == 0x00) ? "Pullup" : "HIGH"));
                    A3Val.Text = (((PORTA & (1 << 3)) == 0x00) ? (((DDRA & (1 << 3)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 3)) == 0x00) ? "Pullup" : "HIGH"));
                    A4Val.Text = (((PORTA & (1 << 4)) == 0x00) ? (((DDRA & (1 << 4)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 4)) == 0x00) ? "Pullup" : "HIGH"));
                    A5Val.Text = (((PORTA & (1 << 5)) == 0x00) ? (((DDRA & (1 << 5)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 5)) == 0x00) ? "Pullup" : "HIGH"));
                    A6Val.Text = (((PORTA & (1 << 6)) == 0x00) ? (((DDRA & (1 << 6)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 6)) == 0x00) ? "Pullup" : "HIGH"));
                    A7Val.Text = (((PORTA & (1 << 7)) == 0x00) ? (((DDRA & (1 << 7)) == 0x00) ? "Pulldown" : "LOW") : (((DDRA & (1 << 7)) == 0x00) ? "Pullup" : "HIGH"));
                }
            }
        }

        /// <summary>
        /// Same rule as inputboxPORTA_Leave: empty or "0x" is rejected and focus stays in the box.
        /// </summary>
        private void inputboxDDRA_Leave(object sender, EventArgs e)
        {
            if (String.Compare(inputboxDDRA.Text, "0x") == 0 || String.Compare(inputboxDDRA.Text, "") == 0)
            {
                errorInputInvalid error = new errorInputInvalid();
                error.ShowDialog();
                inputboxDDRA.Focus();
            }
        }

        /// <summary>
        /// Port B version of the DDRA handler: decimal first, then hex, with the previous DDRB
        /// restored on failure.
        /// </summary>
        private void inputboxDDRB_TextChanged(object sender, EventArgs e)
        {
            if (String.Compare(inputboxDDRB.Text, "0x") != 0 && String.Compare(inputboxDDRB.Text, "") != 0)
            {
                // TryParse sets DDRB to 0 when it fails, so the previous value is kept for the
                // catch.
                byte previous = DDRB;
                if (byte.TryParse(inputboxDDRB.Text, out DDRB) == false)
                {
                    try
                    {
                        DDRB = Convert.ToByte(inputboxDDRB.Text, 16);

                        // Bit n of DDRB decides the label for pin Bn: clear means Input, set means
                        // Output.
                        B0IO.Text = (((DDRB & (1 << 0)) == 0x00) ? "Input" : "Output");
                        B1IO.Text = (((DDRB & (1 << 1)) == 0x00) ? "Input" : "Output");
                        B2IO.Text = (((DDRB & (1 << 2)) == 0x00) ? "Input" : "Output");
                        B3IO.Text = (((DDRB & (1 << 3)) == 0x00) ? "Input" : "Output");
                        B4IO.Text = (((DDRB & (1 << 4)) == 0x00) ? "Input" : "Output");
                        B5IO.Text = (((DDRB & (1 << 5)) == 0x00) ? "Input" : "Output");
                        B6IO.Text = (((DDRB & (1 << 6)) == 0x00) ? "Input" : "Output");
                        B7IO.Text = (((DDRB & (1 << 7)) == 0x00) ? "Input" : "Output");

                        // The value labels combine PORTB with the new DDRB. For example, PORTB
                        // 0x00 with DDRB 0x01 gives B0 LOW and B1 Pulldown.
                        B0Val.Text = (((PORTB & (1 << 0)) == 0x00) ? (((DDRB & (1 << 0)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 0)) == 0x00) ? "Pullup" : "HIGH"));
                        B1Val.Text = (((PORTB & (1 << 1)) == 0x00) ? (((DDRB & (1 << 1)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 1)) == 0x00) ? "Pullup" : "HIGH"));
                        B2Val.Text = (((PORTB & (1 << 2)) == 0x00) ? (((DDRB & (1 << 2)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 2)) == 0x00) ? "Pullup" : "HIGH"));
                        B3Val.Text = (((PORTB & (1 << 3)) == 0x00) ? (((DDRB & (1 << 3)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 3)) == 0x00) ? "Pullup" : "HIGH"));
                        B4Val.Text = (((PORTB & (1 << 4)) == 0x00) ? (((DDRB & (1 << 4)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 4)) == 0x00) ? "Pullup" : "HIGH"));
                        B5Val.Text = (((PORTB & (1 << 5)) == 0x00) ? (((DDRB & (1 << 5)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 5)) == 0x00) ? "Pullup" : "HIGH"));
                        B6Val.Text = (((PORTB & (1 << 6)) == 0x00) ? (((DDRB & (1 << 6)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 6)) == 0x00) ? "Pullup" : "HIGH"));
                        B7Val.Text = (((PORTB & (1 << 7)) == 0x00) ? (((DDRB & (1 << 7)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 7)) == 0x00) ? "Pullup" : "HIGH"));
                    }
                    catch (Exception)
                    {
                        // Restoring DDRB leaves the field matching the labels, which were not
                        // touched on this path.
                        DDRB = previous;
                        errorInputInvalid error = new errorInputInvalid();
                        error.ShowDialog();
                        inputboxDDRB.Focus();
                    }
                }
                else
                {
                    // Decimal path. For example, "255" sets every pin B0 to B7 to Output.
                    B0IO.Text = (((DDRB & (1 << 0)) == 0x00) ? "Input" : "Output");
                    B1IO.Text = (((DDRB & (1 << 1)) == 0x00) ? "Input" : "Output");
                    B2IO.Text = (((DDRB & (1 << 2)) == 0x00) ? "Input" : "Output");
                    B3IO.Text = (((DDRB & (1 << 3)) == 0x00) ? "Input" : "Output");
                    B4IO.Text = (((DDRB & (1 << 4)) == 0x00) ? "Input" : "Output");
                    B5IO.Text = (((DDRB & (1 << 5)) == 0x00) ? "Input" : "Output");
                    B6IO.Text = (((DDRB & (1 << 6)) == 0x00) ? "Input" : "Output");
                    B7IO.Text = (((DDRB & (1 << 7)) == 0x00) ? "Input" : "Output");

                    B0Val.Text = (((PORTB & (1 << 0)) == 0x00) ? (((DDRB & (1 << 0)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 0)) == 0x00) ? "Pullup" : "HIGH"));
                    B1Val.Text = (((PORTB & (1 << 1)) == 0x00) ? (((DDRB & (1 << 1)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 1)) == 0x00) ? "Pullup" : "HIGH"));
                    B2Val.Text = (((PORTB & (1 << 2)) == 0x00) ? (((DDRB & (1 << 2)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 2)) == 0x00) ? "Pullup" : "HIGH"));
                    B3Val.Text = (((PORTB & (1 << 3)) == 0x00) ? (((DDRB & (1 << 3)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 3)) == 0x00) ? "Pullup" : "HIGH"));
                    B4Val.Text = (((PORTB & (1 << 4)) == 0x00) ? (((DDRB & (1 << 4)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 4)) == 0x00) ? "Pullup" : "HIGH"));
                    B5Val.Text = (((PORTB & (1 << 5)) == 0x00) ? (((DDRB & (1 << 5)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 5)) == 0x00) ? "Pullup" : "HIGH"));
                    B6Val.Text = (((PORTB & (1 << 6)) == 0x00) ? (((DDRB & (1 << 6)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 6)) == 0x00) ? "Pullup" : "HIGH"));
                    B7Val.Text = (((PORTB & (1 << 7)) == 0x00) ? (((DDRB & (1 << 7)) == 0x00) ? "Pulldown" : "LOW") : (((DDRB & (1 << 7)) == 0x00) ? "Pullup" : "HIGH"));
                }
            }
        }
    }
}
