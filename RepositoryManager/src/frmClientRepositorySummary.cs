/*
 * Shows one repository's details and lets the user rename it or edit its description, reporting
 * the outcome through the form's DialogResult. The Close button's DialogResult is the carrier:
 * Cancel by default, OK after an applied rename, Yes after an apply that keeps the original name,
 * and closing copies it to the form. Renames are checked against the keys of the loaded
 * repositories, with the repository's own starting name exempt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    public partial class frmClientRepositorySummary : Form
    {
        private RepositoryInformation m_repositoryInfo;
        private Form m_parent;
        /// <summary>
        /// Name captured at construction; it decides whether Apply counts as a rename and exempts
        /// the current name from the duplicate check.
        /// </summary>
        private string m_strOldName = "";

        public frmClientRepositorySummary(ref RepositoryInformation repositoryInfo, Form parent)
        {
            InitializeComponent();
            m_repositoryInfo = repositoryInfo;
            m_parent = parent;
            m_strOldName = RepositoryManager.Utilities.Utility.GetRepositoryName(repositoryInfo.Repository);
        }
        
        private void frmRepositorySummary_Load(object sender, EventArgs e)
        {
            RepositoryManager.Utilities.Utility.SetChildWindowPosition(m_parent, this);

            SetRepositoryProperties(ref m_repositoryInfo);

            // Must follow SetRepositoryProperties: filling the name box fires TextChanged, which
            // enables Apply while the box is still editable, so read-only repositories need Apply
            // turned off again here.
            if (RepositoryManager.Utilities.Utility.CheckRepoTreatedAsReadOnly(m_repositoryInfo.Repository))
            {
                this.txtRepoName.ReadOnly = true;
                this.btnApplyChanges.Enabled = false;
            }
        }
        
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        private bool SetRepositoryProperties(ref RepositoryInformation repositoryInfo)
        {
            if (repositoryInfo != null)
            {
                string displayName = "";
                // An empty name falls back to showing the location.
                if (repositoryInfo.Name == "")
                {
                    displayName = repositoryInfo.Location;
                }
                else
                {
                    displayName = repositoryInfo.Name;
                }
                txtRepoName.Text = displayName;

                if (!string.IsNullOrEmpty(repositoryInfo.Repository.Description))
                {
                    txtDescription.Text = repositoryInfo.Repository.Description;
                }
                
                // Locations longer than 72 characters get a vertical scroll bar in the multi-line
                // box.
                if (repositoryInfo.Location.Length > 72)
                {
                    txtLocation.ScrollBars = ScrollBars.Vertical;
                }
                txtLocation.Text = repositoryInfo.Location;
                lblNumComponentsValue.Text = repositoryInfo.NumComponents.ToString();
                lblNumBundlesValue.Text = repositoryInfo.NumBundles.ToString();
                txtSystemModels.Text = repositoryInfo.SystemModels;
                txtFormFactor.Text = repositoryInfo.LineOfBusiness;
                txtOSes.Text = repositoryInfo.OperatingSystems;
                if (repositoryInfo.UnAssignedComponents)
                {
                    lblUnassignedComponentValue.Text = "Yes";
                }
                else
                {
                    lblUnassignedComponentValue.Text = "No";
                }

                return true;
            }

            // With null input no control is filled and the designer placeholder texts remain.
            return false;
        }

        private void btnCompareRepos_Click(object sender, EventArgs e)
        {
            if (m_parent != null)
            {
                Dictionary<string, Interfaces.Applications.Objects.IRepository> reporsitories = 
                    RepositoryManager.Utilities.LoadedRepositories.Repositories;
                // Comparison needs at least two loaded repositories; otherwise only an information
                // message is shown.
                if (reporsitories.Count >= 2) //compare their differences
                {
                    frmSelectCompareRepositories selectCompareWin = new frmSelectCompareRepositories(m_parent,
                        RepositoryManager.Utilities.LoadedRepositories.Repositories, 
                        RepositoryManager.Utilities.LoadedRepositories.SelectedRepository);
                    selectCompareWin.ShowDialog();                        
                }
                else
                {
                    MessageBox.Show("Please load at least two repositories for comparison ...", "Load Repositories",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnApplyChanges_Click(object sender, EventArgs e)
        {
            // Only a name that differs from the original and already exists as a loaded repository
            // key blocks the apply.
            if (!CheckDuplicateName(txtRepoName.Text.Trim()))
            {
                m_repositoryInfo.Repository.Description = txtDescription.Text.Trim();
                if (m_strOldName != txtRepoName.Text.Trim())
                {
                    m_repositoryInfo.Repository.Name = txtRepoName.Text.Trim();
                    btnClose.DialogResult = DialogResult.OK;
                }
                else
                {
                    // Covers reverting a rename: original "A", apply "B" sets Name to B and OK;
                    // then apply "A" passes the duplicate check, writes A back because OK was set,
                    // and switches to Yes.
                    if (btnClose.DialogResult == DialogResult.OK)
                    {
                        m_repositoryInfo.Repository.Name = txtRepoName.Text.Trim();
                    }
                    btnClose.DialogResult = DialogResult.Yes;
                }
                // Stays disabled until the name box changes again; editing only the description
                // does not re-enable it.
                btnApplyChanges.Enabled = false;
            }
            else
            {
                MessageBox.Show("Please choose a unique name!", "Duplicate Name",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void txtRepoName_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only names keep Apply disabled; the read-only check stops a name change
            // from enabling it for read-only repositories.
            if (string.IsNullOrEmpty(txtRepoName.Text.Trim()))
            {
                btnApplyChanges.Enabled = false;
            }
            else
            {
                if (txtRepoName.ReadOnly == false)
                {
                    btnApplyChanges.Enabled = true;
                }
            }
        }

        private void frmRepositorySummary_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Whichever way the form closes, its result is the one Apply left on the Close button.
            DialogResult = btnClose.DialogResult;
        }

        /// <summary>
        /// Returns false for the original name even if it is a loaded key, so reapplying the same
        /// name is never rejected.
        /// </summary>
        private bool CheckDuplicateName(string strName)
        {
            if (strName == m_strOldName)
            {
                return false;
            }
            else
            {
                return RepositoryManager.Utilities.LoadedRepositories.Repositories.ContainsKey(strName);
            }
        }
    }
}
