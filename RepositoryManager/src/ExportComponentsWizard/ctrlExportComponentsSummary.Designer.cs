namespace RepositoryManager.ExportComponentsWizard {
    partial class ctrlExportComponentsSummary {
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
            this.lblSummary = new System.Windows.Forms.Label();
            this.lblDestinationProperties = new System.Windows.Forms.Label();
            this.txtSelectedComponents = new System.Windows.Forms.TextBox();
            this.lblSelectedComponents = new System.Windows.Forms.Label();
            this.txtProperties = new System.Windows.Forms.TextBox();
            this.lblErrorsAndWarnings = new System.Windows.Forms.Label();
            this.btnErrors_Warnings = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSummary
            // 
            this.lblSummary.Location = new System.Drawing.Point(3, 9);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(344, 30);
            this.lblSummary.TabIndex = 10;
            this.lblSummary.Text = "Please review the settings below. To complete the export process, click Finish.";
            // 
            // lblDestinationProperties
            // 
            this.lblDestinationProperties.AutoSize = true;
            this.lblDestinationProperties.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDestinationProperties.Location = new System.Drawing.Point(3, 151);
            this.lblDestinationProperties.Name = "lblDestinationProperties";
            this.lblDestinationProperties.Size = new System.Drawing.Size(137, 13);
            this.lblDestinationProperties.TabIndex = 15;
            this.lblDestinationProperties.Text = "Destination Properties:";
            // 
            // txtSelectedComponents
            // 
            this.txtSelectedComponents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSelectedComponents.Location = new System.Drawing.Point(6, 64);
            this.txtSelectedComponents.Multiline = true;
            this.txtSelectedComponents.Name = "txtSelectedComponents";
            this.txtSelectedComponents.ReadOnly = true;
            this.txtSelectedComponents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSelectedComponents.Size = new System.Drawing.Size(331, 80);
            this.txtSelectedComponents.TabIndex = 14;
            // 
            // lblSelectedComponents
            // 
            this.lblSelectedComponents.AutoSize = true;
            this.lblSelectedComponents.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedComponents.Location = new System.Drawing.Point(3, 45);
            this.lblSelectedComponents.Name = "lblSelectedComponents";
            this.lblSelectedComponents.Size = new System.Drawing.Size(133, 13);
            this.lblSelectedComponents.TabIndex = 13;
            this.lblSelectedComponents.Text = "Selected Components:";
            // 
            // txtProperties
            // 
            this.txtProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtProperties.Location = new System.Drawing.Point(6, 170);
            this.txtProperties.Multiline = true;
            this.txtProperties.Name = "txtProperties";
            this.txtProperties.ReadOnly = true;
            this.txtProperties.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtProperties.Size = new System.Drawing.Size(331, 80);
            this.txtProperties.TabIndex = 16;
            // 
            // lblErrorsAndWarnings
            // 
            this.lblErrorsAndWarnings.ForeColor = System.Drawing.Color.Red;
            this.lblErrorsAndWarnings.Location = new System.Drawing.Point(3, 256);
            this.lblErrorsAndWarnings.Name = "lblErrorsAndWarnings";
            this.lblErrorsAndWarnings.Size = new System.Drawing.Size(347, 28);
            this.lblErrorsAndWarnings.TabIndex = 17;
            this.lblErrorsAndWarnings.Text = "There are errors or warnings in the current export. Click the Errors/Warnings button to view the details.";
            // 
            // btnErrors_Warnings
            // 
            this.btnErrors_Warnings.Location = new System.Drawing.Point(6, 287);
            this.btnErrors_Warnings.Name = "btnErrors_Warnings";
            this.btnErrors_Warnings.Size = new System.Drawing.Size(118, 23);
            this.btnErrors_Warnings.TabIndex = 18;
            this.btnErrors_Warnings.Text = "Errors/Warnings";
            this.btnErrors_Warnings.UseVisualStyleBackColor = true;
            this.btnErrors_Warnings.Click += new System.EventHandler(this.btnErrors_Warnings_Click);
            // 
            // ctrlExportComponentsSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnErrors_Warnings);
            this.Controls.Add(this.lblErrorsAndWarnings);
            this.Controls.Add(this.txtProperties);
            this.Controls.Add(this.lblDestinationProperties);
            this.Controls.Add(this.txtSelectedComponents);
            this.Controls.Add(this.lblSelectedComponents);
            this.Controls.Add(this.lblSummary);
            this.Name = "ctrlExportComponentsSummary";
            this.Size = new System.Drawing.Size(350, 350);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.Label lblDestinationProperties;
        private System.Windows.Forms.TextBox txtSelectedComponents;
        private System.Windows.Forms.Label lblSelectedComponents;
        private System.Windows.Forms.TextBox txtProperties;
        private System.Windows.Forms.Label lblErrorsAndWarnings;
        private System.Windows.Forms.Button btnErrors_Warnings;
    }
}
