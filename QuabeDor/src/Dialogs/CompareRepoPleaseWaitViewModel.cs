/*
 * Shows a please-wait dialog for a repository comparison that runs elsewhere. Instead of doing the
 * work, it polls a status callback on each timer tick. The caller passes in the running thread and
 * a callback that fills a Progress object, and Execute only starts the timer. In auto-update mode
 * the bar creeps up by one per successful tick, to at most 95; otherwise it follows Completed over
 * Total. The dialog closes when Completed equals Total, on a non-success status, or on the first
 * tick after Cancel has set the abort flag, which callers read through CancelClicked.
 */
using System;
using System.Threading;
using RepositoryManager.Utilities;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace QuabeDor.Dialogs
{
    public class CompareRepoPleaseWaitViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        #region Fields

        private string title = String.Empty;
        private string m_generalMessage = String.Empty;
        private string currentMessage;
        private int m_current;
        private bool isComplete;
        private Boolean m_bAbort;
        private Boolean m_autoupdate;
        private Thread m_runningThread;
        /// <summary>
        /// Called once per tick to fetch the current progress of the outside work.
        /// </summary>
        private GetStatusCallBackType m_callbackFunction;

        #endregion

        #region Constructor

        public CompareRepoPleaseWaitViewModel(String strTitle, GetStatusCallBackType callbackFunction, String strMessage, Boolean bAutoUpdate, Thread runningThread)
        {
            // Wraps the delegate's Invoke method in a new delegate of the same type; calling it
            // behaves as calling the one passed in.
            m_callbackFunction = callbackFunction.Invoke;
            m_generalMessage = strMessage;
            m_autoupdate = bAutoUpdate;
            m_runningThread = runningThread;
            title = strTitle;

            // Only when progress is measured rather than simulated does the cancel button read
            // Stop.
            if (!bAutoUpdate)
            {
                CancelText = "Stop";
            }
        }
        #endregion

        #region PleaseWaitViewModelBase implemenation
        public override string Title
        {
            get { return title; }
        }

        public override string GeneralMessage
        {
            get { return m_generalMessage; }
        }

        public override String RollingMessage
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
            get { return this.m_current; }
            set
            {
                m_current = value; 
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

        public override void Cancel()
        {
            // The flag alone ends the dialog: the next tick takes the non-success branch and
            // closes it.
            m_bAbort = true;
            currentMessage = "Stopping operation...";

            if (m_runningThread != null && m_runningThread.IsAlive)
            {
                // While the outside thread is alive, the calling thread is blocked for three
                // seconds before Cancel returns.
                Thread.Sleep(3000);
            }
        }
		
        /// <summary>
        /// Lets the caller find out, after the dialog closes, whether the user stopped the
        /// operation.
        /// </summary>
        public Boolean CancelClicked
        {
            get { return m_bAbort; }
        }
        public override void Execute()
        {
            dispatcherTimer.Start();
        }

        public override void AlternateAction()
        {
        }

        public override void Undo()
        {
        }
        #endregion    
  
        #region Abstract base class Implementation

        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            Progress report = null;
            // The report starts as null and is passed by ref, so the callback must assign it
            // before the next line reads Message.
            m_callbackFunction(ref report);
            RollingMessage = report.Message;

            if (report.Status == eStatus.SUCCESS && !m_bAbort)
            {
                if (m_autoupdate)
                {
                    if(ProgressValue < 95)
                        ProgressValue += 1;
                }
                else
                {
                    if (report.Total > 0)
                    {
                        // Percentage from counts, e.g. 3 of 8 gives 300 / 8 = 37.
                        ProgressValue = (int)((report.Completed * 100) / report.Total);
                    }
                    else
                    {
                        // With no known total, the bar shows Completed + 1.
                        ProgressValue = (int)report.Completed + 1;
                    }
                }

                // Checked in both modes. A report with Total and Completed both 0 therefore closes
                // the dialog on the first successful tick.
                if (report.Completed == report.Total)
                {
                    dispatcherTimer.Stop();
                    IsComplete = true;
                    base.OnRequestClose();
                }
                RollingMessage = report.Message;
            }
            else
            {
                // The field is set directly, so no IsComplete notification is raised; this path
                // covers both a failing status and a user stop.
                isComplete = true;
                dispatcherTimer.Stop();
                base.OnRequestClose();
            }
        }
        #endregion
        #region IReportViewModel implementation

        public String ReportTitle
        {
            get { return "Comparing Repositories"; }
        }

        /// <summary>
        /// Auto-property that exists only for the interface; nothing in this class assigns it.
        /// </summary>
        String IReportViewModel.ReportBody { get; set; }

        public String StatusIcon
        {
            get { return ""; }
        }

        public String StatusMessage
        {
            get { return "";}
        }

        #endregion
    }
}
