namespace RepositoryManager.CreateRepositoryWizard
{
  partial class ctrlWelcome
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
      this.lblWelcome = new System.Windows.Forms.Label();
      this.lblNext = new System.Windows.Forms.Label();
      this.rbtLoad = new System.Windows.Forms.RadioButton();
      this.rbtCreateNew = new System.Windows.Forms.RadioButton();
      this.SuspendLayout();
      // 
      // lblWelcome
      // 
      this.lblWelcome.AutoSize = true;
      this.lblWelcome.Location = new System.Drawing.Point(6, 9);
      this.lblWelcome.Name = "lblWelcome";
      this.lblWelcome.Size = new System.Drawing.Size(206, 13);
      this.lblWelcome.TabIndex = 5;
      this.lblWelcome.Text = "Welcome to the Import Repository Wizard.";
      // 
      // lblNext
      // 
      this.lblNext.AutoSize = true;
      this.lblNext.Location = new System.Drawing.Point(6, 294);
      this.lblNext.Name = "lblNext";
      this.lblNext.Size = new System.Drawing.Size(99, 13);
      this.lblNext.TabIndex = 6;
      this.lblNext.Text = "Click Next to begin.";
      // 
      // rbtLoad
      // 
      this.rbtLoad.AutoSize = true;
      this.rbtLoad.Location = new System.Drawing.Point(9, 167);
      this.rbtLoad.Name = "rbtLoad";
      this.rbtLoad.Size = new System.Drawing.Size(141, 17);
      this.rbtLoad.TabIndex = 7;
      this.rbtLoad.Text = "&Load Existing Repository";
      this.rbtLoad.UseVisualStyleBackColor = true;
      this.rbtLoad.CheckedChanged += new System.EventHandler(this.rbtLoad_CheckedChanged);
      // 
      // rbtCreateNew
      // 
      this.rbtCreateNew.AutoSize = true;
      this.rbtCreateNew.Checked = true;
      this.rbtCreateNew.Location = new System.Drawing.Point(9, 134);
      this.rbtCreateNew.Name = "rbtCreateNew";
      this.rbtCreateNew.Size = new System.Drawing.Size(134, 17);
      this.rbtCreateNew.TabIndex = 8;
      this.rbtCreateNew.TabStop = true;
      this.rbtCreateNew.Text = "&Create New Repository";
      this.rbtCreateNew.UseVisualStyleBackColor = true;
      // 
      // ctrlWelcome
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.rbtCreateNew);
      this.Controls.Add(this.rbtLoad);
      this.Controls.Add(this.lblNext);
      this.Controls.Add(this.lblWelcome);
      this.Name = "ctrlWelcome";
      this.Size = new System.Drawing.Size(350, 350);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lblWelcome;
    private System.Windows.Forms.Label lblNext;
    private System.Windows.Forms.RadioButton rbtLoad;
    private System.Windows.Forms.RadioButton rbtCreateNew;


  }
}
