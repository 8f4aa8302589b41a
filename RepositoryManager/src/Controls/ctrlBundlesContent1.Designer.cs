namespace RepositoryManager.Controls
{
    partial class ctrlBundlesContent1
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel3 = new System.Windows.Forms.Panel();
            this.bundlesHost = new System.Windows.Forms.Integration.ElementHost();
            this.bundlesContent = new QuabeDor.BundlesContentControl();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.bundlesHost);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(750, 600);
            this.panel3.TabIndex = 2;
            // 
            // bundlesHost
            // 
            this.bundlesHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bundlesHost.Location = new System.Drawing.Point(0, 0);
            this.bundlesHost.Name = "bundlesHost";
            this.bundlesHost.Size = new System.Drawing.Size(750, 600);
            this.bundlesHost.TabIndex = 0;
            this.bundlesHost.Text = "elementHost1";
            this.bundlesHost.Child = this.bundlesContent;
            // 
            // ctrlBundlesContent1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Name = "ctrlBundlesContent1";
            this.Size = new System.Drawing.Size(750, 600);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Integration.ElementHost bundlesHost;
        private QuabeDor.BundlesContentControl bundlesContent;
    }
}
