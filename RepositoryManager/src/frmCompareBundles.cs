/*
 * Lets the user pick a comparison bundle from the loaded repositories, choose report options, and
 * then open frmRepositoryCompare for the base bundle against that choice. On load, the form is
 * positioned relative to its parent, shows the base bundle's name and fills the repository combo
 * box. Selecting index 0 there raises its change event, which fills the bundle list for the base
 * bundle's operating system. Choosing a bundle sets m_comparisonBundle, and each option checkbox
 * sets or clears one bit in m_iReportOptions. The Compare button is enabled only when at least one
 * option is checked and a comparison bundle is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager
{
    public partial class frmCompareBundles : Form
    {
        /// <summary>
        /// Bitmask of report options passed to frmRepositoryCompare: 1 for chkNewerVersions, 2 for
        /// chkChangedFiles, 4 for chkAddedUpdates and 8 for chkRemovedUpdates. For example,
        /// checking the first two gives 1 | 2 = 3.
        /// </summary>
        int m_iReportOptions = 0;
        IBundle m_baseBundle = null;
        IBundle m_comparisonBundle = null;
        IRepository m_baseRepository = null;
        /// <summary>
        /// Loaded repositories keyed by name; this dictionary fills the combo box and is also used
        /// to look up the repository for the selected entry.
        /// </summary>
        Dictionary<string, IRepository> m_hashLoadedRepositories = null;
        Form m_parent = null;

        /// <summary>
        /// The ref parameters are only read here, and their values are stored in fields for later
        /// use.
        /// </summary>
        public frmCompareBundles(ref IBundle baseBundle, ref IRepository baseRepository, Dictionary<string, IRepository> hashLoadedRepositories, Form parent)
        {
            InitializeComponent();
            m_baseBundle = baseBundle;
            m_baseRepository = baseRepository;
            m_parent=parent;
            m_hashLoadedRepositories = hashLoadedRepositories;
        }

        /// <summary>
        /// Set combo box with repositories
        /// </summary>
        private void PopulateRepositories()
        {
            ListItem item;

            foreach (KeyValuePair<string, IRepository> kvp in m_hashLoadedRepositories)
            {
                item = new ListItem(kvp.Key, kvp.Value);
                lbRepositories.Items.Add(item);
            }
            if (lbRepositories.Items.Count > 0)
            {
                // Setting the index raises lbRepositories_SelectedIndexChanged, so the bundle list
                // is filled without any further user action.
                lbRepositories.SelectedIndex = 0;
            }
        }

        private void chkNewerVersions_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableReportButton();
            if (chkNewerVersions.Checked)
            {
                m_iReportOptions |= 1;
            }
            else
            {
                // The bit was set with |= when the box was checked, so toggling with ^= clears it
                // when the box is unchecked.
                m_iReportOptions ^= 1;
            }
        }

        private void EnableDisableReportButton()
        {
            // Reads the Checked properties directly, so calling this before the bit update in the
            // checkbox handlers gives the same result.
            if ((chkAddedUpdates.Checked || chkRemovedUpdates.Checked || chkNewerVersions.Checked || chkChangedFiles.Checked)
                && m_comparisonBundle != null)
            {
                btnCompare.Enabled = true; 
            }
            else
            {
                btnCompare.Enabled = false;
            }
        }

        private void chkChangedFiles_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableReportButton();
            if (chkChangedFiles.Checked)
            {
                m_iReportOptions |= 2;
            }
            else
            {
                m_iReportOptions ^= 2;
            }
        }

        private void chkAddedUpdates_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableReportButton();
            if (chkAddedUpdates.Checked)
            {
                m_iReportOptions |= 4;
            }
            else
            {
                m_iReportOptions ^= 4;
            }
        }

        private void chkRemovedUpdates_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableReportButton();
            if (chkRemovedUpdates.Checked)
            {
                m_iReportOptions |= 8;
            }
            else
            {
                m_iReportOptions ^= 8;
            }
        }

        /// <summary>
        /// Must run before any repository selection, because PopulateRepositories triggers
        /// PopulateBundles, which reads m_baseBundle.
        /// </summary>
        private void frmCompareBundles_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
            lblBaseBundleName.Text = m_baseBundle.Name;
            PopulateRepositories();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }       

        private void lbRepositories_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Finds the repository in the dictionary by the selected item's string form rather
            // than by the item's stored value.
            PopulateBundles(m_hashLoadedRepositories[lbRepositories.SelectedItem.ToString()]);
            EnableDisableReportButton();
        }

        private void PopulateBundles(IRepository repository)
        {
            lbBundles.Items.Clear();
            List<IBundle> bundles = new List<IBundle>();
            string errorMsg = "";
            SearchFilters filters = new SearchFilters();
            RepositoryManager.Utilities.Filters.OperatingSystems osFilter = new RepositoryManager.Utilities.Filters.OperatingSystems();
            // Uses the OS type when it is set and otherwise the bundle name. For example, an empty
            // OSType with the name "Windows Base" selects the Windows filter.
            string s = m_baseBundle.OSType;
            if(string.IsNullOrEmpty(m_baseBundle.OSType))
            {
                s = m_baseBundle.Name;
            }
            // The match is case-insensitive, and any text without "windows" falls back to the
            // Linux filter.
            if (s.ToLower().Contains("windows"))
            {
                osFilter.OSFilter = OperatingSystemFilter.Windows;
            }
            else
            {
                osFilter.OSFilter = OperatingSystemFilter.Linux;
            }
            filters.AddFilter(osFilter);
            // If this call returns false, the list stays empty after the Clear above.
            if (BundleOperations.GetBundlesForRepository(filters, repository, ref bundles, ref errorMsg))
            {
                Utility.SortList(ref bundles);
                foreach (IBundle bundle in bundles)
                {
                    // Don't add the saved base bundle if it's in the list
                    if (!bundle.Equals(m_baseBundle))
                    {
                        ListItem item = new ListItem(bundle.Name, bundle);
                        lbBundles.Items.Add(item);
                    }
                }
            }
        }

        private void lbBundles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbBundles.SelectedItem != null)
            {
                ListItem item = (ListItem)lbBundles.SelectedItem;
                m_comparisonBundle = (IBundle)item.Value;
            }
            else
            {
                m_comparisonBundle = null;
            }
            EnableDisableReportButton();
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            // The comparison repository is taken from the selected combo item's value, not looked
            // up in the dictionary.
            ListItem item = (ListItem)lbRepositories.SelectedItem;
            IRepository comparisonRepository = (IRepository)item.Value;
            frmRepositoryCompare repositoryCompareForm = new frmRepositoryCompare(ref m_baseBundle, ref m_comparisonBundle, ref m_baseRepository, ref comparisonRepository, m_iReportOptions, m_parent);
            // The compare form is shown modally, so this form stays open and can run further
            // comparisons afterward.
            repositoryCompareForm.ShowDialog();
        }
    }
}
