/*
 * Checks whether the installed repository manager is older than the version the update service
 * supports, and stores both versions and the outcome on an installer object. Execute starts the
 * check on its own thread and starts the base timer. The thread walks two steps, sets IsComplete,
 * then stops the timer and raises RequestClose itself. Each tick turns the step count into a
 * progress percentage and also raises RequestClose once it sees IsComplete. Connection failures
 * are reported in message boxes, and a proxy credentials dialog is shown on the dispatcher
 * captured at construction.
 */
namespace QuabeDor.Dialogs
{
    using System;
    using System.Collections.Generic;
    using RMLibrary;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Interop;
    using System.Threading;
    using System.Windows.Threading;
    using ControlLibrary.Controls.Dialog;
    using System.Windows;
    using RepositoryManager.Utilities;

    public class RMUpdatePleaseWaitViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        public RMUpdatePleaseWaitViewModel()
        {
            repositoryManagerInstaller = new RepositoryManagerInstaller();
            // The check runs on this thread in a single-threaded apartment. The constructing
            // thread's dispatcher is kept so the credentials dialog can be shown on it from the
            // worker.
            RMUpdater = new System.Threading.Thread(RMUpdateValidationCheck);
            RMUpdater.SetApartmentState(ApartmentState.STA);
            currentDispatcher = Dispatcher.CurrentDispatcher;
        }

        private void RMUpdateValidationCheck()
        {
            // m_bStatus keeps the result, and bError is set when the result is false. The timer is
            // stopped and RequestClose is raised here as well as in the tick, so the dialog may
            // receive the request twice.
            m_bStatus = RMValidationCheck();
            if (!m_bStatus)
            {
                this.bError = true;
            }
            dispatcherTimer.Stop();
            OnRequestClose();
            return;
        }

        private bool RMValidationCheck()
        {
            string error = string.Empty;
            // Progress goes from step 1 of 2, which the tick shows as 50, to step 2 of 2, which is
            // 100.
            m_currentStep = 1;
            m_totalSteps = 2;
            try
            {
                // Without a connection the step still advances and IsComplete is set, so the
                // dialog closes, but the check reports false.
                if (!CheckConnection())
                {
                    m_currentStep++;
                    IsComplete = true;
                    return false;
                }

                string installedVersion = repositoryManagerInstaller.CheckRmInstalledVersion();

                string supportedVersion = repositoryManagerInstaller.CheckRmVersionSupported(ref error);
                // An empty supported version with no error is treated as no update server being
                // reached. No update is needed, and the supported version is set to the installed
                // one.
                if (String.IsNullOrEmpty(supportedVersion) && String.IsNullOrEmpty(error))/* No Internet Connection. No update server connected. */
                {
                    repositoryManagerInstaller.isUpdateNeeded = false;
                    repositoryManagerInstaller.InstalledVersion = installedVersion;
                    repositoryManagerInstaller.SupportedVersion = installedVersion;
                    repositoryManagerInstaller.releaseDate = " ";
                }
                else
                {
                    // An update is needed only when the installed version compares lower than the
                    // supported one; an equal or newer version needs none.
                    bool isUpdateNeeded = RepositoryController.VersioningUtilities.VersionStringCompareTo(installedVersion, supportedVersion) < 0 ? true : false;
                    repositoryManagerInstaller.isUpdateNeeded = isUpdateNeeded;
                    repositoryManagerInstaller.InstalledVersion = installedVersion;
                    repositoryManagerInstaller.SupportedVersion = supportedVersion;
                }

                m_currentStep++;
                this.IsComplete = true;

            }
            catch (Exception ex)
            {
                RollingLog.RollingTrace.TraceError("Error While checking the RM Update. " + ex.Message);

                // The field is set here instead of the property, so no IsComplete change is
                // announced; the tick still reads the field and closes.
                this.isComplete = true;
                return false;
            }

            return true;
        }

        #region PleaseWaitViewModelBase

        private const string title = "Torritix Repository Manager Update";

        public override string Title
        {
            get
            {
                return title;
            }
        }

        public override string GeneralMessage
        {
            get
            {
                return "Please wait while checking for update ...";
            }
        }

        public override string RollingMessage
        {
            get
            {
                return currentMessage;
            }

            set
            {
                currentMessage = value;
                OnPropertyChanged("RollingMessage");
            }

        }

