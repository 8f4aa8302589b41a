/*
 * Removes driver-release components from each bundle selected in the creation wizard's source
 * repository model and reports progress to the please-wait dialog. Execute starts the work on a
 * new thread and starts the base timer. The thread gathers the components once, then removes them
 * bundle by bundle, and sets failed and stops at the first step that fails. The timer polls the
 * thread; once the thread has ended, the tick sets IsComplete from failed and raises RequestClose,
 * so the dialog closes as complete or as an error.
 */
namespace QuabeDor.Dialogs
{
    using RollingLog;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using RepositoryManager.Utilities;
    using RMDataModels;
    using Interfaces.Applications.Objects;
    using System.Windows;
    using RepositoryManager.Utilities.Filters;


    public class RemoveComponentPleaseWaitViewModel : PleaseWaitViewModelBase
    {
        public override string Title
        {
            get
            {
                return "Update Bundle";
            }
        }

        public override string GeneralMessage
        {
            get
            {
                return "Generating Bundles...";
            }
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
                return this.isComplete;
            }

            set
            {
                this.isComplete = value;
                OnPropertyChanged("IsComplete");
            }

        }

        public override void Cancel()
        {
            // The timer is stopped first, so no tick raises RequestClose after a cancel, and
            // closing is left to the caller. The message is written to the field only, with no
            // change notice.
            dispatcherTimer.Stop();
            //aborting
            currentMessage = "Update Bundle canceled.";

            if (createNewThread != null && createNewThread.IsAlive)
                createNewThread.Abort();
        }

        public override void Execute()
        {
            // The work starts only when Include11GPlus is set. Otherwise neither the thread nor
            // the timer starts, so no tick raises RequestClose.
            if (ModelManager.Instance.GetCreationWizardModelManager().GetSystemDataModel().Include11GPlus)
            {
                createNewThread = new System.Threading.Thread(doWork);
                createNewThread.Start();
                dispatcherTimer.Start();
            }
        }

        /// <summary>
        /// Executes the alternate action.
        /// </summary>
        public override void AlternateAction()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///  Not Called.
        /// </summary>
        public override void Undo()
        {
            throw new NotImplementedException();
        }

        // spins a thread and does the work
        private void doWork()
        {
            SearchFilters searchFilter = new SearchFilters();
            // The filter limits the component search to releases marked as drivers.
            ReleaseType releaseType = new ReleaseType() { Driver = true };

            searchFilter.AddFilter(releaseType);

            List<IComponent> components = null;

            List<IBundle> bundles = ModelManager.
                Instance.GetCreationWizardModelManager().GetSourceRepositoryDataModel().SelectedBundles.ToList();

            string error = "";

            // The components are gathered once for all bundles and then removed from each bundle
            // in turn; a failed step ends the work, and the dialog closes as not complete.
            if (!ComponentOperations.GetComponentsForBundles(searchFilter, bundles, ref components, ref error))
            {
                failed = true;
                return;
            }

            int current = 0;
            // The message starts at "0 of N" before the first bundle. With no bundles the loop is
            // skipped, so there is no division by zero and the work ends as complete.
            RollingMessage = String.Format("Updating Bundle {0} of {1}...", current, bundles.Count);
            foreach (IBundle bundle in bundles)
            {
                current++;
                RollingMessage = String.Format("Updating Bundle {0} of {1}...", current, bundles.Count);
                // Progress is the share of bundles reached: bundle 2 of 4 gives 50, and the last
                // bundle gives 100. Each bundle is passed alone, so a failure stops the work
                // before any later bundle is changed.
                ProgressValue = 100 * current / bundles.Count;
                if (!BundleOperations.RemoveComponentsFromBundles(components, new List<IBundle>() { bundle }, ref error))
                {
                    failed = true;
                    return;
                }
            }


        }

        /// <summary>
        /// Completion is detected by polling: the work is treated as done once the thread has
        /// ended, whether it returned normally or was aborted, unless a step of it failed.
        /// </summary>
        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            if (createNewThread == null || !createNewThread.IsAlive)
            {
                // A thread that was aborted also ends up here, and it counts as complete unless
                // failed was set.
                IsComplete = !failed;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }

        private string currentMessage;
        private int currentValue;
        private bool isComplete;
        /// <summary>
        /// Written by the worker thread and read by the tick.
        /// </summary>
        private bool failed;
        private Thread createNewThread;
    }
}
