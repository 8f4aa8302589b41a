namespace RepositoryManager.CreateRepositoryWizard
{
    partial class ctrlSelectBundles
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
            this.lblSpecify_Bundles = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.Panel();
            this.bundlesTree = new System.Windows.Forms.TreeView();
            this.rbtSelectBundles = new System.Windows.Forms.RadioButton();
            this.rbtIncludeRecent = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSpecify_Bundles
            // 
            this.lblSpecify_Bundles.Location = new System.Drawing.Point(7, 11);
            this.lblSpecify_Bundles.Name = "lblSpecify_Bundles";
            this.lblSpecify_Bundles.Size = new System.Drawing.Size(317, 52);
            this.lblSpecify_Bundles.TabIndex = 4;
            this.lblSpecify_Bundles.Text = "The following bundle(s) are available for the model(s) and operating system(s). Specify which bundle(s) you would like to include in your repository.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bundlesTree);
            this.groupBox1.Controls.Add(this.rbtSelectBundles);
            this.groupBox1.Controls.Add(this.rbtIncludeRecent);
            this.groupBox1.Location = new System.Drawing.Point(3, 57);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(344, 271);
            this.groupBox1.TabIndex = 5;
            // 
            // bundlesTree
            // 
            this.bundlesTree.CheckBoxes = true;
            this.bundlesTree.Enabled = false;
            this.bundlesTree.Location = new System.Drawing.Point(7, 68);
            this.bundlesTree.Name = "bundlesTree";
            this.bundlesTree.Size = new System.Drawing.Size(325, 186);
            this.bundlesTree.TabIndex = 6;
            this.bundlesTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.bundlesTree_AfterCheck);
            // 
            // rbtSelectBundles
            // 
            this.rbtSelectBundles.AutoSize = true;
            this.rbtSelectBundles.Location = new System.Drawing.Point(7, 45);
            this.rbtSelectBundles.Name = "rbtSelectBundles";
            this.rbtSelectBundles.Size = new System.Drawing.Size(102, 17);
            this.rbtSelectBundles.TabIndex = 4;
            this.rbtSelectBundles.Text = "Select Bundle(s)";
            this.rbtSelectBundles.UseVisualStyleBackColor = true;
            this.rbtSelectBundles.CheckedChanged += new System.EventHandler(this.rbtSelectBundles_CheckedChanged);
            // 
            // rbtIncludeRecent
            // 
            this.rbtIncludeRecent.AutoSize = true;
            this.rbtIncludeRecent.Checked = true;
            this.rbtIncludeRecent.Location = new System.Drawing.Point(6, 14);
            this.rbtIncludeRecent.Name = "rbtIncludeRecent";
            this.rbtIncludeRecent.Size = new System.Drawing.Size(253, 17);
            this.rbtIncludeRecent.TabIndex = 0;
            this.rbtIncludeRecent.TabStop = true;
            this.rbtIncludeRecent.Text = "ONLY include most recent and custom bundle(s)";
            this.rbtIncludeRecent.UseVisualStyleBackColor = true;
            this.rbtIncludeRecent.CheckedChanged += new System.EventHandler(this.rbtIncludeRecent_CheckedChanged);
            // 
            // ctrlSelectBundles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblSpecify_Bundles);
            this.Name = "ctrlSelectBundles";
            this.Size = new System.Drawing.Size(350, 350);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblSpecify_Bundles;
        private System.Windows.Forms.Panel groupBox1;
        private System.Windows.Forms.RadioButton rbtIncludeRecent;
        private System.Windows.Forms.RadioButton rbtSelectBundles;
        private System.Windows.Forms.TreeView bundlesTree;
    }
}
