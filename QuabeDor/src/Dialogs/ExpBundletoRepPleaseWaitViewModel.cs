/*
 * Exports bundles to either a newly created repository or a list of existing ones through an
 * AdvancedExpBundlestoRepo controller, shown in a please-wait dialog. The two constructors choose
 * the mode and the title texts. Execute starts the controller and then the timer, or closes at
 * once with the controller's error. Each tick polls GetProgress, computes a progress value that
 * also creeps forward within a step, and on completion copies the result repository and error into
 * public fields for the caller. Cancel cancels and undoes the controller's work and records its
 * completed count. The report properties return empty strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using RepositoryAPI;
using RepositoryController.Objects;
using RepositoryController;
using RepositoryManager.Utilities;
using Interfaces.Applications.Objects;
using RepositoryAPI.Commands;

namespace QuabeDor.Dialogs
{
    public class ExpBundletoRepPleaseWaitViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        #region Fields
        /// <summary>
        /// Owns the export work; progress, messages, results and undo all come from it.
        /// </summary>
        AdvancedExpBundlestoRepo advancedController;
        private string currentMessage;
        private int currentValue;
        private bool isComplete;
        /// <summary>
        /// Number of ticks since prog.Completed last changed; it adds a small creep to the progress
        /// value.
        /// </summary>
        private int interval;
        /// <summary>
        /// Last Completed value seen; compared on each tick to reset interval.
        /// </summary>
        private int currentStep;
        private string title;
        private string generalMessage;
        /// <summary>
        /// Set by Cancel; blocks the normal completion branch of the tick.
        /// </summary>
        private bool m_bcancel;
        /// <summary>
        /// Filled from the controller only on successful completion in the tick.
        /// </summary>
        public IRepository Resultrepository;
        /// <summary>
        /// Filled on completion, on failed progress and on a failed start.
        /// </summary>
        public string ResultError;
        /// <summary>
        /// Set only by Cancel, from the controller's count after cancel and undo.
        /// </summary>
        public int TotalCompleted;

        #endregion

        #region Constructor

        public ExpBundletoRepPleaseWaitViewModel(ref IRepository newRepository, List<IBundle> lstBundles, String strName, String strLocation, String strDescription, ref String strError)
        {
            this.advancedController = new AdvancedExpBundlestoRepo(ref newRepository, lstBundles, strName, strLocation, strDescription, ref strError);
            this.title = "Exporting Bundles to new Repository";
            this.generalMessage = "Exporting bundles to Repository...";
        }

        public ExpBundletoRepPleaseWaitViewModel(List<IRepository> lstDestinationRepositories, List<IBundle> lstBundles, ref String strError)
        {
            this.advancedController = new AdvancedExpBundlestoRepo(lstDestinationRepositories, lstBundles, ref strError);
            this.title = "Exporting Bundles to Existing Repository";
            this.generalMessage = "Exporting bundles to repository...";
        }
        #endregion

        #region PleaseWaitViewModelBase implemenation
        public override string Title
        {
            get { return this.title; }
        }

        public override string GeneralMessage
        {
            get { return this.generalMessage; }
        }

        public override String RollingMessage
        {
            // The getter always reads the controller's message. The setter stores currentMessage,
            // which the getter never returns, so setting this property only raises the change
            // notification.
            get { return advancedController.RollingMessage; }
            set
            {
                currentMessage = value; 
                OnPropertyChanged("RollingMessage");
            }
        }

        public override int ProgressValue
        {
            get { return this.currentValue; }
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

        public void SetTitle(String strTitle)
        {
        	this.title = strTitle;
        }

        public void SetGeneralMessage(String strMessage)
        {
            this.generalMessage = strMessage;
        }

        #endregion    
   
        #region ICommand implementation

        public override void AlternateAction()
        {
            advancedController.AlternateAction();
        }

        public override void Cancel()
        {
            m_bcancel = true;
            // Raises the notification only; the text shown still comes from the controller.
            RollingMessage = "Cancelling ...";
            advancedController.Cancel();
            advancedController.Undo();
            // Read after Cancel and Undo have both returned, so it holds the controller's count at
            // that point.
            TotalCompleted = advancedController.TotalCompleted;

        }

        public override void Execute()
      {
            // Starts the controller's work; the timer is started only on SUCCESS.
            IStatus reportObj = this.advancedController.Execute();
            if (reportObj.Status == Interfaces.Applications.Objects.eStatus.SUCCESS)
            {
                dispatcherTimer.Start();
            }
            else
            {
                // A failed start closes the dialog immediately with the controller's error and
                // IsComplete set, before any tick runs.
                this.ResultError = advancedController.ResultError;
                IsComplete = true;
                base.OnRequestClose();
            }
        }

        public List<IRepository> GetReloadedRepositories()
        {
        	return advancedController.GetReloadedRepositories();
        }

        public override void Undo()
        {
            advancedController.Undo();
        }
        #endregion
        #region Abstract base class Implementation

        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            IStatus status = advancedController.GetProgress();
            if (status.Status == Interfaces.Applications.Objects.eStatus.SUCCESS)
            {
                IProgress prog = (IProgress)status;
                // interval resets to 0 whenever Completed moves, and counts up while Completed
                // stands still.
                if (currentStep != prog.Completed)
                {
                    currentStep = (int)prog.Completed;
                    interval = 0;
                }
                else
                {
                    interval++;
                }

                if (prog.Total > 0)
                {
                    // Each step is split into 600 sub-units and each idle tick adds one. With
                    // Total 4, Completed 1 and interval 30: (600 + 30) * 100 / 2400 = 26, one more
                    // than the bare 25. The interval would need 600 ticks to reach the next step's
                    // value.
                    ProgressValue = (int)(((prog.Completed * 600) + interval) * 100 / (prog.Total * 600));
                }
                else
                {
                    // With no known total, the bar shows Completed + 1.
                    ProgressValue = (int)prog.Completed + 1;
                }
                RollingMessage = prog.Message;
                // Results are copied before the close request, so the caller can read them once
                // the dialog returns. After a cancel this branch never closes the dialog.
                if (prog.Total == prog.Completed && !prog.ThreadAlive && !m_bcancel)
                {
                    this.Resultrepository = advancedController.ResultRepository;
                    this.ResultError = advancedController.ResultError;
                    dispatcherTimer.Stop();
                    IsComplete = true;
                    base.OnRequestClose();
                }
                
            }
            else
            {
                // A non-success status copies only the error; Resultrepository keeps whatever
                // value it had.
                this.ResultError = advancedController.ResultError;
                dispatcherTimer.Stop();
                IsComplete = true;
                base.OnRequestClose();
            }
        }
        #endregion
        #region IReportViewModel implementation

        public String ReportTitle
        {
            get { return String.Empty; }
        }

        public String ReportBody
        {
            get { return String.Empty; }
            set { }
        }

        public String StatusIcon
        {
            get { return String.Empty; }
        }

        public String StatusMessage
        {
            get { return String.Empty; }
        }

        #endregion
    }
}
