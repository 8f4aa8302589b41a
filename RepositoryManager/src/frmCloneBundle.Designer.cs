namespace RepositoryManager
{
    partial class frmCloneBundle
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
        /// Places a caption label and its text box on one row.
        /// </summary>
        private void InitRow(System.Windows.Forms.TextBox value, string strName, string strCaption, int y, int iTabIndex)
        {
            System.Windows.Forms.Label caption = new System.Windows.Forms.Label();
            caption.AutoSize = true;
            caption.Location = new System.Drawing.Point(12, y + 3);
            caption.Text = strCaption;
            value.Location = new System.Drawing.Point(120, y);
            value.Name = strName;
            value.Size = new System.Drawing.Size(252, 20);
            value.TabIndex = iTabIndex;
            this.Controls.Add(caption);
            this.Controls.Add(value);
        }

        private void InitializeComponent()
        {
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtNewName = new System.Windows.Forms.TextBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            InitRow(this.txtName, "txtName", "Bundle Name:", 12, 0);
            InitRow(this.txtNewName, "txtNewName", "New Name:", 40, 1);
            InitRow(this.txtVersion, "txtVersion", "New Version:", 68, 2);
            this.txtName.ReadOnly = true;
            this.txtNewName.TextChanged += new System.EventHandler(this.Required_TextChanged);
            this.txtVersion.TextChanged += new System.EventHandler(this.Required_TextChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(216, 102);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 102);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            // 
            // frmCloneBundle
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 137);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCloneBundle";
            this.ShowInTaskbar = false;
            this.Text = "Clone Bundle";
            this.Load += new System.EventHandler(this.frmCloneBundle_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtNewName;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
