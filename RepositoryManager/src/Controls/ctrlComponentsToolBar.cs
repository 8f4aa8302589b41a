/*
 * A Windows Forms user control filled by a docked panel that holds an ElementHost. The ElementHost
 * carries a WPF toolbar control so that it can sit in a Windows Forms layout. The constructor
 * stores the owning frmRepositoryManager.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace RepositoryManager.Controls
{
    public class ctrlComponentsToolBar : UserControl
    {
        /// <summary>
        /// The form passed to the constructor; it is kept here but not read in this class.
        /// </summary>
        private frmRepositoryManager m_parent;

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private ElementHost elementHost1;
        private QuabeDor.ComponentsToolBarControl componentsToolBarControl1;
        
        public ctrlComponentsToolBar(frmRepositoryManager parent)
        {
            this.InitializeComponent();
            this.m_parent = parent;
        }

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
            this.panel1 = new Panel();
            this.elementHost1 = new ElementHost();
            this.componentsToolBarControl1 = new QuabeDor.ComponentsToolBarControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.elementHost1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(750, 40);
            this.panel1.TabIndex = 0;
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(750, 40);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.componentsToolBarControl1;
            // 
            // ctrlComponentsToolBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ctrlComponentsToolBar";
            this.Size = new System.Drawing.Size(750, 40);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
