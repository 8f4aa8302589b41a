namespace RepositoryManager.ExportComponentsWizard
{
    partial class frmClientExportComponents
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClientExportComponents));
            this.waitWorker = new System.ComponentModel.BackgroundWorker();
            this.btnWelcome = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnDestination = new System.Windows.Forms.Button();
            this.btnSelectRepository = new System.Windows.Forms.Button();
            this.btnNameAndDescription = new System.Windows.Forms.Button();
            this.btnNameAndVersion = new System.Windows.Forms.Button();
            this.btnFormFactor = new System.Windows.Forms.Button();
            this.btnSelectOS = new System.Windows.Forms.Button();
            this.btnSelectModels = new System.Windows.Forms.Button();
            this.btnSelectBundles = new System.Windows.Forms.Button();
            this.btnSummary = new System.Windows.Forms.Button();
            this.ctrlPanel = new System.Windows.Forms.Panel();
            this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // waitWorker
            // 
            this.waitWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.waitWorker_DoWork);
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnNext);
            this.groupBox2.Controls.Add(this.btnBack);
            this.groupBox2.Location = new System.Drawing.Point(-5, 377);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(595, 48);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label2.Location = new System.Drawing.Point(406, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 19);
            this.label2.TabIndex = 13;
            this.label2.Text = "|";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(319, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(502, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(421, 12);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< &Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.flowLayoutPanel1.Controls.Add(this.btnWelcome);
            this.flowLayoutPanel1.Controls.Add(this.btnDestination);
            this.flowLayoutPanel1.Controls.Add(this.btnSelectRepository);
            this.flowLayoutPanel1.Controls.Add(this.btnNameAndDescription);
            this.flowLayoutPanel1.Controls.Add(this.btnNameAndVersion);
            this.flowLayoutPanel1.Controls.Add(this.btnSummary);
            this.flowLayoutPanel1.Controls.Add(this.btnSelectBundles);
            this.flowLayoutPanel1.Controls.Add(this.btnSelectModels);
            this.flowLayoutPanel1.Controls.Add(this.btnFormFactor);
            this.flowLayoutPanel1.Controls.Add(this.btnSelectOS);
            this.flowLayoutPanel1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(-3, 42);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(207, 341);
            this.flowLayoutPanel1.TabIndex = 10;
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
            this.btnDestination.TabIndex = 9;
            this.btnDestination.TabStop = false;
            this.btnDestination.Text = "Select Destination";
            this.btnDestination.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDestination.UseVisualStyleBackColor = false;
            // 
            // btnSelectRepository
            // 
            this.btnSelectRepository.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnSelectRepository.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectRepository.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectRepository.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectRepository.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectRepository.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectRepository.Location = new System.Drawing.Point(0, 60);
            this.btnSelectRepository.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectRepository.Name = "btnSelectRepository";
            this.btnSelectRepository.Size = new System.Drawing.Size(207, 25);
            this.btnSelectRepository.TabIndex = 12;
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
            this.btnNameAndDescription.Location = new System.Drawing.Point(0, 85);
            this.btnNameAndDescription.Margin = new System.Windows.Forms.Padding(0);
            this.btnNameAndDescription.Name = "btnNameAndDescription";
            this.btnNameAndDescription.Size = new System.Drawing.Size(207, 30);
            this.btnNameAndDescription.TabIndex = 11;
            this.btnNameAndDescription.TabStop = false;
            this.btnNameAndDescription.Text = "Name and Description";
            this.btnNameAndDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNameAndDescription.UseVisualStyleBackColor = false;
            // 
            // btnNameAndVersion
            // 
            this.btnNameAndVersion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnNameAndVersion.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnNameAndVersion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNameAndVersion.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNameAndVersion.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnNameAndVersion.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNameAndVersion.Location = new System.Drawing.Point(0, 115);
            this.btnNameAndVersion.Margin = new System.Windows.Forms.Padding(0);
            this.btnNameAndVersion.Name = "btnNameAndVersion";
            this.btnNameAndVersion.Size = new System.Drawing.Size(207, 30);
            this.btnNameAndVersion.TabIndex = 10;
            this.btnNameAndVersion.TabStop = false;
            this.btnNameAndVersion.Text = "Name and Version";
            this.btnNameAndVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNameAndVersion.UseVisualStyleBackColor = false;
            // 
            // btnFormFactor
            // 
            this.btnFormFactor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnFormFactor.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnFormFactor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFormFactor.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFormFactor.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnFormFactor.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFormFactor.Location = new System.Drawing.Point(0, 235);
            this.btnFormFactor.Margin = new System.Windows.Forms.Padding(0);
            this.btnFormFactor.Name = "btnFormFactor";
            this.btnFormFactor.Size = new System.Drawing.Size(207, 30);
            this.btnFormFactor.TabIndex = 3;
            this.btnFormFactor.TabStop = false;
            this.btnFormFactor.Text = "Form Factor";
            this.btnFormFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFormFactor.UseVisualStyleBackColor = false;
            this.btnFormFactor.Visible = false;
            // 
            // btnSelectOS
            // 
            this.btnSelectOS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnSelectOS.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectOS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectOS.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectOS.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectOS.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectOS.Location = new System.Drawing.Point(0, 265);
            this.btnSelectOS.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectOS.Name = "btnSelectOS";
            this.btnSelectOS.Size = new System.Drawing.Size(207, 30);
            this.btnSelectOS.TabIndex = 4;
            this.btnSelectOS.TabStop = false;
            this.btnSelectOS.Text = "Select OS";
            this.btnSelectOS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectOS.UseVisualStyleBackColor = false;
            this.btnSelectOS.Visible = false;
            // 
            // btnSelectModels
            // 
            this.btnSelectModels.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnSelectModels.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectModels.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectModels.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectModels.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectModels.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectModels.Location = new System.Drawing.Point(0, 205);
            this.btnSelectModels.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectModels.Name = "btnSelectModels";
            this.btnSelectModels.Size = new System.Drawing.Size(207, 30);
            this.btnSelectModels.TabIndex = 5;
            this.btnSelectModels.TabStop = false;
            this.btnSelectModels.Text = "Select Model(s)";
            this.btnSelectModels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectModels.UseVisualStyleBackColor = false;
            this.btnSelectModels.Visible = false;
            // 
            // btnSelectBundles
            // 
            this.btnSelectBundles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnSelectBundles.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectBundles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectBundles.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectBundles.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectBundles.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectBundles.Location = new System.Drawing.Point(0, 175);
            this.btnSelectBundles.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectBundles.Name = "btnSelectBundles";
            this.btnSelectBundles.Size = new System.Drawing.Size(207, 30);
            this.btnSelectBundles.TabIndex = 6;
            this.btnSelectBundles.TabStop = false;
            this.btnSelectBundles.Text = "Select Bundle(s)";
            this.btnSelectBundles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectBundles.UseVisualStyleBackColor = false;
            this.btnSelectBundles.Visible = false;
            // 
            // btnSummary
            // 
            this.btnSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.btnSummary.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSummary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSummary.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSummary.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSummary.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSummary.Location = new System.Drawing.Point(0, 145);
            this.btnSummary.Margin = new System.Windows.Forms.Padding(0);
            this.btnSummary.Name = "btnSummary";
            this.btnSummary.Size = new System.Drawing.Size(207, 30);
            this.btnSummary.TabIndex = 8;
            this.btnSummary.TabStop = false;
            this.btnSummary.Text = "Summary and Finish";
            this.btnSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSummary.UseVisualStyleBackColor = false;
            // 
            // ctrlPanel
            // 
            this.ctrlPanel.Location = new System.Drawing.Point(210, 51);
            this.ctrlPanel.Name = "ctrlPanel";
            this.ctrlPanel.Size = new System.Drawing.Size(362, 314);
            this.ctrlPanel.TabIndex = 8;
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
            this.panel1.TabIndex = 14;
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
            // frmClientExportComponents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 423);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ctrlPanel);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClientExportComponents";
            this.Text = "Export Components";
            this.Load += new System.EventHandler(this.frmExportComponents_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker waitWorker;
        private System.Windows.Forms.Button btnWelcome;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnFormFactor;
        private System.Windows.Forms.Button btnSelectOS;
        private System.Windows.Forms.Button btnSelectModels;
        private System.Windows.Forms.Button btnSelectBundles;
        private System.Windows.Forms.Button btnSummary;
        private System.Windows.Forms.Panel ctrlPanel;
        private System.Windows.Forms.SaveFileDialog dlgSaveFile;
        private System.Windows.Forms.Button btnDestination;
        private System.Windows.Forms.Button btnNameAndVersion;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnNameAndDescription;
        private System.Windows.Forms.Button btnSelectRepository;
    }
}