        public override int ProgressValue
        {
            get
            {
                return m_current;
            }
            set
            {
                m_current = value;
                OnPropertyChanged("ProgressValue");
            }

        }
        public override bool IsComplete
        {
            get
            {
                return this.isComplete;
            }

            set
            {
                this.isComplete = value;
                OnPropertyChanged("IsComplete");
            }

        }
        public override void Cancel()
        {
            // The message is written only to the field. The next tick, if the timer still runs,
            // passes it through RollingMessage and announces it. The thread is then aborted if it
            // is still running.
            currentMessage = "Aborting operation...";

            if (RMUpdater != null && RMUpdater.IsAlive)
                RMUpdater.Abort();
        }

        public override void Execute()
        {
            RMUpdater.Start();
            dispatcherTimer.Start();
        }

        /// <summary>
        /// Executes the alternate action.
        /// </summary>
        public override void AlternateAction()
        {
        }

        /// <summary>
        ///  Not Called.
        /// </summary>
        public override void Undo()
        {
        }
        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            // Assigning the field's value through the property announces messages that were
            // written straight to the field, such as the one set by Cancel.
            RollingMessage = currentMessage;

            if (isComplete == false)
            {
                // Integer percentage of steps done: step 1 of 2 gives 50.
                ProgressValue = m_currentStep * 100 / m_totalSteps;
            }
            else
            {
                RollingMessage = currentMessage;
                // Completion stops the timer and asks the dialog to close; the worker thread does
                // the same when it finishes.
                dispatcherTimer.Stop();
                OnRequestClose();
            }

            return;
        }

        #endregion PleaseWaitViewModelBase

        #region IReportViewModel

        public string ReportTitle
        {
            get
            {
                return "Repository Manager Updater Warnings";
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public string ReportBody
        {
            get
            {
                return string.Empty;
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public string StatusIcon
        {
            get
            {
                // Component resource path of the image used as the report's icon.
                return "/QuabeDor;Component/Dialog/Images/alertCaution.png";
            }
        }

        public string StatusMessage
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion IReportViewModel

        #region Private methods

        /// <summary>
        ///  This Method will check the connection.
        /// </summary>
        /// <returns>true/false. If the Connection is up then true else false</returns>
        private bool CheckConnection()
        {
            string error = string.Empty;
            try
            {
                // A true result returns at once. A false one falls through to the connection error
                // box below, which shows the message this call filled in.
                if (RepositoryManager.Utilities.Utility.CheckConnection(ref error))
                    return true;
            }
            catch (UnauthorizedAccessException e)
            {
                Console.WriteLine(e.Message);
                bool bhasAccess = false;

                // An access refusal is met with a request for proxy credentials. The dialog is
                // shown on the captured dispatcher with Invoke, which blocks this worker until the
                // dialog closes, and only an explicit true result counts as access.
                currentDispatcher.Invoke(new Action(() =>
                {
                    var form = new NetworkCredentialsContent();

                    var dialog = NetworkCredentialsContent.HostDialog;
                    dialog.MainContent = form;

                    var result = dialog.ShowDialog();

                    bhasAccess = result.HasValue ? result.GetValueOrDefault() : false;
                }));

                if (!bhasAccess)
                {
                    // A null or false result from the credentials dialog shows this warning and
                    // reports no connection.
                    Torritix_MessageBox.Show("Proxy access is not available. Please try again later", "Proxy authentication failure",
                       MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                RollingLog.RollingTrace.TraceError("Exception during connection check: " + e.Message);

                return false;
            }

            // Reached only when the connection check returned false without throwing.
            Torritix_MessageBox.Show(error, "Connection Error", MessageBoxButton.OK, MessageBoxImage.Error);

            return false;
        }
        #endregion Private methods

        #region Private Members
        private string currentMessage;
        private IRepositoryManagerInstaller repositoryManagerInstaller;
        private bool isComplete;
        /// <summary>
        /// Public flag that the worker sets when the check fails.
        /// </summary>
        public bool bError;

        private int m_currentStep = 1;
        private int m_totalSteps = 2;
        /// <summary>
        /// Created in the constructor and started by Execute; Cancel aborts it while it is alive.
        /// </summary>
        private Thread RMUpdater;
        private int m_current = 0;
        private bool m_bStatus = true;
        private Dispatcher currentDispatcher;
        #endregion Private Members
    }
}
