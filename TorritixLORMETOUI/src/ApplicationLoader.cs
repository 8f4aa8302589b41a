using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.View;
using RepositoryManager.Utilities;
using RollingLog;
using RMDataServiceLibrary.DataServiceAPI;
using JobManager.JobService;

namespace Torritix.LORMETO.UI
{
    /// <summary>
    /// We use this class to avoid seeing exceptions directly from the Splash window
    /// because Visual Studio vision them as unhandled exceptions. Not ideal.
    /// </summary>
    static class ApplicationLoader
    {
        /// <summary>
        /// WPF requires an STA thread; this Main replaces the generated App entry point so the
        /// handlers are attached before the App is built.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Exception handlers are spread out. Every time we switch threads
            // we may need to add a handler... or just turn on unhandled-exception-not-handled
            // at the exception settings area for the debugger in Visual Studio.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(LastChanceDomainExceptionHandler);
            // Unobserved task exceptions are caught here; otherwise, under .NET 4.0, the finalizer
            // rethrows them and ends the process.
            TaskScheduler.UnobservedTaskException += new EventHandler<UnobservedTaskExceptionEventArgs>(TaskSchedulerUnobservedTaskException);

            var application = new App();
            application.InitializeComponent();
            // This handler is attached after InitializeComponent and before Run, so it covers
            // exceptions raised from OnStartup.
            application.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(CurrentDispatcherUnhandledException);
            application.Run();
        }

        /// <summary>
        /// Exposes the job service so that the client jobs can be checked across the app such as in MainViewModel.
        /// </summary>
        public static JobProcessorService JobService
        {
            get;
            internal set;
        }

		/// <summary>
		/// The scheduler that wraps the UISyncContext for TPL operations targeting the UI.
		/// </summary>
		public static TaskScheduler UiScheduler
		{
			get;
			internal set;
		}

        /// <summary>
        /// Provides access to all bundles and FW based on the mode as well as general services
        /// </summary>
        public static IRepositoryDataStore RepositoryDataStore
        {
            get;
            internal set;
        }

        /// <summary>
        /// Displays the date in short date format per http://msdn.microsoft.com/library/az4se3k1.aspx
        /// </summary>
        public static string DateFormat
        {
            get
            {
                return "d"; //"10/30/2008" in United States.
            }
        }

        /// <summary>
        /// Specifies the sources that should be used by the app right now.
        /// </summary>
        public static RepoCode SourceRepoCode 
        {
            get 
            {
                // Torritix and DUP sources are always included; ClientExtension is added only in
                // client mode. Example: client mode gives ClientExtension | Torritix | DUP.
                RepoCode tempCode = (Utility.IsClientMode ? RepoCode.ClientExtension : RepoCode.None) | RepoCode.Torritix | RepoCode.DUP;      
                return tempCode;
            }
        }

        /// <summary>
        /// Specifies the sources that should be displayed in UpdateFilterHelper
        /// </summary>
        public static RepoCode GeneralRepoCode
        {
            get
            {
                RepoCode tempCode = (Utility.IsClientMode) ? RepoCode.ClientExtension : RepoCode.None;
                return tempCode;
            }
        }

        /// <summary>
        /// On startup, check the DB for bundles with this set to true and show bundle should show disclaimer and de-select the bundles that need the disclaimer.
        /// </summary>
        public static bool ShowBundleDisclaimer
        {
            get;
            internal set;
        }

        /// <summary>
        /// One last chance to catch exceptions in other threads
        /// </summary>
		private static void TaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
		{
			// Handle exception object types first
			e.Exception.Handle((f) =>
			{
				// The inner exception is logged when there is one, because that holds the real
				// failure instead of its wrapper.
				Exception g = f.InnerException ?? f;
				RollingTrace.TraceError(string.Format("Message: {0}\nStack:\n{1}", g.Message, g.StackTrace));

				// return true to "handle" them
				return true;
			});

			// Marks the exception as observed, so the runtime does not escalate it and end the
			// process.
			e.SetObserved();

			// The message box must be shown on the UI thread. If UiScheduler is still null,
			// ParallelOptions falls back to the default scheduler.
			ParallelOptions po = new ParallelOptions();
			po.TaskScheduler = ApplicationLoader.UiScheduler;

			Parallel.Invoke(po, () =>
			{
                // The non-fatal notice is shown only when verbose tracing is on; otherwise the
                // error goes only to the log.
                if (RollingTrace.DebugSwitch.TraceVerbose)
                {
                    ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Torritix Repository Manager has encountered a non-fatal error.", "Non-Fatal Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
			});
		}

        /// <summary>
        /// One last chance to catch exceptions in other threads
        /// </summary>
        private static void LastChanceDomainExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is not always an Exception; anything else is neither logged nor
            // shown.
            Exception exc = e.ExceptionObject as Exception;
            if (exc != null)
            {
                RollingLog.RollingTrace.TraceError(string.Format("Message: {0}\nStack:\n{1}", exc.Message, exc.StackTrace));

				ParallelOptions po = new ParallelOptions();
				po.TaskScheduler = ApplicationLoader.UiScheduler;

				Parallel.Invoke(po, () =>
                    {
                        ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Torritix Repository Manager has encountered an error and cannot recover." +
                        "\nPlease restart Torritix Repository Manager.", "Fatal Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                    });

                // The process is already ending. The window is cleared so later code does not
                // touch a closed MainWindow.
                if (Application.Current.MainWindow != null)
                {
                    // Close the display window BEFORE we close down the application... otherwise we get a crash.
                    Application.Current.MainWindow.Close();
                    Application.Current.MainWindow = null;
                }
            }
        }

        /// <summary>
        /// One last chance to catch exceptions in other threads
        /// </summary>
        private static void CurrentDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Exception exc = e.Exception as Exception;
            if (exc != null)
            {
                RollingLog.RollingTrace.TraceError(string.Format("Message: {0}\nStack:\n{1}", exc.Message, exc.StackTrace));

				ParallelOptions po = new ParallelOptions();
				po.TaskScheduler = ApplicationLoader.UiScheduler;

				Parallel.Invoke(po, () =>
                {
                    ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Torritix Repository Manager has encountered an error.", "Fatal UI Error", MessageBoxButton.OK, MessageBoxImage.Stop);
                });

                // Marking the exception handled keeps the dispatcher from ending the app; closing
                // the main window afterwards is what leads to shutdown.
                e.Handled = true;

                if (Application.Current.MainWindow != null)
                {
                    // Close the display window BEFORE we close down the application... otherwise we get a crash.
                    Application.Current.MainWindow.Close();
                    Application.Current.MainWindow = null;
                }
            }
        }
    }
}
