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
        /// The download managers of DownloadManager and LinuxDownloadManager count every outcome
        /// among CurrentDownloads, a failed file included. RepositoryController's receivers (the
        /// save's, the download to a folder's) count a failed file there only once it is retried or
        /// ignored, but one that ended Cancelled, as a refused signature does, at once while
        /// listing it in Errors too, and once more when it is retried or ignored: those second
        /// counts are kept in m_iCountedTwice.
        /// </summary>
        private readonly bool m_bFailuresCountedLater;
        private int m_iCountedTwice;
        private Form m_parent;

        public frmDownload(IDownloadManager downloadManager, eDownloadOptions options, IRepository repository, Form parent)
        {
            InitializeComponent();
            m_downloadManager = downloadManager;
            m_bFailuresCountedLater = downloadManager is RepositoryController.Receivers.ImportExportReceiver || downloadManager is RepositoryController.Commands.Save;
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
        /// Shows "n of m files". Once every file has finished, the failed ones are listed and the
        /// user retries, ignores or gives them up. The dialog closes with OK when no failure is
        /// left but those ignored.
        /// </summary>
        private void UpdateProgress()
        {
            int iTotal = m_downloadManager.TotalDownloads;
            int iCurrent = Math.Min(m_downloadManager.CurrentDownloads, iTotal);
            progressBar.Maximum = Math.Max(iTotal, 1);
            progressBar.Value = iCurrent;
            lblProgress.Text = String.Format("Downloaded {0} of {1} file(s)", iCurrent, iTotal);
            if (FinishedCount() < iTotal)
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
            foreach (IFileAsset file in lstFailed)
            {
                if (m_bFailuresCountedLater && EndedCancelled(m_downloadManager.Errors[file]))
                {
                    m_iCountedTwice++;
                }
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
            progressTimer.Start();
        }

        /// <summary>
        /// The files that have finished, each once, whether the manager counts it among
        /// CurrentDownloads, lists it in Errors, or both. A retried file is unfinished again; the
        /// download managers raise TotalDownloads for it.
        /// </summary>
        private int FinishedCount()
        {
            int iFinished = m_downloadManager.CurrentDownloads - m_iCountedTwice;
            if (m_bFailuresCountedLater)
            {
                iFinished += m_downloadManager.Errors.Values.Count(strError => !EndedCancelled(strError));
            }
            return iFinished;
        }

        /// <summary>
        /// Whether a failed file ended Cancelled rather than failed, by the words of its error: a
        /// refused signature or root certificate, or a cancelled download.
        /// </summary>
        private static bool EndedCancelled(string strError)
        {
            string strLower = strError.ToLower();
            return strLower.Contains("signature") || strLower.Contains("root ca") || strLower.Contains("cancel");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            progressTimer.Stop();
            m_downloadManager.CancelDownload();
            DialogResult = DialogResult.Cancel;
        }
    }
}
