/*
 * Deletes a list of selected bundles from a repository as background work behind a progress
 * dialog. The constructor checks its inputs and starts the work at once. An outer task starts an
 * inner task on the default scheduler, which deletes the bundles one by one through the data store
 * and removes each from the shared bundle collection on the UI scheduler. A continuation
 * registered with the progress reporter sets Result to Completed, Faulted or Canceled and closes
 * the dialog. Cancel trips the shared token, which the loop checks before each bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ControlLibrary.Controls.Dialog;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.Helpers;
using Torritix.LORMETO.UI.DataAccess;
using Interfaces.Applications.Objects;

namespace Torritix.LORMETO.UI.ViewModel
{
    class DeleteBundleViewModel : WorkspaceViewModel, IProgressReport
    {
        #region Private Data
        private CancellationTokenSource _cts;
        private readonly IRepositoryDataStore _repositoryDataStore;
        private readonly List<BundleViewModel> _selBundles;
        private RelayCommand _closeCommand;
        private int _progressValue;
        private string _generalMessage;
        private string _rollingMessage;
        private readonly IRepository selectedRepository;
        private readonly System.Collections.ObjectModel.ObservableCollection<BundleViewModel> _allBundles;
        #endregion

        #region Constructor
        public DeleteBundleViewModel(IRepositoryDataStore repositoryDataStore, List<BundleViewModel> selBundles, IRepository repo, System.Collections.ObjectModel.ObservableCollection<BundleViewModel> allBundles)
        {
            if (repositoryDataStore == null)
                throw new ArgumentNullException("repositoryDataStore");
            if (selBundles == null)
                throw new ArgumentNullException("selBundles");

            _repositoryDataStore = repositoryDataStore;
            _selBundles = selBundles;
            _allBundles = allBundles;
            selectedRepository = repo;
            // Work starts as soon as the view model is built, so _cts is always set before Cancel
            // can run.
            StartWork();
        }
        #endregion

        #region Public Methods

        public int ProgressValue
        {
            get { return _progressValue; }
            set { 
                _progressValue = value; 
                base.OnPropertyChanged("ProgressValue");
            }
        }

        public string GeneralMessage
        {
            get { return _generalMessage; }
            set {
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
            set {
                _rollingMessage = value;
                base.OnPropertyChanged("RollingMessage");
            }
        }
        #endregion

        #region Commands
        public ICommand CancelCommand
        {
            // The command is created once and cached. It cancels the work and then closes the
            // dialog without waiting for the task to finish.
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(x => {Cancel(); CloseCommand.Execute(null);})); }
        }
        #endregion

        #region UI Properties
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

        /// <summary>
        /// Deletes the selected bundles on a background thread while the UI keeps running.
        /// </summary>
        private void StartWork()
        {
            _cts = new CancellationTokenSource();

            ProgressReporter progress = new ProgressReporter();

            var task = Task.Factory.StartNew(() =>
            {
                byte pauseTest = 0;
                List<Task> listFrontTasks = new List<Task>();
                BundleViewModel currentItem = null;

                // The inner task runs on the default scheduler, so the data store calls stay off
                // the UI thread.
                var taskDeleteBundles = Task<bool>.Factory.StartNew(() =>
                {
                    try
                    {
                            foreach (BundleViewModel item in _selBundles)
                            {
                                currentItem = item;
                                // The token is checked only between bundles, so a deletion already
                                // under way finishes. A cancel raises OperationCanceledException,
                                // which the catch below turns into false.
                                _cts.Token.ThrowIfCancellationRequested();

                                List<Task> listRemove = new List<Task>();

                                //Deleting Bundle
                                progress.ReportProgress(() =>
                                {
                                    if (item != null) { RollingMessage = "Deleting bundle " + item.DisplayName + "..."; }
                                });

                                _repositoryDataStore.DeleteBundle(selectedRepository, item.BundleObject);

                                // The shared collection is bound to the UI, so the removal runs on
                                // the UI scheduler. WaitAll holds the loop until it is done, so
                                // removals happen in the same order as deletions.
                                var showTask = Task<bool>.Factory.StartNew(() =>
                                {
                                    _allBundles.Remove(item);
                                    return true;
                                }, _cts.Token, TaskCreationOptions.None, ApplicationLoader.UiScheduler);

                                listRemove.Add(showTask);
                                Task.WaitAll(listRemove.ToArray());
                            }
                    }
                    catch (Exception)
                    {
                        // When the failure comes from cancellation, no message is shown; the outer
                        // token check then marks the whole task canceled.
                        if (_cts.Token.IsCancellationRequested)
                            return false;
                        // On any other failure the current bundle's IsDeleted flag is reset and a
                        // message is shown. The remaining bundles are not attempted.
                        if (currentItem != null)
                        {
                            // Set back to not deleted.
                            currentItem.IsDeleted = false;
                            Torritix_MessageBox.Show("Unable to delete " + currentItem.Name);
                        }
                        return false;
                    } 
                    
                    return true;
                }, _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);

                listFrontTasks.Add(taskDeleteBundles);

                if ((pauseTest = (byte)(pauseTest + 1)) == 100)
                {
                    pauseTest = 0;
                    System.Threading.Thread.Sleep(100);
                }

                // The outer task blocks until the inner one ends. If cancellation was requested,
                // the outer task then throws, so it ends as Canceled rather than returning a
                // result.
                Task.WaitAll(listFrontTasks.ToArray());
                _cts.Token.ThrowIfCancellationRequested();

                progress.ReportProgress(() =>
                {
                    RollingMessage = "Optimizing Database";
                });


                // The outer task's result is the inner result: true only when every selected
                // bundle was deleted.
                return taskDeleteBundles.Result;
            }, _cts.Token);
            progress.RegisterContinuation(task,
                () =>
                {
                    // Result starts as Completed. An exception then sets Faulted and shows the
                    // exception text, cancellation sets Canceled, and a false result sets Faulted
                    // without a message.
                    ProgressValue = 100;
                    this.Result = PopResult.Completed;
                    if (task.Exception != null)
                    {
                        this.Result = PopResult.Faulted;
                        RollingMessage = task.Exception.ToString();
                    }
                    else if (task.IsCanceled)
                    {
                        this.Result = PopResult.Canceled;
                        RollingMessage = "Action has been canceled";
                    }
                    else if (!task.Result)
                    {
                        this.Result = PopResult.Faulted;
                    }

                    // The dialog closes in every case, after Result has been set.
                    CloseCommand.Execute(null);
                });

        }

        public PopResult Result
        {
            get;
            private set;
        }
    }
}
