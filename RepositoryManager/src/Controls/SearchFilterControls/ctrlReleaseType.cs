/*
 * Check-box panel that edits a ReleaseType search filter, which it also stores as
 * m_searchFilterBase. The constructor or SetSearch binds a filter, making a new ReleaseType when
 * given null. Any box change copies all five box states into that filter and calls FilterChanged.
 * SetSearch works the other way, copying a filter's flags into the boxes while m_bDoEvent is
 * false.
 */
namespace RepositoryManager.Controls.SearchFilterControls
{
    using System;
    using System.Windows.Forms;
    using RepositoryManager.Utilities.Filters;

    /// <summary>
    /// Update type filter panel. Driver, firmware, BIOS, application and utility are independent
    /// check boxes.
    /// </summary>
    public class ctrlReleaseType : ctrlSeachFilterbase
    {
        private CheckBox chkDriver;
        private CheckBox chkFirmware;
        private CheckBox chkBIOS;
        private CheckBox chkApplications;
        private CheckBox chkUtilities;
        /// <summary>
        /// The same object as m_searchFilterBase after SetFilter, so edits here are what the base
        /// class sees.
        /// </summary>
        private ReleaseType m_releaseType;
        /// <summary>
        /// Gates chk_CheckedChanged. It stays false, its default, until the constructor finishes,
        /// and is false again while SetSearch sets the boxes.
        /// </summary>
        private bool m_bDoEvent;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// A non-null filter must be a ReleaseType or the cast throws.
        /// </summary>
        public ctrlReleaseType(SearchFilterBase filter)
        {
            this.InitializeComponent();
            SetFilter(filter);
            m_bDoEvent = true;
        }

        private void SetFilter(SearchFilterBase filter)
        {
            // A null filter yields a fresh ReleaseType rather than leaving the field null.
            m_releaseType = (filter != null) ? (ReleaseType)filter : new ReleaseType();
            m_searchFilterBase = m_releaseType;
        }

        /// <summary>
        /// Every box writes all five flags, so one handler serves them all.
        /// </summary>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                m_releaseType.Driver = chkDriver.Checked;
                m_releaseType.Firmware = chkFirmware.Checked;
                m_releaseType.BIOS = chkBIOS.Checked;
                m_releaseType.Applications = chkApplications.Checked;
                m_releaseType.Utilities = chkUtilities.Checked;
                FilterChanged();
            }
        }

        public void SetSearch(SearchFilterBase releaseTypeFilter)
        {
            SetFilter(releaseTypeFilter);
            // Without this, each assignment below would fire chk_CheckedChanged, writing
            // half-updated box states back into the filter and calling FilterChanged up to five
            // times.
            m_bDoEvent = false;
            chkDriver.Checked = m_releaseType.Driver;
            chkFirmware.Checked = m_releaseType.Firmware;
            chkBIOS.Checked = m_releaseType.BIOS;
            chkApplications.Checked = m_releaseType.Applications;
            chkUtilities.Checked = m_releaseType.Utilities;
            m_bDoEvent = true;
        }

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
        /// The text also forms the name, so "BIOS" gives chkBIOS at (3, 25) with tab index 2. Boxes
        /// sit in two columns at x 3 and 110, in rows 22 pixels apart.
        /// </summary>
        private CheckBox CreateCheckBox(string strText, int x, int y, int iTabIndex)
        {
            CheckBox chk = new CheckBox();
            chk.AutoSize = true;
            chk.Font = new System.Drawing.Font("Arial", 10F);
            chk.Location = new System.Drawing.Point(x, y);
            chk.Name = "chk" + strText;
            chk.TabIndex = iTabIndex;
            chk.Text = strText;
            chk.UseVisualStyleBackColor = true;
            chk.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            this.Controls.Add(chk);
            return chk;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.chkDriver = CreateCheckBox("Driver", 3, 3, 0);
            this.chkFirmware = CreateCheckBox("Firmware", 110, 3, 1);
            this.chkBIOS = CreateCheckBox("BIOS", 3, 25, 2);
            this.chkApplications = CreateCheckBox("Applications", 110, 25, 3);
            this.chkUtilities = CreateCheckBox("Utilities", 3, 47, 4);
            // 
            // ctrlReleaseType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctrlReleaseType";
            this.Size = new System.Drawing.Size(219, 70);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
