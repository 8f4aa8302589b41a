namespace RepositoryManager
{
    partial class frmCompareBundles
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCompareBundles));
            this.lblCompareBundlesTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCompareBundlesDescription = new System.Windows.Forms.Label();
            this.lblBaseBundle = new System.Windows.Forms.Label();
            this.lblBaseBundleName = new System.Windows.Forms.Label();
            this.grpComparisonBundle = new System.Windows.Forms.GroupBox();
            this.lblBundle = new System.Windows.Forms.Label();
            this.lbBundles = new System.Windows.Forms.ListBox();
            this.lbRepositories = new System.Windows.Forms.ComboBox();
            this.lblRepository = new System.Windows.Forms.Label();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.chkRemovedUpdates = new System.Windows.Forms.CheckBox();
            this.chkChangedFiles = new System.Windows.Forms.CheckBox();
            this.chkAddedUpdates = new System.Windows.Forms.CheckBox();
            this.chkNewerVersions = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCompare = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.grpComparisonBundle.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCompareBundlesTitle
            // 
            this.lblCompareBundlesTitle.AutoSize = true;
            this.lblCompareBundlesTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblCompareBundlesTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCompareBundlesTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblCompareBundlesTitle.ForeColor = System.Drawing.Color.White;
            this.lblCompareBundlesTitle.Location = new System.Drawing.Point(194, 14);
            this.lblCompareBundlesTitle.Name = "lblCompareBundlesTitle";
            this.lblCompareBundlesTitle.Size = new System.Drawing.Size(121, 16);
            this.lblCompareBundlesTitle.TabIndex = 9;
            this.lblCompareBundlesTitle.Text = "Compare Bundles";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BackgroundImage = global::RepositoryManager.Properties.Resources.WizardTitle;
            this.panel1.Controls.Add(this.lblCompareBundlesTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(463, 44);
            this.panel1.TabIndex = 29;
            // 
            // lblCompareBundlesDescription
            // 
            this.lblCompareBundlesDescription.AutoSize = true;
            this.lblCompareBundlesDescription.Location = new System.Drawing.Point(15, 56);
            this.lblCompareBundlesDescription.Name = "lblCompareBundlesDescription";
            this.lblCompareBundlesDescription.Size = new System.Drawing.Size(295, 13);
            this.lblCompareBundlesDescription.TabIndex = 30;
            this.lblCompareBundlesDescription.Text = "Compare the selected bundle(s) according the options below.";
            // 
            // lblBaseBundle
            // 
            this.lblBaseBundle.AutoSize = true;
            this.lblBaseBundle.Location = new System.Drawing.Point(15, 88);
            this.lblBaseBundle.Name = "lblBaseBundle";
            this.lblBaseBundle.Size = new System.Drawing.Size(70, 13);
            this.lblBaseBundle.TabIndex = 31;
            this.lblBaseBundle.Text = "Base Bundle:";
            // 
            // lblBaseBundleName
            // 
            this.lblBaseBundleName.AutoSize = true;
            this.lblBaseBundleName.Location = new System.Drawing.Point(88, 88);
            this.lblBaseBundleName.Name = "lblBaseBundleName";
            this.lblBaseBundleName.Size = new System.Drawing.Size(73, 13);
            this.lblBaseBundleName.TabIndex = 32;
            this.lblBaseBundleName.Text = "[Base Bundle]";
            // 
            // grpComparisonBundle
            // 
            this.grpComparisonBundle.Controls.Add(this.lblBundle);
            this.grpComparisonBundle.Controls.Add(this.lbBundles);
            this.grpComparisonBundle.Controls.Add(this.lbRepositories);
            this.grpComparisonBundle.Controls.Add(this.lblRepository);
            this.grpComparisonBundle.Location = new System.Drawing.Point(19, 116);
            this.grpComparisonBundle.Name = "grpComparisonBundle";
            this.grpComparisonBundle.Size = new System.Drawing.Size(425, 223);
            this.grpComparisonBundle.TabIndex = 33;
            this.grpComparisonBundle.TabStop = false;
            this.grpComparisonBundle.Text = "Comparison Bundle";
            // 
            // lblBundle
            // 
            this.lblBundle.AutoSize = true;
            this.lblBundle.Location = new System.Drawing.Point(19, 50);
            this.lblBundle.Name = "lblBundle";
            this.lblBundle.Size = new System.Drawing.Size(43, 13);
            this.lblBundle.TabIndex = 37;
            this.lblBundle.Text = "Bundle:";
            // 
            // lbBundles
            // 
            this.lbBundles.FormattingEnabled = true;
            this.lbBundles.Location = new System.Drawing.Point(85, 50);
            this.lbBundles.Name = "lbBundles";
            this.lbBundles.Size = new System.Drawing.Size(324, 160);
            this.lbBundles.TabIndex = 36;
            this.lbBundles.SelectedIndexChanged += new System.EventHandler(this.lbBundles_SelectedIndexChanged);
            // 
            // lbRepositories
            // 
            this.lbRepositories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lbRepositories.FormattingEnabled = true;
            this.lbRepositories.Location = new System.Drawing.Point(85, 20);
            this.lbRepositories.Name = "lbRepositories";
            this.lbRepositories.Size = new System.Drawing.Size(324, 21);
            this.lbRepositories.TabIndex = 35;
            this.lbRepositories.SelectedIndexChanged += new System.EventHandler(this.lbRepositories_SelectedIndexChanged);
            // 
            // lblRepository
            // 
            this.lblRepository.AutoSize = true;
            this.lblRepository.Location = new System.Drawing.Point(15, 23);
            this.lblRepository.Name = "lblRepository";
            this.lblRepository.Size = new System.Drawing.Size(60, 13);
            this.lblRepository.TabIndex = 34;
            this.lblRepository.Text = "Repository:";
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.chkRemovedUpdates);
            this.grpOptions.Controls.Add(this.chkChangedFiles);
            this.grpOptions.Controls.Add(this.chkAddedUpdates);
            this.grpOptions.Controls.Add(this.chkNewerVersions);
            this.grpOptions.Location = new System.Drawing.Point(19, 342);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(425, 70);
            this.grpOptions.TabIndex = 36;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Options";
            // 
            // chkRemovedUpdates
            // 
            this.chkRemovedUpdates.AutoSize = true;
            this.chkRemovedUpdates.Location = new System.Drawing.Point(251, 44);
            this.chkRemovedUpdates.Name = "chkRemovedUpdates";
            this.chkRemovedUpdates.Size = new System.Drawing.Size(100, 17);
            this.chkRemovedUpdates.TabIndex = 15;
            this.chkRemovedUpdates.Text = "Updates to Add";
            this.chkRemovedUpdates.UseVisualStyleBackColor = true;
            this.chkRemovedUpdates.CheckedChanged += new System.EventHandler(this.chkRemovedUpdates_CheckedChanged);
            // 
            // chkChangedFiles
            // 
            this.chkChangedFiles.AutoSize = true;
            this.chkChangedFiles.Location = new System.Drawing.Point(58, 44);
            this.chkChangedFiles.Name = "chkChangedFiles";
            this.chkChangedFiles.Size = new System.Drawing.Size(93, 17);
            this.chkChangedFiles.TabIndex = 9;
            this.chkChangedFiles.Text = "Changed Files";
            this.chkChangedFiles.UseVisualStyleBackColor = true;
            this.chkChangedFiles.CheckedChanged += new System.EventHandler(this.chkChangedFiles_CheckedChanged);
            // 
            // chkAddedUpdates
            // 
            this.chkAddedUpdates.AutoSize = true;
            this.chkAddedUpdates.Location = new System.Drawing.Point(251, 21);
            this.chkAddedUpdates.Name = "chkAddedUpdates";
            this.chkAddedUpdates.Size = new System.Drawing.Size(121, 17);
            this.chkAddedUpdates.TabIndex = 14;
            this.chkAddedUpdates.Text = "Updates to Remove";
            this.chkAddedUpdates.UseVisualStyleBackColor = true;
            this.chkAddedUpdates.CheckedChanged += new System.EventHandler(this.chkAddedUpdates_CheckedChanged);
            // 
            // chkNewerVersions
            // 
            this.chkNewerVersions.AutoSize = true;
            this.chkNewerVersions.Location = new System.Drawing.Point(58, 21);
            this.chkNewerVersions.Name = "chkNewerVersions";
            this.chkNewerVersions.Size = new System.Drawing.Size(100, 17);
            this.chkNewerVersions.TabIndex = 13;
            this.chkNewerVersions.Text = "Newer Versions";
            this.chkNewerVersions.UseVisualStyleBackColor = true;
            this.chkNewerVersions.CheckedChanged += new System.EventHandler(this.chkNewerVersions_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(369, 422);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 35;
            this.btnCancel.Text = "&Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnCompare
            // 
            this.btnCompare.Enabled = false;
            this.btnCompare.Location = new System.Drawing.Point(277, 422);
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Size = new System.Drawing.Size(86, 23);
            this.btnCompare.TabIndex = 34;
            this.btnCompare.Text = "Com&pare";
            this.btnCompare.UseVisualStyleBackColor = true;
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            // 
            // frmCompareBundles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 450);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCompare);
            this.Controls.Add(this.grpComparisonBundle);
            this.Controls.Add(this.lblBaseBundleName);
            this.Controls.Add(this.lblBaseBundle);
            this.Controls.Add(this.lblCompareBundlesDescription);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompareBundles";
            this.Text = "Compare Bundles";
            this.Load += new System.EventHandler(this.frmCompareBundles_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpComparisonBundle.ResumeLayout(false);
            this.grpComparisonBundle.PerformLayout();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCompareBundlesTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblCompareBundlesDescription;
        private System.Windows.Forms.Label lblBaseBundle;
        private System.Windows.Forms.Label lblBaseBundleName;
        private System.Windows.Forms.GroupBox grpComparisonBundle;
        private System.Windows.Forms.Label lblRepository;
        private System.Windows.Forms.Label lblBundle;
        private System.Windows.Forms.ListBox lbBundles;
        private System.Windows.Forms.ComboBox lbRepositories;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.CheckBox chkRemovedUpdates;
        private System.Windows.Forms.CheckBox chkChangedFiles;
        private System.Windows.Forms.CheckBox chkAddedUpdates;
        private System.Windows.Forms.CheckBox chkNewerVersions;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnCompare;
    }
}
