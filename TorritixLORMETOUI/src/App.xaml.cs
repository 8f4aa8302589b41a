/*
 * Starts the WPF application: OnStartup fixes the UI culture and the UI task scheduler, settles
 * client or server mode from the command line or a dialog, then runs a fixed chain of checks
 * (single instance, database, proxy, update) before it starts the job service and shows the main
 * window bound to its view model. Each check either returns so startup continues or calls
 * Environment.Exit. Results are shared through static members of ApplicationLoader, Utility,
 * Singleton and UserConfig rather than return values. OnExit stops the job service and closes the
 * log, and a splash screen stays up between the start of the checks and the display of the main
 * window.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using Torritix.LORMETO.UI.View;
using Torritix.LORMETO.UI.ViewModel;
using RMDataServiceLibrary.DataServiceAPI;
using ControlLibrary.Controls.Dialog;
using RMCore = RMCoreLibrary.RMCore;
using Torritix.LORMETO.UI.DataAccess;
using System.Threading.Tasks;
using System.Reflection;
using System.Windows.Markup;
using System.Globalization;
using RollingLog;
using QuabeDor.Dialogs;
using Torritix.LORMETO.UI.Core;
using RepositoryManager.Utilities;
using JobManager.JobService;
using QuabeDor.Dialog;
using DialogBox = ControlLibrary.Controls.Dialog.DialogBox;

namespace Torritix.LORMETO.UI
{
    /// <summary>
    /// App.xaml provides the Main() entry point for program execution.
    /// Don't directly run this class. Instead, run ApplicationLoader.cs
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Set while the splash is visible and nulled by CloseSplash, so a second close call does
        /// nothing.
        /// </summary>
        private SplashScreen _splash;

        /// <summary>
        /// This ensures that our dates use the correct culture info across the board to resolve InvariantCulture issues with XAML
        /// </summary>
        static App()
        {
            // WPF elements default to en-US for formatting in bindings, so overriding the Language
            // metadata here, before any element exists, makes dates and numbers follow the user's
            // current culture.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Must run first: UI-thread work such as building the scheduler below needs the WPF
            // synchronization context, which is in place by the time OnStartup runs.
            base.OnStartup(e);

			// Default to using the sync context of the current thread for the new TPL scheduler. Lets us avoid
			// using the hoaky Dispatcher... yes, the atrocity that is Dispatcher currently still removes the need
			// for property wrappers.
            ApplicationLoader.UiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

			// Now specify the scheduler on the data service so that everything auto-dispatches.
			// No need to even bother with Dispatcher or resort to manual property wrappers.
			DataServiceApi.UiScheduler = ApplicationLoader.UiScheduler;

            // Copied from user settings before any check that may read or download update files.
            UpdateFileStore.FileStorePath = UserConfig.FileStorePath;

            // The window is created early but shown only after every startup check has passed, so
            // a check that exits the process never displays it.
            MainWindow window = new MainWindow();

			// Assign any variables sent to the EXE
			this.ProcessRmMode(e.Args);

            // SplashScreen.Show(false, false) neither closes itself nor stays on top, so both the
            // normal path and the finally block close it explicitly.
            try
            {
                this._splash = new SplashScreen("Resources\\splash.png");
                this._splash.Show(false, false);

                // Runs after ProcessRmMode so the client/server mode read here and by the later
                // checks is already decided.
                RollingTrace.SetTraceListener(Utility.IsClientMode);

                LogVersionString();

                // Placed before the database check so a second instance exits without touching the
                // data store.
                CheckOneInstance();

                CheckDatabase();

                SetProxy();

                CheckRMUpdate();

                StartJobService();

                ApplicationLoader.ShowBundleDisclaimer = true;

                RMCore.RMCoreManager rmcore = RMCore.RMCoreManager.Instance;
                var viewModel = new MainWindowViewModel();
                // RequestClose from the view model closes the window, and Closing passes a
                // CancelEventArgs back to OnRequestClose, so the view model sees every close.
                viewModel.RequestClose += (a, b) => window.Close();
                window.DataContext = viewModel;
                window.Closing += new CancelEventHandler(viewModel.OnRequestClose);

                // Close the splash now that the main application window is up
                // And a small fade so as to not disturb the user's workflow
                CloseSplash(300);

                // The splash fade starts before Show, so the main window appears while the splash
                // fades out.
                window.Show();

                viewModel.EnsureDataAvailable();
            }
            finally
            {
                // On success this is a no-op because _splash is already null. If a check throws,
                // for example new Uri on a malformed proxy address, the exception leaves OnStartup
                // but the splash still closes.
                CloseSplash(300);
            }
        }

        protected override void OnExit(ExitEventArgs e) 
        {
            base.OnExit(e);

            // Stopped before the log is closed so its errors can still be traced.
            this.StopJobService();
            RollingTrace.CloseLog();

            // A zero delay closes the splash at once if startup exited before closing it.
            CloseSplash(0);
        }

        private static void CheckOneInstance()
        {
            // Becomes true only when this process created the named mutex and so owns it.
            bool singleTrigger = false;
            string mutextName;
            string errorMsg;

            // Client and server mode use different mutex names, so one instance of each mode can
            // run side by side while a second copy of the same mode is refused.
            if (Utility.IsClientMode)
            {
                mutextName = "TorritixRepositoryManagerInClientMode";
                errorMsg = "Torritix Repository Manager Business Client Version is currently running on your system.\nOnly one instance of Torritix Repository Manager Business Client Version can be running at a time.";
            }
            else
            {
                mutextName = "TorritixRepositoryManagerInServerMode";
                errorMsg = "Torritix Repository Manager Data Center Version is currently running on your system.\nOnly one instance of Torritix Repository Manager Data Center Version can be running at a time.";
            }

            // Held in a static so the mutex is not released while the application runs; a second
            // process with the same name gets singleTrigger false.
            Singleton.RuntimeModeMutex = new Mutex(true, mutextName, out singleTrigger);
            if (singleTrigger)
            {
                GC.KeepAlive(Singleton.RuntimeModeMutex); //required in case it's being called like Single Instance check in Main
            }
            else
            {
                Torritix_MessageBox.Show(errorMsg, "Error: Single Instance", MessageBoxButton.OK, MessageBoxImage.Hand);
                // Exit code 0 because a second instance is a normal refusal, not a failure.
                Environment.Exit(0);
            }
			RMLibrary.Singleton.CalledFromWithIn = true;
        }

        private void CloseSplash(int fadeDelayMs)
        {
            if (this._splash != null)
            {
                // Close fades the splash over the given time; zero removes it immediately.
                this._splash.Close(TimeSpan.FromMilliseconds(fadeDelayMs));
                this._splash = null;
            }
        }

        private static void LogVersionString()
        {
            // Get the app version and log it...
            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            string appVer = string.Format("{0}.{1}.{2}.{3}", ver.Major, ver.Minor, ver.Build, ver.Revision);
            RollingTrace.TraceVerbose("Running Torritix Repository Manager Version: " + appVer);
        }

        //If some command args are sent while starting it up
        private void ProcessRmMode(IEnumerable<string> args)
        {
            bool isArgAvailable = false;
            // Only arguments beginning with "-" are considered; anything else is ignored.
            var validArgs = args.Where((arg) => arg.IndexOf("-") == 0);
            foreach (var item in validArgs)
            {
                // Lower-casing makes "-CLIENT" and "-Client" match the same case. With several
                // mode switches the last one wins: "-server -client" ends in client mode.
                string argVal = item.ToLower();
                switch (argVal)
                {
                    case "-client":
                        Utility.RMMode = "Client";
                        Singleton.IsClientMode = true;
                        isArgAvailable = true;
                        break;
                    case "-server":
                        Utility.RMMode = "Server";
                        Singleton.IsClientMode = false;
                        isArgAvailable = true;
                        break;
                    // Help is shown and the process exits before any check runs.
                    case "-?":
                        Torritix_MessageBox.Show("Usage: Repository Manager <-?|-server|-client>\n"
                            + "<-?>\t\tDisplays this command line help\n"
                            + "<-server|-client>\tLaunches Data Center Version or Business Client Version of Repository Manager.\n"
                            + "\t\tData Center Version is the default.");
                        Environment.Exit(0);
                        break;
                    default:
                        break;
                }
            }

            // With no recognised mode switch the user must pick a mode; arguments such as "-x"
            // alone still lead here.
            if (!isArgAvailable)
            {
                var diaBox = new DialogBox()
                {
                    Title = "Select Version",
                    EnableDoNotShowThisAgain = false,
                    IconType = IconType.Warning,
                    ResizeMode = ResizeMode.NoResize,
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                    VerticalContentAlignment = VerticalAlignment.Stretch,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen

                };

                var installDlg = new InitClientServerMode();
                diaBox.MainContent = installDlg;
                diaBox.ShowDialog();
                // Cancelling the mode choice ends the process with -1, since nothing later can run
                // without a mode.
                if (installDlg.bCancelClicked)
                {
                    Environment.Exit(-1);
                }
                else if (installDlg.IsClient)
                {
                    Utility.RMMode = "Client";
                    Singleton.IsClientMode = true;
                }
                else
                {
                    Utility.RMMode = "Server";
                    Singleton.IsClientMode = false;
                }
            }
        }

        /// <summary>
        /// Verifies and creates a database if required.
        /// </summary>
        private static void CheckDatabase()
        {
            // The store is created and published on ApplicationLoader before verification so later
            // code shares the same instance.
            ApplicationLoader.RepositoryDataStore = new RepositoryDataStore();
            
            bool isVerificationRequired = true;
            var forceCreate = false;

            // The loop repeats only after an InvalidDataException the user answers with Yes; every
            // other outcome either succeeds or exits. Example: Verify(false) throws
            // InvalidDataException, the user answers Yes, and the next pass calls Verify(true) to
            // recreate the database.
            while (isVerificationRequired)
            {
                try
                {
                    ApplicationLoader.RepositoryDataStore.Verify(forceCreate);
                    isVerificationRequired = false;
                }
                catch (DllNotFoundException x)
                {
                    // Only the version-mismatch message gets its own text. Any other DllNotFoundException
                    // is reported and the application exits.
                    if (x.Message == DataServiceApi.Instance.VersionMismatchErrorString)
                    {
                        Torritix_MessageBox.Show("An incompatible version of SQL Server CE 3.5 has been detected on the system."+
                            "Please uninstall any SQL Server CE lower than 3.5 SP2 and then re-start Repository Manager. The application will now exit.",
                            "Database Error", MessageBoxButton.OK);
                        isVerificationRequired = false;
                        Environment.Exit(-1);
                    }
                    else
                    {
                        Torritix_MessageBox.Show(x.Message + " The application will now exit.",
                            "Database Error", MessageBoxButton.OK);
                        isVerificationRequired = false;
                        Environment.Exit(-1);
                    }
                }
                catch (InvalidDataException x)
                {
                    // Answering No ends the process; answering Yes retries with forced creation,
                    // and the question is asked again if that also fails as invalid.
                    if (Torritix_MessageBox.Show("The database is corrupt or in invalid format. Create a new database?", "Database Error", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        forceCreate = true;
                    }
                    else
                    {
                        isVerificationRequired = false;
                        Environment.Exit(-1);
                    }
                }
                catch (UnauthorizedAccessException x)
                {
                    Torritix_MessageBox.Show(x.Message + " The application will now exit.",
                        "Database Error", MessageBoxButton.OK);
                    isVerificationRequired = false;
                    Environment.Exit(-1);
                }
                catch (Exception x)
                {
                    Torritix_MessageBox.Show(x.Message + " The application will now exit.",
                        "Database Error", MessageBoxButton.OK);
                    isVerificationRequired = false;
                    Environment.Exit(-1);
                }
            }
        }

        /// <summary>
        /// Sets User Config defined Proxy if Enabled
        /// </summary>
        private static void SetProxy()
        {
            // Only the exact string "true" enables the proxy; any other value, including "True",
            // leaves the current default proxy untouched.
            if (!string.IsNullOrEmpty(UserConfig.UseProxy) && UserConfig.UseProxy == "true")
            {
                // Enable the Proxy and Set the Proxy Server Uri or Name
                if (!string.IsNullOrEmpty(UserConfig.ProxyServerURI))
                {
                    // Throws UriFormatException if the configured address is not an absolute URI.
                    Uri proxyServerUri = new Uri(UserConfig.ProxyServerURI);
                    WebProxy proxyObj = new WebProxy();                    
                    proxyObj.Address = proxyServerUri;

                    // Default Proxy Setting
                    WebRequest.DefaultWebProxy = new WebProxy(proxyServerUri);
					// The same address is also handed to the shared utility, which receives its
					// own WebProxy object.
					RepositoryManager.Utilities.Utility.SetProxy(proxyObj);
                }
                else
                {

                    // Proxy enabled but no address given: clearing the default proxy makes
                    // WebRequest connect directly.
                    WebRequest.DefaultWebProxy = null;
                }
            }
        }

        /// <summary>
        /// Checks for Installed and Available Version of RM, Notifies to user
        /// </summary>
        private static void CheckRMUpdate()
        {
            // The check runs when the setting is missing or exactly "false"; any other value skips
            // it.
            if (string.IsNullOrEmpty(UserConfig.DoNotCheckUpdate) || UserConfig.DoNotCheckUpdate == "false" )
            {
                var updateDialogObj = new QuabeDor.Dialog.UpdateDialog();
                var updatePleaseWaitVM = new RMUpdatePleaseWaitViewModel();
                var refreshPleaseWaitDialog = new PleaseWaitDialog(updatePleaseWaitVM);
                bool? updateExecuted = refreshPleaseWaitDialog.ShowDialog();
                // ShowDialog returns a nullable bool; only an explicit true counts, so null or
                // false both skip the update dialog.
                bool updateResponse = (updateExecuted.HasValue && updateExecuted == true) ? true : false;

                // A cancelled wait dialog or a failed refresh stops here without showing the
                // update dialog.
                if (!updateResponse || updatePleaseWaitVM.bError)
                    return;

                RMLibrary.IRepositoryManagerInstaller rmVersionChecker = new RMLibrary.RepositoryManagerInstaller();

                updateDialogObj.UpdateNeeded = rmVersionChecker.isUpdateNeeded;
                updateDialogObj.ShowModal = true;

                // If any of the version, release date or installer location is missing, the dialog
                // is switched to an error state with no update offered.
                if (string.IsNullOrEmpty(rmVersionChecker.SupportedVersion) ||
                    string.IsNullOrEmpty(rmVersionChecker.releaseDate) ||
                        string.IsNullOrEmpty(rmVersionChecker.MsiLocation))
                {
                    updateDialogObj.UpdateNeeded = false;
                    updateDialogObj.ErrorSet = true;

                }

                updateDialogObj.SetPropertiesForUpdateDialog(
                    rmVersionChecker.SupportedVersion,
                    rmVersionChecker.ReadReleaseNotesfromVersionFile,
                    rmVersionChecker.InstalledVersion,
                    rmVersionChecker.releaseDate,
                    rmVersionChecker.MsiLocation);

                // A shared host dialog from UpdateDialog shows the prepared content modally, so
                // startup waits until the user closes it.
                DialogBox dlgbox = QuabeDor.Dialog.UpdateDialog.HostDialog;

                dlgbox.MainContent = updateDialogObj;
                dlgbox.ShowDialog();
            }
        }

        /// <summary>
        /// Starts the Job Service in a background thread
        /// </summary>
        private static void StartJobService()
        {
            try
            {
                // Assigned before StartServices, so if starting fails the service object is still
                // set and StopJobService will try to stop it.
                ApplicationLoader.JobService = new JobProcessorService();
                ApplicationLoader.JobService.StartServices(Utility.IsClientMode);
            }
            catch (Exception jobSrvcError)
            {
                // Startup continues without the job service; the failure is only logged.
                RollingTrace.TraceError("Exception starting Job Service: " + jobSrvcError.Message);
            }
        }

        /// <summary>
        /// Stops the Job Service
        /// </summary>
        private void StopJobService()
        {
            try
            {
                // Null when construction in StartJobService threw.
                if (ApplicationLoader.JobService != null)
                {
                    ApplicationLoader.JobService.StopService();
                }
            }
            catch (Exception jobSrvcError)
            {
                // Logged and swallowed so a failure here cannot prevent the log from closing
                // during exit.
                RollingTrace.TraceError("Exception stopping Job Service: " + jobSrvcError.Message);
            }
        }
    }
}
