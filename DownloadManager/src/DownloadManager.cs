/*
 * Downloads a list of file assets, each mapped to a destination path, through one Downloader and
 * reports each result. SetListOfDownloadFiles must come before DownloadFiles, which creates the
 * Downloader, queues every asset and keeps a token-to-asset map. Retry and CancelDownload need
 * that Downloader, so they only work after DownloadFiles. Completion callbacks arrive on pool
 * threads. They update the counters, error state and per-asset errors under lock(this), then raise
 * the completion events. Retry re-queues one failed asset and Ignore drops its error entry.
 */
using System.Collections.Generic;
using System;
using System.IO;
using Interfaces.Applications.Objects;
using ObteRel;
using RollingLog;

namespace DownloadManager
{
    public class DownloadManager : IDownloadManager
    {
		Downloader m_downloader;
        Dictionary<IFileAsset, string> m_hashListOfDownloadFiles;
        int m_iTotalDownloads;
        int m_iCurrentDownloads;
        bool m_bError;
        string m_strErrorMsg;

        /// <summary>
        /// Copied to the shared Secure object only inside DownloadFiles, so it must be set before
        /// that call.
        /// </summary>
        public bool DisableFileSecurityWarning = false;

        ProtocolPolicy m_protocolPolicy = null;

        Dictionary<IFileAsset, string> m_dicErrors = new Dictionary<IFileAsset, string>();
        Dictionary<Token, IFileAsset> m_dicComponentTokens = new Dictionary<Token, IFileAsset>();

        /// <summary>
        /// Passed to the Downloader, which uses it during copies; its warnings are read back
        /// through DownloadHasWarnings and FileCertWarnings.
        /// </summary>
        Secure m_secureFunction = new Secure();
        internal event DownloadCompletedDelegate FileDownloadCompleted;

        internal event DownloadCancelledDelegate DownloadCancelled;


        public bool DownloadHasWarnings
        {
            get { return m_secureFunction.HasWarnings; }
        }

        public Dictionary<string, string> FileCertWarnings
        {
            get { return m_secureFunction.FileCertificateInfo; }
        }

        private List<string> _failedFiles = new List<string>();
        public List<string> FailedFiles
        {
            get { return _failedFiles; }
        }

        public DownloadManager(ProtocolPolicy policy)
        {
            m_protocolPolicy = policy;
        }

		public void DownloadFiles() {
            if (m_protocolPolicy == null)
            {
                m_protocolPolicy = new ProtocolPolicy();
            }


            //set the warning variable to the object
            if (DisableFileSecurityWarning)
            {
                m_secureFunction.DisableFileSecurityWarning = true;
            }

            // A new Downloader is built on each call, and its completion and state events are
            // wired to this instance.
            m_downloader = new Downloader(m_protocolPolicy, m_secureFunction);
            m_downloader.FileDownloadCompleted += new DownloadFileCompletedDelegate(m_downloader_FileDownloadCompleted);
            m_downloader.DownloadStateChangedEvent += new DownloadStateChangedDelegate(m_downloader_DownloadStateChangedEvent);

            Token token;
            string strSourceFile;
            string strFilename;
            string strDestination;

            foreach (KeyValuePair<IFileAsset, string> pair in m_hashListOfDownloadFiles) {
                token = null;
				strSourceFile = pair.Key.FullPath; 
				strFilename = Path.GetFileName(strSourceFile);
				strDestination = pair.Value;
                // A destination ending in a separator has no file name, so the source file's name
                // is appended to it.
                if (string.IsNullOrEmpty(Path.GetFileName(strDestination))) {
					strDestination += Path.DirectorySeparatorChar + strFilename;
				}
                token = m_downloader.DownloadFileAsync(strSourceFile, strDestination);
                // The token is the key the completion handler uses to find which asset finished.
                m_dicComponentTokens.Add(token, pair.Key);
			}
		}

		/// <summary>
		/// Only a Cancelled state is forwarded. DownloadCancelled is started with BeginInvoke, so
		/// its handlers run on a pool thread rather than the downloader's thread.
		/// </summary>
		void m_downloader_DownloadStateChangedEvent(Token token) {
            lock (this)
            {
                if (token.Result == Result.Cancelled)
                {
                    if (DownloadCancelled != null)
                    {
                        DownloadCancelled.BeginInvoke(null, null);
                    }
                }
            }
		}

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

