/*
 * Maintains the workspace's list of repositories: an ObservableCollection of RepositoryViewModel,
 * wrapped by a ListCollectionView whose filter passes everything, filled by EnsureDataAvailable
 * and kept current by handlers on shared events for add, remove, open, refresh, delete-window and
 * deserialization. Loading is a three-step task chain: it builds the view models on a background
 * thread, clears the collection on the UI scheduler, then feeds the collection in sleep-separated
 * slices that AddBatch applies on the UI scheduler. Every collection change, and every IsSelected
 * change on an item, re-raises AllSelected, TotalCount and IsEmpty for bindings. Commands open,
 * delete, refresh, import and create repositories, several of them through modal ProgressDialog
 * windows that their view models close by raising RequestClose. One CancellationTokenSource,
 * cancelled in OnDispose, stops pending loading and batch work, and disposal also detaches every
 * shared event that the constructor registered.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using ControlLibrary.Controls.Dialog;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.View;
using RepositoryController.Objects;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;
using JobManager.Interfaces;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// This is a subclass of WorkspaceViewModel. A WorkspaceViewModel is one type of ViewModel that 
    /// can be displayed on the main screen, in a region designated to hold ViewModels. Using different
    /// commands, the user can switch the content that is displayed, namely the ViewModel.
    /// </summary>
    public class AllRepositoriesViewModel : WorkspaceViewModel
    {
        #region Members...

        /// <summary>
        /// Source of all repository records; handlers and commands also pass it to each
        /// RepositoryViewModel, DeleteRepositoryViewModel and SyncCatalogViewModel they create.
        /// </summary>
        private readonly IRepositoryDataStore _repositoryDataStore;
        /// <summary>
        /// Shared by the loading chain in EnsureDataAvailable and by every AddBatch task. It is
        /// cancelled only in OnDispose and never replaced, so any EnsureDataAvailable call made
        /// after disposal produces tasks that are cancelled before they run.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        #endregion

        #region Initialization...

        /// Constructor...
        /// Initializes a new instance of the AllRepositoriesViewModel class.
        public AllRepositoriesViewModel(IRepositoryDataStore repositoryDataStore)
            : base(false)
        {
            // Every handler and command reads from the store, so a null argument is rejected here
            // instead of failing inside a later event or background task.
            if (repositoryDataStore == null)
                throw new ArgumentNullException("repositoryDataStore");

            // set display name, icon and repositories...
            DisplayName = "My Repositories";
            this.TabIconResource = "tab_all_repository";

            _repositoryDataStore = repositoryDataStore;

            // The collection is created and hooked to OnCollectionChanged before the view is built
            // over it and before shared events are registered, so every added item gets its
            // IsSelected listener.
            AllRepositories = new ObservableCollection<RepositoryViewModel>();
            AllRepositories.CollectionChanged += OnCollectionChanged;

            // The view is created on the UI scheduler, and the constructor blocks on Wait until it
            // exists, so AllRepositoriesView is non-null for AllSelected and for bindings as soon
            // as the constructor returns.
            Task.Factory.StartNew(() =>
            {
                AllRepositoriesView = new ListCollectionView(AllRepositories);
                // The filter accepts every item, so the view and AllRepositories hold the same
                // entries and TotalCount matches the number of rows the view exposes.
                AllRepositoriesView.Filter = item =>
                {

                    return true;

                };
            }
            , CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler).Wait();

            // Registered last, after the collection and view exist, so an event raised right after
            // construction finds them ready; OnDispose undoes this through UnRegisterSharedEvents.
            RegisterSharedEvents();
        }

        /// <summary>
        /// Queues one batch onto the UI scheduler and returns without waiting, so the slicing loop
        /// in EnsureDataAvailable is not held up while the UI thread adds items. After the items
        /// are in, the summary properties are re-raised. IsBusy becomes false only when resetIsBusy
        /// is true; with false it keeps its current value. If _cts is already cancelled when the
        /// task would start, the whole batch is skipped.
        /// </summary>
        private void AddBatch(IEnumerable<RepositoryViewModel> list, Boolean resetIsBusy = false)
        {
            Task.Factory.StartNew(() =>
            {
                // 2. Add the batch to the view...
                foreach (var item in list)
                {
                    // Checked before every item so that disposal can stop a batch part-way; the
                    // exception ends the task as cancelled and the remaining items are not added.
                    _cts.Token.ThrowIfCancellationRequested();

                    // An item already present is removed and reinserted at the same index instead
                    // of being added twice. This raises a Remove and then an Add notification, so
                    // bound rows refresh, and OnCollectionChanged unhooks and then rehooks its
                    // IsSelected listener, leaving one subscription. Contains, IndexOf and Remove
                    // go by the item's equality, so if a different but equal instance is passed,
                    // the stored one is removed and the passed one takes its place.
                    if (AllRepositories.Contains(item))
                    {
                        int itemPosition = AllRepositories.IndexOf(item);
                        AllRepositories.Remove(item);
                        AllRepositories.Insert(itemPosition, item);
                    }
                    else
                        AllRepositories.Add(item);
                }

                // lets notify everyone else...
                RaisePropertyChanges();

                // lets turn off the busy-indicator...
                IsBusy = !resetIsBusy && IsBusy;

            }, _cts.Token, TaskCreationOptions.None, ApplicationLoader.UiScheduler);
        }

        /// <summary>
        /// Each subscription gives the event source a reference to this instance, which keeps it
        /// reachable and receiving events until UnRegisterSharedEvents runs from OnDispose.
        /// </summary>
        void RegisterSharedEvents()
        {
            RepositoryManager.Utilities.SharedEvents.OnMyRepositoryAdd += SharedEvents_OnMyRepositoryAdd;
            RepositoryManager.Utilities.SharedEvents.OnMyRepositoryRemove += SharedEvents_OnMyRepositoryRemove;
            RepositoryManager.Utilities.SharedEvents.OnMyRepositoriesRefresh += SharedEvents_OnMyRepositoriesRefresh;
            RepositoryManager.Utilities.SharedEvents.OnOpenRepository += SharedEvents_OnOpenRepository;
            SharedUIEvents.OnDeSerializeRefreshInfo += SharedEvents_OnDeSerialize;
            RepositoryManager.Utilities.SharedEvents.OnMyRepositoryDeleteWindow += SharedEvents_OnMyRepositoryDeleteWindow;
            RepositoryManager.Utilities.SharedEvents.OnShowBundleDisclaimer += SharedEvents_OnShowBundleDisclaimer;
        }

        /// <summary>
        /// Must remove the same seven handlers that RegisterSharedEvents adds; any handler left out
        /// here would keep being called after disposal.
        /// </summary>
        void UnRegisterSharedEvents()
        {
            RepositoryManager.Utilities.SharedEvents.OnMyRepositoryAdd -= SharedEvents_OnMyRepositoryAdd;
            RepositoryManager.Utilities.SharedEvents.OnMyRepositoryRemove -= SharedEvents_OnMyRepositoryRemove;
            RepositoryManager.Utilities.SharedEvents.OnMyRepositoriesRefresh -= SharedEvents_OnMyRepositoriesRefresh;
            RepositoryManager.Utilities.SharedEvents.OnOpenRepository -= SharedEvents_OnOpenRepository;
            SharedUIEvents.OnDeSerializeRefreshInfo -= SharedEvents_OnDeSerialize;
            RepositoryManager.Utilities.SharedEvents.OnMyRepositoryDeleteWindow -= SharedEvents_OnMyRepositoryDeleteWindow;
            RepositoryManager.Utilities.SharedEvents.OnShowBundleDisclaimer -= SharedEvents_OnShowBundleDisclaimer;
        }

        /// <summary>
        /// Reads a RepositoryRefreshInfo from the stream, starting at its current position, and
        /// checks that its RepoID matches catalogReleaseID. It then copies the fields into a new
        /// RepoRefreshCoreModel keyed by the given repoID. A mismatch, and any exception (a type
        /// refused by RefreshInfoBinder, a stream already at its end, or a null catalogReleaseID,
        /// RepoID or InventoryXML), is logged and turned into a null result, so callers must treat
        /// null as failure.
        /// </summary>
        private RepoRefreshCoreModel SharedEvents_OnDeSerialize(System.IO.MemoryStream memoryStream, Guid repoID,string catalogReleaseID)
        {
            try
            {
                // Deserialize the refresh info from the stream.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder is set before Deserialize, so a RepositoryRefreshInfo is the only
                // type that can be created from the stream.
                formatter.Binder = new RefreshInfoBinder();
                var repoInfo = (RepositoryRefreshInfo)formatter.Deserialize(memoryStream);

                // Lower-casing both sides makes the match case-insensitive: for example, "abc" and
                // "ABC" match, while any other text logs an error and returns null.
                if (catalogReleaseID.ToLower() != repoInfo.RepoID.ToLower())
                {
                    RollingTrace.TraceError("Repository refresh file does not match with repository");
                    return null;
                }

                RepoRefreshCoreModel refreshModel = new RepoRefreshCoreModel();
                refreshModel.Repository_Id = repoID;
                refreshModel.Repo_Type = repoInfo.RepoType;
                refreshModel.Host = repoInfo.SpectreHost;
                refreshModel.VCHost = repoInfo.VCHost;
                refreshModel.GetAllDeviceUpdates = repoInfo.GetAllDeviceUpdates;
                refreshModel.InventoryXML = repoInfo.InventoryXML.ToString();
                Guid sourceRepoID;
                // SourceRepository is stored as text; a value that does not parse as a Guid,
                // including null or empty, becomes Guid.Empty instead of failing the whole read.
                if (Guid.TryParse(repoInfo.SourceRepository,out sourceRepoID))
                    refreshModel.SourceRepository_ID = sourceRepoID;
                else
                    refreshModel.SourceRepository_ID = Guid.Empty;
                return refreshModel;
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Exception deserializing referesh info: " + ex.Message);
                return null;
            }
        }

        // Lets only the refresh info type be created while reading a repository refresh file.
        private sealed class RefreshInfoBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Called for each type name the formatter meets while reading. The assembly name is
            /// ignored, so the match goes by the full type name of RepositoryRefreshInfo alone. Any
            /// other name throws a SerializationException, which SharedEvents_OnDeSerialize catches
            /// and turns into a null result.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName != typeof(RepositoryRefreshInfo).FullName)
                    throw new System.Runtime.Serialization.SerializationException("Unexpected type in repository refresh file: " + typeName);
                return typeof(RepositoryRefreshInfo);
            }
        }

        /// <summary>
        /// Forwards the disclaimer request to WinformAccess; strError is passed by reference, so
        /// any value the helper writes to it reaches the code that raised the event.
        /// </summary>
        private bool SharedEvents_OnShowBundleDisclaimer(List<Interfaces.Applications.Objects.IBundle> lstBundles, ref string strError)
        {
            return Torritix.LORMETO.UI.Helpers.WinformAccess.ShowBundleDisclaimer(lstBundles, ref strError);
        }

        /// Provides a means for any windows and views to request the creation of a new repository.
        void SharedEvents_OnMyRepositoryAdd(Guid repositoryId)
        {
            // Loads the repository by Id and appends a new view model for it without first looking
            // for an existing entry with that Id. The Add fires OnCollectionChanged, which hooks
            // the IsSelected listener.
            var repository = _repositoryDataStore.GetRepository(repositoryId);
            var myRepositoryVm = new RepositoryViewModel(repository, _repositoryDataStore);
            AllRepositories.Add(myRepositoryVm);
            
            RaisePropertyChanges();
        }

        void SharedEvents_OnOpenRepository(Guid repositoryId)
        {
            // Reuses the listed view model when one has this Id. Otherwise it loads the
            // repository, wraps it and appends it, so the list and the opened workspace share one
            // instance.
            var repositoryVm = AllRepositories.FirstOrDefault(repo => repo.Id == repositoryId);
            if (repositoryVm == null)
            {
                var repository = _repositoryDataStore.GetRepository(repositoryId);

                var customizeVm = new RepositoryViewModel(repository, _repositoryDataStore);
                AllRepositories.Add(customizeVm);

                repositoryVm = customizeVm;
            }
            // In both cases the same instance is handed to WorkspaceAdd to open it.
            RepositoryManager.Utilities.SharedEvents.WorkspaceAdd(repositoryVm);
        }

        void SharedEvents_OnMyRepositoryRemove(Guid repositoryId)
        {
            // An Id that is not in the list is ignored.
            var repositoryVm = AllRepositories.FirstOrDefault(r => r.Id == repositoryId);
            if (repositoryVm == null)
                return;

            // The view model is disposed before it is removed; the removal then raises
            // CollectionChanged, whose handler unhooks the IsSelected listener.
            repositoryVm.Dispose();
            AllRepositories.Remove(repositoryVm);

            RaisePropertyChanges();
        }

        /// <summary>
        /// A refresh request reloads the whole list through the same batched path the refresh
        /// command uses.
        /// </summary>
        void SharedEvents_OnMyRepositoriesRefresh(object sender, EventArgs e)
        {
            EnsureDataAvailable();
        }

        void SharedEvents_OnMyRepositoryDeleteWindow(Guid repositoryId)
        {
            DeleteRepositoryViewModel deleteVm;//Used for master deletion... 
            // Guid.Empty selects the delete view model built from the store alone. Any other Id
            // builds a one-item list holding a fresh RepositoryViewModel loaded for that Id, not
            // the instance held in AllRepositories.
            if (repositoryId == Guid.Empty)
            {
                deleteVm = new DeleteRepositoryViewModel(_repositoryDataStore);
            }
            else
            {
                List<RepositoryViewModel> repositoryList = new List<RepositoryViewModel>();
                RepositoryViewModel repo = new RepositoryViewModel(_repositoryDataStore.GetRepository(repositoryId), _repositoryDataStore);
                repositoryList.Add(repo);
                deleteVm = new DeleteRepositoryViewModel(_repositoryDataStore, repositoryList);

            }
            deleteVm.DisplayMessage = "Cancelling operation...";
            deleteVm.IsCancelable = false;
            var vmView = new ProgressDialog();
            // The handler is set to null first so the lambda can refer to itself. When deleteVm
            // raises RequestClose, the handler unsubscribes and closes the dialog, so the view
            // model keeps no reference to the closed window.
            EventHandler vmhandler = null;
            vmhandler = (a, b) =>
            {
                deleteVm.RequestClose -= vmhandler;
                vmView.Close();
            };
            deleteVm.RequestClose += vmhandler;
            vmView.DataContext = deleteVm;
            // ShowDialog blocks this handler until RequestClose closes the dialog, so the code
            // that raised the delete-window event waits until then.
            vmView.ShowDialog();
        }
        #endregion

        #region Custom Properties...
        /// <summary>
        /// Created once in the constructor and not reassigned anywhere here, so the
        /// ListCollectionView built over it stays attached to the live list.
        /// </summary>
        ObservableCollection<RepositoryViewModel> AllRepositories { get; set; }
        /// Returns the currently selected repository - used in context menus
        public RepositoryViewModel SelectedRepository { get; set; }


        /// <summary>
        /// True only when the view holds at least one item and every item is selected. An empty or
        /// missing view gives false. Example: three items with two selected give false; with all
        /// three selected, the result is true.
        /// </summary>
        public bool AllSelected
        {
            get
            {
                if (AllRepositoriesView != null)
                {
                    var repositories = AllRepositoriesView.OfType<RepositoryViewModel>().ToList();
                    if (repositories.Count > 0)
                    {
                        return repositories.All(r => r.IsSelected);
                    }

                    return false;
                }
                else
                {
                    return false;
                }
            }
            // Writes the value to every item in the view and then raises AllSelected once; each
            // item's own IsSelected change can also reach OnRepositoryViewModelPropertyChanged, so
            // the summary properties may be raised several times.
            set
            {
                // let's loop through all of the repositories (to be removed) and set the backing field accordingly...
                foreach (RepositoryViewModel repo in AllRepositoriesView.OfType<RepositoryViewModel>())
                {
                    repo.IsSelected = value;
                }

                OnPropertyChanged("AllSelected");
            }
        }

        /// <summary>
        /// Counts the backing collection; because the view filter accepts everything, this equals
        /// the number of items in the view.
        /// </summary>
        public int TotalCount
        {
            get
            {
                return AllRepositories.Count;
            }
        }

        public ListCollectionView AllRepositoriesView { get; private set; }

        /// <summary>
        /// True only when the collection exists and holds no items; a null collection yields false,
        /// not true.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return AllRepositories != null && AllRepositories.Count == 0;
            }
        }

        // creates workspaces for repositories
        public override void EnsureDataAvailable()
        {
            // Reloads the list in three chained steps. First, a background task builds every view
            // model. Second, on success, a UI-scheduler step clears AllRepositories. Third, a
            // background step cuts the list into slices of GridRowBatchSize and passes each one to
            // AddBatch through AddBatchIfCurrent, using the generation from BeginLoad and sleeping
            // GridRefreshSleepTime between full slices. A false result from AddBatchIfCurrent ends
            // the slicing. A faulted or cancelled step skips the later ones, because each
            // continuation runs only on RanToCompletion.
            int generation = BeginLoad();
            Task.Factory
                .StartNew(() => // 1. dataTask...
                {
                    var dataTask = CreateAllRepositories();
                    // IsBusy is set true only when there is something to add. With zero
                    // repositories it becomes false here, because no final batch with resetIsBusy
                    // will run to clear it.
                    IsBusy = dataTask.Count > 0;

                    // we intentionally return a List and NOT an Observable Collection
                    // because we'll be using the Result of the dataTask to push small
                    // batches to the UI - the Result returned by this dataTask has to be
                    // decoupled from the ObservableCollection below...
                    return dataTask;
                }
                , _cts.Token, TaskCreationOptions.None, TaskScheduler.Default)
                .ContinueWith((dataTask) => // 2. primeTask...
                {
                    // 1. Prime the ObservableCollection with the Result of the previous dataTask...
                    AllRepositories.Clear();
                    // Running on the UI scheduler makes the Clear happen on the thread that
                    // created the view. The data task's plain list, not the collection, is passed
                    // on to the slicing step.
                    return dataTask.Result;
                }
                , _cts.Token, TaskContinuationOptions.OnlyOnRanToCompletion, ApplicationLoader.UiScheduler)
                .ContinueWith((task) => // 3. sliceTask...
                {
                    // Counts the items in the current slice and is reset to zero each time a full
                    // slice is sent.
                    byte count = 0;
                    var slice = new List<RepositoryViewModel>(GridRowBatchSize);
                    for (int i = 0; i < task.Result.Count; i++)
                    {
                        slice.Add(task.Result[i]);
                        if (++count == GridRowBatchSize)
                        {
                            count = 0;
                            // A full slice is copied before being handed over. AddBatch's UI task
                            // runs later, and slice is cleared right after the sleep, so without
                            // the copy the batch could see an empty list.
                            if (!AddBatchIfCurrent(generation, () => AddBatch(new List<RepositoryViewModel>(slice), resetIsBusy: false))) return;
                            // The pause gives the UI thread time to apply queued batches and
                            // handle input between slices.
                            Thread.Sleep(GridRefreshSleepTime); // give the UI sometime to breathe...
                            slice.Clear();
                        }

                        // At the last index, the remaining slice is sent with resetIsBusy true,
                        // which turns off IsBusy. Example with batch size 2 and five items: [0,1]
                        // is sent at i=1, [2,3] at i=3 and [4] at i=4. With four items, [2,3] is
                        // sent and cleared at i=3, so the final call sends an empty slice that
                        // only clears IsBusy.
                        if (i == task.Result.Count - 1) // push the last slice to the UI...
                            AddBatchIfCurrent(generation, () => AddBatch(slice, resetIsBusy: true));
                    }
                }
                , _cts.Token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);
        }

        /// <summary>
        /// Builds one RepositoryViewModel for each repository returned for the general repo code.
        /// It is called from the background step of EnsureDataAvailable, so the data store read and
        /// the view model constructors run off the UI thread.
        /// </summary>
        List<RepositoryViewModel> CreateAllRepositories()
        {
            RepoCode repoCode = ApplicationLoader.GeneralRepoCode;
            var all = _repositoryDataStore
                .GetRepositories(repoCode)
                .Select(rpt => new RepositoryViewModel(rpt, _repositoryDataStore)).ToList();
            return all;
        }
        #endregion

        #region event handlers..

        // this is called when any of the repositories underlying the RepositoryViewModel
        // is changed. as of now we are interested in the IsSelected property and hence
        // our attempt to detect the presence of the IsSelected property in the args
        void OnRepositoryViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsSelected changes are passed on, since among the three raised properties only
            // AllSelected depends on item state.
            if (e.PropertyName == "IsSelected")
            {
                RaisePropertyChanges();
            }
        }

        /// <summary>
        /// Raises the summary properties, then keeps the per-item IsSelected subscriptions in step:
        /// items in NewItems are hooked and items in OldItems are unhooked. The reinsert in
        /// AddBatch arrives as a Remove followed by an Add, so such an item ends with one
        /// subscription.
        /// </summary>
        void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanges();

            if (e.NewItems != null && e.NewItems.Count != 0)
                foreach (RepositoryViewModel componentVM in e.NewItems)
                    componentVM.PropertyChanged += OnRepositoryViewModelPropertyChanged;


            if (e.OldItems != null && e.OldItems.Count != 0)
                foreach (RepositoryViewModel componentVM in e.OldItems)
                    componentVM.PropertyChanged -= OnRepositoryViewModelPropertyChanged;
        }

        /// <summary>
        /// Notifies bindings that the three derived properties may have changed; no values are
        /// sent, so bindings re-read the getters.
        /// </summary>
        void RaisePropertyChanges()
        {
            this.OnPropertyChanged("AllSelected");
            this.OnPropertyChanged("TotalCount");
            this.OnPropertyChanged("IsEmpty");
        }

        #endregion

        /// <summary>
        /// Cancels first, so queued batches and pending loading steps stop before the items are
        /// disposed and cleared. It then detaches the collection handler and all shared events, so
        /// those sources stop calling into this instance.
        /// </summary>
        protected override void OnDispose()
        {
            _cts.Cancel();

            // Every listed view model is disposed before the collection is cleared, because
            // clearing inside the loop would break the enumeration.
            foreach (RepositoryViewModel repositoryVM in AllRepositories)
                repositoryVM.Dispose();

            AllRepositories.Clear();
            AllRepositories.CollectionChanged -= OnCollectionChanged;

            UnRegisterSharedEvents();
        }

        #region Commands...

        /// <summary>
        /// Builds the creation menu. Outside client mode it holds a generic customize command and
        /// two inventory-based ones; in client mode it holds a single customize command that
        /// creates a client repository. In both modes the empty-repository command comes last,
        /// giving four entries or two.
        /// </summary>
        static List<CommandViewModel> CreateCommands()
        {
            // we'll create all of the creation commands and choose the set based on the client mode...
            var result = new List<CommandViewModel>();

            if (!RepositoryManager.Utilities.Utility.IsClientMode)
            {
                result.AddRange(new List<CommandViewModel>
                {
                    new CommandViewModel(
                    MenuCaptions.ToGridCaptionString("_Customize Repository..."),
                    new RelayCommand(param => RepositoryManager.Utilities.SharedEvents.CreateGenericRepository())),
                
                new CommandViewModel(
                    MenuCaptions.ToGridCaptionString("Torritix _OpenManage Essentials (OME) inventory..."),
                    new RelayCommand(param => RepositoryManager.Utilities.SharedEvents.CreateOmeRepository())),
                new CommandViewModel(
                    MenuCaptions.ToGridCaptionString("Torritix _System Mgmt Plug-in for vCenter inventory..."),
                    new RelayCommand(param => RepositoryManager.Utilities.SharedEvents.CreateVCenterRepository()))
                });
            }
            else
            {
               result.AddRange(new List<CommandViewModel>
                {
                    new CommandViewModel(
                    MenuCaptions.ToGridCaptionString("_Customize Repository..."),
                    new RelayCommand(param => RepositoryManager.Utilities.SharedEvents.CreateClientRepository()))
                });
            }

            result.Add(new CommandViewModel(
                    MenuCaptions.ToGridCaptionString("E_mpty (no inventory)..."),
                    new RelayCommand(param => RepositoryManager.Utilities.SharedEvents.CreateEmptyRepository())));

            return result;
        }

        /// <summary>
        /// Cache for CreationCommands; the list, including its client-mode choice, is built once on
        /// the first read.
        /// </summary>
        ReadOnlyCollection<CommandViewModel> _commands;

        public ReadOnlyCollection<CommandViewModel> CreationCommands
        {
            get
            {
                if (_commands == null)
                {
                    List<CommandViewModel> commands = CreateCommands();
                    _commands = new ReadOnlyCollection<CommandViewModel>(commands);
                }
                return _commands;
            }
        }


        #region OpenRepositoryCommand

        /// <summary>
        /// Returns the command that, when invoked, opens the currently selected repository...
        /// </summary>
        public ICommand OpenRepositoriesCommand
        {
            get
            {
                // A new RelayCommand is built on every read of this property. CanExecute enables
                // it only while at least one item is selected and not marked deleted, the same
                // test Execute uses to choose what to open.
                return new RelayCommand(
                    param =>
                    {
                        
                            var selectedRepositories = AllRepositories.Where(r => r.IsSelected && !r.IsDeleted).ToList();

                            foreach (var repository in selectedRepositories)
                            {
                                RepositoryManager.Utilities.SharedEvents.WorkspaceAdd(repository);
                            }
                                                
                    }, param => AllRepositories.Count(r => r.IsSelected && !r.IsDeleted) > 0);
            }
        }

        #endregion // OpenRepositoryCommand

        #region DeleteRepositoriesCommand

        /// <summary>
        /// Returns the command that, when invoked, deletes the currently selected repository(s)...
        /// </summary>
        public ICommand DeleteRepositoriesCommand
        {
            get
            {
                // CanExecute allows this only while not loading and with exactly one selected
                // repository.
                return new RelayCommand(
                    param =>
                    {
                        // Before confirmation is asked, all jobs are read. If any job belongs to
                        // the selected repository and is queued, stopping, stopped or processing,
                        // the delete is refused with an error message and nothing changes.
                        ReadDbJobs readJobs_Obj = new ReadDbJobs();
                        List<JobCoreModel> lstJobs = readJobs_Obj.ReadAllJobs();

                        if (lstJobs.Count > 0)
                        {
                            // Because CanExecute requires exactly one selection, the first
                            // selected repository is the one being deleted.
                            var selRepo =
                                        AllRepositories.Where(r => r.IsSelected).FirstOrDefault();
                            IEnumerable<JobCoreModel> AttachToRepo =
                                        lstJobs.Where<JobCoreModel>(job => job.Repository_Id == selRepo.Id);

                            if (AttachToRepo.Count() > 0)
                            {
                                var StoppedProcessingJobs = AttachToRepo.Where(job =>
                                    (job.JobStatusId == (uint)JobStatusField.QUEUED ||
                                        job.JobStatusId == (uint)JobStatusField.Stopped ||
                                        job.JobStatusId == (uint)JobStatusField.Stopping ||
                                        job.JobStatusId == (uint)JobStatusField.Processing));

                                if (StoppedProcessingJobs.Count() > 0)
                                {
                                    Torritix_MessageBox.Show("The Jobs Queue has some jobs for this repository in Stopped or Processing state.\nPlease wait for the jobs to complete or remove them from jobs queue.",
                                                "Repository Delete Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }
                        }

                        // After a Yes, the selected items are marked IsDeleted at once, which
                        // excludes them from OpenRepositoriesCommand. The non-cancelable delete
                        // dialog then runs modally until its view model raises RequestClose.
                        if (Torritix_MessageBox.Show("Are you sure you want to permanently delete selected repository?", "Delete Confirm", MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                        {

                            var selectedRepositories = AllRepositories.Where(r => r.IsSelected).ToList();
                            selectedRepositories.ForEach(r => r.IsDeleted = true);
                            DeleteRepositoryViewModel syncVm = new DeleteRepositoryViewModel(_repositoryDataStore, selectedRepositories);
                            syncVm.IsCancelable = false;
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
                        }

                    }, param => !IsBusy && AllRepositories.Count(r => r.IsSelected) == 1);
            }
        }
        #endregion // DeleteRepositoriesCommand

        #region RefreshRepositoriesCommand

        /// <summary>
        /// Returns the command that, when invoked, refreshes the repositories...
        /// </summary>
        public ICommand RefreshRepositoriesCommand
        {
            get
            {
                // Always enabled; reruns the full batched reload.
                return new RelayCommand(param =>
                { EnsureDataAvailable(); },
                    param => true);
            }
        }
        #endregion // RefreshRepositoriesCommand

        #region ViewTorritixRepositoryCommand

        /// <summary>
        /// Returns the command that, when invoked, shows the contents of the Torritix repository...
        /// </summary>
        public ICommand ViewTorritixRepositoryCommand
        {
            get
            {
                // Always enabled; a command parameter whose text parses as a bool reaches
                // LoadSourceCatalog as the force-reload flag.
                return new RelayCommand(LoadSourceCatalog, param => true);
            }
        }

        public string ViewSourceCatalogCaption
        {
            get
            {
                return MenuCaptions.ToGridCaptionString("_View Source");
            }
        }

        public ICommand ImportRepositoryCommand
        {
            get
            {
                // Opens a modal dialog that hosts the ImportRepo view, with the do-not-show-again
                // option turned off and resizing disabled; this command does not reload the list
                // afterwards.
                return new RelayCommand((object param) =>
                {
                    var okCancelWindow = new DialogBox();
                    okCancelWindow.Title = "Import Repository";
                    okCancelWindow.EnableDoNotShowThisAgain = false;
                    okCancelWindow.IconType = IconType.Information;
                    okCancelWindow.ResizeMode = System.Windows.ResizeMode.NoResize; //prevent user from resizing
                    var import = new ImportRepo();
                    okCancelWindow.MainContent = import;
                    okCancelWindow.ShowDialog();
                
                }, (object param) => true);

            }
        }


        public string ImportRepositoryCaption
        {
            get
            {
                return MenuCaptions.ToGridCaptionString("I_mport Legacy Repository...");
            }
        }

        #endregion // ViewTorritixRepositoryCommand

        #endregion // Commands

        #region Helpers...

        /// <summary>
        /// Opens the selected repository as a workspace; does nothing when no repository is
        /// selected.
        /// </summary>
        public void ShowPropertiesDblClick()
        {
            if (SelectedRepository != null)
                RepositoryManager.Utilities.SharedEvents.WorkspaceAdd(SelectedRepository);
        }



        /// <summary>
        /// Opens the source repository, or fills it first. The parameter's text must parse as a
        /// bool: "True" forces a sync, while null or text such as "yes" leaves forceLoad false.
        /// When the repository exists and no sync is forced, it opens at once. Otherwise the user
        /// may be asked to agree, a connection check may stop the sync, and a SyncCatalogViewModel
        /// runs in a modal progress dialog whose Result decides what follows.
        /// </summary>
        void LoadSourceCatalog(object param)
        {
            bool forceLoad = false;
            bool forceLoadFlag = false;
            if (param != null && bool.TryParse(param.ToString(), out forceLoadFlag))
                forceLoad = forceLoadFlag;

            RepoCode sourceRepoCode = ApplicationLoader.SourceRepoCode;
            var repository = _repositoryDataStore.GetRepository(sourceRepoCode);

            if (forceLoad || repository == null)
            {
                    // The question is asked only when the repository is missing; a forced sync
                    // skips it, and answering No ends the method.
                    if (!forceLoad)
                    {
                        var cfg = Torritix_MessageBox.Show("To view the source catalog and files, the application database must first be populated with data from the source." + Environment.NewLine +
                            "Would you like to update the database now?", "Source Repository", MessageBoxButton.YesNo);
                        if (cfg == MessageBoxResult.No)
                            return;
                    }

                // When the source path and the remote path are the same text, ignoring case, the
                // connection is checked first, and a failed check ends the method without syncing.
                if(string.Compare(RepositoryManager.Utilities.Utility.SourceRepositoryPath, RepositoryManager.Utilities.Utility.RemoteRepositoryPath, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    bool blnConnected = RMCoreLibrary.RMCore.CheckConnectionUtility.CheckConnection(string.Empty);
                    if (!blnConnected)
                        return;
                }

                var syncVm = new SyncCatalogViewModel(_repositoryDataStore);
                var view = new ProgressDialog();
                EventHandler handler = null;
                handler = (a, b) =>
                {
                    syncVm.RequestClose -= handler;
                    view.Close();
                };
                syncVm.RequestClose += handler;
                view.DataContext = syncVm;
                // ShowDialog blocks until the sync view model raises RequestClose, so Result is
                // read only after the sync has ended.
                view.ShowDialog();
                switch (syncVm.Result)
                {
                    // Completed opens the updated repository, if the sync produced one, as a new
                    // workspace view model; it is not added to AllRepositories here.
                    case Helpers.PopResult.Completed:
                        if (syncVm.UpdatedRepository != null)
                        {
                            var myRepositoryVm = new RepositoryViewModel(syncVm.UpdatedRepository, _repositoryDataStore);
                            RepositoryManager.Utilities.SharedEvents.WorkspaceAdd(myRepositoryVm);
                        }
                        break;
                    // Canceled undoes the sync in the same non-cancelable progress dialog used by
                    // the delete-window event. With no updated repository, or one with an empty
                    // Id, the store-only delete view model runs; otherwise the partly synced
                    // repository is deleted.
                    case Helpers.PopResult.Canceled:
                        DeleteRepositoryViewModel deleteVm;
                        if (syncVm.UpdatedRepository == null || syncVm.UpdatedRepository.Id == Guid.Empty)
                        {
                            deleteVm = new DeleteRepositoryViewModel(_repositoryDataStore);
                        }
                        else
                        {
                            List<RepositoryViewModel> repositoryList = new List<RepositoryViewModel>();
                            RepositoryViewModel repo = new RepositoryViewModel(syncVm.UpdatedRepository, _repositoryDataStore);
                            repositoryList.Add(repo);
                            deleteVm = new DeleteRepositoryViewModel(_repositoryDataStore, repositoryList);

                        }
                        deleteVm.DisplayMessage = "Cancelling operation...";
                        deleteVm.IsCancelable = false;
                        var vmView = new ProgressDialog();
                        EventHandler vmhandler = null;
                        vmhandler = (a, b) =>
                        {
                            deleteVm.RequestClose -= vmhandler;
                            vmView.Close();
                        };
                        deleteVm.RequestClose += vmhandler;
                        vmView.DataContext = deleteVm;
                        vmView.ShowDialog();
                        break;
           
                    // Faulted only shows an error message; any other Result value falls through
                    // the switch with no action.
                    case Helpers.PopResult.Faulted:
                        Torritix_MessageBox.Show("Error occured.", "Source Repository", MessageBoxButton.OK, MessageBoxImage.Error);
                            break;
                }
            }
            else
            {
                // The source repository exists and no sync was forced, so a new view model for it
                // is opened directly, without adding it to the list.
                var repositoryVm = new RepositoryViewModel(repository, _repositoryDataStore);
                RepositoryManager.Utilities.SharedEvents.WorkspaceAdd(repositoryVm);
            }
        }


        #endregion
    }
}
