/*
 * Runs a two-page wizard that imports bundles into another repository. The sources page fills the
 * shared ImportData; Next then loads that source's bundles into ImportData.Bundles and shows the
 * bundles page. Finish runs AddBundlesToRepository on a BackgroundWorker behind a modal PleaseWait
 * window. The wizard's result is set to OK only when that call succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.CreateRepositoryWizard
{
    /// <summary>
    /// Wizard that adds bundles of a source repository to ImportData.SelectedRepository: the
    /// source page loads the source, the bundles page picks from it.
    /// </summary>
    public partial class frmImportBundles : Form, IWizard
    {
        private ctrlSelectSources m_ctrlSelectSources;
        private ctrlSelectBundlesList m_ctrlSelectBundles;
        /// <summary>
        /// Used as given, with no null fallback; both pages receive this same instance.
        /// </summary>
        private ImportData m_importData;
        private Form m_parent;
        private string m_strMessage = "";
        private PleaseWait waitWindow;

        /// <summary>
        /// Raised when Next leaves the sources page; a handler that sets Cancel keeps that page
        /// showing with Next disabled.
        /// </summary>
        public event ButtonPressedDelegate NextButtonPressed;

        public frmImportBundles(Form parent, ref ImportData repData)
        {
            InitializeComponent();
            m_parent = parent;
            m_importData = repData;
            m_ctrlSelectSources = new ctrlSelectSources(ref m_importData, this);
            m_ctrlSelectBundles = new ctrlSelectBundlesList(ref m_importData, this);
        }

        private void frmImportBundles_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
            // Starts on the sources page with Back disabled; ShowPage handles every later switch.
            ctrlPanel.Controls.Add(m_ctrlSelectSources);
            btnSelectRepository.BackColor = Color.White;
            btnBack.Enabled = false;
        }

        private void ShowPage(UserControl page, Button pageButton, Button otherButton)
        {
            // Only one page is shown at a time, so the panel is emptied before the new page goes
            // in and the two step buttons swap highlight.
            ctrlPanel.Controls.Clear();
            ctrlPanel.Controls.Add(page);
            pageButton.BackColor = Color.White;
            otherButton.BackColor = otherButton.Parent.BackColor;
            // Back and Finish belong only to the bundles page, the second of the two.
            btnBack.Enabled = (page == m_ctrlSelectBundles);
            btnNext.Text = (page == m_ctrlSelectBundles) ? "&Finish" : "&Next >";
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (ctrlPanel.Controls[0] is ctrlSelectSources)
            {
                CancelEventArgs cancelEventArgs = new CancelEventArgs();
                if (NextButtonPressed != null)
                {
                    NextButtonPressed(cancelEventArgs);
                    if (cancelEventArgs.Cancel)
                    {
                        btnNext.Enabled = false;
                        return;
                    }
                }
                // The source's bundles, from which the bundles page picks the most recent and
                // custom ones; it reloads its list when it sees DirtyFlag.
                string strError = "";
                // A fresh list each time, so going back and choosing another source lists only
                // that source's bundles.
                m_importData.Bundles = new List<IBundle>();
                // An empty SearchFilters, so no filter narrows the search.
                BundleOperations.GetBundlesForRepository(new SearchFilters(), m_importData.Repository, ref m_importData.Bundles, ref strError);
                m_importData.DirtyFlag = true;
                btnSelectRepository.Image = Properties.Resources.Check;
                ShowPage(m_ctrlSelectBundles, btnSelectBundles, btnSelectRepository);
                return;
            }
            // Reached only from the bundles page; the modal wait window blocks until the worker
            // closes it, and the wizard stays open on failure.
            waitWindow = new PleaseWait(m_parent);
            waitWorker.RunWorkerAsync(waitWindow);
            if (waitWindow.ShowDialog() == DialogResult.OK)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Error while importing bundles - " + m_strMessage, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Going back removes the check so the source step no longer shows as done.
            btnSelectRepository.Image = null;
            ShowPage(m_ctrlSelectSources, btnSelectRepository, btnSelectBundles);
        }

        private void waitWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; btnNext_Click reads m_strMessage only after ShowDialog
            // returns.
            bool bImported = RepositoryOperations.AddBundlesToRepository(m_importData.SelectedBundles, m_importData.SelectedRepository, ref m_strMessage);
            WaitWindowCloseDelegate closeWorkerDelegate = new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            // Invoke closes the wait window on the UI thread and hands it bImported as the result.
            this.Invoke(closeWorkerDelegate, new object[] { waitWindow, bImported });
        }

        public void EnableNextButton(bool bEnable)
        {
            btnNext.Enabled = bEnable;
        }

        public void EnableBackButton(bool bEnable)
        {
            btnBack.Enabled = bEnable;
        }

        public void EnableCancelButton(bool bEnable)
        {
            btnCancel.Enabled = bEnable;
        }

        public void SetTitle(string strTitle)
        {
            // Only the banner label changes; the window caption keeps its designer text.
            lblTitle.Text = strTitle;
        }
    }
}
