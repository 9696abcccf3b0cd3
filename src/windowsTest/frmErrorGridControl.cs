/*
 * Shows a running log of PhysicsInformation entries in a rich text box, with errors in red and
 * warnings in pale violet red, and lets the user jump between errors and named regions. Error
 * lines record their starting character offset in m_ErrorList, which the Next and Prev menu items
 * walk. AddRegion stores the current text length in a combo box entry, and selecting that entry
 * scrolls to it. Calls from other threads are marshalled onto the control's thread, and Clear
 * empties the text, regions and offsets together so that no offset points into old text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Physics;

namespace windowsTest
{
    public class frmErrorGridControl : UserControl
    {
        #region WindowsFormsDesigner
        private System.Windows.Forms.MenuStrip ErrorControlMenuStrip;
        private System.Windows.Forms.RichTextBox ErrorTextBox;
        private ToolStripComboBox ErrorRegion;
        private System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// Character offsets where each ERROR line starts, in the order the lines were appended.
        /// </summary>
        private List<Int32> m_ErrorList;
        private ToolStripMenuItem NextError;
        private ToolStripMenuItem PreviousError;
        /// <summary>
        /// Index into m_ErrorList of the error last jumped to, -1 before the first jump.
        /// </summary>
        private Int32 m_CurrentError = -1;

        public frmErrorGridControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            m_ErrorList = new List<Int32>();
        }

        private delegate void AddRegionDelegate(string regionName);

        public void AddRegion(string Region)
        {
            // Invoke blocks the calling thread until the region has been added on the control's
            // thread.
            if (InvokeRequired)
            {
                // It's on a different thread, so use Invoke.
                AddRegionDelegate d = new AddRegionDelegate(AddRegion);
                Invoke(d, new object[] { Region });
                return;
            }

            // The offset is the text length at this moment, so it marks where the next appended
            // line will start.
            ErrorRegion.Items.Add(new ErrorRegion(Region, ErrorTextBox.TextLength));
        }

        // Update Error list
        public void Update(PhysicsInformation[] errors)
        {
            // A null array does nothing, and no earlier text is cleared first; Append below does
            // the same.
            if (errors == null)
            {
                return;
            }

            foreach (PhysicsInformation er in errors)
                this.textBoxUpdate(er.ToString(), er.Severity);
        }

        // Append Error list
        public void Append(PhysicsInformation[] errors)
        {
            if (errors == null)
            {
                return;
            }

            foreach (PhysicsInformation er in errors)
                this.textBoxUpdate(er.ToString(), er.Severity);
        }

        public void Clear()
        {
            ErrorRegion.Items.Clear();
            ErrorTextBox.Text = "";
            m_ErrorList.Clear();
            // Resetting to -1 lets the next Next Error click land on the first error again.
            m_CurrentError = -1;
        }

        public override string ToString()
        {
            return ErrorTextBox.Text;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ErrorControlMenuStrip = new System.Windows.Forms.MenuStrip();
            this.ErrorRegion = new System.Windows.Forms.ToolStripComboBox();
            this.ErrorTextBox = new System.Windows.Forms.RichTextBox();
            this.NextError = new System.Windows.Forms.ToolStripMenuItem();
            this.PreviousError = new System.Windows.Forms.ToolStripMenuItem();
            this.ErrorControlMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ErrorControlMenuStrip
            // 
            this.ErrorControlMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ErrorRegion,
            this.NextError,
            this.PreviousError});
            this.ErrorControlMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.ErrorControlMenuStrip.Name = "ErrorControlMenuStrip";
            this.ErrorControlMenuStrip.Size = new System.Drawing.Size(408, 27);
            this.ErrorControlMenuStrip.TabIndex = 1;
            this.ErrorControlMenuStrip.Text = "menuStrip1";
            // 
            // ErrorRegion
            // 
            this.ErrorRegion.Name = "ErrorRegion";
            this.ErrorRegion.Size = new System.Drawing.Size(181, 23);
            this.ErrorRegion.SelectedIndexChanged += new System.EventHandler(this.ErrorRegion_SelectedIndexChanged);
            // 
            // ErrorTextBox
            // 
            this.ErrorTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ErrorTextBox.Location = new System.Drawing.Point(0, 27);
            this.ErrorTextBox.Name = "ErrorTextBox";
            this.ErrorTextBox.Size = new System.Drawing.Size(408, 317);
            this.ErrorTextBox.TabIndex = 2;
            this.ErrorTextBox.Text = "";
            // 
            // NextError
            // 
            this.NextError.Name = "NextError";
            this.NextError.Size = new System.Drawing.Size(71, 23);
            this.NextError.Text = "Next Error";
            this.NextError.Click += new System.EventHandler(this.NextError_Click);
            // 
            // PreviousError
            // 
            this.PreviousError.Name = "PreviousError";
            this.PreviousError.Size = new System.Drawing.Size(70, 23);
            this.PreviousError.Text = "Prev Error";
            this.PreviousError.Click += new System.EventHandler(this.PreviousError_Click);
            // 
            // frmErrorGridControl
            // 
            this.Controls.Add(this.ErrorTextBox);
            this.Controls.Add(this.ErrorControlMenuStrip);
            this.Name = "frmErrorGridControl";
            this.Size = new System.Drawing.Size(408, 344);
            this.ErrorControlMenuStrip.ResumeLayout(false);
            this.ErrorControlMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        // thread-safe rich text box append/color function...
        private delegate void SetTextBoxCallback(String arg, InformationType errorType);
        public void textBoxUpdate(String arg, InformationType errorType)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (ErrorTextBox.InvokeRequired)
            {
                // BeginInvoke queues the call and returns without waiting for the line to be
                // appended.
                this.BeginInvoke(new SetTextBoxCallback(textBoxUpdate), new object[] { arg, errorType });
                return;
            }

            Color textColor = ErrorTextBox.ForeColor;

            switch (errorType)
            {
                case InformationType.ERROR:
                    // The offset is taken before the append, so it points at the start of this
                    // error line.
                    m_ErrorList.Add(ErrorTextBox.TextLength);
                    textColor = Color.Red;
                    break;

                case InformationType.WARNING:
                    textColor = Color.PaleVioletRed;
                    break;

                default:
                    break;
            }

            // A colour set on an empty selection at the end is taken by the appended text. Setting
            // it back afterwards keeps later plain lines in the default colour.
            if (textColor != ErrorTextBox.ForeColor)
            {
                ErrorTextBox.SelectionStart = ErrorTextBox.TextLength;
                ErrorTextBox.SelectionLength = 0;
                ErrorTextBox.SelectionColor = textColor;
            }
            ErrorTextBox.AppendText(arg + Environment.NewLine);
            ErrorTextBox.SelectionColor = ErrorTextBox.ForeColor;

        }

        private void ErrorRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
                // Puts the caret at the region's stored offset without selecting text and scrolls
                // it into view.
                ErrorTextBox.SelectionStart = ((ErrorRegion)ErrorRegion.Items[ErrorRegion.SelectedIndex]).Offset;
                ErrorTextBox.SelectionLength = 0;
                ErrorTextBox.ScrollToCaret();
        }

        private void NextError_Click(object sender, EventArgs e)
        {
            // Starting from -1 with error offsets [0, 40, 95], successive clicks go to 0, 40 and
            // 95, and further clicks do nothing.
            if (m_CurrentError < (m_ErrorList.Count - 1))
            {
                ++m_CurrentError;
                ErrorTextBox.SelectionStart = m_ErrorList[m_CurrentError];
                ErrorTextBox.SelectionLength = 0;
                ErrorTextBox.ScrollToCaret();
            }
        }

        private void PreviousError_Click(object sender, EventArgs e)
        {
            // Nothing happens at index 0 or before any Next click (-1), so the first error is the
            // lowest point reachable.
            if ((m_CurrentError >= 1) && (m_CurrentError < m_ErrorList.Count))
            {
                --m_CurrentError;
                ErrorTextBox.SelectionStart = m_ErrorList[m_CurrentError];
                ErrorTextBox.SelectionLength = 0;
                ErrorTextBox.ScrollToCaret();
            }
        }
    }

    /// <summary>
    /// Combo box item that pairs a label, shown through ToString, with a character offset in the
    /// error text.
    /// </summary>
    public class ErrorRegion
    {
        private string m_Label;
        public string Label
        {
            get
            {
                return m_Label;
            }
        }

        private int m_Offset;
        public int Offset
        {
            get
            {
                return m_Offset;
            }
        }


        public ErrorRegion(string labelIn, int offsetIn)
        {
            m_Label = labelIn;
            m_Offset = offsetIn;
        }

        public override string ToString()
        {
            return m_Label;
        }
    }
}
