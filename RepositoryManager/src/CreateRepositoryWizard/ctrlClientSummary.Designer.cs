namespace RepositoryManager.CreateRepositoryWizard
{
    partial class ctrlClientSummary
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

        private void InitializeComponent()
        {
            this.lblSummary = new System.Windows.Forms.Label();
            this.panelSummary = new System.Windows.Forms.Panel();
            this.lblAdditionalComponentsValue = new System.Windows.Forms.Label();
            this.lblAdditionalComponents = new System.Windows.Forms.Label();
            this.lblLineOfBusinessValue = new System.Windows.Forms.Label();
            this.lblLineOfBusiness = new System.Windows.Forms.Label();
            this.lblSystemBundlesValue = new System.Windows.Forms.TextBox();
            this.lblSystemBundles = new System.Windows.Forms.Label();
            this.lblOperatingSystemsValue = new System.Windows.Forms.Label();
            this.lblOperatingSystems = new System.Windows.Forms.Label();
            this.lblSystemModelsValue = new System.Windows.Forms.TextBox();
            this.lblSystemModels = new System.Windows.Forms.Label();
            this.lblBaseRepositoriesValue = new System.Windows.Forms.Label();
            this.lblBaseRepositories = new System.Windows.Forms.Label();
            this.lblDescriptionValue = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblNameValue = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.panelSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSummary
            // 
            this.lblSummary.Location = new System.Drawing.Point(6, 9);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(331, 33);
            this.lblSummary.TabIndex = 5;
            this.lblSummary.Text = "Summary of settings for your new Repository.";
            // 
            // panelSummary
            // 
            this.panelSummary.Controls.Add(this.lblAdditionalComponentsValue);
            this.panelSummary.Controls.Add(this.lblAdditionalComponents);
            this.panelSummary.Controls.Add(this.lblLineOfBusinessValue);
            this.panelSummary.Controls.Add(this.lblLineOfBusiness);
            this.panelSummary.Controls.Add(this.lblSystemBundlesValue);
            this.panelSummary.Controls.Add(this.lblSystemBundles);
            this.panelSummary.Controls.Add(this.lblOperatingSystemsValue);
            this.panelSummary.Controls.Add(this.lblOperatingSystems);
            this.panelSummary.Controls.Add(this.lblSystemModelsValue);
            this.panelSummary.Controls.Add(this.lblSystemModels);
            this.panelSummary.Controls.Add(this.lblBaseRepositoriesValue);
            this.panelSummary.Controls.Add(this.lblBaseRepositories);
            this.panelSummary.Controls.Add(this.lblDescriptionValue);
            this.panelSummary.Controls.Add(this.label2);
            this.panelSummary.Controls.Add(this.lblNameValue);
            this.panelSummary.Controls.Add(this.lblName);
            this.panelSummary.Location = new System.Drawing.Point(3, 45);
            this.panelSummary.Name = "panelSummary";
            this.panelSummary.Size = new System.Drawing.Size(344, 293);
            this.panelSummary.TabIndex = 6;
            // 
            // lblAdditionalComponentsValue
            // 
            this.lblAdditionalComponentsValue.AutoSize = true;
            this.lblAdditionalComponentsValue.Location = new System.Drawing.Point(171, 260);
            this.lblAdditionalComponentsValue.Name = "lblAdditionalComponentsValue";
            this.lblAdditionalComponentsValue.Size = new System.Drawing.Size(150, 13);
            this.lblAdditionalComponentsValue.TabIndex = 37;
            this.lblAdditionalComponentsValue.Text = "[Label Additional Components]";
            this.lblAdditionalComponentsValue.Visible = false;
            // 
            // lblAdditionalComponents
            // 
            this.lblAdditionalComponents.AutoSize = true;
            this.lblAdditionalComponents.Location = new System.Drawing.Point(5, 260);
            this.lblAdditionalComponents.Name = "lblAdditionalComponents";
            this.lblAdditionalComponents.Size = new System.Drawing.Size(166, 13);
            this.lblAdditionalComponents.TabIndex = 36;
            this.lblAdditionalComponents.Text = "Include Unassigned Components:";
            this.lblAdditionalComponents.Visible = false;
            // 
            // lblLineOfBusinessValue
            // 
            this.lblLineOfBusinessValue.AutoSize = true;
            this.lblLineOfBusinessValue.Location = new System.Drawing.Point(125, 109);
            this.lblLineOfBusinessValue.Name = "lblLineOfBusinessValue";
            this.lblLineOfBusinessValue.Size = new System.Drawing.Size(119, 13);
            this.lblLineOfBusinessValue.TabIndex = 35;
            this.lblLineOfBusinessValue.Text = "[Label Line of Business]";
            // 
            // lblLineOfBusiness
            // 
            this.lblLineOfBusiness.AutoSize = true;
            this.lblLineOfBusiness.Location = new System.Drawing.Point(5, 109);
            this.lblLineOfBusiness.Name = "lblLineOfBusiness";
            this.lblLineOfBusiness.Size = new System.Drawing.Size(90, 13);
            this.lblLineOfBusiness.TabIndex = 34;
            this.lblLineOfBusiness.Text = "Line of Business: ";
            // 
            // lblSystemBundlesValue
            // 
            this.lblSystemBundlesValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblSystemBundlesValue.Location = new System.Drawing.Point(125, 206);
            this.lblSystemBundlesValue.Multiline = true;
            this.lblSystemBundlesValue.Name = "lblSystemBundlesValue";
            this.lblSystemBundlesValue.ReadOnly = true;
            this.lblSystemBundlesValue.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lblSystemBundlesValue.Size = new System.Drawing.Size(196, 44);
            this.lblSystemBundlesValue.TabIndex = 33;
            this.lblSystemBundlesValue.Text = "[Label System Bundles]";
            this.lblSystemBundlesValue.Visible = false;
            // 
            // lblSystemBundles
            // 
            this.lblSystemBundles.AutoSize = true;
            this.lblSystemBundles.Location = new System.Drawing.Point(5, 206);
            this.lblSystemBundles.Name = "lblSystemBundles";
            this.lblSystemBundles.Size = new System.Drawing.Size(91, 13);
            this.lblSystemBundles.TabIndex = 32;
            this.lblSystemBundles.Text = "System Bundle(s):";
            this.lblSystemBundles.Visible = false;
            // 
            // lblOperatingSystemsValue
            // 
            this.lblOperatingSystemsValue.AutoSize = true;
            this.lblOperatingSystemsValue.Location = new System.Drawing.Point(125, 185);
            this.lblOperatingSystemsValue.Name = "lblOperatingSystemsValue";
            this.lblOperatingSystemsValue.Size = new System.Drawing.Size(130, 13);
            this.lblOperatingSystemsValue.TabIndex = 31;
            this.lblOperatingSystemsValue.Text = "[Label Operating Systems]";
            // 
            // lblOperatingSystems
            // 
            this.lblOperatingSystems.AutoSize = true;
            this.lblOperatingSystems.Location = new System.Drawing.Point(5, 185);
            this.lblOperatingSystems.Name = "lblOperatingSystems";
            this.lblOperatingSystems.Size = new System.Drawing.Size(104, 13);
            this.lblOperatingSystems.TabIndex = 30;
            this.lblOperatingSystems.Text = "Operating System(s):";
            // 
            // lblSystemModelsValue
            // 
            this.lblSystemModelsValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblSystemModelsValue.Location = new System.Drawing.Point(125, 132);
            this.lblSystemModelsValue.Multiline = true;
            this.lblSystemModelsValue.Name = "lblSystemModelsValue";
            this.lblSystemModelsValue.ReadOnly = true;
            this.lblSystemModelsValue.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lblSystemModelsValue.Size = new System.Drawing.Size(196, 44);
            this.lblSystemModelsValue.TabIndex = 29;
            this.lblSystemModelsValue.Text = "[Label System Models]";
            // 
            // lblSystemModels
            // 
            this.lblSystemModels.AutoSize = true;
            this.lblSystemModels.Location = new System.Drawing.Point(5, 132);
            this.lblSystemModels.Name = "lblSystemModels";
            this.lblSystemModels.Size = new System.Drawing.Size(87, 13);
            this.lblSystemModels.TabIndex = 28;
            this.lblSystemModels.Text = "System Model(s):";
            // 
            // lblBaseRepositoriesValue
            // 
            this.lblBaseRepositoriesValue.AutoSize = true;
            this.lblBaseRepositoriesValue.Location = new System.Drawing.Point(125, 84);
            this.lblBaseRepositoriesValue.Name = "lblBaseRepositoriesValue";
            this.lblBaseRepositoriesValue.Size = new System.Drawing.Size(100, 13);
            this.lblBaseRepositoriesValue.TabIndex = 27;
            this.lblBaseRepositoriesValue.Text = "[Label Repositories]";
            // 
            // lblBaseRepositories
            // 
            this.lblBaseRepositories.AutoSize = true;
            this.lblBaseRepositories.Location = new System.Drawing.Point(5, 84);
            this.lblBaseRepositories.Name = "lblBaseRepositories";
            this.lblBaseRepositories.Size = new System.Drawing.Size(98, 13);
            this.lblBaseRepositories.TabIndex = 26;
            this.lblBaseRepositories.Text = "Base Repositories: ";
            // 
            // lblDescriptionValue
            // 
            this.lblDescriptionValue.Location = new System.Drawing.Point(125, 36);
            this.lblDescriptionValue.Name = "lblDescriptionValue";
            this.lblDescriptionValue.Size = new System.Drawing.Size(205, 34);
            this.lblDescriptionValue.TabIndex = 25;
            this.lblDescriptionValue.Text = "[Label Description]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Description: ";
            // 
            // lblNameValue
            // 
            this.lblNameValue.AutoSize = true;
            this.lblNameValue.Location = new System.Drawing.Point(125, 6);
            this.lblNameValue.Name = "lblNameValue";
            this.lblNameValue.Size = new System.Drawing.Size(70, 13);
            this.lblNameValue.TabIndex = 23;
            this.lblNameValue.Text = "[Label Name]";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(5, 6);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(41, 13);
            this.lblName.TabIndex = 22;
            this.lblName.Text = "Name: ";
            // 
            // ctrlClientSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelSummary);
            this.Controls.Add(this.lblSummary);
            this.Name = "ctrlClientSummary";
            this.Size = new System.Drawing.Size(350, 350);
            this.panelSummary.ResumeLayout(false);
            this.panelSummary.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.Panel panelSummary;
        private System.Windows.Forms.Label lblAdditionalComponentsValue;
        private System.Windows.Forms.Label lblAdditionalComponents;
        private System.Windows.Forms.Label lblLineOfBusinessValue;
        private System.Windows.Forms.Label lblLineOfBusiness;
        private System.Windows.Forms.TextBox lblSystemBundlesValue;
        private System.Windows.Forms.Label lblSystemBundles;
        private System.Windows.Forms.Label lblOperatingSystemsValue;
        private System.Windows.Forms.Label lblOperatingSystems;
        private System.Windows.Forms.TextBox lblSystemModelsValue;
        private System.Windows.Forms.Label lblSystemModels;
        private System.Windows.Forms.Label lblBaseRepositoriesValue;
        private System.Windows.Forms.Label lblBaseRepositories;
        private System.Windows.Forms.Label lblDescriptionValue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblNameValue;
        private System.Windows.Forms.Label lblName;
    }
}