        /// <summary>
        /// Called on a pool thread for each finished token. CurrentDownloads counts every
        /// completion, failed or not. A token marked Success still counts as failed when no file
        /// exists at its destination path. The return in the failure branch still runs the finally
        /// block, so both events fire with the failed status.
        /// </summary>
        void m_downloader_FileDownloadCompleted(Token token)
        {
            IStatus status = null;
            lock (this)
            {
                try
                {
                    // CurrentDownloads takes lock(this) again; the monitor is reentrant, so this
                    // nested lock on the same thread does not block.
                    SetCurrentDownloads(CurrentDownloads + 1);

                    if (token.Result == Result.Error || token.Result == Result.Failure || !File.Exists(token.DestinationPath))
                    {
                        status = new DownloadStatus(eStatus.ewsDownloadFailed, token.Message);
                        m_bError = true;
                        m_strErrorMsg = token.Message;

                        if (m_dicComponentTokens.ContainsKey(token))
                        {
                            var component = m_dicComponentTokens[token];
                            // Keyed by asset, so a second failure of the same asset replaces the
                            // earlier message.
                            m_dicErrors[component] = token.Message;
                        }
                        _failedFiles.Add(token.SourcePath);
                        return;
                    }
                    else
                    {
                        status = new DownloadStatus(eStatus.ewsSucceeded, token.Message);
                        m_bError = false;
                        m_strErrorMsg = "";
                    }
                }
                finally
                {
                    // Handlers run while lock(this) is held, so other callers of the locked
                    // members wait until they return.
                    if (FileDownloadCompleted != null)
                    {
                        FileDownloadCompleted(status);
                    }

                    //Send status to all components
                    if (DownloadCompleted != null) {
                        //use InvocationList to iterate over subscribers.
                        foreach (var iter in DownloadCompleted.GetInvocationList()) {
                            DownloadCompletedDelegate dlg = (DownloadCompletedDelegate)iter;
                            try {
                                dlg.Invoke(status);
                            }
                            catch (Exception e) {
                                // Make sure all subscribers to DownloadCompleated get status update.
                                RollingTrace.TraceError(e.Message);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs DownloadFiles to have run first, since m_downloader is only assigned there.
        /// </summary>
        public void CancelDownload()
        {
            m_downloader.Cancel();
        }

        public event DownloadCompletedDelegate DownloadCompleted;

        public int TotalDownloads
        {
            get { lock (this) {
                    return m_iTotalDownloads; 
                }
            }
        }

        public int CurrentDownloads
        {
            get {
                lock (this)
                {
                    return m_iCurrentDownloads; 
                }
            }
        }

        public bool CheckError
        {
            get { return m_bError; }
        }

        public string GetLastErrorMessage()
        {
            return m_strErrorMsg;
        }

        public Dictionary<IFileAsset, string> Errors
        {
            get { return m_dicErrors; }
        }

        /// <summary>
        /// Adds one to the total so progress counts the extra attempt. The asset must be a key of
        /// the download list, or the indexer throws. The old token stays in the map next to the new
        /// one.
        /// </summary>
        public void Retry(IFileAsset component)
        {
            lock (this)
            {
                SetTotalDownloads(TotalDownloads + 1);
                string strSourceFile = component.FullPath;
                string strDestination = m_hashListOfDownloadFiles[component];
                // Same destination rule as DownloadFiles: a path ending in a separator gets the
                // source file name appended.
                if (string.IsNullOrEmpty(Path.GetFileName(strDestination)))
                {
                    strDestination += Path.DirectorySeparatorChar + Path.GetFileName(strSourceFile);
                }
                Token token = m_downloader.DownloadFileAsync(strSourceFile, strDestination);
                m_dicComponentTokens.Add(token, component);
                m_dicErrors.Remove(component);
            }
        }

        /// <summary>
        /// Removes only the per-asset error entry; FailedFiles and the error flag keep their
        /// values.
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
    /// Status passed to completion handlers; its values are fixed at construction, and the
    /// one-argument form uses an empty message.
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

		private void Init(eStatus status, string strMessage) {
			this.Status = status;
			this.Message = strMessage;
		}

        public eStatus Status {get; private set;}
        public string Message { get; private set; }
    }
}
