namespace RepositoryManager.CreateRepositoryWizard
{
    partial class ctrlSelectFormFactor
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
            this.lblSpecify_FormFactor = new System.Windows.Forms.Label();
            this.chkRack = new System.Windows.Forms.CheckBox();
            this.chkTower = new System.Windows.Forms.CheckBox();
            this.chkBlade = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblSpecify_FormFactor
            // 
            this.lblSpecify_FormFactor.Location = new System.Drawing.Point(7, 11);
            this.lblSpecify_FormFactor.Name = "lblSpecify_FormFactor";
            this.lblSpecify_FormFactor.Size = new System.Drawing.Size(317, 35);
            this.lblSpecify_FormFactor.TabIndex = 0;
            this.lblSpecify_FormFactor.Text = "Specify the form factor(s) of the system models that you would like to include in your repository.";
            // 
            // chkRack
            // 
            this.chkRack.AutoSize = true;
            this.chkRack.Location = new System.Drawing.Point(99, 118);
            this.chkRack.Name = "chkRack";
            this.chkRack.TabIndex = 1;
            this.chkRack.Text = "Rack";
            this.chkRack.UseVisualStyleBackColor = true;
            this.chkRack.CheckedChanged += new System.EventHandler(this.chkRack_CheckedChanged);
            // 
            // chkTower
            // 
            this.chkTower.AutoSize = true;
            this.chkTower.Location = new System.Drawing.Point(99, 155);
            this.chkTower.Name = "chkTower";
            this.chkTower.TabIndex = 2;
            this.chkTower.Text = "Tower";
            this.chkTower.UseVisualStyleBackColor = true;
            this.chkTower.CheckedChanged += new System.EventHandler(this.chkTower_CheckedChanged);
            // 
            // chkBlade
            // 
            this.chkBlade.AutoSize = true;
            this.chkBlade.Location = new System.Drawing.Point(99, 192);
            this.chkBlade.Name = "chkBlade";
            this.chkBlade.TabIndex = 3;
            this.chkBlade.Text = "Blade Chassis";
            this.chkBlade.UseVisualStyleBackColor = true;
            this.chkBlade.CheckedChanged += new System.EventHandler(this.chkBlade_CheckedChanged);
            // 
            // ctrlSelectFormFactor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkBlade);
            this.Controls.Add(this.chkTower);
            this.Controls.Add(this.chkRack);
            this.Controls.Add(this.lblSpecify_FormFactor);
            this.Name = "ctrlSelectFormFactor";
            this.Size = new System.Drawing.Size(350, 350);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSpecify_FormFactor;
        private System.Windows.Forms.CheckBox chkRack;
        private System.Windows.Forms.CheckBox chkTower;
        private System.Windows.Forms.CheckBox chkBlade;
    }
}
