namespace RepositoryManager.ExportBundlesWizard
{
	partial class ctrlExportBundlesSummary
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

		private void InitializeComponent()
		{
			this.lblSummary = new System.Windows.Forms.Label();
			this.lblSelectedBundles = new System.Windows.Forms.Label();
			this.txtSelectedBundles = new System.Windows.Forms.TextBox();
			this.lblDestinationProperties = new System.Windows.Forms.Label();
			this.txtDestinationProperties = new System.Windows.Forms.TextBox();
			this.lblCustomBundleScript = new System.Windows.Forms.Label();
			this.txtboxCustomScript = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblSummary
			// 
			this.lblSummary.Location = new System.Drawing.Point(3, 0);
			this.lblSummary.Name = "lblSummary";
			this.lblSummary.Size = new System.Drawing.Size(344, 33);
			this.lblSummary.TabIndex = 9;
			this.lblSummary.Text = "Please review the settings below. To complete the export process, click Finish";
			// 
			// lblSelectedBundles
			// 
			this.lblSelectedBundles.AutoSize = true;
			this.lblSelectedBundles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSelectedBundles.Location = new System.Drawing.Point(3, 44);
			this.lblSelectedBundles.Name = "lblSelectedBundles";
			this.lblSelectedBundles.Size = new System.Drawing.Size(106, 13);
			this.lblSelectedBundles.TabIndex = 10;
			this.lblSelectedBundles.Text = "Selected Bundles:";
			// 
			// txtSelectedBundles
			// 
			this.txtSelectedBundles.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSelectedBundles.Location = new System.Drawing.Point(6, 66);
			this.txtSelectedBundles.Multiline = true;
			this.txtSelectedBundles.Name = "txtSelectedBundles";
			this.txtSelectedBundles.ReadOnly = true;
			this.txtSelectedBundles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSelectedBundles.Size = new System.Drawing.Size(331, 88);
			this.txtSelectedBundles.TabIndex = 11;
			// 
			// lblDestinationProperties
			// 
			this.lblDestinationProperties.AutoSize = true;
			this.lblDestinationProperties.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDestinationProperties.Location = new System.Drawing.Point(3, 173);
			this.lblDestinationProperties.Name = "lblDestinationProperties";
			this.lblDestinationProperties.Size = new System.Drawing.Size(137, 13);
			this.lblDestinationProperties.TabIndex = 12;
			this.lblDestinationProperties.Text = "Destination Properties:";
			// 
			// txtDestinationProperties
			// 
			this.txtDestinationProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtDestinationProperties.Location = new System.Drawing.Point(6, 195);
			this.txtDestinationProperties.Multiline = true;
			this.txtDestinationProperties.Name = "txtDestinationProperties";
			this.txtDestinationProperties.ReadOnly = true;
			this.txtDestinationProperties.Size = new System.Drawing.Size(331, 66);
			this.txtDestinationProperties.TabIndex = 13;
			// 
			// lblCustomBundleScript
			// 
			this.lblCustomBundleScript.AutoSize = true;
			this.lblCustomBundleScript.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCustomBundleScript.Location = new System.Drawing.Point(6, 279);
			this.lblCustomBundleScript.Name = "lblCustomBundleScript";
			this.lblCustomBundleScript.Size = new System.Drawing.Size(130, 13);
			this.lblCustomBundleScript.TabIndex = 14;
			this.lblCustomBundleScript.Text = "Custom Bundle Script:";
			// 
			// txtboxCustomScript
			// 
			this.txtboxCustomScript.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtboxCustomScript.Location = new System.Drawing.Point(9, 297);
			this.txtboxCustomScript.Name = "txtboxCustomScript";
			this.txtboxCustomScript.ReadOnly = true;
			this.txtboxCustomScript.Size = new System.Drawing.Size(328, 13);
			this.txtboxCustomScript.TabIndex = 15;
			// 
			// ctrlExportBundlesSummary
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txtboxCustomScript);
			this.Controls.Add(this.lblCustomBundleScript);
			this.Controls.Add(this.txtDestinationProperties);
			this.Controls.Add(this.lblDestinationProperties);
			this.Controls.Add(this.txtSelectedBundles);
			this.Controls.Add(this.lblSelectedBundles);
			this.Controls.Add(this.lblSummary);
			this.Name = "ctrlExportBundlesSummary";
			this.Size = new System.Drawing.Size(350, 350);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblSummary;
		private System.Windows.Forms.Label lblSelectedBundles;
		private System.Windows.Forms.TextBox txtSelectedBundles;
		private System.Windows.Forms.Label lblDestinationProperties;
		private System.Windows.Forms.TextBox txtDestinationProperties;
		private System.Windows.Forms.Label lblCustomBundleScript;
		private System.Windows.Forms.TextBox txtboxCustomScript;
	}
}
