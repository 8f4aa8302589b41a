/*
 * Shows a please-wait dialog while a repository loads, polling a RepositoryAdvancedController. The
 * constructor starts a local or remote load right away, passing the current Dispatcher. Execute
 * starts the base class's timer only when the controller reports success. Each tick polls
 * progress, updates the bar, the rolling message and the alternate button, and closes the dialog
 * once work ends or a poll fails. After that, the report properties fetch the controller's report
 * on first read and cache it.
 */
using System;
using QuabeDor.Dialogs.PleaseWaitControls;
using Interfaces.Applications.Objects;
using System.Windows.Threading;
using RepositoryController;
using System.Windows;

namespace QuabeDor.Dialogs
{
    public class LoadPleaseWaitViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        /// <summary>
        /// Receives every user action (cancel, alternate, undo) and is polled on each timer tick.
        /// </summary>
        private RepositoryAdvancedController advancedController;
        private string currentMessage;
        private int    currentValue;
        private bool   isComplete;
        /// <summary>
        /// Counts ticks since progress.Completed last changed, so the bar keeps moving within a
        /// step.
        /// </summary>
        private int    interval;
        /// <summary>
        /// Last seen Completed value, compared on each tick to decide whether to reset interval.
        /// </summary>
        private int    currentStep;
        private string title;
        private string generalMessage;
        /// <summary>
        /// Last seen ActivateAltAction flag, so AlternateVisible is raised only when the flag
        /// flips.
        /// </summary>
        private bool   bAltAction;
        private IReport m_report;

        /// <summary>
        /// Shares the rolling-message field, so after a failed poll it holds the failure text shown
        /// last.
        /// </summary>
        public string LastErrorMessage { get { return currentMessage; } }

        /// <summary>
        /// The load begins here, before Execute is called; only the dialog texts differ between the
        /// remote and local paths.
        /// </summary>
        public LoadPleaseWaitViewModel(string strTarget, ref Interfaces.Applications.Objects.IRepository repository, bool bRemote, bool bConnectionAvailable)
        {
            advancedController=new RepositoryAdvancedController();
            if(bRemote)
            {
                advancedController.LoadRemoteRepository(strTarget, ref repository,
                                        System.Windows.Threading.Dispatcher.CurrentDispatcher);
                title="Load Remote Repository";
                generalMessage="Loading remote repository ...";
            }
            else
            {
				title = "Load Repository";
				generalMessage = "Loading repository ...";
                advancedController.LoadRepository(strTarget, ref repository, bConnectionAvailable,
                                        System.Windows.Threading.Dispatcher.CurrentDispatcher);
            }
            AlternateText="Skip";
        }

        public bool IsLoad
        {
            set
            {
                // True leaves the texts as set; false turns, for example, "Load Remote Repository"
                // into "Check Remote Repository".
                if (value)
				{
					return;	
				}
                title = title.Replace("Load", "Check");
                generalMessage = generalMessage.Replace("Loading", "Checking");
            }
        }


        public override string Title { get { return title; } }
        public override string GeneralMessage { get { return generalMessage; } }
        public override string RollingMessage
        {
            get     { return currentMessage; }
            set     { currentMessage=value; OnPropertyChanged("RollingMessage"); }
        }
        public override int ProgressValue
        {
            get { return currentValue; }
            set { currentValue = value; OnPropertyChanged("ProgressValue"); }
        }
        public override bool IsComplete
        {
            get { return isComplete; }
            set { isComplete = value; OnPropertyChanged("IsComplete"); }
        }
        public    override void Cancel()                { advancedController.Cancel(); }
        public    override void Execute()
        {
            IStatus status;
            status=advancedController.Execute();
            // On a non-success status the timer never starts, so the dialog gets no progress and
            // does not close itself.
            if(status.Status==eStatus.Success)
                dispatcherTimer.Start();
        }
        public    override void AlternateAction()       { advancedController.AlternateAction(); }
        public    override void Undo()                  { advancedController.Undo(); }

        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            IProgress progress;
            IStatus   status;
            status=advancedController.GetProgress();
            if(status.Status==eStatus.Success)
            {
                progress=(IProgress)status;
                if(progress.ActivateAltAction!=bAltAction)
                {
                    bAltAction=progress.ActivateAltAction;
                    AlternateVisible=(progress.ActivateAltAction) ? Visibility.Visible : Visibility.Hidden;
                    OnPropertyChanged("AlternateVisible");
                }
                // A new Completed value restarts interval at 0; an unchanged one adds 1 per tick.
                if(currentStep!=progress.Completed)
                {
                    currentStep=(int)progress.Completed;
                    interval=0;
                }
                else
                    interval++;
                // Each step is worth 600 ticks. With Total=4, Completed=1 and interval=30, this
                // gives (600+30)*100/2400 = 26 percent. With no Total, the raw step plus tick
                // count is shown instead.
                if(progress.Total>0)
                    ProgressValue=(int)((progress.Completed*600+interval)*100/
                                    (progress.Total*600));
                else
                    ProgressValue=(int)(currentStep+interval);
                RollingMessage=status.Message;
                // Closing waits both for all steps to be counted and for the worker thread to have
                // exited.
                if(progress.Total==progress.Completed && !progress.ThreadAlive)
                {
                    dispatcherTimer.Stop();
                    IsComplete=true;
                    OnRequestClose();
                }
            }
            else
            {
                // A failed poll ends the dialog at once and leaves the controller's message in
                // RollingMessage.
                RollingMessage=status.Message;
                IsComplete=true;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }

		#region IReportViewModel Members
		public string ReportTitle
		{
			get 
			{ 
				// The report is fetched once and cached; a null result is fetched again on the
				// next read.
				if(m_report==null)
					m_report=advancedController.GetReport();
				return (m_report!=null) ? m_report.Title : null;
			}
			set
			{
			}
		}

		public string ReportBody
		{
			get 
			{ 
				if(m_report==null)
					m_report=advancedController.GetReport();
				return (m_report!=null) ? m_report.Body : null; 
			}
			set
			{
			}
		}

		public string StatusIcon
		{
			get 
			{ 
				// Reads only the cached report, so this stays null until ReportTitle or ReportBody
				// has been read.
				if(m_report!=null)
					return m_report.StatusIcon;
				return null;
			}
		}

		public string StatusMessage
		{
			get 
			{ 
				if(m_report!=null)
					return m_report.StatusMessage;
				return null;
			}
		}
		#endregion
	}
}
