/*
 * Keeps one repository's bundle list for a WPF workspace. The list is an observable collection
 * that starts with three named entries, followed by the repository's bundles, which a background
 * task loads and adds in batches on the UI scheduler. Two ListCollectionView objects wrap that
 * collection. The first hides entries marked IsDummy for display, and the second keeps them, so
 * its current item can tell the components workspace whether no bundle, one bundle or several
 * bundles are chosen. After a load, a background loop polls the data store for bundle sizes that
 * are still missing; a shared refresh event reloads everything, and disposal cancels pending work
 * and detaches handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.View;
using Interfaces.Applications.Objects;
using Torritix.LORMETO.UI.Helpers;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Threading;
using System.Collections;
using RepositoryController.Objects;
using ControlLibrary.Controls.Dialog;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RepositoryManager.Utilities;
using RollingLog;

namespace Torritix.LORMETO.UI.ViewModel
{
	public class AllBundlesViewModel : WorkspaceViewModel, IWorkspaceViewModelRepository
	{
		private readonly RepositoryViewModel _repository;
		private readonly IRepositoryDataStore _repositoryDataStore;
		CancellationTokenSource _cts = new CancellationTokenSource();
		private BundlesFilterViewModel _filterWorkspace = null;
		ReadOnlyCollection<CommandViewModel> _bundleTaskCommands;

		/// <summary>
		/// Both arguments are required. The three named entries are added before the
		/// CollectionChanged handler is attached, so they get no per-bundle handler, and they hold
		/// indices 0 to 2, which SetComponentFilter relies on.
		/// </summary>
		public AllBundlesViewModel(RepositoryViewModel repository, IRepositoryDataStore repositoryDataStore) : base(false)
		{
			if (repositoryDataStore == null)
			{
				throw new ArgumentNullException("repositoryDataStore");
			}
			if (repository == null)
			{
				throw new ArgumentNullException("repository");
			}
			base.DisplayName = "Bundles";
			_repositoryDataStore = repositoryDataStore;
			_repository = repository;
			AllBundles = new ObservableCollection<BundleViewModel>()
			{
				new BundleViewModel("All Components"),
				new BundleViewModel("Unassigned Components"),
				new BundleViewModel("Selected Bundles") //Internal hidden bundle to show selected components in the array for all time
			};

			AllBundles.CollectionChanged += new NotifyCollectionChangedEventHandler(OnCollectionChanged);

			RegisterSharedEvents();

			// The views are built on the UI scheduler, and the constructor waits for that task, so
			// both views exist once it returns.
			Task.Factory.StartNew(() =>
			{
				// Items that are not BundleViewModel pass this filter; only entries with IsDummy
				// set are hidden.
				AllBundlesView = new ListCollectionView(this.AllBundles)
				{Filter = item => {
						BundleViewModel bItem = item as BundleViewModel;
						return bItem == null || !bItem.IsDummy;
					} };
				//the view to return bundles for component filter
				AllBundlesView2 = new ListCollectionView(this.AllBundles)
				{Filter = item => {
						return true;
					}};
				// Moving the second view's current item tells the components workspace, through
				// View2ChangedHandler, which bundle to filter by.
				AllBundlesView2.CurrentChanged += View2ChangedHandler;
			}, CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler).Wait();
		}

		#region Events

		private void RegisterSharedEvents()
		{
			SharedEvents.OnMyBundlesViewRefresh += SharedEvents_OnMyBundleViewRefresh;
		}
		private void UnRegisterSharedEvents()
		{
			SharedEvents.OnMyBundlesViewRefresh -= SharedEvents_OnMyBundleViewRefresh;
		}

		/// <summary>
		/// Ignores events for other repositories. Otherwise it reloads the repository object and
		/// restarts the bundle load, refreshes counts and the filter workspace search, queues
		/// SetComponentFilter without waiting, and then raises the component view refresh for the
		/// same id. LoadData returns as soon as its task starts, so bundles may still be loading
		/// while the later steps run.
		/// </summary>
		private void SharedEvents_OnMyBundleViewRefresh(Guid repositoryId)
		{
			if (repositoryId != _repository.Id)
			{
				return;
			}

			List<BundleViewModel> previousSet = AllBundles.Where(r => r.IsSelected).ToList();

			_repository.RefreshRepositoryObject();
			LoadData();
			RaisePropertyChanges();
			BundleFilterWorkspace.DoSearch();
			_ = Task.Factory.StartNew
				(() => {
					SetComponentFilter();   //after full refresh from changes done
				}, CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler);

			SharedEvents.MyComponentViewRefresh(repositoryId);
		}

		#endregion Events

		#region AllBundles
		private ObservableCollection<BundleViewModel> AllBundles { get; set; }

		public ListCollectionView AllBundlesView { get; private set; }
		public ListCollectionView AllBundlesView2 { get; private set; }	//for pointing to the component ones

		/// <summary>
		/// Yields an empty list until the first view exists, so callers can count and enumerate
		/// without checking for null.
		/// </summary>
		private IEnumerable<BundleViewModel> AllBundlesViewEn
		{
			get
			{
				if (AllBundlesView != null)
				{
					return AllBundlesView.OfType<BundleViewModel>();
				}
				return new List<BundleViewModel>();
			}
		}

		/// <summary>
		/// Returns false for an empty view, so an empty list never reads as all selected. The
		/// setter changes each visible bundle through SafeIsSelected, so the per-bundle handler
		/// stays silent; counts and the component filter are then refreshed once.
		/// </summary>
		public bool AllSelected
		{
			get
			{
				var singleton = AllBundlesViewEn.ToList();
				if (singleton.Count > 0)
				{
					return singleton.All(r => r.IsSelected);
				}
				return false;
			}
			set
			{
				foreach (var item in AllBundlesViewEn)
				{
					SafeIsSelected(item, value);
				}
				RaisePropertyChanges();
				SetComponentFilter();
			}
		}

		/// <summary>
		/// Counts the first view, so placeholders and bundles filtered out by a search are
		/// excluded.
		/// </summary>
		public int TotalCount
		{
			get { return AllBundlesView.Count; }
		}

		public int SelectedCount
		{
			get { return AllBundlesViewEn.Count(a => a.IsSelected); }
		}

		/// <summary>
		/// Adds up Size over the selected visible bundles; for example, two selected bundles of
		/// sizes 100 and 250 give 350.
		/// </summary>
		public long TotalSelectedSize
		{
			get
			{
				long retValue = 0;
				foreach (var item in AllBundlesViewEn.Where(a => a.IsSelected))
				{
					retValue += item.Size;
				}

				return retValue;
			}
		}

		/// <summary>
		/// Returns false, not true, while the view has not been built yet.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return AllBundlesView != null && AllBundlesView.Count == 0;
			}
		}

		// Gets the Repository that contains these bundles.
		public RepositoryViewModel Repository
		{
			get
			{
				return _repository;
			}
		}

		public BundleViewModel SelectedBundle { get; set; }

		/// <summary>
		/// Selection, deletion and size changes all affect the derived counts, but only selection
		/// changes move the component filter.
		/// </summary>
		private void OnBundleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsSelected" || e.PropertyName == "IsDeleted" || e.PropertyName == "Size")
			{
				RaisePropertyChanges();
			}
			if (e.PropertyName == "IsSelected")
			{
				SetComponentFilter();
			}
		}

		/// <summary>
		/// Single Source of filtering for component view based on selection on bundles view
		/// the individual logic can be changed if need be here
		/// </summary>
		private void SetComponentFilter()
		{
			// Works on positions in the second view, whose filter always keeps the three named
			// entries first. For example, with three bundles selected, position 2, the Selected
			// Bundles entry, becomes current.
			switch (SelectedCount)
			{
				case 0: //no selection
					AllBundlesView2.MoveCurrentToFirst();   //this will result to an all components binding, no filtering 
					break;

				case 1: //move the pointer to a specific item
					// A count of exactly one guarantees that First finds a match here.
					var item = AllBundlesViewEn.First(t => t.IsSelected);
					AllBundlesView2.MoveCurrentTo(item);    //results to component filter based on this bundle
					break;

				default: //more than one bundle selected, load the internal hidden dummy one for this
					if (AllBundlesView2.CurrentPosition != 2)    //force the change if switching from the exact same hidden bundle
						AllBundlesView2.MoveCurrentToPosition(2);
					else //the position won't change, hence no event is raised, so call the handler directly
						View2ChangedHandler(null, null);
					break;
			}
		}

		/// <summary>
		/// Finds the components workspace among the repository's workspaces by exact type, so a
		/// subclass would not match; the result is null until that workspace exists.
		/// </summary>
		private AllComponentsViewModel AllComponentsViewModelInstance
		{
			get
			{
				AllComponentsViewModel acVM = _repository.RepositoryWorkspaces.Where(ws => ws.GetType() == typeof(AllComponentsViewModel)).FirstOrDefault() as AllComponentsViewModel;
				return acVM;
			}
		}

		/// <summary>
		/// Passes the second view's current item, which may be a named placeholder entry, to the
		/// components workspace. SetComponentFilter also calls this directly with null arguments
		/// when the position would not change.
		/// </summary>
		private void View2ChangedHandler(object sender, EventArgs e)
		{
			if (AllComponentsViewModelInstance == null)
			{
				return; //once referenced by user properly, this will get bound
			}

			AllComponentsViewModelInstance.BundleChangedCommand.Execute(AllBundlesView2.CurrentItem);
		}

		/// <summary>
		/// Deselects every non-placeholder bundle, including those hidden by a search filter,
		/// without the per-bundle handler firing. Unlike the AllSelected setter, it leaves the
		/// component filter unchanged.
		/// </summary>
		public void SafeClear()
		{
			foreach (var item in AllBundles.Where(b => !b.IsDummy))
			{
				SafeIsSelected(item, false);
			}

			RaisePropertyChanges();
		}

		/// <summary>
		/// The caller must run SetComponentFilter itself afterwards, as FilterData does.
		/// </summary>
		public void SafeSelect(BundleViewModel bundleViewModel)
		{
			SafeIsSelected(bundleViewModel, true);
			RaisePropertyChanges();
		}

		/// <summary>
		/// Keeps the per-bundle handler attached to the bundles that are in the collection: added
		/// items subscribe and removed items unsubscribe. Every item in either list must be a
		/// BundleViewModel, or the foreach cast throws.
		/// </summary>
		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null && e.NewItems.Count != 0)
			{
				foreach (BundleViewModel item in e.NewItems)
				{
					item.PropertyChanged += OnBundleViewModelPropertyChanged;
				}
			}

			if (e.OldItems != null && e.OldItems.Count != 0)
			{
				foreach (BundleViewModel item in e.OldItems)
				{
					item.PropertyChanged -= OnBundleViewModelPropertyChanged;
				}
			}

			RaisePropertyChanges();
		}

		/// <summary>
		/// Raises all five derived properties together, since a single change can affect any of
		/// them.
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
		/// Detaches the handler around the assignment so that the change triggers no count refresh
		/// or filter update; callers do those once afterwards.
		/// </summary>
		private void SafeIsSelected(BundleViewModel vm, bool value)
		{
			vm.PropertyChanged -= OnBundleViewModelPropertyChanged;
			vm.IsSelected = value;
			vm.PropertyChanged += OnBundleViewModelPropertyChanged;
		}

		/// <summary>
		/// Runs on a background task tied to _cts. It builds new view models, copies the previous
		/// selection across, and removes the old bundles on the UI scheduler, waiting for that to
		/// finish. The new bundles are then added in batches of GridRowBatchSize, for example 250
		/// bundles with a batch size of 100 give 100, 100 and a final 50. When the count is an
		/// exact multiple, the last batch is empty but still clears IsBusy and starts the follow-up
		/// work. With no bundles the loop never runs, so neither follow-up starts.
		/// </summary>
		private void LoadData()
		{
			Task.Factory.StartNew(() =>
			{
				// Each load takes a generation; when AddBatchIfCurrent returns false for this
				// generation, this loop stops adding.
				int generation = BeginLoad();
				List<BundleViewModel> bundleVMList = CreateBundles();
				IsBusy = bundleVMList.Count > 0;	//if there are items to load set busy flag
				if (AllBundlesView != null)
				{
					// Selection is carried over by BundleID, so a reloaded bundle stays selected,
					// while bundles that no longer exist are dropped.
					List<Guid> prevSelectedBundles = AllBundlesViewEn.Where(b => b.IsSelected == true).Select(b => b.BundleID).ToList();
					foreach (var prev in prevSelectedBundles)
					{
						var found = bundleVMList.SingleOrDefault(b => b.BundleID == prev);
						if (found != null)
						{
							found.IsSelected = true;
						}
					}
				}

				// Only non-placeholder bundles are removed, so the named entries keep the first
				// three positions.
				var taskClear = Task.Factory.StartNew(() =>
				{
					var removeBundles = AllBundles.Where(a => !a.IsDummy).ToArray();

					foreach (var item in removeBundles)
					{
						AllBundles.Remove(item);
					}
				}, CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler);
				taskClear.Wait();

				byte resettrigger = 0;		//only update on the last one, or when it hits 100 counter
				var templist = new List<BundleViewModel>(GridRowBatchSize);
				for (int i = 0; i < bundleVMList.Count; i++)
				{
					templist.Add(bundleVMList[i]);
					if ((++resettrigger) == GridRowBatchSize)
					{
						resettrigger = 0;

						// A copy is passed because templist is cleared straight after this call,
						// while the batch runs later on the UI scheduler.
						if (!AddBatchIfCurrent(generation, () => AddBatch(new List<BundleViewModel>(templist), false))) return;		//async the next batch will make the view into the inner one
						Thread.Sleep(GridRefreshSleepTime);

						templist.Clear();
					}

					if (i == bundleVMList.Count - 1)
					{
						Task taskLast = null;
						// The final batch passes true, so AddBatch clears IsBusy once its items
						// are added.
						if (!AddBatchIfCurrent(generation, () => taskLast = AddBatch(templist, true))) return;
						// Both continuations wait for the final batch. The filter update runs on
						// the UI scheduler, and size polling runs on the default scheduler, so its
						// sleeps block a pool thread rather than the UI.
						_ = taskLast.ContinueWith(lastT =>
						{
							SetComponentFilter();	//when all added, let it set the filter of the component once
						}, CancellationToken.None, TaskContinuationOptions.None, ApplicationLoader.UiScheduler);
						//now for the size's fill them in batches for each bundle, start off when the last one is added
						_ = taskLast.ContinueWith(t =>
						{
							//placed here so that if reload happens,, it refreshes
							FillMissingBundleSizes();
						}, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);

						Task.WaitAll(taskLast);		//this is necessary so that the current original view won't get changed in the next event
					}
				}

			}, _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);
		}

		/// <summary>
		/// Sorts each batch by Name on its own, so ordering holds only within a batch. Once _cts is
		/// cancelled, adding stops in the middle of a batch. IsBusy ends false when resetIsBusy is
		/// true and otherwise keeps its value.
		/// </summary>
		private Task AddBatch(IEnumerable<BundleViewModel> list, bool resetIsBusy = false)
		{
			return Task.Factory.StartNew(() =>
			{
				foreach (var item in list.OrderBy(b => b.Name))
				{
					_cts.Token.ThrowIfCancellationRequested();
					AllBundles.Add(item);
				}
				IsBusy = !resetIsBusy && IsBusy;
				RaisePropertyChanges();
			}, _cts.Token, TaskCreationOptions.None, ApplicationLoader.UiScheduler);
		}

		/// <summary>
		/// Holds 999 until FillMissingBundleSizes first sets it; after that it shows the polling
		/// rounds left.
		/// </summary>
		private int _ct = 999;	//reset from status control
		public int retrycount
		{
			get { return _ct; }
			set
			{
				_ct = value;
				OnPropertyChanged("retrycount");
			}
		}

		private int _ctmissingcount = 999;	//just to be a non-breaker
		/// <summary>
		/// Each polling round sets this to the number of visible bundles whose Size is
		/// UPDATING_SIZE or UNKNOWN.
		/// </summary>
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
		/// Polls for at most SizePollingRetryCount rounds, sleeping SizePollingDelayMs after any
		/// round that found missing sizes, and stops as soon as a round finds none. With a count of
		/// 3 and sizes still missing, rounds run with maxretry at 3, 2 and 1, and then the loop
		/// ends. Only bundles still holding a sentinel size are assigned. On the round where
		/// maxretry is 1, a sentinel reply is logged as a warning instead of being assigned.
		/// </summary>
		private void FillMissingBundleSizes()
		{
			//need to recheck if complete
			int maxretry = SizePollingRetryCount;	//60 retries max, * 30 seconds
			int countmiss;
			do
			{
				countmiss = AllBundlesViewEn.Count(b => b.Size == DupSizer.UPDATING_SIZE || b.Size == DupSizer.UNKNOWN);
				retrycount = maxretry;
				missingcount = countmiss;
				if (countmiss > 0)
				{
					//calls the data service every 30 seconds until the sizes are updated
					List<BundleApiData> bNewSizes = _repositoryDataStore.GetBundlesSizes(_repository.Id);     //this is a direct call
					try
					{
						IsBusy = true;
						foreach (BundleApiData data in bNewSizes)
						{
							// Replies are matched by id against the visible bundles only; ids with
							// no match are skipped.
							BundleViewModel foundBundle = AllBundlesViewEn.SingleOrDefault(b => b.BundleID == data.Id);
							if (foundBundle != null)
							{
								if (foundBundle.Size == DupSizer.UPDATING_SIZE || foundBundle.Size == DupSizer.UNKNOWN)
								{
									if (maxretry == 1)
									{
										if (data.Size == DupSizer.UPDATING_SIZE || data.Size == DupSizer.UNKNOWN)
											RollingTrace.TraceWarning(string.Format("Retry count for polling size has exceeded for Bundle ({0}) in Repository ({1})", foundBundle.BundleID, this._repository.Id));
										else
											foundBundle.Size = data.Size;
									}
									else
										foundBundle.Size = data.Size;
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
					Thread.Sleep(SizePollingDelayMs);
				}
			} while ((--maxretry) > 0 && countmiss > 0);
		}

		/// <summary>
		/// Creates one view model per bundle, in the repository object's order; the repository
		/// object must be a Repository, or the cast throws.
		/// </summary>
		private List<BundleViewModel> CreateBundles()
		{
			List<BundleViewModel> validBundles =
				(from eachBundle in ((Repository)_repository.RepositoryObject).Bundles
				 select new BundleViewModel(eachBundle, _repositoryDataStore)).ToList();
			return validBundles;
		}

		#endregion AllBundles

		/// <summary>
		/// Starts the background load without waiting for it, then prepares the filter workspace.
		/// </summary>
		public override void EnsureDataAvailable()
		{
			LoadData();
			BundleFilterWorkspace.EnsureDataAvailable();
		}

		/// <summary>
		/// Created on first use and reused afterwards.
		/// </summary>
		public BundlesFilterViewModel BundleFilterWorkspace
		{
			get
			{
				return _filterWorkspace ?? (_filterWorkspace = new BundlesFilterViewModel(this, _repositoryDataStore));
			}
		}

		/// <summary>
		/// Acts only on lists typed as IBundle. Both views are refiltered to bundles whose ID is in
		/// the list: the first view hides placeholders, and the second keeps them so the positions
		/// SetComponentFilter uses still hold. The earlier selection is then restored only for
		/// bundles that are still visible; for example, if A and B were selected and the search
		/// returns only B, B stays selected and A is cleared.
		/// </summary>
		public override void FilterData<T>(List<T> list)
		{
			//this will be the flow when search is performed using the menu search option
			if (typeof(T) != typeof(IBundle) || null == list)
				return;

			List<IBundle> selected = null;
			selected = list.OfType<IBundle>().ToList();

			// The filter captures the selected list, so it stays in force until Filter is assigned
			// again.
			AllBundlesView.Filter = item =>
				{
					IBundle component = null;
					if (item != null && item is BundleViewModel)
					{
						if ((item as BundleViewModel).IsDummy == true)
							return false;

						component = ((BundleViewModel)item).BundleObject;
					}

					return null != component && selected.Count(bItem => bItem.ID == component.ID) > 0;
				};

			//just here to have a bundle collection for the component filter
			AllBundlesView2.Filter = item =>
				{
					IBundle component = null;
					if (item != null && item is BundleViewModel)
					{
						if ((item as BundleViewModel).IsDummy == true)
							return true;

						component = ((BundleViewModel)item).BundleObject;
					}

					return null != component && selected.Count(bItem => bItem.ID == component.ID) > 0;
				};

			var lastSelected = AllBundles.Where(b=>!b.IsDummy && b.IsSelected).Select(b => b.ID).ToList();
			Func<string, BundleViewModel> nxtSel = _ => AllBundlesViewEn.FirstOrDefault(b => b.ID == _);
			SafeClear();
			foreach (BundleViewModel item in lastSelected.Select(nxtSel).Where(t => null != t))
			{
				SafeSelect(item);
			}

			SetComponentFilter();	//again set the filter based on selection to refresh components view
			RaisePropertyChanges();
		}

		/// <summary>
		/// Cancels _cts first, so queued loads and any AddBatch still running stop. It then
		/// disposes every entry, placeholders included, before clearing the collection and
		/// detaching the handlers.
		/// </summary>
		protected override void OnDispose()
		{
			_cts.Cancel();

			foreach (BundleViewModel buVm in AllBundles)
			{
				buVm.Dispose();
			}

			AllBundles.Clear();
			AllBundles.CollectionChanged -= OnCollectionChanged;

			UnRegisterSharedEvents();
		}

		/// <summary>
		/// Built on first read and cached.
		/// </summary>
		public ReadOnlyCollection<CommandViewModel> TaskCommands
		{
			get
			{
				if (_bundleTaskCommands == null)
				{
					List<CommandViewModel> cmds = CreateTaskCommands();
					_bundleTaskCommands = new ReadOnlyCollection<CommandViewModel>(cmds);
				}
				return _bundleTaskCommands;
			}
		}

		/// <summary>
		/// The second lambda of each command decides when it is enabled. Add, Delete and Clone need
		/// a writable repository. Clone, Compare and Properties need exactly one selected visible
		/// bundle that is not deleted, and Delete and Export need at least one.
		/// </summary>
		private List<CommandViewModel> CreateTaskCommands()
		{
			return new List<CommandViewModel>
			{
				new CommandViewModel(MenuCaptions.ToGridCaptionString("_Add..."),
					new RelayCommand(param => this.ShowAdd(), param => (!this.ReadOnly())))
				{
					UpImageResource = "new_bundle",
					DisableImageResource = "new_bundle_disabled",
					IsNextSeparatorVisible = true
				},
				new CommandViewModel(MenuCaptions.ToGridCaptionString("_Delete"),
					new RelayCommand(param => this.Delete(), param => (!this.ReadOnly()) && this.AnySel())
					)
				{
					UpImageResource = "delete",
					DisableImageResource = "delete_disabled",
					IsNextSeparatorVisible = true
				},
				new CommandViewModel(MenuCaptions.ToGridCaptionString("Clo_ne..."),
					new RelayCommand(param => this.ShowClone(), param => (!this.ReadOnly()) && this.OnlyOneSel())
					)
				{
					UpImageResource = "clone",
					DisableImageResource = "clone_disabled",
					IsNextSeparatorVisible = true
				},
				new CommandViewModel(MenuCaptions.ToGridCaptionString("_Compare..."),
					new RelayCommand(param => this.ShowCompare(), param => this.OnlyOneSel()))
				{
					UpImageResource = "compare",
					DisableImageResource = "compare_disabled",
					IsNextSeparatorVisible = true
				},
				new CommandViewModel(MenuCaptions.ToGridCaptionString("E_xport..."),
					new RelayCommand(param => this.ShowExport(), param => this.AnySel())
					)
					{
					UpImageResource = "export",
					DisableImageResource = "export_disabled",
					IsNextSeparatorVisible = true
				},
				new CommandViewModel(MenuCaptions.ToGridCaptionString("_Properties"),
					new RelayCommand(param => this.ShowProperties(), param => this.OnlyOneSel()))
				{
					UpImageResource = "properties",
					DisableImageResource = "properties_disabled",
					IsNextSeparatorVisible = false
				}
			};
		}

		private void ShowProperties()
		{
			BundleViewModel sel = AllBundlesViewEn.FirstOrDefault(b => b.IsSelected);
			ShowPropertiesEx(sel);
		}

		private void ShowPropertiesEx(BundleViewModel sel)
		{
			if (null == sel)
				return;

			string bNm = sel.Name, bVer = sel.Version;
			// When the window reports a change, the bundles reload through the same path as the
			// shared refresh event.
			bool changed = WinformAccess.ShowBundlePropertiesWindow(sel, Repository.IsReadOnly);
			if (changed)
			{
				SharedEvents_OnMyBundleViewRefresh(Repository.Id);
			}
		}

		/// <summary>
		/// Uses the bound SelectedBundle row rather than the IsSelected flags.
		/// </summary>
		public void ShowPropertiesDblClick()
		{
			if (SelectedBundle != null)
			{
				ShowPropertiesEx(SelectedBundle);
			}
		}

		private void ShowAdd()
		{
			if (_repository == null)
				return;

			WinformAccess.ShowBundleAddWindow(this._repository);

		}

		private void ShowExport()
		{
			if (_repository == null)
				return;
			// Passes every selected visible bundle, along with the repositories returned for the
			// general repo code.
			var sel = AllBundlesViewEn.Where(b => b.IsSelected).ToList();

			RepoCode genCode = ApplicationLoader.GeneralRepoCode;
			DataServiceApi svcManager = DataServiceApi.Instance;
			var allrepos = svcManager.GetRepositories(genCode);
			WinformAccess.ShowBundleExportWindow(sel, _repository,allrepos);

		}

		private void ShowClone()
		{
			if (this._repository == null)
				return;

			// When this runs through its command, the enable check has already required exactly
			// one selection, so First finds a match.
			BundleViewModel sel = AllBundlesViewEn.First(b => b.IsSelected);
			WinformAccess.ShowBundleCloneWindow(sel, this._repository, this._repositoryDataStore);
		}

		private void ShowCompare()
		{
			if (this._repository == null)
				return;

			BundleViewModel sel = AllBundlesViewEn.First(b => b.IsSelected);

			// Offers repositories for both the general and the source repo codes.
			List<SimpleRepository> relevantRepos = DataServiceApi.Instance.GetSimpleRepositories(new RepoCode[]{ApplicationLoader.GeneralRepoCode, ApplicationLoader.SourceRepoCode});

			WinformAccess.ShowBundleCompareWindow(sel, this._repository, relevantRepos);
		}

		private void Delete()
		{
			if (Torritix_MessageBox.Show("Are you sure you want to permanently delete selected bundles?", "Delete Confirm",
				MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				DeleteExec();
			}
		}

		/// <summary>
		/// Marks the selected visible bundles as deleted straight away, which removes them from the
		/// enable checks. It then hands them to DeleteBundleViewModel inside a modal
		/// ProgressDialog. The handler detaches itself and closes the dialog when close is
		/// requested, and ShowDialog blocks until then, so the refreshes below run only after the
		/// dialog closes.
		/// </summary>
		private void DeleteExec()
		{
			//get the selected bundles and markdown for deletion
			List<BundleViewModel> sel = AllBundlesViewEn.Where(r => r.IsSelected).ToList();
			sel.ForEach(r => r.IsDeleted = true);

			//operation is done through this, event is route to the manager worker thread
			IsBusy = true;
			DeleteBundleViewModel syncVm = new DeleteBundleViewModel(_repositoryDataStore, sel, _repository.RepositoryObject, this.AllBundles);
			syncVm.IsCancelable = false;
			ProgressDialog view = new ProgressDialog();
			EventHandler handler = null;
			handler = (a, b) =>
			{
				syncVm.RequestClose -= handler;
				view.Close();
			};
			syncVm.RequestClose += handler;
			view.DataContext = syncVm;
			view.ShowDialog();

			RaisePropertyChanges();
			SharedEvents.MyRepositoriesRefresh(null, null);
			SetComponentFilter();
			IsBusy = false;
		}

		private void NotImplemented()
		{
			Torritix_MessageBox.Show("Not Implemented");
		}

		private bool ReadOnly()
		{
			return (_repository.IsReadOnly);
		}

		/// <summary>
		/// A deleted bundle does not count here, even while it is still selected.
		/// </summary>
		private bool OnlyOneSel()
		{
			return (AllBundlesViewEn.Count(b => b.IsSelected && !b.IsDeleted) == 1);
		}
		private bool AnySel()
		{
			return (AllBundlesViewEn.Count(b => b.IsSelected && !b.IsDeleted) > 0);
		}

	}
}
