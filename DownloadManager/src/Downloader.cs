/*
 * Copies files by FTP, HTTP or UNC path, either blocking on the caller's thread or queued for
 * worker threads. On the queued path, DownloadFileAsync builds a token and EnqueueToken starts
 * workers up to MaxConnections. WorkerThread drains the queue through DownloadFileAsyncHelper,
 * which retries over each protocol through Download. Download resolves the destination, creates
 * its folder, gets a copier from DownloadFactory and turns exceptions into a token Result. The
 * blocking DownloadFile path uses DownloadFileHelper with the same retry logic. The queue and the
 * active-downloader map are shared under locks, and Cancel clears both and aborts the workers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Security;
using ObteRel;


namespace DownloadManager
{
	public class Downloader
	{
        private delegate void FileDownloadCompletedDelegate(Token token);
        public event DownloadFileCompletedDelegate FileDownloadCompleted;
        public event DownloadStateChangedDelegate DownloadStateChangedEvent;

        int m_iMaxConnections;

        ProtocolPolicy m_objProtocolPolicy;
        List<Thread> m_lstThreads;
        bool m_bCancel;
        Queue<Token> m_queueTokens;
        /// <summary>
        /// Number of running workers, changed with Interlocked while the queue lock is held.
        /// </summary>
        ThreadCount m_threadCount;
        ISecurity m_iSecurity;
        /// <summary>
        /// Copiers for in-progress queued downloads, keyed by TokenId; CurrentFileName and
        /// TotalBytesDownloaded read them and Cancel clears them.
        /// </summary>
        Dictionary<String, DownloadBase> m_hashDownloads;


        /// <summary>
        /// ParentWindow and ThreadDispatcher are copied to each copier when Download runs, so a
        /// change applies to downloads that start afterwards.
        /// </summary>
        public object ParentWindow;

        public object ThreadDispatcher;

        /// <summary>
        /// With no arguments, the Downloader uses a default ProtocolPolicy and an UnSecure security
        /// object.
        /// </summary>
        public Downloader()
        {
            Init(new ProtocolPolicy(), new UnSecure());
        }
        public Downloader(ISecurity iSecurity)
        {
            Init(new ProtocolPolicy(), iSecurity);
        }
        public Downloader(ProtocolPolicy protocolPolicy)
        {
            Init(protocolPolicy, new UnSecure());
        }
        public Downloader(ProtocolPolicy protocolPolicy, ISecurity iSecure)
        {
            Init(protocolPolicy, iSecure);
        }
        void Init(ProtocolPolicy protocolPolicy, ISecurity iSecure) {
			m_objProtocolPolicy = protocolPolicy;
			m_bCancel = false;
			m_queueTokens = new Queue<Token>();
            m_iSecurity = iSecure;

            m_threadCount = new ThreadCount();
			// Defaults to 1, so queued files are copied one at a time unless MaxConnections is
			// raised before enqueuing.
			m_iMaxConnections = Defaults.DEFAULT_MAX_CONNECTIONS;

            m_hashDownloads = new Dictionary<string, DownloadBase>();
            m_lstThreads = new List<Thread>();

            totalBytesDownloaded = 0;
        }
        /// <summary>
        /// The finalizer calls Cancel, so collecting a Downloader clears its queue and aborts any
        /// workers still alive.
        /// </summary>
        ~Downloader() {
			Cancel();
		}
		void EnqueueToken(Token token) {
			lock(m_queueTokens){
				m_queueTokens.Enqueue(token);
				RollingLog.RollingTrace.TraceInformation("[Downloader - File Queued - "+token.SourcePath+" ]");
			}
			// A new worker starts only while below the limit. Otherwise a running worker picks the
			// token up, because workers drain the queue before exiting.
			// Same lock as Cancel, which enumerates m_lstThreads while holding it.
			lock(m_queueTokens) {
				if (m_threadCount.Count < m_iMaxConnections) {
					Interlocked.Increment(ref m_threadCount.Count);
					ThreadStart workerThreadStart = new ThreadStart(WorkerThread);
					Thread worker = new Thread(workerThreadStart);
					worker.SetApartmentState(ApartmentState.STA);
					worker.IsBackground = true; // So the threads die during exit

                    m_lstThreads.Add(worker);
					worker.Start();
				}
			}
		}
		/// <summary>
		/// The cancel flag is checked before each dequeue, so a worker stops between files and not
		/// in the middle of one.
		/// </summary>
		void WorkerThread() {
			Token token = null;
			while(true) {
				if (m_bCancel) { return; }
				lock(m_queueTokens ) {
					if (m_queueTokens.Count > 0) {
						token = m_queueTokens.Dequeue();
					}
					else {
						// Frees this worker's slot while the queue is still locked, so a token
						// enqueued after this check finds the slot free and starts a worker.
						Interlocked.Decrement(ref m_threadCount.Count);
						break;
					}
				}

				DownloadFileAsyncHelper(token);
			}
		}

		/// <summary>
		/// The empty-path checks run outside the try, so the ArgumentNullException reaches the
		/// caller; the async path catches it and marks the token Error.
		/// </summary>
		Token Download(Token token, Protocol protocol, bool bAsync) {
			if (String.IsNullOrEmpty(token.SourcePath))
				throw new ArgumentNullException("Source Path");
			if (String.IsNullOrEmpty(token.DestinationPath))
				throw new ArgumentNullException("Destination Path");

            string strSource = token.SourcePath;
            string strDestination = token.DestinationPath;

			bool bFilePreset = false;
			string strFilename = "";
			string strPath = "";

			try {
                
				// The name is taken after the last '/', or after the last '\' if there is no '/'.
				// For example, "x/y/a.zip" gives "a.zip", and a path with neither separator is
				// used whole.
				int startIndex=token.SourcePath.LastIndexOf("/");
				if (startIndex == -1) { startIndex = token.SourcePath.LastIndexOf("\\");}
				strFilename = token.SourcePath.Substring(startIndex+1);

				// A destination with a file name is used as is. Otherwise it is treated as a
				// folder, and the source name is joined to it with a backslash.
				if(!String.IsNullOrEmpty(System.IO.Path.GetFileName(token.DestinationPath))) {
					bFilePreset=true;
				}

				if (bFilePreset) {
					strDestination = token.DestinationPath.ToString();
					strPath = System.IO.Path.GetDirectoryName(token.DestinationPath);
				}
				else {
					strDestination = string.Format("{0}\\{1}", token.DestinationPath, strFilename);
					strPath = token.DestinationPath;
				}

				System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(strPath);
				if (!directory.Exists) {
					directory.Create();
				}
			}
			catch(System.UnauthorizedAccessException uae) {
				Utilities.Logger.WriteLine("[Downloader] -> [Download File] -> "+uae.Message+"\r\n"+uae.StackTrace);
				token.Result = Result.Error;
				token.Message = "Access is denied while creating the destination folder";
				return token;
			}
			catch(Exception exception) {
				Utilities.Logger.WriteLine(exception.Message);
			}

			DownloadBase downloader = null;

            token.DestinationPath = strDestination;
            downloader = DownloadFactory.Create(protocol, m_iSecurity);
           
			if (downloader == null) {
				token.Result = Result.Failure;
				token.Message = "Unknown Protoctol provided";
				return token;
			}

            downloader.ParentWindow = ParentWindow;

            downloader.ThreadDispatcher = ThreadDispatcher;

            // FileNotFound, Web, Argument, NotSupported and IO exceptions map to Failure, which
            // the retry loops treat as worth trying with the next protocol. UnauthorizedAccess and
            // any other exception map to Error.
            try
            {
                if (bAsync)
                {
                    // Registered before CopyAsync so progress and Cancel can see the copier while
                    // it runs; DownloadFileAsyncHelper removes it afterwards.
                    lock (m_hashDownloads)
                    {
                        if (!m_hashDownloads.ContainsKey(token.TokenId))
                        {
                            m_hashDownloads.Add(token.TokenId, downloader);
                        }
                        else
                        {
                            m_hashDownloads[token.TokenId] = downloader;
                        }
                    }

                    return downloader.CopyAsync(token);
                }
                else
                {
                    return downloader.Copy(token);
                }
			}
			catch (System.IO.FileNotFoundException fnfe) {
				RollingLog.RollingTrace.TraceError("[FileNotFoundException][Downloader] -> [Download File] -> " + fnfe.Message + ": " + token.SourcePath + "\r\n" + fnfe.StackTrace);
				token.Result = Result.Failure;
				token.Message = fnfe.Message;
				return token;
			}
			catch (System.UnauthorizedAccessException uae) {
				RollingLog.RollingTrace.TraceError("[UnauthorizedAccessException][Downloader] -> [Download File] -> " + uae.Message + ": " + token.SourcePath + "\r\n" + uae.StackTrace);
				token.Result = Result.Error;
				token.Message = uae.Message;
				return token;
			}
			catch (System.Net.WebException we) {
				RollingLog.RollingTrace.TraceError("[WebException][Downloader] -> [Download File] -> " + we.Message + ": " + token.SourcePath + "\r\n" + we.StackTrace);
				token.Result = Result.Failure;
				token.Message = we.Message;
				return token;
			}
			catch (System.ArgumentException ae) {
				RollingLog.RollingTrace.TraceWarning("[ArgumentException][Downloader] -> [Download File] -> " + ae.Message + ": " + token.SourcePath + "\r\n" + ae.StackTrace);
				token.Result = Result.Failure;
				token.Message = ae.Message;
				return token;
			}
			catch (System.NotSupportedException nse) {
				RollingLog.RollingTrace.TraceWarning("[NotSupportedException][Downloader] -> [Download File] -> " + nse.Message + ": " + token.SourcePath + "\r\n" + nse.StackTrace);
				token.Result = Result.Failure;
				token.Message = nse.Message;
				return token;
			}
			catch (System.IO.IOException ioe) {
				RollingLog.RollingTrace.TraceError("[IOException][Downloader] -> [Download File] -> " + ioe.Message + ": " + token.SourcePath + "\r\n" + ioe.StackTrace);
				token.Result = Result.Failure;
				token.Message = ioe.Message;
				return token;
			}
			catch (System.Exception e) {
				RollingLog.RollingTrace.TraceError("[Exception][Downloader] -> [Download File] -> " + e.Message + ": " + token.SourcePath + "\r\n" + e.StackTrace);
				token.Result = Result.Error;
				token.Message = e.Message;
				return token;
			}
		}

		/// <summary>
		/// Blocking path: returns null without a token when either path fails the relative-path
		/// check.
		/// </summary>
		Token DownloadFileHelper(string strSource, string strDestination, ProtocolPolicy policy) {

            if (Utilities.FileIOOperations.ContainsInvalidRelativePath(strSource) || 
                Utilities.FileIOOperations.ContainsInvalidRelativePath(strDestination))
            {
                return null;
            }


			Token token = new Token("Download Started", Result.Started, strSource, strDestination, policy, null);

            // Each round tries every protocol in order. Success, Error or Cancelled ends both
            // loops, while Failure moves on to the next protocol or round.
            for (int loop = 0; loop < policy.RetryCount; loop++)
            {

                foreach (Protocol protocol in policy.Protocols)
                {
					token = Download(token, protocol, false);
					if (token.Result == Result.Failure) {
						// When the path format itself is rejected, the source is tried once more
						// with '\' replaced by '/', then the original source path is restored on
						// the token.
						if (token.Message.Equals("URI formats are not supported.") || token.Message.Equals("The given path's format is not supported.")) {
							token.SourcePath = token.SourcePath.Replace("\\", "/");
							token = Download(token, protocol, false);
							token.SourcePath = strSource;
						}
					}

					if (token.Result == Result.Success || token.Result == Result.Error || token.Result == Result.Cancelled) { break; }
				}
				if (token.Result == Result.Success || token.Result == Result.Error || token.Result == Result.Cancelled) { break; }
				// The delay between rounds comes from this Downloader's own policy, not from the
				// policy argument.
				Thread.Sleep(m_objProtocolPolicy.Delay);
			}
			return token;
		}

		/// <summary>
		/// Async path for one token, run on a worker thread. Handlers receive this same token object;
		/// the Started one runs on this thread, so it cannot read the later result, the others are
		/// called via BeginInvoke on pool threads.
		/// </summary>
		void DownloadFileAsyncHelper(Token infoToken) {

			// Queued tokens carry their own policy, so its retry count and delay apply here.
			ProtocolPolicy policy = null;
			policy = infoToken.ProtocolPolicy;
			try {
				if (m_bCancel) {
					infoToken.Message = "Download Canceled";
					infoToken.Result = Result.Cancelled;
					return;
				}

				RollingLog.RollingTrace.TraceVerbose("[Downloader - File Started - " + infoToken.SourcePath + " ]");
				// Started is raised only when there are subscribers, and it runs synchronously on
				// this worker thread.
				if (DownloadStateChangedEvent != null) {
					infoToken.Result = Result.Started;
					DownloadStateChangedEvent(infoToken);
				}

				for (int loop = 0; loop < policy.RetryCount; loop++) {
					
					foreach (Protocol protocol in policy.Protocols) {
						infoToken = Download(infoToken, protocol, true);
						// Here Error only ends the current round of protocols. The outer loop then
						// sleeps and tries again, so only Success or Cancelled ends early.
						if (infoToken.Result == Result.Success || infoToken.Result == Result.Cancelled) {
							return;
						}
						else if (infoToken.Result == Result.Error)
						{
							break;
						}

					}
					// The delay also follows the last round. After all rounds the token keeps its
					// last Failure or Error result for the finally block.
					Thread.Sleep(policy.Delay);
				}

			}
			catch (ArgumentNullException ane) {
				// An empty path is reported to the completion handlers like any other failure.
				infoToken.Result = Result.Error;
				infoToken.Message = ane.Message;
			}
			finally {

				if (infoToken.Result == Result.Cancelled) {
					RollingLog.RollingTrace.TraceInformation("[Downloader - File Cancelled - " + infoToken.SourcePath + " ]");
					if (DownloadStateChangedEvent != null) {
						foreach (DownloadStateChangedDelegate handler in DownloadStateChangedEvent.GetInvocationList())
							handler.BeginInvoke(infoToken, null, null);
					}
				}

                // The finished copier's byte count is moved into totalFileBytesDownloaded before
                // removal, so TotalBytesDownloaded does not drop when a file completes.
                lock(m_hashDownloads) {

                    if (m_hashDownloads.ContainsKey(infoToken.TokenId))
                    {
						totalFileBytesDownloaded = totalFileBytesDownloaded + m_hashDownloads[infoToken.TokenId].BytesDownloaded;

                        m_hashDownloads.Remove(infoToken.TokenId);
                    }
                }

				

				RollingLog.RollingTrace.TraceVerbose("[Downloader - File Completed - " + infoToken.SourcePath + " : " + infoToken.DestinationPath + " ]");
				// Runs for every outcome, cancelled or not, with each handler started on a pool
				// thread.
				if (FileDownloadCompleted != null) {
					foreach (DownloadFileCompletedDelegate handler in FileDownloadCompleted.GetInvocationList())
						handler.BeginInvoke(infoToken, null, null);
				}
			}
		}

        /// <summary>
        /// Blocks the calling thread until the retry loop ends, using this Downloader's policy.
        /// </summary>
        public Token DownloadFile(string strSourceFile, string strDestinationFile)
        {
			Token token = null;
			token = DownloadFileHelper(strSourceFile, strDestinationFile, m_objProtocolPolicy);
			return token;
		}

		public Token DownloadFile(string strSourceFile, string strDestinationFile, Protocol protocol) {
			Token token = null;
			// One protocol with the default retry count of 5.
			ProtocolPolicy policy = new ProtocolPolicy(protocol, Defaults.DEFAULT_RETRY_COUNT);
			token = DownloadFileHelper(strSourceFile, strDestinationFile, policy);
			return token;
		}
        public Token DownloadFileAsync(string strSourceFile, string strDestinationFile)
        {
            return DownloadFileAsync(strSourceFile, strDestinationFile, m_objProtocolPolicy, null);
        }
        public Token DownloadFileAsync(string strSourceFile, string strDestinationFile, object userToken)
        {
            return DownloadFileAsync(strSourceFile, strDestinationFile, m_objProtocolPolicy, userToken);
        }
        public Token DownloadFileAsync(string strSourceFile, string strDestinationFile, Protocol protocol)
        {
            return DownloadFileAsync(strSourceFile, strDestinationFile, new ProtocolPolicy(protocol, Defaults.DEFAULT_RETRY_COUNT), null);
        }
        /// <summary>
        /// Returns null for paths that fail the relative-path check; otherwise the token is
        /// returned at once with Result.Queued, and the same object is updated as the download
        /// runs.
        /// </summary>
        public Token DownloadFileAsync(string strSourceFile, string strDestinationFile, ProtocolPolicy protocolPolicy, object userToken)
        {
            if (Utilities.FileIOOperations.ContainsInvalidRelativePath(strSourceFile) ||
                Utilities.FileIOOperations.ContainsInvalidRelativePath(strDestinationFile))
            {
                return null;
            }

			Token token = null;
            ProtocolPolicy tmpPolicy = null;
			// A null policy is replaced by a default ProtocolPolicy.
			if (protocolPolicy != null)	{
                tmpPolicy = protocolPolicy;
			}
			else {
                tmpPolicy = new ProtocolPolicy();
			}

			token = new Token("File Queued", Result.Queued, strSourceFile, strDestinationFile, tmpPolicy, userToken);

            // The unique id is the key in m_hashDownloads, so parallel downloads of the same file
            // stay separate.
            token.TokenId = Token.GetUniqueId();
			EnqueueToken(token);
			return token;
		}

		/// <summary>
		/// Locks the queue before the downloader map, which keeps the lock order used elsewhere.
		/// The flag is reset on exit, so later enqueues work again.
		/// </summary>
		public void Cancel() {
			m_bCancel = true;
			lock(m_queueTokens) {                
                lock(m_hashDownloads) {
					KillAllDownloadThreads();
                    m_hashDownloads.Clear(); //remove all the existing file download which are in progress
                }
				m_queueTokens.Clear();
				// Reset to zero because aborted workers never decrement it, so the next enqueue
				// can start a worker.
				m_threadCount.Count = 0;
			}
			m_bCancel=false;
		}

		/// <summary>
		/// m_lstThreads is never pruned, so this visits every worker ever started and aborts only
		/// those still alive.
		/// </summary>
		void KillAllDownloadThreads() {
			foreach (Thread downloadThread in m_lstThreads) {                    
				if (downloadThread.IsAlive) {
					downloadThread.Abort();
				}
			}
		}

		/// <summary>
		/// Read only when a token is enqueued; lowering it does not stop workers that are already
		/// running.
		/// </summary>
		public int MaxConnections { 
            get {
				return m_iMaxConnections;
			}
			set {
				m_iMaxConnections=value;
			}
		}



		string currentFileName;
		/// <summary>
		/// Returns the name from the first active copier, or the last name seen when no download is
		/// active.
		/// </summary>
		public string CurrentFileName { 
            get {

				lock (m_hashDownloads) {
					if (m_hashDownloads.Count > 0)
					{
						currentFileName = m_hashDownloads.Values.FirstOrDefault().CurrentFileName;
					}
				}
				return currentFileName;
			}
		}

		long totalBytesDownloaded;
        long totalFileBytesDownloaded;

		/// <summary>
		/// Sums the bytes of the active copiers and adds the total kept from finished ones.
		/// </summary>
		public long TotalBytesDownloaded { 
            get {

				totalBytesDownloaded = 0;
				lock (m_hashDownloads) {
					totalBytesDownloaded = m_hashDownloads.Values.Sum(down => down.BytesDownloaded);
				}

				return totalBytesDownloaded + totalFileBytesDownloaded;
			}
		}
	}
}
