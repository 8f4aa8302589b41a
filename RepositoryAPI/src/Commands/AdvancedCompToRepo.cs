/*
 * Copies selected components into either a newly created repository or a set of existing ones on a
 * worker thread, with progress, cancel, report and undo support. Execute starts the thread. For
 * existing repositories the thread first saves each one to a temporary Catalog.xml so that Undo
 * can reload it, then copies through the data service and raises refresh events. A caller polls
 * GetProgress, which advances a synthetic counter until the copy marks progress complete, and
 * reads GetReport afterwards. The cancel flag, status and message fields are shared between the
 * worker and the caller's thread.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using RepositoryManager.Utilities.Filters;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryAPI.Objects;
using RepositoryController.Commands;
using RepositoryController.Objects;
using RepositoryController.Receivers;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.DataServiceAPI;
using RollingLog;

namespace RepositoryAPI.Commands
{
    public class AdvancedCompToRepo : IAdvancedCommand, IAdvancedCommandReporter
    {
        private readonly ExportData exportData;
        private readonly ImportData importData;
        private readonly string fileName;

        private readonly Thread exportThread;
        private bool cancel;
        /// <summary>
        /// Total is 30; GetProgress advances Completed synthetically, and the copy code sets
        /// Completed to Total when a repository finishes or fails.
        /// </summary>
        private Progress currentProgress;
        /// <summary>
        /// Poll counter behind the synthetic progress: it grows by 100 per poll, and Completed is
        /// this value divided by 1000.
        /// </summary>
        private int currentCount;
        /// <summary>
        /// Filled through ref by CreateNewRepository; when set, it takes priority over the default
        /// text passed to SetFailure.
        /// </summary>
        private string errorMessage;
        /// <summary>
        /// Snapshots of the existing repositories taken before copying, for Undo to reload; stays
        /// null on the new-repository path.
        /// </summary>
        private List<RepositorySaveData> dicRepoLocations;
        private List<IRepository> reloadedRepo;
        /// <summary>
        /// Taken from exportData.SelectedRepositories at construction, and null when exportData is
        /// null; RemoveRepositories uses its emptiness to recognise the new-repository case.
        /// </summary>
        private readonly List<IRepository> m_existingrepo;

        private string message;
        private IStatus status;
        private SimpleReport report;

        public AdvancedCompToRepo(ExportData exportData, ImportData importData, string fileName)
        {
            this.status = new CommandStatus(eStatus.Success);
            this.currentCount = 0;
            this.exportData = exportData;
            this.fileName = fileName;
            this.importData = importData;
            this.currentProgress = new Progress { Total = 30 };

            exportThread = new Thread(ExecuteThread);
            if (exportData != null)
            {
                this.m_existingrepo = exportData.SelectedRepositories;
            }
        }

        #region ICommand
        public IStatus Execute()
        {
            exportThread.Start();
            return new CommandStatus(eStatus.Success, "Copy to repository started.");
        }

        private void ExecuteThread()
        {
            // ExportToNew is checked first, so when both flags are set only a new repository is
            // created; with neither set the thread does nothing and status stays Success.
            if (exportData.ExportToNew)
            {
                // NewRepository is replaced through ref; a null result means creation failed, and
                // nothing is copied or refreshed.
                RepositoryOperations.CreateNewRepository(ref exportData.NewRepository, importData.Name, fileName, importData.Description, null, new List<IComponent>(), ref errorMessage, this);
                if (exportData.NewRepository == null)
                {
                    this.SetFailure("Creating the new repository failed.");
                    return;
                }
                if (!this.ExportToExistingRepositories(new List<IRepository> { exportData.NewRepository }, exportData.SelectedComponents, ref errorMessage))
                {
                    this.SetFailure("Copying components failed.");
                }
                // Raised whether or not the copy succeeded.
                SharedEvents.MyRepositoriesRefresh(null, null);
            }
            else if (exportData.ExportToExisting)
            {
                // Snapshots are taken before copying, so Undo restores the content as it was
                // before the copy.
                dicRepoLocations = this.SaveRepositories(this.m_existingrepo);
                if (!this.ExportToExistingRepositories(exportData.SelectedRepositories, exportData.SelectedComponents, ref errorMessage))
                {
                    this.SetFailure("Copying components failed.");
                }
                foreach (var repository in this.m_existingrepo)
                {
                    // Each repository ID must parse as a Guid, or the Guid constructor throws on
                    // the worker thread.
                    SharedEvents.MyComponentViewRefresh(new Guid(repository.ID));
                }
            }
        }

        /// <summary>
        /// Marks progress complete so pollers see the end; after a cancel it leaves the message and
        /// status written by Cancel untouched.
        /// </summary>
        private void SetFailure(string defaultMessage)
        {
            currentProgress.Completed = currentProgress.Total;
            if (cancel)
            {
                return;
            }
            message = string.IsNullOrEmpty(errorMessage) ? defaultMessage : errorMessage;
            status = new CommandStatus(eStatus.Failure, message);
        }

        public IStatus AlternateAction()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only sets the flag and the status; the copy stops at the next cancel check, which in
        /// AddComponentsToRepositoryAlt happens once, before the data service call.
        /// </summary>
        public IStatus Cancel()
        {
            cancel = true;
            message = "Export components to repositories has been canceled.";
            status = new CommandStatus(eStatus.Failure, message);
            return status;
        }

        /// <summary>
        /// Deletes a newly created repository, then reloads each saved snapshot; on the
        /// new-repository path dicRepoLocations is null, so nothing is reloaded.
        /// </summary>
        public IStatus Undo()
        {
            this.RemoveRepositories();
            this.ReloadRepositories(dicRepoLocations);
            return new CommandStatus(eStatus.Success);
        }
        /// <summary>
        /// Null until Undo has run ReloadRepositories.
        /// </summary>
        public List<IRepository> GetReloadedRepositories()
        {
            return reloadedRepo;
        }
        #endregion

        #region IAdvancedCommandReporter
        /// <summary>
        /// Returns unchanged once Completed equals Total. Otherwise each poll adds 100 to
        /// currentCount until Completed reaches 29, so Completed climbs by one every ten polls:
        /// after 10 polls it is 1000 / 1000 = 1, and after 290 polls it holds at 29 until the copy
        /// sets it to 30.
        /// </summary>
        public IProgress GetProgress()
        {
            if (currentProgress.Completed == currentProgress.Total)
            {
                return currentProgress;
            }
            currentCount = currentProgress.Completed >= 29 ? currentCount : currentCount + 100;
            currentProgress.Completed = currentCount / 1000;
            message = currentProgress.Message;
            return currentProgress;
        }

        /// <summary>
        /// Cached after the first call; the body depends on which export flag was set, and a
        /// failure shows only the stored message.
        /// </summary>
        public IReport GetReport()
        {
            if (report != null)
            {
                return report;
            }
            report = new SimpleReport();
            report.Title = "Copy Components";
            if (status.Status != eStatus.Success)
            {
                report.StatusMessage = message;
                report.StatusIcon = SimpleReport.STATUS_ICON_FAILURE;
            }
            else
            {
                report.StatusIcon = SimpleReport.STATUS_ICON_SUCCESS;
                report.StatusMessage = "Copying Components succeeded.";
                if (exportData.ExportToNew)
                {
                    report.Body = string.Format("{0} components were copied into\na new repository '{1}'.", exportData.SelectedComponents.Count, importData.Name);
                }
                else if (exportData.ExportToExisting)
                {
                    // For example, 5 components copied into repositories named A and B give "5
                    // components were copied into\n2 repositories.\nA\nB\n".
                    report.Body = string.Format("{0} components were copied into\n{1} repositories.\n{2}", exportData.SelectedComponents.Count, exportData.SelectedRepositories.Count, exportData.SelectedRepositories.Aggregate("", (current, repo) => current + (GetRepoNonEmptyName(repo) + "\n")));
                }
            }
            return report;
        }

        /// <summary>
        /// Falls back from Name to Location to a fixed text, so the report never lists an empty
        /// line for a repository.
        /// </summary>
        private static string GetRepoNonEmptyName(IRepository repo)
        {
            if (string.IsNullOrEmpty(repo.Name))
            {
                if (!string.IsNullOrEmpty(repo.Location))
                {
                    return repo.Location;
                }
                return "Unknown catalog";
            }
            return repo.Name;
        }

        public bool ShouldCancel()
        {
            return cancel;
        }

        public IProgress CurrentProgress
        {
            get { return currentProgress; }
            // The cast throws InvalidCastException for any IProgress that is not a Progress.
            set { this.currentProgress = (Progress)value; }
        }

        public int ProgressRate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int StepMax
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool ShouldAltAction()
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Stops at the first repository that fails; repositories processed before it stay changed
        /// and remain registered for refresh.
        /// </summary>
        internal bool ExportToExistingRepositories(List<IRepository> lstDestinationRepositories, List<IComponent> lstComponents, ref string strError)
        {
            foreach (IRepository repository in lstDestinationRepositories)
            {
                if (!this.AddComponentsToRepository(lstComponents, repository, ref strError))
                {
                    return false;
                }
                RepositoriesToRefresh.AddRepository(repository);
                ChangedRepositories.AddRepository(repository);
            }
            return true;
        }
        /// <summary>
        /// Copies through the bulk Alt path; on success it updates inventory collectors from the
        /// first component only. Completed is set to Total either way, which also ends the
        /// synthetic progress.
        /// </summary>
        private bool AddComponentsToRepository(List<IComponent> lstComponents, IRepository repository, ref string strError)
        {
            IStatus myStatus = this.AddComponentsToRepositoryAlt(lstComponents, repository);
            if (myStatus.Status == eStatus.Success)
            {
                if (repository != null && lstComponents.Count > 0)
                {
                    RepositoryOperations.UpdateInventoryCollectorsBasedOnComponent(lstComponents[0], repository);
                }
                currentProgress.Completed = currentProgress.Total;
                return true;

            }
            currentProgress.Completed = currentProgress.Total;
            return false;
        }

        /// <summary>
        /// Copies one component at a time, checking cancel before each and stopping at the first
        /// failure, whose status it returns; the progress text reads, for example, "Component ( 2 /
        /// 5 )".
        /// </summary>
        private IStatus AddComponentsToRepository(List<IComponent> components, IRepository desintationRepository)
        {
            IStatus status = new CommandStatus(eStatus.Success);
            RepositoryActionReceiver repositoryActionReceiver = new RepositoryActionReceiver();

            int count = 0;
            foreach (IComponent component in components)
            {
                if (cancel)
                {
                    return new CommandStatus(eStatus.Failure, "Copy components canceled...");
                }
                status = repositoryActionReceiver.AddComponentToRepositoryExec(component, desintationRepository);
                if (status.Status != eStatus.Success)
                {
                    break;
                }
                currentProgress.Completed += 1;
                count++;
                currentProgress.Message = string.Format("Component ( {0} / {1} )", count, components.Count);
            }
            return status;
        }
        /// <summary>
        /// Sends all component IDs in one data service call, naming the first component's
        /// repository as the source for every ID. A null or empty list fails, and the result is
        /// Success whenever CopyComponentsAlt returns without throwing.
        /// </summary>
        private IStatus AddComponentsToRepositoryAlt(List<IComponent> components, IRepository desintationRepository)
        {
            IStatus status = new CommandStatus(eStatus.Success);
            if (components == null || components.Count == 0)
            {
                return new CommandStatus(eStatus.Failure, "Component list is empty");
            }
            if (cancel)
            {
                return new CommandStatus(eStatus.Failure, "Copy components canceled...");
            }
            // Throws InvalidCastException if the first component is not a Component.
            Guid source = new Guid(((Component)components[0]).Repository.ID);
            List<Guid> destination = new List<Guid> { new Guid(desintationRepository.ID) };
            List<Guid> guids = components.Select(comp => comp.ID).ToList();
            currentProgress.Message = "Adding components ...";
            DataServiceApi.Instance.CopyComponentsAlt(source, destination, guids);
            return status;
        }
        /// <summary>
        /// Each repository is written to Catalog.xml in its own random temp folder; the size tables
        /// are copied only when both exist, and otherwise neither is copied.
        /// </summary>
        private List<RepositorySaveData> SaveRepositories(List<IRepository> repositories)
        {
            List<RepositorySaveData> locations = new List<RepositorySaveData>();
            foreach (IRepository repository in repositories)
            {
                RepositorySaveData currentRepository = new RepositorySaveData { Name = repository.Name, OriginalPath = repository.Location, RepositoryPath = Path.Combine(this.GetTempDirectory(), "Catalog.xml") };
                Repository repo = (Repository)repository;
                if (repo.BundleSizeTable != null && repo.ComponentSizeTable != null)
                {
                    currentRepository.BundleSize = repo.BundleSizeTable.Copy();
                    currentRepository.ComponentSize = repo.ComponentSizeTable.Copy();
                }
                locations.Add(currentRepository);
                SaveRepositoryXML saveCommand = new SaveRepositoryXML(currentRepository.RepositoryPath, string.Empty, repository);
                saveCommand.Execute();
            }
            return locations;
        }
        public string GetTempDirectory()
        {
            // GetRandomFileName gives a random folder name under the RepositoryManager folder of
            // the temp path, so snapshots of several repositories go to separate folders.
            string tempFile = Path.GetRandomFileName();
            string tempPath = Path.Combine(Path.Combine(Path.GetTempPath(), "RepositoryManager"), tempFile);
            Directory.CreateDirectory(tempPath);
            return tempPath;
        }
        /// <summary>
        /// Acts only when no existing repositories were selected, which is the new-repository case,
        /// and asks for the new repository's window to be deleted by ID.
        /// </summary>
        private void RemoveRepositories()
        {
            if (m_existingrepo == null || m_existingrepo.Count == 0)
            {
                var reposId = exportData.NewRepository != null ? Guid.Parse(exportData.NewRepository.ID) : new Guid();
                SharedEvents.MyRepositoryDeleteWindow(reposId);
            }
        }
        public void ReloadRepositories(List<RepositorySaveData> dicRepositories)
        {
            reloadedRepo = new List<IRepository>();
            if (dicRepositories !=null)
            {
                LoadSaveReceiver loadReceiver = new LoadSaveReceiver();
                foreach (RepositorySaveData repositoryData in dicRepositories)
                {
                    IRepository repo = new Repository();
                    loadReceiver.Load(repositoryData.RepositoryPath, repositoryData.BundleSize, repositoryData.ComponentSize, ref repo);
                    // Location is set back to the original path rather than the temp snapshot
                    // path.
                    repo.Location = repositoryData.OriginalPath;
                    LoadedRepositories.AddRepositoryAlt(repo);
                    reloadedRepo.Add(repo);
                }
            }
        }
        #endregion
    }
}
