/*
 * Deletes the selected repositories from the data store on background tasks, or runs database
 * cleanup when built without a selection, and reports progress to a dialog. Each constructor
 * stores its inputs and then calls StartWork, which creates the cancellation source and starts an
 * outer task. For each repository, that task queues a delete on the default scheduler and a
 * continuation on the UI scheduler; the continuation removes the repository from the workspace and
 * the list, or shows an error. When the outer task ends, a registered continuation sets
 * ProgressValue, Result and RollingMessage, refreshes the repository list on success and closes
 * the dialog. Cancel relies on StartWork having already run, because _cts is created there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.Helpers;
using Torritix.LORMETO.UI.DataAccess;
using System.Threading;
using System.Threading.Tasks;
using RMDataServiceLibrary.RMDatabase;
using ControlLibrary.Controls.Dialog;
using System.Windows;
using Torritix.LORMETO.UI.Model;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Progress dialog that deletes the selected repositories, or runs database cleanup when built
    /// without a selection. Work starts in the constructor.
    /// </summary>
    internal class DeleteRepositoryViewModel : WorkspaceViewModel, IProgressReport
    {
        #region [Declarations]
        /// <summary>
        /// Assigned in StartWork, which both constructors call last, so it is set before any caller
        /// can reach Cancel.
        /// </summary>
        private CancellationTokenSource _cts = null;
        private readonly IRepositoryDataStore _repositoryDataStore;
        private readonly List<RepositoryViewModel> _selRepos;
        private RelayCommand _closeCommand = null;
        private Int32 _progressValue = 0;
        private String _generalMessage;
        private String _rollingMessage;
        /// <summary>
        /// The ReportProgress callbacks read this when they run. A non-empty value replaces the
        /// default rolling text, so a value assigned after construction only affects callbacks that
        /// run later.
        /// </summary>
        public string DisplayMessage = string.Empty;

        #endregion [Declarations]

        #region [Constructors]
        public DeleteRepositoryViewModel(IRepositoryDataStore repositoryDataStore, List<RepositoryViewModel> selRepos)
        {
            if (repositoryDataStore == null)
            {
                throw new ArgumentNullException("repositoryDataStore");
            }
            if (selRepos == null)
            {
                throw new ArgumentNullException("selRepos");
            }

            _repositoryDataStore = repositoryDataStore;
            _selRepos = selRepos;

            // Must stay last: the background task reads _repositoryDataStore and _selRepos as soon
            // as it starts.
            StartWork();
        }
        /// <summary>
        /// With no repository list, the task only runs RunDatabaseCleanup; the null _selRepos
        /// selects that path.
        /// </summary>
        public DeleteRepositoryViewModel(IRepositoryDataStore repositoryDataStore)
        {
            if (repositoryDataStore == null)
            {
                throw new ArgumentNullException("repositoryDataStore");
            }

            _selRepos = null;
            _repositoryDataStore = repositoryDataStore;

            StartWork();
        }
        #endregion [Constructors]

        #region [Properties]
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
        public string RollingMessage
        {
            get { return _rollingMessage; }
            set
            {
                _rollingMessage = value;
                base.OnPropertyChanged("RollingMessage");
            }
        }
        public SoftwareRepository UpdatedRepository { get; private set; }
        #endregion [Properties]

        #region [Commands]
        public ICommand CancelCommand
        {
            get
            {
                // The command is cached in _closeCommand. It cancels the token and then closes the
                // dialog through the inherited CloseCommand.
                return _closeCommand ?? (_closeCommand = new RelayCommand(param =>
                {
                    Cancel();
                    this.CloseCommand.Execute(null);
                }));
            }
        }

        #endregion [Commands]

        #region [Methods]
        private bool _isCancelable;
        public bool IsCancelable
        {
            get { return _isCancelable; }
            set
            {
                _isCancelable = value;
                OnPropertyChanged("IsCancelable");
            }
        }

        public void Cancel()
        {
            // Cancellation is cooperative. The loop checks the token before each item, and delete
            // tasks that have not started yet are skipped, but a DeleteRepository call already
            // running finishes. The completion continuation later sets Result again from the
            // task's final state.
            _cts.Cancel();
            this.Result = PopResult.Canceled;
        }

        private void StartWork()
        {
            _cts = new CancellationTokenSource();
            ProgressReporter progress = new ProgressReporter();

            // The outer task is started with the same token, so if it is cancelled before it
            // starts it never runs and ends as Canceled.
            var task = Task.Factory.StartNew(() =>
            {
                // Counts deletions queued since the last pause; after 100 the loop sleeps 100 ms
                // and starts over, so the UI and store are not flooded with tasks.
                byte i = 0;
                List<Task> tasks = new List<Task>();

                // The cleanup path never checks the token, so a cancel during RunDatabaseCleanup
                // only shows up at the final ThrowIfCancellationRequested.
                if (this._selRepos == null)
                {
                    progress.ReportProgress(() =>
                    {
                        if (String.IsNullOrEmpty(this.DisplayMessage))
                        {
                            this.RollingMessage = "Optimizing database...";
                        }
                        else
                        {
                            this.RollingMessage = DisplayMessage;
                        }
                    });
                    this._repositoryDataStore.RunDatabaseCleanup();
                }
                else
                {
                    foreach (RepositoryViewModel item in this._selRepos)
                    {

                        //Check for cancel request
                        this._cts.Token.ThrowIfCancellationRequested();

                        progress.ReportProgress(() =>
                        {
                            if (String.IsNullOrEmpty(this.DisplayMessage))
                            {
                                this.RollingMessage = "Deleting repository " + item.DisplayName + "...";
                            }
                            else
                            {
                                this.RollingMessage = this.DisplayMessage;
                            }
                        });

                        // Each task and continuation gets its own local copy of the loop variable,
                        // so each keeps the item it was built for.
                        RepositoryViewModel item2 = item;
                        // Every exception from the delete is caught and turned into false rather
                        // than a fault. The continuation therefore sees a failure as a false
                        // Result, and IsDeleted is reset so the repository shows as present again.
                        Task<bool> taskDelete = Task<bool>.Factory.StartNew(() =>
                        {
                            //Do the delete operation
                            try
                            {
                                _repositoryDataStore.DeleteRepository(item2.Id);
                                return true;
                            }
                            catch (Exception)
                            {
                                item2.IsDeleted = false;
                                return false;
                            }
                        }, _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);

                        // Removal from the workspace and repository list touches UI state, so it
                        // runs on the UI scheduler and only after the delete succeeded.
                        Task taskClear = taskDelete.ContinueWith((taskprv) =>
                        {
                            // A delete task cancelled before it ran has no Result, and reading it
                            // would throw, so this check must come first.
                            if (taskprv.IsCanceled)
                            {
                                return;
                            }
                            if (taskprv.Result == true)
                            {
                                RepositoryManager.Utilities.SharedEvents.WorkspaceRemove(item2);
                                RepositoryManager.Utilities.SharedEvents.MyRepositoryRemove(item2.Id);
                            }
                            else
                            {
                                Torritix_MessageBox.Show("Unable to delete " + item2.Name);
                            }
                        }, CancellationToken.None, TaskContinuationOptions.None, ApplicationLoader.UiScheduler);

                        tasks.Add(taskClear);
                        // Pre-increment keeps the byte between 0 and 100. For example, with 250
                        // repositories the loop pauses 100 ms after the 100th and the 200th item.
                        if (++i == 100)
                        {
                            i = 0;
                            Thread.Sleep(100);

                        }
                    }
                }                
                // Waits only for the continuations; for database cleanup the list is empty and
                // this returns at once.
                Task.WaitAll(tasks.ToArray());
                // A cancel requested during the loop throws with the token the outer task was
                // started with. That makes the task end as Canceled rather than Faulted, even
                // after every queued continuation has finished.
                this._cts.Token.ThrowIfCancellationRequested();
            }, _cts.Token);

            progress.RegisterContinuation(task, () =>
            {
                // Completed is set first and then overridden. Faulted is tested before Canceled
                // because a canceled task has a null Exception.
                this.ProgressValue = 100;
                this.Result = PopResult.Completed;

                if (task.Exception != null)
                {
                    Result = PopResult.Faulted;
                    this.RollingMessage = task.Exception.ToString();
                }
                else if (task.IsCanceled)
                {
                    Result = PopResult.Canceled;
                    this.RollingMessage = "Action has been canceled";
                }
                else
                {
                    // The repository list is refreshed only on normal completion, not after a
                    // fault or cancellation.
                    RepositoryManager.Utilities.SharedEvents.MyRepositoriesRefresh(null, null);

                }
                // The dialog closes in every outcome, so the caller reads Result to find out what
                // happened.
                this.CloseCommand.Execute(null);
            }
        );
        }

        #endregion [Methods]

        #region [pop related]
        public PopResult Result { get; private set; }
        #endregion [pop related]
    }
}
