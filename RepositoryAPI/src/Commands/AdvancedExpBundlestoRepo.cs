/*
 * Exports a set of bundles either into a newly created repository or into existing repositories,
 * doing the work on a background thread that Execute starts. The constructor that is used sets the
 * mode through m_bnewrepo, and ExecuteThread branches on it to call ExportBundlesReceiver and then
 * raise the SharedEvents refresh for the affected views. Before exporting into existing
 * repositories, SaveRepositories writes each one to a fresh temp Catalog.xml and keeps copies of
 * its size tables, so Undo can reload them later. In new-repository mode, Undo instead asks for
 * the created repository's window to be deleted. GetProgress polls the receiver while the thread
 * runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using RepositoryAPI.Objects;
using Interfaces.Applications;
using RepositoryAPI.Receiver;
using RepositoryController.Objects;
using Interfaces.Applications.Objects;
using Utilities;
using RollingLog;
using RepositoryManager.Utilities;
using System.Runtime.InteropServices;
using RepositoryController.Commands;
using Repository = RepositoryController.Objects.Repository;


namespace RepositoryAPI.Commands
{
    public class AdvancedExpBundlestoRepo : IAdvancedCommand
    {
        Thread loadThread;
        /// <summary>
        /// True when the new-repository constructor is used; it picks the branch in ExecuteThread
        /// and Cancel, and m_existingrepo staying null in that mode drives RemoveRepositories.
        /// </summary>
        bool m_bnewrepo;
        List<IBundle> m_lstBundles;

        string m_strName;
        string m_strDescription;
        string m_strLocation;

        List<IRepository> m_existingrepo;
        
        private ExportBundlesReceiver expReceiver = new ExportBundlesReceiver();
        private bool bSuccess = true;
        /// <summary>
        /// Snapshots made by SaveRepositories in existing-repository mode; stays null in
        /// new-repository mode, which makes Undo skip the reload.
        /// </summary>
        private List<RepositorySaveData> dicRepoLocations;
        private List<IRepository> reloadedRepo;

        /// <summary>
        /// Synthetic progress counter that GetProgress advances while the receiver's step count is
        /// below its total; progressTotal is the fixed scale it is shown against.
        /// </summary>
        int currentCount;
        int progressTotal;

        public IRepository ResultRepository;
        public string ResultError;
        /// <summary>
        /// Passed by ref to ExportToExistingRepositories, so the receiver updates it during the
        /// export.
        /// </summary>
        public int TotalCompleted = 0;

        /// <summary>
        /// New-repository mode only stores the name, location and description that ExecuteThread
        /// uses later; the thread is created here but not started until Execute.
        /// </summary>
        public AdvancedExpBundlestoRepo(ref IRepository newRepository, List<IBundle> lstBundles, string strName, string strLocation, string strDescription, ref string strError)
        {
            currentCount = 0;
            progressTotal = 30;
            m_bnewrepo = true;
            m_lstBundles = lstBundles;
            m_strName = strName;
            m_strLocation = strLocation;
            m_strDescription = strDescription;
            loadThread = new Thread(ExecuteThread);
        }

        /// <summary>
        /// Existing-repository mode; strError receives the receiver's ResultError at construction
        /// time, before any export has run.
        /// </summary>
        public AdvancedExpBundlestoRepo(List<IRepository> lstDestinationRepositories, List<IBundle> lstBundles, ref string strError)
        {
            currentCount = 0;
            progressTotal = 30;
            m_bnewrepo = false;
            m_existingrepo = lstDestinationRepositories;
            m_lstBundles = lstBundles;
            loadThread = new Thread(ExecuteThread);
            strError = expReceiver.ResultError;
        }

        private void ExecuteThread()
        {
            if (m_bnewrepo)
            {
                bSuccess=expReceiver.ExportToNewRepository(m_lstBundles, m_strName, m_strLocation, m_strDescription);
                ResultRepository = expReceiver.NewResultrepository;
                ResultError = expReceiver.ResultError;
                if (string.IsNullOrEmpty(ResultError) || ResultError.Length == 0)
                    SharedEvents.MyRepositoriesRefresh(null, null);
            }
            else
            {
                // The snapshot is taken before the export so that Undo can reload each repository
                // in its earlier state.
                dicRepoLocations = SaveRepositories(m_existingrepo);
                bSuccess= expReceiver.ExportToExistingRepositories(m_existingrepo, m_lstBundles, ref TotalCompleted);
                ResultError = expReceiver.ResultError;
                if (string.IsNullOrEmpty(ResultError) || ResultError.Length == 0)
                {
                    // A cancelled export skips the per-repository refresh here; Cancel raises
                    // those refreshes itself.
                    if(!expReceiver.m_bcancel)
                    foreach (IRepository repository in m_existingrepo)
                    {
                        SharedEvents.MyBundlesViewRefresh(new Guid(repository.ID));
                    }                   
                }
            }
        }

        public List<RepositorySaveData> SaveRepositories(List<IRepository> repositories)
        {

            List<RepositorySaveData> list = new List<RepositorySaveData>();

            foreach (IRepository repo in repositories)
            {
                RepositorySaveData datarepo = new RepositorySaveData();
                datarepo.Name = repo.Name;
                datarepo.OriginalPath = repo.Location;
                // Each repository gets its own random temp directory, so two repositories never
                // share the same Catalog.xml path.
                datarepo.RepositoryPath = Path.Combine(this.GetTempDirectory(), "Catalog.xml");

                // The cast requires every repository passed in to be the concrete Repository
                // class; any other IRepository implementation throws InvalidCastException here.
                Repository reportrepo = (Repository)repo;

                // The size tables are copied only when both exist; otherwise the snapshot leaves
                // BundleSize and ComponentSize unset.
                if (reportrepo.BundleSizeTable != null && reportrepo.ComponentSizeTable != null)
                {
                    datarepo.BundleSize = reportrepo.BundleSizeTable.Copy();
                    datarepo.ComponentSize = reportrepo.ComponentSizeTable.Copy();
                }

                list.Add(datarepo);

                SaveRepositoryXML saveCommand = new SaveRepositoryXML(datarepo.RepositoryPath, string.Empty, repo);
                saveCommand.Execute();

            }
            return list;
        }

        public string GetTempDirectory()
        {
            // Example: with the temp path C:\Temp\ and a random name such as abc12def.xyz, the
            // result is C:\Temp\RepositoryManager\abc12def.xyz; CreateDirectory also creates the
            // RepositoryManager level if it is missing.
            string directoryPath = Path.GetRandomFileName();
            string tempPath = Path.Combine(Path.Combine(Path.GetTempPath(),
                                                        "RepositoryManager"), directoryPath);
            Directory.CreateDirectory(tempPath);

            return tempPath;
        }

        public void RemoveRepositories()
        {
            
            
            // m_existingrepo is null only in new-repository mode, so existing repositories are
            // never removed; if the receiver produced no repository, an empty Guid is sent
            // instead.
            if(m_existingrepo ==null)
            {
                Guid guidIRepo;
                if (expReceiver.NewResultrepository != null)
                    guidIRepo = Guid.Parse(expReceiver.NewResultrepository.ID);
                else
                    guidIRepo = new Guid();

                SharedEvents.MyRepositoryDeleteWindow(guidIRepo);
            }
             
         
        }

        public string RollingMessage
        {
            get { return expReceiver.RollingMessage; }
        }

        #region IAdvancedCommand Members

        /// <summary>
        /// A Thread can be started only once, so Execute can run once per instance; the returned
        /// status only means that the thread was started.
        /// </summary>
        public IStatus Execute()
        {
            loadThread.Start();
            return new CommandStatus(eStatus.Success, "Export to repository started.");
        }

        public Interfaces.Applications.Objects.IStatus AlternateAction()
        {
            throw new NotSupportedException();
        }


        public IStatus Cancel()
        {
            expReceiver.SetCancel();
            // Gives the worker two seconds after the cancel flag is set before the views are
            // refreshed; the thread is not joined, so it may still be running.
            Thread.Sleep(TimeSpan.FromSeconds(2));
            if (m_bnewrepo)
            {
                SharedEvents.MyRepositoriesRefresh(null, null);
            }
            else
            {
                foreach (IRepository repository in m_existingrepo)
                {
                    SharedEvents.MyBundlesViewRefresh(new Guid(repository.ID));
                }               
            }
                return new CommandStatus(eStatus.Failure);
        }

        public IStatus Undo()
        {
            RemoveRepositories();
            // The repositories saved before the export are loaded back the way the component
            // copy's Undo does it; nothing is loaded when none were saved.
            if (dicRepoLocations != null)
            {
                AdvancedCompToRepo reloader = new AdvancedCompToRepo(null, null, null);
                reloader.ReloadRepositories(dicRepoLocations);
                reloadedRepo = reloader.GetReloadedRepositories();
            }
            return new CommandStatus(eStatus.Success);
        }


        public List<IRepository> GetReloadedRepositories()
        {
            return reloadedRepo;
        }

        public IProgress GetProgress()
        {
            // Once the receiver reports its last step, its real counts are returned.
            if (expReceiver.StepNum == expReceiver.TotalSteps)
            {
                return new Progress()
                {
                    Completed = expReceiver.StepNum,
                    Total = expReceiver.TotalSteps,
                    Message = expReceiver.CurrentMessage,
                    ThreadAlive = loadThread.IsAlive
                };
            }
            else
            {
                // Otherwise each poll adds 100 to currentCount and reports currentCount / 1000 out
                // of 30: integer division keeps Completed at 0 for the first 9 polls, it reaches 1
                // after 10 polls and 30 after 300. If StepNum already exceeds TotalSteps, the
                // count stops advancing.
                currentCount = expReceiver.StepNum >= expReceiver.TotalSteps ? currentCount : currentCount + 100;
                // Once the thread has recorded a failed export, a failure progress carrying
                // ResultError replaces the counts.
                return bSuccess ? new Progress()
                {
                    Completed = currentCount / 1000,
                    Total = progressTotal,
                    Message = expReceiver.CurrentMessage,
                    ThreadAlive = loadThread.IsAlive
                } : new Progress(new CommandStatus(eStatus.Error, ResultError));
            }
  
        }

        public IReport GetReport()
        {
            return new SimpleReport();
        }

        #endregion

    }
}
