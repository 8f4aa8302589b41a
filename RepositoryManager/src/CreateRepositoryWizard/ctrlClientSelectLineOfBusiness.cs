/*
 * Shows a wizard page of three check boxes whose states are mirrored into the ImportData object as
 * the user toggles them. The data-taking constructor clears the three form-factor flags, then
 * copies the stored Optiplex, Latitude and Precision flags into the boxes once. Each
 * CheckedChanged handler then writes its box back to the matching flag. Every paint resets the
 * wizard title, moves focus to chkOptiplex and enables Next.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using Interfaces.Applications.Objects;

namespace RepositoryManager.CreateRepositoryWizard
{
    public class ctrlClientSelectLineOfBusiness : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Guards InitControls so the stored flags are loaded into the boxes only the first time it
        /// runs.
        /// </summary>
        private bool m_isShown = false;
        private IWizard m_parent;
        private ImportData m_RepData;
        private IContainer components;
        private Label lblSpecify_OS;
        private Panel groupBox1;
        private CheckBox chkPrecision;
        private CheckBox chkLatitude;
        private CheckBox chkOptiplex;

        public ctrlClientSelectLineOfBusiness(IWizard parent)
            : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call
            m_parent = parent;
        }

        public ctrlClientSelectLineOfBusiness(ref ImportData repData, IWizard parent)
            : this(parent)
        {
            m_RepData = repData;
            // The form-factor flags are set false on the held import data before the boxes are
            // loaded.
            m_RepData.BladeChassisFormFactor = false;
            m_RepData.TowerFormFactor = false;
            m_RepData.RackFormFactor = false;
            // Runs after InitializeComponent has attached the handlers, so any box whose stored
            // flag is false raises CheckedChanged. That handler writes the same false value back
            // and calls EnableNextButton, which works because the chained constructor has already
            // set m_parent.
            InitControls();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            //This class is public so that the setting of Title can be done from Wizard based on selection of Hardware type
            m_parent.SetTitle("Select Line of Business");
            // Runs on every repaint, not only when the page is first shown, so focus returns to
            // chkOptiplex whenever the control redraws.
            chkOptiplex.Focus();
            EnableNextButton();
        }

        private void InitControls()
        {

            if (!m_isShown)
            {
                m_isShown = true;

                chkPrecision.Checked = m_RepData.Precision;
                chkOptiplex.Checked = m_RepData.Optiplex;
                chkLatitude.Checked = m_RepData.Latitude;
            }
        }

        private void chkOptiplex_CheckedChanged(object sender, EventArgs e)
        {
            m_RepData.Optiplex = chkOptiplex.Checked;
            EnableNextButton();
        }

        private void chkLatitude_CheckedChanged(object sender, EventArgs e)
        {
            m_RepData.Latitude = chkLatitude.Checked;
            EnableNextButton();
        }

        private void chkPrecision_CheckedChanged(object sender, EventArgs e)
        {
            m_RepData.Precision = chkPrecision.Checked;
            EnableNextButton();

        }
        private void EnableNextButton()
        {
                // Next is enabled whatever the box states are, including when none is checked.
                m_parent.EnableNextButton(true);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.lblSpecify_OS = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.Panel();
            this.chkPrecision = new System.Windows.Forms.CheckBox();
            this.chkLatitude = new System.Windows.Forms.CheckBox();
            this.chkOptiplex = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSpecify_OS
            // 
            this.lblSpecify_OS.Location = new System.Drawing.Point(7, 11);
            this.lblSpecify_OS.Name = "lblSpecify_OS";
            this.lblSpecify_OS.Size = new System.Drawing.Size(317, 35);
            this.lblSpecify_OS.TabIndex = 4;
            this.lblSpecify_OS.Text = "Specify the line of business of the Torritix system model(s) that would you like to i" +
                "nclude in your repository.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkPrecision);
            this.groupBox1.Controls.Add(this.chkLatitude);
            this.groupBox1.Controls.Add(this.chkOptiplex);
            this.groupBox1.Location = new System.Drawing.Point(3, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(344, 288);
            this.groupBox1.TabIndex = 5;
            // 
            // chkPrecision
            // 
            this.chkPrecision.AutoSize = true;
            this.chkPrecision.Checked = true;
            this.chkPrecision.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPrecision.Location = new System.Drawing.Point(96, 134);
            this.chkPrecision.Name = "chkPrecision";
            this.chkPrecision.Size = new System.Drawing.Size(69, 17);
            this.chkPrecision.TabIndex = 2;
            this.chkPrecision.Text = "Precision";
            this.chkPrecision.UseVisualStyleBackColor = true;
            this.chkPrecision.CheckedChanged += new System.EventHandler(this.chkPrecision_CheckedChanged);
            // 
            // chkLatitude
            // 
            this.chkLatitude.AutoSize = true;
            this.chkLatitude.Checked = true;
            this.chkLatitude.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLatitude.Location = new System.Drawing.Point(96, 99);
            this.chkLatitude.Name = "chkLatitude";
            this.chkLatitude.Size = new System.Drawing.Size(64, 17);
            this.chkLatitude.TabIndex = 1;
            this.chkLatitude.Text = "Latitude";
            this.chkLatitude.UseVisualStyleBackColor = true;
            this.chkLatitude.CheckedChanged += new System.EventHandler(this.chkLatitude_CheckedChanged);
            // 
            // chkOptiplex
            // 
            this.chkOptiplex.AutoSize = true;
            this.chkOptiplex.Checked = true;
            this.chkOptiplex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOptiplex.Location = new System.Drawing.Point(96, 62);
            this.chkOptiplex.Name = "chkOptiplex";
            this.chkOptiplex.Size = new System.Drawing.Size(64, 17);
            this.chkOptiplex.TabIndex = 0;
            this.chkOptiplex.Text = "Optiplex";
            this.chkOptiplex.UseVisualStyleBackColor = true;
            this.chkOptiplex.CheckedChanged += new System.EventHandler(this.chkOptiplex_CheckedChanged);
            // 
            // ctrlClientSelectLineOfBusiness
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblSpecify_OS);
            this.Name = "ctrlClientSelectLineOfBusiness";
            this.Size = new System.Drawing.Size(350, 350);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
