using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Agilent.Physics;
using windowsTest;
using Xunit;

namespace PhysicsTestControls.Tests
{
    /// <summary>
    /// Each test gets a new message control in a 400 by 300 form; the rich text box is read
    /// directly to check colours and caret.
    /// </summary>
    public class MessagesTests : IDisposable
    {
        private frmErrorGridControl m_Messages = new frmErrorGridControl();
        private RichTextBox m_Text;
        private Form m_Form;

        public MessagesTests()
        {
            m_Form = Ui.Show(m_Messages, 400, 300);
            m_Text = Ui.Field<RichTextBox>(m_Messages, "ErrorTextBox");
        }

        public void Dispose()
        {
            m_Form.Close();
            m_Form.Dispose();
        }

        /// <summary>
        /// Takes type and text pairs; a trailing odd item is dropped by the integer division.
        /// </summary>
        private static PhysicsInformation[] Lines(params object[] pairs)
        {
            PhysicsInformation[] lines = new PhysicsInformation[pairs.Length / 2];
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = new PhysicsInformation((InformationType)pairs[2 * i], (string)pairs[2 * i + 1]);
            }
            return lines;
        }

        /// <summary>
        /// The colour of a line's first two characters stands for the colour of the line.
        /// </summary>
        private Color LineColor(int line)
        {
            m_Text.Select(m_Text.GetFirstCharIndexFromLine(line), 2);
            return m_Text.SelectionColor;
        }

        [Fact]
        public void EachMessageIsOneLineColouredBySeverity()
        {
            m_Messages.Update(Lines(InformationType.INFORMATION, "started", InformationType.ERROR, "timed out"));
            // A null update leaves the text as it was.
            m_Messages.Update(null);
            m_Messages.Append(Lines(InformationType.WARNING, "overload"));
            // The worker's line appears only after Pump, since it is handed to the UI thread. It
            // is written without a severity prefix.
            Thread worker = new Thread(delegate() { m_Messages.textBoxUpdate("from a worker", InformationType.ERROR); });
            worker.Start();
            worker.Join();
            Ui.Pump();

            string newLine = Environment.NewLine;
            Assert.Equal("INFORMATION: started" + newLine + "ERROR: timed out" + newLine + "WARNING: overload" + newLine + "from a worker" + newLine, m_Messages.ToString());
            Assert.NotEqual(Color.Red, LineColor(0));
            Assert.Equal(Color.Red, LineColor(1));
            // A warning is PaleVioletRed, an error Red, and information neither.
            Assert.Equal(Color.PaleVioletRed, LineColor(2));
            Assert.Equal(Color.Red, LineColor(3));

            m_Messages.Clear();
            Assert.Equal("", m_Messages.ToString());
        }

        [Fact]
        public void NextPrevErrorAndTheRegionListMoveTheCaret()
        {
            m_Messages.Append(Lines(InformationType.INFORMATION, "start", InformationType.ERROR, "first", InformationType.INFORMATION, "fine"));
            m_Messages.AddRegion("Second run");
            m_Messages.Append(Lines(InformationType.ERROR, "second", InformationType.WARNING, "overload", InformationType.ERROR, "third"));
            int first = m_Messages.ToString().IndexOf("ERROR: first");
            int second = m_Messages.ToString().IndexOf("ERROR: second");
            int third = m_Messages.ToString().IndexOf("ERROR: third");
            ToolStripMenuItem next = Ui.Field<ToolStripMenuItem>(m_Messages, "NextError");
            ToolStripMenuItem prev = Ui.Field<ToolStripMenuItem>(m_Messages, "PreviousError");

            // Next and previous skip warnings and information. They stop at the last and first
            // error rather than wrapping.
            next.PerformClick();
            Assert.Equal(first, m_Text.SelectionStart);
            next.PerformClick();
            Assert.Equal(second, m_Text.SelectionStart);
            next.PerformClick();
            Assert.Equal(third, m_Text.SelectionStart);
            next.PerformClick();
            Assert.Equal(third, m_Text.SelectionStart);
            prev.PerformClick();
            prev.PerformClick();
            Assert.Equal(first, m_Text.SelectionStart);
            prev.PerformClick();
            Assert.Equal(first, m_Text.SelectionStart);

            ToolStripComboBox regions = Ui.Field<ToolStripComboBox>(m_Messages, "ErrorRegion");
            Assert.Equal("Second run", regions.Items[0].ToString());
            // Picking a region puts the caret on the first message added after it.
            regions.SelectedIndex = 0;
            Assert.Equal(second, m_Text.SelectionStart);

            m_Messages.Clear();
            // Clear empties the region list and moves the caret back to 0.
            Assert.Empty(regions.Items);
            next.PerformClick();
            Assert.Equal(0, m_Text.SelectionStart);
            // After Clear the one error logged is the next one.
            m_Messages.Append(Lines(InformationType.INFORMATION, "fine", InformationType.ERROR, "only"));
            next.PerformClick();
            Assert.Equal(m_Messages.ToString().IndexOf("ERROR: only"), m_Text.SelectionStart);
        }
    }
}
