namespace RepositoryManager
{
    partial class frmWelCome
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

        private void InitializeComponent()
        {
            this.lblWelcome = new System.Windows.Forms.Label();
            this.chkAutoFtp = new System.Windows.Forms.CheckBox();
            this.chkDoNotShow = new System.Windows.Forms.CheckBox();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblWelcome
            // 
            this.lblWelcome.Font = new System.Drawing.Font("Arial", 10F);
            this.lblWelcome.Location = new System.Drawing.Point(12, 12);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(360, 40);
            this.lblWelcome.TabIndex = 0;
            this.lblWelcome.Text = "Welcome to Repository Manager. Choose Yes to create or open a repository.";
            // 
            // chkAutoFtp
            // 
            this.chkAutoFtp.AutoSize = true;
            this.chkAutoFtp.Location = new System.Drawing.Point(15, 60);
            this.chkAutoFtp.Name = "chkAutoFtp";
            this.chkAutoFtp.TabIndex = 1;
            this.chkAutoFtp.Text = "Import the online catalog first";
            this.chkAutoFtp.UseVisualStyleBackColor = true;
            // 
            // chkDoNotShow
            // 
            this.chkDoNotShow.AutoSize = true;
            this.chkDoNotShow.Location = new System.Drawing.Point(15, 84);
            this.chkDoNotShow.Name = "chkDoNotShow";
            this.chkDoNotShow.TabIndex = 2;
            this.chkDoNotShow.Text = "Do not show this again";
            this.chkDoNotShow.UseVisualStyleBackColor = true;
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnYes.Location = new System.Drawing.Point(216, 118);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 23);
            this.btnYes.TabIndex = 3;
            this.btnYes.Text = "&Yes";
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNo.Location = new System.Drawing.Point(297, 118);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(75, 23);
            this.btnNo.TabIndex = 4;
            this.btnNo.Text = "&No";
            // 
            // frmWelCome
            // 
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnNo;
            this.ClientSize = new System.Drawing.Size(384, 153);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.chkDoNotShow);
            this.Controls.Add(this.chkAutoFtp);
            this.Controls.Add(this.lblWelcome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWelCome";
            this.ShowInTaskbar = false;
            this.Text = "Welcome";
            this.Load += new System.EventHandler(this.frmWelCome_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWelCome_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblWelcome;
        private System.Windows.Forms.CheckBox chkAutoFtp;
        private System.Windows.Forms.CheckBox chkDoNotShow;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Button btnNo;
    }
}
