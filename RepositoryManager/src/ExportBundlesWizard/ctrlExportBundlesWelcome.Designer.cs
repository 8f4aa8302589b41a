namespace RepositoryManager.ExportBundlesWizard
{
	partial class ctrlExportBundlesWelcome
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
			this.lblNext = new System.Windows.Forms.Label();
			this.lblWelcome = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblNext
			// 
			this.lblNext.AutoSize = true;
			this.lblNext.Location = new System.Drawing.Point(3, 300);
			this.lblNext.Name = "lblNext";
			this.lblNext.Size = new System.Drawing.Size(99, 13);
			this.lblNext.TabIndex = 8;
			this.lblNext.Text = "Click Next to begin.";
			// 
			// lblWelcome
			// 
			this.lblWelcome.AutoSize = true;
			this.lblWelcome.Location = new System.Drawing.Point(3, 5);
			this.lblWelcome.Name = "lblWelcome";
			this.lblWelcome.Size = new System.Drawing.Size(195, 13);
			this.lblWelcome.TabIndex = 7;
			this.lblWelcome.Text = "Welcome to the Export Bundles Wizard.";
			// 
			// ctrlExportBundlesWelcome
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblNext);
			this.Controls.Add(this.lblWelcome);
			this.Name = "ctrlExportBundlesWelcome";
			this.Size = new System.Drawing.Size(350, 350);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblNext;
		private System.Windows.Forms.Label lblWelcome;
	}
}
