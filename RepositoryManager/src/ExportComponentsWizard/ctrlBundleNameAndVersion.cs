/*
 * Wizard page that collects the bundle name and version and, optionally, the target OS, writing
 * each edit straight into the shared ExportData and telling the wizard whether Next may be
 * enabled. The constructor copies any existing name and version into the text boxes. From then on
 * the TextChanged and CheckedChanged handlers keep ExportData in step with the controls, and every
 * repaint refreshes the wizard title, the Next button and the OS group's visibility.
 */
using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager.ExportComponentsWizard {
    public partial class ctrlBundleNameAndVersion : UserControl {

        ExportData m_exportData;
        IWizard m_parent;
        bool  m_bShowOSTypes;

        #region Constructors

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="exportData"></param>
        /// <param name="parent"></param>
        public ctrlBundleNameAndVersion(ref ExportData exportData, IWizard parent, bool showOSTypes) {

            //Required for Designed support
            InitializeComponent();
            m_exportData = exportData;
            // m_parent must be set before the text boxes are filled below, because assigning Text
            // raises TextChanged, whose handler calls EnableNextButton on m_parent.
            m_parent = parent;

            if (m_exportData != null) {
                txtVersion.Text = m_exportData.strBundleVersion;
                txtName.Text = m_exportData.strBundleName;
            }

            m_bShowOSTypes = showOSTypes;      
        }

        #endregion  Constructors

        #region Methods

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            m_parent.SetTitle("Name and Version");
            EnableNextButton();
            // The OS group is hidden in the designer and is only shown here, at paint time, when
            // the constructor was told to show it.
            grpOSTypes.Visible = m_bShowOSTypes;
        }

        private void txtName_TextChanged(object sender, EventArgs e) {
            m_exportData.strBundleName = txtName.Text;
            EnableNextButton();
        }

        private void txtVersion_TextChanged(object sender, EventArgs e) {
            m_exportData.strBundleVersion = txtVersion.Text;
            EnableNextButton();
        }

        void EnableNextButton() {
            // Next is allowed only when both fields have non-whitespace text; for example, name
            // "Tools" with version "   " trims to an empty version and disables it.
            if (!string.IsNullOrEmpty(txtName.Text.Trim()) && !string.IsNullOrEmpty(txtVersion.Text.Trim())) {
                m_parent.EnableNextButton(true);
            } else {
                m_parent.EnableNextButton(false);
            }
        }      

        #endregion  Methods

        /// <summary>
        /// Each radio fires CheckedChanged on both check and uncheck. Both handlers write the same
        /// value for one switch, so SelectedOS stays consistent whichever fires last.
        /// </summary>
        private void rbtWindows_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtWindows.Checked)
            {
                m_exportData.SelectedOS = OSType.Windows;
            }
            else
            {
                m_exportData.SelectedOS = OSType.Linux;
            }
        }

        private void rbtLinux_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtLinux.Checked)
            {
                m_exportData.SelectedOS = OSType.Linux;
            }
            else
            {
                m_exportData.SelectedOS = OSType.Windows;
            }
        }
    }
}
