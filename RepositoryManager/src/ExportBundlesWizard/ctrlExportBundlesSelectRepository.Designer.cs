namespace RepositoryManager.ExportBundlesWizard
{
	partial class ctrlExportBundlesSelectRepository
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
			this.lblSelectRepository = new System.Windows.Forms.Label();
			this.lblRepositories = new System.Windows.Forms.Label();
			this.lstRepositories = new System.Windows.Forms.ListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.waitWorker = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// lblSelectRepository
			// 
			this.lblSelectRepository.Location = new System.Drawing.Point(3, 0);
			this.lblSelectRepository.Name = "lblSelectRepository";
			this.lblSelectRepository.Size = new System.Drawing.Size(321, 37);
			this.lblSelectRepository.TabIndex = 9;
			this.lblSelectRepository.Text = "Specify the repositories to which you would like to export selected bundles.";
			// 
			// lblRepositories
			// 
			this.lblRepositories.AutoSize = true;
			this.lblRepositories.Location = new System.Drawing.Point(3, 67);
			this.lblRepositories.Name = "lblRepositories";
			this.lblRepositories.Size = new System.Drawing.Size(68, 13);
			this.lblRepositories.TabIndex = 10;
			this.lblRepositories.Text = "Repositories:";
			// 
			// lstRepositories
			// 
			this.lstRepositories.FormattingEnabled = true;
			this.lstRepositories.HorizontalScrollbar = true;
			this.lstRepositories.Location = new System.Drawing.Point(6, 93);
			this.lstRepositories.Name = "lstRepositories";
			this.lstRepositories.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstRepositories.Size = new System.Drawing.Size(318, 186);
			this.lstRepositories.TabIndex = 11;
			this.lstRepositories.SelectedIndexChanged += new System.EventHandler(this.lstRepositories_SelectedIndexChanged);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(249, 285);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 12;
			this.btnAdd.Text = "Add...";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// dlgOpenFile
			// 
			this.dlgOpenFile.FileName = "openFileDialog1";
			this.dlgOpenFile.Filter = "Xml Files (*.xml)|*.xml|Cab Files (*.cab)|*.cab";
			// 
			// waitWorker
			// 
			this.waitWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.waitWorker_DoWork);
			// 
			// ctrlExportBundlesSelectRepository
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.lstRepositories);
			this.Controls.Add(this.lblRepositories);
			this.Controls.Add(this.lblSelectRepository);
			this.Name = "ctrlExportBundlesSelectRepository";
			this.Size = new System.Drawing.Size(350, 350);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblSelectRepository;
		private System.Windows.Forms.Label lblRepositories;
		private System.Windows.Forms.ListBox lstRepositories;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.OpenFileDialog dlgOpenFile;
		private System.ComponentModel.BackgroundWorker waitWorker;
	}
}
