namespace RepositoryManager.Controls
{
    partial class ctrlBundlesContent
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblRepository = new System.Windows.Forms.Label();
            this.lblBundles = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grdBundles = new System.Windows.Forms.DataGridView();
            this.toolBar = new RepositoryManager.Toolbar.ctrlToolbar();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdBundles)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Controls.Add(this.toolBar);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.lblRepository);
            this.panel1.Controls.Add(this.lblBundles);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(750, 69);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.Gray;
            this.groupBox1.Location = new System.Drawing.Point(1, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(745, 2);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            // 
            // lblRepository
            // 
            this.lblRepository.AutoSize = true;
            this.lblRepository.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.lblRepository.Location = new System.Drawing.Point(1, 8);
            this.lblRepository.Name = "lblRepository";
            this.lblRepository.Size = new System.Drawing.Size(132, 23);
            this.lblRepository.TabIndex = 0;
            this.lblRepository.Text = "[Repository]";
            // 
            // lblBundles
            // 
            this.lblBundles.AutoSize = true;
            this.lblBundles.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblBundles.Location = new System.Drawing.Point(1, 46);
            this.lblBundles.Name = "lblBundles";
            this.lblBundles.Size = new System.Drawing.Size(55, 14);
            this.lblBundles.TabIndex = 18;
            this.lblBundles.Text = "Bundles";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 69);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(750, 531);
            this.panel3.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Controls.Add(this.grdBundles);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(750, 531);
            this.panel2.TabIndex = 26;
            // 
            // grdBundles
            // 
            this.grdBundles.AllowUserToAddRows = false;
            this.grdBundles.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdBundles.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdBundles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdBundles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grdBundles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdBundles.DefaultCellStyle = dataGridViewCellStyle3;
            this.grdBundles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdBundles.Location = new System.Drawing.Point(0, 0);
            this.grdBundles.MultiSelect = false;
            this.grdBundles.Name = "grdBundles";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdBundles.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.grdBundles.Size = new System.Drawing.Size(750, 531);
            this.grdBundles.TabIndex = 27;
            this.grdBundles.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdBundles_CellValueChanged);
            this.grdBundles.Sorted += new System.EventHandler(this.grdBundles_Sorted);
            this.grdBundles.DoubleClick += new System.EventHandler(this.grdBundles_DoubleClick);
            this.grdBundles.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.grdBundles_RowsAdded);
            this.grdBundles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdBundles_CellClick);
            this.grdBundles.Resize += new System.EventHandler(this.grdBundles_Resize);
            this.grdBundles.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdBundles_CellContentClick);
            // 
            // toolBar
            // 
            this.toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolBar.BackColor = System.Drawing.Color.Transparent;
            this.toolBar.Location = new System.Drawing.Point(659, 3);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(81, 30);
            this.toolBar.TabIndex = 21;
            // 
            // ctrlBundlesContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Name = "ctrlBundlesContent";
            this.Size = new System.Drawing.Size(750, 600);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdBundles)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblRepository;
        private System.Windows.Forms.Label lblBundles;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView grdBundles;
        private System.Windows.Forms.GroupBox groupBox1;
        private RepositoryManager.Toolbar.ctrlToolbar toolBar;
    }
}
