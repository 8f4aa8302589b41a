namespace RepositoryManager
{
    partial class frmSelectCompareRepositories
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Sets up one report option check box.
        /// </summary>
        private void InitOption(System.Windows.Forms.CheckBox chk, string strName, string strText, int y, int iTabIndex)
        {
            chk.AutoSize = true;
            chk.Checked = true;
            chk.Location = new System.Drawing.Point(15, y);
            chk.Name = strName;
            chk.TabIndex = iTabIndex;
            chk.Text = strText;
            chk.UseVisualStyleBackColor = true;
            chk.CheckedChanged += new System.EventHandler(this.Options_Changed);
            this.Controls.Add(chk);
        }

        private void InitializeComponent()
        {
            this.lblBaseRepository = new System.Windows.Forms.Label();
            this.lblBaseRepositoryName = new System.Windows.Forms.Label();
            this.lblComparisonRepository = new System.Windows.Forms.Label();
            this.lbRepositories = new System.Windows.Forms.ListBox();
            this.chkNewerVersions = new System.Windows.Forms.CheckBox();
            this.chkChangedFiles = new System.Windows.Forms.CheckBox();
            this.chkAddedUpdates = new System.Windows.Forms.CheckBox();
            this.chkRemovedUpdates = new System.Windows.Forms.CheckBox();
            this.btnCompare = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBaseRepository
            // 
            this.lblBaseRepository.AutoSize = true;
            this.lblBaseRepository.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblBaseRepository.Location = new System.Drawing.Point(12, 12);
            this.lblBaseRepository.Name = "lblBaseRepository";
            this.lblBaseRepository.TabIndex = 0;
            this.lblBaseRepository.Text = "Base Repository:";
            // 
            // lblBaseRepositoryName
            // 
            this.lblBaseRepositoryName.Location = new System.Drawing.Point(140, 12);
            this.lblBaseRepositoryName.Name = "lblBaseRepositoryName";
            this.lblBaseRepositoryName.Size = new System.Drawing.Size(232, 16);
            this.lblBaseRepositoryName.TabIndex = 1;
            // 
            // lblComparisonRepository
            // 
            this.lblComparisonRepository.AutoSize = true;
            this.lblComparisonRepository.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblComparisonRepository.Location = new System.Drawing.Point(12, 38);
            this.lblComparisonRepository.Name = "lblComparisonRepository";
            this.lblComparisonRepository.TabIndex = 2;
            this.lblComparisonRepository.Text = "Comparison Repository:";
            // 
            // lbRepositories
            // 
            this.lbRepositories.Location = new System.Drawing.Point(15, 58);
            this.lbRepositories.Name = "lbRepositories";
            this.lbRepositories.Size = new System.Drawing.Size(357, 95);
            this.lbRepositories.TabIndex = 3;
            this.lbRepositories.SelectedIndexChanged += new System.EventHandler(this.Options_Changed);
            InitOption(this.chkNewerVersions, "chkNewerVersions", "Newer Versions", 162, 4);
            InitOption(this.chkChangedFiles, "chkChangedFiles", "Changed Files", 185, 5);
            InitOption(this.chkAddedUpdates, "chkAddedUpdates", "Updates to Remove", 208, 6);
            InitOption(this.chkRemovedUpdates, "chkRemovedUpdates", "Updates to Add", 231, 7);
            // 
            // btnCompare
            // 
            this.btnCompare.Location = new System.Drawing.Point(216, 262);
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Size = new System.Drawing.Size(75, 23);
            this.btnCompare.TabIndex = 8;
            this.btnCompare.Text = "C&ompare";
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(297, 262);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "&Close";
            // 
            // frmSelectCompareRepositories
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 297);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCompare);
            this.Controls.Add(this.lbRepositories);
            this.Controls.Add(this.lblComparisonRepository);
            this.Controls.Add(this.lblBaseRepositoryName);
            this.Controls.Add(this.lblBaseRepository);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectCompareRepositories";
            this.ShowInTaskbar = false;
            this.Text = "Compare Repositories";
            this.Load += new System.EventHandler(this.frmSelectCompareRepositories_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblBaseRepository;
        private System.Windows.Forms.Label lblBaseRepositoryName;
        private System.Windows.Forms.Label lblComparisonRepository;
        private System.Windows.Forms.ListBox lbRepositories;
        private System.Windows.Forms.CheckBox chkNewerVersions;
        private System.Windows.Forms.CheckBox chkChangedFiles;
        private System.Windows.Forms.CheckBox chkAddedUpdates;
        private System.Windows.Forms.CheckBox chkRemovedUpdates;
        private System.Windows.Forms.Button btnCompare;
        private System.Windows.Forms.Button btnClose;
    }
}
