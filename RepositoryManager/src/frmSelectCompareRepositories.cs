/*
 * Load lists every loaded repository except the base one and selects the first. Options_Changed
 * runs on each check box change and each list selection change, and keeps Compare enabled only
 * while some section is chosen and a repository is selected. Compare then opens the comparison
 * dialog modally with the chosen sections.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Picks the comparison repository and the report sections for comparing against the selected
    /// (base) repository, then opens the comparison.
    /// </summary>
    public partial class frmSelectCompareRepositories : Form
    {
        private Form m_parent;
        private Dictionary<string, IRepository> m_hashLoadedRepositories;
        private IRepository m_baseRepository;

        public frmSelectCompareRepositories(Form parent, Dictionary<string, IRepository> hashLoadedRepositories, IRepository baseRepository)
        {
            InitializeComponent();
            m_parent = parent;
            m_hashLoadedRepositories = hashLoadedRepositories;
            m_baseRepository = baseRepository;
        }

        private void frmSelectCompareRepositories_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
            lblBaseRepositoryName.Text = Utility.GetRepositoryName(m_baseRepository);
            foreach (KeyValuePair<string, IRepository> kvp in m_hashLoadedRepositories)
            {
                // Compares object references, so the base repository is left out by identity, not
                // by its key.
                if (kvp.Value != m_baseRepository)
                {
                    lbRepositories.Items.Add(new ListItem(kvp.Key, kvp.Value));
                }
            }
            if (lbRepositories.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which runs Options_Changed and
                // sets the Compare button's state.
                lbRepositories.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The report sections as eDiffReportOptions bits, e.g. newer versions and changed files
        /// give 3.
        /// </summary>
        private int GetReportOptions()
        {
            // With no box checked the result is 0, and Options_Changed then disables Compare.
            int iReportOptions = 0;
            if (chkNewerVersions.Checked)
                iReportOptions |= (int)eDiffReportOptions.NewerVersions;
            if (chkChangedFiles.Checked)
                iReportOptions |= (int)eDiffReportOptions.ChangedFiles;
            if (chkAddedUpdates.Checked)
                iReportOptions |= (int)eDiffReportOptions.AddedUpdates;
            if (chkRemovedUpdates.Checked)
                iReportOptions |= (int)eDiffReportOptions.RemovedUpdates;
            return iReportOptions;
        }

        private void Options_Changed(object sender, EventArgs e)
        {
            // Both conditions are needed: for example, all four boxes unchecked gives 0 and
            // disables Compare even with a repository selected.
            btnCompare.Enabled = (GetReportOptions() != 0) && (lbRepositories.SelectedItem != null);
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            // The ListItem's Value is the IRepository that Load stored for this entry.
            IRepository comparisonRepository = (IRepository)((ListItem)lbRepositories.SelectedItem).Value;
            // The base repository field is passed by ref, so the comparison dialog may replace it.
            frmRepositoryCompare repositoryCompareForm = new frmRepositoryCompare(ref m_baseRepository, ref comparisonRepository, GetReportOptions(), m_parent);
            // This form stays open afterwards, so another repository or set of sections can be
            // compared.
            repositoryCompareForm.ShowDialog();
        }
    }
}
