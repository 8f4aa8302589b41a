using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Progress dialog over a download manager whose downloads are already running. It closes with
    /// OK when every download finished without error or the failed ones were ignored, Abort when
    /// the user gave up failed ones, Cancel when the user cancelled.
    /// </summary>
    public partial class frmDownload : Form
    {
        private IDownloadManager m_downloadManager;
        private readonly List<IFileAsset> m_lstIgnored = new List<IFileAsset>();

        /// <summary>
        /// The finished count when the awaited downloads began, and how many they are (-1: all).
        /// </summary>
        private int m_iMark;
        private int m_iAwaited = -1;
        private Form m_parent;

        public frmDownload(IDownloadManager downloadManager, eDownloadOptions options, IRepository repository, Form parent)
        {
            InitializeComponent();
            m_downloadManager = downloadManager;
            m_parent = parent;
            switch (options)
            {
                case eDownloadOptions.SaveRepository:
                    this.Text = "Saving Repository";
                    break;
                case eDownloadOptions.ExportDeploymentPack:
                    this.Text = "Exporting Deployment Pack";
                    break;
                default:
                    this.Text = "Downloading Components";
                    break;
            }
            if (repository != null)
            {
                this.Text += " - " + Utility.GetRepositoryName(repository);
            }
        }

        private void frmDownload_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
            UpdateProgress();
        }

        private void progressTimer_Tick(object sender, EventArgs e)
        {
            UpdateProgress();
        }

        /// <summary>
        /// Shows "n of m files". A file that failed counts as finished, whether or not the manager
        /// also counts it among CurrentDownloads; once the awaited files have finished, the failed
        /// ones are listed and the user retries, ignores or gives them up. The dialog closes with
        /// OK when no failure is left but those ignored.
        /// </summary>
        private void UpdateProgress()
        {
            int iTotal = m_downloadManager.TotalDownloads;
            int iCurrent = Math.Min(m_downloadManager.CurrentDownloads, iTotal);
            progressBar.Maximum = Math.Max(iTotal, 1);
            progressBar.Value = iCurrent;
            lblProgress.Text = String.Format("Downloaded {0} of {1} file(s)", iCurrent, iTotal);
            if (FinishedCount() - m_iMark < (m_iAwaited < 0 ? iTotal : m_iAwaited))
            {
                return;
            }
            progressTimer.Stop();
            List<IFileAsset> lstFailed = m_downloadManager.Errors.Keys.Where(file => !m_lstIgnored.Contains(file)).ToList();
            if (lstFailed.Count == 0)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            DialogResult answer = MessageBox.Show("The following file(s) could not be downloaded:\r\n" + String.Join("\r\n", lstFailed.Select(file => file.FullPath).ToArray()) +
                "\r\n\r\n" + m_downloadManager.GetLastErrorMessage(), "Download Failure", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
            if (answer == DialogResult.Abort)
            {
                DialogResult = DialogResult.Abort;
                return;
            }
            int iBefore = FinishedCount();
            foreach (IFileAsset file in lstFailed)
            {
                if (answer == DialogResult.Retry)
                {
                    m_downloadManager.Retry(file);
                }
                else
                {
                    m_downloadManager.Ignore(file);
                    m_lstIgnored.Add(file);
                }
            }
            if (answer == DialogResult.Retry)
            {
                // From now on the retried files are awaited.
                m_iMark = FinishedCount();
                m_iAwaited = lstFailed.Count;
            }
            else
            {
                // The ignored files stay finished.
                m_iMark += FinishedCount() - iBefore;
            }
            progressTimer.Start();
        }

        private int FinishedCount()
        {
            return m_downloadManager.CurrentDownloads + m_downloadManager.Errors.Count;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            progressTimer.Stop();
            m_downloadManager.CancelDownload();
            DialogResult = DialogResult.Cancel;
        }
    }
}
