namespace RepositoryManager.ExportBundlesWizard
{
	partial class ctrlExportBundlesPlugins
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblIntroduction = new System.Windows.Forms.Label();
			this.linkLabelSUUPlugin = new System.Windows.Forms.LinkLabel();
			this.linkLabelBootableISOPlugin = new System.Windows.Forms.LinkLabel();
			this.pbStatusIcon = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pbStatusIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// lblIntroduction
			// 
			this.lblIntroduction.Location = new System.Drawing.Point(52, 5);
			this.lblIntroduction.Name = "lblIntroduction";
			this.lblIntroduction.Size = new System.Drawing.Size(295, 85);
			this.lblIntroduction.TabIndex = 0;
			this.lblIntroduction.Text = "Checking to see if the required plugin is installed...";
			// 
			// linkLabelSUUPlugin
			// 
			this.linkLabelSUUPlugin.AutoSize = true;
			this.linkLabelSUUPlugin.Enabled = false;
			this.linkLabelSUUPlugin.Location = new System.Drawing.Point(70, 102);
			this.linkLabelSUUPlugin.Name = "linkLabelSUUPlugin";
			this.linkLabelSUUPlugin.Size = new System.Drawing.Size(0, 13);
			this.linkLabelSUUPlugin.TabIndex = 16;
			this.linkLabelSUUPlugin.Visible = false;
			// 
			// linkLabelBootableISOPlugin
			// 
			this.linkLabelBootableISOPlugin.AutoSize = true;
			this.linkLabelBootableISOPlugin.Enabled = false;
			this.linkLabelBootableISOPlugin.Location = new System.Drawing.Point(70, 102);
			this.linkLabelBootableISOPlugin.Name = "linkLabelBootableISOPlugin";
			this.linkLabelBootableISOPlugin.Size = new System.Drawing.Size(0, 13);
			this.linkLabelBootableISOPlugin.TabIndex = 17;
			this.linkLabelBootableISOPlugin.Visible = false;
			// 
			// pbStatusIcon
			// 
			this.pbStatusIcon.Image = RepositoryManager.Properties.Resources.Hourglass_icon;
			this.pbStatusIcon.Location = new System.Drawing.Point(0, 5);
			this.pbStatusIcon.Name = "pbStatusIcon";
			this.pbStatusIcon.Size = new System.Drawing.Size(32, 32);
			this.pbStatusIcon.TabIndex = 11;
			this.pbStatusIcon.TabStop = false;
			// 
			// ctrlExportBundlesPlugins
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.linkLabelBootableISOPlugin);
			this.Controls.Add(this.linkLabelSUUPlugin);
			this.Controls.Add(this.pbStatusIcon);
			this.Controls.Add(this.lblIntroduction);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "ctrlExportBundlesPlugins";
			this.Size = new System.Drawing.Size(350, 350);
			((System.ComponentModel.ISupportInitialize)(this.pbStatusIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblIntroduction;
		private System.Windows.Forms.LinkLabel linkLabelSUUPlugin;
		private System.Windows.Forms.LinkLabel linkLabelBootableISOPlugin;
		private System.Windows.Forms.PictureBox pbStatusIcon;
	}
}
