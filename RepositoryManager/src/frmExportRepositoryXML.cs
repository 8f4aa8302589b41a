/*
 * Exports the repository passed to the constructor as Catalog.xml in a folder the user types or
 * browses to, along with the entered base location text. Typing or browsing re-checks the folder,
 * and Save is enabled only while that folder exists. On Save, an existing catalog prompts for
 * overwrite. A BackgroundWorker then runs RepositoryOperations.ExportRepositoryXML while a
 * PleaseWait window is shown modally, and the worker closes that window through Invoke with the
 * export result. The click handler then reports success and closes, or reports failure and stays
 * open; the waitWindow field is the state it shares with the worker.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Dialog that exports the selected repository to Catalog.xml in a chosen folder, using the
    /// entered base location, in the background behind a modal wait window.
    /// </summary>
    public class frmExportRepositoryXML : Form
    {
        /// <summary>
        /// Used both to position this dialog on load and as the argument when each PleaseWait
        /// window is created.
        /// </summary>
        private Form m_parent = null;
        /// <summary>
        /// May be null; the Save handler checks for that and shows a message instead of exporting.
        /// </summary>
        private IRepository m_selectedRepository;
        /// <summary>
        /// Set by the Save handler and read by the worker's DoWork, which uses this field rather
        /// than its event argument, so it must be assigned before RunWorkerAsync.
        /// </summary>
        private PleaseWait waitWindow;

        private IContainer components = null;
        private Label lblBaseRepository;
        private Label lblComparisonRepository;
        private Button btnSaveXML;
        private Button btnCancel;
        private Panel panel1;
        private Label lblSelectCompareRepositoryTitle;
        private TextBox baseLocationTextBox;
        private TextBox xmlPathTextBox;
        private Button xmlPathBrowseButton;
        private FolderBrowserDialog folderBrowserDialog1;
        private BackgroundWorker waitWorker;

        public frmExportRepositoryXML(Form parent, IRepository selectedRepository)
        {
            InitializeComponent();

            m_parent = parent;
            this.m_selectedRepository = selectedRepository;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Positions this window relative to the parent before the base load runs.
            Utility.SetChildWindowPosition(m_parent, this);
            base.OnLoad(e);
        }

        private void btnSaveXML_Click(object sender, EventArgs e)
        {
            // A null repository stops the export here with a message, before the path or the
            // worker is touched.
            if (m_selectedRepository != null)
            {
                // Folder plus fixed file name, e.g. "C:\Out" becomes "C:\Out\Catalog.xml". The
                // worker builds the same path, so both must change together.
                String catalogLocation = xmlPathTextBox.Text + "\\Catalog.xml";

                bool shouldRun = false;
                // Declining the overwrite leaves shouldRun false. Nothing is exported and this
                // dialog stays open.
                if (File.Exists(catalogLocation))
                {
                    DialogResult drDeleteFile = MessageBox.Show("A catalog is already contained in the specified directory.  Would you like to overwrite this file?", "Existing Catalog Found", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (drDeleteFile == DialogResult.Yes)
                    {
                        shouldRun = true;
                    }
                }
                else
                {
                    shouldRun = true;
                }

                if (shouldRun)
                {
                    // A new wait window is created for every export, so a window closed by an
                    // earlier run is never shown again.
                    waitWindow = new PleaseWait(m_parent);

                    // The worker must start before ShowDialog, because ShowDialog blocks until the
                    // worker closes the wait window. Its modal message loop also keeps processing
                    // the worker's Invoke call.
                    waitWorker.RunWorkerAsync(waitWindow);
                    DialogResult drResultOfOperation = waitWindow.ShowDialog();

                    // Any result other than OK is reported as a failure.
                    if (drResultOfOperation == DialogResult.OK)
                    {
                        MessageBox.Show("Catalog exported successfully!", "Catalog Exported", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Closing happens only on success; after a failure the dialog stays open
                        // so another folder can be chosen.
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("Catalog export could not be performed.  Please ensure that you have permissions to write to the desired folder", "Catalog Export Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please load a repository before proceeding", "Incomplete Catalog Export Options", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Saving is allowed only while the typed or browsed folder exists. The button starts
        /// disabled until a path is entered.
        /// </summary>
        private void EnableDisableSaveXMLButton()
        {
            // Directory.Exists returns false for an empty or invalid path, so a cleared text box
            // disables Save.
            if (System.IO.Directory.Exists(xmlPathTextBox.Text))
            {
                btnSaveXML.Enabled = true;
            }
            else
            {
                btnSaveXML.Enabled = false;
            }
        }

        private void frmSelectCompareRepositories_Load(object sender, EventArgs e)
        {

        }

        private void xmlPathBrowseButton_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                xmlPathTextBox.Text = folderBrowserDialog1.SelectedPath;
                // Called explicitly as well because picking the same folder again leaves Text
                // unchanged, and then TextChanged does not fire.
                EnableDisableSaveXMLButton();
            }
        }

        private void xmlPathTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableDisableSaveXMLButton();
        }

        /// <summary>
        /// Runs on a worker thread and reads both text boxes directly. The modal wait window blocks
        /// input to this form, so the values are the ones present when Save was clicked.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The initial false is replaced at once by the export result.
            bool shouldClose = false;

            // Returns whether the export succeeded, and that value is used as the close result.
            shouldClose = RepositoryOperations.ExportRepositoryXML(m_selectedRepository, xmlPathTextBox.Text + "\\Catalog.xml", baseLocationTextBox.Text);

            // Wraps Utility.CloseWaitWindow so that Invoke can call it with the wait window and
            // the result as an argument array.
            WaitWindowCloseDelegate close = new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            // The wait window is owned by the UI thread, so closing it is marshalled there with
            // Invoke; the export result passed here decides the DialogResult that ShowDialog
            // returns.
            Invoke(close, new object[] { waitWindow, shouldClose });
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with Save disabled, gives Cancel a DialogResult of Cancel, prefills
        /// the base location and wires the text, browse and worker events.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmExportRepositoryXML));
            this.lblBaseRepository = new Label();
            this.lblComparisonRepository = new Label();
            this.btnSaveXML = new Button();
            this.btnCancel = new Button();
            this.panel1 = new Panel();
            this.lblSelectCompareRepositoryTitle = new Label();
            this.baseLocationTextBox = new TextBox();
            this.xmlPathTextBox = new TextBox();
            this.xmlPathBrowseButton = new Button();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.waitWorker = new BackgroundWorker();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBaseRepository
            // 
            this.lblBaseRepository.AutoSize = true;
            this.lblBaseRepository.Location = new Point(32, 58);
            this.lblBaseRepository.Name = "lblBaseRepository";
            this.lblBaseRepository.Size = new Size(78, 13);
            this.lblBaseRepository.TabIndex = 2;
            this.lblBaseRepository.Text = "Base Location:";
            // 
            // lblComparisonRepository
            // 
            this.lblComparisonRepository.AutoSize = true;
            this.lblComparisonRepository.Location = new Point(21, 90);
            this.lblComparisonRepository.Name = "lblComparisonRepository";
            this.lblComparisonRepository.Size = new Size(89, 13);
            this.lblComparisonRepository.TabIndex = 4;
            this.lblComparisonRepository.Text = "Catalog.xml Path:";
            // 
            // btnSaveXML
            // 
            this.btnSaveXML.Enabled = false;
            this.btnSaveXML.Location = new Point(265, 118);
            this.btnSaveXML.Name = "btnSaveXML";
            this.btnSaveXML.Size = new Size(86, 23);
            this.btnSaveXML.TabIndex = 5;
            this.btnSaveXML.Text = "&Save Catalog";
            this.btnSaveXML.UseVisualStyleBackColor = true;
            this.btnSaveXML.Click += new EventHandler(this.btnSaveXML_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(357, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Black;
            this.panel1.BackgroundImage = RepositoryManager.Properties.Resources.WizardTitle;
            this.panel1.Controls.Add(this.lblSelectCompareRepositoryTitle);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(444, 44);
            this.panel1.TabIndex = 14;
            // 
            // lblSelectCompareRepositoryTitle
            // 
            this.lblSelectCompareRepositoryTitle.AutoSize = true;
            this.lblSelectCompareRepositoryTitle.BackColor = Color.Transparent;
            this.lblSelectCompareRepositoryTitle.FlatStyle = FlatStyle.Flat;
            this.lblSelectCompareRepositoryTitle.Font = new Font("Arial", 10F);
            this.lblSelectCompareRepositoryTitle.ForeColor = Color.White;
            this.lblSelectCompareRepositoryTitle.Location = new Point(194, 14);
            this.lblSelectCompareRepositoryTitle.Name = "lblSelectCompareRepositoryTitle";
            this.lblSelectCompareRepositoryTitle.Size = new Size(146, 16);
            this.lblSelectCompareRepositoryTitle.TabIndex = 9;
            this.lblSelectCompareRepositoryTitle.Text = "Catalog Save Options";
            // 
            // baseLocationTextBox
            // 
            this.baseLocationTextBox.ForeColor = SystemColors.WindowText;
            this.baseLocationTextBox.Location = new Point(126, 55);
            this.baseLocationTextBox.Name = "baseLocationTextBox";
            this.baseLocationTextBox.Size = new Size(200, 20);
            this.baseLocationTextBox.TabIndex = 15;
            this.baseLocationTextBox.Text = "downloads.vendor.example";
            // 
            // xmlPathTextBox
            // 
            this.xmlPathTextBox.Location = new Point(126, 90);
            this.xmlPathTextBox.Name = "xmlPathTextBox";
            this.xmlPathTextBox.Size = new Size(200, 20);
            this.xmlPathTextBox.TabIndex = 16;
            this.xmlPathTextBox.TextChanged += new EventHandler(this.xmlPathTextBox_TextChanged);
            // 
            // xmlPathBrowseButton
            // 
            this.xmlPathBrowseButton.Location = new Point(357, 85);
            this.xmlPathBrowseButton.Name = "xmlPathBrowseButton";
            this.xmlPathBrowseButton.Size = new Size(75, 23);
            this.xmlPathBrowseButton.TabIndex = 17;
            this.xmlPathBrowseButton.Text = "Browse";
            this.xmlPathBrowseButton.UseVisualStyleBackColor = true;
            this.xmlPathBrowseButton.Click += new EventHandler(this.xmlPathBrowseButton_Click);
            // 
            // waitWorker
            // 
            this.waitWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.waitWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // frmExportRepositoryXML
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(444, 153);
            this.Controls.Add(this.xmlPathBrowseButton);
            this.Controls.Add(this.xmlPathTextBox);
            this.Controls.Add(this.baseLocationTextBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSaveXML);
            this.Controls.Add(this.lblComparisonRepository);
            this.Controls.Add(this.lblBaseRepository);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportRepositoryXML";
            this.Text = "Save Catalog";
            this.Load += new EventHandler(this.frmSelectCompareRepositories_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
