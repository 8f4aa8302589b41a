/*
 * Downloads a caller-supplied set of file assets asynchronously and tracks how each one ends. The
 * caller hands over an asset-to-destination map with SetListOfDownloadFiles and sets the expected
 * total separately with SetTotalDownloads. Then DownloadFiles creates a Downloader, subscribes to
 * its completion and state events, and starts one download per entry. Each completion raises the
 * finished count, records failures per asset and in FailedFiles, and notifies listeners with a
 * DownloadStatus. Retry and Ignore then act on the recorded failures, and the callbacks, Retry and
 * Ignore all take a lock on the instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using DownloadManager;
using ObteRel;
using Interfaces.Applications.Objects;
using RollingLog;


namespace LinuxDownloadManager
{
    public class LinuxDownloadManager : IDownloadManager
    {
        private Downloader m_downloader;
        /// <summary>
        /// Maps each asset to its destination, which may be a file path or a directory. This is the
        /// caller's own dictionary, and Retry looks assets up in it.
        /// </summary>
        private Dictionary<IFileAsset, string> m_hashListOfDownloadFiles;
        private int m_iTotalDownloads = 0;
        private int m_iCurrentDownloads = 0;
        private bool m_bError = false;
        private string m_strErrorMsg = null;

        private ProtocolPolicy m_protocolPolicy;

        DownloadCompletedDelegate FileDownloadCompletedDelegate;
        DownloadCancelledDelegate DownloadCancelledCBDelegate;
        DownloadCompletedDelegate DownloadCompletedCBDelegate;
        internal event DownloadCompletedDelegate FileDownloadCompleted
        {
            add { FileDownloadCompletedDelegate += value; }
            remove { FileDownloadCompletedDelegate -= value; }
        }
        internal event DownloadCancelledDelegate DownloadCancelled
        {
            add { DownloadCancelledCBDelegate += value; }
            remove { DownloadCancelledCBDelegate -= value; }
        }

        /// <summary>
        /// Failed assets awaiting a Retry or Ignore decision, each with its latest failure message.
        /// </summary>
        Dictionary<IFileAsset, string> m_dicErrors = new Dictionary<IFileAsset, string>();
        /// <summary>
        /// Links each started download's token back to its asset so the completion handler can
        /// record failures per asset. Token defines no equality, so lookups match the exact token
        /// object the Downloader returned. Entries stay after completion, and each Retry adds
        /// another.
        /// </summary>
        Dictionary<Token, IFileAsset > m_dicComponentTokens = new Dictionary<Token, IFileAsset>();
        /// <summary>
        /// Source paths of every failed completion in arrival order, so a file that fails twice
        /// appears twice.
        /// </summary>
        private List<string> _failedFiles = new List<string>();
        public LinuxDownloadManager(ProtocolPolicy policy)
        {
            m_protocolPolicy = policy;
        }

        public void DownloadFiles()
        {
            // With no policy given, a default ProtocolPolicy with every protocol and the default
            // retry count is used.
            if (m_protocolPolicy == null)
            {
                m_protocolPolicy = new ProtocolPolicy();
            }
            // Each call builds a fresh Downloader, and CancelDownload and Retry use the last one
            // built, so DownloadFiles must run before them.
            m_downloader = new Downloader(m_protocolPolicy, new Secure());

            m_downloader.FileDownloadCompleted += new DownloadFileCompletedDelegate(m_downloader_FileDownloadCompleted);
            m_downloader.DownloadStateChangedEvent += new DownloadStateChangedDelegate(m_downloader_DownloadStateChangedEvent);

            foreach (KeyValuePair<IFileAsset, string> hashListOfDownloadFile in m_hashListOfDownloadFiles)
            {
                Token downloadToken = null;
                string strSource = hashListOfDownloadFile.Key.FullPath;
                string fileName = Path.GetFileName(strSource);
                string strDestination = hashListOfDownloadFile.Value;
                // A destination whose last segment is empty, such as a directory path ending in a
                // separator, gets the source file name appended so the download lands on a file
                // path.
                if (string.IsNullOrEmpty(Path.GetFileName(strDestination)))
                {
                    strDestination = strDestination + Path.DirectorySeparatorChar + fileName;
                }
                downloadToken = m_downloader.DownloadFileAsync(strSource, strDestination);
                m_dicComponentTokens.Add(downloadToken, hashListOfDownloadFile.Key);
            }
        }

        public List<string> FailedFiles
        {
            get
            {
                return _failedFiles;
            }
        }

        void m_downloader_DownloadStateChangedEvent(Token token)
        {
            // Cancellation callbacks are started with BeginInvoke, so this handler returns without
            // waiting for them.
            lock (this)
            {
                if (token.Result == Result.Cancelled && DownloadCancelledCBDelegate != null)
                {
                    DownloadCancelledCBDelegate.BeginInvoke(null, null);
                }
            }
        }

        /// <summary>
        /// The total is not derived from the download list; callers supply it, and Retry adds one
        /// per retried file so CurrentDownloads can still reach it.
        /// </summary>
        public void SetTotalDownloads(int iFilesCount)
        {
            m_iTotalDownloads = iFilesCount;
        }

        public void SetCurrentDownloads(int iFilesCount)
        {
            m_iCurrentDownloads = iFilesCount;
        }

        public void SetError(bool bError)
        {
            m_bError = bError;
        }

        public void SetErrorMessage(string strError)
        {
            m_strErrorMsg = strError;
        }

        public void SetListOfDownloadFiles(Dictionary<IFileAsset, string> hashListOfDownloadFiles)
        {
            m_hashListOfDownloadFiles = hashListOfDownloadFiles;
        }

        public Dictionary<IFileAsset, string> GetListOfDownloadFiles()
        {
            return m_hashListOfDownloadFiles;
        }

        void m_downloader_FileDownloadCompleted(Token token)
        {
            IStatus status = null;
            lock (this)
            {
                try
                {
                    // Counts every completion, failed or not; re-entering the property's lock is
                    // fine because Monitor locks are reentrant.
                    SetCurrentDownloads(CurrentDownloads + 1);
                    // A download counts as failed when its result is Error or Failure, or when no
                    // file exists at the destination, whatever the result.
                    if (token.Result == Result.Error || token.Result == Result.Failure || false == File.Exists(token.DestinationPath))
                    {
                        status = new DownloadStatus(eStatus.Failed, token.Message);
                        m_bError = true;
                        m_strErrorMsg = token.Message;
                        if (m_dicComponentTokens.ContainsKey(token))
                        {
                            IFileAsset componentRef = m_dicComponentTokens[token];
                            // An asset may hold only one entry here. Retry and Ignore remove it,
                            // and a second failure while the entry is still present replaces
                            // its message.
                            m_dicErrors[componentRef] = token.Message;
                        }
                        // FailedFiles keeps every failure, including ones later retried or
                        // ignored, unlike Errors.
                        _failedFiles.Add(token.SourcePath);
                    }
                    else
                    {
                        status = new DownloadStatus(eStatus.Success, token.Message);
                        // A success clears the error flag and message, so CheckError reflects only
                        // the latest completion. For example, a failure followed by a success
                        // leaves CheckError false while Errors still holds one entry.
                        m_bError = false;
                        m_strErrorMsg = "";
                    }
                }
                finally
                {
                    // The finally block notifies listeners even if the try block throws, and in
                    // that case status may still be null.
                    if (FileDownloadCompletedDelegate != null)
                    {
                        // The internal listener is called directly, so an exception from it skips
                        // the public subscribers below.
                        FileDownloadCompletedDelegate(status);
                    }

                    // Public subscribers are called one at a time from a local copy, and each
                    // exception is logged and swallowed so the remaining subscribers still run.
                    DownloadCompletedDelegate CompletedCBDelegate = DownloadCompletedCBDelegate;
                    if (CompletedCBDelegate != null)
                    {
                        foreach (Delegate del in CompletedCBDelegate.GetInvocationList())
                        {
                            DownloadCompletedDelegate currentDelegate = (DownloadCompletedDelegate)del;
                            try
                            {
                                currentDelegate(status);
                            }
                            catch (Exception ex)
                            {
                                RollingTrace.TraceError(ex.Message);
                            }
                        }
                    }

                }
            }
        }

        public void CancelDownload()
        {
            m_downloader.Cancel();
        }

        public event DownloadCompletedDelegate DownloadCompleted
        {
            add { DownloadCompletedCBDelegate += value; }
            remove { DownloadCompletedCBDelegate -= value; }
        }

        public int TotalDownloads
        {
            get
            {
                lock (this)
                {
                    return m_iTotalDownloads;
                }
            }
        }

        public int CurrentDownloads
        {
            get
            {
                lock (this)
                {
                    return m_iCurrentDownloads;
                }
            }
        }

        public bool CheckError
        {
            get
            {
                return m_bError;
            }
        }

        public string GetLastErrorMessage()
        {
            return m_strErrorMsg;
        }
        /// <summary>
        /// Returns the live dictionary, so callers see entries disappear after Retry or Ignore.
        /// </summary>
        public Dictionary<IFileAsset, string> Errors
        {
            get
            {
                return m_dicErrors;
            }
        }

        /// <summary>
        /// Restarts one failed asset: it raises the total by one, builds the destination the same
        /// way DownloadFiles does, starts a new download and drops the asset's error entry. The
        /// asset must be a key in the download list, or the lookup throws KeyNotFoundException.
        /// </summary>
        public void Retry(IFileAsset component)
        {
            lock (this)
            {
                SetTotalDownloads(TotalDownloads + 1);
                string strSource = component.FullPath;
                string strDestination = m_hashListOfDownloadFiles[component];
                if (string.IsNullOrEmpty(Path.GetFileName(strDestination)))
                {
                    strDestination = strDestination + Path.DirectorySeparatorChar + Path.GetFileName(strSource);
                }
                Token downloadToken = m_downloader.DownloadFileAsync(strSource, strDestination);
                m_dicComponentTokens.Add(downloadToken, component);
                // The error entry goes as soon as the retry starts; a new failure adds it back
                // through the completion handler.
                m_dicErrors.Remove(component);
            }
        }

        /// <summary>
        /// Drops the asset's error entry without downloading again, leaving FailedFiles and the
        /// counters unchanged.
        /// </summary>
        public void Ignore(IFileAsset component)
        {
            lock (this)
            {
                if (m_dicErrors.ContainsKey(component))
                {
                    m_dicErrors.Remove(component);
                }
            }
        }
    }

    /// <summary>
    /// Immutable outcome passed to completion listeners; the one-argument constructor uses an empty
    /// message.
    /// </summary>
    class DownloadStatus : IStatus
    {

        public DownloadStatus(eStatus status)
        {
            Init(status, "");
        }

        public DownloadStatus(eStatus status, string strMessage)
        {
            Init(status, strMessage);
        }

        void Init(eStatus status, string strMessage)
        {
            Status = status;
            Message = strMessage;
        }

        public eStatus Status
        {
            get;
            private set;
        }

        public string Message
        {
            get;
            private set;
        }
    }
}
