/*
 * Presents one software repository as a tab that holds its own sub-tabs for bundles, components
 * and inventory, and offers the repository-level commands (sync, save, compare, properties).
 * EnsureDataAvailable loads the repository object on a pool thread, then builds the sub-tabs on
 * the UI scheduler, then asks each sub-tab to load its own data on a pool thread, while a watcher
 * task logs failures and closes the tab on error. The three steps share one cancellation token,
 * which is cancelled before a reload and on dispose. A completed sync swaps the underlying
 * repository model, disposes the sub-tabs and runs the load again. Sync, save and full export each
 * show a modal progress dialog and then act on the dialog's result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Linq;
using ControlLibrary.Controls.Dialog;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.Forms;
using Torritix.LORMETO.UI.Helpers;
using Torritix.LORMETO.UI.Model;
using Torritix.LORMETO.UI.View;
using Interfaces.Applications.Objects;
using JobManager.JobService;
using RepositoryController.Objects;
using RepositoryManager;
using RepositoryManager.Utilities;
using RMCoreLibrary.RMCore;
using RMDataServiceLibrary.DataServiceAPI;
using RollingLog;
using RepoCode = RMDataServiceLibrary.DataServiceAPI.RepoCode;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// View model to represent a software repository
    /// </summary>
    public class RepositoryViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Replaced on each EnsureDataAvailable call not made during an unfinished load, and
        /// cancelled before a reload or on dispose, so one token covers only the current load's
        /// continuations.
        /// </summary>
        CancellationTokenSource _cts;
        /// <summary>
        /// The repository model every property reads from; SyncCatalog can replace it, so Id and
        /// InternalId can change during this object's life.
        /// </summary>
        SoftwareRepository _repository;
        readonly IRepositoryDataStore _repositoryDataStore;
        ObservableCollection<WorkspaceViewModel> _workspaces;
        ReadOnlyCollection<CommandViewModel> _commands;
        /// <summary>
        /// Repository object returned by the data store; it stays null until a load or
        /// RefreshRepositoryObject sets it, and the compare, export and default-tab logic read it.
        /// </summary>
        IRepository _legacyRepository;
        WorkspaceViewModel _activeRepositoryWorkspace;
        /// <summary>
        /// The UI-side tab-building task of the latest load; EnsureDataAvailable checks it to avoid
        /// starting a second load while one is still running.
        /// </summary>
        Task _loadTask;

        /// <summary>
        /// Initalize a new instance of RepositoryViewModel.
        /// </summary>
        /// <param name="repository">repository model object</param>
        /// <param name="repositoryDataStore">data store from which bundles are loaded</param>
        public RepositoryViewModel(SoftwareRepository repository, IRepositoryDataStore repositoryDataStore)
        {
            // The token source is created before the null checks, so the field is never null, even
            // when a later check throws.
            _cts = new CancellationTokenSource();
            if (repository == null) { throw new ArgumentNullException("repository"); }
            if (repositoryDataStore == null) { throw new ArgumentNullException("repositoryDataStore"); }

            _repository = repository;
            _repositoryDataStore = repositoryDataStore;
            // InternalId carries the repository Id so the hosting code can match this tab to its
            // repository.
            InternalId = _repository.Id;
            // Source and published repositories get their own tab icon, read from the repository
            // code at construction.
            TabIconResource = IsReadOnly ? "tab_src_repository" : "tab_repository";

            RegisterSharedEvents();
        }

        private static void RegisterSharedEvents()
        {
        }

        private static void UnRegisterSharedEvents()
        {
        }

        #region primitives

        /// <summary>
        /// Identifier for the software repository
        /// </summary>
        public Guid Id { get { return _repository.Id; } }

        /// <summary>
        /// Get the date the repository was created
        /// </summary>
        public DateTime CreatedDate { get { return _repository.CreatedDate; } }

        /// <summary>
        /// Get the date the repository was modified
        /// </summary>
        public DateTime ModifiedDate { get { return _repository.ModifiedDate; } }

        /// <summary>
        /// Gets the date the repo is imported, if the repo is a source repo
        /// </summary>
       public DateTime? ImportDate { get { return _repository.ImportDate; } }

        /// <summary>
        /// Gets the date the repo is published, if the repo is a source repository
        /// </summary>
       public DateTime? PublishDate { get { return _repository.PublishDate; } }

        /// <summary>
        /// Get or sets the repository name
        /// </summary>
        public string Name
        {
            get { return _repository.Name; }
            set
            {
                // The comparison ignores case, so a change of case only, such as "Repo" to "REPO",
                // is neither stored nor raised.
                if (string.Compare(_repository.Name, value, StringComparison.InvariantCultureIgnoreCase) == 0) { return; }

                _repository.Name = value;

                OnPropertyChanged("Name");
                // DisplayName returns Name, so bound tab headers need their own notification.
                OnPropertyChanged("DisplayName");
            }
        }


        /// <summary>
        /// Gets the repository code value
        /// </summary>
        public RepoCode Code
        {
            get { return _repository.Code; }
        }

        /// <summary>
        /// Gets or sets repository description
        /// </summary>
        public string Description
        {
            get { return _repository.Description; }
            set
            {
                if (string.Compare(_repository.Description, value, StringComparison.InvariantCultureIgnoreCase) == 0) { return; }

                _repository.Description = value;

                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets repository location
        /// </summary>
        public string Location
        {
            // Wraps the stored location in parentheses, for example "C:\Repo" becomes "(C:\Repo)".
            get { return string.Format("({0})", _repository.Location); }
        }

        /// <summary>
        /// Gets or sets the repository author name
        /// </summary>
        public string Author
        {
            get { return _repository.Author; }
            set
            {
                if (string.Compare(_repository.Author, value, StringComparison.InvariantCultureIgnoreCase) == 0) { return; }

                _repository.Author = value;

                OnPropertyChanged("Author");
            }
        }

        /// <summary>
        /// Gets bundle count
        /// </summary>
        public int NumOfBundles
        {
            get
            {
                return _repository.NumOfBundles;
            }
        }

        /// <summary>
        /// Gets component count
        /// </summary>
        public int NumOfComponents
        {
            get
            {
                return _repository.NumOfComponents;
            }
        }

        public IRepository RepositoryObject
        {
            get{ return _legacyRepository; }
        }

        /// <summary>
        /// Reloads the repository object synchronously on the calling thread; it does not rebuild
        /// the sub-tabs.
        /// </summary>
        public void RefreshRepositoryObject()
        {
            _legacyRepository = _repositoryDataStore.GetRepositoryObject(_repository.Id);
        }


        public bool IsReadOnly
        {
            get
            {
                // Code is a flag set; having either the source or the published flag is enough, so
                // a code that combines one of them with other flags still counts as read-only.
                return (Code & RepoCode.SourceRepository) == RepoCode.SourceRepository || (Code & RepoCode.PublishedRepository) == RepoCode.PublishedRepository;
            }
        }

        public bool IsClient
        {
            get
            {
                return (Code & RepoCode.Client) == RepoCode.Client;
            }
        }
        #endregion

        /// <summary>
        /// Ensures that data is loaded for all the sub workspaces.
        /// </summary>
        public override void EnsureDataAvailable()
        {
            // A running load that has not been cancelled makes this call do nothing; after
            // SyncCatalog cancels the token, this check passes and a new load can start.
            if (_loadTask != null && !_loadTask.IsCompleted && !_cts.IsCancellationRequested) { return; }
            _cts = new CancellationTokenSource();
            // Sub-tabs that already exist mean the data is loaded; the token source is still
            // renewed first.
            if (RepositoryWorkspaces.Count != 0) { return; }

            // Runs on a pool thread: marks the view busy, fetches the repository object and starts
            // DupSizer background processing for this repository Id.
            var getDataTask = Task<IRepository>.Factory.StartNew(() =>
            {
                IsBusy = true;
                _legacyRepository = _repositoryDataStore.GetRepositoryObject(_repository.Id);
                DupSizer.StartProcessing(_repository.Id, RMCoreLibrary.RMCore.CheckConnectionUtility.CheckConnection, false);
                return _legacyRepository;
            });

            // Runs on the UI scheduler because it adds to the bound collection.
            // OnlyOnRanToCompletion means a failed fetch skips this step, and that skip reaches
            // the watcher as a cancellation.
            var showDataTask = getDataTask.ContinueWith(o =>
            {
                // A null repository object means no sub-tabs are added and the view is only marked
                // not busy.
                if (o.Result != null)
                {
                    #region add all tabs

                    // The order of adds fixes the tab indexes: a non-client repository gets
                    // bundles at 0, components at 1 and, if present, inventory at 2; a client
                    // repository gets components only, at 0.
                    if (!IsClient)
                    {
                        RepositoryWorkspaces.Add(new AllBundlesViewModel(this, _repositoryDataStore));
                    }
                    RepositoryWorkspaces.Add(new AllComponentsViewModel(this, _repositoryDataStore));                    

                    if (!IsClient)
                    {
                        // The inventory tab is added only when the data store returns inventory
                        // XML for this repository.
                        var xmlDoc = _repositoryDataStore.GetInventoryXML(_repository.Id);
                        if (xmlDoc != null)
                        {
                            var repoinventory = new AllInventoryViewModel(this);
                            RepositoryWorkspaces.Add(repoinventory);
                        }
                    }
                    #endregion

                    // DefaultTabIndex only returns 0 or 1, and it returns 1 only for a non-client
                    // repository, which has both bundle and component tabs, so the index always
                    // points at an existing tab.
                    ActiveRepositoryWorkspace = RepositoryWorkspaces[DefaultTabIndex];
                }
                IsBusy = false;
                return;
            }, _cts.Token, TaskContinuationOptions.OnlyOnRanToCompletion,
            ApplicationLoader.UiScheduler);
            _loadTask = showDataTask;

            #region fetch count of bundles and components

            // Runs on a pool thread after the tabs exist. The token is checked before each tab, so
            // a cancel stops the remaining tabs from starting their own loads.
            var ensureDataTask = showDataTask.ContinueWith(p =>
            {
                foreach (var workspaceViewModel in RepositoryWorkspaces)
                {
                    _cts.Token.ThrowIfCancellationRequested();
                    workspaceViewModel.EnsureDataAvailable();
                }
            }, _cts.Token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);
            #endregion

            // Watcher task: waits on all three steps off the UI thread so a failure can be logged
            // and reported without blocking the UI.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Task.WaitAll(getDataTask, showDataTask, ensureDataTask);
                }
                catch (AggregateException ae)
                {

                    ae.Handle((e) =>
                    {
                        // Cancellation, including the skipped continuations after a failed step,
                        // is tolerated silently; TaskCanceledException derives from
                        // OperationCanceledException, so it is caught here too.
                        if (e is OperationCanceledException)
                        {
                            return true;
                        }
                        RollingTrace.TraceError(e.Message + "\nStack Trace:\n" + e.StackTrace);
                        // Any other error is logged with its stack trace and then closes this
                        // repository tab through DisplayErMsgOnUiThread.
                        DisplayErMsgOnUiThread();
                        return true;
                    });

                }
            });

            // Read-only repositories also subscribe to the catalog-update event before triggering
            // the check, so a result raised during the check is not missed.
            if (IsReadOnly)
            {
                SharedEvents.OnSourceCatalogUpdateAvailable += SharedEvents_OnSourceCatalogUpdateAvailable;
                SharedEvents.SourceCatalogUpdateCheck(null,null);
            }
        }

        private void DisplayErMsgOnUiThread()
        {
            // Parallel.Invoke with the UI scheduler shows the message box on the UI thread, and
            // the calling watcher thread waits until the action has finished.
            var op = new ParallelOptions();
            op.TaskScheduler = ApplicationLoader.UiScheduler;

            Parallel.Invoke(op,
                () =>
                {
                    var result = Torritix_MessageBox.Show("Error occured while loading. The repository will now be closed.", "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    // After the user closes the message, this view model is passed to
                    // SharedEvents.WorkspaceRemove.
                    SharedEvents.WorkspaceRemove(this);
                }
               );
        }

        /// <summary>
        /// Picks the sub-tab that is selected first: components (index 1) when a non-client
        /// repository has no bundles but has components, otherwise index 0. For example, 0 bundles
        /// and 12 components give 1; 3 bundles and 0 components give 0.
        /// </summary>
        private int DefaultTabIndex
        {
            get
            {
                if (IsClient)
                    return 0;

                // Only the Repository type exposes the bundle and component lists; any other
                // IRepository, or null, falls back to index 0.
                Repository legacyRepo = RepositoryObject as Repository;
                if (legacyRepo == null)
                    return 0;

                if (legacyRepo.Bundles.Count == 0 && legacyRepo.Components.Count > 0)
                    return 1;

                return 0;
            }
        }

        private void SharedEvents_OnSourceCatalogUpdateAvailable(object sender, EventArgs<bool> e)
        {
            // The handler removes itself first, so each subscription answers one check;
            // EnsureDataAvailable subscribes again on the next load.
            SharedEvents.OnSourceCatalogUpdateAvailable -= SharedEvents_OnSourceCatalogUpdateAvailable;
            // A false parameter means there is no new catalog, so the user is not prompted.
            if(e.Parameter == false)
                return;

            var result = Torritix_MessageBox.Show("New Catalog is available for sync. Do you wish to update the database now?", "New Catalog", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                SyncCatalog();
            }
        }


        #region commands

        /// <summary>
        /// Built lazily on first access and then cached, so the command set reflects IsReadOnly at
        /// that first access.
        /// </summary>
        public ReadOnlyCollection<CommandViewModel> Commands
        {
            get
            {
                if (_commands == null)
                {
                    var cmds = CreateCommands();
                    _commands = new ReadOnlyCollection<CommandViewModel>(cmds);
                }
                return _commands;
            }
        }

        List<CommandViewModel> CreateCommands()
        {
            // Read-only repositories get an extra Sync command at the front; both sets end with
            // Properties, which has no separator after it.
            if (IsReadOnly)
            {
                return new List<CommandViewModel>
                {
                    new CommandViewModel(MenuCaptions.RepoSyncDatabaseWithSource.ToGridCaptionString(),
                        new RelayCommand(param =>
                        {
                            SyncCatalog();
                        })) {UpImageResource="sync_src_catalog", DisableImageResource="sync_src_catalog_disabled", IsNextSeparatorVisible=true},

                    new CommandViewModel(MenuCaptions.RepoExport.ToGridCaptionString(),
                        new RelayCommand(param =>
                        {
                            ExportRepository();
                        })) {UpImageResource="export", DisableImageResource="export_disabled", IsNextSeparatorVisible=true},

                    new CommandViewModel(MenuCaptions.RepoCheckforUpdates.ToGridCaptionString(),
                        new RelayCommand(param =>
                        {
                            ShowCompareUpdate();
                        })) {UpImageResource="check_src_updates", DisableImageResource="check_src_updates_disabled", IsNextSeparatorVisible=true},

                    new CommandViewModel(MenuCaptions.RepoProperties.ToGridCaptionString(),
                        new RelayCommand(param =>
                        {
                            ShowProperties();
                        })) {UpImageResource="repository_properties", DisableImageResource="repository_properties_disabled", IsNextSeparatorVisible=false}
                };
            }

            return new List<CommandViewModel>
            {
                new CommandViewModel(MenuCaptions.RepoExport.ToGridCaptionString(),
                    new RelayCommand(param =>
                    {
                        ExportRepository();
                    })) {UpImageResource="export", DisableImageResource="export_disabled", IsNextSeparatorVisible=true},

                new CommandViewModel(MenuCaptions.RepoCheckforUpdates.ToGridCaptionString(),
                    new RelayCommand(param =>
                    {
                        ShowCompareUpdate();
                    })) {UpImageResource="check_src_updates", DisableImageResource="check_src_updates_disabled", IsNextSeparatorVisible=true},

                new CommandViewModel(MenuCaptions.RepoProperties.ToGridCaptionString(),
                    new RelayCommand(param =>
                    {
                        ShowProperties();
                    })) {UpImageResource="repository_properties", DisableImageResource="repository_properties_disabled", IsNextSeparatorVisible=false}
            };
        }

        void ShowProperties()
        {
            WinformAccess.ShowRepositoryPropertiesWindow(this);
        }

        void ShowCompareUpdate()
        {
            // The same repository object is passed as both arguments of the update window.
            WinformAccess.ShowUpdateWindow(_legacyRepository, _legacyRepository);
        }

        void SyncCatalog()
        {
            // The connection is checked only when the source and remote repository paths are
            // equal, ignoring case; if the check fails, the sync is abandoned before any dialog
            // opens.
            if (string.Compare(Utility.SourceRepositoryPath, Utility.RemoteRepositoryPath, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                var result = RMCoreLibrary.RMCore.CheckConnectionUtility.CheckConnection(string.Empty);
                if (result == false)
                {
                    return;
                }
            }

            SyncCatalogViewModel syncVm = new SyncCatalogViewModel(_repositoryDataStore);
            ProgressDialog view = new ProgressDialog();
            EventHandler handler = null;
            // The handler removes itself before closing the dialog, so the view model keeps no
            // reference to the closed window.
            handler = (a,b) =>
            {
                syncVm.RequestClose -= handler;
                view.Close();
            };

            syncVm.RequestClose += handler;
            view.DataContext = syncVm;
            // ShowDialog blocks until the sync view model raises RequestClose; Result is read only
            // after that.
            view.ShowDialog();

            switch (syncVm.Result)
            {
                case PopResult.Completed:
                    if (syncVm.UpdatedRepository != null)
                    {
                        // After a sync this view model points at the new repository, so its Id
                        // changes and InternalId must follow it.
                        // The background sizer of the old repository is stopped before its Id is
                        // replaced, and pending loads are stopped before the tabs are disposed.
                        DupSizer.StopProcessing(_repository.Id);
                        _repository = syncVm.UpdatedRepository;
                        InternalId = _repository.Id;

                        _cts.Cancel();

                        foreach (var workspaceViewModel in RepositoryWorkspaces)
                        {
                            workspaceViewModel.Dispose();
                        }
                        RepositoryWorkspaces.Clear();

                        // The token was cancelled and the tabs were cleared, so the
                        // unfinished-load guard and the empty-collection check both pass and a
                        // full reload starts for the new repository Id.
                        EnsureDataAvailable();
                        // Bound fields such as Name and the counts now come from the new model, so
                        // the bindings are told to read them again.
                        RaisePropertyChanges();
                    }
                    else
                    {
                        Torritix_MessageBox.Show("No new repository is available.", "Source Repository");
                    }
                    break;
                case PopResult.Canceled:
                    {
                        DeleteRepositoryViewModel deleteVm;
                        // A missing updated repository, or one whose Id is the empty Guid, gets a
                        // delete view model with no repository list; otherwise that repository is
                        // wrapped in a new view model and passed in the list.
                        if (syncVm.UpdatedRepository == null || syncVm.UpdatedRepository.Id == default(Guid))
                        {
                            deleteVm = new DeleteRepositoryViewModel(_repositoryDataStore);
                        }
                        else
                        {
                            var repoList = new List<RepositoryViewModel>();
                            // The constructor only stores the model and sets the icon; it starts
                            // no loading, so this wrapper only carries the repository into the
                            // delete view model.
                            var repoVm = new RepositoryViewModel(syncVm.UpdatedRepository, _repositoryDataStore);
                            repoList.Add(repoVm);
                            deleteVm = new DeleteRepositoryViewModel(_repositoryDataStore, repoList);
                        }
                        deleteVm.DisplayMessage = "Cancelling operation...";
                        // The cancel-time progress dialog cannot itself be cancelled by the user.
                        deleteVm.IsCancelable = false;
                        ProgressDialog vmView = new ProgressDialog();
                        EventHandler vmhandler = null;
                        vmhandler = (a, b) =>
                        {
                            deleteVm.RequestClose -= vmhandler;
                            vmView.Close();
                        };
                        deleteVm.RequestClose += vmhandler;
                        vmView.DataContext = deleteVm;
                        vmView.ShowDialog();                        
                    }
                    break;
                case PopResult.Faulted:
                    Torritix_MessageBox.Show("Error occured.", "Source Repository", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
            }
        }

        private void ExportRepository()
        {
            var form = WinformAccess.ExportRepoWindow(_legacyRepository);

            // An empty output path means nothing is exported.
            if (string.IsNullOrEmpty(form.OutputPath))
                return;

            // Catalog-only takes precedence: when it is set, the full-save flag is not checked;
            // when neither is set, nothing happens.
            if (form.CatalogOnly)
            {
                SaveCatalog(form.OutputPath, form.BaseLocation, form.GenerateReport);
                return;
            }
            if(form.FullReposave)
            {
                PreProcessFullExportJob(_repository.Id, form.OutputPath, form.GenerateReport);
            }
            
        }

        void SaveCatalog(string outputLocation, string baselocation, bool genReport)
        {
            // Uses the save-catalog constructor of SyncCatalogViewModel with this repository Id,
            // the output and base locations, and the report flag.
            var syncVm = new SyncCatalogViewModel(_repository.Id, outputLocation, baselocation, genReport);
            var view = new ProgressDialog();
            EventHandler handler = null;
            handler = (a, b) =>
            {
                syncVm.RequestClose -= handler;
                view.Close();
            };
            syncVm.RequestClose += handler;
            view.DataContext = syncVm;
            view.ShowDialog();

            switch (syncVm.Result)
            {
                case PopResult.Completed:
                    // Long paths are cut for the message only; for example, a 70-character path
                    // shows its first 50 characters followed by "...".
                    if (outputLocation.Length > 50)
                        outputLocation = outputLocation.Substring(0, 50) + "...";

                    string message = string.Format("Catalog successfully saved to \n{0}", outputLocation);
                    Torritix_MessageBox.Show(message, "Export Catalog",
                     MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                case PopResult.Canceled:
                    Torritix_MessageBox.Show("Operation was cancelled", "Export Catalog",
                     MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                case PopResult.Faulted:
                    Torritix_MessageBox.Show("Error occured while saving catalog", "Export Catalog",
                     MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
            }
        }

        /// <summary>
        /// Static: it works only from the repository Id it is given, so it reads no state of this
        /// instance.
        /// </summary>
        private static void PreProcessFullExportJob(Guid repoid, string outputPath, bool genReport)
        {
            var ppVm = new PreProcessJobViewModel(repoid);
            var view = new ProgressDialog();
            // A fresh job Id is created for each export request.
            var jobmethod = new ExportRepositoryJob() {JobID = Guid.NewGuid()};
          
            EventHandler handler = null;
            handler = (a, b) =>
                                              {                                                  
                                                  ppVm.RequestClose -= handler;
                                                  view.Close();
                                              };
            ppVm.RequestClose += handler;
            view.DataContext = ppVm;
            ppVm.NeedPrefix = false;
            // The job object is handed to the preprocessing view model before the dialog opens,
            // and CatalogXML is read from that view model after it closes.
            ppVm.JobMethod = jobmethod;
            view.ShowDialog();

            switch (ppVm.Result)
            {
                case PopResult.Completed:
                    // A completed preprocessing without catalog XML counts as a failure, and no
                    // job is submitted.
                    if (ppVm.CatalogXML != null)
                    {
                        // The catalog is attached to the job created above, and then the view
                        // model's JobMethod, cast to ExportRepositoryJob, is what gets submitted.
                        jobmethod.CatalogXml = ppVm.CatalogXML;
                        ApplicationLoader.JobService.SubmitExportRepositoryJob(repoid, (ExportRepositoryJob) ppVm.JobMethod, outputPath, false, genReport);

                        Torritix_MessageBox.Show("The Export operation has been submitted to the Jobs Queue." + "\n" + "Please check the Jobs Queue for progress on the operation.",
                        "Export Queued", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        Torritix_MessageBox.Show("Preprocessing of job failed", "Export process");
                    }
                    break;
                case PopResult.Canceled:
                    Torritix_MessageBox.Show("Preprocessing was canceled.", "New Job submission");
                    break;
                case PopResult.Faulted:
                    Torritix_MessageBox.Show("Error occured.", "New job submission", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Cleanup this instance
        /// </summary>
        protected override void OnDispose()
        {
            // Stops DupSizer for the current Id, which may be the synced repository's Id, and
            // cancels pending load steps before the sub-tabs are disposed.
            DupSizer.StopProcessing(_repository.Id);
            _cts.Cancel();
            foreach (var workspaceViewModel in RepositoryWorkspaces)
            {
                workspaceViewModel.Dispose();
            }
            RepositoryWorkspaces.Clear();

            // Detaches the collection handler added when the collection was created, so the
            // collection no longer calls back into this disposed object.
            RepositoryWorkspaces.CollectionChanged -= OnRepositoryWorkspacesChanged;

            UnRegisterSharedEvents();
        }

        /// <summary>
        /// Repository name
        /// </summary>
        public override string DisplayName
        {
            get { return Name; }
            // Setting DisplayName goes through Name, so the same case-insensitive change check and
            // both notifications apply.
            protected set { Name = value; }
        }

        /// <summary>
        /// Get a collection of workspaces for the user
        /// </summary>
        public ObservableCollection<WorkspaceViewModel> RepositoryWorkspaces
        {
            get
            {
                // Created on first access, with the change handler attached once, so every sub-tab
                // added later gets its close handler wired.
                if (_workspaces == null)
                {
                    _workspaces = new ObservableCollection<WorkspaceViewModel>();
                    _workspaces.CollectionChanged += OnRepositoryWorkspacesChanged;
                }
                return _workspaces;
            }
        }

        public WorkspaceViewModel ActiveRepositoryWorkspace
        {
            get
            {
                return _activeRepositoryWorkspace;
            }

            // There is no equality check: every assignment raises the change and refreshes the
            // menus, even when the same tab is assigned again.
            set
            {
                _activeRepositoryWorkspace = value;
                OnPropertyChanged("ActiveRepositoryWorkspace");
                SharedEvents.MenuRefresh(null, null);
            }
        }

        /// <summary>
        /// Workspace is added/removed from the collection
        /// </summary>
        /// <param name="sender">originator of the event</param>
        /// <param name="e">event parameter</param>
        void OnRepositoryWorkspacesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Subscribing on add and unsubscribing on remove lets a sub-tab's close request reach
            // OnWorkspaceRequestClose for as long as it is in the collection.
            if (e.NewItems != null && e.NewItems.Count != 0)
            {
                foreach (WorkspaceViewModel workspace in e.NewItems)
                {
                    workspace.RequestClose += OnWorkspaceRequestClose;
                }
            }

            if (e.OldItems != null && e.OldItems.Count != 0)
            {
                foreach (WorkspaceViewModel workspace in e.OldItems)
                {
                    workspace.RequestClose -= OnWorkspaceRequestClose;
                }
            }
        }

        /// <summary>
        /// A workspace is requested to close. When this happens, dispose the workspace view model and remove it from
        /// the collection.
        /// </summary>
        /// <param name="sender">originator of the event</param>
        /// <param name="e">event arg param</param>
        void OnWorkspaceRequestClose(object sender, EventArgs e)
        {
            var workspace = sender as WorkspaceViewModel;
            if (workspace != null)
            {
                // The tab is disposed before removal; the removal then fires
                // OnRepositoryWorkspacesChanged, which unsubscribes its close handler.
                workspace.Dispose();
                RepositoryWorkspaces.Remove(workspace);
            }
        }

        /// <summary>
        /// Refresh all tied up view model properties
        /// </summary>
        private void RaisePropertyChanges()
        {
            // Raised after SyncCatalog swaps the model, so every listed binding re-reads its value
            // from the new repository.
            OnPropertyChanged("Name");
            OnPropertyChanged("DisplayName");
            OnPropertyChanged("Description");
            OnPropertyChanged("Author");
            OnPropertyChanged("Location");
            OnPropertyChanged("NumOfBundles");
            OnPropertyChanged("NumOfComponents");
            OnPropertyChanged("CreatedDate");
            OnPropertyChanged("ModifiedDate");
        }
    }
}
