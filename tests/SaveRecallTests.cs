using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Agilent.Physics;
using windowsTest;
using Xunit;

namespace PhysicsTestControls.Tests
{
    /// <summary>
    /// Each test runs with a new temporary folder as the current folder. Dispose restores the start
    /// folder before deleting it, so the deleted folder is not left current.
    /// </summary>
    public class SaveRecallTests : IDisposable
    {
        private string m_Folder;
        private string m_StartFolder = Environment.CurrentDirectory;
        private frmSaveRecall m_SaveRecall = new frmSaveRecall();
        private PhysicsRequest m_Request = new PhysicsRequest();
        private List<string> m_Raised = new List<string>();
        private Form m_Form;

        public SaveRecallTests()
        {
            m_Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(m_Folder);
            // The history file is named relative to the current folder.
            Environment.CurrentDirectory = m_Folder;
            m_Form = Ui.Show(m_SaveRecall, 520, 80);
            m_SaveRecall.Request = m_Request;
            m_SaveRecall.InitializeDropDown("history");
            // Each handler records Span as it stands when its event fires, which also records the
            // order of the events.
            m_SaveRecall.DoSave += delegate { m_Raised.Add("DoSave " + m_Request.Parameters["Span"]); };
            m_SaveRecall.DoRecall += delegate { m_Raised.Add("DoRecall " + m_Request.Parameters["Span"]); };
            m_SaveRecall.Changed += delegate { m_Raised.Add("Changed " + m_Request.Parameters["Span"]); };
        }

        public void Dispose()
        {
            m_Form.Close();
            m_Form.Dispose();
            Environment.CurrentDirectory = m_StartFolder;
            Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void SaveThenRecallRestoresTheParametersAndGrowsTheHistory()
        {
            string file = Path.Combine(m_Folder, "setup.params");
            m_Request.Parameters["Span"] = "1e6";
            m_Request.Parameters["Center"] = "2e9";
            m_SaveRecall.fileComboBox.Text = file;
            m_SaveRecall.SaveButton.PerformClick();
            // The file holds one Name=value line per parameter. The lines are sorted because their
            // order is not fixed.
            Assert.Equal(new string[] { "Center=2e9", "Span=1e6" }, SortedLines(file));

            m_Request.Parameters["Span"] = "5";
            m_Request.Parameters["Extra"] = "x";
            m_SaveRecall.RecallButton.PerformClick();
            // DoRecall fires before the file is read, so it still sees 5; Changed fires after,
            // with 1e6.
            Assert.Equal(new string[] { "DoSave 1e6", "DoRecall 5", "Changed 1e6" }, m_Raised.ToArray());
            // A recall replaces the whole parameter set, so a name missing from the file is
            // removed.
            Assert.False(m_Request.Parameters.ContainsKey("Extra"));
            Assert.Equal(file, m_SaveRecall.CurrentFileName);

            // A new control that loads the same history lists the saved file, so the history was
            // written to disk.
            frmSaveRecall again = new frmSaveRecall();
            again.InitializeDropDown("history");
            Form form = Ui.Show(again, 520, 80);
            Assert.Equal(1, again.fileComboBox.Items.Count);
            Assert.Equal(file, again.fileComboBox.GetItemText(again.fileComboBox.Items[0]));
            form.Close();

            // Recalling the same file again does not add it twice.
            m_SaveRecall.RecallButton.PerformClick();
            Assert.Equal(1, m_SaveRecall.fileComboBox.Items.Count);
        }

        [Fact]
        public void BrowsePutsThePickedFileInTheBoxAndTheHistoryStaysInPlace()
        {
            string other = Directory.CreateDirectory(Path.Combine(m_Folder, "other")).FullName;
            string file = Path.Combine(other, "picked.params");
            File.WriteAllText(file, "Span=7");
            m_SaveRecall.fileComboBox.Text = "typed.params";
            OpenFileDialog dialog = Ui.Field<OpenFileDialog>(m_SaveRecall, "openFileDialog1");
            // Mono's dialog opens in the folder it showed last, which an earlier test deleted.
            dialog.InitialDirectory = m_Folder;
            // This closes the dialog without a pick, which leaves the typed name in the box.
            Ui.WhenIdle(delegate(Form form) { form.Close(); });
            m_SaveRecall.OpenButton.PerformClick();
            Assert.Equal("typed.params", m_SaveRecall.CurrentFileName);

            // Mono's file dialog: the name is typed into its box and Open is clicked.
            Ui.WhenIdle(delegate(Form form)
            {
                Ui.Field<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Ui.Field<Button>(dialog, "openSaveButton").PerformClick();
            });
            m_SaveRecall.OpenButton.PerformClick();
            Assert.Equal(file, m_SaveRecall.CurrentFileName);

            // Windows' open dialog moves the current folder to the picked file's; Mono's does not.
            Environment.CurrentDirectory = other;
            m_Request.Parameters["Span"] = "1";
            m_SaveRecall.RecallButton.PerformClick();
            Assert.Equal("7", m_Request.Parameters["Span"]);
            // The history stays where InitializeDropDown found it, even after the current folder
            // moves.
            Assert.True(File.Exists(Path.Combine(m_Folder, "history.xml")));
            Assert.False(File.Exists(Path.Combine(other, "history.xml")));
        }

        /// <summary>
        /// An ordinal sort keeps the order free of the culture.
        /// </summary>
        private static string[] SortedLines(string file)
        {
            string[] lines = File.ReadAllLines(file);
            Array.Sort(lines, StringComparer.Ordinal);
            return lines;
        }

        [Fact]
        public void RecallOfAMissingFileShowsTheErrorAndChangesNothing()
        {
            m_Request.Parameters["Span"] = "5";
            m_SaveRecall.fileComboBox.Text = Path.Combine(m_Folder, "missing.params");
            string message = null;
            Ui.WhenIdle(delegate(Form form)
            {
                // Mono's message box paints its text itself and keeps it in this field.
                message = Ui.Field<string>(form, "msgbox_text");
                form.Close();
            });
            m_SaveRecall.RecallButton.PerformClick();
            Assert.Contains("missing.params", message);
            Assert.Contains("Does not exist", message);
            // No event fires and the parameters keep their values.
            Assert.Empty(m_Raised);
            Assert.Equal("5", m_Request.Parameters["Span"]);
            // The relative name resolves in the test folder, which is current; no history entry is
            // written for a missing file.
            Assert.False(File.Exists("history.xml"));
        }
    }
}
