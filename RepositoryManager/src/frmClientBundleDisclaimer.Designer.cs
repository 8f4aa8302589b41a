namespace RepositoryManager
{
    partial class frmClientBundleDisclaimer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClientBundleDisclaimer));
            this.checkBoxDoNotShow = new System.Windows.Forms.CheckBox();
            this.btNo = new System.Windows.Forms.Button();
            this.btYes = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.listViewTorritixBundles = new System.Windows.Forms.ListView();
            this.ImageLstTorritixLogo = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxDoNotShow
            // 
            this.checkBoxDoNotShow.AutoSize = true;
            this.checkBoxDoNotShow.Location = new System.Drawing.Point(12, 277);
            this.checkBoxDoNotShow.Name = "checkBoxDoNotShow";
            this.checkBoxDoNotShow.Size = new System.Drawing.Size(204, 17);
            this.checkBoxDoNotShow.TabIndex = 0;
            this.checkBoxDoNotShow.Text = "Do not show again during this session";
            this.checkBoxDoNotShow.UseVisualStyleBackColor = true;
            this.checkBoxDoNotShow.CheckedChanged += new System.EventHandler(this.checkBoxDoNotShow_CheckedChanged);
            // 
            // btNo
            // 
            this.btNo.Location = new System.Drawing.Point(439, 271);
            this.btNo.Name = "btNo";
            this.btNo.Size = new System.Drawing.Size(75, 23);
            this.btNo.TabIndex = 1;
            this.btNo.Text = "Cancel";
            this.btNo.UseVisualStyleBackColor = true;
            this.btNo.Click += new System.EventHandler(this.btNo_Click);
            // 
            // btYes
            // 
            this.btYes.Location = new System.Drawing.Point(355, 271);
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
            this.label1.Location = new System.Drawing.Point(40, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(474, 87);
            this.label1.TabIndex = 3;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // listViewTorritixBundles
            // 
            this.listViewTorritixBundles.Location = new System.Drawing.Point(40, 108);
            this.listViewTorritixBundles.MultiSelect = false;
            this.listViewTorritixBundles.Name = "listViewTorritixBundles";
            this.listViewTorritixBundles.Size = new System.Drawing.Size(445, 157);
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
            // pictureBox1
            // 
            this.pictureBox1.Image = global::RepositoryManager.Properties.Resources.Warning_24;
            this.pictureBox1.Location = new System.Drawing.Point(12, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(25, 25);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // frmClientBundleDisclaimer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(526, 306);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.listViewTorritixBundles);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btYes);
            this.Controls.Add(this.btNo);
            this.Controls.Add(this.checkBoxDoNotShow);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmClientBundleDisclaimer";
            this.Text = "Bundle Disclaimer";
            this.Load += new System.EventHandler(this.frmBundleDisclaimer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBoxDoNotShow;
        private System.Windows.Forms.Button btNo;
        private System.Windows.Forms.Button btYes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listViewTorritixBundles;
        private System.Windows.Forms.ImageList ImageLstTorritixLogo;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
