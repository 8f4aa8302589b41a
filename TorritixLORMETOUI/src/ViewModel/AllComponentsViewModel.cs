/*
 * Presents a repository's components as a filterable, selectable grid and runs the user's
 * component commands against the data store. LoadData builds view models from the repository
 * object on a background thread, then adds them to AllComponents in batches on the UI scheduler,
 * and afterwards polls the store to fill in sizes that are still being worked out.
 * AllComponentsView wraps AllComponents and is the list that filters, selection counts and command
 * checks read, so FilterData and bundle choices change what the grid shows without changing the
 * collection. Every add or remove hooks or unhooks the item's PropertyChanged, so selection,
 * deletion and size changes re-raise the summary properties. Delete, import, copy, download and
 * remove-from-bundle each confirm through dialogs and then pass the work to the store or to
 * progress view models.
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
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Input;
using ControlLibrary.Controls.Dialog;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.Forms;
using Torritix.LORMETO.UI.Helpers;
using Torritix.LORMETO.UI.View;
using QuabeDor.Dialogs;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.DataServiceAPI;
using RollingLog;
using IComponent = Interfaces.Applications.Objects.IComponent;

namespace Torritix.LORMETO.UI.ViewModel
{
    public class AllComponentsViewModel : WorkspaceViewModel, IWorkspaceViewModelRepository
    {
        #region Data Members
        private readonly RepositoryViewModel _repository;
        private readonly IRepositoryDataStore _repositoryDataStore;

        /// <summary>
        /// Created on first read of ComponentFilterWorkspace, so it stays null until something asks
        /// for it.
        /// </summary>
        private ComponentsFilterViewModel _filterWorkspace;
        /// <summary>
        /// Built once by TaskCommands and reused for the life of this view model.
        /// </summary>
        private ReadOnlyCollection<CommandViewModel> _bundleTaskCommands;        
        private ICommand _bundleChangedCommand;
        /// <summary>
        /// Shared by the load task and every batch and removal task. OnDispose cancels it, which
        /// stops batches that have not yet run.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// Backing value for retrycount. It stays 999 until the first size-polling pass overwrites
        /// it.
        /// </summary>
        private int _ct = 999;
        /// <summary>
        /// Backing value for missingcount. Like _ct, it keeps its starting value until polling
        /// runs.
        /// </summary>
        private int _ctmissingcount = 999;
        #endregion

        #region Ctors
        public AllComponentsViewModel(RepositoryViewModel repository, IRepositoryDataStore repositoryDataStore)
            : base(false)
        {
            // Both dependencies are needed by nearly every member, so a null one fails here and
            // not on first use.
            if (repositoryDataStore == null) throw new ArgumentNullException("repositoryDataStore");
            if (repository == null) throw new ArgumentNullException("repository");

            DisplayName = "Components";

            _repositoryDataStore = repositoryDataStore;
            _repository = repository;

            AllComponents = new ObservableCollection<ComponentViewModel>();
            // Hooking before any item is added means every component later added gets its
            // PropertyChanged handler.
            AllComponents.CollectionChanged += OnCollectionChanged;

            // Subscribes to a static event. OnDispose must undo this, or the shared event would
            // keep this instance alive and keep calling it.
            RegisterSharedEvents();

            // The view is created on the UI scheduler and the constructor waits for it, so
            // AllComponentsView is set by the time the constructor returns. The filter starts by
            // accepting every item.
            Task.Factory.StartNew(() =>
            {
                AllComponentsView = new ListCollectionView(AllComponents) {Filter = (object item) => true};
            }, CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler).Wait();
        }

        private void RegisterSharedEvents()
        {
            SharedEvents.OnMyComponentViewRefresh += SharedEvents_OnMyComponentViewRefresh;
        }

        private void UnRegisterSharedEvents()
        {
            SharedEvents.OnMyComponentViewRefresh -= SharedEvents_OnMyComponentViewRefresh;
        }

        /// <summary>
        /// Handles refresh requests for every repository, so it first ignores ids that are not this
        /// one.
        /// </summary>
        private void SharedEvents_OnMyComponentViewRefresh(Guid repositoryId)
        {
            if (repositoryId != _repository.Id) return;
            // The repository object is reloaded before LoadData, because CreateComponents reads
            // its Components list.
            _repository.RefreshRepositoryObject();
            // LoadData only starts a background task and returns, so the search and bundle
            // re-selection below run while rows are still being added.
            LoadData();
            ComponentFilterWorkspace.DoSearch();
            // Parallel.Invoke blocks until the action finishes. The scheduler option runs that
            // action through the UI scheduler, so it may touch the bound bundle view.
            var options = new ParallelOptions {TaskScheduler = ApplicationLoader.UiScheduler};
            Parallel.Invoke(options, () =>
            {
                if (AllBundlesView2 != null)  // bundle bookmark selection issue
                    BundleChangedAction(AllBundlesView2.CurrentItem);
                SharedEvents.MyRepositoriesRefresh(null, null);
            });
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The backing store of AllComponentsView. Filters hide rows in the view, but this list
        /// still holds every loaded component.
        /// </summary>
        private ObservableCollection<ComponentViewModel> AllComponents
        {
            get;
            set;
        }

        public ListCollectionView AllComponentsView
        {
            get;
            private set;
        }

        public ListCollectionView AllBundlesView2
        {
            get { return AllBundlesViewModelInstance != null ? AllBundlesViewModelInstance.AllBundlesView2 : null; }
        }

        /// <summary>
        /// Finds the bundles workspace among the repository's workspaces by exact type, so a
        /// subclass would not match. Returns null when no such workspace is open.
        /// </summary>
        private AllBundlesViewModel AllBundlesViewModelInstance
        {
            get
            {
                return _repository.RepositoryWorkspaces.Where(ws => ws.GetType() == typeof(AllBundlesViewModel)
                    ).FirstOrDefault() as AllBundlesViewModel;
            }
        }

        /// <summary>
        /// Reads only the rows that pass the current filter. It is false for an empty view, so an
        /// empty grid never shows as all selected.
        /// </summary>
        public bool AllSelected
        {
            get
            {
                var lst = AllComponentsView.OfType<ComponentViewModel>().ToList();
                return lst.Count > 0 && lst.All(r => r.IsSelected);
            }
            // Setting it checks or clears only the visible rows. Rows hidden by a filter keep
            // their own state.
            set
            {
                foreach (var content in AllComponentsView.OfType<ComponentViewModel>())
                {
                    content.IsSelected = value;
                }
                OnPropertyChanged("AllSelected");
            }
        }

        public int TotalCount
        {
            get { return AllComponentsView.Count; }
        }

        public int SelectedCount
        {
            get { return AllComponentsView.OfType<ComponentViewModel>().Count(a => a.IsSelected); }
        }

        /// <summary>
        /// Unlike SelectedCount, this sums over AllComponents, so selected rows hidden by the
        /// filter still add to the size.
        /// </summary>
        public long TotalSelectedSize
        {
            get
            { 
                return AllComponents.OfType<ComponentViewModel>()
                    .Where(a => a.IsSelected)
                    .Sum(component => component.Size);
            }
        }

        public bool IsEmpty
        {
            // False before the view exists, so the empty-state display does not show during
            // construction.
            get { return AllComponentsView != null && AllComponentsView.Count == 0; }
        }

        public RepositoryViewModel Repository
        {
            get { return _repository; }
        }

        public ComponentViewModel SelectedComponent { get; set; }

        /// <summary>
        /// Only these three item properties feed the summary properties, so other item changes do
        /// not re-raise them.
        /// </summary>
        private void OnComponentViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected" || e.PropertyName == "IsDeleted" || e.PropertyName == "Size")
            {
                RaisePropertyChanges();
            }
        }

        /// <summary>
        /// Moves each item's PropertyChanged subscription in and out of the collection, then
        /// refreshes the counts, since any add or remove changes them.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count != 0)
            {
                foreach (ComponentViewModel regGrp in e.NewItems)
                {
                    regGrp.PropertyChanged += OnComponentViewModelPropertyChanged;
                }
            }

            if (e.OldItems != null && e.OldItems.Count != 0)
            {
                foreach (ComponentViewModel regGrp in e.OldItems)
                {
                    regGrp.PropertyChanged -= OnComponentViewModelPropertyChanged;
                }
            }
            RaisePropertyChanges();
        }

        /// <summary>
        /// Raised together because one item change can affect every one of these values.
        /// </summary>
        private void RaisePropertyChanges()
        {
            OnPropertyChanged("SelectedCount");
            OnPropertyChanged("TotalSelectedSize");
            OnPropertyChanged("AllSelected");
            OnPropertyChanged("TotalCount");
            OnPropertyChanged("IsEmpty");
        }

        /// <summary>
        /// The whole load runs on a background task tied to _cts. Only the Clear and each batch add
        /// run on the UI scheduler.
        /// </summary>
        private void LoadData ()
        {
            Task.Factory.StartNew(() =>  // load part one of the data on bg thread                   
                {
                    // The value from BeginLoad is handed to every AddBatchIfCurrent call. When
                    // that call returns false, the load stops.
                    int generation = BeginLoad();
                    var components = CreateComponents();
                    // IsBusy stays false when there is nothing to load. With zero components the
                    // loop below never runs, so no batch is added and sizes are not polled.
                    IsBusy = components.Count > 0;

                    // The clear runs on the UI thread and is waited on, so new rows never mix with
                    // the old ones.
                    var cleartask = Task.Factory.StartNew(() => AllComponents.Clear(), CancellationToken.None,
                                                          TaskCreationOptions.None, ApplicationLoader.UiScheduler);
                    cleartask.Wait();
                    // Counts rows in the current batch. When it reaches GridRowBatchSize the batch
                    // is sent to the UI and the count restarts.
                    byte batchsize = 0;
                    var batchlist = new List<ComponentViewModel>(GridRowBatchSize);
                    for (int i = 0; i < components.Count; ++i)
                    {
                        batchlist.Add(components[i]);
                        if ((++batchsize) == GridRowBatchSize)
                        {
                            batchsize = 0;
                            // A copy is handed over because the UI task may still be reading after
                            // batchlist.Clear() runs. The batch is not waited on, and the sleep
                            // spaces out UI updates. For example, with a batch size of 50 and 120
                            // rows, batches go out at i = 49 and i = 99, and the last 20 go out at
                            // i = 119.
                            if (!AddBatchIfCurrent(generation, () => AddBatch(new List<ComponentViewModel>(batchlist), false))) return;
                            Thread.Sleep(GridRefreshSleepTime);
                            batchlist.Clear();
                        }
                        // On the last row, whatever remains is sent with resetIsBusy true. If the
                        // count is an exact multiple of the batch size, that list is empty and
                        // only clears IsBusy.
                        if (i == (components.Count - 1))
                        {
                            Task t = null;
                            if (!AddBatchIfCurrent(generation, () => t = AddBatch(batchlist, true))) return;
                            // The final batch is waited on, so size polling starts only after
                            // every row is in AllComponents.
                            Task.WaitAll(t);
                            // load missing comp sizes in the bg once the first batch of components are loaded
                            FillMissingCompSizes();
                        }
                    }
                }, _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// Runs on the UI scheduler with the shared token. Cancellation is checked before each add,
        /// so disposing stops a batch partway through.
        /// </summary>
        private Task AddBatch(IEnumerable<ComponentViewModel> list, bool resetIsBusy = false)
        {
            var t = Task.Factory.StartNew(() =>
                {
                    foreach (var c in list)
                    {
                        _cts.Token.ThrowIfCancellationRequested();
                        AllComponents.Add(c);
                    }
                    // Only the final batch clears IsBusy. Earlier batches leave it as it was.
                    IsBusy = !resetIsBusy && IsBusy;
                    RaisePropertyChanges();
                }, _cts.Token, TaskCreationOptions.None, ApplicationLoader.UiScheduler);
            return t;
        }

        /// <summary>
        /// Polls the store for components whose size is still a placeholder value. It runs at most
        /// SizePollingRetryCount passes and stops early once a pass counts none missing.
        /// </summary>
        private void FillMissingCompSizes()
        {
            int retrycount = SizePollingRetryCount; // 30 sec x 60 retries = 30 min
            int missingcount;
            do
            {
                // Counted before this pass's updates, so after the pass that fills the last size,
                // one more pass runs. That pass counts zero and exits without sleeping.
                missingcount = AllComponents.Count(c => (c.Size == DupSizer.UPDATING_SIZE || c.Size == DupSizer.UNKNOWN));
                // The counters are published as properties so bindings can show polling progress.
                this.retrycount = retrycount;
                this.missingcount = missingcount;
                if (missingcount > 0)
                {
                    // pull all missing comp sizes from db
                    var compsizelist = _repositoryDataStore.GetComponentsSizes(_repository.Id);
                    try
                    {
                        IsBusy = true;
                        foreach (var data in compsizelist)
                        {
                            // Matches store rows to view models by ID. SingleOrDefault throws if
                            // two components share an ID, and the catch below logs that and ends
                            // the pass.
                            var comp = AllComponents.SingleOrDefault(c => c.ID == data.Id);
                            if (comp != null)
                            {
                                // Only placeholders are overwritten, so a size already known is
                                // never replaced by a later store value.
                                if (comp.Size == DupSizer.UPDATING_SIZE || comp.Size == DupSizer.UNKNOWN)
                                {
                                    // On the last pass, a store value that is still a placeholder
                                    // is logged and left alone, not copied in.
                                    if (retrycount == 1 && (data.Size == DupSizer.UPDATING_SIZE || data.Size == DupSizer.UNKNOWN))
                                    {
                                        RollingTrace.TraceWarning(
                                            String.Format(
                                                "Retry count for polling size has exceeded for Component ({0}) in Repository ({1})",
                                                comp.ID, _repository.Id));
                                        continue;
                                    }
                                    comp.Size = data.Size;
                                }
                            }
                        }
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        RollingTrace.TraceError(ex.Message);
                    }
                    // The delay follows only passes that found missing sizes, because the loop
                    // exits as soon as none are missing.
                    Thread.Sleep(SizePollingDelayMs);
                }
            } while (--retrycount > 0 && missingcount > 0);
        }

        public int retrycount
        {
            get { return _ct; }
            set
            {
                _ct = value;
                OnPropertyChanged("retrycount");
            }
        }

        public int missingcount
        {
            get { return _ctmissingcount; }
            set
            {
                _ctmissingcount = value;
                OnPropertyChanged("missingcount");
            }
        }

        /// <summary>
        /// Wraps each component of the repository object in a view model. Distinct removes
        /// duplicates by the view model's own equality, and the cast requires the object to be a
        /// Repository.
        /// </summary>
        private List<ComponentViewModel> CreateComponents()
        {
            List<ComponentViewModel> componentsList = ((Repository) (_repository.RepositoryObject)).Components.Select(
                eachCompnent => new ComponentViewModel(eachCompnent, _repositoryDataStore)).Distinct().ToList();
            return componentsList;
        }

        /// <summary>
        /// Starts the asynchronous load and then prepares the filter workspace. It does not wait
        /// for the rows to finish loading.
        /// </summary>
        public override void EnsureDataAvailable()
        {
            LoadData();
            ComponentFilterWorkspace.EnsureDataAvailable();
        }
        #endregion

        public bool IsBundleSelectionVisible
        {
            // Hidden in client mode, the same setting that controls the bundle step in Delete.
            get { return !RepositoryManager.Utilities.Utility.IsClientMode; }
        }

        public ComponentsFilterViewModel ComponentFilterWorkspace
        {
            get { return _filterWorkspace ?? (_filterWorkspace = new ComponentsFilterViewModel(this, _repositoryDataStore)); }
        }
        /// <summary>
        /// Acts only when called with IComponent lists. Any other element type, or a null list,
        /// leaves the filter and selection unchanged.
        /// </summary>
        public override void FilterData<T>(List<T> list)
        {
            if (typeof (T) != typeof (IComponent) || list == null) return;
            
            List<IComponent> selected = null;
            selected = list.OfType<IComponent>().ToList();

            // A row stays visible when some item in the list has the same MD5Hash and FileName,
            // compared case-insensitively. For example, FileName "a.EXE" with hash "FF01" matches
            // "a.exe" with "ff01".
            AllComponentsView.Filter = (object item) =>
                                           {
                                               IComponent c = null;
                                               if (item != null && item is ComponentViewModel)
                                                   c = (item as ComponentViewModel).ComponentObject;
                                               return c != null
                                                      && selected.Count(
                                                          cItem =>
                                                          string.Compare(cItem.MD5Hash, c.MD5Hash, true) == 0
                                                          &&
                                                          string.Compare(cItem.FileName, c.FileName, true) == 0) > 0;
                                           };

            // Selected IDs are captured from the whole collection before anything is cleared,
            // because the loops below clear every selection first.
            List<Guid> selectedItems = AllComponents.Where(
                                    b => b.IsSelected)
                                    .Select(b => b.ID).ToList();
                // Looks only in the filtered view, so a selected component that the new filter
                // hides comes back with no match and ends up unselected.
                Func<Guid, ComponentViewModel>  findComponent =
                    _ => AllComponentsView.OfType<ComponentViewModel>().FirstOrDefault(b => b.ID == _);
            // deselect all components
            foreach (var component in AllComponents)
            {
                component.IsSelected = false;
            }

            // select components that were filtered IN search view were selected in master view before
            foreach (var component in selectedItems.Select(findComponent).Where(t => t != null))
            {
                component.IsSelected = true;
            }
            // Re-raised once at the end because the loops above changed selection on many rows.
            RaisePropertyChanges();
        }

        protected override void OnDispose()
        {
            // Cancelled first, so batch tasks still queued from LoadData stop adding rows to the
            // collection being cleared.
            _cts.Cancel();
            foreach (var c in AllComponents)
            {
                c.Dispose();
            }
            // Clearing before unhooking lets OnCollectionChanged run one last time for the emptied
            // list.
            AllComponents.Clear();
            AllComponents.CollectionChanged -= OnCollectionChanged;
            UnRegisterSharedEvents();
        }

        public ICommand BundleChangedCommand

        {
            get
            {
                // Created once and cached, so bindings always get the same command instance.
                return _bundleChangedCommand ?? (_bundleChangedCommand = new RelayCommand(BundleChangedAction));
            }
        }

        /// <summary>
        /// Bundle selections arrive as BundleViewModel. Dummy entries are recognised only by their
        /// exact Name, and a dummy with any other name does nothing.
        /// </summary>
        private void BundleChangedAction(object obj)
        {
            var selectedBundleVm = obj as BundleViewModel;
            if (selectedBundleVm == null) return;
            if (selectedBundleVm.IsDummy)
            {
                bool bShowOnlyCompWithoutBundle = false;

                if(
                    selectedBundleVm.Name == "All Components" ||
                    selectedBundleVm.Name == "Unassigned Components"
                    )
                {   
                    // Both of these clear the bundle selection and search with no bundle list.
                    // "Unassigned Components" also sets the flag that limits results to components
                    // in no bundle.
                    AllBundlesViewModelInstance.SafeClear();
                    if (selectedBundleVm.Name == "Unassigned Components")
                        bShowOnlyCompWithoutBundle = true;
                    ComponentFilterWorkspace.DoComponentSearch(null, bShowOnlyCompWithoutBundle);
                }
                else if( selectedBundleVm.Name == "Selected Bundles")
                {
                    // Uses the checked, non-dummy bundles in the bundle view, so several bundles
                    // can drive one search.
                    var selectedBundles = AllBundlesView2.OfType<BundleViewModel>().Where(a => a.IsSelected && !a.IsDummy).Select(c => c.BundleObject)
                        .ToList();
                    ComponentFilterWorkspace.DoComponentSearch(selectedBundles, bShowOnlyCompWithoutBundle);
                }
            }
            else
            {
                // Picking a real bundle makes it the only selected bundle and searches with just
                // that bundle.
                AllBundlesViewModelInstance.SafeClear();
                AllBundlesViewModelInstance.SafeSelect(selectedBundleVm);
                ComponentFilterWorkspace.DoComponentSearch(new List<IBundle> {selectedBundleVm.BundleObject}, false);
            }
        }

        /// <summary>
        /// Built on first read. Later changes to _repository.IsClient do not change which commands
        /// appear, although each command's CanExecute check runs again whenever it is evaluated.
        /// </summary>
        public ReadOnlyCollection<CommandViewModel> TaskCommands
        {
            get
            {
                if (_bundleTaskCommands == null)
                {
                    List<CommandViewModel> bundleCommands = CreateTaskCommands();
                    _bundleTaskCommands = new ReadOnlyCollection<CommandViewModel>(bundleCommands);
                }
                return _bundleTaskCommands;
            }
        }

        private List<CommandViewModel> CreateTaskCommands()
        {
            var componentCommands = new List<CommandViewModel>();
            
            if (!_repository.IsClient )  // hide all bundle components for client
            {
                // Offered only outside client mode, and needs a writable repository and at least
                // one live selection.
                componentCommands.Add(new CommandViewModel(MenuCaptions.ToGridCaptionString("_New Bundle..."), new RelayCommand((object param) => ShowClone(true), param => !ReadOnly() && AnySel())){UpImageResource = "new_bundle", DisableImageResource = "new_bundle_disabled", IsNextSeparatorVisible = true});
            }
            // Import and Delete need a writable repository. Download and Copy To need only a
            // selection. Properties needs exactly one selection.
            componentCommands.AddRange( 
                new List<CommandViewModel>
                {
                    new CommandViewModel(MenuCaptions.ToGridCaptionString("I_mport..."), new RelayCommand((object param) => Import(), param => !ReadOnly())){UpImageResource = "import", DisableImageResource = "import_disabled", IsNextSeparatorVisible = true},                    
                    new CommandViewModel(MenuCaptions.ToGridCaptionString("_Delete"), new RelayCommand((object param) => Delete(), param => !ReadOnly() && AnySel())){UpImageResource = "delete", DisableImageResource = "delete_disabled", IsNextSeparatorVisible = true},
                    new CommandViewModel(MenuCaptions.ToGridCaptionString("Do_wnload File..."), new RelayCommand((object param) => Download(), param => AnySel())){UpImageResource = "download_file", DisableImageResource = "download_file_disabled", IsNextSeparatorVisible = true},
                    new CommandViewModel(MenuCaptions.ToGridCaptionString("Copy _To..."), new RelayCommand((object param) => ShowClone(false), param => AnySel())){UpImageResource = "clone", DisableImageResource = "clone_disabled", IsNextSeparatorVisible = true},
                    new CommandViewModel(MenuCaptions.ToGridCaptionString("_Properties"), new RelayCommand((object param) => ShowProperties(), param => OnlyOneSel())){UpImageResource = "properties", DisableImageResource = "properties_disabled", IsNextSeparatorVisible = false}                 
                });       

            return componentCommands;
        }

        private void NotImplemented()
        {
            Torritix_MessageBox.Show("Not Implemented");
        }

        private bool ReadOnly()
        {
            return _repository.IsReadOnly;
        }

        /// <summary>
        /// Counts only visible rows that are selected and not marked deleted. A row being deleted
        /// does not count toward the single selection.
        /// </summary>
        private bool OnlyOneSel()
        {
            return AllComponentsView.OfType<ComponentViewModel>().Count(b => b.IsSelected && !b.IsDeleted) == 1;
        }

        /// <summary>
        /// Same count rule as OnlyOneSel, so rows marked deleted cannot enable commands.
        /// </summary>
        private bool AnySel()
        {
            return AllComponentsView.OfType<ComponentViewModel>().Count(b => b.IsSelected && !b.IsDeleted) > 0;
        }

        private bool BundleSelected()
        {
            return AllBundlesView2.OfType<BundleViewModel>().Count(a => a.IsSelected && !a.IsDummy) > 0;
        }

        /// <summary>
        /// Takes the first visible selected row. OnlyOneSel already limits the command to a single
        /// live selection.
        /// </summary>
        private void ShowProperties()
        {
            ComponentViewModel component = AllComponentsView.OfType<ComponentViewModel>().FirstOrDefault(c => c.IsSelected);            
            if (component == null) return;
            WinformAccess.ShowComponentPropertiesWindow(component);
        }

        /// <summary>
        /// Uses SelectedComponent, the grid's current row, not the checkbox selection that
        /// ShowProperties reads.
        /// </summary>
        public void ShowPropertiesDblClick()
        {
            if (SelectedComponent != null)
            {
                WinformAccess.ShowComponentPropertiesWindow(SelectedComponent);
            }
        }

        /// <summary>
        /// The selection check and the confirmation happen on the UI thread. The removal itself is
        /// started on a background task.
        /// </summary>
        private void RemoveFromBundle()
        {
            ComponentViewModel component = AllComponentsView.OfType<ComponentViewModel>().FirstOrDefault(c => c.IsSelected);
            if (component == null) return;

            if (Torritix_MessageBox.Show("Are you sure you want to permanently remove the components from the selected bundle?", "Remove Confirm", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;

            Task.Factory.StartNew(RemoveFromBundleExec, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// For each selected visible row, starts a task that removes the component from each
        /// checked non-dummy bundle. The UI continuation then drops the row or reports the failure.
        /// </summary>
        private void RemoveFromBundleExec()
        {
            var selectedComps = AllComponentsView.OfType<ComponentViewModel>().Where(b => b.IsSelected).ToList();

            // mark green
            selectedComps.ForEach(r => { r.IsDeleted = true; });

            // IsBusy is set only when there is work to do, and cleared after all continuations
            // finish.
            if (selectedComps.Count > 0)
            {
                IsBusy = true;
            }

            byte counter = 0;
            var tasks = new List<Task>();

            // The bundle list is taken once before the loop, so every component is removed from
            // the same set of bundles.
            var lstBuns = AllBundlesView2.OfType<BundleViewModel>()
                             .Where(a => a.IsSelected && !a.IsDummy).Select(c => c).ToList();
            foreach (var comp in selectedComps)
            {
                var item = comp;
                var t = Task<bool>.Factory.StartNew(() =>
                {
                    try
                    {
                        foreach (var bun in lstBuns)
                        {
                            _repositoryDataStore.removeComponentFromBundle(comp.ID, bun.BundleID);
                        }

                        return true;
                    }
                    catch (Exception)
                    {
                        // Clears the deleted mark so the row shows as normal again after the
                        // failure.
                        item.IsDeleted = false; // mark green
                        return false;
                    }
                }, _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);

                // Runs on the UI scheduler because it changes AllComponents or shows a message
                // box.
                var n = t.ContinueWith(task =>
                {
                    if (task.Result)
                    {
                        RemoveComponentFromView(item.ID);
                    }
                    else
                    {
                        Torritix_MessageBox.Show("Unable to remove " + item.Name);
                    }


                }, _cts.Token, TaskContinuationOptions.None, ApplicationLoader.UiScheduler);
                tasks.Add(n);

                // After every 100 tasks started, the loop pauses 100 ms so the store is not
                // flooded with requests.
                if ((++counter) == 100)
                {
                    counter = 0;
                    Thread.Sleep(100);
                }
            }
            // Blocks the background thread until every continuation has run, so IsBusy turns off
            // only after all rows are handled.
            Task.WaitAll(tasks.ToArray());
            IsBusy = false;
        }

        private void ShowRemoveFromBundle()
        {
        }

        /// <summary>
        /// The argument chooses whether the export window opens with "new bundle" preselected. Only
        /// rows that pass the filter and are selected are exported.
        /// </summary>
        private void ShowClone(bool preSelectExportNewBundle)
        {
            if (_repository== null) return;
            var selectedComponents = AllComponentsView.OfType<ComponentViewModel>().Where(b => b.IsSelected).ToList();       
            var repoCode = ApplicationLoader.GeneralRepoCode;
            var serv = DataServiceApi.Instance;
            // The target repository list comes from the data service for the general repository
            // code, not from this repository.
            var repositoryiesList = serv.GetRepositories(repoCode);
            var ei = new ExportData
            {
                SelectedComponents =
                    new List<IComponent>(selectedComponents.Select(b => b.ComponentObject)),
                Repository = _repository.RepositoryObject,
                 RepositoriesInDatabase =
                        repositoryiesList.Select(
                            repo => new RepositoryIdName { Id = repo.Id, Name = repo.Name }).ToList(),
            };
            bool? clone = WinformAccess.ShowComponentExportWindow(ei, preSelectExportNewBundle);

            // A null or false result means the window was cancelled, and nothing is refreshed.
            if (clone.GetValueOrDefault())
            {
                // ExportToNewBundle is set in ViewModel
                if (ei.ExportToNewBundle)
                {
                    SharedEvents.MyBundlesViewRefresh(_repository.Id);
                }
                else if(ei.ExportToExistingBundle)
                {
                    SharedEvents.MyBundlesViewRefresh(_repository.Id);
                    // not refreshing component list view as the move shouldn't affect it
                }
                    
                else
                { //update repo view also
                    SharedEvents.MyRepositoriesRefresh(null, null);
                }
            }
        }

        /// <summary>
        /// Builds the confirmation from bundle membership, then shows a bundle disclaimer when it
        /// applies, and finally runs a bundle-only or full delete. The selection is read from
        /// AllComponents, so hidden selected rows are included.
        /// </summary>
        private void Delete()
        {
            var lstselComp = AllComponents.Where(r => r.IsSelected).ToList();
            var selectedComponentIds = lstselComp.Select(r => r.ID).ToList();
            int foundCount = 0; // components part of any bundle(s))

            var effectedBundleIds = new List<Guid>();
            var warning = "";

            

            // ReSharper disable once PossibleMultipleEnumeration
            var bundlist = _repositoryDataStore.GetBundles(_repository.Id);

            // Stops at the first selected component found in any bundle. Only whether foundCount
            // is non-zero is used later.
            foreach (var id in selectedComponentIds)
            {
                // ReSharper disable once PossibleMultipleEnumeration
                var res = bundlist.Where(bundle => bundle.ComponentIds.Contains(id));
                if (res != null && res.Count() > 0)
                {
                    foundCount = res.Count();
                    break;
                }
            }

            if (foundCount > 0)
            {
                warning = "Some of the selected component(s) are part of a bundle.\n";
            }

            warning += "Are you sure you want to permanently delete the selected component(s)?";

            var dlg = new DialogBox();
            dlg.Title = "Delete Component(s)";
            dlg.EnableDoNotShowThisAgain = false;
            dlg.IconType = IconType.Question;
            dlg.ResizeMode = ResizeMode.NoResize;
            dlg.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
            dlg.VerticalContentAlignment = VerticalAlignment.Stretch;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var wpCont = new System.Windows.Controls.WrapPanel();
            wpCont.Width = 400;
            wpCont.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            wpCont.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            var tblk = new System.Windows.Controls.TextBlock();
            tblk.Text = warning;
            wpCont.Children.Add(tblk);
            dlg.MainContent = wpCont;


            // The bundle-only option exists only when some selected component is in a bundle.
            if (foundCount > 0)
            {
                dlg.Buttons.Add("Delete from Bundle(s)");
            }
            dlg.Buttons.Add("Delete from Repository");
            dlg.Buttons.Add("Cancel");

            dlg.ShowDialog();
            // A null result means the dialog closed without a button press, and it is treated like
            // Cancel.
            if (dlg.DialogResultString == null || dlg.DialogResultString == "Cancel")
            {
                // do nothing
            }
            else
            {
                // The disclaimer step is skipped in client mode.
                if (!RepositoryManager.Utilities.Utility.IsClientMode)
                {
                    effectedBundleIds = _repositoryDataStore.GetComponentBundlesIdList(selectedComponentIds,
                                                                                   _repository.Id);
                    // Only bundles loaded in the bundle view can be matched. Affected bundles that
                    // are not in the view do not trigger the disclaimer.
                    IEnumerable<BundleViewModel> effectedBundles =
                        AllBundlesViewModelInstance.AllBundlesView.OfType<BundleViewModel>()
                                                                  .Where(
                                                                            bundle =>
                                                                        effectedBundleIds.Contains(bundle.BundleID));

                    if (effectedBundles.Count() > 0)
                    {
                        var bundleList = FindTorritixRecommendedBundles(effectedBundles.ToList());

                        if (bundleList.Count > 0 && ApplicationLoader.ShowBundleDisclaimer)
                        {
                            DialogBox dlg1 = new DialogBox();
                            dlg1.Title = "Bundle Disclaimer";
                            dlg1.EnableDoNotShowThisAgain = false;
                            dlg1.IconType = IconType.Information;
                            dlg1.ResizeMode = ResizeMode.NoResize;
                            dlg1.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                            dlg1.VerticalContentAlignment = VerticalAlignment.Stretch;
                            dlg1.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            var bundleDisclaimer =
                                new BundleDisclaimer(bundleList.Select(bundle => bundle.Name).ToList());
                            dlg1.MainContent = bundleDisclaimer;
                            dlg1.ShowDialog();

                            // Only an explicit false ends the delete. Closing the disclaimer with
                            // no result still goes ahead.
                            if (dlg1.DialogResult.HasValue && !dlg1.DialogResult.Value)
                            {
                                return;
                            }
                        }
                    }
                }

                // The bundle ids are fetched again from the store just before the delete.
                if (dlg.DialogResultString == "Delete from Bundle(s)")
                {
                    // ReSharper disable once PossibleMultipleEnumeration
                    effectedBundleIds = _repositoryDataStore.GetComponentBundlesIdList(selectedComponentIds,
                                                                                   _repository.Id);
                    DeleteExec(lstselComp, effectedBundleIds, true);
                }
                else if (dlg.DialogResultString == "Delete from Repository")
                {
                    // mark red
                    lstselComp.ForEach(r => { r.IsDeleted = true; });

                    // ReSharper disable once PossibleMultipleEnumeration
                    effectedBundleIds = _repositoryDataStore.GetComponentBundlesIdList(selectedComponentIds,
                                                                                   _repository.Id);
                    DeleteExec(lstselComp, effectedBundleIds, false);
                }
            }
        }

        /// <summary>
        /// Keeps bundles whose ReleaseId matches the pattern. IsMatch is not anchored, so a match
        /// anywhere counts. For example, "xPH1" and "r5" match, while "A10" does not. A null list
        /// returns an empty list.
        /// </summary>
        public static List<BundleViewModel> FindTorritixRecommendedBundles(List<BundleViewModel> lstBundleIDs)
        {
            if (lstBundleIDs == null)
                return new List<BundleViewModel>();

            var regexBundleIDPattern = new System.Text.RegularExpressions.Regex( 
                @"PH[0-9,A-Z]*.*|PH[0-9,A-Z]*_WIN.*|PH[0-9,A-Z]*_LIN.*|[rR][0-9][0-9]*"); // windows/linux regex pattern

            return lstBundleIDs.Where(bundle => regexBundleIDPattern.IsMatch(bundle.ReleaseId)).ToList();
        }

        /// <summary>
        /// Shows a non-cancelable progress dialog driven by DeleteComponentViewModel, which
        /// receives AllComponents and updates it directly. ShowDialog blocks until the view model
        /// asks to close.
        /// </summary>
        private void DeleteExec(List<ComponentViewModel> selComponents, List<Guid> bundleIdList,
                                bool bOnlyDeletefromBundles)
        {
            IsBusy = true;
            var syncVm = new DeleteComponentViewModel(_repositoryDataStore, selComponents, _repository, AllComponents,
                                                      bundleIdList, bOnlyDeletefromBundles);
            syncVm.IsCancelable = false;
            ProgressDialog view = new ProgressDialog();
            EventHandler handler = null;
            // The handler removes itself before closing, so the view model keeps no reference to
            // the closed dialog.
            handler = (a, b) =>
            {
                syncVm.RequestClose -= handler;
                view.Close();
            };
            syncVm.RequestClose += handler;
            view.DataContext = syncVm;
            view.ShowDialog();
            // Runs after the dialog closes, when the delete has finished changing the collection.
            RaisePropertyChanges();

            // A bundle-only delete leaves the repository list unchanged, so only a full delete
            // refreshes it.
            if (!bOnlyDeletefromBundles)
            {
                SharedEvents.MyRepositoriesRefresh(null, null);
            }

            IsBusy = false;

            // Read only after the dialog has closed, when the view model has set it.
            if (syncVm.DeleteFromBundleWarning)
            {
                Torritix_MessageBox.Show("Some selected components were not deleted from bundles.\nReason: Components were not part of any bundle");
            }
        }

        /// <summary>
        /// Does nothing for an unknown ID. Removing the row also unhooks its PropertyChanged
        /// through OnCollectionChanged.
        /// </summary>
        private void RemoveComponentFromView(Guid CompId)
        {
            var componentVm = AllComponents.FirstOrDefault(c => c.ID == CompId);
            if (componentVm == null) return;
            componentVm.Dispose();
            AllComponents.Remove(componentVm);
        }

        /// <summary>
        /// Uses selections in AllComponents, so selected rows hidden by the filter are downloaded
        /// too.
        /// </summary>
        private void Download()
        {
            var comp =
                AllComponents.Where(c => c.IsSelected);
            if (comp == null || comp.Count() == 0) return;
            var lst = comp.Select(comp1 => comp1.ComponentObject).ToList();
            var folderBrowserDialog = new FolderBrowserDialog {ShowNewFolderButton = true};
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                var path = folderBrowserDialog.SelectedPath;
                // send dowload request and comp list.
                ApplicationLoader.JobService.SubmitComponentDownloadJob(_repository.Id, lst, path);
                Torritix_MessageBox.Show("A Component download job has been submitted to the Jobs Queue.\nPlease check the Jobs Queue for progress on the operation.", "Component download Queued", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void Import()
        {
            // The mode string is lowercased before comparing, so "Server" in any letter case
            // chooses the bundle-aware import dialog.
            if (RepositoryManager.Utilities.Utility.RMMode.ToLower() == "server")
            {
                var dlg = new DialogBox();
                dlg.Title = "Import new DUP files";
                dlg.EnableDoNotShowThisAgain = false;
                dlg.IconType = IconType.Information;
                dlg.ResizeMode = ResizeMode.NoResize;
                dlg.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                dlg.VerticalContentAlignment = VerticalAlignment.Stretch;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                var impView = new ImportNewComponents();
                dlg.MainContent = impView;
                impView.AllBundleViewModelInstance = AllBundlesViewModelInstance;
                var dialogResult = dlg.ShowDialog();
                // A null dialog result is treated as OK here, unlike in Delete, where a null
                // result cancels.
                var isOk = dialogResult.HasValue ? dialogResult.Value : true;
                
                if (isOk)
                {
                    // Keys of the chosen bundle list are bundle ids. They are compared against the
                    // loaded bundle view to decide whether the disclaimer applies.
                    IEnumerable<Guid> effectedBundleIds =
                        impView.NewComponentViewModel.SelectedBundleList.Select(bundle => bundle.Key);
                    IEnumerable<BundleViewModel> effectedBundles =
                            AllBundlesViewModelInstance.AllBundlesView.OfType<BundleViewModel>()
                                                       .Where(bundle => effectedBundleIds.Contains(bundle.BundleID));

                    if (effectedBundles.Count() > 0)
                    {
                        var bundleList = FindTorritixRecommendedBundles(effectedBundles.ToList());

                        if (bundleList.Count > 0 && ApplicationLoader.ShowBundleDisclaimer)
                        {
                            DialogBox dlg1 = new DialogBox();
                            dlg1.Title = "Bundle Disclaimer";
                            dlg1.EnableDoNotShowThisAgain = false;
                            dlg1.IconType = IconType.Information;
                            dlg1.ResizeMode = ResizeMode.NoResize;
                            dlg1.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                            dlg1.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
                            dlg1.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            var bundleDisclaimer = new BundleDisclaimer(bundleList.Select(bundle => bundle.Name).ToList());
                            dlg1.MainContent = bundleDisclaimer;
                            dlg1.ShowDialog();

                            // An explicit false ends the import before any file is added. A null
                            // result goes on.
                            if (dlg1.DialogResult.HasValue && !dlg1.DialogResult.Value)
                            {
                                return;
                            }
                        }
                    }

                    
                    // Only file names are passed on. The progress view model adds them to this
                    // repository and the chosen bundles.
                    var filelist = impView.NewComponentViewModel.FileList.Select(file => file.FileName).ToArray();
                    var modalVm = new AddExtComponentViewModel(_repositoryDataStore, filelist, _repository.Id, impView.NewComponentViewModel.SelectedBundleList);
                    modalVm.AllBundleViewModelInstance = AllBundlesViewModelInstance;
                    ProgressDialog progDlg = new ProgressDialog();
                    EventHandler handler = null;
                    handler = (a, b) =>
                    {
                        modalVm.RequestClose -= handler;
                        progDlg.Close();
                    };
                    modalVm.RequestClose += handler;
                    progDlg.DataContext = modalVm;
                    progDlg.ShowDialog();
                    // The report dialog shows the outcome the import view model left in its report
                    // fields once the progress dialog has closed.
                    var rptVm = new InvCompliancePleaseWaitViewModel(null, null, string.Empty, string.Empty, string.Empty, false, false);
                    rptVm.ReportBody = modalVm.ReportBody;
                    rptVm.ReportTitle = modalVm.ReportTitle;
                    rptVm.StatusMessage = modalVm.StatusMessage;
                    rptVm.ReportSeverity = modalVm.ReportSeverity;
                    var reportdlg = new PleaseWaitReportDialog(rptVm);
                    reportdlg.ShowDialog();
                    
                }
            }
            else
            {
                // Outside server mode there is no bundle choice: the user picks .exe or .bin
                // files, and they are added with a null bundle list.
                var dialog = new OpenFileDialog { Filter = @"Exe Files (*.exe)|*.exe|Bin Files(*.bin)|*.bin", Multiselect = true, RestoreDirectory = true, Title = @"Select DUP File to Add" };
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    var modalVm = new AddExtComponentViewModel(_repositoryDataStore, dialog.FileNames, _repository.Id, null);
                    // No bundle workspace is passed here, matching the null bundle list given to
                    // the constructor.
                    modalVm.AllBundleViewModelInstance = null;
                    ProgressDialog progDlg = new ProgressDialog();
                    EventHandler handler = null;
                    handler = (a, b) =>
                    {
                        modalVm.RequestClose -= handler;
                        progDlg.Close();
                    };
                    modalVm.RequestClose += handler;
                    progDlg.DataContext = modalVm;
                    progDlg.ShowDialog();
                    // Shows the same result report as the server-mode import, built from the
                    // fields the import view model filled in.
                    var rptVm = new InvCompliancePleaseWaitViewModel(null, null, string.Empty, string.Empty, string.Empty, false, false);
                    rptVm.ReportBody = modalVm.ReportBody;
                    rptVm.ReportTitle = modalVm.ReportTitle;
                    rptVm.StatusMessage = modalVm.StatusMessage;
                    rptVm.ReportSeverity = modalVm.ReportSeverity;
                    var reportdlg = new PleaseWaitReportDialog(rptVm);
                    reportdlg.ShowDialog();
                }
            }
        }
    }
}
