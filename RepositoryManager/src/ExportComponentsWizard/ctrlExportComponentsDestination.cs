/*
 * Wizard page where the user picks the export destination from four radio options, each of which
 * writes its own flag on the shared ExportData. On load it disables the two bundle options when
 * any selected component has package type MCP. Every repaint sets the title, enables Next, and
 * disables the same options when the repository is treated as read-only.
 */
using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using Interfaces.Applications.Objects;
using System.Linq;

namespace RepositoryManager.ExportComponentsWizard {
    public partial class ctrlExportComponentsDestination : UserControl {

        #region Member Vars

        IWizard m_parent;
        ExportData m_exportData;     

        #endregion Member Vars       

        #region Constructors

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="parent"></param>
        public ctrlExportComponentsDestination(ref ExportData data, IWizard parent) {
            InitializeComponent();
            m_exportData = data;
            m_parent = parent;
        }

        #endregion Constructors

        #region Methods

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            m_parent.SetTitle("Export Destination");
            m_parent.EnableNextButton(true);

            if (Utility.CheckRepoTreatedAsReadOnly(m_exportData.Repository))
            {
                rbtExportToNewBundle.Enabled = false;
                rbtSearchNSelect.Enabled = false;
            }
        }

        bool CheckCMCComponents()
        {
            // Both sides are upper-cased before comparing, so "mcp" and "Mcp" also match.
            return m_exportData.SelectedComponents.Any(b => b.PackageType.ToUpper() == "MCP".ToUpper());
        }

        #endregion Methods

        /// <summary>
        /// The radios share one container, so switching fires CheckedChanged on both the old and
        /// the new choice; each handler copies its own Checked state, leaving only the chosen flag
        /// true.
        /// </summary>
        private void rbtSearchNSelect_CheckedChanged(object sender, EventArgs e) {
            m_exportData.ExportToExistingBundle = rbtSearchNSelect.Checked;
        }

        private void rbtExportExistingRepo_CheckedChanged(object sender, EventArgs e) {
            m_exportData.ExportToExisting = rbtExportExistingRepo.Checked;
        }

        private void rbtExportNewRepository_CheckedChanged(object sender, EventArgs e) {
            m_exportData.ExportToNew = rbtExportNewRepository.Checked;
        }

        private void rbtExportToNewBundle_CheckedChanged(object sender, EventArgs e) {
            m_exportData.ExportToNewBundle = rbtExportToNewBundle.Checked;
        }

        private void ctrlExportComponentsDestination_Load(object sender, EventArgs e) {
            if (CheckCMCComponents())
            {
                rbtExportToNewBundle.Enabled = false;
                rbtSearchNSelect.Enabled = false;
                // The message appears on each load, and only when the bundle options have just
                // been disabled.
                MessageBox.Show("Chassis update components have been selected. Only exporting to a repository option is available.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }            
        }


    }
}
