/*
 * Lets the user pick a parameter file path in a combo box by typing, browsing or choosing from a
 * recall history, then saves or recalls a PhysicsRequest through that path. The history is a
 * one-table DataSet set up by InitializeDropDown, persisted as XML and bound to the combo box; a
 * successful recall appends to it and rewrites the file. Save and Recall raise DoSave or DoRecall
 * before calling the request, so handlers run even when no request is set.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Agilent.Physics;

namespace windowsTest
{
    /// <summary>
    /// Summary description for frmSaveRecall.
    /// </summary>
    public class frmSaveRecall : System.Windows.Forms.UserControl 
    {
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.Button RecallButton;
        public System.Windows.Forms.Button SaveButton;
        public System.Windows.Forms.Button OpenButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        public System.Windows.Forms.ComboBox fileComboBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Null until InitializeDropDown succeeds, and reset to null if it fails; recall skips the
        /// history while it is null.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// Full path of the history XML, fixed when InitializeDropDown runs.
        /// </summary>
        private string m_FileName;
        private string m_Title;
        private PhysicsRequest m_Request;

        public frmSaveRecall()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // CheckFileExists is off so Browse can also pick a name that does not exist yet, as
            // saving needs.
            openFileDialog1.CheckPathExists = true;
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.DefaultExt = ".params";
        }

        /// <summary>
        /// Binds the drop-down to a one-table history named after title, loaded from title + ".xml"
        /// when that file exists. Any failure is swallowed and leaves the combo box unbound and the
        /// history off, as if this was never called. Call this before Recall if the history should
        /// grow.
        /// </summary>
        public void InitializeDropDown(string title)
        {
            m_Title = title;
            DataTable table;

            ds = new DataSet();
            table = new DataTable(title);
            ds.Tables.Add(table);

            table.Columns.Add("Description");
            table.Columns.Add("Code");
            foreach(DataColumn dc in table.Columns)
            {
                dc.ColumnMapping = MappingType.Attribute;
            }

            // The name is taken in the process's current directory, not the executable's folder,
            // and kept whole, so a later change of directory (the open dialog makes one) does not
            // move the history.
            m_FileName = Path.GetFullPath(title + ".xml");
            try
            {
                if (File.Exists(m_FileName)) 
                {
                    using (FileStream stream = new FileStream(m_FileName, FileMode.Open, FileAccess.Read))
                    {
                        StreamReader sreader = new StreamReader(stream);
                        ds.ReadXml(sreader);
                    }
                }

                // Set data source to drop down list
                fileComboBox.DataSource =  ds.Tables[title];
                fileComboBox.ValueMember = "Code";
                fileComboBox.DisplayMember = "Description";
            }
            catch { ds = null; }
        }

        public PhysicsRequest Request
        {
            set
            {
                // Optional; when null, Save and Recall only raise their events.
                m_Request = value;
            }
        }

        public string CurrentFileName
        {
            get
            {
                // Whatever the combo box shows, typed or selected, whether or not it is in the
                // history.
                return fileComboBox.Text;
            }
        }

        // Changed event
        public event EventHandler Changed;

        // Do Save PhysicsRequest Params
        public event EventHandler DoSave;

        // Do Recall PhysicsRequest Params
        public event EventHandler DoRecall;
 
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.fileComboBox = new System.Windows.Forms.ComboBox();
            this.RecallButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.OpenButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.fileComboBox);
            this.groupBox2.Controls.Add(this.RecallButton);
            this.groupBox2.Controls.Add(this.SaveButton);
            this.groupBox2.Controls.Add(this.OpenButton);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(512, 72);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Save/Recall";
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // fileComboBox
            // 
            this.fileComboBox.FormattingEnabled = true;
            this.fileComboBox.Location = new System.Drawing.Point(6, 31);
            this.fileComboBox.Name = "fileComboBox";
            this.fileComboBox.Size = new System.Drawing.Size(218, 21);
            this.fileComboBox.TabIndex = 7;
            // 
            // RecallButton
            // 
            this.RecallButton.Location = new System.Drawing.Point(410, 24);
            this.RecallButton.Name = "RecallButton";
            this.RecallButton.Size = new System.Drawing.Size(96, 32);
            this.RecallButton.TabIndex = 6;
            this.RecallButton.Text = "Recall";
            this.RecallButton.Click += new System.EventHandler(this.RecallButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(308, 24);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(96, 32);
            this.SaveButton.TabIndex = 5;
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // OpenButton
            // 
            this.OpenButton.Location = new System.Drawing.Point(230, 24);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Size = new System.Drawing.Size(72, 32);
            this.OpenButton.TabIndex = 3;
            this.OpenButton.Text = "Browse";
            this.OpenButton.Click += new System.EventHandler(this.OpenButton_Click);
            // 
            // frmSaveRecall
            // 
            this.Controls.Add(this.groupBox2);
            this.Name = "frmSaveRecall";
            this.Size = new System.Drawing.Size(512, 72);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            // DoSave handlers run before Save, so whatever they change on the request goes into
            // the saved file; the path is not checked here.
            if (DoSave != null) DoSave(this, new EventArgs() );
            if (m_Request != null) m_Request.Save(fileComboBox.Text);
        }

        private void OpenButton_Click(object sender, System.EventArgs e)
        {
            // The filter is set on every click; a canceled dialog leaves the current text
            // unchanged.
            openFileDialog1.Filter =  "Setup Files (*.params)|*.params|(*.txt)|*.txt|All files (*.*)|*.*";
            DialogResult r = openFileDialog1.ShowDialog();
            if(r != DialogResult.Cancel)
                fileComboBox.Text = openFileDialog1.FileName;
        }

        private void RecallButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                string filename = fileComboBox.Text;

                // A missing file is only reported: no event is raised and the history is
                // untouched.
                if(!File.Exists(filename))
                {
                    MessageBox.Show("Error recalling File" + Environment.NewLine + fileComboBox.Text + "Does not exist"); 
                }
                else
                {
                    // The order is DoRecall, then the request's Recall, then Changed with a null
                    // sender and null arguments.
                    if (DoRecall != null) DoRecall(this, new EventArgs() );
                    if (m_Request != null) 
                        m_Request.Recall(filename);
                    if (Changed != null) Changed(null,null);

                    // Add to recall history list.
                    if(fileComboBox.FindStringExact(filename) == -1 && ds != null && m_Title != null)
                    {
                        DataRow row = ds.Tables[m_Title].NewRow();
                        // Code is one past the current item count, e.g. 3 when two paths are
                        // listed.
                        row["Code"] = fileComboBox.Items.Count + 1;
                        row["Description"] = fileComboBox.Text;
                        ds.Tables[m_Title].Rows.Add(row);
                        // The whole history is rewritten to the file on each addition.
                        ds.WriteXml(m_FileName);
                        // Selects the new row, the last one, so the combo box shows it.
                        fileComboBox.SelectedIndex = ds.Tables[m_Title].Rows.Count - 1;
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error recalling File" + Environment.NewLine + ex.Message);
            }
        }

        private void groupBox2_Enter(object sender, System.EventArgs e)
        {
        }
    }
}
