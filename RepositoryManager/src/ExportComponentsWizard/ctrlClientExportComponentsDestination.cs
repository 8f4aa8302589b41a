/*
 * Backs the export wizard's destination page: each radio button writes its checked state into one
 * flag of the shared ExportData, and painting refreshes the wizard title and Next button. The two
 * bundle options are disabled when the export's repository is treated as read-only. Because the
 * radio buttons share one container, checking one unchecks another, so both handlers run and the
 * flags stay mutually exclusive. The initially checked option is set before its handler is
 * attached, so its flag keeps ExportData's prior value until the user changes the choice.
 */
using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager.ExportComponentsWizard
{
    public partial class ctrlClientExportComponentsDestination : UserControl
    {
        private IWizard m_parent;
        private ExportData m_exportData;

        public ctrlClientExportComponentsDestination(ref ExportData data, IWizard parent) 
        {
            InitializeComponent();
            m_exportData = data;
            m_parent = parent;
        }

        /// <summary>
        /// Runs on every repaint, so the title, Next button and read-only checks are reapplied each
        /// time.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_parent.SetTitle("Export Destination");
            m_parent.EnableNextButton(true);
            if (RepositoryManager.Utilities.Utility.CheckRepoTreatedAsReadOnly(m_exportData.Repository))
            {
                rbtExportToNewBundle.Enabled = false;
                rbtSearchNSelect.Enabled = false;
            }        
        }

        private void rbtSearchNSelect_CheckedChanged(object sender, EventArgs e)
        {
            m_exportData.ExportToExistingBundle = rbtSearchNSelect.Checked;
        }

        private void rbtExportExistingRepo_CheckedChanged(object sender, EventArgs e)
        {
            m_exportData.ExportToExisting = rbtExportExistingRepo.Checked;
        }

        private void rbtExportNewRepository_CheckedChanged(object sender, EventArgs e)
        {
            m_exportData.ExportToNew = rbtExportNewRepository.Checked;
        }

        private void rbtExportToNewBundle_CheckedChanged(object sender, EventArgs e)
        {
            m_exportData.ExportToNewBundle = rbtExportToNewBundle.Checked;
        }
    }
}
