/*
 * Drives the main wizard into its error and about dialogs, answering each modal form by pressing a
 * chosen button, then checks which forms appeared, in what order, and what ended up on disk.
 * Generate returns the forms shown while generating. For a valid name the folder prompt comes
 * first, and any overwrite or write error comes second.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WinAVR_Wizard;
using Xunit;

public class DialogTests
{
    [Fact]
    public void EmptyOrInvalidNameShowsErrorInvalidNameAndWritesNothing()
    {
        string folder = Wizard.NewFolder();
        using (var wizard = Wizard.Start())
        {
            // Both names are rejected before any folder is asked for, so the error is the only
            // form shown and the folder stays empty.
            foreach (string name in new[] { "", "a/b" })
            {
                wizard.Type("textboxProjectName", name);
                Assert.IsType<errorInvalidName>(Assert.Single(wizard.Generate(folder)));
            }
        }
        Assert.Empty(Directory.GetFileSystemEntries(folder));
        Directory.Delete(folder);
    }

    [Fact]
    public void ProjectExistsCancelKeepsTheOldProject()
    {
        string folder = Wizard.NewFolder();
        string main = Path.Combine(folder, "old", "old.c");
        using (var wizard = Wizard.Start())
        {
            wizard.Type("textboxProjectName", "old");
            wizard.Generate(folder);
            File.WriteAllText(main, "kept");
            // The selector cancels only the overwrite prompt and accepts the folder prompt, so
            // nothing is written and the hand-edited main file keeps its text.
            var shown = wizard.Generate(folder, form => form is errorProjectExists ? form.CancelButton : form.AcceptButton);
            Assert.Equal(2, shown.Count);
            Assert.IsType<errorProjectExists>(shown[1]);
            Assert.Equal("kept", File.ReadAllText(main));

            // With the default answer the prompt is accepted and the project is written over,
            // replacing the edited file.
            shown = wizard.Generate(folder);
            Assert.IsType<errorProjectExists>(shown[1]);
            Assert.NotEqual("kept", File.ReadAllText(main));

            wizard.Check("radiobuttonProjectIDE5");
            Assert.Single(wizard.Generate(folder));                 // no AVR Studio 5 solution there yet
            // Once that solution exists, a second run meets the overwrite prompt, here cancelled.
            Assert.IsType<errorProjectExists>(wizard.Generate(folder, form => form is errorProjectExists ? form.CancelButton : form.AcceptButton)[1]);
        }
        Directory.Delete(folder, true);
    }

    [Fact]
    public void WriteFailureShowsErrorAccessDenied()
    {
        string folder = Wizard.NewFolder();
        // A directory sitting where the main source file goes makes the write fail.
        Directory.CreateDirectory(Path.Combine(folder, "busy", "busy.c"));
        using (var wizard = Wizard.Start())
        {
            wizard.Type("textboxProjectName", "busy");
            int folderAsked = 0;
            // The short-circuit keeps error forms from counting. The first folder prompt is
            // accepted, the access-denied notice is accepted, and the repeated folder prompt
            // (count 2) is cancelled, giving three forms.
            var shown = wizard.Generate(folder, form => form is errorAccessDenied || ++folderAsked == 1 ? form.AcceptButton : form.CancelButton);
            Assert.IsType<errorAccessDenied>(shown[1]);
            Assert.Equal(3, shown.Count);                           // the folder is asked for again
        }
        Directory.Delete(folder, true);
    }

    [Fact]
    public void AboutShowsTheVersion()
    {
        using (var wizard = Wizard.Start())
        {
            string texts = "";
            // The click runs under Answering, so the modal box is closed with OK after its control
            // texts are joined for the check below.
            var shown = Wizard.Answering(() => wizard.Get<Button>("buttonAbout").PerformClick(), form =>
            {
                texts = string.Join("|", form.Controls.Cast<Control>().Select(c => c.Text));
                return form.AcceptButton;
            });
            Assert.IsType<aboutBox>(Assert.Single(shown));
            Assert.Contains(typeof(mainWizard).Assembly.GetName().Version.ToString(), texts);
        }
    }
}
