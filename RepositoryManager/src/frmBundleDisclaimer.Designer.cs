namespace RepositoryManager
{
    partial class frmBundleDisclaimer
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBundleDisclaimer));
            this.checkBoxDoNotShow = new System.Windows.Forms.CheckBox();
            this.btNo = new System.Windows.Forms.Button();
            this.btYes = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.listViewTorritixBundles = new System.Windows.Forms.ListView();
            this.ImageLstTorritixLogo = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // checkBoxDoNotShow
            // 
            this.checkBoxDoNotShow.AutoSize = true;
            this.checkBoxDoNotShow.Location = new System.Drawing.Point(12, 217);
            this.checkBoxDoNotShow.Name = "checkBoxDoNotShow";
            this.checkBoxDoNotShow.Size = new System.Drawing.Size(204, 17);
            this.checkBoxDoNotShow.TabIndex = 0;
            this.checkBoxDoNotShow.Text = "Do not show again during this session";
            this.checkBoxDoNotShow.UseVisualStyleBackColor = true;
            this.checkBoxDoNotShow.CheckedChanged += new System.EventHandler(this.checkBoxDoNotShow_CheckedChanged);
            // 
            // btNo
            // 
            this.btNo.Location = new System.Drawing.Point(436, 217);
            this.btNo.Name = "btNo";
            this.btNo.Size = new System.Drawing.Size(75, 23);
            this.btNo.TabIndex = 1;
            this.btNo.Text = "Cancel";
            this.btNo.UseVisualStyleBackColor = true;
            this.btNo.Click += new System.EventHandler(this.btNo_Click);
            // 
            // btYes
            // 
            this.btYes.Location = new System.Drawing.Point(354, 217);
            this.btYes.Name = "btYes";
            this.btYes.Size = new System.Drawing.Size(75, 23);
            this.btYes.TabIndex = 2;
            this.btYes.Text = "Ok";
            this.btYes.UseVisualStyleBackColor = true;
            this.btYes.Click += new System.EventHandler(this.btYes_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(505, 50);
            this.label1.TabIndex = 3;
            this.label1.Text = "You are about to modify Torritix recommended bundle(s). Please test the bundle(s) befo" +
                "re deployment if you want to continue.";
            // 
            // listViewTorritixBundles
            // 
            this.listViewTorritixBundles.Location = new System.Drawing.Point(40, 71);
            this.listViewTorritixBundles.MultiSelect = false;
            this.listViewTorritixBundles.Name = "listViewTorritixBundles";
            this.listViewTorritixBundles.Size = new System.Drawing.Size(445, 127);
            this.listViewTorritixBundles.TabIndex = 4;
            this.listViewTorritixBundles.UseCompatibleStateImageBehavior = false;
            this.listViewTorritixBundles.View = System.Windows.Forms.View.Details;
            // 
            // ImageLstTorritixLogo
            // 
            this.ImageLstTorritixLogo.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ImageLstTorritixLogo.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageLstTorritixLogo.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // frmBundleDisclaimer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(526, 254);
            this.Controls.Add(this.listViewTorritixBundles);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btYes);
            this.Controls.Add(this.btNo);
            this.Controls.Add(this.checkBoxDoNotShow);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmBundleDisclaimer";
            this.Text = "Bundle Disclaimer";
            this.Load += new System.EventHandler(this.frmBundleDisclaimer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxDoNotShow;
        private System.Windows.Forms.Button btNo;
        private System.Windows.Forms.Button btYes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listViewTorritixBundles;
        private System.Windows.Forms.ImageList ImageLstTorritixLogo;
    }
}
