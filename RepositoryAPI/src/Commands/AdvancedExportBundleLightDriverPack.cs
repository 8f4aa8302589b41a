/*
 * Exports file assets to a target directory on a background STA thread through
 * ImportExportReceiver, and exposes that receiver as an IDownloadManager so callers can watch and
 * steer the downloads. Execute starts the thread; ExecuteThread fails at once when no target is
 * given and otherwise stores the receiver's result in executeStatus. GetProgress reads that
 * status: on a failure it deletes the target directory and reports the error, and otherwise it
 * returns the receiver's current download message. Most IDownloadManager members simply forward to
 * the receiver, and the receiver's DownloadCompleted event is raised again from this object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RepositoryController.Objects;
using Interfaces.Applications.Objects;
using Interfaces.Applications;
using DownloadManager;
using Utilities;
using RepositoryManager.Utilities;
using RollingLog;

namespace RepositoryAPI.Commands
{
    public class AdvancedExportBundleLightDriverPack : IAdvancedCommand, IDownloadManager
    {
        /// <summary>
        /// Does the actual export and keeps the download bookkeeping; the constructor creates it,
        /// sets its report title and attaches a DownloadCompleted handler.
        /// </summary>
        RepositoryController.Receivers.ImportExportReceiver impExpReceiver;
        public Thread loadThread;
        /// <summary>
        /// all files to be downloaded
        /// </summary>
        Dictionary<IFileAsset, string> m_hashListOfFiles;

        /// <summary>
        /// if there are target directory errors, progress in rhs corner shows the error
        /// </summary>
        private string m_strTarget;

        /// <summary>
        /// download manager object to use all the underlying functionalities implemented in download manager
        /// </summary>
        DownloadManager.DownloadManager m_downloadmanager;

        /// <summary>
        /// Null until ExecuteThread finishes or fails early; GetProgress treats only a Failure
        /// status as an error.
        /// </summary>
        IStatus executeStatus;

        /// <summary>
        /// Copied to the receiver when the thread starts running, so it must be set before Execute.
        /// </summary>
        public object ParentWindow;

        #region IDownloadManager properties

        public AdvancedExportBundleLightDriverPack(string strTarget)
        {           
            m_downloadmanager = new DownloadManager.DownloadManager(null);
            m_strTarget = strTarget;
            impExpReceiver = new RepositoryController.Receivers.ImportExportReceiver();
            impExpReceiver.ReportTitle = "Export to Light Weight Deployment Scripts";
            impExpReceiver.DownloadCompleted += new DownloadCompletedDelegate(impExpReceiver_DownloadCompleted);
            loadThread = new Thread(ExecuteThread);
            // The worker thread runs in a single-threaded apartment, which has to be set before
            // Start.
            loadThread.SetApartmentState(ApartmentState.STA);
        }

        void impExpReceiver_DownloadCompleted(IStatus status)
        {
            // The event is raised on a thread pool thread for each subscriber, so the receiver's
            // thread is not held up.
            DownloadCompleted.BeginInvokeEach(status);
        }

        /// <summary>
        /// Always returns a new, empty list.
        /// </summary>
        public List<string> FailedFiles { get { return new List<string>(); } }
        /// <summary>
        /// Returns this object, which implements IDownloadManager by forwarding to the receiver.
        /// </summary>
        public IDownloadManager DownloadManager { get { return this; } }
        #endregion

        #region Events

        #endregion

        private void ExecuteThread()
        {
            impExpReceiver.ParentWindow = ParentWindow;
            // A null or empty target ends the thread with a Failure status, which GetProgress then
            // reports.
            if (string.IsNullOrEmpty(m_strTarget))
            {
                executeStatus = new CommandStatus(eStatus.Failure,
                                               "Error creating output directory or no output directory specified");
                return;
            }

            executeStatus = impExpReceiver.ExportFileAssetsToDiscExec(m_strTarget);

        }

        public IStatus ExecuteStatus { get { return executeStatus; } }

        #region IAdvancedCommand Implementation

        /// <summary>
        /// starts execution of thread for download components
        /// </summary>
        public IStatus Execute()
        {
            loadThread.Start();
            return new CommandStatus(eStatus.Success, "Download components started.");
        }

        public Interfaces.Applications.Objects.IStatus AlternateAction()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// cancels the download if user presses cancel or if download cancelled from command manager
        /// </summary>
        public IStatus Cancel()
        {
            // The receiver is told to stop first; the thread is then aborted if it is still
            // running, without waiting for it to finish.
            impExpReceiver.CancelDownload();

            if (loadThread.IsAlive)
            {                
                loadThread.Abort();
            }

            return new CommandStatus(eStatus.Failure, "Download components has been cancelled");
        }

        /// <summary>
        /// deletes the output directory
        /// </summary>
        public IStatus Undo()
        {
            // Deletion errors are only logged, and Undo still reports Success.
            if (Directory.Exists(m_strTarget))
                try
                {
                    Utilities.FileIOOperations.DeleteReadFilesAndDir(m_strTarget);
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Error deleting output directory: " + ex.Message);
                }
            return new CommandStatus(eStatus.Success);
        }
        #endregion

        #region Methods

        public IProgress GetProgress()            
        {
            if (executeStatus != null && executeStatus.Status == eStatus.Failure)
            {
                // Every poll while the status is Failure tries to delete the target; once the
                // directory is gone, the Exists check makes later polls skip the delete.
                if (Directory.Exists(m_strTarget))
                    try
                    {
                        Utilities.FileIOOperations.DeleteReadFilesAndDir(m_strTarget);
                    }
                    catch (Exception ex)
                    {
                        RollingTrace.TraceError("Error deleting output directory: " + ex.Message);
                    }
                IStatus fail = new CommandStatus(eStatus.Failure, executeStatus.Message);
                return new Progress(fail);
            }
            else
            {
                // Before the thread sets executeStatus, or after a result that is not a failure,
                // progress comes entirely from the receiver.
                return impExpReceiver.GetCurrentDownloadMessage();
            }
        }

        public Interfaces.Applications.Objects.IReport GetReport()
        {
            return impExpReceiver.GetSaveReport();
        }

        public bool CheckError
        {
            get
            {
                return impExpReceiver.CheckError;
            }
        }

        public string GetLastErrorMessage()
        {
            return impExpReceiver.GetLastErrorMessage();
        }

        public void SetCurrentDownloads(int iFilesCount)
        {
            impExpReceiver.SetCurrentDownloads(iFilesCount);
        }

        public void SetError(bool bError)
        {
            impExpReceiver.SetError(bError);
        }

        public void SetErrorMessage(string strError)
        {
            impExpReceiver.SetErrorMessage(strError);
        }

        public void SetListOfDownloadFiles(Dictionary<IFileAsset, string> hashListOfDownloadFiles)
        {
            // The same dictionary is kept here for GetListOfDownloadFiles and is also handed to
            // the receiver.
            m_hashListOfFiles = hashListOfDownloadFiles;
            impExpReceiver.SetListOfDownloadFiles(hashListOfDownloadFiles);
        }

        public Dictionary<IFileAsset, string> GetListOfDownloadFiles()
        {
            return m_hashListOfFiles;
        }

        public void CancelDownload()
        {
            impExpReceiver.CancelDownload();
        }

        public int TotalDownloads
        {
            get { return impExpReceiver.TotalDownloads; }
        }

        public int CurrentDownloads
        {
            get { return impExpReceiver.CurrentDownloads; }
        }

        public void Ignore(IFileAsset component)
        {
            impExpReceiver.Ignore(component);
        }

        public Dictionary<IFileAsset, string> Errors
        {
            get { return impExpReceiver.Errors; }
        }

        public void Retry(IFileAsset component)
        {
            impExpReceiver.Retry(component);
        }

        /// <summary>
        /// Raised again by impExpReceiver_DownloadCompleted when the receiver raises its own
        /// DownloadCompleted.
        /// </summary>
        public event DownloadCompletedDelegate DownloadCompleted;      

        #endregion
    }
}
