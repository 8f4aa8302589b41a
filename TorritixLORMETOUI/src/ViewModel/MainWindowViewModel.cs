/*
 * Acts as the main window's view model: it keeps the open tabs (workspaces) and the active one,
 * and exposes menu commands. Most menu commands forward to a command of whichever tab is active,
 * or return a disabled do-nothing command when that tab cannot serve them. Tabs are added and
 * removed through static SharedEvents handlers, which the constructor registers and OnDispose
 * removes. Every change of active tab re-raises PropertyChanged for the menu command properties,
 * so bindings fetch fresh commands. In the background it checks for a newer source catalog,
 * repeating on a DispatcherTimer when automatic checking is on, and at startup it checks online or
 * in a folder for newer plug-ins, offering or queuing downloads through the job service.
 * EnsureDataAvailable is the startup entry point that opens the first tabs and starts both checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using ControlLibrary.Controls.Dialog;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.Properties;
using Torritix.LORMETO.UI.View;
using QuabeDor.Dialogs;
using QuabeDor.PluginDialogs;
using PluginPayload;
using RepositoryManager.Utilities;
using RMCoreLibrary.RMCore;
using RMCoreLibrary.Settings;
using RMCoreLibrary.Settings.ViewModels;
using RollingLog;
using System.Threading.Tasks;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using MessageBox = ControlLibrary.Controls.Dialog.Torritix_MessageBox;
using Torritix.LORMETO.UI.DataAccess;
using LORMETOSchedulerUI.View;


namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Derives from WorkspaceViewModel like the tabs it hosts, and overrides EnsureDataAvailable to
    /// open the startup tabs and start the background checks.
    /// </summary>
    public class MainWindowViewModel : WorkspaceViewModel
    {
        #region Fields
        /// <summary>
        /// Tag put on the catalog timer. SharedEvents_OnSourceCatalogUpdateCheck compares the
        /// sender's Tag with it to tell timer ticks from manual check requests, which get an extra
        /// connection check and visible error messages.
        /// </summary>
        private const string TimerTag = "MainWindowViewModel-TimerTag";

        /// <summary>
        /// Taken from ApplicationLoader at construction, passed to every repositories and welcome
        /// view model created here, and queried for a newer source catalog.
        /// </summary>
        private readonly IRepositoryDataStore _repositoryDataStore;
        /// <summary>
        /// Built once, on the first read of Commands.
        /// </summary>
        private ReadOnlyCollection<CommandViewModel> _commands;
        /// <summary>
        /// Created lazily by Workspaces, which also hooks CollectionChanged so that each added
        /// tab's RequestClose is handled.
        /// </summary>
        private ObservableCollection<WorkspaceViewModel> _workspaces;
        /// <summary>
        /// Set to true by CheckOnlinePlugins or CheckFolderPlugins when a plug-in row is selected.
        /// The plug-in check continuation shows the notification dialog only when it is true.
        /// </summary>
        private bool bNewPluginAvailable = false;
        /// <summary>
        /// Static, so the loaded notification settings control is shared by all instances. Once it
        /// has been created, CheckForPlugins reuses it instead of loading it again while the
        /// settings file exists.
        /// </summary>
        static QuabeDor.Dialogs.NotificationSettings m_pluginsettings;
        /// <summary>
        /// Static list of plug-in sources to download automatically. Each check method replaces it
        /// with a new list before filling it, and the UI continuation in CheckForPlugins reads it
        /// after the check task has finished.
        /// </summary>
        static List<string> lstPluginToDownload;

        //Repository update
        readonly DispatcherTimer _dispCatalogTimer = new DispatcherTimer(DispatcherPriority.SystemIdle) { Tag = TimerTag };
        /// <summary>
        /// Backing field of IsNewUpdateAvailable. Once it is true, later catalog checks skip the
        /// data-store query until the clear event resets it.
        /// </summary>
        bool _isNewUpdateAvailable = false;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        #endregion Fields

        #region Public Properties
        /// <summary>
        /// Window caption: a fixed application name plus a suffix chosen by Utility.IsClientMode.
        /// </summary>
        public string AppWindowTitle
        {
            get { return "Torritix Repository Manager" + (Utility.IsClientMode ? " | Business Client Version" : " | Data Center Version"); }
        }

        public string AppTitle
        {
            get { return Utility.IsClientMode ? "Business Client Version" : "Data Center Version"; }
        }

        /// <summary>
        /// The bundle menu is shown only outside client mode.
        /// </summary>
        public bool IsBundleMenuVisible
        {
            get { return !Utility.IsClientMode; }
        }

        /// <summary>
        /// Registers on static SharedEvents, so the static events keep references to this instance
        /// until OnDispose unregisters them.
        /// </summary>
        public MainWindowViewModel()
        {
            DisplayName = Strings.MainWindowViewModel_DisplayName;
            _repositoryDataStore = ApplicationLoader.RepositoryDataStore;
            RegisterSharedEvents();
        }

        /// <summary>
        /// Handler for the window's closing event (CancelEventArgs). It reads the
        /// _jobQueueWorkspace field rather than JobQueueWorkspace, so no job list is created just
        /// to close. With no job queue, or no job whose Status is "Processing", the close goes
        /// ahead untouched.
        /// </summary>
        public void OnRequestClose(object sender, CancelEventArgs e)
        {
            if (_jobQueueWorkspace != null)
            {
                var allJobs = (AllJobsViewModel)_jobQueueWorkspace;
                var runningProcs = allJobs.Jobs.Where(job => job.Status == "Processing");
                if (runningProcs.Count() > 0)
                {
                    // The dialog receives all jobs, not only the running ones.
                    var jobViewModels = new JobNotificationsViewModel(allJobs.Jobs.ToList());
                    var dlg = new DialogBox
                    {
                        Title = "Processing Jobs",
                        EnableDoNotShowThisAgain = false,
                        IconType = IconType.Warning,
                        ResizeMode = ResizeMode.NoResize,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    };
                    // The button captions also serve as the DialogResultString values tested
                    // below.
                    dlg.Buttons.Add("Cancel");
                    dlg.Buttons.Add("Stop and Exit");
                    var jobListView = new JobRunningNotificationsView(jobViewModels);
                    dlg.MainContent = jobListView;
                    dlg.ShowDialog();
                    // Closing the dialog without choosing a button leaves an empty result, which
                    // is treated like Cancel; only "Stop and Exit" lets the window close.
                    if (string.IsNullOrEmpty(dlg.DialogResultString) || dlg.DialogResultString == "Cancel")
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Every subscription here has a matching removal in UnRegisterSharedEvents. Adding one
        /// without the other would leave this instance attached to a static event.
        /// </summary>
        private void RegisterSharedEvents()
        {
            SharedEvents.OnWorkspaceAdd += SharedEvents_OnWorkspaceAdd;
            SharedEvents.OnWorkspaceRemove += SharedEvents_OnWorkspaceRemove;
            SharedEvents.OnMenuRefresh += SharedEvents_OnMenuRefresh;
            SharedEvents.OnConnectionAvailable += IsConnectionAuthorized;

            // source repository update
            SharedEvents.OnSourceCatalogUpdateCheck += SharedEvents_OnSourceCatalogUpdateCheck;
            SharedEvents.OnSourceCatalogUpdateClear += SharedEvents_OnSourceCatalogUpdateClear;
        }

        private void UnRegisterSharedEvents()
        {
            SharedEvents.OnWorkspaceAdd -= SharedEvents_OnWorkspaceAdd;
            SharedEvents.OnWorkspaceRemove -= SharedEvents_OnWorkspaceRemove;
            SharedEvents.OnMenuRefresh -= SharedEvents_OnMenuRefresh;
            SharedEvents.OnConnectionAvailable -= IsConnectionAuthorized;

            // source repository update
            SharedEvents.OnSourceCatalogUpdateCheck -= SharedEvents_OnSourceCatalogUpdateCheck;
            SharedEvents.OnSourceCatalogUpdateClear -= SharedEvents_OnSourceCatalogUpdateClear;
        }

        /// <summary>
        /// Adds a tab, or focuses an existing equal one. Tabs with an InternalId match on runtime
        /// type plus id. Other tabs match on runtime type plus DisplayName, compared
        /// case-insensitively with the invariant culture, so two tabs of the same type named "Main"
        /// and "MAIN" count as one.
        /// </summary>
        private void SharedEvents_OnWorkspaceAdd(WorkspaceViewModel workspace)
        {
            if (workspace == null)
            {
                return;
            }

            WorkspaceViewModel existingWorkspace = null;
            if (workspace.InternalId.HasValue)
            {
                existingWorkspace =
                    Workspaces.FirstOrDefault(w => w.GetType() == workspace.GetType() && w.InternalId == workspace.InternalId);
            }
            else
            {
                existingWorkspace = Workspaces.FirstOrDefault(w => w.GetType() == workspace.GetType()
                    && string.Compare(w.DisplayName, workspace.DisplayName, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) == 0);
            }

            if (existingWorkspace == null)
            {
                // The welcome tab is kept first; every other new tab goes to the end.
                if (workspace is WelcomeViewModel)
                {
                    Workspaces.Insert(0, workspace);
                }
                else
                {
                    Workspaces.Add(workspace);
                }
                // Data is loaded only for a newly added tab; a tab that was already open keeps its
                // data.
                workspace.EnsureDataAvailable();
            }

            // Going through the ActiveWorkspace setter also refreshes the menu command bindings.
            SetActiveWorkspace(workspace);
        }

        /// <summary>
        /// Removal path used through SharedEvents; tabs that close themselves go through
        /// OnWorkspaceRequestClose instead.
        /// </summary>
        void SharedEvents_OnWorkspaceRemove(WorkspaceViewModel workspace)
        {
            if (workspace == null)
            {
                return;
            }

            // When the tab being removed is the active one, the selection moves to the first tab
            // before that tab is disposed and removed.
            if (workspace.Equals(ActiveWorkspace) && Workspaces.Count > 0)
            {
                ActiveWorkspace = Workspaces[0];
            }

            workspace.Dispose();
            // Removing the tab fires CollectionChanged, which detaches OnWorkspaceRequestClose
            // from it.
            Workspaces.Remove(workspace);
        }

        /// <summary>
        /// Raises PropertyChanged for each menu command property listed below, so bound menu items
        /// call the getters again and pick up the commands, and their CanExecute, for the current
        /// tab. A new menu command property that depends on the tabs must be added here as well.
        /// Both arguments are ignored, so callers pass null.
        /// </summary>
        void SharedEvents_OnMenuRefresh(object sender, EventArgs e)
        {
            OnPropertyChanged("MenuOpenRepositoriesCommand");
            OnPropertyChanged("MenuDeleteRepositoriesCommand");
            OnPropertyChanged("MenuImportRepositoryCommand");
            OnPropertyChanged("MenuRefreshMyRepositoryCommand");

            OnPropertyChanged("ApplicationUpdateCommand");
            OnPropertyChanged("MenuViewTorritixRepositoryCommand");
            OnPropertyChanged("MenuRepoRefreshInvCommand");
            OnPropertyChanged("CloseActiveTabCommand");
            OnPropertyChanged("SyncCatalogCommand");

            OnPropertyChanged("MenuRepoSyncDatabaseWithSourceCommand");
            OnPropertyChanged("MenuRepoCheckforUpdatesCommand");
            OnPropertyChanged("MenuRepoPropertiesCommand");
            OnPropertyChanged("MenuRepoExportCommand");
            OnPropertyChanged("MenuRepoNewCommand");
            OnPropertyChanged("MenuRepoOmeCommand");
            OnPropertyChanged("MenuRepoVCenterCommand");
            OnPropertyChanged("MenuRepoEmptyCommand");

            OnPropertyChanged("MenuBundleAddCommand");
            OnPropertyChanged("MenuBundleDeleteCommand");
            OnPropertyChanged("MenuBundleCloneCommand");
            OnPropertyChanged("MenuBundlePropertiesCommand");
            OnPropertyChanged("MenuBundleExportCommand");
            OnPropertyChanged("MenuBundleCompareCommand");

            OnPropertyChanged("MenuComponentNewBundleCommand");
            OnPropertyChanged("MenuComponentImportCommand");
            OnPropertyChanged("MenuComponentCopyToCommand");
            OnPropertyChanged("MenuComponentDownloadFileCommand");
            OnPropertyChanged("MenuComponentPropertiesCommand");
            OnPropertyChanged("MenuComponentDeleteCommand");
        }

        /// <summary>
        /// Handler for OnConnectionAvailable. It runs Utility.CheckConnection on a thread-pool task
        /// and blocks until the continuation has read the outcome. It returns true only when the
        /// check succeeds. On a false result, strMessage receives the check's message. On a thrown
        /// UnauthorizedAccessException, strMessage gets that exception's message and ex gets the
        /// exception. Any other exception is swallowed and gives false with an empty message.
        /// </summary>
        private static bool IsConnectionAuthorized(ref string strMessage, ref Exception ex)
        {
            var retMessage = string.Empty;
            // ex never comes back null: it is this empty exception unless an
            // UnauthorizedAccessException replaces it.
            var retEx = new Exception();
            var retVal = false;

            var task = Task<bool>.Factory.StartNew(() =>
            {
                var message = string.Empty;
                if (Utility.CheckConnection(ref message))
                {
                    return true;
                }
                retMessage = message;
                return false;
            }
            , CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);

            // The continuation runs whether the task succeeded or faulted, and Handle marks every
            // inner exception as handled. The Wait below therefore does not rethrow the check's
            // exception.
            var t = task.ContinueWith(ant =>
            {
                if (ant.Status == TaskStatus.Faulted && ant.Exception != null)
                {
                    retVal = false;
                    ant.Exception.Handle(a =>
                    {
                        if (a.GetType() == typeof(UnauthorizedAccessException))
                        {
                            retMessage = a.Message;
                            retEx = a;
                        }
                        return true;
                    });
                }

                // Result is read only after a successful run, because reading it on a faulted task
                // would throw.
                if (ant.Status == TaskStatus.RanToCompletion)
                    retVal = ant.Result;

            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
            // Blocks the calling thread until the outcome is known, so the handler stays
            // synchronous for its caller.
            t.Wait();

            strMessage = retMessage;
            ex = retEx;
            return retVal;
        }

        /// <summary>
        /// Checks whether a newer source catalog exists. It is reached through the shared event
        /// (startup or manual requests) and through the catalog timer's Tick; the two are told
        /// apart by the timer's Tag. The check itself runs on the thread pool, while results and
        /// errors are handled on ApplicationLoader.UiScheduler.
        /// </summary>
        void SharedEvents_OnSourceCatalogUpdateCheck(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            var isTimerEvent = timer != null && timer.Tag.ToString() == TimerTag;

            var bCheckUpdate = Task.Factory.StartNew(() =>
            {
                // The connection is checked only for non-timer requests, and only when the source
                // repository path equals the remote one, ignoring case. Returning false here is
                // reported as "no update" through the success continuation.
                if (!isTimerEvent && string.Compare(Utility.SourceRepositoryPath, Utility.RemoteRepositoryPath, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    var isConnected = CheckConnectionUtility.CheckConnection(string.Empty);
                    if (!isConnected)
                    {
                        Torritix_MessageBox.Show("Unable to check for new repository.", "Source Repository", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return false;
                    }
                }
                
                bool updateAvaialable;
                // SyncRoot serialises overlapping checks, such as a tick that arrives during a
                // manual check. The timer is stopped while the data store is queried so no tick
                // re-enters, then restarted whether or not an update was found.
                lock (SyncRoot)
                {
                    StopTimer();
                    // A pending update that is already known is reused without asking the data
                    // store again.
                    updateAvaialable = IsNewUpdateAvailable;
                    if (!updateAvaialable)
                    {
                        updateAvaialable = _repositoryDataStore.IsNewSourceCatalogAvailable(Utility.SourceRepositoryPath,
                            ApplicationLoader.SourceRepoCode);
                    }
                    StartTimer();
                    return updateAvaialable;
                }
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);

            // On success, on the UI scheduler: store the result, tell listeners through
            // SourceCatalogUpdateAvailable, then refresh the menu bindings.
            bCheckUpdate.ContinueWith(retTask =>
            {
                IsNewUpdateAvailable = retTask.Result;
                SharedEvents.SourceCatalogUpdateAvailable(null, new EventArgs<bool>(IsNewUpdateAvailable));
                SharedEvents_OnMenuRefresh(null, null);
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, ApplicationLoader.UiScheduler);

            // On failure, on the UI scheduler: report no update and restart the timer, which a
            // throwing query leaves stopped. Each exception is logged with its stack trace, and a
            // message is shown only for non-timer checks, so periodic failures stay silent.
            bCheckUpdate.ContinueWith(retTask =>
            {
                SharedEvents.SourceCatalogUpdateAvailable(null, new EventArgs<bool>(false));
                StartTimer();
                if (retTask.Exception != null)
                    retTask.Exception.Handle(a =>
                    {
                        // Logs the inner exception when there is one, otherwise the exception
                        // itself.
                        var exc = a.InnerException ?? a;
                        RollingTrace.TraceError(string.Format("Message: {0}\nStack:\n{1}", exc.Message, exc.StackTrace));
                        return true;
                    });
                
                if (!isTimerEvent)
                {
                    Torritix_MessageBox.Show("Error occured while checking for new repository.", "Source Repository", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, ApplicationLoader.UiScheduler);
        }

        private void SharedEvents_OnSourceCatalogUpdateClear(object sender, EventArgs e)
        {
            // Setting the property, not the field, also notifies bindings.
            IsNewUpdateAvailable = false;
        }

        public bool IsNewUpdateAvailable
        {
            get { return _isNewUpdateAvailable; }
            set
            {
                // PropertyChanged is raised on every set, even when the value does not change.
                _isNewUpdateAvailable = value;
                OnPropertyChanged("IsNewUpdateAvailable");
            }
        }

        /// <summary>
        /// Built once from CreateCommands and cached; callers get a read-only view.
        /// </summary>
        public ReadOnlyCollection<CommandViewModel> Commands
        {
            get
            {
                if (_commands == null)
                {
                    var commands = CreateCommands();
                    _commands = new ReadOnlyCollection<CommandViewModel>(commands);
                }
                return _commands;
            }
        }

        #endregion Public Properties

        #region Private Helpers
        /// <summary>
        /// A single command, which opens the repositories tab.
        /// </summary>
        List<CommandViewModel> CreateCommands()
        {
            return new List<CommandViewModel>
                       {
                           new CommandViewModel(
                               "Show All Repositories",
                               new RelayCommand(param => ShowAllRepositories()))
                       };
        }

        /// <summary>
        /// Adds the repositories tab and loads its data only if none is open. It does not make the
        /// tab active.
        /// </summary>
        public void ShowAllRepositories()
        {
            var existingWorkspace = Workspaces.FirstOrDefault(vm => vm is AllRepositoriesViewModel) as AllRepositoriesViewModel;
            if (existingWorkspace == null)
            {
                existingWorkspace = new AllRepositoriesViewModel(_repositoryDataStore);
                Workspaces.Add(existingWorkspace);
                existingWorkspace.EnsureDataAvailable();
            }
        }

        /// <summary>
        /// Like ShowAllRepositories, but for the welcome tab. The tab is appended at the end,
        /// unlike the insert-at-front path in SharedEvents_OnWorkspaceAdd.
        /// </summary>
        public void ShowWelcome()
        {
            var existingWorkspace = Workspaces.FirstOrDefault(vm => vm is WelcomeViewModel) as WelcomeViewModel;
            if (existingWorkspace == null)
            {
                existingWorkspace = new WelcomeViewModel(_repositoryDataStore);
                Workspaces.Add(existingWorkspace);
                existingWorkspace.EnsureDataAvailable();
            }
        }
        #endregion Private Helpers

        #region Command Implementations
        // Repositories menu
        public ICommand MenuOpenRepositoriesCommand
        {
            get
            {
                // Pattern shared by the menu getters: a fresh disabled command (CanExecute false)
                // when the active tab cannot serve the item, otherwise that tab's own command,
                // whose CanExecute then decides.
                if (!(ActiveWorkspace is AllRepositoriesViewModel))
                {
                    return new RelayCommand(p => { }, p => false);
                }
                return (ActiveWorkspace as AllRepositoriesViewModel).OpenRepositoriesCommand;
            }
        }

        public ICommand MenuDeleteRepositoriesCommand
        {
            get
            {
                if (!(ActiveWorkspace is AllRepositoriesViewModel))
                {
                    return new RelayCommand(p => { }, p => false);
                }
                return (ActiveWorkspace as AllRepositoriesViewModel).DeleteRepositoriesCommand;
            }
        }

        /// <summary>
        /// Import can be reached from either the repositories tab or the welcome tab; each supplies
        /// its own ImportRepositoryCommand.
        /// </summary>
        public ICommand MenuImportRepositoryCommand
        {
            get
            {
                if (ActiveWorkspace is AllRepositoriesViewModel)
                {
                    var allRepoView = ActiveWorkspace as AllRepositoriesViewModel;
                    return allRepoView.ImportRepositoryCommand;
                }
                if (ActiveWorkspace is WelcomeViewModel)
                {
                    var welcomeView = ActiveWorkspace as WelcomeViewModel;
                    return welcomeView.ImportRepositoryCommand;
                }
                return new RelayCommand(p => { }, p => false);
            }
        }

        public ICommand MenuRefreshMyRepositoryCommand
        {
            get
            {
                if (!(ActiveWorkspace is AllRepositoriesViewModel))
                {
                    return new RelayCommand(p => { }, p => false);
                }
                return (ActiveWorkspace as AllRepositoriesViewModel).RefreshRepositoriesCommand;
            }
        }

        public ICommand ApplicationUpdateCommand
        {
            get
            {
                // Always enabled. It only raises the shared RMUpdate event, and the subscribers do
                // the work.
                return new RelayCommand(p =>
                {
                    SharedEvents.RMUpdate();
                });
            }
        }

        public ICommand CloseActiveTabCommand
        {
            get
            {
                // CanExecute repeats the test made at execution time, so the item is disabled when
                // no tab is active or the active tab cannot be closed.
                return new RelayCommand(p =>
                {
                    if (ActiveWorkspace != null && ActiveWorkspace.IsCloseable)
                    {
                        ActiveWorkspace.CloseCommand.Execute(null);
                    }
                }, p => ActiveWorkspace != null && ActiveWorkspace.IsCloseable
                );
            }
        }

        // App menu
        public ICommand MenuAppSetSourceCommand
        {
            get
            {
                // Takes a creation wizard from the RMCoreManager singleton, launches the
                // set-compare wizard, and disposes the wizard once that call returns.
                return new RelayCommand(p =>
                                            {
                                                 var rmCoreManager = RMCoreManager.Instance;
                                                 var compareWizard = rmCoreManager.GetCreationWizard();
                                                 compareWizard.LaunchSetCompareWizard();
                                                 compareWizard.Dispose();
                                            });
            }
        }

        public ICommand MenuAppSetProxyCommand
        {
            get
            {
                // Hosts the ProxySetting control in a modal dialog that also appears in the
                // taskbar; no result is read back here.
                return new RelayCommand(p =>
                                            {
                                                var control = new ProxySetting();
                                                var dialog = new DialogBox
                                                            {
                                                                Title = "Proxy Server Settings",
                                                                EnableDoNotShowThisAgain = false,
                                                                ResizeMode = ResizeMode.NoResize,
                                                                IconType = IconType.Settings,
                                                                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                                                                ShowInTaskbar = true,
                                                                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                                                                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                                                                MainContent = control
                                                            };
                                                dialog.ShowDialog();
                                            });
            }
        }

        public ICommand MenuAppSetPluginCommand
        {
            get
            {
                // Always opens the plug-in dialog with no preloaded table (null), unlike
                // ShowUpdatePluginDialog, which passes in the check results. The CanExecute below
                // disables the command in client mode.
                return new RelayCommand(p =>
                {
                    Dictionary<string, int> d = new Dictionary<string, int>();
                    string SaveFolderLoc = string.Empty;
                    var dialog = new DialogBox
                    {
                        Title = "Plug-ins",
                        EnableDoNotShowThisAgain = false,
                        ResizeMode = ResizeMode.NoResize,
                        IconType = IconType.Settings,
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        ShowInTaskbar = true,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                    };
                    var control = new UpdatePlugin(null);
                    dialog.MainContent = control;

                    var dialogResult = dialog.ShowDialog();
                    // Downloads are taken only when the dialog returned true and the control lists
                    // files; otherwise d stays empty and nothing is queued.
                    if ((dialogResult.Equals(true)) && (control.ListofFiles.Count > 0))
                    {
                        if (!string.IsNullOrEmpty(control.SaveFolderLocation))
                        {
                            // An empty save location leaves SaveFolderLoc empty, and that empty
                            // value is passed on as is.
                            SaveFolderLoc = control.SaveFolderLocation;
                        }

                        d = control.PluginsToDownload;
                        
                    }
                    dialog.Close();

                    if (d != null && d.Count > 0)
                    {
                        // One job is queued per dictionary entry, with its key and value passed to
                        // DownloadPluginJob. For example, two entries queue two jobs, followed by
                        // a single confirmation message.
                        for (int i =0 ; i < d.Count ; i++)
                        {
                            ApplicationLoader.JobService.DownloadPluginJob(d.ElementAt(i).Key, d.ElementAt(i).Value, SaveFolderLoc);
                        }
                        MessageBox.Show("A Plug-in download operation has been submitted to the Jobs Queue." +
                                        "\n\nPlease check the Jobs Queue for progress on the operation.", "Plug-in download Queued",
                            MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    }
                }, _ =>
                {
                    return !Utility.IsClientMode;
                });
            }
        }

        public ICommand MenuAppSetFileStoreCommand
        {
            get
            {
                // The handler closes the dialog through the application dispatcher, so it works
                // whichever thread raises RequestClose. It unhooks itself first, so later requests
                // do nothing. The using block disposes the view model once ShowDialog returns.
                return new RelayCommand(p =>
                {
                    var dialog = new DialogBox
                                    {
                                        Title = "FileStore",
                                        EnableDoNotShowThisAgain = false,
                                        IconType = IconType.Settings,
                                        ResizeMode = ResizeMode.NoResize,
                                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                                        VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                                        WindowStartupLocation = WindowStartupLocation.CenterOwner
                                    };

                    using (var fsVm = new FileStoreViewModel())
                    {
                        EventHandler handler = null;
                        handler = (a, b) =>
                        {
                            fsVm.RequestClose -= handler;
                            Application.Current.Dispatcher.Invoke(new Action(dialog.Close), DispatcherPriority.Normal);
                        };

                        fsVm.RequestClose += handler;

                        var control = new FileStoreView { DataContext = fsVm };
                        dialog.MainContent = control;
                        dialog.ShowDialog();
                    }
                });
            }
        }

        // Help menu
        public ICommand MenuHelpOnlineTopicsCommand
        {
            get
            {
                return new RelayCommand(p =>
                                            {
                                                try
                                                {
                                                    // If starting the help file fails, for instance
                                                    // because the file is missing, the error is logged
                                                    // and reported instead of escaping the command.
                                                    System.Diagnostics.Process.Start(Utility.GetHelpFileName());
                                                }
                                                catch (Exception e)
                                                {
                                                    RollingTrace.TraceError("Launching help failed: " + e.Message);
                                                    Torritix_MessageBox.Show("Launching Online Help failed", "Online Help", MessageBoxButton.OK, MessageBoxImage.Error);
                                                }
                                            });
            }
        }

        public ICommand MenuHelpGetStartedCommand
        {
            get
            {
                // Goes through SharedEvents.WorkspaceAdd, so an open welcome tab that matches by
                // type and name, or by id, is reused instead of duplicated.
                return new RelayCommand(p =>
                                            {
                                                // The Welcome page holds the getting-started tasks.
                                                SharedEvents.WorkspaceAdd(new WelcomeViewModel(_repositoryDataStore) { WelcomeExpanded = true });
                                            });
            }
        }

        public ICommand MenuHelpNewFeaturesCommand
        {
            get
            {
                return new RelayCommand(p =>
                                            {
                                                // A temporary welcome view model is created only to
                                                // read WhatsLormeto, and is disposed afterwards
                                                // without ever becoming a tab. Its entries are shown
                                                // separated by blank lines.
                                                using (var welcome = new WelcomeViewModel(_repositoryDataStore))
                                                {
                                                    Torritix_MessageBox.Show(string.Join("\n\n", welcome.WhatsLormeto), "New Features");
                                                }
                                            });
            }
        }

        public ICommand MenuHelpWelcomeCommand
        {
            get
            {
                return new RelayCommand(p =>
                {
                    // Same shared add path as the getting-started item, but without expanding the
                    // welcome section.
                    SharedEvents.WorkspaceAdd(new WelcomeViewModel(_repositoryDataStore));
                });
            }
        }

        public ICommand MenuHelpAboutCommand
        {
            get
            {
                // Modal dialog with the About control and a single OK button; the result is not
                // inspected.
                return new RelayCommand(p =>
                                            {
                                                var dialog = new DialogBox
                                                                 {
                                                                     Title = "About",
                                                                     EnableDoNotShowThisAgain = false,
                                                                     IconType = IconType.Settings,
                                                                     ResizeMode = ResizeMode.NoResize,
                                                                     HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                                                                     VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch
                                                                 };

                                                var control = new About();
                                                dialog.MainContent = control;
                                                dialog.Buttons.Add("OK");
                                                dialog.ShowDialog();
                                            });
            }
        }

        // Repository Menu
        public ICommand MenuViewTorritixRepositoryCommand
        {
            get
            {
                // Like import, this item is served by either the repositories tab or the welcome
                // tab.
                if (ActiveWorkspace is AllRepositoriesViewModel)
                {
                    var allRepository = ActiveWorkspace as AllRepositoriesViewModel;
                    return allRepository.ViewTorritixRepositoryCommand;
                }
                if (ActiveWorkspace is WelcomeViewModel)
                {
                    var welcome = ActiveWorkspace as WelcomeViewModel;
                    return welcome.ViewTorritixRepositoryCommand;
                }
                return new RelayCommand(p => { }, p => false);
            }
        }

        public ICommand MenuRepoNewCommand
        {
            get
            {
                // Enabled from the repositories tab or the welcome tab, but the command always
                // comes from the open repositories tab, wherever it sits in Workspaces. If that
                // tab is closed, the item stays disabled even on the welcome tab.
                if (ActiveWorkspace is AllRepositoriesViewModel || ActiveWorkspace is WelcomeViewModel)
                {
                    var allRepository = (AllRepositoriesViewModel)Workspaces.FirstOrDefault(vm => vm is AllRepositoriesViewModel);
                    if (allRepository != null)
                    {
                        // The caption goes through MenuCaptions.ToGridCaptionString so it can
                        // match the DisplayName of the grid commands. Changing the caption on
                        // either side breaks the match and silently disables the item. Two
                        // commands with the same name would make SingleOrDefault throw.
                        var viewCommand = allRepository.CreationCommands.SingleOrDefault(t => t.DisplayName == MenuCaptions.ToGridCaptionString("_Customize Repository..."));
                        if (viewCommand != null)
                            return viewCommand.Command;
                    }
                }
                return new RelayCommand(p => { }, p => false);
            }
        }

        public ICommand MenuRepoOmeCommand
        {
            get
            {
                // Unlike MenuRepoNewCommand, these creation items need the repositories tab to be
                // the active one.
                var allRepository = ActiveWorkspace as AllRepositoriesViewModel;
                if (allRepository != null)
                {
                    var viewCommand = allRepository.CreationCommands.SingleOrDefault(t => t.DisplayName == MenuCaptions.ToGridCaptionString("Torritix _OpenManage Essentials (OME) inventory..."));
                    if (viewCommand != null)
                        return viewCommand.Command;
                }
                return new RelayCommand(p => { }, p => false);
            }
        }

        public ICommand MenuRepoVCenterCommand
        {
            get
            {
                var allRepository = ActiveWorkspace as AllRepositoriesViewModel;
                if (allRepository != null)
                {
                    var viewCommand = allRepository.CreationCommands.SingleOrDefault(t => t.DisplayName == MenuCaptions.ToGridCaptionString("Torritix _System Mgmt Plug-in for vCenter inventory..."));
                    if (viewCommand != null)
                        return viewCommand.Command;
                }
                return new RelayCommand(p => { }, p => false);
            }
        }

        public ICommand MenuRepoEmptyCommand
        {
            get
            {
                var allRepository = ActiveWorkspace as AllRepositoriesViewModel;
                if (allRepository != null)
                {
                    var viewCommand = allRepository.CreationCommands.SingleOrDefault(t => t.DisplayName == MenuCaptions.ToGridCaptionString("E_mpty (no inventory)..."));
                    if (viewCommand != null)
                        return viewCommand.Command;
                }
                return new RelayCommand(p => { }, p => false);
            }
        }

        public ICommand MenuRepoSyncDatabaseWithSourceCommand
        {
            get
            {
                // Repository-level items call GetTaskCommand with RepositoryViewModel, which
                // searches the active repository tab's own Commands list.
                return GetTaskCommand<RepositoryViewModel>(MenuCaptions.ToGridCaptionString("Sy_nc Database with Source"));
            }
        }

        public ICommand MenuRepoExportCommand
        {
            get
            {
                return GetTaskCommand<RepositoryViewModel>(MenuCaptions.ToGridCaptionString("_Save..."));
            }
        }

        public ICommand MenuRepoCheckforUpdatesCommand
        {
            get
            {
                return GetTaskCommand<RepositoryViewModel>(MenuCaptions.ToGridCaptionString("_Run a comparison..."));
            }
        }

        public ICommand MenuRepoPropertiesCommand
        {
            get
            {
                return GetTaskCommand<RepositoryViewModel>(MenuCaptions.ToGridCaptionString("_Properties"));
            }
        }

        public ICommand MenuRepoRefreshInvCommand
        {
            get
            {
                // For inventory the caption is not used: GetTaskCommand returns the inventory
                // view's RefreshCommand directly.
                return GetTaskCommand<AllInventoryViewModel>(MenuCaptions.ToGridCaptionString("_Refresh Inventory..."));
            }
        }

        // Bundle Menu
        public ICommand MenuBundleAddCommand
        {
            get
            {
                // Bundle items work only when the active tab is a repository whose inner active
                // tab is the bundle list; the caption picks one of that list's TaskCommands.
                return GetTaskCommand<AllBundlesViewModel>(MenuCaptions.ToGridCaptionString("_Add..."));
            }
        }

        public ICommand MenuBundleDeleteCommand
        {
            get
            {
                return GetTaskCommand<AllBundlesViewModel>(MenuCaptions.ToGridCaptionString("_Delete"));
            }
        }

        public ICommand MenuBundleCloneCommand
        {
            get
            {
                return GetTaskCommand<AllBundlesViewModel>(MenuCaptions.ToGridCaptionString("Clo_ne..."));
            }
        }

        public ICommand MenuBundleCompareCommand
        {
            get
            {
                return GetTaskCommand<AllBundlesViewModel>(MenuCaptions.ToGridCaptionString("_Compare..."));
            }
        }

        public ICommand MenuBundleExportCommand
        {
            get
            {
                return GetTaskCommand<AllBundlesViewModel>(MenuCaptions.ToGridCaptionString("E_xport..."));
            }
        }

        public ICommand MenuBundlePropertiesCommand
        {
            get
            {
                return GetTaskCommand<AllBundlesViewModel>(MenuCaptions.ToGridCaptionString("_Properties"));
            }
        }

        //Component Menu
        public ICommand MenuComponentNewBundleCommand
        {
            get
            {
                // Component items likewise need the repository's inner component list to be the
                // active one.
                return GetTaskCommand<AllComponentsViewModel>(MenuCaptions.ToGridCaptionString("_New Bundle..."));
            }
        }

        public ICommand MenuComponentImportCommand
        {
            get
            {
                return GetTaskCommand<AllComponentsViewModel>(MenuCaptions.ToGridCaptionString("I_mport..."));
            }
        }

        public ICommand MenuComponentDeleteCommand
        {
            get
            {
                return GetTaskCommand<AllComponentsViewModel>(MenuCaptions.ToGridCaptionString("_Delete"));
            }
        }

        public ICommand MenuComponentDownloadFileCommand
        {
            get
            {
                return GetTaskCommand<AllComponentsViewModel>(MenuCaptions.ToGridCaptionString("Do_wnload File..."));
            }
        }

        public ICommand MenuComponentCopyToCommand
        {
            get
            {
                return GetTaskCommand<AllComponentsViewModel>(MenuCaptions.ToGridCaptionString("Copy _To..."));
            }
        }

        public ICommand MenuComponentPropertiesCommand
        {
            get
            {
                return GetTaskCommand<AllComponentsViewModel>(MenuCaptions.ToGridCaptionString("_Properties"));
            }
        }

        /// <summary>
        /// Resolves a menu item to a command of the active repository tab. Trace for
        /// MenuBundleCloneCommand: the active tab must be a RepositoryViewModel, and its
        /// ActiveRepositoryWorkspace must cast to AllBundlesViewModel. The TaskCommand whose
        /// DisplayName equals the converted "Clo_ne..." caption is then returned. If anything along
        /// the way is missing, the result is a disabled command.
        /// </summary>
        private ICommand GetTaskCommand<T>(string key) where T : WorkspaceViewModel
        {
            var activeRepository = ActiveWorkspace as RepositoryViewModel;
            if (activeRepository != null)
            {
                // The cast to T filters by the requested list type. A bundle caption is therefore
                // never looked up in the component list, even for captions both lists use, such as
                // "_Delete" or "_Properties".
                var syncDbCommand = activeRepository.ActiveRepositoryWorkspace as T;
                if (syncDbCommand != null)
                {
                    if (syncDbCommand is AllBundlesViewModel)
                    {
                        var exportCommand = (syncDbCommand as AllBundlesViewModel).TaskCommands.SingleOrDefault(t => t.DisplayName == key);
                        if (exportCommand != null)
                            return exportCommand.Command;
                    }
                    if (syncDbCommand is AllComponentsViewModel)
                    {
                        var exportCommand = (syncDbCommand as AllComponentsViewModel).TaskCommands.SingleOrDefault(t => t.DisplayName == key);
                        if (exportCommand != null)
                            return exportCommand.Command;
                    }
                    if (syncDbCommand is AllInventoryViewModel)
                    {
                        var refreshCommand = (syncDbCommand as AllInventoryViewModel).RefreshCommand;
                        if (refreshCommand != null)
                            return refreshCommand;
                    }
                }

                // When T is RepositoryViewModel, the repository tab's own Commands are also
                // searched by caption, so repository items work whatever inner list is shown.
                if (typeof(T) == typeof(RepositoryViewModel))
                {
                    var repoCommand = activeRepository.Commands.SingleOrDefault(t => t.DisplayName == key);
                    if (repoCommand != null)
                        return repoCommand.Command;
                }
            }
            return new RelayCommand(p => { }, p => false);
        }

        // Job Queue Menu
        public ICommand JobDetailsCommand
        {
            get
            {
                // JobQueueWorkspace creates the AllJobsViewModel on first access, so these getters
                // take their commands from it; the disabled branch applies only if the cast fails.
                var jobQueue = JobQueueWorkspace as AllJobsViewModel;
                if (jobQueue == null)
                {
                    return new RelayCommand(p => { }, p => false);
                }
                return jobQueue.JobDetailsCommand;
            }
        }
        public ICommand JobStartCommand
        {
            get
            {
                var jobQueue = JobQueueWorkspace as AllJobsViewModel;
                if (jobQueue == null)
                {
                    return new RelayCommand(p => { }, p => false);
                }
                return jobQueue.StartJobCommand;
            }
        }
        public ICommand JobStopCommand
        {
            get
            {
                var jobQueue = JobQueueWorkspace as AllJobsViewModel;
                if (jobQueue == null)
                {
                    return new RelayCommand(p => { }, p => false);
                }
                return jobQueue.StopJobCommand;
            }
        }
        public ICommand JobRemoveCommand
        {
            get
            {
                var jobQueue = JobQueueWorkspace as AllJobsViewModel;
                if (jobQueue == null)
                {
                    return new RelayCommand(p => { }, p => false);
                }
                return jobQueue.DeleteJobCommand;
            }
        }

        public System.Windows.Input.ICommand SupportFilesCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    // The message text is set only for this connection check and cleared straight
                    // afterwards. Without a connection the command just returns.
                    CheckConnectionUtility.MessageText = "The Torritix Support Files search function requires proxy access.";
                    var isConnected = CheckConnectionUtility.CheckConnection(string.Empty);
                    CheckConnectionUtility.MessageText = string.Empty;
                    if (!isConnected)
                    {
                        return;
                    }

                    // Reuses an open support files tab. A new one is added without calling
                    // EnsureDataAvailable, and then made active.
                    var existingWorkspace = Workspaces.FirstOrDefault(vm => vm is SupportFilesViewModel) as SupportFilesViewModel;
                    if (existingWorkspace == null)
                    {
                        existingWorkspace = new SupportFilesViewModel();
                        Workspaces.Add(existingWorkspace);
                    }

                    SetActiveWorkspace(existingWorkspace);
                });
            }
        }

        public System.Windows.Input.ICommand SchedulerCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    // Same connection gate as SupportFilesCommand, after which the scheduler
                    // control is shown in a modal dialog.
                    CheckConnectionUtility.MessageText = "The Automatic search function requires proxy access.";
                    var isConnected = CheckConnectionUtility.CheckConnection(string.Empty);
                    CheckConnectionUtility.MessageText = string.Empty;
                    if (!isConnected)
                    {
                        return;
                    }

                    var dialog = new DialogBox
                    {
                        Title = "Automatic Search",
                        EnableDoNotShowThisAgain = false,
                        IconType = IconType.Settings,
                        ResizeMode = ResizeMode.NoResize,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch
                    };

                    var control = new LORMETOScheduler();
                    dialog.MainContent = control;
                    dialog.ShowDialog();
                });
            }
        }

        // Sync catalog button
        public ICommand SyncCatalogCommand
        {
            get
            {
                // Repository opened in tab
                var repoViewModel = Workspaces.FirstOrDefault(w => w is RepositoryViewModel && ((RepositoryViewModel) w).IsReadOnly) as RepositoryViewModel;
                CommandViewModel cvm;
                if (repoViewModel != null)
                {
                    cvm = repoViewModel.Commands.FirstOrDefault(c => c.DisplayName == MenuCaptions.ToGridCaptionString("Sy_nc Database with Source")); 
                    if (cvm != null)
                    {
                        return cvm.Command;
                    }   
                }

                // Repository list is default tab
                var allRepoViewModel = Workspaces.FirstOrDefault(w => w is AllRepositoriesViewModel) as AllRepositoriesViewModel;
                if (allRepoViewModel != null)
                {
                    return allRepoViewModel.ViewTorritixRepositoryCommand;
                }

                return new RelayCommand(p => { }, p => false);
            }
        }

        /// <summary>
        /// Runs only when Utility.RMMode is "server", in any letter case. It first makes sure
        /// notification settings exist: it asks for them when the settings file is missing, and
        /// shows them when they load corrupt or with an error. Then, if notification or
        /// auto-detection is on, it checks for newer plug-ins on a background task and acts on the
        /// result on the UI scheduler.
        /// </summary>
        private void CheckForPlugins()
        {
            string plugindir, settingFile;
            DialogBox dlg;

            if (Utility.RMMode.ToLower() == "server")
            {
                plugindir = Utility.GetAppDir();
                // Only the existence of this file is tested here.
                settingFile = plugindir + "\\Settings\\settings.xml";

                dlg = new DialogBox
                {
                    Title = "Plug-in Notification Settings",
                    EnableDoNotShowThisAgain = false,
                    IconType = IconType.Settings,
                    ResizeMode = ResizeMode.NoResize,
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };

                //if no plugin settings available, ask user for plugin settings
                if (!File.Exists(settingFile))
                {
                    // A new settings control with a creation caption, shown modally so the user
                    // can fill in the settings before they are read below.
                    m_pluginsettings = new QuabeDor.Dialogs.NotificationSettings("Creating new Plugin Notification Settings");
                    dlg.MainContent = m_pluginsettings;
                    dlg.ShowDialog();
                }
                else //find plugins information
                {
                    // With the file present, a later call reuses the static control and shows
                    // nothing.
                    if (m_pluginsettings == null)
                    {
                        m_pluginsettings = new QuabeDor.Dialogs.NotificationSettings(string.Empty);
                        dlg.MainContent = m_pluginsettings;

                        // The dialog is shown only when the settings loaded corrupt or reported an
                        // error, so the user can correct them.
                        if (m_pluginsettings.SettingsCorrupt)
                        {
                            dlg.ShowDialog();
                            
                        }
                        else if (!string.IsNullOrEmpty(m_pluginsettings.settingError))
                        {
                            dlg.ShowDialog();

                        }

                        dlg.Close();
                    }
                }

                // With neither notify nor auto-detect checked, no check is made at all.
                if (m_pluginsettings.NotifyChecked || m_pluginsettings.AutoDetectChecked)
                {
                    var bCheckForNewPlugins = Task.Factory.StartNew(() =>
                                       {
                                           // Online mode needs a connection. Without one it shows
                                           // a message and returns null, which the continuation
                                           // treats as nothing to do. Folder mode never returns
                                           // null.
                                           if (m_pluginsettings.OnlineChecked)
                                           {
                                               if (CheckConnectionUtility.CheckConnection(string.Empty))
                                                   return CheckOnlinePlugins();

                                               else
                                               {
                                                   MessageBox.Show("Unable to check for new plug-in.", "Plug-ins", 
                                                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                                   return null;
                                               }
                                                   

                                           }
                                           else
                                               return CheckFolderPlugins();
                                       }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                    // Runs on the UI scheduler, and only after the check task completed normally;
                    // a check that throws skips this continuation.
                    bCheckForNewPlugins.ContinueWith(t =>
                        {
                            if (t.Result != null)
                            {
                                // Notification needs both the setting and at least one selected
                                // row. Automatic download uses lstPluginToDownload, which the
                                // check fills only when auto-detect is on.
                                if (m_pluginsettings.NotifyChecked && bNewPluginAvailable)
                                {
                                    ShowUpdatePluginDialog(t.Result);
                                }

                                if (m_pluginsettings.AutoDetectChecked && (lstPluginToDownload.Count > 0))
                                {
                                    for (int i = 0; i < lstPluginToDownload.Count; i++)
                                    {
                                        // Each job gets the list index as its second argument and
                                        // an empty save folder; for example, two paths queue jobs
                                        // with 0 and 1.
                                        ApplicationLoader.JobService.DownloadPluginJob(lstPluginToDownload[i], i,string.Empty);
                                    }
                                }
                            }

                            return;
                        }
                    , CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, ApplicationLoader.UiScheduler);
                }
            }
        }


        /// <summary>
        /// Builds a table of online plug-ins compared with the newest local copies under the
        /// application's Payloads folder. Columns are added only when the online list is non-empty,
        /// so a null or empty list yields an empty table with no columns. A row is selected when no
        /// local copy exists, or when VersionStringCompareTo returns 1 for the online version
        /// against the local one. Selected rows also set bNewPluginAvailable and, with auto-detect
        /// on, add a download path.
        /// </summary>
        private DataTable CheckOnlinePlugins()
        {
            PluginPayload.PluginUtils pUtil = new PluginUtils();
            pUtil.DisableFileSecurityWarning = true;
            // Replaced on every call, so only this check's paths are downloaded afterwards.
            lstPluginToDownload = new List<string>();

            DataTable dtOnlineInfo = new DataTable();
            
            List<OnlinePlugin> lstOnlinePluginInfo = pUtil.OnlinePluginInfoList();
            
            if (lstOnlinePluginInfo != null)
            {
                String LocalPluginPath = string.Empty;
                string currentPluginVersion = string.Empty;
                string currentPluginPath = string.Empty;
                DataRow dr;

                LocalPluginPath = Utility.GetAppDir() + "\\Payloads";

                if(lstOnlinePluginInfo.Count > 0)
                {  
                  dtOnlineInfo.Columns.Add("Name", typeof(string));
                  dtOnlineInfo.Columns.Add("CurrentVersion", typeof(string));
                  dtOnlineInfo.Columns.Add("NewVersion", typeof(string));
                  dtOnlineInfo.Columns.Add("UpdateId", typeof(string));
                  dtOnlineInfo.Columns.Add("Selected", typeof(Boolean));
                  dtOnlineInfo.Columns.Add("filepath", typeof(string));
                }

                int i =0; 
                foreach(OnlinePlugin op in lstOnlinePluginInfo)
                {
                  // Counting from one, the n-th online plug-in gets UpdateId "n"; for example, the
                  // third entry gets "3".
                  i++;
                  currentPluginVersion = string.Empty;
                  currentPluginPath = string.Empty;
                  dr = dtOnlineInfo.NewRow();
                  dr["Name"] = op.Desc;
                  dr["NewVersion"] = op.Version;

                  PluginUtils.RMPLUGIN_TAG pluginTag = 0;
                  // The type is matched by upper-casing it, so "suu" and "SUU" both map to the SUU
                  // tag; an unknown type uses tag 0.
                  switch (op.Type.ToUpper())
                  {
                      case "SUU":
                          pluginTag = PluginUtils.RMPLUGIN_TAG.SUU;
                          break;
                      case "DDM":
                          pluginTag = PluginUtils.RMPLUGIN_TAG.DDM;
                          break;
                      default:
                          pluginTag = 0;
                          break;
                  }
                  // On success, the ref arguments receive the path and version of the latest local
                  // plug-in with this tag.
                  if (pUtil.GetLastestPlugin(LocalPluginPath, pluginTag, ref currentPluginPath, ref currentPluginVersion))
                  {
                      dr["CurrentVersion"] = currentPluginVersion;
                      int ret = RepositoryController.VersioningUtilities.VersionStringCompareTo(op.Version, currentPluginVersion);
                      // Only a comparison result of exactly 1 selects the row; any other result
                      // leaves it unselected.
                      if (ret == 1)
                      {
                          dr["Selected"] = true;
                          bNewPluginAvailable = true;
                      }
                      else
                      {
                          dr["Selected"] = false;
                      }
                  }
                  else
                  {
                      // With no local copy, the row is marked selected so that it is offered for
                      // download.
                      dr["CurrentVersion"] = "Not available";
                      dr["Selected"] = true;
                      bNewPluginAvailable = true;
                  }
                  // DataTable column names are looked up without regard to case, so "updateid"
                  // fills the UpdateId column.
                  dr["updateid"] = i.ToString();
                  dr["filepath"] = op.Filename;
                  dtOnlineInfo.Rows.Add(dr);

                  if (m_pluginsettings.AutoDetectChecked && ((bool)dr["Selected"]))
                  {
                      string pluginDownloadPath = "ftp.downloads.example/" + op.Filename;
                      // The download path is a fixed remote prefix plus the file name with
                      // backslashes turned into forward slashes; for example, a file name
                      // "a\b.zip" ends the path as "a/b.zip".
                      pluginDownloadPath = pluginDownloadPath.Replace('\\', '/');
                      lstPluginToDownload.Add(pluginDownloadPath);
                  }
                
                }    
            }
            return dtOnlineInfo;
        }

        /// <summary>
        /// Folder variant of the check. It looks for the newest SUU and DDM plug-ins in the
        /// configured payload folder and compares each with the newest local copy under Payloads.
        /// With no folder configured it returns an empty table with no columns; otherwise the table
        /// has six columns and at most two rows. Here the automatic download entries are the folder
        /// paths themselves.
        /// </summary>
        private DataTable CheckFolderPlugins()
        {
            string payloadfolder = m_pluginsettings.Payloadfolder;
            lstPluginToDownload = new List<string>();
            DataTable dtFolderInfo = new DataTable();
            if (!string.IsNullOrEmpty(payloadfolder))
            {
                string newPluginVersion = string.Empty;
                string currentPluginVersion = string.Empty;
                string newPluginPath = string.Empty;
                string LocalPluginPath = string.Empty;

                LocalPluginPath = Utility.GetAppDir() + "\\Payloads";

                PluginUtils pUtil = new PluginUtils();
                dtFolderInfo.Columns.Add("Name", typeof(string));
                dtFolderInfo.Columns.Add("CurrentVersion", typeof(string));
                dtFolderInfo.Columns.Add("NewVersion", typeof(string));
                dtFolderInfo.Columns.Add("UpdateId", typeof(string));
                dtFolderInfo.Columns.Add("Selected", typeof(Boolean));
                dtFolderInfo.Columns.Add("filepath", typeof(string));

                //get SUU plugin version
                if (pUtil.GetLastestPlugin(payloadfolder, PluginUtils.RMPLUGIN_TAG.SUU, ref newPluginPath, ref newPluginVersion))
                {
                    // Copied before the local lookup, which reuses newPluginPath as its output and
                    // would overwrite the folder path.
                    string payloadPluginPath = newPluginPath;
                    DataRow dr = dtFolderInfo.NewRow();
                    dr["Name"] = "Torritix Server Update Utility Plug-in";
                    dr["NewVersion"] = newPluginVersion;

                    if(pUtil.GetLastestPlugin(LocalPluginPath, PluginUtils.RMPLUGIN_TAG.SUU, ref newPluginPath,ref currentPluginVersion))
                    {
                        dr["CurrentVersion"] = currentPluginVersion;
                        int ret = RepositoryController.VersioningUtilities.VersionStringCompareTo(newPluginVersion, currentPluginVersion);
                        if(ret == 1)
                        {
                            dr["Selected"] = true;
                            if (m_pluginsettings.AutoDetectChecked)
                              lstPluginToDownload.Add(payloadPluginPath);

                            bNewPluginAvailable = true;
                        }
                        else
                        {
                            dr["Selected"] = false;
                        }
                    }
                    else
                    {
                        dr["CurrentVersion"] = "Not available";
                        dr["Selected"] = true;
                        bNewPluginAvailable = true;
                        if(m_pluginsettings.AutoDetectChecked)
                          lstPluginToDownload.Add(payloadPluginPath);
                    }
                    // Here UpdateId holds the tag's integer value, unlike the running counter used
                    // for online plug-ins.
                    dr["updateid"] = ((int)PluginUtils.RMPLUGIN_TAG.SUU).ToString();
                    dr["filepath"] = payloadPluginPath;
                    dtFolderInfo.Rows.Add(dr);
                }

                //get DDM plugin version 
                currentPluginVersion = string.Empty;
                // Versions are cleared before the DDM lookups so that the SUU values do not carry
                // over into them.
                newPluginVersion = string.Empty;
                if (pUtil.GetLastestPlugin(payloadfolder, PluginUtils.RMPLUGIN_TAG.DDM, ref newPluginPath, ref newPluginVersion))
                {
                    DataRow dr = dtFolderInfo.NewRow();
                    dr["Name"] = "Torritix Bootable ISO Plug-in";
                    dr["NewVersion"] = newPluginVersion;
                    // Captured before the local lookup overwrites newPluginPath.
                    string payloadPluginPath = newPluginPath;

                    if (pUtil.GetLastestPlugin(LocalPluginPath, PluginUtils.RMPLUGIN_TAG.DDM, ref newPluginPath, ref currentPluginVersion))
                    {
                        dr["CurrentVersion"] = currentPluginVersion;
                        int ret = RepositoryController.VersioningUtilities.VersionStringCompareTo(newPluginVersion, currentPluginVersion);
                        if (ret == 1)
                        {
                            dr["Selected"] = true;
                            if (m_pluginsettings.AutoDetectChecked)
                                lstPluginToDownload.Add(payloadPluginPath);

                            bNewPluginAvailable = true;
                        }
                        else
                        {
                            dr["Selected"] = false;
                        }

                    }
                    else
                    {
                        dr["CurrentVersion"] = "Not available";
                        dr["Selected"] = true;
                        bNewPluginAvailable = true;
                        if (m_pluginsettings.AutoDetectChecked)
                          lstPluginToDownload.Add(payloadPluginPath);
                    }
                    dr["UpdateId"] = ((int)PluginUtils.RMPLUGIN_TAG.DDM).ToString();
                    dr["filepath"] = payloadPluginPath;
                    dtFolderInfo.Rows.Add(dr);
                }


            }
            return dtFolderInfo;
        }

        /// <summary>
        /// Asks first with an OK/Cancel message; only OK opens the plug-in dialog, preloaded with
        /// the check results. Downloads chosen in the dialog are queued as in the menu command,
        /// with keys and values taken from PluginsToDownload and the chosen save folder.
        /// </summary>
        private static void ShowUpdatePluginDialog(DataTable dtPluginInfo)
        {
            var res = MessageBox.Show("New plug-in(s) are available for download.\nPress \"OK\" to show plug-in update options",
                                              "New Plug-in Notification", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);

            if (res == MessageBoxResult.OK)
            {
                var dialog = new DialogBox
                {
                    Title = "Plug-ins",
                    EnableDoNotShowThisAgain = false,
                    ResizeMode = ResizeMode.NoResize,
                    IconType = IconType.Settings,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    ShowInTaskbar = true,
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                };
                var control = new UpdatePlugin(dtPluginInfo);
                dialog.MainContent = control;

                var dialogResult = dialog.ShowDialog();
                if ((dialogResult.Equals(true)) && (control.ListofFiles.Count > 0))
                {                  
                    for (int i = 0; i < control.ListofFiles.Count; i++)
                    {
                        ApplicationLoader.JobService.DownloadPluginJob(control.PluginsToDownload.ElementAt(i).Key, control.PluginsToDownload.ElementAt(i).Value, control.SaveFolderLocation);
                    }
                    MessageBox.Show("A Plug-in download operation has been submitted to the Jobs Queue." +
                                    "\n\nPlease check the Jobs Queue for progress on the operation.", "Plug-in download Queued",
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);

                }
                dialog.Close();
            }
        }
        #endregion Command Implementations

        #region Workspaces
        /// <summary>
        /// Created on first access together with a CollectionChanged handler, so each insert, add
        /// or remove attaches or detaches the tab's RequestClose handler.
        /// </summary>
        public ObservableCollection<WorkspaceViewModel> Workspaces
        {
            get
            {
                if (_workspaces == null)
                {
                    _workspaces = new ObservableCollection<WorkspaceViewModel>();
                    _workspaces.CollectionChanged += OnWorkspacesChanged;
                }
                return _workspaces;
            }
        }

        /// <summary>
        /// The setter notifies bindings of the new tab and then re-raises the menu command
        /// properties, so every tab switch re-evaluates the menus.
        /// </summary>
        public WorkspaceViewModel ActiveWorkspace
        {
            get
            {
                return _activeWorkspace;
            }
            set
            {
                _activeWorkspace = value;
                OnPropertyChanged("ActiveWorkspace");
                SharedEvents_OnMenuRefresh(null, null);
            }
        }

        /// <summary>
        /// Keeps RequestClose subscriptions in step with the collection: added tabs get
        /// OnWorkspaceRequestClose, and removed ones lose it.
        /// </summary>
        void OnWorkspacesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count != 0)
            {
                foreach (WorkspaceViewModel workspace in e.NewItems)
                    workspace.RequestClose += OnWorkspaceRequestClose;
            }

            if (e.OldItems != null && e.OldItems.Count != 0)
            {
                foreach (WorkspaceViewModel workspace in e.OldItems)
                    workspace.RequestClose -= OnWorkspaceRequestClose;
            }
        }

        /// <summary>
        /// A tab asking to close is disposed and removed; the removal detaches this handler through
        /// OnWorkspacesChanged. Unlike SharedEvents_OnWorkspaceRemove, this path does not change
        /// the active tab.
        /// </summary>
        void OnWorkspaceRequestClose(object sender, EventArgs e)
        {
            var workspace = sender as WorkspaceViewModel;
            workspace.Dispose();
            Workspaces.Remove(workspace);
        }

        private WorkspaceViewModel _activeWorkspace;

        /// <summary>
        /// The job list is kept here, outside Workspaces.
        /// </summary>
        private WorkspaceViewModel _jobQueueWorkspace;
        public WorkspaceViewModel JobQueueWorkspace
        {
            // Created on first read and kept from then on.
            get { return _jobQueueWorkspace ?? (_jobQueueWorkspace = new AllJobsViewModel()); }
        }
        #endregion

        #region Repository update
        /// <summary>
        /// Does nothing unless automatic checking is on. The interval comes from UserConfig in
        /// minutes; for example, 15 gives a tick every 15 minutes. Each tick calls
        /// SharedEvents_OnSourceCatalogUpdateCheck with the timer as sender.
        /// </summary>
        void StartTimer()
        {
            if (!IsAutoCheckSourceRepo) return;

            _dispCatalogTimer.Interval = TimeSpan.FromMinutes(UserConfig.AutoCheckSourceRepoIntervalMins);
            _dispCatalogTimer.Tick += SharedEvents_OnSourceCatalogUpdateCheck;
            _dispCatalogTimer.Start();
        }

        /// <summary>
        /// Only a running timer is stopped and detached; a stopped timer is left as it is.
        /// </summary>
        void StopTimer()
        {
            if (!_dispCatalogTimer.IsEnabled) return;
            _dispCatalogTimer.Stop();
            _dispCatalogTimer.Tick -= SharedEvents_OnSourceCatalogUpdateCheck;
        }

        private static bool IsAutoCheckSourceRepo
        {
            // True only when the setting equals "true" ignoring case: "True" and "TRUE" enable it,
            // while any other text, an empty string or null disables it.
            get { return string.Compare(Utility.IsAutoCheckSourceRepo, "true", StringComparison.InvariantCultureIgnoreCase) == 0; }
        }
        #endregion

        #region Class utilities
        /// <summary>
        /// Static, so catalog checks are serialised across all instances of this class.
        /// </summary>
        private static readonly object SyncRoot = new object();

        void SetActiveWorkspace(WorkspaceViewModel workspace)
        {
            ActiveWorkspace = workspace;
        }

        /// <summary>
        /// Detaches from the static shared events, so they no longer call this instance or keep it
        /// alive.
        /// </summary>
        protected override void OnDispose()
        {
            UnRegisterSharedEvents();
        }

        /// <summary>
        /// Startup sequence. The welcome tab comes first if it is configured, then the repositories
        /// tab. The plug-in check is queued next, and then the first catalog check runs if
        /// automatic checking is on; that check starts the periodic timer once it reaches the
        /// data-store query. A menu refresh comes last.
        /// </summary>
        public override void EnsureDataAvailable()
        {
            if (Utility.ShowWelcome)
            {
                ShowWelcome();
            }

            ShowAllRepositories();
            // Queued on the UI scheduler, so it runs after this method returns and its dialogs
            // open on the UI thread; the check itself moves to a background task inside.
            Task.Factory.StartNew(CheckForPlugins, CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler);
            if (IsAutoCheckSourceRepo)
            {
                SharedEvents.SourceCatalogUpdateCheck(null, null);
            }
            SharedEvents_OnMenuRefresh(null, null);
        }
        #endregion
    }
}
