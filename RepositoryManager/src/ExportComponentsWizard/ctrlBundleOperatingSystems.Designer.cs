namespace RepositoryManager.ExportComponentsWizard
{
    partial class ctrlBundleOperatingSystems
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButtonSelectOS = new System.Windows.Forms.RadioButton();
            this.radioButtonDefaultOS = new System.Windows.Forms.RadioButton();
            this.listBoxOperatingSystems = new System.Windows.Forms.ListBox();
            this.lbDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // radioButtonSelectOS
            // 
            this.radioButtonSelectOS.AutoSize = true;
            this.radioButtonSelectOS.Location = new System.Drawing.Point(30, 74);
            this.radioButtonSelectOS.Name = "radioButtonSelectOS";
            this.radioButtonSelectOS.Size = new System.Drawing.Size(185, 17);
            this.radioButtonSelectOS.TabIndex = 7;
            this.radioButtonSelectOS.Text = "Select specific Operating Systems";
            this.radioButtonSelectOS.UseVisualStyleBackColor = true;
            this.radioButtonSelectOS.CheckedChanged += new System.EventHandler(this.radioButtonSelectOS_CheckedChanged);
            // 
            // radioButtonDefaultOS
            // 
            this.radioButtonDefaultOS.AutoSize = true;
            this.radioButtonDefaultOS.Checked = true;
            this.radioButtonDefaultOS.Location = new System.Drawing.Point(30, 43);
            this.radioButtonDefaultOS.Name = "radioButtonDefaultOS";
            this.radioButtonDefaultOS.Size = new System.Drawing.Size(176, 17);
            this.radioButtonDefaultOS.TabIndex = 6;
            this.radioButtonDefaultOS.TabStop = true;
            this.radioButtonDefaultOS.Text = "Select default Operating System";
            this.radioButtonDefaultOS.UseVisualStyleBackColor = true;
            this.radioButtonDefaultOS.CheckedChanged += new System.EventHandler(this.radioButtonDefaultOS_CheckedChanged);
            // 
            // listBoxOperatingSystems
            // 
            this.listBoxOperatingSystems.FormattingEnabled = true;
            this.listBoxOperatingSystems.HorizontalScrollbar = true;
            this.listBoxOperatingSystems.Location = new System.Drawing.Point(49, 104);
            this.listBoxOperatingSystems.Name = "listBoxOperatingSystems";
            this.listBoxOperatingSystems.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxOperatingSystems.Size = new System.Drawing.Size(269, 199);
            this.listBoxOperatingSystems.TabIndex = 5;
            // 
            // lbDescription
            // 
            this.lbDescription.AutoSize = true;
            this.lbDescription.Location = new System.Drawing.Point(3, 9);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(223, 13);
            this.lbDescription.TabIndex = 4;
            this.lbDescription.Text = " Select Operating Systems for the new Bundle";
            // 
            // ctrlBundleOperatingSystems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioButtonSelectOS);
            this.Controls.Add(this.radioButtonDefaultOS);
            this.Controls.Add(this.listBoxOperatingSystems);
            this.Controls.Add(this.lbDescription);
            this.Name = "ctrlBundleOperatingSystems";
            this.Size = new System.Drawing.Size(350, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonSelectOS;
        private System.Windows.Forms.RadioButton radioButtonDefaultOS;
        private System.Windows.Forms.ListBox listBoxOperatingSystems;
        private System.Windows.Forms.Label lbDescription;
    }
}
