namespace RepositoryManager
{
    partial class frmManageFilters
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageFilters));
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnProperties = new System.Windows.Forms.Button();
            this.dgFilters = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblManageFiltersTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgFilters)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(280, 270);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 0;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(8, 54);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(195, 13);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "Select filter(s) to delete or edit properties";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(361, 270);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnProperties
            // 
            this.btnProperties.Enabled = false;
            this.btnProperties.Location = new System.Drawing.Point(199, 270);
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.Size = new System.Drawing.Size(75, 23);
            this.btnProperties.TabIndex = 5;
            this.btnProperties.Text = "&Properties";
            this.btnProperties.UseVisualStyleBackColor = true;
            this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
            // 
            // dgFilters
            // 

            this.dgFilters.AllowUserToAddRows = false;
            this.dgFilters.AllowUserToDeleteRows = false;
            this.dgFilters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFilters.Location = new System.Drawing.Point(11, 73);
            this.dgFilters.Name = "dgFilters";
            this.dgFilters.ReadOnly = true;
            this.dgFilters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgFilters.Size = new System.Drawing.Size(425, 191);
            this.dgFilters.TabIndex = 3;
            this.dgFilters.SelectionChanged += new System.EventHandler(this.dgFilters_SelectionChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BackgroundImage = global::RepositoryManager.Properties.Resources.WizardTitle;

            this.panel1.Controls.Add(this.lblManageFiltersTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(444, 44);
            this.panel1.TabIndex = 11;
            // 
            // lblManageFiltersTitle
            // 
            this.lblManageFiltersTitle.AutoSize = true;
            this.lblManageFiltersTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblManageFiltersTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblManageFiltersTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblManageFiltersTitle.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblManageFiltersTitle.Location = new System.Drawing.Point(194, 14);
            this.lblManageFiltersTitle.Name = "lblManageFiltersTitle";
            this.lblManageFiltersTitle.Size = new System.Drawing.Size(102, 16);
            this.lblManageFiltersTitle.TabIndex = 9;
            this.lblManageFiltersTitle.Text = "Manage Filters";
            // 
            // frmManageFilters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 297);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnProperties);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgFilters);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnDelete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManageFilters";
            this.Text = "Manage Filters";
            this.Load += new System.EventHandler(this.frmManageFilters_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgFilters)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnProperties;
        private System.Windows.Forms.DataGridView dgFilters;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblManageFiltersTitle;
    }
}
