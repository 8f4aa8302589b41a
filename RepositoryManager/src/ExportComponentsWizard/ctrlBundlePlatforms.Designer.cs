namespace RepositoryManager.ExportComponentsWizard
{
    partial class ctrlBundlePlatforms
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
            this.lbDescription = new System.Windows.Forms.Label();
            this.listBoxPlatforms = new System.Windows.Forms.ListBox();
            this.radioButtonDefaultPlatforms = new System.Windows.Forms.RadioButton();
            this.radioButtonSelectPlatforms = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // lbDescription
            // 
            this.lbDescription.AutoSize = true;
            this.lbDescription.Location = new System.Drawing.Point(3, 9);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(178, 13);
            this.lbDescription.TabIndex = 0;
            this.lbDescription.Text = " Select Platforms for the new Bundle";
            // 
            // listBoxPlatforms
            // 
            this.listBoxPlatforms.FormattingEnabled = true;
            this.listBoxPlatforms.HorizontalScrollbar = true;
            this.listBoxPlatforms.Location = new System.Drawing.Point(49, 104);
            this.listBoxPlatforms.Name = "listBoxPlatforms";
            this.listBoxPlatforms.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxPlatforms.Size = new System.Drawing.Size(269, 199);
            this.listBoxPlatforms.TabIndex = 1;
            // 
            // radioButtonDefaultPlatforms
            // 
            this.radioButtonDefaultPlatforms.AutoSize = true;
            this.radioButtonDefaultPlatforms.Checked = true;
            this.radioButtonDefaultPlatforms.Location = new System.Drawing.Point(30, 43);
            this.radioButtonDefaultPlatforms.Name = "radioButtonDefaultPlatforms";
            this.radioButtonDefaultPlatforms.Size = new System.Drawing.Size(114, 17);
            this.radioButtonDefaultPlatforms.TabIndex = 2;
            this.radioButtonDefaultPlatforms.TabStop = true;
            this.radioButtonDefaultPlatforms.Text = "Select all Platforms";
            this.radioButtonDefaultPlatforms.UseVisualStyleBackColor = true;
            this.radioButtonDefaultPlatforms.CheckedChanged += new System.EventHandler(this.radioButtonDefaultPlatforms_CheckedChanged);
            // 
            // radioButtonSelectPlatforms
            // 
            this.radioButtonSelectPlatforms.AutoSize = true;
            this.radioButtonSelectPlatforms.Location = new System.Drawing.Point(30, 74);
            this.radioButtonSelectPlatforms.Name = "radioButtonSelectPlatforms";
            this.radioButtonSelectPlatforms.Size = new System.Drawing.Size(146, 17);
            this.radioButtonSelectPlatforms.TabIndex = 3;
            this.radioButtonSelectPlatforms.TabStop = true;
            this.radioButtonSelectPlatforms.Text = "Select specific Platform(s)";
            this.radioButtonSelectPlatforms.UseVisualStyleBackColor = true;
            this.radioButtonSelectPlatforms.CheckedChanged += new System.EventHandler(this.radioButtonSelectPlatforms_CheckedChanged);
            // 
            // ctrlBundlePlatforms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioButtonSelectPlatforms);
            this.Controls.Add(this.radioButtonDefaultPlatforms);
            this.Controls.Add(this.listBoxPlatforms);
            this.Controls.Add(this.lbDescription);
            this.Name = "ctrlBundlePlatforms";
            this.Size = new System.Drawing.Size(350, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.ListBox listBoxPlatforms;
        private System.Windows.Forms.RadioButton radioButtonDefaultPlatforms;
        private System.Windows.Forms.RadioButton radioButtonSelectPlatforms;
    }
}
