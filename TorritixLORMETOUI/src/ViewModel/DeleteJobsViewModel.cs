/*
 * Removes a list of selected jobs from the job queue as background work behind a progress dialog.
 * The constructor stores the list and the shared job collection and starts the work at once. An
 * inner task on the default scheduler deletes the jobs one by one through the job service and
 * removes each deleted job from the shared collection on the UI scheduler. The public flags
 * AllDeleted and JobDeletionWarnings record what happened, and a continuation sets Result and
 * closes the dialog. Cancel trips the shared token, which the loop checks before each job.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ControlLibrary.Controls.Dialog;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.Helpers;

namespace Torritix.LORMETO.UI.ViewModel
{
    class DeleteJobsViewModel : WorkspaceViewModel, IProgressReport
    {
        #region Private Data
        private CancellationTokenSource _cts;
        private readonly List<JobViewModel> _selJobs;
        private RelayCommand _closeCommand;
        private int _progressValue;
        private string _generalMessage;
        private string _rollingMessage;
        private ObservableCollection<JobViewModel> _allJobs;
        #endregion

        #region Constructor
        public DeleteJobsViewModel(List<JobViewModel> selJobs, ObservableCollection<JobViewModel> alljobs)
        {
            if (selJobs == null)
                throw new ArgumentNullException("selRepos");

            _selJobs = selJobs;
            _allJobs = alljobs;

            // Work begins during construction, so _cts exists before Cancel or CancelCommand can
            // be used.
            StartWork();
        }
        #endregion

        #region Public Methods

        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                base.OnPropertyChanged("ProgressValue");
            }
        }

        public string GeneralMessage
        {
            get { return _generalMessage; }
            set
            {
                _generalMessage = value;
                base.OnPropertyChanged("GeneralMessage");
            }
        }

        /// <summary>
        /// Used to display a message about the code the UI is currently executing to the user.
        /// </summary>
        public string RollingMessage
        {
            get { return _rollingMessage; }
            set
            {
                _rollingMessage = value;
                base.OnPropertyChanged("RollingMessage");
            }
        }
        #endregion

        #region Commands
        public ICommand CancelCommand
        {
            // Cached on first use; it cancels the token and then closes the dialog at once.
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(x => { Cancel(); CloseCommand.Execute(null); })); }
        }
        #endregion

        #region UI Properties

        /// <summary>
        /// Set when at least one selected job was skipped because it was still running or stopping.
        /// </summary>
        public bool JobDeletionWarnings = false;
        /// <summary>
        /// When set before the work reaches its first progress report, the default "Removing
        /// jobs..." message is not shown.
        /// </summary>
        public string DisplayMessage = string.Empty;

        private bool _isCancelable = false;
        public bool IsCancelable
        {
            get
            {
                return _isCancelable;
            }
            set
            {
                _isCancelable = value;
                OnPropertyChanged("IsCancelable");
            }
        }
        #endregion

        public void Cancel()
        {
            _cts.Cancel();
            // The continuation later overwrites this value according to how the task actually
            // ended.
            this.Result = PopResult.Canceled;
        }

        //Flag to determine if all selected jobs are deleted
        public bool AllDeleted = true;

        /// <summary>
        /// Removes the selected jobs on a background thread while the UI keeps running.
        /// </summary>
        private void StartWork()
        {
            _cts = new CancellationTokenSource();

            ProgressReporter progress = new ProgressReporter();
            List<Task> listFrontTasks = new List<Task>();
            #region Single background task for Removing single case jobs

            var taskDelete = Task.Factory.StartNew(() =>
            {
                // The progress reporter runs the message update on its own terms rather than on
                // this background thread.
                progress.ReportProgress(() => { if (String.IsNullOrEmpty(DisplayMessage)) { RollingMessage = "Removing jobs..."; } });

                var taskDeleteJobs = Task<bool>.Factory.StartNew(() =>
                {
                    try
                    {
                        foreach (var jobToDelete in _selJobs)
                        {
                            // Cancellation is checked between jobs and breaks the loop instead of
                            // throwing, so the inner task still returns true.
                            if (_cts.IsCancellationRequested)
                            {
                                AllDeleted = false;
                                break;
                            }
                            List<Task> listRemove = new List<Task>();
                            if (jobToDelete != null)
                            {
                                // Jobs in "Processing" or "Stopping" state are logged as warnings
                                // and left in place.
                                if (jobToDelete.Status == "Processing" || jobToDelete.Status == "Stopping")
                                {
                                    JobDeletionWarnings = true;
                                    RollingLog.RollingTrace.TraceWarning("Warning removing job: " + jobToDelete.Name + " Job state: " + jobToDelete.Status);
                                    continue;
                                }

                                // A failed delete is logged and the job stays in the collection;
                                // the loop carries on with the next job.
                                if (!ApplicationLoader.JobService.DeleteJob(jobToDelete.JobID))
                                {
                                    RollingLog.RollingTrace.TraceError("Error removing job: " + jobToDelete.Name);
                                    AllDeleted = false;
                                    continue;
                                }
                                // Removal runs on the UI scheduler because the collection is bound
                                // to the UI. It uses no token, so once a job is deleted its
                                // removal is not skipped by a later cancel.
                                var showTask = Task<bool>.Factory.StartNew(() =>
                                {
                                    _allJobs.Remove(jobToDelete);
                                    return true;
                                }, CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler);

                                listRemove.Add(showTask);
                                Task.WaitAll(listRemove.ToArray());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception stops the loop and is logged with its stack trace; the
                        // remaining jobs are not attempted.
                        RollingLog.RollingTrace.TraceError("Error removing jobs from queue: " + ex.Message);
                        RollingLog.RollingTrace.TraceError("Stack: " + ex.StackTrace);
                        AllDeleted = false;
                        return false;
                    }
                    return true;
                }, _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);

                listFrontTasks.Add(taskDeleteJobs);

                // After the inner task ends, a cancel request makes the outer task end as
                // Canceled, even though the loop returned normally.
                Task.WaitAll(listFrontTasks.ToArray());
                _cts.Token.ThrowIfCancellationRequested();

                // The outer task always returns true and ignores the inner result, so partial
                // failure is reported only through AllDeleted.
                return true;
            }, _cts.Token);
            progress.RegisterContinuation(taskDelete,
                () =>
                {
                    // Result starts as Completed and is replaced only by an exception (Faulted,
                    // with the exception text) or cancellation (Canceled). The dialog then closes.
                    ProgressValue = 100;
                    this.Result = PopResult.Completed;
                    if (taskDelete.Exception != null)
                    {
                        this.Result = PopResult.Faulted;
                        RollingMessage = taskDelete.Exception.ToString();
                    }
                    else if (taskDelete.IsCanceled)
                    {
                        this.Result = PopResult.Canceled;
                        RollingMessage = "Action has been canceled";
                    }

                    CloseCommand.Execute(null);
                });
            #endregion

        }

        public PopResult Result
        {
            get;
            private set;
        }



    }
}
