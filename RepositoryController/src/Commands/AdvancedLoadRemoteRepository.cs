/*
 * Loads a remote repository on a background thread so the caller can poll instead of blocking. The
 * constructor creates an empty Repository, gives it to the caller through the ref parameter and
 * prepares a single-threaded-apartment thread; Execute starts that thread and returns at once. The
 * thread stores the receiver's result in executeStatus, while GetProgress, AlternateAction, Cancel
 * and GetReport read or steer the shared LoadSaveReceiver from the calling thread.
 */
using System;
using System.Linq;
using System.Threading;
using Interfaces.Applications.Objects;
using Interfaces.Applications;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    public class AdvancedLoadRemoteRepository : Interfaces.Applications.IAdvancedCommand, Interfaces.Applications.ICommand
    {
        private LoadSaveReceiver loadSaveReceiver;
        private Thread loadThread;
        private IRepository m_Repository;
        private String m_strTarget;
        private Interfaces.Applications.Objects.IStatus executeStatus;


        /// <summary>
        /// The thread is created here but not started, so building the command does no loading.
        /// </summary>
        public AdvancedLoadRemoteRepository(String strTarget, ref IRepository repository, object dispatcher)
        {
            m_Repository = new Repository();
            repository = m_Repository;
            m_strTarget = strTarget;
            loadSaveReceiver = new LoadSaveReceiver();
            loadSaveReceiver.Dispatcher = dispatcher;
            loadThread = new Thread(ExecuteThread);
            loadThread.SetApartmentState(ApartmentState.STA);
        }

        private void ExecuteThread()
        {
            // executeStatus stays null until this call returns, so GetProgress falls through to
            // live receiver values meanwhile.
            this.executeStatus = loadSaveReceiver.LoadRemoteRepository(m_strTarget, ref m_Repository);
        }


        public IStatus ExecuteStatus
        {
            get
            {
                return executeStatus;
            }
        }

        public Interfaces.Applications.Objects.IStatus Execute()
        {
            // A Thread can be started only once, so a second Execute throws ThreadStateException;
            // SUCCESS here only means the load began.
            loadThread.Start();
            return new CommandStatus(eStatus.SUCCESS, "Load Remote repository started.");
        }

        public Interfaces.Applications.Objects.IStatus AlternateAction()
        {
            this.loadSaveReceiver.SkipOperation();
            return new CommandStatus(eStatus.SUCCESS, "Load remote repository sizes is skipped");
        }

        public Interfaces.Applications.Objects.IStatus Cancel()
        {
            // Sets ShouldCancel before aborting; if the thread has already ended it does nothing,
            // and FAILURE is returned either way.
            if (loadThread.IsAlive)
            {
                loadSaveReceiver.ShouldCancel = true;
                loadThread.Abort();
            }
            return new CommandStatus(eStatus.FAILURE, "Load repository has been cancelled");
        }

        public Interfaces.Applications.Objects.IStatus Undo()
        {
            return new CommandStatus(eStatus.SUCCESS);
        }

        public Interfaces.Applications.Objects.IProgress GetProgress()
        {
            // A finished non-SUCCESS result becomes a FAILURE progress with its message. Otherwise
            // the counts, message and alternate-action flag are read live from the receiver.
            if (this.executeStatus != null && this.executeStatus.Status != eStatus.SUCCESS)
            {
                Interfaces.Applications.Objects.IStatus errorStatus = new CommandStatus(eStatus.FAILURE, this.executeStatus.Message);
                return new Progress(errorStatus);
            }
            IProgress progress = new Progress
            {
                Completed = this.loadSaveReceiver.StepNum,
                Total = this.loadSaveReceiver.TotalSteps,
                Message = this.loadSaveReceiver.CurrentMessage,
                ActivateAltAction = this.loadSaveReceiver.ActivateAction,
                ThreadAlive = this.loadThread.IsAlive
            };

            return progress;
        }

        public Interfaces.Applications.Objects.IReport GetReport()
        {
            // Warns only when the receiver reports missing components and ComponentSizeTable has
            // at least one row whose bytes column equals -2; otherwise an empty SimpleReport is
            // returned.
            if (loadSaveReceiver.ComponentsNotFound() && m_Repository != null && m_Repository.ComponentSizeTable != null && m_Repository.ComponentSizeTable.Select("bytes = -2").Length > 0)
            {
                IReport errorStatus = new SimpleReport
                {
                    Title = "Missing File Size information",
                    Body = "File size information could not be retrieved for some files.\nThe size information has been marked as \"Unknown\" for these files."
                };

                errorStatus.StatusIcon = SimpleReport.STATUS_ICON_WARNING;
                errorStatus.StatusMessage = "Warning: File sizes missing";

                return errorStatus;
            }

            return new SimpleReport();
        }
    }
}
