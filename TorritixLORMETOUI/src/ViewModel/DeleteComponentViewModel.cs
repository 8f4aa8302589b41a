/*
 * Deletes a set of selected components from a repository on a background task as soon as the view
 * model is built, either removing each component entirely or only detaching it from every bundle
 * that holds it. The constructor stores its inputs and calls StartWork, which runs DeleteTask as
 * an inner task and waits for it. When bundle ids were supplied, StartWork then refreshes the
 * bundles view on the UI scheduler. A continuation sets ProgressValue to 100, maps the task's
 * outcome onto Result and closes the dialog. Cancel, StartWork and DeleteTask share one
 * CancellationTokenSource, which StartWork creates.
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
using RepositoryManager.Utilities;
using System.Collections.ObjectModel;
using System.Linq;

namespace Torritix.LORMETO.UI.ViewModel
{
    internal class DeleteComponentViewModel : WorkspaceViewModel, IProgressReport
    {
        #region [Declarations]
        /// <summary>
        /// Created in StartWork, which the constructor calls, so it is set before Cancel can be
        /// reached; the outer task, the inner delete task and every UI-scheduler task use its
        /// token.
        /// </summary>
        private CancellationTokenSource _cts = null;
        private readonly IRepositoryDataStore _repositoryDataStore;
        private readonly RepositoryViewModel _repository;
        private readonly List<ComponentViewModel> _selComponents;
        private readonly List<System.Guid> _bundleIdList;
        private RelayCommand _closeCommand = null;
        private Int32 _progressValue = 0;
        private String _generalMessage;
        private String _rollingMessage;
        private readonly ObservableCollection<ComponentViewModel> _allComponents = null;
        /// <summary>
        /// Chooses the branch of DeleteTask: false deletes whole components, true only detaches
        /// them from their bundles.
        /// </summary>
        private bool _bDeleteFromBundlesOnly = false;
        /// <summary>
        /// Set to true by the bundle-only branch when any selected component belongs to no bundle;
        /// nothing here resets it, so it stays true for the rest of this instance.
        /// </summary>
        public bool DeleteFromBundleWarning = false;
        #endregion [Declarations]

        #region [Constructors]
        /// <summary>
        /// Only repositoryDataStore and selComponents are checked for null; the deletion starts
        /// inside the constructor, so every argument must be ready beforehand and the caller gets
        /// the object back while the work is already running.
        /// </summary>
        public DeleteComponentViewModel(IRepositoryDataStore repositoryDataStore, List<ComponentViewModel> selComponents, RepositoryViewModel repository, ObservableCollection<ComponentViewModel> allComponents, List<System.Guid> bundleIdList, bool bDeleteFromBundlesOnly)
        {
            if (repositoryDataStore == null)
            {
                throw new ArgumentNullException("repositoryDataStore");
            }
            if (selComponents == null)
            {
                throw new ArgumentNullException("selComponents");
            }

            _repositoryDataStore = repositoryDataStore;
            _selComponents = selComponents;
            _allComponents = allComponents;
            _bundleIdList = bundleIdList;
            _repository = repository;
            _bDeleteFromBundlesOnly = bDeleteFromBundlesOnly;

            StartWork();
        }
        #endregion [Constructors]

        #region [Properties]
        /// <summary>
        /// Set only once, to 100, by the completion continuation; nothing in this class reports
        /// intermediate progress.
        /// </summary>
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
        #endregion [Properties]

        #region [Commands]
        /// <summary>
        /// Built once and cached in _closeCommand; executing it cancels the token, marks the result
        /// Canceled and closes the dialog at once, without waiting for the running task.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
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
        /// <summary>
        /// Raises a change notification for binding; nothing in this class sets it.
        /// </summary>
        public bool IsCancelable
        {
            get { return _isCancelable; }
            set
            {
                _isCancelable = value;
                OnPropertyChanged("IsCancelable");
            }
        }

        /// <summary>
        /// Only requests cancellation; the running work notices it at its next token check, and the
        /// completion continuation later sets Result again from the task's final state.
        /// </summary>
        public void Cancel()
        {
            _cts.Cancel();
            this.Result = PopResult.Canceled;
        }

        private void StartWork()
        {
            _cts = new CancellationTokenSource();
            ProgressReporter progress = new ProgressReporter();

            // The outer task waits for the delete and then for the bundle refresh; the component
            // removals and the refresh are both queued to ApplicationLoader.UiScheduler and waited
            // on, so this task must not itself run on that scheduler.
            var task = System.Threading.Tasks.Task.Factory.StartNew<bool>(() =>
            {
                List<System.Threading.Tasks.Task> tasks = new List<System.Threading.Tasks.Task>();
                System.Threading.Tasks.Task taskDelete = null;

                taskDelete = Task<bool>.Factory.StartNew(() =>
                {
                    return DeleteTask(progress);
                }, _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);

                tasks.Add(taskDelete);
                // A failed whole-component delete returns false and does not fault this wait; a
                // failed bundle detach or cancellation of the token surfaces here.
                System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
                // The whole-component branch swallows its own cancellation and returns false, so
                // this check is what turns a cancel into a Canceled task: cancel during the second
                // of three components, DeleteTask returns false, WaitAll succeeds, and this line
                // throws with the token, skipping the bundle refresh.
                _cts.Token.ThrowIfCancellationRequested();

                progress.ReportProgress(() =>
                {
                    this.RollingMessage = "Optimizing Database";
                });

                Task<bool> taskUpdateBundlesViewModel;
                // The refresh happens only when bundle ids were passed in; it runs on the UI
                // scheduler and is waited on, so the outer task finishes only after the bundles
                // view has been refreshed.
                if (_bundleIdList.Count > 0)
                {
                    taskUpdateBundlesViewModel = Task<bool>.Factory.StartNew(() =>
                    {
                        RepositoryManager.Utilities.SharedEvents.MyBundlesViewRefresh(_repository.Id);
                        return true;
                    }, _cts.Token, TaskCreationOptions.None, ApplicationLoader.UiScheduler);

                    taskUpdateBundlesViewModel.Wait();
                }
                return true;
            }, _cts.Token);

            // Result is set to Completed and then overridden: a faulted task, such as a bundle
            // detach that rethrew, becomes Faulted with the full exception text as RollingMessage,
            // and a canceled task becomes Canceled; in each case the dialog is closed.
            progress.RegisterContinuation(task, () =>
            {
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
                this.CloseCommand.Execute(null);
            }
        );
        }
        #endregion [Methods]
        #region [pop related]
        public PopResult Result { get; private set; }
        #endregion [pop related]
        //Custom logic for this viewmodel
        #region [Helper Methods]
        private bool DeleteTask(ProgressReporter progress)
        {
            // Returns true when every selected component was handled; the whole-component branch
            // reports failure and cancellation by returning false, while the bundle-only branch
            // lets exceptions escape. component remembers the item in progress so the catch block
            // can name it.
            ComponentViewModel component = null;
            if (!_bDeleteFromBundlesOnly)
            {//Entire component delete 
                try
                {
                    // Components are deleted one at a time in list order; a failure stops the
                    // loop, and components handled before it stay deleted from the store and
                    // removed from _allComponents.
                    foreach (ComponentViewModel item in _selComponents)
                    {
                        component = item;
                        //Check for cancel request
                        this._cts.Token.ThrowIfCancellationRequested();

                        List<Task> tasks = new List<Task>();


                        progress.ReportProgress(() =>
                        {
                            if (item != null)
                            {
                                this.RollingMessage = "Deleting component " + item.DisplayName + "...";
                            }
                        });
                        _repositoryDataStore.DeleteComponent(item.ID, _repository.Id, false);

                        // _allComponents is the collection the UI shows, so the removal is queued
                        // onto the UI scheduler and waited on before the next component is
                        // deleted; if the token is canceled before this task starts, WaitAll
                        // throws and the catch below returns false.
                        Task<bool> taskUpdateComponentsFromVewModel = Task<bool>.Factory.StartNew(() =>
                        {
                            this._allComponents.Remove(item);
                            return true;
                        }, _cts.Token, TaskCreationOptions.None, ApplicationLoader.UiScheduler);
                        tasks.Add(taskUpdateComponentsFromVewModel);
                        System.Threading.Tasks.Task.WaitAll(tasks.ToArray());

                    }

                    //Clear database cache
                    RMDatabaseCache.Instance.ResetCache(this._repository.Id);
                    // Reached only when every component was deleted; when the loop throws, the
                    // cache reset and repository refresh are skipped.
                    this._repository.RefreshRepositoryObject();

                    return true;
                }
                catch (Exception)
                {
                    // A cancel ends this branch quietly with false and no message; the outer
                    // task's own token check then marks the work canceled.
                    if (this._cts.Token.IsCancellationRequested)
                    {
                        return false;
                    }
                    // The failing component's IsDeleted flag is cleared and its Name shown in a
                    // message box; the components before it stay deleted.
                    if (component != null)
                    {
                        {
                            component.IsDeleted = false;
                        }
                        Torritix_MessageBox.Show("Unable to delete " + component.Name);
                    }
                    return false;
                }
            }
            else
            {
                //Delete only from bundles 
                try
                {
                    // No cancellation check runs inside this loop, so a cancel only takes effect
                    // once every component is detached, at the outer task's check.
                    foreach (ComponentViewModel item in _selComponents)
                    {
                        progress.ReportProgress(() =>
                        {
                            if (item != null)
                            {
                                this.RollingMessage = "Deleting component from all bundles: " + item.Name + "...";
                            }
                        });

                        // Bundles are looked up for this one component only; an empty result
                        // raises DeleteFromBundleWarning and the loop carries on with the next
                        // component, so with three components where only the second is in no
                        // bundle, the first and third are still detached.
                        List<System.Guid> BundleIdsList = _repositoryDataStore.GetComponentBundlesIdList(new List<System.Guid> { item.ID }, _repository.Id);
                        if (BundleIdsList.Count == 0)
                        {
                            DeleteFromBundleWarning = true;
                        }
                            
                        foreach (System.Guid BundleId in BundleIdsList)
                        {
                            _repositoryDataStore.removeComponentFromBundle(item.ID, BundleId);
                        }
                        
                    }                                       

                    //Clear database cache
                    RMDatabaseCache.Instance.ResetCache(this._repository.Id);

                    return true;
                }
                catch (Exception)
                {
                    // A failure here leaves earlier components already detached from their
                    // bundles, so the cache is reset before the error is passed on.
                    RMDatabaseCache.Instance.ResetCache(this._repository.Id);
                    throw;
                }
            }

        }
        #endregion [Helper Methods]

    }
}
