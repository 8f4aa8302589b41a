namespace RepositoryManager.CreateRepositoryWizard
{
  partial class ctrlSelectSystemModels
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
      this.lblSpecify_Models = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.Panel();
      this.lstSelectModels = new System.Windows.Forms.ListBox();
      this.rbtSelectModels = new System.Windows.Forms.RadioButton();
      this.rbtIncludeAll = new System.Windows.Forms.RadioButton();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblSpecify_Models
      // 
      this.lblSpecify_Models.Location = new System.Drawing.Point(7, 11);
      this.lblSpecify_Models.Name = "lblSpecify_Models";
      this.lblSpecify_Models.Size = new System.Drawing.Size(317, 35);
      this.lblSpecify_Models.TabIndex = 4;
      this.lblSpecify_Models.Text = "Specify the Torritix system model(s)  that you would like to include in your reposito" +
          "ry.";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.lstSelectModels);
      this.groupBox1.Controls.Add(this.rbtSelectModels);
      this.groupBox1.Controls.Add(this.rbtIncludeAll);
      this.groupBox1.Location = new System.Drawing.Point(3, 49);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(344, 288);
      this.groupBox1.TabIndex = 5;
      // 
      // lstSelectModels
      // 
      this.lstSelectModels.Enabled = false;
      this.lstSelectModels.FormattingEnabled = true;
      this.lstSelectModels.Location = new System.Drawing.Point(7, 79);
      this.lstSelectModels.Name = "lstSelectModels";
      this.lstSelectModels.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.lstSelectModels.Size = new System.Drawing.Size(325, 186);
      this.lstSelectModels.TabIndex = 5;
      this.lstSelectModels.SelectedIndexChanged += new System.EventHandler(this.lstSelectModels_SelectedIndexChanged);
      // 
      // rbtSelectModels
      // 
      this.rbtSelectModels.AutoSize = true;
      this.rbtSelectModels.Location = new System.Drawing.Point(7, 50);
      this.rbtSelectModels.Name = "rbtSelectModels";
      this.rbtSelectModels.Size = new System.Drawing.Size(98, 17);
      this.rbtSelectModels.TabIndex = 4;
      this.rbtSelectModels.TabStop = true;
      this.rbtSelectModels.Text = "Select Model(s)";
      this.rbtSelectModels.UseVisualStyleBackColor = true;
      this.rbtSelectModels.CheckedChanged += new System.EventHandler(this.rbtSelectModels_CheckedChanged);
      // 
      // rbtIncludeAll
      // 
      this.rbtIncludeAll.AutoSize = true;
      this.rbtIncludeAll.Checked = true;
      this.rbtIncludeAll.Location = new System.Drawing.Point(6, 19);
      this.rbtIncludeAll.Name = "rbtIncludeAll";
      this.rbtIncludeAll.Size = new System.Drawing.Size(74, 17);
      this.rbtIncludeAll.TabIndex = 0;
      this.rbtIncludeAll.TabStop = true;
      this.rbtIncludeAll.Text = "Include All";
      this.rbtIncludeAll.UseVisualStyleBackColor = true;
      this.rbtIncludeAll.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rbtIncludeAll_KeyUp);
      this.rbtIncludeAll.CheckedChanged += new System.EventHandler(this.rbtIncludeAll_CheckedChanged);
      // 
      // ctrlSelectSystemModels
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.lblSpecify_Models);
      this.Name = "ctrlSelectSystemModels";
      this.Size = new System.Drawing.Size(350, 350);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Label lblSpecify_Models;
    private System.Windows.Forms.Panel groupBox1;
    private System.Windows.Forms.RadioButton rbtIncludeAll;
    private System.Windows.Forms.ListBox lstSelectModels;
    private System.Windows.Forms.RadioButton rbtSelectModels;
  }
}
