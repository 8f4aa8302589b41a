/*
 * Wizard page that asks whether to add a custom shell script to the deployment media and, if so,
 * whether that script replaces the default script or is appended to it. Radio buttons, the Browse
 * dialog and the path text box all write into the shared ExportData fields AppendScript,
 * ReplaceScript and CustomBundleScript. After each change the page asks the parent wizard to
 * enable Next only when the choices form a complete answer.
 */
namespace RepositoryManager.ExportBundlesWizard
{
    using LinuxIsoCreation;
    using RepositoryManager.Utilities;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ctrlExportBundleSelectCustomScript : UserControl
    {
        private RepositoryManager.Utilities.IWizard m_parent;
        private RepositoryManager.Utilities.ExportData m_exportBundlesData;
        private IContainer components;
        private Label lblBundleCustomScript;
        private RadioButton rdbtNo;
        private RadioButton rdbtYes;
        private Panel panel1;
        private GroupBox groupBoxCustomScript;
        private RadioButton rdbtReplaceScript;
        private RadioButton rdbtAppendScript;
        private OpenFileDialog openFileDialog1;
        private Label lbDefaultScript;
        private TextBox textBoxDefaultScript;
        private Label labelText;
        private Button buttonBrowse;
        private TextBox textBoxCustomScript;
        private Label label1;

        /// <summary>
        /// Both fields must be set before rdbtNo is checked, because checking it raises
        /// rdbtNo_CheckedChanged, which reads them. A null exportBundlesData is replaced with a new
        /// instance, and the ref parameter hands that instance back to the caller. The default path
        /// is scrolled to its end so that the file name stays visible.
        /// </summary>
        public ctrlExportBundleSelectCustomScript(RepositoryManager.Utilities.IWizard parent, ref RepositoryManager.Utilities.ExportData exportBundlesData)
        {
            this.InitializeComponent();
            if (exportBundlesData == null)
            {
                exportBundlesData = new RepositoryManager.Utilities.ExportData();
            }
            this.m_exportBundlesData = exportBundlesData;
            this.m_parent = parent;
            this.rdbtNo.Checked = true;
            this.EnableNextButton();
            this.groupBoxCustomScript.Enabled = false;
            this.buttonBrowse.Enabled = false;
            this.textBoxCustomScript.Enabled = false;
            this.textBoxDefaultScript.Text = LinuxIsoCreator.DefaultBundleScriptPath;
            this.textBoxDefaultScript.SelectionStart = this.textBoxDefaultScript.Text.Length;
            this.textBoxDefaultScript.ScrollToCaret();
        }

        /// <summary>
        /// Assigning the dialog result raises textBoxCustomScript_TextChanged, which stores the
        /// trimmed path in CustomBundleScript before the check below. A cancelled dialog returns
        /// null, which the TextBox turns into an empty string, so the script is cleared and both
        /// mode buttons are unchecked.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            this.textBoxCustomScript.Text = this.OpenDialogBox();
            if (string.IsNullOrEmpty(this.m_exportBundlesData.CustomBundleScript))
            {
                this.rdbtReplaceScript.Checked = false;
                this.rdbtAppendScript.Checked = false;
                this.m_exportBundlesData.CustomBundleScript = null;
            }
            else
            {
                if (this.rdbtAppendScript.Checked)
                {
                    this.m_exportBundlesData.AppendScript = true;
                    this.m_exportBundlesData.ReplaceScript = false;
                }
                else if (this.rdbtReplaceScript.Checked)
                {
                    this.m_exportBundlesData.AppendScript = false;
                    this.m_exportBundlesData.ReplaceScript = true;
                }
                this.m_exportBundlesData.CustomBundleScript = this.textBoxCustomScript.Text.Trim();
                this.textBoxCustomScript.SelectionStart = this.textBoxCustomScript.Text.Length;
                this.textBoxCustomScript.ScrollToCaret();
            }
            this.EnableNextButton();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.m_parent.SetTitle("Select custom Bundle Script");
            this.EnableNextButton();
        }

