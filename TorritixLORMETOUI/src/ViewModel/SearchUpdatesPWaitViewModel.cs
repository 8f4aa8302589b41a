/*
 * Runs the owner's update search on a long-running background task and closes the dialog when that
 * task ends, whatever the outcome. While the search runs, each timer tick copies the owner's
 * progress text into this view model. Cancel and the task share one token source. After the close,
 * callers read ComponentList for the packages and IsComplete to learn whether the search finished
 * without being cancelled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuabeDor.Dialogs;
using RMCoreLibrary.NewUpdates.ViewModels;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Please-wait work of a support-site search: the update packages of the selected models, or
    /// of the system a Service Tag names, found by the support files view model.
    /// </summary>
    public class SearchUpdatesPWaitViewModel : PleaseWaitViewModelBase
    {
        private readonly SupportFilesViewModel _owner;
        private readonly string _tag;
        private readonly bool _byServiceTag;
        /// <summary>
        /// The search receives this token, and Cancel signals it, so the owner can stop a search
        /// part way through.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private string _rollingMessage;
        private int _progressValue;
        private bool _isComplete;

        /// <summary>
        /// Set when the user cancelled the search.
        /// </summary>
        public bool bCancelClicked;

        public SearchUpdatesPWaitViewModel(SupportFilesViewModel owner, string tag, bool byServiceTag)
        {
            if (owner == null) { throw new ArgumentNullException("owner"); }
            _owner = owner;
            _tag = tag;
            _byServiceTag = byServiceTag;
            // Starts empty, so a read before the search returns finds no packages rather than
            // null.
            ComponentList = new List<LatestComponent>();
        }

        /// <summary>
        /// The packages found; null when the Service Tag could not be resolved.
        /// </summary>
        public List<LatestComponent> ComponentList { get; private set; }

        public override string Title
        {
            get { return "Torritix Support Files"; }
        }

        public override string GeneralMessage
        {
            get { return "Searching for updates..."; }
        }

        public override string RollingMessage
        {
            get { return _rollingMessage; }
            set { _rollingMessage = value; OnPropertyChanged("RollingMessage"); }
        }

        public override int ProgressValue
        {
            get { return _progressValue; }
            set { _progressValue = value; OnPropertyChanged("ProgressValue"); }
        }

        public override bool IsComplete
        {
            get { return _isComplete; }
            set { _isComplete = value; OnPropertyChanged("IsComplete"); }
        }

        public override void Execute()
        {
            dispatcherTimer.Start();
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Assigned on the background thread; whatever the owner returns, including
                    // null, replaces the empty list.
                    ComponentList = _owner.GetDUPsForPlatform(_tag, _byServiceTag, _cts.Token);
                    // A search cancelled part way keeps whatever list it returned but reports
                    // IsComplete false, so a cancel is told apart from a finished search.
                    IsComplete = !_cts.IsCancellationRequested;
                }
                catch (Exception ex)
                {
                    RollingLog.RollingTrace.TraceError("Searching for updates failed: " + ex.Message);
                    // On failure the list is reset to empty, not left null, and IsComplete stays
                    // false.
                    ComponentList = new List<LatestComponent>();
                    IsComplete = false;
                }
                // Reached after both the success and the failure path, so the dialog closes in
                // every case; it runs on the task's thread.
                OnRequestClose();
            }, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public override void Cancel()
        {
            // The flag lets the next timer tick stop the timer without waiting for the task.
            bCancelClicked = true;
            _cts.Cancel();
        }

        public override void AlternateAction()
        {
        }

        public override void Undo()
        {
        }

        /// <summary>
        /// Shows the search's own progress text while it runs.
        /// </summary>
        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            // Comparing first means PropertyChanged is raised only when the owner's text has
            // actually changed.
            if (RollingMessage != _owner.RollingMessage)
                RollingMessage = _owner.RollingMessage;
            if (IsComplete || bCancelClicked)
                dispatcherTimer.Stop();
        }
    }
}
