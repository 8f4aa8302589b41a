using System;
using System.Net;
using System.Windows;
using DownloadManager;
using RepositoryController.Commands;
using RepositoryController.Objects;
using RollingLog;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace QuabeDor.Dialogs
{
    /// <summary>
    /// Dialog view model that polls a Downloader on the dispatcher timer. Progress is a percentage
    /// when the file size is known, otherwise a raw byte count.
    /// </summary>
    public class RMUpdateDownPleaseWaitViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        private string currentMessage;
        private int currentValue;
        private bool isComplete;
        private string title;
        private string generalMessage;
        private DownloadManager.Downloader m_downloader;
        private long m_totaldownloadsize;
        private string m_strReportText;
        private string m_strStatusMessage = string.Empty;
        private string m_strStatusIcon = string.Empty;
        public bool UpdateDownloadCompleted = false;
        public Object ParentWindow;

        /// <summary>
        /// Constructor
        /// </summary>
        public RMUpdateDownPleaseWaitViewModel(Downloader downloader, Uri fileUri)
        {
            title = "Downloading Torritix Repository Manager Update";
            generalMessage = "Downloading new update...";

            m_downloader = downloader;
            m_downloader.ParentWindow = this.ParentWindow;
            if (fileUri.Scheme.ToLower() == "ftp")
            {
                // HEAD is an HTTP verb, so an ftp address is rebuilt as http on the same host and
                // path to read its size. Port, query and user info are not carried over.
                m_totaldownloadsize = GetFileSize(new Uri("http://" + fileUri.Host + "//" + fileUri.AbsolutePath));
            }
            else
            {
                m_totaldownloadsize = GetFileSize(fileUri);
            }

            //Initialize the progress bar value
            if (m_totaldownloadsize > 0)
            {
                // Bytes are multiplied before dividing so integer division keeps precision. For
                // example, 2,500,000 of 10,000,000 bytes gives 25.
                ProgressValue = (int)((m_downloader.TotalBytesDownloaded * 100) / m_totaldownloadsize);
            }
        }

        //Function to get the file size
        public long GetFileSize(Uri fileURL)
        {
            // Any failure ends as 0, which callers read as "size unknown".
            try
            {
                long contentLength = 0;
                Uri assetURI = new Uri(fileURL.OriginalString.Replace("ftp.vendor-updates.example", "downloads.vendor-updates.example"));
                System.Net.WebRequest request = System.Net.WebRequest.Create(assetURI);
                // Uses the shared application proxy, so size lookups take the same route as the
                // download.
                request.Proxy = Proxy.WebProxy;
                request.Method = "HEAD";
                // GetResponse runs synchronously here, inside the constructor. A timeout throws
                // and lands in the catch, returning 0.
                request.Timeout = 3000; // Milliseconds

                System.Net.WebResponse response = request.GetResponse();
                //check response and content headers
                if (assetURI == response.ResponseUri && !response.ContentType.StartsWith("text/html")
                     && long.TryParse(response.Headers.Get("Content-Length"), out contentLength))
                {
                    response.Close();
                    //return file size in terms of Bytes
                    return contentLength;
                }
                response.Close();
                return 0;
            }
            catch (Exception ex)
            {
                RollingTrace.TraceWarning("Exception getting file size for file: " + ex.Message);
                return 0;
            }
        }

        public override string Title
        {
            get { return title; }
        }

        public override string GeneralMessage
        {
            get { return generalMessage; }
        }

        public override string RollingMessage
        {
            get
            {
                return currentMessage;
            }
            set
            {
                currentMessage = value;
                OnPropertyChanged("RollingMessage");
            }
        }

        public override int ProgressValue
        {
            get
            {
                return currentValue;
            }
            set
            {
                currentValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        public override bool IsComplete
        {
            get
            {
                return isComplete;
            }
            set
            {
                isComplete = value;
                OnPropertyChanged("IsComplete");
            }
        }

        /// <summary>
        /// Performs an alternate function on the progress dialog.
        /// </summary>
        /// <remarks>
        /// Should be run in a task or other thread as not to lock up the UI.
        /// </remarks>
        public override void AlternateAction()
        {
            // Stop polling first so no later tick touches the dialog after close is requested.
            dispatcherTimer.Stop();
            isComplete = true;
            OnPropertyChanged("IsComplete");

            // request the window be closed (as this is a dialog internal event)
            OnRequestClose();
        }

        /// <summary>
        /// Cancels the in process execution.
        /// </summary>
        public override void Cancel()
        {
            // Only the download is stopped. The timer keeps ticking until the completion path or
            // AlternateAction closes the dialog.
            if (m_downloader != null)
            {
                m_downloader.Cancel();
            }
        }

        /// <summary>
        /// Starts the execution with an optional progress monitor.
        /// </summary>
        public override void Execute()
        {
            //Start the timer to get the progress status
            dispatcherTimer.Start();
        }

        /// <summary>
        /// Undo changes that the execute has made.
        /// </summary>
        public override void Undo()
        {
        }

        #region IReportViewModel Members

        public string ReportTitle
        {
            get { return "Update Download"; }
        }

        public string ReportBody
        {
            get
            {
                return m_strReportText;
            }
            set
            {
                m_strReportText = value;
            }
        }

        #endregion

        /// <summary>
        /// Checks the progress of task and updates items accordingly..
        /// </summary>
        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            if (m_totaldownloadsize > 0)
            {
                //if file info available update the progress bar accordingly
                ProgressValue = (int)((m_downloader.TotalBytesDownloaded * 100) / m_totaldownloadsize);
            }
            else
            {
                // With no known size this is the byte count plus one, not a percentage, so it is
                // never below 1.
                ProgressValue = (int)m_downloader.TotalBytesDownloaded + 1;
            }

            // With an unknown size (0), the byte count only equals it before anything arrives.
            // Completion then depends on CurrentFileName becoming empty.
            if ((m_downloader.TotalBytesDownloaded == m_totaldownloadsize) || string.IsNullOrEmpty(m_downloader.CurrentFileName))
            {
                // The dialog closes only after UpdateDownloadCompleted is set from outside. Until
                // then the timer keeps polling.
                if (UpdateDownloadCompleted)
                {
                    dispatcherTimer.Stop();

                    isComplete = true;
                    OnPropertyChanged("IsComplete");

                    // request the window be closed (as this is a dialog internal event)
                    OnRequestClose();
                }
            }

            //check if there is any file Info , if so update messages accordingly
            if (m_totaldownloadsize > 0)
            {
                // Example: "Downloading x: 2 MB / 10 MB", with formatting done by
                // ConvertBytesToFileSize.
                RollingMessage = string.Format("Downloading {0}: {1} / {2}",
                                               m_downloader.CurrentFileName, Utility.ConvertBytesToFileSize(m_downloader.TotalBytesDownloaded),
                                               Utility.ConvertBytesToFileSize(m_totaldownloadsize));
            }
            else
            {
                RollingMessage = string.Format("Downloading {0}: {1}",
                                               m_downloader.CurrentFileName, Utility.ConvertBytesToFileSize(m_downloader.TotalBytesDownloaded));
            }
        }

        /// <summary>
        /// StatusIcon and StatusMessage raise no change notification, so bindings see only the
        /// value present when they bind.
        /// </summary>
        public string StatusIcon
        {
            get
            {
                return m_strStatusIcon;
            }
            set
            {
                m_strStatusIcon = value;
            }
        }
        public string StatusMessage
        {
            get
            {
                return m_strStatusMessage;
            }
            set
            {
                m_strStatusMessage = value;
            }
        }
    }
}
