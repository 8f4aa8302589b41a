using System;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Progress dialog over a download manager whose downloads are already running. It closes with
    /// OK when every download finished without error, Abort when some failed, Cancel when the user
    /// cancelled.
    /// </summary>
    public partial class frmDownload : Form
    {
        private IDownloadManager m_downloadManager;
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
        /// Shows "n of m files" and closes once the count of finished downloads reaches the total.
        /// </summary>
        private void UpdateProgress()
        {
            int iTotal = m_downloadManager.TotalDownloads;
            int iCurrent = Math.Min(m_downloadManager.CurrentDownloads, iTotal);
            progressBar.Maximum = Math.Max(iTotal, 1);
            progressBar.Value = iCurrent;
            lblProgress.Text = String.Format("Downloaded {0} of {1} file(s)", iCurrent, iTotal);
            if (iCurrent < iTotal)
            {
                return;
            }
            progressTimer.Stop();
            if (m_downloadManager.Errors.Count > 0)
            {
                MessageBox.Show("The following file(s) could not be downloaded:\r\n" + String.Join("\r\n", m_downloadManager.FailedFiles.ToArray()) +
                    "\r\n\r\n" + m_downloadManager.GetLastErrorMessage(), "Download Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Abort;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            progressTimer.Stop();
            m_downloadManager.CancelDownload();
            DialogResult = DialogResult.Cancel;
        }
    }
}
