using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Interfaces.Applications.Objects;
using RepositoryController.Commands;
using RepositoryController.Objects;
using RepositoryManager.Utilities;
using DownloadManager;

namespace QuabeDor.Dialogs
{
    public class SavePleaseWaitViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        private const string title = "Save Repository";

        private Save advancedController;
        private string currentMessage;
        private int currentValue;
        private bool isComplete;
        private bool m_bcancel = false;
        private IReport m_report;
        public Object ParentWindow;
        private bool m_bError = false;        
        public bool ErrorSet
        {
            get { return m_bError; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SavePleaseWaitViewModel(string strTarget, IRepository repository,ref IDownloadManager downloadManager)
        {
            advancedController = new Save(strTarget, repository, new ProtocolPolicy(), false);
            advancedController.DownloadCompleted+= new DownloadCompletedDelegate(DManagerDownloadCompleted);
        }

        private void DManagerDownloadCompleted(IStatus status)
        {
            if (status.Status == eStatus.SUCCESS)
            {
                IsComplete = true;
            }
            else
            {
                IsComplete = false;
            }
            dispatcherTimer.Stop();
            OnRequestClose();
        }

        public override string Title
        {
            get { return title; }
        }

        public override string GeneralMessage
        {
            get { return "Please wait while repository is being saved ..."; }
        }

        public override string RollingMessage
        {
            get { return currentMessage; }
            set
            {
                currentMessage = value;
                OnPropertyChanged("RollingMessage");
            }
        }

        public override int ProgressValue
        {
            get { return currentValue; }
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
        /// Cancels the in process execution.
        /// </summary>
        public override void Cancel()
        {
            m_bcancel = true;
            advancedController.Cancel();
        }

        /// <summary>
        /// Starts the execution with an optional progress monitor.
        /// </summary>
        public override void Execute()
        {
            advancedController.ParentWindow = ParentWindow;
            //start download and get progress
            IStatus status = advancedController.Execute();

            if (status.Status == eStatus.SUCCESS)
            {
                dispatcherTimer.Start();
            }
            else
            {
                m_bError = true;
                RollingMessage = status.Message;
                isComplete = true;
                OnRequestClose();
            }
        }

        /// <summary>
        /// Performs an alternate function on the progress dialog.
        /// </summary>
        /// <remarks>
        /// Should be run in a task or other thread as not to lock up the UI.
        /// </remarks>
        public override void AlternateAction() { }

        /// <summary>
        /// Undo changes that the execute has made.
        /// </summary>
        public override void Undo()
        {
            advancedController.Undo();
        }

        /// <summary>
        /// Checks the progress of task and updates items accordingly..
        /// </summary>
        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            IStatus status = advancedController.GetProgress();
            if (status.Status == eStatus.SUCCESS)
            {
                IProgress p = (IProgress)status;
                if ((p.Total == 1) && !isComplete)
                {
                    //DownloadCompleted event will not be raised because of this fake progress, explicitly calling it here
                    DManagerDownloadCompleted(status);
                }
                RollingMessage = string.Format(status.Message, Utility.ConvertBytesToFileSize(p.Completed), Utility.ConvertBytesToFileSize(p.Total));
                if (p.Total > 0)
                {
                    ProgressValue = (int)((p.Completed * 100) / p.Total);
                }
                else
                {
                    ProgressValue = (int)p.Completed + 1;
                }
                ProcessErrors();
            }
            else if (status.Status == eStatus.FAILED)
            {
                m_bError = true;
                RollingMessage = status.Message;
                isComplete = true;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }

        #region IReportViewModel Members

        /// <summary>
        /// Title of the report
        /// </summary>
        public string ReportTitle
        {
            get
            {
                if (m_report == null)
                {
                    this.m_report = this.advancedController.GetReport();
                }
                if(m_report != null)
                {
                    return m_report.Title;
                }
                return null;
                
            }
            set
            {
            }
        }

        /// <summary>
        /// Body of the report.
        /// </summary>
        public string ReportBody
        {
            get
            {
                if (m_report == null)
                {
                    this.m_report = this.advancedController.GetReport();
                }
                if (m_report != null)
                {
                    return m_report.Body;
                }
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Status icon corresponding to the status
        /// </summary>
        public string StatusIcon
        {
            get
            {
                if (this.m_report != null)
                {
                    return this.m_report.StatusIcon;
                }
                return null;
            }
        }

        /// <summary>
        /// Status message based on the error or success
        /// </summary>
        public string StatusMessage
        {
            get
            {
                if (this.m_report != null)
                {
                    return this.m_report.StatusMessage;
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// List of errors on complete the command execution.
        /// </summary>
        public Dictionary<IFileAsset, string> Errors 
        {
            get
            {
                return advancedController.Errors;
            }
        }

        

        private void ProcessErrors()
        {
            //Implement a retry mechanism if any of the asset failed to download
            Dictionary<IFileAsset, string> lstErrors = new Dictionary<IFileAsset, string>();
            if (Errors.Count > 0)
            {
                foreach (KeyValuePair<IFileAsset, string> kvp in Errors)
                {
                    //ignore files which were either cancelled by user or have wrong signatures since retrying will not solve anything
                    if (!kvp.Value.ToLower().Contains("cancel") && !kvp.Value.ToLower().Contains("signature"))
                    {
                        lstErrors.Add(kvp.Key, kvp.Value);
                    }
                }
            }
            if (!(Errors.Count + advancedController.CurrentDownloads == advancedController.TotalDownloads) || m_bcancel)
            {
                return;
            }
            if (lstErrors.Count > 0)
            {
                Retry(lstErrors);
            }
        }

        private void Retry(Dictionary<IFileAsset, string> lstErrors)
        {
            dispatcherTimer.Stop();
            advancedController.Cancel();            
            OnRequestClose();
        }
    }
}
