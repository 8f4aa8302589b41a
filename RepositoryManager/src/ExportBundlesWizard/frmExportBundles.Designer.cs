namespace RepositoryManager.ExportBundlesWizard
{
    partial class frmExportBundles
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportBundles));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.ctrlPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnWelcome = new System.Windows.Forms.Button();
            this.btnDestination = new System.Windows.Forms.Button();
            this.btnSelectCustomScript = new System.Windows.Forms.Button();
            this.btnSelectRepository = new System.Windows.Forms.Button();
            this.btnNameAndDescription = new System.Windows.Forms.Button();
            this.btnSummary = new System.Windows.Forms.Button();
            this.dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.waitWorker = new System.ComponentModel.BackgroundWorker();
            this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnPlugin = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnNext);
            this.groupBox2.Controls.Add(this.btnBack);
            this.groupBox2.Location = new System.Drawing.Point(-2, 378);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(601, 50);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label2.Location = new System.Drawing.Point(400, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 19);
            this.label2.TabIndex = 12;
            this.label2.Text = "|";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(323, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(499, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(418, 12);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< &Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // ctrlPanel
            // 
            this.ctrlPanel.Location = new System.Drawing.Point(211, 56);
            this.ctrlPanel.Name = "ctrlPanel";
            this.ctrlPanel.Size = new System.Drawing.Size(361, 313);
            this.ctrlPanel.TabIndex = 4;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.flowLayoutPanel1.Controls.Add(this.btnWelcome);
            this.flowLayoutPanel1.Controls.Add(this.btnDestination);
            this.flowLayoutPanel1.Controls.Add(this.btnPlugin);
            this.flowLayoutPanel1.Controls.Add(this.btnSelectCustomScript);
            this.flowLayoutPanel1.Controls.Add(this.btnSelectRepository);
            this.flowLayoutPanel1.Controls.Add(this.btnNameAndDescription);
            this.flowLayoutPanel1.Controls.Add(this.btnSummary);
            this.flowLayoutPanel1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(-2, 45);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(207, 339);
            this.flowLayoutPanel1.TabIndex = 7;
            // 
            // btnWelcome
            // 
            this.btnWelcome.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnWelcome.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnWelcome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWelcome.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWelcome.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnWelcome.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnWelcome.Location = new System.Drawing.Point(0, 0);
            this.btnWelcome.Margin = new System.Windows.Forms.Padding(0);
            this.btnWelcome.Name = "btnWelcome";
            this.btnWelcome.Size = new System.Drawing.Size(207, 30);
            this.btnWelcome.TabIndex = 0;
            this.btnWelcome.TabStop = false;
            this.btnWelcome.Text = "Welcome";
            this.btnWelcome.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWelcome.UseVisualStyleBackColor = false;
            // 
            // btnDestination
            // 
            this.btnDestination.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnDestination.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnDestination.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDestination.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDestination.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnDestination.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDestination.Location = new System.Drawing.Point(0, 30);
            this.btnDestination.Margin = new System.Windows.Forms.Padding(0);
            this.btnDestination.Name = "btnDestination";
            this.btnDestination.Size = new System.Drawing.Size(207, 30);
            this.btnDestination.TabIndex = 1;
            this.btnDestination.TabStop = false;
            this.btnDestination.Text = "Select Destination";
            this.btnDestination.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDestination.UseVisualStyleBackColor = false;
            // 
            // btnSelectCustomScript
            // 
            this.btnSelectCustomScript.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnSelectCustomScript.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectCustomScript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectCustomScript.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCustomScript.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectCustomScript.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectCustomScript.Location = new System.Drawing.Point(0, 90);
            this.btnSelectCustomScript.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectCustomScript.Name = "btnSelectCustomScript";
            this.btnSelectCustomScript.Size = new System.Drawing.Size(207, 30);
            this.btnSelectCustomScript.TabIndex = 2;
            this.btnSelectCustomScript.TabStop = false;
            this.btnSelectCustomScript.Text = "Select Custom Script";
            this.btnSelectCustomScript.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectCustomScript.UseVisualStyleBackColor = false;
            // 
            // btnSelectRepository
            // 
            this.btnSelectRepository.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnSelectRepository.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectRepository.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectRepository.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectRepository.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectRepository.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectRepository.Location = new System.Drawing.Point(0, 120);
            this.btnSelectRepository.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectRepository.Name = "btnSelectRepository";
            this.btnSelectRepository.Size = new System.Drawing.Size(207, 30);
            this.btnSelectRepository.TabIndex = 3;
            this.btnSelectRepository.TabStop = false;
            this.btnSelectRepository.Text = "Select Repository";
            this.btnSelectRepository.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectRepository.UseVisualStyleBackColor = false;
            // 
            // btnNameAndDescription
            // 
            this.btnNameAndDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnNameAndDescription.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnNameAndDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNameAndDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNameAndDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnNameAndDescription.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNameAndDescription.Location = new System.Drawing.Point(0, 150);
            this.btnNameAndDescription.Margin = new System.Windows.Forms.Padding(0);
            this.btnNameAndDescription.Name = "btnNameAndDescription";
            this.btnNameAndDescription.Size = new System.Drawing.Size(207, 30);
            this.btnNameAndDescription.TabIndex = 8;
            this.btnNameAndDescription.TabStop = false;
            this.btnNameAndDescription.Text = "Name and Description";
            this.btnNameAndDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNameAndDescription.UseVisualStyleBackColor = false;
            // 
            // btnSummary
            // 
            this.btnSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnSummary.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSummary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSummary.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSummary.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSummary.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSummary.Location = new System.Drawing.Point(0, 180);
            this.btnSummary.Margin = new System.Windows.Forms.Padding(0);
            this.btnSummary.Name = "btnSummary";
            this.btnSummary.Size = new System.Drawing.Size(207, 30);
            this.btnSummary.TabIndex = 9;
            this.btnSummary.TabStop = false;
            this.btnSummary.Text = "Summary and Finish";
            this.btnSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSummary.UseVisualStyleBackColor = false;
            // 
            // waitWorker
            // 
            this.waitWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.waitWorker_DoWork);
            // 
            // dlgSaveFile
            // 
            this.dlgSaveFile.FileName = "Catalog.xml";
            this.dlgSaveFile.Filter = "Xml Files (*.xml)|*.xml|Cab Files (*.cab)|*.cab";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BackgroundImage = global::RepositoryManager.Properties.Resources.WizardTitle;
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 44);
            this.panel1.TabIndex = 15;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(194, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(66, 16);
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "Welcome";
            // 
            // btnPlugin
            // 
            this.btnPlugin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnPlugin.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnPlugin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlugin.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPlugin.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnPlugin.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPlugin.Location = new System.Drawing.Point(0, 60);
            this.btnPlugin.Margin = new System.Windows.Forms.Padding(0);
            this.btnPlugin.Name = "btnPlugin";
            this.btnPlugin.Size = new System.Drawing.Size(207, 30);
            this.btnPlugin.TabIndex = 10;
            this.btnPlugin.TabStop = false;
            this.btnPlugin.Text = "Select Plugins";
            this.btnPlugin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPlugin.UseVisualStyleBackColor = false;
            // 
            // frmExportBundles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 425);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ctrlPanel);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmExportBundles";
            this.Text = "Export Bundles";
            this.Load += new System.EventHandler(this.frmCreateRepository_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Panel ctrlPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnWelcome;
        private System.Windows.Forms.Button btnDestination;
        private System.Windows.Forms.Button btnSelectCustomScript;
        private System.Windows.Forms.Button btnSelectRepository;
        private System.Windows.Forms.Button btnNameAndDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FolderBrowserDialog dlgFolder;
        private System.ComponentModel.BackgroundWorker waitWorker;
        private System.Windows.Forms.Button btnSummary;
        private System.Windows.Forms.SaveFileDialog dlgSaveFile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnPlugin;
    }
}
