/*
 * Compares a base repository with a source repository chosen by the user and copies the selected
 * components into the base repository. The constructor builds the tab view models, fills the
 * source list and loads both component lists. Compare runs the view models' data gathering on a
 * background STA thread while a please-wait dialog polls progress through GetCurrentStatus, then
 * loads the view models and reveals the result tabs. Selection changes in any result tab decide
 * whether Update is enabled. Update runs an UpdateDirector on a background thread, can show an
 * HTML report, and then resets the cache and raises a refresh event.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using RepositoryController.Objects;
using ControlLibrary.Controls.Dialog;
using QuabeDor.Dialogs;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMCoreLibrary.Updater.UserControls;
using RMDataModels;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDatabase;
using RollingLog;
using RMCoreLibrary.Updater.ViewModels;
using RMCoreLibrary.Updater.Updater;
using Utils = RepositoryManager.Utilities.Utility;
using Repository = RepositoryController.Objects.Repository;
#endregion

namespace Torritix.LORMETO.UI.Forms
{
    /// <summary>
    /// Interaction logic for RepositoryCompareUpdateForm.xaml
    /// </summary>
    public partial class RepositoryCompareUpdateForm : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The destination is the base repository that receives updates; the source is replaced
        /// with a new Repository each time Compare is clicked.
        /// </summary>
        private IRepository destinationRepository = null;
        private IRepository sourceRepository = null;

        /// <summary>
        /// Stays null until the control is loaded. EnableUpdate falls back to a direct call while
        /// it is null, but RunComparisonFunctions and LoadUpdateReport dispatch through it, so they
        /// need the control to be loaded.
        /// </summary>
        private Window _window = null;

        /// <summary>
        /// Created by UpdateBaseRepository on the worker thread; btnUpdate_Click reads it only
        /// after the please-wait dialog has closed.
        /// </summary>
        private UpdateDirector updateDirector;

        /// <summary>
        /// Worker threads write this progress state and GetCurrentStatus reads it for the dialog;
        /// m_progTotal is kept at 100, so the values act as percentages.
        /// </summary>
        private long m_progressValue = 0;
        /// <summary>
        /// Passed to the please-wait view model; the constructor sets it true and the update path
        /// sets it false.
        /// </summary>
        private bool m_bAutoupdate;

        private eStatus m_status; 
        private List<IComponent> m_lstBaseComponents = new List<IComponent>();

        private List<IComponent> m_lstComparisonComponents = new List<IComponent>();
        /// <summary>
        /// Set when CanEdit rejects the destination; it keeps Update disabled whatever the
        /// selection.
        /// </summary>
        private bool destRepoReadOnly;
        /// <summary>
        /// Reset at the start of every please-wait dialog and set true only when the dialog returns
        /// false.
        /// </summary>
        public bool m_bCancelClicked = false;
        private string m_strGeneralMsg = String.Empty;
        private string m_strCurrentMessage = String.Empty;
        private string m_strTitle = "Comparing Repositories";
        private long m_progTotal = 0;
        /// <summary>
        /// Keyed by tab Name; only the summary tab is registered, so that is the only handler
        /// btnCompareRepo_Click can call.
        /// </summary>
        private Dictionary<string, IWinFormTabControl> wpfTabPages;
        private bool shouldEnableUpdate;
        private UpdateSummaryViewModel updateSummaryViewModel;
        private UpdateVersionViewModel updateVersionViewModel;
        private ChangedFilesViewModel changedFilesViewModel;
        private AddDevicesViewModel addDevicesViewModel;
        private RemoveFilesViewModel removeFilesViewModel;
        /// <summary>
        /// Every worker passed to LaunchPleaseWaitWindow is recorded here so that
        /// InitDataAndControls can abort it.
        /// </summary>
        private List<Thread> threads = new List<Thread>();

        /// <summary>
        /// Written on the UI thread in btnUpdate_Click and read by the separate report thread.
        /// </summary>
        private string html;

        /// <summary>
        /// Constructor
        /// </summary>
        public RepositoryCompareUpdateForm(ref IRepository baseRepository, ref IRepository comparisonRepository)
        {
            // Must run before InitDataAndControls, which uses the named controls from the XAML.
            InitializeComponent();
            destinationRepository = baseRepository;
            sourceRepository = comparisonRepository; 
            m_strGeneralMsg = "Setting up comparison results...";
            m_bAutoupdate = true;
            m_progTotal = 100;
            m_progressValue = 0;
            InitDataAndControls();
        }

        /// <summary>
        /// Gets the current status for the please wait dialog
        /// </summary>
        /// <param name="progress"></param>
        private void GetCurrentStatus(ref Progress progress)
        {
            // Passed as a delegate to the dialog view model, which calls it to get a fresh
            // snapshot of progress.
            progress = new Progress
                {
                    Completed = m_progressValue,
                    Total = m_progTotal,
                    Message = m_strCurrentMessage,
                    Status = m_status,
                };
        }

        // On window loaded
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _window = Window.GetWindow(this);
        }

        private void btnCompareRepo_Click(object sender, RoutedEventArgs e)
        {
            // The Value is a Guid because SetRepositoryLists builds each ListItem from a
            // repository Id.
            var sourceId = (Guid)((ListItem)cbSourceRepositories.SelectedItem).Value;
            sourceRepository = new Repository(sourceId);
            ModelManager modelManager = ModelManager.Instance;
            // Both repositories are set on the shared update summary model before the comparison
            // thread starts.
            modelManager.GetUpdateModelManager().GetUpdateSummaryDataModel().SourceRepository = sourceRepository;
            modelManager.GetUpdateModelManager().GetUpdateSummaryDataModel().DestinationRepository = destinationRepository;
            // The name "Compare" is what LaunchPleaseWaitWindow checks to decide whether to abort
            // the thread on cancel.
            Thread t = new Thread(RunComparisonFunctions) { Name = "Compare" };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // Blocks in ShowDialog until the dialog closes, so the Load calls below run on the UI
            // thread after the GetData calls.
            LaunchPleaseWaitWindow(t);
            ((UpdateVersion)tpgNewerVersions.Content).UpdateVersionViewModel.Load();
            ((ChangedFiles)tpgChangedFiles.Content).ChangedFilesViewModel.Load();
            ((RemoveFiles)tpgFilesToRemove.Content).RemoveFilesViewModel.Load();
            ((AddDevices)tpgNewDevices.Content).AddDevicesViewModel.Load();
            SetButton(btnCompareRepo, false);
            updateSummaryViewModel.EnableResults = Visibility.Visible;
            // A count of 1 means that only the summary tab is present, because InitDataAndControls
            // removed the other four; this way the result tabs are added only once.
            if (tabContents.Items.Count == 1)
            {
                tpgNewerVersions.Visibility = Visibility.Visible;
                tpgChangedFiles.Visibility = Visibility.Visible;
                tpgFilesToRemove.Visibility = Visibility.Visible;
                tpgNewDevices.Visibility = Visibility.Visible;
                tabContents.Items.Add(tpgNewerVersions);
                tabContents.Items.Add(tpgChangedFiles);
                tabContents.Items.Add(tpgFilesToRemove);
                tabContents.Items.Add(tpgNewDevices);
            }
            // Update the reports
            string tabName = tpgSummary.Name;
            if (wpfTabPages != null && wpfTabPages.ContainsKey(tabName))
            {
                wpfTabPages[tabName].HandleTabSelectionEvent();
            }
            tabContents.SelectedIndex = 0;

                // Filled by the out parameter; it is read only when the repository is reported as
                // loaded.
                IRepository cmpRepository = null;
            // This updates the title bar
            if (Utils.IsCompareRepositorySet && LoadedRepositories.IsLoaded("", Utils.CompareRepositoryPath, out cmpRepository))
            {
                Utils.CompareRepositoryName = cmpRepository.Name;
            }
        }

        /// <summary>
        /// Cancel button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Update button click
        /// Action: calls the Update function to update the repository
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // The dialog uses the false flag, and the general message replaces the comparison
            // text.
            m_bAutoupdate = false;
            m_strGeneralMsg = "Updating Base repository components...";
            m_strCurrentMessage = String.Empty;
            // Unlike the comparison thread, the update thread is not named, so the dialog's cancel
            // does not abort it; the check after the dialog does.
            Thread t = new Thread(UpdateBaseRepository);
            t.SetApartmentState(ApartmentState.MTA);
            t.Start();
            LaunchPleaseWaitWindow(t);
            if (m_bCancelClicked && t.IsAlive)
                t.Abort();

            // Compare is enabled again so the user can run a fresh comparison after updating.
            SetButton(btnCompareRepo, true);
            bool loadReport = false;
            // The user is asked only when the report box is unchecked; a checked box shows the
            // report anyway.
            if (updateDirector.AnyErrors() && cbUpdateReport.IsChecked != true)
            {
                MessageBoxResult messageBoxResult = Torritix_MessageBox.Show("There were errors reported. Do you wish to view the update report?", "View Report",
                    MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                loadReport = messageBoxResult == MessageBoxResult.Yes;
            }

            // Because && binds tighter than ||, this reads as (not cancelled and box checked) or
            // loadReport. For example, a cancelled update where the user answered Yes still shows
            // the report.
            if (this.m_bCancelClicked == false && cbUpdateReport.IsChecked == true || loadReport)
            {
                try
                {
                    // The HTML is built here; LoadUpdateReport runs on its own STA thread and
                    // marshals the dialog back onto the window's dispatcher.
                    ComponentUpdateReport updateReport = new ComponentUpdateReport(updateDirector);
                    html = updateReport.ToHtml();
                    Thread updateThread = new Thread(LoadUpdateReport);
                    updateThread.SetApartmentState(ApartmentState.STA);
                    updateThread.Start();
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Cannot generate update repository report: " + ex.Message);
                    Torritix_MessageBox.Show("Report could not be generated.", 
                        "Update Repository", 
                        MessageBoxButton.OK,  
                        MessageBoxImage.Error);
                }
            }

            // The string ID is parsed into a Guid so the cache for this repository can be cleared
            // and later reads reflect the update.
            Guid destinationRepositoryId = new Guid(destinationRepository.ID);
            RMDatabaseCache.Instance.ResetCache(destinationRepositoryId);

            // Lower-casing makes the mode check ignore case; every mode other than "client"
            // refreshes the bundles view.
            if (Utils.RMMode.ToLower() == "client")
            {
                SharedEvents.MyComponentViewRefresh(destinationRepositoryId);
            }
            else
            {
                SharedEvents.MyBundlesViewRefresh(destinationRepositoryId);
            }
        }

        private void cbSourceRepositories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbSourceRepositories.SelectedIndex == cbSourceRepositories.Items.Count)
            {
                SetButton(btnCompareRepo, false);
            }
            else
            {
                SetButton(btnCompareRepo, true);
            }
        }


        /// <summary>
        /// initialize references to data and controls
        /// </summary>
        private void InitDataAndControls()
        {
            // Aborts any worker left from an earlier compare or update and gives each one 2
            // seconds to end; if one has not ended, the user is told and the window closes.
            foreach (Thread thread in threads)
            {
                if (thread.IsAlive)
                {
                    thread.Abort();
                }
                if (!thread.Join(2000)) // 2 seconds to make sure thread has died
                {
                    Torritix_MessageBox.Show("Failed to reset repository comparison. Restart the repository update.", "Failed", MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    _window.Close();
                }
            }
            threads = new List<Thread>();
            // Disposes the shared update model before new view models are created.
            ModelManager.Instance.GetUpdateModelManager().Dispose();
            wpfTabPages = new Dictionary<string, IWinFormTabControl>();
            // Results stay hidden until a comparison has run.
            updateSummaryViewModel = new UpdateSummaryViewModel
                {
                    EnableResults = Visibility.Hidden,
                };
            // The same handler is attached to all five view models, so a selection in any tab
            // updates the Update button.
            updateSummaryViewModel.PropertyChanged += updateSummaryViewModel_PropertyChanged;
            UpdateSummary updateSummary = new UpdateSummary
            {
                UpdateSummaryViewModel = updateSummaryViewModel,
            };
            tpgSummary.Content = updateSummary;
            wpfTabPages.Add(tpgSummary.Name, updateSummary);
            UpdateVersion updateVersion = new UpdateVersion
                {
                    UpdateVersionViewModel = new UpdateVersionViewModel()
                };
            updateVersionViewModel = updateVersion.UpdateVersionViewModel;
            updateVersion.UpdateVersionViewModel.PropertyChanged += updateSummaryViewModel_PropertyChanged; 
            tpgNewerVersions.Content = updateVersion;
            ChangedFiles changedFiles = new ChangedFiles
                {
                    ChangedFilesViewModel = new ChangedFilesViewModel()
                };
            changedFilesViewModel = changedFiles.ChangedFilesViewModel;
            changedFiles.ChangedFilesViewModel.PropertyChanged += updateSummaryViewModel_PropertyChanged; 
            tpgChangedFiles.Content = changedFiles;
            AddDevices addDevices = new AddDevices
                {
                    AddDevicesViewModel = new AddDevicesViewModel()
                };
            addDevicesViewModel = addDevices.AddDevicesViewModel;
            addDevices.AddDevicesViewModel.PropertyChanged += updateSummaryViewModel_PropertyChanged; 
            tpgNewDevices.Content = addDevices;
            RemoveFiles removeFiles = new RemoveFiles
                {
                    RemoveFilesViewModel = new RemoveFilesViewModel()
                };
            removeFilesViewModel = removeFiles.RemoveFilesViewModel;
            removeFiles.RemoveFilesViewModel.PropertyChanged += updateSummaryViewModel_PropertyChanged; 
            tpgFilesToRemove.Content = removeFiles;
            txtBaseRepository.Text = Utils.GetRepositoryTitle(destinationRepository);
            string baseFullRepo = Utils.GetRepositoryName(destinationRepository);
            // The full name is shown as a tooltip only when the title differs from it.
            if (txtBaseRepository.Text != baseFullRepo)
            {
                txtBaseRepository.ToolTip = baseFullRepo;
            }

            SetRepositoryLists();
            // CanEdit also disables the Update button directly when the repository is treated as
            // read-only.
            if (!CanEdit(destinationRepository))
            {
                destRepoReadOnly = true;
                txtBaseRepository.Text += " (Read Only)";
                
            }
            // Update starts disabled because nothing is selected yet.
            shouldEnableUpdate = false;
            EnableUpdate();

            PopulateRepositoryComponents();
            // The result tabs are removed until a comparison runs; btnCompareRepo_Click adds them
            // again.
            tabContents.Items.Remove(tpgChangedFiles);
            tabContents.Items.Remove(tpgNewerVersions);
            tabContents.Items.Remove(tpgFilesToRemove);
            tabContents.Items.Remove(tpgNewDevices);
        }

        /// <summary>
        /// Updates the view models when a new property is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateSummaryViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedComponents")
            {
                // Adds the selection counts of the four result tabs. For example, 2+0+1+0 = 3 is
                // greater than 0, so Update is enabled for a writable destination; a read-only
                // destination always gives false.
                shouldEnableUpdate = updateVersionViewModel.SelectedComponents 
                    + changedFilesViewModel.SelectedComponents 
                    + addDevicesViewModel.SelectedComponents 
                    + removeFilesViewModel.SelectedComponents > 0 && !destRepoReadOnly;
                EnableUpdate();
            }
        }

        /// <summary>
        /// Loads the components of the base and the comparison repository
        /// </summary>
        private bool PopulateRepositoryComponents()
        {
            string errMsg = "";

            // Stops at the first failure, so a failure on the destination leaves the comparison
            // list unfilled.
            if (!ComponentOperations.GetComponentsForRepository("", destinationRepository, ref m_lstBaseComponents, ref errMsg))
            {
                return false;
            }

            if (!ComponentOperations.GetComponentsForRepository("", sourceRepository, ref m_lstComparisonComponents, ref errMsg))
            {
                return false;
            }
            return true;
        }

        private void SetCurrentStatus(long progressValue, string currentMessage)
        {
            // Handed to UpdateDirector as its progress callback, so the update reports through the
            // same fields the dialog polls.
            m_progressValue = progressValue;
            m_strCurrentMessage = currentMessage;
        }

        private void LaunchPleaseWaitWindow(Thread runningThread)
        {
            if (runningThread != null)
            {
                // A null thread is not recorded, but the dialog is still shown.
                threads.Add(runningThread);
            }
            m_bCancelClicked = false;
            CompareRepoPleaseWaitViewModel plzWait = new CompareRepoPleaseWaitViewModel(m_strTitle, GetCurrentStatus, m_strGeneralMsg, m_bAutoupdate, runningThread);
            PleaseWaitDialog pleasewait = new PleaseWaitDialog(plzWait);

            // Always show the please wait
            bool showWindow = pleasewait.ShowDialog() ?? true;
            if (showWindow == false)
            {
                // Only the comparison thread is aborted here; btnUpdate_Click handles the update
                // thread itself.
                if (runningThread != null && runningThread.Name == "Compare" && runningThread.IsAlive)
                {
                    runningThread.Abort();
                }
                m_bCancelClicked = true;
            }
        }

        /// <summary>
        /// fills in the repository list
        /// </summary>
        private void SetRepositoryLists()
        {
            /*Load the repositories */
            DataServiceApi dataServiceApi = DataServiceApi.Instance;
            // Client mode lists server repositories; any other mode lists user repositories.
            RepoCode filter = Utils.IsClientMode ? RepoCode.REPO_SERVER :RepoCode.REPO_USER;
            // Combines the staging flag with the filter; only the first result is used, and it is
            // added only when it is not the destination.
            RepoCode filterAll = RepoCode.REPO_STAGING | filter;
            RepositoryApiData placeHolder = dataServiceApi.GetRepositories(filterAll).FirstOrDefault();
            if (placeHolder != null && placeHolder.Id != new Guid(destinationRepository.ID))
            {
                cbSourceRepositories.Items.Add(new ListItem(placeHolder.Name, placeHolder.Id));
            }
            List<RepositoryApiData> repositories = dataServiceApi.GetRepositories(filter);
            if (repositories != null)
            {
                foreach (RepositoryApiData repo in repositories)
                {
                    // Compares the destination's string ID with the Guid text so that the
                    // destination is never offered as a source.
                    if (destinationRepository.ID != repo.Id.ToString())
                    {
                        cbSourceRepositories.Items.Add(new ListItem(repo.Name, repo.Id));
                    }
                }
            }
            //select the first item
            if (cbSourceRepositories.Items.Count > 0)
            {
                cbSourceRepositories.SelectedIndex = 0;
            }
            // Compare is enabled only when at least one source is offered.
            SetButton(btnCompareRepo, (cbSourceRepositories.Items.Count > 0));
        }

        /// <summary>
        /// Sets to the "enable/disabled" version of the button
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="p"></param>
        private static void SetButton(System.Windows.Controls.Button btn, bool p)
        {
            btn.IsEnabled = p;
        }


        /// <summary>
        /// Determines whether or not this repository
        /// is allowed to be edited
        /// </summary>
        private bool CanEdit(IRepository repository)
        {
            // A null repository is treated as editable.
            if (repository != null && Utils.CheckRepoTreatedAsReadOnly(repository))
            {
                SetButton(btnUpdate, false);
                return false;
            }
            return true;
        }

        private void EnableUpdate()
        {
            // Can run after a property change raised on a worker thread, so when a window exists
            // the button change goes through its dispatcher.
            Action updateButton = () =>
                {
                    cbUpdateReport.IsEnabled = shouldEnableUpdate;
                    SetButton(btnUpdate, shouldEnableUpdate);
                };
            if (_window != null)
            {
                _window.Dispatcher.Invoke(updateButton);
            }
            else
            {
                updateButton();
            }

        }

        /// <summary>
        /// Performs necessary comparisons to populate the comparison tabs
        /// </summary>
        private void RunComparisonFunctions()
        {
            RemoveFilesViewModel rmViewModel = null;
            UpdateVersionViewModel updVersionVM = null;
            ChangedFilesViewModel changedVM = null;
            AddDevicesViewModel addDevicesVM = null;
            // The tab contents belong to the UI thread, so the view models are read through the
            // dispatcher before the slow GetData calls run here.
            _window.Dispatcher.Invoke(new Action(delegate
                {
                    rmViewModel = ((RemoveFiles)tpgFilesToRemove.Content).RemoveFilesViewModel;
                    updVersionVM = ((UpdateVersion)tpgNewerVersions.Content).UpdateVersionViewModel;
                    changedVM = ((ChangedFiles)tpgChangedFiles.Content).ChangedFilesViewModel;
                    addDevicesVM = ((AddDevices)tpgNewDevices.Content).AddDevicesViewModel;
                }));
            // Update the please wait dialog texts
            m_progTotal = 100;
            // Progress moves through 0, 50, 70, 80 and then 100 as each stage starts, and the
            // dialog text names the current stage.
            m_progressValue = 0;
            m_strCurrentMessage = "Comparing respositories...\nFinding Newer Versions";
            updVersionVM.GetData();
            m_progressValue = 50;
            m_strCurrentMessage = "Comparing respositories...\nFinding Changed Files";
            changedVM.GetData();
            m_progressValue = 70;
            m_strCurrentMessage = "Comparing respositories...\nFinding Obsolete Files";
            rmViewModel.GetData();
            m_progressValue = 80;
            m_strCurrentMessage = "Comparing respositories...\nFinding Other Files in Source";
            addDevicesVM.GetData();
            
            // Setting the value to the total marks the comparison as finished for the dialog.
            m_progressValue = m_progTotal;
        }

        /// <summary>
        /// Updates the base repository with the selected components
        /// </summary>
        private void UpdateBaseRepository()
        {
            // Update the please wait dialog texts
            m_progressValue = 0;
            m_strCurrentMessage = "Starting to update repository...";
            // UpdateDirector reports progress through SetCurrentStatus.
            updateDirector = new UpdateDirector(SetCurrentStatus);
            updateDirector.Update();
        }

        private void LoadUpdateReport()
        {
            // Load the html report
            _window.Dispatcher.Invoke(new Action(delegate()
            {
                // The dialog is placed 1 pixel from the host window's corner and takes its current
                // size.
                DialogBox msgbox = new DialogBox
                {
                    Title = "Update Report",
                    EnableDoNotShowThisAgain = false,
                    IconType = IconType.None,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.Manual,
                    Left = _window.Left + 1,
                    Top = _window.Top + 1,
                    Height = _window.ActualHeight,
                    Width = _window.ActualWidth,
                    MaxHeight = SystemParameters.PrimaryScreenHeight,
                    MaxWidth = SystemParameters.PrimaryScreenWidth,
                    AllowsTransparency = false,
                };
                // The report area is the dialog size less 137 in height and 33 in width; for an
                // 800×600 window that is 463 high and 767 wide.
                UpdateRepositoryReport updateReport = new UpdateRepositoryReport(html, msgbox.Height - 137, msgbox.Width - 33);
                msgbox.MainContent = updateReport;
                msgbox.ShowDialog();
            }));
        }
    }
}
