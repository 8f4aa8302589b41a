namespace RepositoryManager
{
    partial class frmClientRepositorySummary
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClientRepositorySummary));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblRepositorySummaryTitle = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtRepoName = new System.Windows.Forms.TextBox();
            this.lblUnassignedComponentValue = new System.Windows.Forms.Label();
            this.lblNumComponentsValue = new System.Windows.Forms.Label();
            this.lblUnassignedComponents = new System.Windows.Forms.Label();
            this.lblOperatingSystems = new System.Windows.Forms.Label();
            this.lblSystemModels = new System.Windows.Forms.Label();
            this.lblFormFactor = new System.Windows.Forms.Label();
            this.lblNumComponents = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCompareRepos = new System.Windows.Forms.Button();
            this.btnApplyChanges = new System.Windows.Forms.Button();
            this.txtOSes = new System.Windows.Forms.TextBox();
            this.txtFormFactor = new System.Windows.Forms.TextBox();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.txtSystemModels = new System.Windows.Forms.TextBox();
            this.lblNumBundlesValue = new System.Windows.Forms.Label();
            this.lblNumBundles = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BackgroundImage = global::RepositoryManager.Properties.Resources.WizardTitle;
            this.panel1.Controls.Add(this.lblRepositorySummaryTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(674, 44);
            this.panel1.TabIndex = 29;
            // 
            // lblRepositorySummaryTitle
            // 
            this.lblRepositorySummaryTitle.AutoSize = true;
            this.lblRepositorySummaryTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblRepositorySummaryTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblRepositorySummaryTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblRepositorySummaryTitle.ForeColor = System.Drawing.Color.White;
            this.lblRepositorySummaryTitle.Location = new System.Drawing.Point(194, 14);
            this.lblRepositorySummaryTitle.Name = "lblRepositorySummaryTitle";
            this.lblRepositorySummaryTitle.Size = new System.Drawing.Size(123, 16);
            this.lblRepositorySummaryTitle.TabIndex = 9;
            this.lblRepositorySummaryTitle.Text = "Repository Details";
            // 
            // txtDescription
            // 
            this.txtDescription.Font = new System.Drawing.Font("Arial", 9F);
            this.txtDescription.Location = new System.Drawing.Point(270, 55);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(336, 78);
            this.txtDescription.TabIndex = 19;
            // 
            // txtRepoName
            // 
            this.txtRepoName.Font = new System.Drawing.Font("Arial", 9F);
            this.txtRepoName.Location = new System.Drawing.Point(270, 19);
            this.txtRepoName.Name = "txtRepoName";
            this.txtRepoName.Size = new System.Drawing.Size(336, 21);
            this.txtRepoName.TabIndex = 18;
            this.txtRepoName.TextChanged += new System.EventHandler(this.txtRepoName_TextChanged);
            // 
            // lblUnassignedComponentValue
            // 
            this.lblUnassignedComponentValue.AutoSize = true;
            this.lblUnassignedComponentValue.Font = new System.Drawing.Font("Arial", 9F);
            this.lblUnassignedComponentValue.Location = new System.Drawing.Point(270, 391);
            this.lblUnassignedComponentValue.Name = "lblUnassignedComponentValue";
            this.lblUnassignedComponentValue.Size = new System.Drawing.Size(195, 15);
            this.lblUnassignedComponentValue.TabIndex = 15;
            this.lblUnassignedComponentValue.Text = "[ Unassigned Component Values ]";
            this.lblUnassignedComponentValue.Visible = false;
            // 
            // lblNumComponentsValue
            // 
            this.lblNumComponentsValue.AutoSize = true;
            this.lblNumComponentsValue.Font = new System.Drawing.Font("Arial", 9F);
            this.lblNumComponentsValue.Location = new System.Drawing.Point(270, 199);
            this.lblNumComponentsValue.Name = "lblNumComponentsValue";
            this.lblNumComponentsValue.Size = new System.Drawing.Size(121, 15);
            this.lblNumComponentsValue.TabIndex = 11;
            this.lblNumComponentsValue.Text = "[ Num Components ]";
            // 
            // lblUnassignedComponents
            // 
            this.lblUnassignedComponents.AutoSize = true;
            this.lblUnassignedComponents.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnassignedComponents.Location = new System.Drawing.Point(78, 391);
            this.lblUnassignedComponents.Name = "lblUnassignedComponents";
            this.lblUnassignedComponents.Size = new System.Drawing.Size(152, 15);
            this.lblUnassignedComponents.TabIndex = 7;
            this.lblUnassignedComponents.Text = "Unassigned Components:";
            this.lblUnassignedComponents.Visible = false;
            // 
            // lblOperatingSystems
            // 
            this.lblOperatingSystems.AutoSize = true;
            this.lblOperatingSystems.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOperatingSystems.Location = new System.Drawing.Point(103, 362);
            this.lblOperatingSystems.Name = "lblOperatingSystems";
            this.lblOperatingSystems.Size = new System.Drawing.Size(127, 15);
            this.lblOperatingSystems.TabIndex = 6;
            this.lblOperatingSystems.Text = "Operating System(s):";
            // 
            // lblSystemModels
            // 
            this.lblSystemModels.AutoSize = true;
            this.lblSystemModels.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSystemModels.Location = new System.Drawing.Point(133, 264);
            this.lblSystemModels.Name = "lblSystemModels";
            this.lblSystemModels.Size = new System.Drawing.Size(97, 15);
            this.lblSystemModels.TabIndex = 5;
            this.lblSystemModels.Text = "System Models:";
            // 
            // lblFormFactor
            // 
            this.lblFormFactor.AutoSize = true;
            this.lblFormFactor.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFormFactor.Location = new System.Drawing.Point(126, 233);
            this.lblFormFactor.Name = "lblFormFactor";
            this.lblFormFactor.Size = new System.Drawing.Size(104, 15);
            this.lblFormFactor.TabIndex = 4;
            this.lblFormFactor.Text = "Line of Business:";
            // 
            // lblNumComponents
            // 
            this.lblNumComponents.AutoSize = true;
            this.lblNumComponents.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumComponents.Location = new System.Drawing.Point(86, 199);
            this.lblNumComponents.Name = "lblNumComponents";
            this.lblNumComponents.Size = new System.Drawing.Size(144, 15);
            this.lblNumComponents.TabIndex = 3;
            this.lblNumComponents.Text = "Number of Components:";
            // 
            // lblLocation
            // 
            this.lblLocation.AutoSize = true;
            this.lblLocation.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLocation.Location = new System.Drawing.Point(171, 149);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(59, 15);
            this.lblLocation.TabIndex = 2;
            this.lblLocation.Text = "Location:";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(155, 55);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(75, 15);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "Description:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Controls.Add(this.txtOSes);
            this.panel3.Controls.Add(this.txtFormFactor);
            this.panel3.Controls.Add(this.txtLocation);
            this.panel3.Controls.Add(this.txtSystemModels);
            this.panel3.Controls.Add(this.lblNumBundlesValue);
            this.panel3.Controls.Add(this.lblNumBundles);
            this.panel3.Controls.Add(this.txtDescription);
            this.panel3.Controls.Add(this.txtRepoName);
            this.panel3.Controls.Add(this.lblUnassignedComponentValue);
            this.panel3.Controls.Add(this.lblNumComponentsValue);
            this.panel3.Controls.Add(this.lblUnassignedComponents);
            this.panel3.Controls.Add(this.lblOperatingSystems);
            this.panel3.Controls.Add(this.lblSystemModels);
            this.panel3.Controls.Add(this.lblFormFactor);
            this.panel3.Controls.Add(this.lblNumComponents);
            this.panel3.Controls.Add(this.lblLocation);
            this.panel3.Controls.Add(this.lblDescription);
            this.panel3.Controls.Add(this.lblName);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel3.Location = new System.Drawing.Point(0, 44);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(674, 475);
            this.panel3.TabIndex = 31;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnClose);
            this.groupBox1.Controls.Add(this.btnCompareRepos);
            this.groupBox1.Controls.Add(this.btnApplyChanges);
            this.groupBox1.Location = new System.Drawing.Point(-12, 427);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(719, 53);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label2.Location = new System.Drawing.Point(447, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 19);
            this.label2.TabIndex = 24;
            this.label2.Text = "|";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(361, 19);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 23;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnCompareRepos
            // 
            this.btnCompareRepos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCompareRepos.Location = new System.Drawing.Point(468, 19);
            this.btnCompareRepos.Name = "btnCompareRepos";
            this.btnCompareRepos.Size = new System.Drawing.Size(100, 23);
            this.btnCompareRepos.TabIndex = 22;
            this.btnCompareRepos.Text = "Compare...";
            this.btnCompareRepos.UseVisualStyleBackColor = true;
            this.btnCompareRepos.Click += new System.EventHandler(this.btnCompareRepos_Click);
            // 
            // btnApplyChanges
            // 
            this.btnApplyChanges.Enabled = false;
            this.btnApplyChanges.Location = new System.Drawing.Point(574, 19);
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.Size = new System.Drawing.Size(100, 23);
            this.btnApplyChanges.TabIndex = 21;
            this.btnApplyChanges.Text = "Apply Changes";
            this.btnApplyChanges.UseVisualStyleBackColor = true;
            this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
            // 
            // txtOSes
            // 
            this.txtOSes.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtOSes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtOSes.Font = new System.Drawing.Font("Arial", 9F);
            this.txtOSes.Location = new System.Drawing.Point(270, 362);
            this.txtOSes.Name = "txtOSes";
            this.txtOSes.ReadOnly = true;
            this.txtOSes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtOSes.Size = new System.Drawing.Size(336, 14);
            this.txtOSes.TabIndex = 26;
            // 
            // txtFormFactor
            // 
            this.txtFormFactor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFormFactor.Font = new System.Drawing.Font("Arial", 9F);
            this.txtFormFactor.Location = new System.Drawing.Point(270, 234);
            this.txtFormFactor.Name = "txtFormFactor";
            this.txtFormFactor.ReadOnly = true;
            this.txtFormFactor.Size = new System.Drawing.Size(336, 14);
            this.txtFormFactor.TabIndex = 25;
            // 
            // txtLocation
            // 
            this.txtLocation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLocation.Font = new System.Drawing.Font("Arial", 9F);
            this.txtLocation.Location = new System.Drawing.Point(270, 149);
            this.txtLocation.Multiline = true;
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.ReadOnly = true;
            this.txtLocation.Size = new System.Drawing.Size(336, 35);
            this.txtLocation.TabIndex = 24;
            // 
            // txtSystemModels
            // 
            this.txtSystemModels.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtSystemModels.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSystemModels.Font = new System.Drawing.Font("Arial", 9F);
            this.txtSystemModels.Location = new System.Drawing.Point(270, 264);
            this.txtSystemModels.Multiline = true;
            this.txtSystemModels.Name = "txtSystemModels";
            this.txtSystemModels.ReadOnly = true;
            this.txtSystemModels.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSystemModels.Size = new System.Drawing.Size(336, 79);
            this.txtSystemModels.TabIndex = 23;
            // 
            // lblNumBundlesValue
            // 
            this.lblNumBundlesValue.AutoSize = true;
            this.lblNumBundlesValue.Font = new System.Drawing.Font("Arial", 9F);
            this.lblNumBundlesValue.Location = new System.Drawing.Point(514, 199);
            this.lblNumBundlesValue.Name = "lblNumBundlesValue";
            this.lblNumBundlesValue.Size = new System.Drawing.Size(92, 15);
            this.lblNumBundlesValue.TabIndex = 22;
            this.lblNumBundlesValue.Text = "[ Num Bundles]";
            this.lblNumBundlesValue.Visible = false;
            // 
            // lblNumBundles
            // 
            this.lblNumBundles.AutoSize = true;
            this.lblNumBundles.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumBundles.Location = new System.Drawing.Point(356, 199);
            this.lblNumBundles.Name = "lblNumBundles";
            this.lblNumBundles.Size = new System.Drawing.Size(118, 15);
            this.lblNumBundles.TabIndex = 21;
            this.lblNumBundles.Text = "Number of Bundles:";
            this.lblNumBundles.Visible = false;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(187, 19);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(43, 15);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            // 
            // frmClientRepositorySummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 519);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClientRepositorySummary";
            this.Text = "Repository Details";
            this.Load += new System.EventHandler(this.frmRepositorySummary_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRepositorySummary_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lblRepositorySummaryTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.TextBox txtRepoName;
        private System.Windows.Forms.Label lblUnassignedComponentValue;
        private System.Windows.Forms.Label lblNumComponentsValue;
        private System.Windows.Forms.Label lblUnassignedComponents;
        private System.Windows.Forms.Label lblOperatingSystems;
        private System.Windows.Forms.Label lblSystemModels;
        private System.Windows.Forms.Label lblFormFactor;
        private System.Windows.Forms.Label lblNumComponents;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox txtOSes;
        private System.Windows.Forms.TextBox txtFormFactor;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.TextBox txtSystemModels;
        private System.Windows.Forms.Label lblNumBundlesValue;
        private System.Windows.Forms.Label lblNumBundles;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnCompareRepos;
        private System.Windows.Forms.Button btnApplyChanges;
        private System.Windows.Forms.Label label2;



    }
}
