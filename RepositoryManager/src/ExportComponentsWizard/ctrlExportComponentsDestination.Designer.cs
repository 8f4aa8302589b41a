namespace RepositoryManager.ExportComponentsWizard {
    partial class ctrlExportComponentsDestination {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.lblExpComponentsIntro = new System.Windows.Forms.Label();
            this.rbtExportToNewBundle = new System.Windows.Forms.RadioButton();
            this.rbtSearchNSelect = new System.Windows.Forms.RadioButton();
            this.rbtExportExistingRepo = new System.Windows.Forms.RadioButton();
            this.rbtExportNewRepository = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // lblExpComponentsIntro
            // 
            this.lblExpComponentsIntro.Location = new System.Drawing.Point(3, 9);
            this.lblExpComponentsIntro.Name = "lblExpComponentsIntro";
            this.lblExpComponentsIntro.Size = new System.Drawing.Size(344, 33);
            this.lblExpComponentsIntro.TabIndex = 1;
            this.lblExpComponentsIntro.Text = "Specify the destination to which you would like to export the selected component(s).";
            // 
            // rbtExportToNewBundle
            // 
            this.rbtExportToNewBundle.AutoSize = true;
            this.rbtExportToNewBundle.Location = new System.Drawing.Point(18, 216);
            this.rbtExportToNewBundle.Name = "rbtExportToNewBundle";
            this.rbtExportToNewBundle.Size = new System.Drawing.Size(137, 17);
            this.rbtExportToNewBundle.TabIndex = 11;
            this.rbtExportToNewBundle.Text = "Export as NEW Bundle.";
            this.rbtExportToNewBundle.UseVisualStyleBackColor = true;
            this.rbtExportToNewBundle.CheckedChanged += new System.EventHandler(this.rbtExportToNewBundle_CheckedChanged);
            // 
            // rbtSearchNSelect
            // 
            this.rbtSearchNSelect.AutoSize = true;
            this.rbtSearchNSelect.Location = new System.Drawing.Point(18, 183);
            this.rbtSearchNSelect.Name = "rbtSearchNSelect";
            this.rbtSearchNSelect.Size = new System.Drawing.Size(144, 17);
            this.rbtSearchNSelect.TabIndex = 10;
            this.rbtSearchNSelect.Text = "Export to existing Bundle.";
            this.rbtSearchNSelect.UseVisualStyleBackColor = true;
            this.rbtSearchNSelect.CheckedChanged += new System.EventHandler(this.rbtSearchNSelect_CheckedChanged);
            // 
            // rbtExportExistingRepo
            // 
            this.rbtExportExistingRepo.AutoSize = true;
            this.rbtExportExistingRepo.Checked = true;
            this.rbtExportExistingRepo.Location = new System.Drawing.Point(18, 117);
            this.rbtExportExistingRepo.Name = "rbtExportExistingRepo";
            this.rbtExportExistingRepo.Size = new System.Drawing.Size(161, 17);
            this.rbtExportExistingRepo.TabIndex = 12;
            this.rbtExportExistingRepo.TabStop = true;
            this.rbtExportExistingRepo.Text = "Export to existing Repository.";
            this.rbtExportExistingRepo.UseVisualStyleBackColor = true;
            this.rbtExportExistingRepo.CheckedChanged += new System.EventHandler(this.rbtExportExistingRepo_CheckedChanged);
            // 
            // rbtExportNewRepository
            // 
            this.rbtExportNewRepository.AutoSize = true;
            this.rbtExportNewRepository.Location = new System.Drawing.Point(18, 150);
            this.rbtExportNewRepository.Name = "rbtExportNewRepository";
            this.rbtExportNewRepository.Size = new System.Drawing.Size(154, 17);
            this.rbtExportNewRepository.TabIndex = 13;
            this.rbtExportNewRepository.Text = "Export as NEW Repository.";
            this.rbtExportNewRepository.UseVisualStyleBackColor = true;
            this.rbtExportNewRepository.CheckedChanged += new System.EventHandler(this.rbtExportNewRepository_CheckedChanged);
            // 
            // ctrlExportComponentsDestination
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbtExportNewRepository);
            this.Controls.Add(this.rbtExportExistingRepo);
            this.Controls.Add(this.rbtExportToNewBundle);
            this.Controls.Add(this.rbtSearchNSelect);
            this.Controls.Add(this.lblExpComponentsIntro);
            this.Name = "ctrlExportComponentsDestination";
            this.Size = new System.Drawing.Size(350, 350);
            this.Load += new System.EventHandler(this.ctrlExportComponentsDestination_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblExpComponentsIntro;
        private System.Windows.Forms.RadioButton rbtExportToNewBundle;
        private System.Windows.Forms.RadioButton rbtSearchNSelect;
        private System.Windows.Forms.RadioButton rbtExportExistingRepo;
        private System.Windows.Forms.RadioButton rbtExportNewRepository;
    }
}
