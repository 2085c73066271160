/*
 * Checks the form's first state against fixed list positions and the stored user settings, and
 * checks that the save button keeps its choices for the next start. Settings(false) returns the
 * shared Default instance. Settings(true) builds a new instance through the non-public
 * constructor, which loads values afresh from storage, so it shows what was saved rather than what
 * Default holds in memory.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using WinAVR_Wizard;
using Xunit;

public class StartTests
{
    static ApplicationSettingsBase Settings(bool fresh)
    {
        var type = typeof(mainWizard).Assembly.GetType("WinAVR_Wizard.Properties.Settings");
        return fresh ? (ApplicationSettingsBase)Activator.CreateInstance(type, true)
                     : (ApplicationSettingsBase)type.GetProperty("Default").GetValue(null);
    }

    [Fact]
    public void StartShowsTheDefaults()
    {
        var settings = Settings(false);
        using (var wizard = Wizard.Start())
        {
            Assert.Equal("AVR Wizard", wizard.Text);
            Assert.Equal(1, wizard.Get<ComboBox>("comboboxDeviceName").SelectedIndex);
            Assert.Equal("ATmega16", wizard.C("comboboxDeviceName").Text);
            Assert.Equal(6, wizard.Get<ComboBox>("comboboxUARTBaudRate").SelectedIndex);
            Assert.Equal(3, wizard.Get<ComboBox>("comboboxUARTDataBits").SelectedIndex);
            Assert.Equal(2, wizard.Get<ComboBox>("comboboxCLCDChars").SelectedIndex);
            // The two IDE radio buttons are expected to be opposite, both following the IDE4
            // setting.
            Assert.Equal((bool)settings["IDE4"], wizard.Get<RadioButton>("radiobuttonProjectIDE4").Checked);
            Assert.Equal(!(bool)settings["IDE4"], wizard.Get<RadioButton>("radiobuttonProjectIDE5").Checked);
            Assert.Equal((bool)settings["ProjectOpen"], wizard.Get<CheckBox>("checkboxProjectOpen").Checked);
            Assert.Equal((bool)settings["ProjectClose"], wizard.Get<CheckBox>("checkboxProjectClose").Checked);
        }
    }

    [Fact]
    public void SaveSettingsLastsForTheNextStart()
    {
        using (var wizard = Wizard.Start())
        {
            wizard.Check("radiobuttonProjectIDE5");
            wizard.Check("checkboxProjectOpen");
            wizard.Check("checkboxProjectClose");
            wizard.Get<Button>("buttonProjectSaveSettings").PerformClick();
        }
        var saved = Settings(true);
        Assert.False((bool)saved["IDE4"]);
        Assert.True((bool)saved["ProjectOpen"]);
        Assert.True((bool)saved["ProjectClose"]);
        // Reset puts Default back to its default values and stores them, so a later start does not
        // see this test's choices.
        Settings(false).Reset();
    }
}
