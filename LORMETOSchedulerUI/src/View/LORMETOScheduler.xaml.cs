/*
 * Hosts the three tabs of the scheduler (search options, actions and schedule) and turns their
 * settings into a Windows scheduled task when Save is clicked. The constructor builds the schedule
 * view first, because its main window model supplies the view models for the other two views and
 * becomes this control's DataContext. SaveBtn_Click checks the scheduler connection, the service
 * tag and the start time, asks for confirmation, collects credentials if required, then calls
 * RegisterDisableTask to create or disable the task according to the enable checkbox. On success
 * it stores the search options and writes the config file. The Validate methods check each tab's
 * controls for EnableSaveButton.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using LORMETOSchedulerUI.ViewModel;
using LORMETOSchedulerUI.Helpers;
using LORMETOSchedulerUI.BackgroundService;
using Microsoft.Win32.TaskScheduler;
using System.Security;
using System.Security.Principal;
using ControlLibrary.Controls.Dialog;
using RMDataServiceLibrary.DataServiceAPI;
using RepositoryManager.Utilities;

namespace LORMETOSchedulerUI.View
{
    /// <summary>
    /// Interaction logic for LORMETOScheduler.xaml
    /// </summary>
    public partial class LORMETOScheduler : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created anew on each Save click and handed to the main window model only after the user
        /// confirms.
        /// </summary>
        private LORMETOSchedulerUI.Helpers.TaskScheduler _taskScheduler;
        int _activeTabIndex; //0 SearchOptions, 1 Actions, 2 Schedule
        private SearchOptionsView SearchControl;
        private ActionsView ActionsControl;
        private ScheduleView ScheduleControl;

        /// <summary>
        /// Last service tag that resolved to a product id. While the text box still holds it,
        /// ValidateSearchOptionsTab skips the lookup and the error message. Starts empty, so the
        /// first check always looks the tag up.
        /// </summary>
        private String ValidatedServiceTag;

        public LORMETOScheduler()
        {            
            InitializeComponent();

            // Built first because its MainWindowModel owns the search, actions and schedule view
            // models that the other views are given.
            ScheduleControl = new ScheduleView();
            ScheduleTab.Content = ScheduleControl;

            SearchControl = new SearchOptionsView(ScheduleControl.MainWindowModel.SearchOptionsVM);
            SearchTab.Content = SearchControl;

            ActionsControl = new ActionsView(ScheduleControl.MainWindowModel.ActionsVM);
            ActionsTab.Content = ActionsControl;

            ValidatedServiceTag = string.Empty;
            _activeTabIndex = TabMenu.SelectedIndex;

            DataContext = ScheduleControl.MainWindowModel;

            // The checkbox and the completeness flag mirror whether the task is currently enabled
            // in the system.
            if (ScheduleControl.MainWindowModel.isTaskInSystemEnabled())
            {
                ScheduleControl.EnableTask.IsChecked = true;
                ScheduleControl.MainWindowModel.IsRequiredComplete = true;
            }
            else
            {
                ScheduleControl.EnableTask.IsChecked = false;
                ScheduleControl.MainWindowModel.IsRequiredComplete = false;
            
            }
            
            this.Dispatcher.ShutdownStarted += new EventHandler(Dispatcher_ShutdownStarted);
        }

        /// <summary>
        /// Lets the model unregister its events as the dispatcher shuts down.
        /// </summary>
        private void Dispatcher_ShutdownStarted(object obj, EventArgs ev)
        {
            ScheduleControl.MainWindowModel.UnRegisterEvents();
        }

        private void SaveBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string strProductID;

            _taskScheduler = new LORMETOSchedulerUI.Helpers.TaskScheduler();

            bool bIsConnected = false;
                       
            // A failed connection check is reported and leaves bIsConnected false. The checks
            // below still run, but no task is created and the window stays open.
            try
            {
                bIsConnected = _taskScheduler.IsConnected();
            }
            catch(System.Exception exception)
            {
                Torritix_MessageBox.Show(exception.Message, 
                                               "Error",
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Error);

            }
                  



            // The service tag is checked only when no model is selected; an empty product id means
            // the tag did not resolve.
            if (ScheduleControl.MainWindowModel.SearchFiltersModel.SelectedModelList.Count == 0)
            {
                strProductID = ScheduleControl.MainWindowModel.SearchOptionsVM.GetProductIDFromSVCTag(ScheduleControl.MainWindowModel.SearchFiltersModel.ServiceTag);

                if (strProductID.Equals(string.Empty))
                {
                    Torritix_MessageBox.Show("Please enter a valid service tag.", 
                                        "Invalid service tag.", 
                                        MessageBoxButton.OK, 
                                        MessageBoxImage.Error);
                    return;
                }
            }

            DateTime myDateTime;
            // Combines the date part of the schedule's DateTime with the hour, minute and second
            // of its Time value. The time of day stored in DateTime and the date stored in Time
            // are both ignored.
            myDateTime = new DateTime(ScheduleControl.MainWindowModel.ScheduleVM.DateTime.Year,
                                                 ScheduleControl.MainWindowModel.ScheduleVM.DateTime.Month,
                                                 ScheduleControl.MainWindowModel.ScheduleVM.DateTime.Day,
                                                 ScheduleControl.MainWindowModel.ScheduleVM.Time.Hour,
                                                 ScheduleControl.MainWindowModel.ScheduleVM.Time.Minute,
                                                 ScheduleControl.MainWindowModel.ScheduleVM.Time.Second);

            if (myDateTime < System.DateTime.Now)
            {
                Torritix_MessageBox.Show("Start date and time cannot be before the current date and time.",
                    "Invalid Start Date.", MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }
                      
            // Stays true without a connection, but the task branch below also requires
            // bIsConnected, so nothing is created.
            var confirmed = true;

            if (bIsConnected)
            {
                confirmed = Torritix_MessageBox.Show("This task will run an executable file.\nDo you want to create this task?",
                                            "Task Creation",
                                            MessageBoxButton.YesNo,
                                            MessageBoxImage.Warning) == MessageBoxResult.Yes;
            }

            if (bIsConnected && confirmed)
            {
                // The model receives the connection that was just checked.
                ScheduleControl.MainWindowModel.TaskScheduler = _taskScheduler;

                WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
                string currentUser = windowsIdentity.Name;

                bool bResult = false;
                bool bRetryWithCred = false;


                // When a password is required, the user name defaults to the current Windows
                // account and registration runs only if the dialog returns true. Cancelling leaves
                // bResult false, which reports an error and still closes the window.
                if (ScheduleControl.MainWindowModel.ScheduleVM.RequirePassword)
                {
                    DialogBox dlgBox = new DialogBox();
                    dlgBox.Title = "User Credentials";

                    ScheduleControl.UserCredentials = new UserCredentialsView();
                    dlgBox.MainContent = ScheduleControl.UserCredentials;
                    dlgBox.EnableDoNotShowThisAgain = false;
                    dlgBox.ResizeMode = ResizeMode.NoResize;
                    dlgBox.IconType = IconType.Shield;

                    ScheduleControl.UserCredentials.userNameBox.Text = currentUser;

                    bRetryWithCred = dlgBox.ShowDialog() == true;

                    if (bRetryWithCred == true)
                        bResult = RegisterDisableTask(currentUser, ScheduleControl.UserCredentials.passwordBox.SecurePassword);
                }
                else
                {
                    bResult = RegisterDisableTask(currentUser);

                }
                if (bResult)
                {
                    Torritix_MessageBox.Show("Task was created successfully.",
                                         "Automatic Search",
                                         MessageBoxButton.OK,
                                         MessageBoxImage.Information);

                    // After success the search options are stored and the config file is written,
                    // with server mode set when RMMode equals server ignoring case.
                    SearchControl.SelectedOptions();
                    ScheduleControl.MainWindowModel.ConfigFileModel.ServerMode = Utility.RMMode.ToLower() == "server";
                    ScheduleControl.MainWindowModel.CreateConfigFile();
                }
                else
                {
                    Torritix_MessageBox.Show("An error occurred when enabling a new task.", 
                                         "Automatic Search", 
                                         MessageBoxButton.OK, 
                                         MessageBoxImage.Error);
                }

                // Reached after both success and failure; only the earlier returns keep the window
                // open for correction.
                Window wnd = Window.GetWindow(this);
                wnd.Close();
            }
        }

        
        /// <summary>
        /// Calls ScheduleTask when the enable checkbox is ticked, otherwise DisableTask, passing
        /// the optional password. Any exception is shown and yields false, except a COM logon
        /// failure. That case opens the credentials dialog and retries with the entered password,
        /// and repeated logon failures keep asking until the user cancels or the call no longer
        /// fails that way.
        /// </summary>
        private bool RegisterDisableTask(string userName, SecureString password = null)
        {
            bool bResult;
            try
            {
                bResult = (ScheduleControl.EnableTask.IsChecked == true ? 
                                ScheduleControl.MainWindowModel.ScheduleTask(userName, password):
                                ScheduleControl.MainWindowModel.DisableTask(userName, password));

            }
            catch (System.Exception exception)
            {
                if (exception is UnauthorizedAccessException)
                {
                    Torritix_MessageBox.Show(exception.Message,
                                               "Error",
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Error);


                }
                else if (exception is System.Runtime.InteropServices.COMException)
                {
                    Torritix_MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                    // ErrorCode is a signed HRESULT; casting to uint lets it compare with the
                    // hexadecimal constant, which lies above the int range.
                    uint errorCode = (uint)(exception as System.Runtime.InteropServices.COMException).ErrorCode;

                    //logon failure: ask for the credentials and try again
                    if (errorCode == 0x8007052E)
                    {
                        DialogBox dlgBox = new DialogBox();
                        dlgBox.Title = "User Credentials";

                        ScheduleControl.UserCredentials = new UserCredentialsView();
                        dlgBox.MainContent = ScheduleControl.UserCredentials;
                        dlgBox.EnableDoNotShowThisAgain = false;
                        dlgBox.ResizeMode = ResizeMode.NoResize;
                        dlgBox.IconType = IconType.Shield;

                        ScheduleControl.UserCredentials.userNameBox.Text = userName;

                        bool bRetryWithCred = dlgBox.ShowDialog() == true;

                        if (bRetryWithCred == true)
                        {
                            bResult = RegisterDisableTask(userName, ScheduleControl.UserCredentials.passwordBox.SecurePassword);
                            return bResult;
                        }
                    }
                }
                else
                {
                    Torritix_MessageBox.Show("Error contacting the task scheduler service.\n" + "Message returned by the system: " + exception.Message,
                                               "Error",
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Error);
                }

                // Reached for every handled exception that did not end in a successful retry.
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// &amp;&amp; evaluates left to right and stops at the first false, so the service tag
        /// lookup and its message box happen only when the actions and schedule tabs already pass.
        /// </summary>
        private void EnableSaveButton()
        {
            if (SaveBtn != null)
            {
                SaveBtn.IsEnabled = (ValidateActionsTab() && ValidateScheduleTab() && ValidateSearchOptionsTab());
            }
        }

        /// <summary>
        /// Brand mode needs brands, listed models, a brand selection and at least one selected
        /// model. If brand mode fails, the service tag branch is still tried, and it needs nonempty
        /// text that resolves to a product id. Anything else returns false.
        /// </summary>
        private bool ValidateSearchOptionsTab()
        {
            if (SearchControl != null)
            {
                string strProductID;
               if (SearchControl.rdBrand.IsChecked == true)
                {
                    if (SearchControl.Brand.Items != null && SearchControl.Brand.Items.Count > 0 && ScheduleControl.MainWindowModel.SearchOptionsVM.ModelList.Count > 0 && ScheduleControl.MainWindowModel.SearchFiltersModel.SelectedModels.Count > 0 &&
                        SearchControl.Models.Items != null && SearchControl.Models.Items.Count > 0 && SearchControl.Brand.SelectedValue != null &&
                        ScheduleControl.MainWindowModel.SearchFiltersModel.SelectedModels != null)
                    {
                        return true;
                    }
                }
               if (SearchControl.rdSvcTag.IsChecked == true && SearchControl.svcTag.Text != string.Empty)
               {
                   if (SearchControl.svcTag.Text.Equals(ValidatedServiceTag))
                   {
                       return true;
                   }
                   else
                   {
                       // Each new tag text is looked up, so typing a different tag after a valid
                       // one runs the lookup again.
                       strProductID = ScheduleControl.MainWindowModel.SearchOptionsVM.GetProductIDFromSVCTag(SearchControl.svcTag.Text);

                       if (strProductID.Equals(string.Empty))
                       {
                           // An unresolved tag shows this message every time validation runs with
                           // it, and the cache keeps the previous valid tag.
                           Torritix_MessageBox.Show("Please enter a valid service tag.", 
                                                "Invalid service tag.", 
                                                MessageBoxButton.OK, 
                                                MessageBoxImage.Error);
                           return false;
                       }
                       else
                       {
                           ValidatedServiceTag = SearchControl.svcTag.Text;
                           return true;
                       }
                   }
               }
            }
            return false;
        }

        /// <summary>
        /// Fails when any ticked option lacks its text, then passes if at least one option is
        /// ticked. The local repository is judged by its text box here, not by the model path that
        /// ActionsView checks. Example: only importDB ticked with a prefix gives true; nothing
        /// ticked gives false.
        /// </summary>
        private bool ValidateActionsTab()
        {
            if(ActionsControl != null)
            {
                if (ActionsControl.LWDP.IsChecked == true && ActionsControl.browseLWDP.Text == "")
                    return false;
                if (ActionsControl.importLocalRepo.IsChecked == true && ActionsControl.browseLocalRepoBox.Text == "")
                    return false;
                if (ActionsControl.importDB.IsChecked == true && ActionsControl .DBprefix.Text == "")
                    return false;
                if ((ActionsControl.LWDP.IsChecked == true && ActionsControl.browseLWDP.Text != "") || (ActionsControl.importDB.IsChecked == true) || (ActionsControl.importLocalRepo.IsChecked == true && ActionsControl.browseLocalRepoBox.Text != ""))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Passes when any of the four recurrence buttons is checked; a null IsChecked counts as
        /// unchecked.
        /// </summary>
        private bool ValidateScheduleTab()
        {
            if (ScheduleControl != null)
            {
                if (ScheduleControl.oneTimeButton.IsChecked == true || ScheduleControl.dailyButton.IsChecked == true || ScheduleControl.weeklyButton.IsChecked == true || ScheduleControl.monthlyButton.IsChecked == true )

                    return true;
            }
            return false;
        }
    }
}
