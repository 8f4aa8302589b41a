/*
 * Drives the welcome workspace. It exposes the intro text, the welcome preference flags and a list
 * of command tiles whose labels and enabled state depend on whether the source repository exists
 * in the data store. CheckSourceSet computes IsSourceSet asynchronously at construction and again
 * whenever SharedEvents raises OnSourceCatalogUpdateClear. Each recomputation drops the cached
 * tiles and raises Commands so the view rebuilds them. The sync tile runs LoadSourceCatalog, which
 * either opens the stored source repository as a workspace or runs a sync in a progress dialog,
 * followed by a cleanup dialog if the sync is cancelled. OnDispose removes the static event
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.Model;
using ControlLibrary.Controls.Dialog;
using RepositoryManager.Utilities;
using System.Threading.Tasks;
using System.Threading;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.Helpers;
using System.Windows;
using RMDataServiceLibrary.DataServiceAPI;

namespace Torritix.LORMETO.UI.ViewModel
{
    public class WelcomeViewModel : WorkspaceViewModel
    {
        #region Private member variables

        /// <summary>
        /// Cached tiles; null means CreateCommands runs again on the next read of Commands.
        /// </summary>
        ReadOnlyCollection<CommandViewModel> _commands;

        private readonly IRepositoryDataStore _repositoryDataStore;
        
        #endregion private member variables

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public WelcomeViewModel(IRepositoryDataStore repositoryDataStore)
            : base(true)
        {
            // Every repository lookup in this class goes through the store, so a null store is
            // rejected up front.
            if (repositoryDataStore == null)
            {
                throw new ArgumentNullException("repositoryDataStore");
            }

            base.IsBusy = false;
            base.DisplayName = "Welcome";
            _repositoryDataStore = repositoryDataStore;
            // This only starts a background lookup, so IsSourceSet stays false until the
            // continuation runs. The first tiles built therefore show the sync label and disabled
            // create commands.
            CheckSourceSet();
            RegisterSharedEvents();
        }

        private void RegisterSharedEvents()
        {
            // SharedEvents is static, so this subscription keeps the instance reachable until
            // OnDispose removes it.
            SharedEvents.OnSourceCatalogUpdateClear += SharedEvents_OnSourceCatalogUpdateClear;
        }

        private void UnRegisterSharedEvents()
        {
            SharedEvents.OnSourceCatalogUpdateClear -= SharedEvents_OnSourceCatalogUpdateClear;
        }

        /// <summary>
        /// Re-runs the source check so the tiles follow a source catalog that was cleared or
        /// updated elsewhere.
        /// </summary>
        void SharedEvents_OnSourceCatalogUpdateClear(object sender, EventArgs e)
        {
            CheckSourceSet();
        }

        /// <summary>
        /// A new list of the same fixed strings is built on every read.
        /// </summary>
        public IEnumerable<string> WhatsLormeto
        {
            get
            {
                return new List<string>
                {
                    "Store repositories (of the bundles and components) in the local application database installed in the system.",
                    "View and manage all repositories from a single location in the new interface.",
                    "Search for latest DUPs (components) from the Torritix Support Site (support.vendor.example) using the new interface.",
                    "Multitasking between simultaneously running import and export operations from different tasks.",
                    "New Job Queue feature shows you the status and progress of any recent task.",
                    "The improved user friendly Graphical User Interface has numerous advantages to enrich the users’ experience performing update management tasks."
                };
            }
        }

        #endregion Constructor

        #region Commands

        public ReadOnlyCollection<CommandViewModel> Commands
        {
            get
            {
                // Lazy build: the list is recreated on the first read after CheckSourceSet or a
                // completed sync has reset the cache to null.
                if (_commands == null)
                {
                    List<CommandViewModel> cmds = CreateCommands();
                    _commands = new ReadOnlyCollection<CommandViewModel>(cmds);
                }
                return _commands;
            }
        }

        /// <summary>
        /// Raises no change notification itself; the view learns of a new value only through the
        /// Commands refresh that follows each assignment in this class.
        /// </summary>
        public bool IsSourceSet { get; private set; }

        public bool ShowWelcome
        {
            get
            {
                // Reads and writes go straight to Utility, so the value is shared with every other
                // user of Utility.ShowWelcome; the property only adds the notification.
                return Utility.ShowWelcome;
            }
            set
            {
                Utility.ShowWelcome = value;
                base.OnPropertyChanged("ShowWelcome");
            }
        }

        public bool WelcomeExpanded
        {
            get
            {
                // Like ShowWelcome, the value lives in Utility and the property only adds the
                // change notification.
                return Utility.WelcomeExpanded;
            }
            set
            {
                Utility.WelcomeExpanded = value;
                base.OnPropertyChanged("WelcomeExpanded");
            }
        }


        public ICommand ImportRepositoryCommand
        {
            get
            {
                // A new RelayCommand is built on every get. It can always execute and shows an
                // ImportRepo view in a modal DialogBox, the same as the private ImportRepo method.
                return new RelayCommand(param =>
                    {
                        DialogBox dlg = new DialogBox();
                        dlg.Title = "Import Repository";
                        dlg.EnableDoNotShowThisAgain = false;
                        dlg.IconType = IconType.Repository;
                        dlg.ResizeMode = ResizeMode.NoResize;
                        View.ImportRepo importRepository = new View.ImportRepo();
                        dlg.MainContent = importRepository;
                        dlg.ShowDialog();
                    },
                    param => true
                );
            }
        }

        private void LoadSourceCatalog()
        {
            RepoCode repoCode = ApplicationLoader.SourceRepoCode;
            SoftwareRepository sourceRepository = _repositoryDataStore.GetRepository(repoCode);
            // A missing source repository means a sync is needed; an existing one is opened as a
            // workspace in the else branch.
            if (sourceRepository == null)
            {
                // When the source path equals the remote path, ignoring case, a connection check
                // runs first. With no connection the method returns without showing any dialog.
                if (string.Compare(Utility.SourceRepositoryPath, Utility.RemoteRepositoryPath, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    if (!RMCoreLibrary.RMCore.CheckConnectionUtility.CheckConnection(string.Empty))
                    {
                        return;
                    }
                }
                SyncCatalogViewModel syncVm = new SyncCatalogViewModel(_repositoryDataStore);
                View.ProgressDialog view = new View.ProgressDialog();
                // The handler is declared first so the lambda can refer to itself, unsubscribe on
                // the first RequestClose and then close the dialog.
                EventHandler handler = null;
                handler = (a, b) =>
                {
                    syncVm.RequestClose -= handler;
                    view.Close();
                };
                syncVm.RequestClose += handler;
                view.DataContext = syncVm;
                // Waits until the progress dialog closes, so syncVm.Result is final when the
                // switch reads it.
                view.ShowDialog();

                switch (syncVm.Result)
                {
                    case PopResult.Completed:
                        // A completed sync with a repository marks the source as set and resets
                        // the tile cache, so "View Source" and the enabled create tiles appear.
                        if (syncVm.UpdatedRepository != null)
                        {
                            RepositoryViewModel repositoryViewModel = new RepositoryViewModel(syncVm.UpdatedRepository, _repositoryDataStore);

                            IsSourceSet = true;
                            _commands = null;
                            base.OnPropertyChanged("Commands");
                        }
                        break;
                    case PopResult.Canceled:
                        DeleteRepositoryViewModel deleteVm;
                        // A cancel with no repository, or with one whose Id is still
                        // default(Guid), uses the delete model without a list. Otherwise the
                        // partly synced repository is passed for removal.
                        if (syncVm.UpdatedRepository == null || syncVm.UpdatedRepository.Id == default(Guid))
                        {
                            deleteVm = new DeleteRepositoryViewModel(_repositoryDataStore);
                        }
                        else
                        {
                            List<RepositoryViewModel> repositoriesToRemove = new List<RepositoryViewModel>();
                            RepositoryViewModel repositoryToCancel = new RepositoryViewModel(syncVm.UpdatedRepository, _repositoryDataStore);
                            repositoriesToRemove.Add(repositoryToCancel);
                            deleteVm = new DeleteRepositoryViewModel(_repositoryDataStore, repositoriesToRemove);
                        }
                        deleteVm.DisplayMessage = "Cancelling operation...";
                        // The cleanup cannot be cancelled, and ProgressDialog maps IsCancelable to
                        // HasClose, so this dialog has no close button.
                        deleteVm.IsCancelable = false;
                        View.ProgressDialog vmView = new View.ProgressDialog();
                        EventHandler vmhandler = null;
                        vmhandler = (a, b) =>
                        {
                            deleteVm.RequestClose -= vmhandler;
                            vmView.Close();
                        };
                        // Same self-unsubscribing pattern as the sync dialog, so the cleanup model
                        // closes its own dialog when it requests close.
                        deleteVm.RequestClose += vmhandler;
                        vmView.DataContext = deleteVm;
                        vmView.ShowDialog();
                        break;
                    case PopResult.Faulted:
                        // A fault shows a generic error box. Any other result matches no case, and
                        // nothing happens.
                        Torritix_MessageBox.Show("Error occured.", "Source Repository", MessageBoxButton.OK, MessageBoxImage.Error);
                        break;
                }
            }
            else
            {
                RepositoryViewModel repositoryViewModel = new RepositoryViewModel(sourceRepository, _repositoryDataStore);
                // The stored source repository opens as a new workspace through SharedEvents, with
                // no sync.
                SharedEvents.WorkspaceAdd(repositoryViewModel);
            }
        }


        public ICommand ViewTorritixRepositoryCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    LoadSourceCatalog();
                },
                    param => true
                );
            }
        }

        void ShowAllRepositories()
        {
            // Opens an all-repositories workspace backed by the same data store.
            var allRepositoryViewModel = new AllRepositoriesViewModel(_repositoryDataStore);
            SharedEvents.WorkspaceAdd(allRepositoryViewModel);
        }

        private static void SetSourceRepository()
        {
            RMCoreLibrary.RMCore.RMCoreManager manager = RMCoreLibrary.RMCore.RMCoreManager.Instance;

            RMCoreLibrary.RMCore.CreationWizardDirector director = manager.GetCreationWizard();

            director.LaunchSetCompareWizard();

            // The director is disposed right after LaunchSetCompareWizard returns.
            director.Dispose();

        }

        private static void ImportRepo()
        {
            // Builds a modal DialogBox around a new ImportRepo view; the import tile calls this.
            DialogBox dlg = new DialogBox()
            {
                Title = "Import Repository",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Repository,
                ResizeMode = ResizeMode.NoResize
            };
            View.ImportRepo importRepository = new View.ImportRepo();
            dlg.MainContent = importRepository;
            dlg.ShowDialog();

        }

        /// <summary>
        /// Creates the commands.
        /// </summary>
        /// <returns></returns>
        List<CommandViewModel> CreateCommands()
        {
            // The sync tile always comes first. Its label is fixed from IsSourceSet when the list
            // is built, which is why the cache is reset whenever IsSourceSet changes.
            List<CommandViewModel> cmds = new List<CommandViewModel>
            {
                new CommandViewModel(IsSourceSet ? "View Source" : "Sync Database with the Source",
                                    "Syncs the LORMETO local database with the reference source of the DUPs and Bundles that you have used to create and update the repositories you work with. Once the reference source updates are downloaded to the local system, you can view the contents and start creating new repositories by filtering the bundles and components to meet your requirements. You can export the selections to a new repository.",
                                     new RelayCommand(
                                        param =>
                                        {
                                            LoadSourceCatalog();
                                        }
                                    )
                                ) {UpImageResource = "sync_src_catalog"}
            };
 
            // Client mode adds a create tile that raises CreateClientRepository, and other modes
            // raise CreateGenericRepository. Either tile is enabled only while IsSourceSet is
            // true, and each mode ends with three tiles: sync, create and import.
            if (Utility.IsClientMode)
            {
                cmds.Add(new CommandViewModel("Create a New Repository",
                                     "You may also create new repositories through the New Repository Wizard which will present you with options to custom-define the new repository.",
                                         new RelayCommand(param =>
                                         {
                                             SharedEvents.CreateClientRepository();
                                         }, p => IsSourceSet)
                                         ) { UpImageResource = "new_bundle_lg" }
                        );
            }
            else
            {
                cmds.AddRange(
                new List<CommandViewModel>()
                {
                    new CommandViewModel("Create a New Repository",
                        "You can consider the New Pepository wizard which provides you the options to custom-define the new repository or to base it with an inventory from Torritix OpenManage Essentials (OME) or the Torritix System Management Plug-in for vCenter. To create inventory-based repositories, navigate to My Repositories tab and use the desired menu options from the Repositories->New... application menu.",
                        new RelayCommand(param =>
                        {
                            SharedEvents.CreateGenericRepository();
                        }, p => IsSourceSet))
                        { UpImageResource = "new_bundle_lg" },
                }
        );

            }
            // The import tile is appended last in both modes and is always enabled.
            cmds.AddRange(
               new List<CommandViewModel>()
                {
                        new CommandViewModel(
                            "Import a Repository from a Previous Version",
                            "If you are managing repositories created with version 1.4 or earlier version of LORMETO, you can still continue to manage those repositories in LORMETO 1.5 and later versions by importing them to the newly created local database. Once imported, you can continue to utilize the repository for update management purposes.",
                            new RelayCommand(param => { ImportRepo(); }))
                        { UpImageResource = "import_repository" }                
                }
            );
            return cmds;
        }
        


        private void CheckSourceSet()
        {
            // The lookup runs on the default scheduler, off the UI thread. The continuation runs
            // on ApplicationLoader.UiScheduler, where the property-change event is raised.
            var t1 = Task.Factory.StartNew(
                () =>
                {
                    return _repositoryDataStore.GetRepository(ApplicationLoader.SourceRepoCode);
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
            
            t1.ContinueWith( ant => 
            {
                // A successful lookup sets IsSourceSet to whether a repository was returned.
                if (ant.IsCompleted && !ant.IsFaulted)
                {
                    IsSourceSet = ant.Result != null;
                }

                if (ant.IsFaulted)
                {
                    if (ant.Exception != null)
                    {
                        // Every inner exception is marked handled, and a failed lookup is then
                        // treated as if the source were set, which enables the create tiles.
                        ant.Exception.Handle((ex) => 
                        {
                            return true;
                        });
                        IsSourceSet = true;
                    }
                }
                // In every outcome the cache is dropped and Commands is raised, so the tiles are
                // rebuilt with the new IsSourceSet.
                _commands = null;
                base.OnPropertyChanged("Commands");
            }
            , CancellationToken.None
            , TaskContinuationOptions.None
            , ApplicationLoader.UiScheduler);
        }

        #endregion


        #region OnDispose

        protected override void OnDispose()
        {
            // Removes the static subscription taken in the constructor, so SharedEvents no longer
            // references this instance.
            UnRegisterSharedEvents();
        }

        #endregion
    }
}
