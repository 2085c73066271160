using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WinAVR_Wizard;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the real mainWizard as Program starts it: its private controls and handlers through reflection.</summary>
static class Wizard
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    public static mainWizard Start()
    {
        var wizard = new mainWizard();
        wizard.Show();
        return wizard;
    }

    public static T Get<T>(this mainWizard wizard, string name)
    {
        return (T)typeof(mainWizard).GetField(name, Private).GetValue(wizard);
    }

    public static Control C(this mainWizard wizard, string name) { return wizard.Get<Control>(name); }

    public static void Check(this mainWizard wizard, string name, bool value = true)
    {
        var box = wizard.Get<ButtonBase>(name);
        if (box is CheckBox) ((CheckBox)box).Checked = value; else ((RadioButton)box).Checked = value;
    }

    public static void Pick(this mainWizard wizard, string combo, int index) { wizard.Get<ComboBox>(combo).SelectedIndex = index; }

    public static void Type(this mainWizard wizard, string box, string text) { wizard.C(box).Text = text; }

    /// <summary>Calls a private method of the form, a handler or a generator.</summary>
    public static object Call(this mainWizard wizard, string method)
    {
        var m = typeof(mainWizard).GetMethod(method, Private);
        return m.Invoke(wizard, m.GetParameters().Length == 0 ? null : new object[] { wizard, EventArgs.Empty });
    }

    /// <summary>Whether a control shows once a user has opened the tabs it stands on.</summary>
    public static bool Shown(Control control)
    {
        for (Control c = control; c.Parent != null; c = c.Parent)
            if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
        return control.Visible;
    }

    /// <summary>Runs the action and answers each modal dialog it opens with the button that
    /// answer picks; gives back the dialogs in the order they opened.</summary>
    public static List<Form> Answering(Action action, Func<Form, IButtonControl> answer)
    {
        var shown = new List<Form>();
        var open = new HashSet<Form>();
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var forms = Application.OpenForms.Cast<Form>().Where(form => !(form is mainWizard) && form.Visible).ToList();
            open.IntersectWith(forms);              // a closed dialog counts again when it reopens
            foreach (Form form in forms)
            {
                if (!open.Add(form)) continue;
                shown.Add(form);
                answer(form).PerformClick();
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Dispose(); }
        return shown;
    }

    public static List<Form> Answering(Action action) { return Answering(action, form => form.AcceptButton); }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "wizard-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>Clicks Generate with the folder dialog answered with folder; gives back the dialogs shown.</summary>
    public static List<Form> Generate(this mainWizard wizard, string folder, Func<Form, IButtonControl> answer = null)
    {
        wizard.Get<FolderBrowserDialog>("folderBrowserDialog1").SelectedPath = folder;
        return Answering(() => wizard.Get<Button>("buttonGenerate").PerformClick(), answer ?? (form => form.AcceptButton));
    }

    /// <summary>Compiles and links every C source of a generated folder with avr-gcc.</summary>
    public static void CompileWithAvrGcc(string folder, string device)
    {
        var objects = new List<string>();
        foreach (string c in Directory.GetFiles(folder, "*.c"))
        {
            objects.Add(c + ".o");
            Run(folder, "-mmcu=" + device + " -Os -Wall -Werror -c \"" + c + "\" -o \"" + c + ".o\"");
        }
        Run(folder, "-mmcu=" + device + " -Os " + string.Join(" ", objects.Select(o => "\"" + o + "\"")) + " -o \"" + Path.Combine(folder, "out.elf") + "\"");
    }

    static void Run(string folder, string arguments)
    {
        var info = new ProcessStartInfo("avr-gcc", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true };
        using (var process = Process.Start(info))
        {
            string errors = process.StandardError.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, "avr-gcc " + arguments + "\n" + errors);
        }
    }
}
