/*
 * Exports a collection of file assets to a target directory on a background thread and exposes
 * that work through the download-manager interface. Every manager call is forwarded to an
 * ImportExportReceiver. The constructor builds the receiver, gives it the size table and
 * subscribes to its completion event. It also returns a fresh DownloadManager to the caller
 * through the ref parameter. Execute starts the thread and returns at once, so the result appears
 * later in ExecuteStatus, and the receiver's completion is re-raised as DownloadCompleted.
 */
using System;
using Utilities;
using RollingLog;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;
using DownloadManager;
using System.Threading;

using System.Collections.Generic;

namespace RepositoryController.Commands {
    public class AdvancedComponentDownload : IAdvancedCommand, IDownloadManager {
        private ImportExportReceiver impExpReceiver;
        public Thread loadThread;
        private ICollection<IFileAsset> m_lstfiles;
        string m_strTarget;
        private IStatus executeStatus;
        private DownloadManager.DownloadManager m_downloadmanager;
        public object ParentWindow;
        /// <summary>
        /// Returns this object, so callers that use the property reach the receiver-backed methods
        /// below, not the internal DownloadManager.
        /// </summary>
        public IDownloadManager DownloadManager {
            get { 
                return this;
            }
        }

        public AdvancedComponentDownload(string strTargetDir, ICollection<IFileAsset> lstFileAssets, ref IDownloadManager downloadManager, System.Data.DataTable dtSizeTable) {
            m_downloadmanager = new DownloadManager.DownloadManager(null);
            // The caller's variable is replaced with the internal DownloadManager, not with this
            // object, and any value passed in is discarded.
            downloadManager = m_downloadmanager;
            m_lstfiles = lstFileAssets;
            m_strTarget = strTargetDir;
            impExpReceiver = new ImportExportReceiver();
            impExpReceiver.SizeTable = dtSizeTable;
            impExpReceiver.DownloadCompleted += impExpReceiver_DownloadCompleted;
            // The thread is only created here. A .NET Thread can be started once, so a second
            // Execute on the same instance throws ThreadStateException.
            loadThread = new Thread(ExecuteThread);
        }

        void impExpReceiver_DownloadCompleted(IStatus status) {
            // Passes the receiver's final status on to the subscribers of DownloadCompleted.
            DownloadCompleted.BeginInvokeEach(status);
        }

        void ExecuteThread() {
            // ParentWindow is read when the thread runs, not at construction, so it must be
            // assigned before Execute.
            impExpReceiver.ParentWindow = ParentWindow;
            // executeStatus stays null until the export call returns, so ExecuteStatus gives null
            // while the download is running.
            executeStatus = impExpReceiver.ExportFileAssetsToDiscExec(m_strTarget, m_lstfiles, m_downloadmanager);
        }

        public IStatus ExecuteStatus {
            get {
                return executeStatus;
            }
        }

        public IStatus Execute() {
            loadThread.Start();
            // SUCCESS here means only that the thread was started; the outcome comes later through
            // ExecuteStatus, GetProgress and DownloadCompleted.
            return new CommandStatus(eStatus.SUCCESS, "Download components started.");
        }
        public IStatus AlternateAction() {
            throw new NotSupportedException();
        }

        public IStatus Cancel() {
            impExpReceiver.CancelDownload();
            // Reports FAILURE whether or not the receiver actually had a download to stop.
            return new CommandStatus(eStatus.FAILURE, "Download components has been cancelled");

        }
        public IStatus Undo() {
            // Performs no action and always reports success.
            return new CommandStatus(eStatus.SUCCESS);
        }
        public IProgress GetProgress() {
            return impExpReceiver.GetCurrentDownloadMessage();
        }
        public IReport GetReport() {
            return impExpReceiver.GetSaveReport();
        }

        public bool CheckError {
            get {
                return impExpReceiver.CheckError;
            }
        }

        public string GetLastErrorMessage() {
            return impExpReceiver.GetLastErrorMessage();
        }

        public void SetCurrentDownloads(int iFilesCount) {
            impExpReceiver.SetCurrentDownloads( iFilesCount);
        }

        public void SetError(bool bError) {
            impExpReceiver.SetError( bError);
        }

        public void SetErrorMessage(string strError) {
            impExpReceiver.SetErrorMessage( strError);
        }

        public void SetListOfDownloadFiles(Dictionary<IFileAsset, string> hashListOfDownloadFiles) {
            impExpReceiver.SetListOfDownloadFiles( hashListOfDownloadFiles);
        }

        public void CancelDownload() {
            impExpReceiver.CancelDownload();
        }

        public int TotalDownloads {
            get {
                return impExpReceiver.TotalDownloads;
            }
        }

        public int CurrentDownloads {
            get {
                return impExpReceiver.CurrentDownloads;
            }
        }

        public void Ignore(IFileAsset component) {
            impExpReceiver.Ignore( component);
		}

        public Dictionary<IFileAsset, string> Errors {
            get {
                return impExpReceiver.Errors;
            }
        }

        public void Retry(IFileAsset component) {
             impExpReceiver.Retry( component);
		}

        public event DownloadCompletedDelegate DownloadCompleted;

        public List<string> FailedFiles {
            get {
                // A new empty list is built on each read; per-file failures are exposed through
                // Errors instead.
                return new List<string>();
            }
        }
    }
}
