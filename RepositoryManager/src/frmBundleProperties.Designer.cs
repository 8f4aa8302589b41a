namespace RepositoryManager
{
    partial class frmBundleProperties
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
        /// Places a caption label and its value control on one row.
        /// </summary>
        private void InitRow(System.Windows.Forms.Control value, string strName, string strCaption, int y, int iHeight, int iTabIndex)
        {
            System.Windows.Forms.Label caption = new System.Windows.Forms.Label();
            caption.AutoSize = true;
            caption.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            caption.Location = new System.Drawing.Point(12, y + 3);
            caption.Text = strCaption;
            value.Location = new System.Drawing.Point(140, y);
            value.Name = strName;
            value.Size = new System.Drawing.Size(292, iHeight);
            value.TabIndex = iTabIndex;
            this.Controls.Add(caption);
            this.Controls.Add(value);
        }

        private void InitializeComponent()
        {
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.txtOS = new System.Windows.Forms.TextBox();
            this.txtSize = new System.Windows.Forms.TextBox();
            this.lbOperatingSystems = new System.Windows.Forms.ListBox();
            this.lbPlatforms = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            InitRow(this.txtName, "txtName", "Name:", 12, 20, 0);
            InitRow(this.txtVersion, "txtVersion", "Version:", 40, 20, 1);
            InitRow(this.txtOS, "txtOS", "OS Type:", 68, 20, 2);
            InitRow(this.txtSize, "txtSize", "Size:", 96, 20, 3);
            InitRow(this.lbOperatingSystems, "lbOperatingSystems", "Operating Systems:", 124, 95, 4);
            InitRow(this.lbPlatforms, "lbPlatforms", "Platforms:", 226, 95, 5);
            this.txtName.TextChanged += new System.EventHandler(this.Required_TextChanged);
            this.txtVersion.TextChanged += new System.EventHandler(this.Required_TextChanged);
            this.txtOS.ReadOnly = true;
            this.txtSize.ReadOnly = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(276, 332);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "&OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(357, 332);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            // 
            // frmBundleProperties
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(444, 367);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBundleProperties";
            this.ShowInTaskbar = false;
            this.Text = "Bundle Properties";
            this.Load += new System.EventHandler(this.frmBundleProperties_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.TextBox txtOS;
        private System.Windows.Forms.TextBox txtSize;
        private System.Windows.Forms.ListBox lbOperatingSystems;
        private System.Windows.Forms.ListBox lbPlatforms;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
