/*
 * Drives a please-wait dialog that creates a repository through an AdvancedCreateRepository
 * command built from import data. Execute runs the command and starts the timer only when it
 * reports SUCCESS. Each tick then polls GetProgress, turns an IProgress into a percentage, and
 * closes the dialog once every step is counted and the worker thread has ended. Cancel stops
 * polling before cancelling the command. The report properties fetch the command's report on first
 * access and reuse that object afterwards, so edits made through the setters persist.
 */
using System;
using RepositoryAPI;
using RepositoryController.Objects;
using RepositoryManager.Utilities;
using Interfaces.Applications;
using RepositoryAPI.Commands;

namespace QuabeDor.Dialogs
{
    public class CreateRepositoryViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        #region Fields

        private string currentMessage;
        private int currentValue;
        private bool isComplete;
        private AdvancedCreateRepository createRepo;
        /// <summary>
        /// Null until a report property is first read; after that, every report getter and setter
        /// works on this one object.
        /// </summary>
        private Interfaces.Applications.Objects.IReport report;

        #endregion

        #region Constructor

        public CreateRepositoryViewModel(ImportData importData, string message)
         {
             // The message is handed to the command together with the import data; nothing runs
             // until Execute.
             createRepo = new AdvancedCreateRepository(importData, message);
        }
        #endregion

        #region PleaseWaitViewModelBase implemenation
        public override string Title
        {
            get { return "Create Repository"; }
        }

        public override string GeneralMessage
        {
            get { return "Creating new repository ..."; }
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

        public override void Cancel()
        {
            // The timer is stopped before the command is cancelled, so no tick polls it during
            // cancellation. The message is stored without notification, and no later tick
            // publishes it.
            dispatcherTimer.Stop();
            currentMessage = "Create repository canceled.";
            createRepo.Cancel();
        }

        public override void Execute()
        {
            Interfaces.Applications.Objects.IStatus reportObj = createRepo.Execute();
            // On any other status the timer is not started, so no tick updates or closes the
            // dialog.
            if (reportObj.Status == Interfaces.Applications.Objects.eStatus.SUCCESS)
            {
                dispatcherTimer.Start();
            }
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
            Interfaces.Applications.Objects.IStatus progress = createRepo.GetProgress();
            // A null result skips this tick only; the timer keeps polling.
            if (progress == null)
                return;

            if (progress is Interfaces.Applications.Objects.IProgress)
            {
                // Defaults to 1 so the division below never divides by zero; with Total 0 the bar
                // shows Completed * 100.
                long lTotal = 1;
                Interfaces.Applications.Objects.IProgress prog = (Interfaces.Applications.Objects.IProgress)progress;
                RollingMessage = prog.Message;

                if (prog.Total != 0)
                {
                    lTotal = prog.Total;
                }
                // For example, 2 of 5 steps gives 200 / 5 = 40.
                ProgressValue = (int)((100 * prog.Completed) / lTotal);

                // Both conditions are needed: all steps counted and the worker thread no longer
                // alive.
                if (prog.Total == prog.Completed && !prog.ThreadAlive)
                {
                    dispatcherTimer.Stop();
                    IsComplete = true;

                    base.OnRequestClose();
                }
            }
            else
            {
                // A status that is not an IProgress only updates the message; the progress value
                // and polling are unchanged.
                RollingMessage = progress.Message; 
            }
        }
        #endregion
        #region IReportViewModel implementation

        public String ReportTitle
        {
            get
            {
                // GetReport is called only when nothing is cached yet; each property below uses
                // the same pattern.
                report = report??createRepo.GetReport();
                return report.Title;
            }
        }

        public String ReportBody
        {
            get
            {
                report = report ?? createRepo.GetReport();
                return report.Body;
            }
            set
            {
                report = report ?? createRepo.GetReport();
                report.Body = value;
            }
        }

        public String StatusIcon
        {
            get
            {
                report = report ?? createRepo.GetReport();
                return report.StatusIcon;
            }            
            set
            {
                report = report ?? createRepo.GetReport();
                report.StatusIcon = value;
            }
        }

        public String StatusMessage
        {
            get 
            {
                report = report ?? createRepo.GetReport();
                return report.StatusMessage;
            }
            set
            {
                report = report ?? createRepo.GetReport();
                report.StatusMessage = value;
            }
        }

        #endregion

    }
}
