/*
 * Shows a please-wait dialog titled for a plug-in check. Execute starts the base class timer, and
 * each tick closes the dialog once ProgressValue reads exactly 100. The progress value therefore
 * has to be set from outside this class, because no member here changes it. Cancel, Undo and
 * AlternateAction do nothing. The report texts are empty strings, and the class does not declare
 * IReportViewModel.
 */
using System;
using System.Windows.Input;
using RepositoryManager.Utilities;
using RepositoryController;

namespace QuabeDor.Dialogs
{
    public class PluginUpdPleaseWaitViewModel : PleaseWaitViewModelBase
    {
        #region Fields
        RepositoryAdvancedController advancedController;
        private string currentMessage;
        private int currentValue;
        private bool isComplete;
        private string title;
        private string generalMessage;

        #endregion

        #region Constructor

        public PluginUpdPleaseWaitViewModel()
        {
            // Created with the view model and held for its lifetime.
            this.advancedController = new RepositoryAdvancedController();
            this.title = "Checking for new Plug-ins";
            this.generalMessage = "Retrieving plug-in information...";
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

     #endregion    
   
        #region ICommand implementation

        public override void AlternateAction()
        {
        }

        public override void Cancel()
        {
        }

        public override void Execute()
        {
            // Starts polling; only a ProgressValue of 100 set from outside stops it.
            dispatcherTimer.Start();
        }

        public override void Undo()
        {
        }
        #endregion


        #region IReportViewModel implementation

        /// <summary>
        /// Empty report texts; without IReportViewModel on this class they are reachable only
        /// through its own type.
        /// </summary>
        public String ReportTitle
        {
            get { return String.Empty; }
        }

        public String ReportBody
        {
            get { return String.Empty; }
        }

        #endregion
        #region Abstract base class Implementation

        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            // Compared for equality, so the dialog stays open until the value is exactly 100.
            if (ProgressValue == 100)
            {
                // The timer is stopped first so that no further tick repeats the close request.
                this.dispatcherTimer.Stop();
                // Set through the property, so its change notification is raised before the close
                // request.
                IsComplete = true;
                base.OnRequestClose();
            }
        }
        #endregion
        
    }
}
