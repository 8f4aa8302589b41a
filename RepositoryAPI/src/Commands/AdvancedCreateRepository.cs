/*
 * Runs a repository creation on a background thread, and lets a caller poll estimated progress,
 * cancel the work and read a summary report. Execute chooses between creating an empty repository
 * and creating one from import data, starts one worker thread and returns at once. The worker
 * saves the receiver's status in executeStatus. GetProgress advances a timed-free counter on each
 * poll until the import worker marks it complete. Cancel and GetReport read the receiver's state,
 * so they give meaningful results only after the work has started or finished.
 */
namespace RepositoryAPI.Commands
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Threading;
    using Interfaces.Applications;
    using RepositoryManager.Utilities;
    using RepositoryAPI.Receiver;

    public class AdvancedCreateRepository : Interfaces.Applications.IAdvancedCommand, Interfaces.Applications.ICommand
    {
        private ImportData importData;
        private String message;
        /// <summary>
        /// Progress counter in thousandths of a step; GetProgress derives currentComplete from it
        /// by integer division by 1000.
        /// </summary>
        private int currentCount;
        private int currentComplete;
        private int progressTotal;
        private RepositoryAPI.Receiver.RepositoryReceiver repositoryReceiver;
        private Interfaces.Applications.Objects.IStatus executeStatus;
        private Thread createNewThread;

        public AdvancedCreateRepository()
        {
            Init();
        }

        public AdvancedCreateRepository(ImportData importData, String message)
        {
            this.importData = importData;
            this.message = message;
            Init();
        }

        private void Init()
        {
            this.currentCount = 0;
            this.currentComplete = 0;
            // Progress is reported out of 30 steps. Polling alone never reaches the total; only
            // the import worker sets it.
            this.progressTotal = 30;

            repositoryReceiver = new RepositoryReceiver();
        }

        private void ExecuteCreateNewThreadforNewRepo()
        {            
            executeStatus = repositoryReceiver.CreateNewRepositoryExec(this.importData);
            // Only the import path jumps progress to the total. On the empty path, Completed stays
            // at 29 or below.
            currentComplete = progressTotal;
        }

        private void ExecuteCreateNewThreadforEmptyRepo()
        {
            // NewRepository is passed by ref so the receiver can assign it, and Cancel later reads
            // its ID.
            executeStatus = repositoryReceiver.CreateEmptyRepositoryExec(ref this.importData.NewRepository, this.importData.Name, this.importData.Location, this.importData.Description);
        }

        public Interfaces.Applications.Objects.IStatus Execute()
        {
            if (importData.CreateEmpty)
            {
                createNewThread = new Thread(new ThreadStart(ExecuteCreateNewThreadforEmptyRepo));
                createNewThread.Start();
            }
            else
            {
                createNewThread = new Thread(new ThreadStart(ExecuteCreateNewThreadforNewRepo));
                createNewThread.Start();
            }
            // The work is still running at this point, so the status returned is None. The real
            // status appears later in executeStatus.
            return new RepositoryController.Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.None);
        }

        public Interfaces.Applications.Objects.IStatus AlternateAction()
        {
            throw new NotImplementedException();
        }

        public Interfaces.Applications.Objects.IStatus Cancel()
        {
            repositoryReceiver.ShouldCancel = true;
            // Waits until the worker either notices ShouldCancel or finishes. Execute must have
            // run first, because createNewThread is only set there.
            createNewThread.Join();
            // Guid.Parse throws if the ID is not a valid GUID. Guid.Empty is passed on when no
            // repository exists yet.
            if (importData.NewRepository != null && Guid.Parse(importData.NewRepository.ID) != Guid.Empty)
            {
                SharedEvents.MyRepositoryDeleteWindow(Guid.Parse(importData.NewRepository.ID));
            }
            else
            {
                SharedEvents.MyRepositoryDeleteWindow(Guid.Empty);
            }
            return executeStatus;
        }

        public Interfaces.Applications.Objects.IStatus Undo()
        {
            throw new NotImplementedException();
        }

        public Interfaces.Applications.Objects.IProgress GetProgress()
        {
            Interfaces.Applications.Objects.eStatus status = executeStatus == null ? Interfaces.Applications.Objects.eStatus.None : executeStatus.Status;
            // Until a thread exists, this reports it as alive so that callers keep polling.
            bool isThreadAlive = createNewThread == null ? true : createNewThread.IsAlive;
            
            // Once the worker has set completion, progress is returned as it is, without advancing
            // the counter.
            if (currentComplete == progressTotal)
            {
                return new RepositoryController.Objects.Progress { Completed = currentComplete, Message = repositoryReceiver.Message, Total = progressTotal, Status = status, ThreadAlive = isThreadAlive };
            }

            // Each poll adds 100, so Completed rises by one every ten polls. For example, after 15
            // polls currentCount is 1500 and Completed is 1. The counter stops at 29000, so
            // Completed stops at 29.
            currentCount = currentComplete >= 29 ? currentCount : currentCount + 100;
            currentComplete = currentCount / 1000;
            RepositoryController.Objects.Progress progress = new RepositoryController.Objects.Progress { Completed = currentComplete, Message = repositoryReceiver.Message, Total = progressTotal, Status = status, ThreadAlive = isThreadAlive };
            return progress;
        }

        public Interfaces.Applications.Objects.IReport GetReport()
        {
            string message = String.Empty;
            
            // Outside client mode, the report counts bundles, components in bundles and additional
            // components separately. Client mode gives one component total.
            if (!RollingLog.RollingTrace.IsClientMode)
            {
                // The "Components in bundles" figure is the sum of Components and
                // ComponentsInBundles.
                message = String.Format("Repository name {0}\n{1} Bundles added\n{2} Components in bundles added\n{3} Additional components added", importData.Name, repositoryReceiver.Bundles, repositoryReceiver.Components + repositoryReceiver.ComponentsInBundles,
                                        repositoryReceiver.Uncomponents);
            }
            else
            {
                message = String.Format("Repository name {0}\n{1} Components added", importData.Name, repositoryReceiver.Components + repositoryReceiver.Uncomponents);
            }

            RepositoryController.Objects.SimpleReport report = new RepositoryController.Objects.SimpleReport { Title = "Repository created", Body = message };

            // Failure is reported only when an import added no bundles, components or
            // uncomponents. ComponentsInBundles is not checked, and empty creation always counts
            // as success.
            if (repositoryReceiver.Bundles == 0 && repositoryReceiver.Components == 0 && repositoryReceiver.Uncomponents == 0 && !importData.CreateEmpty)
            {
                report.StatusIcon = RepositoryController.Objects.SimpleReport.STATUS_ICON_FAILURE;               
                report.StatusMessage = "No bundles or components were added to the new repository.";
            }
            else
            {
                report.StatusIcon = RepositoryController.Objects.SimpleReport.STATUS_ICON_SUCCESS;
                report.StatusMessage = "New repository was created successfully.";
            }

            return report;
        }
    }
}
