namespace RepositoryManager.ExportComponentsWizard {
    partial class ctrlBundleNameAndVersion {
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
            this.lblName_Description = new System.Windows.Forms.Label();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.grpOSTypes = new System.Windows.Forms.GroupBox();
            this.rbtLinux = new System.Windows.Forms.RadioButton();
            this.rbtWindows = new System.Windows.Forms.RadioButton();
            this.grpOSTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName_Description
            // 
            this.lblName_Description.AutoSize = true;
            this.lblName_Description.Location = new System.Drawing.Point(3, 9);
            this.lblName_Description.Name = "lblName_Description";
            this.lblName_Description.Size = new System.Drawing.Size(229, 13);
            this.lblName_Description.TabIndex = 9;
            this.lblName_Description.Text = "Provide name and version for your new bundle.";
            // 
            // txtVersion
            // 
            this.txtVersion.Location = new System.Drawing.Point(80, 146);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(258, 20);
            this.txtVersion.TabIndex = 7;
            this.txtVersion.TextChanged += new System.EventHandler(this.txtVersion_TextChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(3, 147);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(45, 13);
            this.lblDescription.TabIndex = 8;
            this.lblDescription.Text = "Version:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(80, 108);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(258, 20);
            this.txtName.TabIndex = 5;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(3, 108);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 6;
            this.lblName.Text = "Name:";
            // 
            // grpOSTypes
            // 
            this.grpOSTypes.Controls.Add(this.rbtLinux);
            this.grpOSTypes.Controls.Add(this.rbtWindows);
            this.grpOSTypes.Location = new System.Drawing.Point(6, 194);
            this.grpOSTypes.Name = "grpOSTypes";
            this.grpOSTypes.Size = new System.Drawing.Size(332, 61);
            this.grpOSTypes.TabIndex = 10;
            this.grpOSTypes.TabStop = false;
            this.grpOSTypes.Text = "OS Type";
            this.grpOSTypes.Visible = false;
            // 
            // rbtLinux
            // 
            this.rbtLinux.AutoSize = true;
            this.rbtLinux.Location = new System.Drawing.Point(176, 20);
            this.rbtLinux.Name = "rbtLinux";
            this.rbtLinux.Size = new System.Drawing.Size(50, 17);
            this.rbtLinux.TabIndex = 1;
            this.rbtLinux.Text = "Linux";
            this.rbtLinux.UseVisualStyleBackColor = true;
            this.rbtLinux.CheckedChanged += new System.EventHandler(this.rbtLinux_CheckedChanged);
            // 
            // rbtWindows
            // 
            this.rbtWindows.AutoSize = true;
            this.rbtWindows.Checked = true;
            this.rbtWindows.Location = new System.Drawing.Point(41, 20);
            this.rbtWindows.Name = "rbtWindows";
            this.rbtWindows.Size = new System.Drawing.Size(69, 17);
            this.rbtWindows.TabIndex = 0;
            this.rbtWindows.TabStop = true;
            this.rbtWindows.Text = "Windows";
            this.rbtWindows.UseVisualStyleBackColor = true;
            this.rbtWindows.CheckedChanged += new System.EventHandler(this.rbtWindows_CheckedChanged);
            // 
            // ctrlBundleNameAndVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpOSTypes);
            this.Controls.Add(this.lblName_Description);
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Name = "ctrlBundleNameAndVersion";
            this.Size = new System.Drawing.Size(350, 350);
            this.grpOSTypes.ResumeLayout(false);
            this.grpOSTypes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblName_Description;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.GroupBox grpOSTypes;
        private System.Windows.Forms.RadioButton rbtWindows;
        private System.Windows.Forms.RadioButton rbtLinux;
    }
}
