namespace RepositoryManager.CreateRepositoryWizard
{
    partial class ctrlSelectAdditionalComponents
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
            this.lblSpecify_Components = new System.Windows.Forms.Label();
            this.chkAdditionalComponents = new System.Windows.Forms.CheckBox();
            this.linkViewComponents = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lblSpecify_Components
            // 
            this.lblSpecify_Components.Location = new System.Drawing.Point(7, 11);
            this.lblSpecify_Components.Name = "lblSpecify_Components";
            this.lblSpecify_Components.Size = new System.Drawing.Size(317, 35);
            this.lblSpecify_Components.TabIndex = 0;
            this.lblSpecify_Components.Text = "Specify whether the components that are not part of any bundle should also be included in your repository.";
            // 
            // chkAdditionalComponents
            // 
            this.chkAdditionalComponents.AutoSize = true;
            this.chkAdditionalComponents.Location = new System.Drawing.Point(40, 100);
            this.chkAdditionalComponents.Name = "chkAdditionalComponents";
            this.chkAdditionalComponents.TabIndex = 1;
            this.chkAdditionalComponents.Text = "Include additional components";
            this.chkAdditionalComponents.UseVisualStyleBackColor = true;
            this.chkAdditionalComponents.CheckedChanged += new System.EventHandler(this.chkAdditionalComponents_CheckedChanged);
            // 
            // linkViewComponents
            // 
            this.linkViewComponents.AutoSize = true;
            this.linkViewComponents.Location = new System.Drawing.Point(57, 130);
            this.linkViewComponents.Name = "linkViewComponents";
            this.linkViewComponents.TabIndex = 2;
            this.linkViewComponents.TabStop = true;
            this.linkViewComponents.Text = "View additional components";
            this.linkViewComponents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewComponents_LinkClicked);
            // 
            // ctrlSelectAdditionalComponents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkViewComponents);
            this.Controls.Add(this.chkAdditionalComponents);
            this.Controls.Add(this.lblSpecify_Components);
            this.Name = "ctrlSelectAdditionalComponents";
            this.Size = new System.Drawing.Size(350, 350);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSpecify_Components;
        private System.Windows.Forms.CheckBox chkAdditionalComponents;
        private System.Windows.Forms.LinkLabel linkViewComponents;
    }
}
