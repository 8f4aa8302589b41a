namespace RepositoryManager.CreateRepositoryWizard
{
    partial class ctrlSelectOperatingSystems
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
            this.lblSpecify_OS = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.Panel();
            this.rbtBoth = new System.Windows.Forms.RadioButton();
            this.rbtLinux = new System.Windows.Forms.RadioButton();
            this.rbtWindows = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSpecify_OS
            // 
            this.lblSpecify_OS.Location = new System.Drawing.Point(7, 11);
            this.lblSpecify_OS.Name = "lblSpecify_OS";
            this.lblSpecify_OS.Size = new System.Drawing.Size(317, 35);
            this.lblSpecify_OS.TabIndex = 4;
            this.lblSpecify_OS.Text = "Specify the operating system(s) that you would like to include in your repository.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtBoth);
            this.groupBox1.Controls.Add(this.rbtLinux);
            this.groupBox1.Controls.Add(this.rbtWindows);
            this.groupBox1.Location = new System.Drawing.Point(3, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(344, 288);
            this.groupBox1.TabIndex = 5;
            // 
            // rbtBoth
            // 
            this.rbtBoth.AutoSize = true;
            this.rbtBoth.Location = new System.Drawing.Point(96, 144);
            this.rbtBoth.Name = "rbtBoth";
            this.rbtBoth.Size = new System.Drawing.Size(47, 17);
            this.rbtBoth.TabIndex = 5;
            this.rbtBoth.TabStop = true;
            this.rbtBoth.Text = "Both";
            this.rbtBoth.UseVisualStyleBackColor = true;
            this.rbtBoth.CheckedChanged += new System.EventHandler(this.rbtBoth_CheckedChanged);
            // 
            // rbtLinux
            // 
            this.rbtLinux.AutoSize = true;
            this.rbtLinux.Location = new System.Drawing.Point(96, 106);
            this.rbtLinux.Name = "rbtLinux";
            this.rbtLinux.Size = new System.Drawing.Size(50, 17);
            this.rbtLinux.TabIndex = 4;
            this.rbtLinux.TabStop = true;
            this.rbtLinux.Text = "Linux";
            this.rbtLinux.UseVisualStyleBackColor = true;
            this.rbtLinux.CheckedChanged += new System.EventHandler(this.rbtLinux_CheckedChanged);
            // 
            // rbtWindows
            // 
            this.rbtWindows.AutoSize = true;
            this.rbtWindows.Checked = true;
            this.rbtWindows.Location = new System.Drawing.Point(96, 69);
            this.rbtWindows.Name = "rbtWindows";
            this.rbtWindows.Size = new System.Drawing.Size(69, 17);
            this.rbtWindows.TabIndex = 0;
            this.rbtWindows.TabStop = true;
            this.rbtWindows.Text = "Windows";
            this.rbtWindows.UseVisualStyleBackColor = true;
            this.rbtWindows.CheckedChanged += new System.EventHandler(this.rbtWindows_CheckedChanged);
            // 
            // ctrlSelectOperatingSystems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblSpecify_OS);
            this.Name = "ctrlSelectOperatingSystems";
            this.Size = new System.Drawing.Size(350, 350);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblSpecify_OS;
        private System.Windows.Forms.Panel groupBox1;
        private System.Windows.Forms.RadioButton rbtLinux;
        private System.Windows.Forms.RadioButton rbtWindows;
        private System.Windows.Forms.RadioButton rbtBoth;
    }
}
