/*
 * Loads a repository from a target location on a dedicated STA thread while the caller polls for
 * progress. The constructor creates an empty Repository and passes it out through the ref
 * parameter, then configures a LoadSaveReceiver with the dispatcher and connection flag. Execute
 * starts the thread and returns at once. GetProgress reports the receiver's step counts and
 * message until the load ends with a non-success status, and AlternateAction asks the receiver to
 * skip the size-loading step. GetReport warns when some size rows are still marked -2.
 */
using System;
using Utilities;
using RollingLog;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;
using System.Threading;


namespace RepositoryController.Commands {
    public class AdvancedLoadRepository : IAdvancedCommand {
        private LoadSaveReceiver loadSaveReceiver;
        private Thread loadThread;
        private IRepository m_Repository;
        string m_strTarget;
        private bool m_bConnectionAvailable;

        private IStatus executeStatus;

        public AdvancedLoadRepository(string strTarget, ref IRepository repository, bool bConnectionAvailable, object dispatcher) {
            m_Repository = new Repository();
            // The caller holds the instance created here. Load takes the field by ref, so if it
            // assigns a new instance, the caller's reference is not updated.
            repository = m_Repository;
            m_strTarget = strTarget;
            m_bConnectionAvailable = bConnectionAvailable;
            loadSaveReceiver = new LoadSaveReceiver();
            loadSaveReceiver.Dispatcher = dispatcher;
            loadSaveReceiver.ConnectionAvailable = bConnectionAvailable;

            loadThread = new Thread(ExecuteThread);
            // The apartment state must be set before Start; setting it on a running thread throws.
            loadThread.SetApartmentState(ApartmentState.STA);
        }

        void ExecuteThread() {
            executeStatus = loadSaveReceiver.Load(m_strTarget, ref m_Repository);
        }

        public IStatus ExecuteStatus {
            get {
                return executeStatus;
            }
        }

        public IStatus Execute() {
            loadThread.Start();
            return new CommandStatus(eStatus.SUCCESS, "Load repository started.");
        }
        public IStatus AlternateAction() {
            loadSaveReceiver.SkipOperation();
            return new CommandStatus(eStatus.SUCCESS, "Loading sizes skipped.");
        }

        public IStatus Cancel() {
            // Abort is attempted only while the thread runs; after the load has ended, Cancel just
            // returns the FAILURE status.
            if (loadThread.IsAlive)
                loadThread.Abort();
            return new CommandStatus(eStatus.FAILURE, "Load repository has been cancelled");
        }
        public IStatus Undo() {
            return new CommandStatus(eStatus.SUCCESS);
        }
        public IProgress GetProgress() {
            // A finished load with a non-success status yields a FAILURE progress carrying its
            // message. While executeStatus is null (still loading) or successful, live step counts
            // are returned.
            if (executeStatus != null && executeStatus.Status != eStatus.SUCCESS) {
                IStatus status = new CommandStatus(eStatus.FAILURE, executeStatus.Message);
                return new Progress(status);
            } else {
                // ThreadAlive lets the poller see that loading has stopped even when Completed has
                // not reached Total.
                IProgress progress = new Progress() {
                    Completed = loadSaveReceiver.StepNum,
                    Total = loadSaveReceiver.TotalSteps,
                    Message = loadSaveReceiver.CurrentMessage,
                    ActivateAltAction = loadSaveReceiver.ActivateAction,
                    ThreadAlive = loadThread.IsAlive
                };
                return progress;
            }
        }
        public IReport GetReport() {
            // Report of missing size information
            if (loadSaveReceiver.ComponentsNotFound() && m_Repository != null &&
                m_Repository.ComponentSizeTable != null &&
                m_Repository.ComponentSizeTable.Select("bytes = -2").Length > 0) {
                // Built only when the receiver reports components not found and the size table has
                // at least one row whose bytes column equals -2.
                IReport report = new SimpleReport() {
                    Title = "Missing File Size information",
                    Body = "File size information could not be retrieved for some files.\nThe size information has been marked as \"Unknown\" for these files."
                };
                report.StatusIcon = SimpleReport.STATUS_ICON_WARNING;
                report.StatusMessage = "Warning: File sizes missing";
                return report;
            } else {
                // An empty report means there is nothing to warn about.
                return new SimpleReport();
            }
        }
    }
}
