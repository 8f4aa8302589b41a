namespace RepositoryManager.CreateRepositoryWizard
{
    partial class frmClientCreateRepository
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Sets up one step button of the left-hand step list.
        /// </summary>
        private void InitStepButton(System.Windows.Forms.Button button, string strName, string strText, int iIndex)
        {
            button.BackColor = System.Drawing.Color.FromArgb(201, 218, 234);
            button.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            button.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            button.Margin = new System.Windows.Forms.Padding(0);
            button.Name = strName;
            button.Size = new System.Drawing.Size(207, 30);
            button.TabIndex = iIndex;
            button.TabStop = false;
            button.Text = strText;
            button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button.UseVisualStyleBackColor = false;
            this.flowLayoutPanel1.Controls.Add(button);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.ctrlPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnWelcome = new System.Windows.Forms.Button();
            this.btnNameAndDescription = new System.Windows.Forms.Button();
            this.btnSelectRepository = new System.Windows.Forms.Button();
            this.btnLineOfBusiness = new System.Windows.Forms.Button();
            this.btnSelectModels = new System.Windows.Forms.Button();
            this.btnSummary = new System.Windows.Forms.Button();
            this.waitWorker = new System.ComponentModel.BackgroundWorker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(326, 390);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(502, 390);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(421, 390);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< &Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // ctrlPanel
            // 
            this.ctrlPanel.Location = new System.Drawing.Point(213, 52);
            this.ctrlPanel.Name = "ctrlPanel";
            this.ctrlPanel.Size = new System.Drawing.Size(364, 321);
            this.ctrlPanel.TabIndex = 4;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(201, 218, 234);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 43);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(207, 341);
            this.flowLayoutPanel1.TabIndex = 6;
            InitStepButton(this.btnWelcome, "btnWelcome", "Welcome", 0);
            InitStepButton(this.btnNameAndDescription, "btnNameAndDescription", "Name and Description", 1);
            InitStepButton(this.btnSelectRepository, "btnSelectRepository", "Select Repository", 2);
            InitStepButton(this.btnLineOfBusiness, "btnLineOfBusiness", "Line of Business", 3);
            InitStepButton(this.btnSelectModels, "btnSelectModels", "Select Model(s)", 4);
            InitStepButton(this.btnSummary, "btnSummary", "Summary", 5);
            // 
            // waitWorker
            // 
            this.waitWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.waitWorker_DoWork);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BackgroundImage = RepositoryManager.Properties.Resources.WizardTitle;
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 44);
            this.panel1.TabIndex = 13;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(194, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "Welcome";
            // 
            // frmClientCreateRepository
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 425);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.ctrlPanel);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmClientCreateRepository";
            this.Text = "Create/Load a Repository";
            this.Load += new System.EventHandler(this.frmClientCreateRepository_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Panel ctrlPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnWelcome;
        private System.Windows.Forms.Button btnNameAndDescription;
        private System.Windows.Forms.Button btnSelectRepository;
        private System.Windows.Forms.Button btnLineOfBusiness;
        private System.Windows.Forms.Button btnSelectModels;
        private System.Windows.Forms.Button btnSummary;
        private System.ComponentModel.BackgroundWorker waitWorker;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTitle;
    }
}