        /// <summary>
        /// Next is allowed when No is chosen, or when Replace or Append is set with a non-empty
        /// script path. For example, Yes plus Append with an empty text box keeps Next disabled
        /// until a path is typed or browsed.
        /// </summary>
        private void EnableNextButton()
        {
            if ((this.rdbtNo.Checked || (this.m_exportBundlesData.ReplaceScript && !string.IsNullOrEmpty(this.m_exportBundlesData.CustomBundleScript))) || (this.m_exportBundlesData.AppendScript && !string.IsNullOrEmpty(this.m_exportBundlesData.CustomBundleScript)))
            {
                this.m_parent.EnableNextButton(true);
            }
            else
            {
                this.m_parent.EnableNextButton(false);
            }
        }

        private void InitializeComponent()
        {
            this.lblBundleCustomScript = new System.Windows.Forms.Label();
            this.rdbtNo = new System.Windows.Forms.RadioButton();
            this.rdbtYes = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxCustomScript = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxCustomScript = new System.Windows.Forms.TextBox();
            this.labelText = new System.Windows.Forms.Label();
            this.rdbtAppendScript = new System.Windows.Forms.RadioButton();
            this.rdbtReplaceScript = new System.Windows.Forms.RadioButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lbDefaultScript = new System.Windows.Forms.Label();
            this.textBoxDefaultScript = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.groupBoxCustomScript.SuspendLayout();
            this.SuspendLayout();
            // lblBundleCustomScript
            this.lblBundleCustomScript.Location = new System.Drawing.Point(4, 4);
            this.lblBundleCustomScript.Name = "lblBundleCustomScript";
            this.lblBundleCustomScript.Size = new System.Drawing.Size(312, 47);
            this.lblBundleCustomScript.TabIndex = 0;
            this.lblBundleCustomScript.Text = "Would you like to include your own script for Deployment Media?";
            // rdbtNo
            this.rdbtNo.AutoSize = true;
            this.rdbtNo.Location = new System.Drawing.Point(15, 17);
            this.rdbtNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbtNo.Name = "rdbtNo";
            this.rdbtNo.Size = new System.Drawing.Size(39, 17);
            this.rdbtNo.TabIndex = 1;
            this.rdbtNo.TabStop = true;
            this.rdbtNo.Text = "No";
            this.rdbtNo.UseVisualStyleBackColor = true;
            this.rdbtNo.CheckedChanged += new System.EventHandler(this.rdbtNo_CheckedChanged);
            // rdbtYes
            this.rdbtYes.AutoSize = true;
            this.rdbtYes.Location = new System.Drawing.Point(15, 38);
            this.rdbtYes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbtYes.Name = "rdbtYes";
            this.rdbtYes.Size = new System.Drawing.Size(43, 17);
            this.rdbtYes.TabIndex = 2;
            this.rdbtYes.TabStop = true;
            this.rdbtYes.Text = "Yes";
            this.rdbtYes.UseVisualStyleBackColor = true;
            this.rdbtYes.CheckedChanged += new System.EventHandler(this.rdbtYes_CheckedChanged);
            // panel1
            this.panel1.Controls.Add(this.groupBoxCustomScript);
            this.panel1.Controls.Add(this.rdbtNo);
            this.panel1.Controls.Add(this.rdbtYes);
            this.panel1.Location = new System.Drawing.Point(7, 103);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(328, 230);
            this.panel1.TabIndex = 3;
            // groupBoxCustomScript
            this.groupBoxCustomScript.Controls.Add(this.label1);
            this.groupBoxCustomScript.Controls.Add(this.buttonBrowse);
            this.groupBoxCustomScript.Controls.Add(this.textBoxCustomScript);
            this.groupBoxCustomScript.Controls.Add(this.labelText);
            this.groupBoxCustomScript.Controls.Add(this.rdbtAppendScript);
            this.groupBoxCustomScript.Controls.Add(this.rdbtReplaceScript);
            this.groupBoxCustomScript.Location = new System.Drawing.Point(20, 61);
            this.groupBoxCustomScript.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBoxCustomScript.Name = "groupBoxCustomScript";
            this.groupBoxCustomScript.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBoxCustomScript.Size = new System.Drawing.Size(305, 164);
            this.groupBoxCustomScript.TabIndex = 3;
            this.groupBoxCustomScript.TabStop = false;
            this.groupBoxCustomScript.Text = "Select script";
            // label1
            this.label1.Location = new System.Drawing.Point(20, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(279, 46);
            this.label1.TabIndex = 5;
            this.label1.Text = "(Note: when replacing the default script, your script will be named \"apply_bundles" +
    ".sh\" on the deployment media";
            // buttonBrowse
            this.buttonBrowse.Location = new System.Drawing.Point(217, 124);
            this.buttonBrowse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(65, 22);
            this.buttonBrowse.TabIndex = 4;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // textBoxCustomScript
            this.textBoxCustomScript.Location = new System.Drawing.Point(26, 126);
            this.textBoxCustomScript.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxCustomScript.Name = "textBoxCustomScript";
            this.textBoxCustomScript.Size = new System.Drawing.Size(179, 20);
            this.textBoxCustomScript.TabIndex = 3;
            this.textBoxCustomScript.TextChanged += new System.EventHandler(this.textBoxCustomScript_TextChanged);
            // labelText
            this.labelText.AutoSize = true;
            this.labelText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelText.Location = new System.Drawing.Point(23, 102);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(86, 13);
            this.labelText.TabIndex = 2;
            this.labelText.Text = "Your own script :";
            // rdbtAppendScript
            this.rdbtAppendScript.AutoSize = true;
            this.rdbtAppendScript.Location = new System.Drawing.Point(23, 82);
            this.rdbtAppendScript.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbtAppendScript.Name = "rdbtAppendScript";
            this.rdbtAppendScript.Size = new System.Drawing.Size(137, 17);
            this.rdbtAppendScript.TabIndex = 1;
            this.rdbtAppendScript.TabStop = true;
            this.rdbtAppendScript.Text = "Append to default script";
            this.rdbtAppendScript.UseVisualStyleBackColor = true;
            this.rdbtAppendScript.CheckedChanged += new System.EventHandler(this.rdbtAppendScript_CheckedChanged);
            // rdbtReplaceScript
            this.rdbtReplaceScript.AutoSize = true;
            this.rdbtReplaceScript.Location = new System.Drawing.Point(23, 17);
            this.rdbtReplaceScript.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbtReplaceScript.Name = "rdbtReplaceScript";
            this.rdbtReplaceScript.Size = new System.Drawing.Size(128, 17);
            this.rdbtReplaceScript.TabIndex = 0;
            this.rdbtReplaceScript.TabStop = true;
            this.rdbtReplaceScript.Text = "Replace default script";
            this.rdbtReplaceScript.UseVisualStyleBackColor = true;
            this.rdbtReplaceScript.CheckedChanged += new System.EventHandler(this.rdbtReplaceScript_CheckedChanged);
            // openFileDialog1
            this.openFileDialog1.DefaultExt = "sh";
            this.openFileDialog1.FileName = "BundleScript";
            this.openFileDialog1.Filter = "Shell Script (.sh)|*.sh";
            // lbDefaultScript
            this.lbDefaultScript.AutoSize = true;
            this.lbDefaultScript.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDefaultScript.Location = new System.Drawing.Point(7, 52);
            this.lbDefaultScript.Name = "lbDefaultScript";
            this.lbDefaultScript.Size = new System.Drawing.Size(86, 13);
            this.lbDefaultScript.TabIndex = 4;
            this.lbDefaultScript.Text = "Example Script : ";
            // textBoxDefaultScript
            this.textBoxDefaultScript.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxDefaultScript.Location = new System.Drawing.Point(120, 54);
            this.textBoxDefaultScript.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxDefaultScript.Multiline = true;
            this.textBoxDefaultScript.Name = "textBoxDefaultScript";
            this.textBoxDefaultScript.ReadOnly = true;
            this.textBoxDefaultScript.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDefaultScript.Size = new System.Drawing.Size(212, 43);
            this.textBoxDefaultScript.TabIndex = 5;
            // ctrlExportBundleSelectCustomScript
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxDefaultScript);
            this.Controls.Add(this.lbDefaultScript);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblBundleCustomScript);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlExportBundleSelectCustomScript";
            this.Size = new System.Drawing.Size(350, 350);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxCustomScript.ResumeLayout(false);
            this.groupBoxCustomScript.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Returns the chosen file name, or null when the dialog closes with any result other than
        /// OK.
        /// </summary>
        private string OpenDialogBox()
        {
            string fileName = string.Empty;
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                fileName = this.openFileDialog1.FileName;
                return fileName;
            }
            return null;
        }

        /// <summary>
        /// rdbtAppendScript and rdbtReplaceScript share groupBoxCustomScript, so checking one
        /// unchecks the other and both handlers run. The unchecked side clears CustomBundleScript
        /// and disables the path controls. The checked side reads the path from the text box and
        /// enables those controls.
        /// </summary>
        private void rdbtAppendScript_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdbtAppendScript.Checked)
            {
                this.m_exportBundlesData.AppendScript = true;
                this.m_exportBundlesData.CustomBundleScript = this.textBoxCustomScript.Text.Trim();
                this.textBoxCustomScript.Enabled = true;
                this.buttonBrowse.Enabled = true;
            }
            else
            {
                this.m_exportBundlesData.AppendScript = false;
                this.m_exportBundlesData.CustomBundleScript = null;
                this.textBoxCustomScript.Enabled = false;
                this.buttonBrowse.Enabled = false;
            }
            this.EnableNextButton();
        }

        /// <summary>
        /// Choosing No resets every script setting, so a Yes choice that is then abandoned leaves
        /// no path or mode behind.
        /// </summary>
        private void rdbtNo_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdbtNo.Checked)
            {
                this.groupBoxCustomScript.Enabled = false;
                this.m_exportBundlesData.CustomBundleScript = null;
                this.rdbtReplaceScript.Checked = false;
                this.m_exportBundlesData.ReplaceScript = false;
                this.rdbtAppendScript.Checked = false;
                this.m_exportBundlesData.AppendScript = false;
            }
            this.EnableNextButton();
        }

        private void rdbtReplaceScript_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdbtReplaceScript.Checked)
            {
                this.m_exportBundlesData.ReplaceScript = true;
                this.m_exportBundlesData.CustomBundleScript = this.textBoxCustomScript.Text.Trim();
                this.textBoxCustomScript.Enabled = true;
                this.buttonBrowse.Enabled = true;
            }
            else
            {
                this.m_exportBundlesData.ReplaceScript = false;
                this.m_exportBundlesData.CustomBundleScript = null;
                this.textBoxCustomScript.Enabled = false;
                this.buttonBrowse.Enabled = false;
            }
            this.EnableNextButton();
        }

        /// <summary>
        /// Only enables the script options; they are disabled and cleared when No is chosen.
        /// </summary>
        private void rdbtYes_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdbtYes.Checked)
            {
                this.groupBoxCustomScript.Enabled = true;
            }
        }

        /// <summary>
        /// Typed and browsed paths both pass through here, which keeps CustomBundleScript equal to
        /// the trimmed text.
        /// </summary>
        private void textBoxCustomScript_TextChanged(object sender, EventArgs e)
        {
            this.m_exportBundlesData.CustomBundleScript = this.textBoxCustomScript.Text.Trim();
            this.EnableNextButton();
        }
    }
}
