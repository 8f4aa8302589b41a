namespace RepositoryManager.ExportBundlesWizard
{
    partial class ctrlExportBundlesDestination
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblIntroduction = new System.Windows.Forms.Label();
            this.rbtMedia = new System.Windows.Forms.RadioButton();
            this.rbtDriverPack = new System.Windows.Forms.RadioButton();
            this.rbtExportToRepository = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLabelBootableISOPlugin = new System.Windows.Forms.LinkLabel();
            this.linkLabelSUUPlugin = new System.Windows.Forms.LinkLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbtExportSuuIso = new System.Windows.Forms.RadioButton();
            this.rbtExportSuuDirectory = new System.Windows.Forms.RadioButton();
            this.rbtExportSUU = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbtExportToNewRepository = new System.Windows.Forms.RadioButton();
            this.rbtExportToExistingRepository = new System.Windows.Forms.RadioButton();
            this.rbtExportScripts = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblIntroduction
            // 
            this.lblIntroduction.Location = new System.Drawing.Point(3, 5);
            this.lblIntroduction.Name = "lblIntroduction";
            this.lblIntroduction.Size = new System.Drawing.Size(344, 33);
            this.lblIntroduction.TabIndex = 0;
            this.lblIntroduction.Text = "Specify the destination to which you would like to export the selected bundle(s).";
            // 
            // rbtMedia
            // 
            this.rbtMedia.Location = new System.Drawing.Point(3, 155);
            this.rbtMedia.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtMedia.Name = "rbtMedia";
            this.rbtMedia.Size = new System.Drawing.Size(281, 31);
            this.rbtMedia.TabIndex = 1;
            this.rbtMedia.TabStop = true;
            this.rbtMedia.Text = "Deployment Media (Linux only) Export to ISO/Script format for deployment";
            this.rbtMedia.UseVisualStyleBackColor = true;
            this.rbtMedia.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // rbtDriverPack
            // 
            this.rbtDriverPack.Location = new System.Drawing.Point(3, 76);
            this.rbtDriverPack.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtDriverPack.Name = "rbtDriverPack";
            this.rbtDriverPack.Size = new System.Drawing.Size(281, 34);
            this.rbtDriverPack.TabIndex = 4;
            this.rbtDriverPack.TabStop = true;
            this.rbtDriverPack.Text = "Raw Driver Pack (Windows only) Extract driver files (.INF) from bundles";
            this.rbtDriverPack.UseVisualStyleBackColor = true;
            this.rbtDriverPack.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // rbtExportToRepository
            // 
            this.rbtExportToRepository.AutoSize = true;
            this.rbtExportToRepository.Location = new System.Drawing.Point(3, 7);
            this.rbtExportToRepository.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtExportToRepository.Name = "rbtExportToRepository";
            this.rbtExportToRepository.Size = new System.Drawing.Size(120, 17);
            this.rbtExportToRepository.TabIndex = 7;
            this.rbtExportToRepository.TabStop = true;
            this.rbtExportToRepository.Text = "Export to Repository";
            this.rbtExportToRepository.UseVisualStyleBackColor = true;
            this.rbtExportToRepository.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.linkLabelBootableISOPlugin);
            this.panel1.Controls.Add(this.linkLabelSUUPlugin);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.rbtExportSUU);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.rbtExportScripts);
            this.panel1.Controls.Add(this.rbtExportToRepository);
            this.panel1.Controls.Add(this.rbtDriverPack);
            this.panel1.Controls.Add(this.rbtMedia);
            this.panel1.Location = new System.Drawing.Point(43, 43);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(296, 282);
            this.panel1.TabIndex = 10;
            // 
            // linkLabelBootableISOPlugin
            // 
            this.linkLabelBootableISOPlugin.AutoSize = true;
            this.linkLabelBootableISOPlugin.Enabled = false;
            this.linkLabelBootableISOPlugin.Location = new System.Drawing.Point(228, 182);
            this.linkLabelBootableISOPlugin.Name = "linkLabelBootableISOPlugin";
            this.linkLabelBootableISOPlugin.Size = new System.Drawing.Size(0, 13);
            this.linkLabelBootableISOPlugin.TabIndex = 17;
            this.linkLabelBootableISOPlugin.Visible = false;
            // 
            // linkLabelSUUPlugin
            // 
            this.linkLabelSUUPlugin.AutoSize = true;
            this.linkLabelSUUPlugin.Enabled = false;
            this.linkLabelSUUPlugin.Location = new System.Drawing.Point(246, 182);
            this.linkLabelSUUPlugin.Name = "linkLabelSUUPlugin";
            this.linkLabelSUUPlugin.Size = new System.Drawing.Size(0, 13);
            this.linkLabelSUUPlugin.TabIndex = 16;
            this.linkLabelSUUPlugin.Visible = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbtExportSuuIso);
            this.panel3.Controls.Add(this.rbtExportSuuDirectory);
            this.panel3.Location = new System.Drawing.Point(3, 214);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(243, 53);
            this.panel3.TabIndex = 15;
            // 
            // rbtExportSuuIso
            // 
            this.rbtExportSuuIso.AutoSize = true;
            this.rbtExportSuuIso.Enabled = false;
            this.rbtExportSuuIso.Location = new System.Drawing.Point(22, 28);
            this.rbtExportSuuIso.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtExportSuuIso.Name = "rbtExportSuuIso";
            this.rbtExportSuuIso.Size = new System.Drawing.Size(128, 17);
            this.rbtExportSuuIso.TabIndex = 9;
            this.rbtExportSuuIso.Text = "Export as SUU to ISO";
            this.rbtExportSuuIso.UseVisualStyleBackColor = true;
            this.rbtExportSuuIso.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // rbtExportSuuDirectory
            // 
            this.rbtExportSuuDirectory.AutoSize = true;
            this.rbtExportSuuDirectory.Checked = true;
            this.rbtExportSuuDirectory.Enabled = false;
            this.rbtExportSuuDirectory.Location = new System.Drawing.Point(22, 4);
            this.rbtExportSuuDirectory.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtExportSuuDirectory.Name = "rbtExportSuuDirectory";
            this.rbtExportSuuDirectory.Size = new System.Drawing.Size(152, 17);
            this.rbtExportSuuDirectory.TabIndex = 8;
            this.rbtExportSuuDirectory.TabStop = true;
            this.rbtExportSuuDirectory.Text = "Export as SUU to Directory";
            this.rbtExportSuuDirectory.UseVisualStyleBackColor = true;
            this.rbtExportSuuDirectory.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // rbtExportSUU
            // 
            this.rbtExportSUU.AutoSize = true;
            this.rbtExportSUU.Location = new System.Drawing.Point(3, 192);
            this.rbtExportSUU.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtExportSUU.Name = "rbtExportSUU";
            this.rbtExportSUU.Size = new System.Drawing.Size(95, 17);
            this.rbtExportSUU.TabIndex = 14;
            this.rbtExportSUU.TabStop = true;
            this.rbtExportSUU.Text = "Export as SUU";
            this.rbtExportSUU.UseVisualStyleBackColor = true;
            this.rbtExportSUU.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbtExportToNewRepository);
            this.panel2.Controls.Add(this.rbtExportToExistingRepository);
            this.panel2.Location = new System.Drawing.Point(3, 30);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(243, 44);
            this.panel2.TabIndex = 12;
            // 
            // rbtExportToNewRepository
            // 
            this.rbtExportToNewRepository.AutoSize = true;
            this.rbtExportToNewRepository.Enabled = false;
            this.rbtExportToNewRepository.Location = new System.Drawing.Point(22, 22);
            this.rbtExportToNewRepository.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtExportToNewRepository.Name = "rbtExportToNewRepository";
            this.rbtExportToNewRepository.Size = new System.Drawing.Size(151, 17);
            this.rbtExportToNewRepository.TabIndex = 9;
            this.rbtExportToNewRepository.Text = "Export as NEW Repository";
            this.rbtExportToNewRepository.UseVisualStyleBackColor = true;
            this.rbtExportToNewRepository.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // rbtExportToExistingRepository
            // 
            this.rbtExportToExistingRepository.AutoSize = true;
            this.rbtExportToExistingRepository.Checked = true;
            this.rbtExportToExistingRepository.Enabled = false;
            this.rbtExportToExistingRepository.Location = new System.Drawing.Point(22, 4);
            this.rbtExportToExistingRepository.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtExportToExistingRepository.Name = "rbtExportToExistingRepository";
            this.rbtExportToExistingRepository.Size = new System.Drawing.Size(158, 17);
            this.rbtExportToExistingRepository.TabIndex = 8;
            this.rbtExportToExistingRepository.TabStop = true;
            this.rbtExportToExistingRepository.Text = "Export to existing Repository";
            this.rbtExportToExistingRepository.UseVisualStyleBackColor = true;
            this.rbtExportToExistingRepository.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // rbtExportScripts
            // 
            this.rbtExportScripts.Location = new System.Drawing.Point(3, 116);
            this.rbtExportScripts.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtExportScripts.Name = "rbtExportScripts";
            this.rbtExportScripts.Size = new System.Drawing.Size(281, 33);
            this.rbtExportScripts.TabIndex = 8;
            this.rbtExportScripts.TabStop = true;
            this.rbtExportScripts.Text = " Export to light weight deployment scripts";
            this.rbtExportScripts.UseVisualStyleBackColor = true;
            this.rbtExportScripts.CheckedChanged += new System.EventHandler(this.Destination_CheckedChanged);
            // 
            // ctrlExportBundlesDestination
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblIntroduction);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlExportBundlesDestination";
            this.Size = new System.Drawing.Size(350, 350);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblIntroduction;
        private System.Windows.Forms.RadioButton rbtMedia;
        private System.Windows.Forms.RadioButton rbtDriverPack;
        private System.Windows.Forms.RadioButton rbtExportToRepository;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbtExportScripts;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbtExportToNewRepository;
        private System.Windows.Forms.RadioButton rbtExportToExistingRepository;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rbtExportSuuIso;
        private System.Windows.Forms.RadioButton rbtExportSuuDirectory;
        private System.Windows.Forms.RadioButton rbtExportSUU;
        private System.Windows.Forms.LinkLabel linkLabelSUUPlugin;
        private System.Windows.Forms.LinkLabel linkLabelBootableISOPlugin;
    }
}
