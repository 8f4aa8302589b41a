/*
 * Carries out bundle exports: adding bundles to existing or new repositories, building SUU folders
 * or ISOs, a Linux ISO, and Windows driver packs. The class also acts as IAdvancedCommandReporter.
 * Each export writes currentMessage, stepNum and totalSteps, and the same object is passed to
 * SuuCreator, LinuxIsoCreator and ImportExportReceiver so they can push progress through
 * CurrentProgress and poll ShouldCancel. SetCancel raises m_bcancel, which the export loops check
 * between steps. A repository export records what it touched in newrepolist and m_bundlesadded so
 * RemoveBundlesfromExistingRepo can remove those bundles again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using LinuxIsoCreation;
using RepositoryController.Objects;
using RepositoryController.Receivers;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using SuuCreation;
using Utilities;
using Utilities.BRIVOVO;
using Bundle = RepositoryController.Objects.Bundle;

namespace RepositoryAPI.Receiver
{
    public partial class ExportBundlesReceiver : IAdvancedCommandReporter
    {
        // Step Number
        private long stepNum;
        // Total number of steps
        private long totalSteps;
        // Message from operation
        private string currentMessage;
        
        /// <summary>
        /// Filled by CreateNewRepository in ExportToNewRepository.
        /// </summary>
        public IRepository NewResultrepository;
        /// <summary>
        /// Last error text from the repository operations, or the cancel message.
        /// </summary>
        public string ResultError;
        /// <summary>
        /// Every repository a repository export reached, including the one where it stopped;
        /// RemoveBundlesfromExistingRepo walks this list.
        /// </summary>
        public List<IRepository> newrepolist = new List<IRepository>();
        /// <summary>
        /// Bundles that were added successfully, across all destination repositories; rollback
        /// matches them by name.
        /// </summary>
        List<IBundle> m_bundlesadded = new List<IBundle>();
        /// <summary>
        /// Nothing in this class clears the flag, so once SetCancel runs, every later repository
        /// export on this instance stops before its first bundle.
        /// </summary>
        public bool m_bcancel;

        /// <summary>
        /// Set by the CurrentProgress setter, or directly by ExportToISO.
        /// </summary>
        private IProgress currentProgress;
        int progressRate;
        private int stepMax;

        /// <summary>
        /// Built by ExtractDriversFull; it keeps the previous run's report, or null, when that
        /// method returns before building one.
        /// </summary>
        IReport driverPackReport;

        public object ParentWindow;

        /// <summary>
        /// TotalCompleted is set to 1 whatever the result. The totalSteps set here is replaced
        /// inside ExportToExistingRepositoryAlt by bundles times repositories, and any exception is
        /// logged and yields false.
        /// </summary>
        public bool ExportToExistingRepositories(List<IRepository> lstDestinationRepositories, List<IBundle> lstBundles, ref Int32 TotalCompleted)
        {
            TotalCompleted = 1;
            totalSteps = lstBundles.Count;
            currentMessage = "Adding bundle to existing repositories...";
            bool success = false;

            try
            {
                success = ExportToExistingRepositoryAlt(lstDestinationRepositories, lstBundles);
            }
            catch (Exception ex)
            {
                RollingLog.RollingTrace.TraceError("Error importing bundles: \n" + ex);
            }
            // Forcing stepNum to totalSteps makes progress read as finished even after a failure
            // or a cancel.
            stepNum = totalSteps;
            currentMessage = "Operation complete.";
            return success;
        }


        public bool ExportToNewRepository(List<IBundle> lstBundles, string strName, string strLocation, string strDescription)
        {
            currentMessage = "Adding bundles to New repository...";
            totalSteps = lstBundles.Count;
            // A failed repository creation ends the export before any bundle is added.
            bool success = RepositoryOperations.CreateNewRepository(ref NewResultrepository,
                    strName, strLocation, strDescription, new List<IBundle>() , null, ref ResultError);
            if (!success)
            {
                stepNum = totalSteps;
                currentMessage = "Operation complete.";
                return false;
            }

            // The new repository becomes the only destination; nothing here deletes it if adding
            // the bundles fails.
            List<IRepository> lstimporttos = new List<IRepository>();
            lstimporttos.Add(NewResultrepository);
            try
            {
                success =  ExportToExistingRepositoryAlt(lstimporttos, lstBundles);
            }
            catch(Exception ex)
            {
                // Reset because success still holds true from the repository creation.
                success = false;
                RollingLog.RollingTrace.TraceError("Error importing bundles: \n" + ex);
            }
            stepNum = totalSteps;
            currentMessage = "Operation complete.";
            return success;
        }

        /// <summary>
        /// Adds the bundles one at a time to each destination repository, stopping at the first
        /// failure or on cancel; what was added is kept for RemoveBundlesfromExistingRepo.
        /// </summary>
        private bool ExportToExistingRepositoryAlt(List<IRepository> lstDestinationRepositories, List<IBundle> lstBundles)
        {
            stepNum = 0;
            // The cast to long makes the multiplication 64-bit; for example, 3 bundles and 2
            // repositories give 6 steps.
            totalSteps = (long)lstBundles.Count * lstDestinationRepositories.Count;
            foreach (IRepository repository in lstDestinationRepositories)
            {
                // The repository is recorded before its first bundle is tried, so a rollback also
                // visits a repository where nothing was added.
                newrepolist.Add(repository);
                foreach (IBundle bundle in lstBundles)
                {
                    // Cancel is checked before each bundle; bundles already added stay until
                    // RemoveBundlesfromExistingRepo takes them out.
                    if (m_bcancel)
                    {
                        ResultError = "Export bundles to repository canceled.";
                        return false;
                    }
                    currentMessage = string.Format("Adding bundle {0} ...", bundle.Name);
                    // Adding one bundle per call means that on failure m_bundlesadded holds
                    // exactly the bundles that went in; ResultError is filled by the call.
                    if (!RepositoryOperations.AddBundlesToRepository(new List<IBundle> { bundle }, repository, ref ResultError))
                    {
                        return false;
                    }
                    m_bundlesadded.Add(bundle);
                    stepNum++;
                }
                // A repository is queued for refresh only after all its bundles succeed; the early
                // returns skip this step.
                RepositoriesToRefresh.AddRepository(repository);
                ChangedRepositories.AddRepository(repository);
            }
            return true;
        }


        /// <summary>
        /// Rollback: each recorded repository is reloaded by name, its bundles are listed, and each
        /// one whose name matches an entry in m_bundlesadded is removed. The method stops at the
        /// first FAILURE, setting ResultError, and repositories already handled stay changed.
        /// Matching is by name only, so any bundle with a matching name is removed.
        /// </summary>
        public bool RemoveBundlesfromExistingRepo()
        {
            currentMessage = "Cancelling operation...";

            IController repositoryMgr = RepositoryManager.Utilities.Utility.CreateController();
            IRepository repository;
            ISearch search = null;
            repositoryMgr.CreateSearch(ref search);
            string strMessage = "";
            foreach (var addedRepository in newrepolist)
            {
                repository = LoadedRepositories.GetRepository(addedRepository.Name);
                var bundles = new List<IBundle>();
                BundleOperations.GetBundlesForRepository("", repository, ref bundles, ref strMessage);
                var bundlestoDelete = bundles.Join(m_bundlesadded, bundle => bundle.Name, bundle1 => bundle1.Name,
                                                   (bundle, bundle1) => bundle).ToList();
                foreach (IBundle bundleToDelete in bundlestoDelete)
                {
                    IStatus s=repositoryMgr.RemoveBundleFromRepository(bundleToDelete, repository);
                    if (s.Status == eStatus.FAILURE)
                    {
                        ResultError = "Failure to cancel operation";
                        return false;
                    }
                }
                RepositoriesToRefresh.AddRepository(repository);
                ChangedRepositories.AddRepository(repository);
                RepositoryManager.Utilities.RepositoriesToRefresh.AddRepository(repository);
            }
            return true;

        }

        public string RollingMessage
        {
            // The same text is returned whatever operation is running.
            get { return "Adding bundles ..."; }
        }


        /// <summary>
        /// A null or empty path gives false with a message. Bundles whose OSType is "any" in any
        /// letter case are removed from the caller's own list, so the caller sees the shorter list
        /// afterwards.
        /// </summary>
        public bool ExportToSuuDirectory(string strISOPath, List<IBundle> bundles, ref string strError)
        {
            if (!string.IsNullOrEmpty(strISOPath))
            {
                if (bundles.Any(b => b.OSType.ToLower() == "any"))
                {
                    // The loop walks a copy because removing items from a List while enumerating
                    // it throws InvalidOperationException.
                    IBundle[] tempBundleArray = new IBundle[bundles.Count];
                    bundles.CopyTo(tempBundleArray);
                    foreach (IBundle bundle in tempBundleArray)
                    {
                        if (bundle.OSType.ToLower() == "any")
                        {
                            bundles.Remove(bundle);
                        }
                    }
                }
                // This receiver is passed as the reporter so that SuuCreator can update progress
                // and check for cancel.
                return SuuCreator.CreateSUUDirectory(strISOPath, bundles, RepositoryManager.Utilities.Utility.CreateController(), ref strError, (Progress)null, this);
            }
            else
            {
                strError = "Please provide a valid destination folder name";
                return false;
            }
        }


        /// <summary>
        /// Uses the same "any" filtering as ExportToSuuDirectory, and the ISO is written to the
        /// file name built by GetSuuIsoName.
        /// </summary>
        public bool ExportToSuuIso(string strISOPath, List<IBundle> bundles, ref string strError)
        {
            if (!string.IsNullOrEmpty(strISOPath))
            {
                if (bundles.Any(b => b.OSType.ToLower() == "any"))
                {
                    IBundle[] tempBundleArray = new IBundle[bundles.Count];
                    bundles.CopyTo(tempBundleArray);
                    foreach (IBundle bundle in tempBundleArray)
                    {
                        if (bundle.OSType.ToLower() == "any")
                        {
                            bundles.Remove(bundle);
                        }
                    }
                }
                return SuuCreator.CreateSUUISO(GetSuuIsoName(strISOPath), bundles, RepositoryManager.Utilities.Utility.CreateController(), ref strError, this);
            }
            else
            {
                strError = "Please provide a valid destination folder name";
                return false;
            }
        }


        /// <summary>
        /// Builds a new repository from selectedBundles at the source repository's location on a
        /// worker thread and polls it once per second. It then creates the Linux ISO from
        /// importData.NewRepository as that object stands after the worker ends.
        /// </summary>
        public bool ExportToISO(string strCustomBundleScript, BRIVOVOUtilities.enumCustomScript enumCustomBundleScript, string strISOPath, IRepository repository, List<IBundle> selectedBundles, ref string strError)
        {
            if (!string.IsNullOrEmpty(strISOPath))
            {
                IRepository result = null;
                RepositoryReceiver repositoryReceiver = new RepositoryReceiver();
                ImportData importData = new ImportData
                {
                    OsFilter = OperatingSystemFilter.WINDOWSANDLINUX,
                    NewRepository = result,
                    Location = repository.Location,
                    Name = "",
                    Description = "",
                    SelectedBundles = selectedBundles,
                    AdditionalComponents = false
                };
                Thread thread = new Thread(() =>
                {
                    repositoryReceiver.CreateNewRepositoryExec(importData);
                });
                thread.Start();

                // Update progress bar while downloading
                progressRate = 0;
                // Every second, the receiver's Message is formatted with Completed as {0} and
                // Total as {1}, and a pending cancel is passed on to the worker.
                while (thread.IsAlive)
                {
                    // Sleep to allow some downloads
                    Thread.Sleep(1000);

                    currentMessage = string.Format(repositoryReceiver.Message, repositoryReceiver.Completed,
                                                 repositoryReceiver.Total);
                    // Scaling Total by 4 makes this phase fill a quarter of the bar: with Total
                    // 10, totalSteps is 40, and 10 completed items show 25%.
                    totalSteps = repositoryReceiver.Total * 4;
                    stepNum = repositoryReceiver.Completed;
                    if (m_bcancel)
                        repositoryReceiver.ShouldCancel = true;
                }

                // The total adds two steps per component for the ISO phase; for example, Total 10
                // with 15 components gives 40. Assigning the field directly skips the
                // CurrentProgress setter, so the message and counters are left as they are.
                currentProgress = new Progress
                {
                    Total = repositoryReceiver.Total + (2 * NumberComponents(selectedBundles)),
                    Completed = stepNum
                };
                
                return LinuxIsoCreator.CreateLinuxISO(strCustomBundleScript, enumCustomBundleScript, strISOPath, importData.NewRepository, RepositoryManager.Utilities.Utility.CreateController(),ref strError, this);
            }
            else
            {
                strError = "Please provide a valid destination folder name";
                return false;
            }
        }


        /// <summary>
        /// Only bundles whose OSType is "windows" in any letter case are exported. The number of
        /// components the filtered search finds is the expected count, and the number
        /// ExportDriversExec returns decides the outcome: all of them means success, none means
        /// failure, and some means a warning.
        /// </summary>
        public bool ExtractDriversFull(string strFolderPath, List<IBundle> lstBundles, ref List<IComponent> lstComponentsFailed, ref string strMessage)
        {
            // The caller's list is replaced with a new list, not filled in place.
            lstComponentsFailed = new List<IComponent>();
            List<IComponent> lstResults = new List<IComponent>();
            List<IComponent> lstDriverComponents = new List<IComponent>();
            SearchFilters searchFilters = new SearchFilters();
            List<IBundle> win32Bundles = lstBundles.Where(bundle => bundle.OSType.ToLower() == "windows").ToList();
            ReleaseType filterRelease = new ReleaseType(true, false, false, false, false);
            searchFilters.AddFilter(filterRelease);
            if (!ComponentOperations.GetComponentsForBundles(searchFilters, win32Bundles, ref lstDriverComponents,
                                                             ref strMessage))
            {
                return false;
            }

            if (lstDriverComponents.Count == 0)
            {
                driverPackReport = new SimpleReport();
                driverPackReport.Title = "Export Driver Packs";
                // This body counts all selected bundles, while the later report counts only the
                // Windows ones.
                driverPackReport.Body = string.Format("Driver pack folder: {0}\nNumber of bundles: {1}\nNumber of components: {2}", strFolderPath, lstBundles.Count, lstDriverComponents.Count);
                driverPackReport.StatusIcon = SimpleReport.STATUS_ICON_FAILURE;
                strMessage = "Export Unsuccessful - No drivers with INF/SYS files found in the selected bundle(s)...";
                driverPackReport.StatusMessage = strMessage;
                return false;
            }

            ImportExportReceiver receiver = new ImportExportReceiver { ParentWindow = ParentWindow };

            // Passing this receiver lets the export report progress through it and check for
            // cancel.
            IStatus status = receiver.ExportDriversExec(strFolderPath, win32Bundles, ref lstResults, this);

            driverPackReport = new SimpleReport();
            driverPackReport.Title = "Export Driver Packs";
            driverPackReport.Body = string.Format("Driver pack folder: {0}\nNumber of bundles: {1}\nNumber of components: {2}", strFolderPath, win32Bundles.Count, lstResults.Count);

            // success
            if (lstDriverComponents.Count == lstResults.Count)
            {
                driverPackReport.StatusIcon = SimpleReport.STATUS_ICON_SUCCESS;
                strMessage =  "Drivers extracted successfully...";
                driverPackReport.StatusMessage = strMessage;
                return true;
            }
            // failure
            if (lstResults.Count == 0)
            {
                driverPackReport.StatusIcon = SimpleReport.STATUS_ICON_FAILURE;
                // With no folder path, the message from the export status is shown instead.
                if (string.IsNullOrEmpty(strFolderPath))
                {
                    strMessage = status.Message;
                }
                else
                {
                    strMessage = "Export Unsuccessful - No drivers with INF/SYS files found in the selected bundle(s)...";
                }
                driverPackReport.StatusMessage = strMessage;
                lstComponentsFailed.AddRange(lstDriverComponents);
                return false;
            }
            // partial success
            driverPackReport.StatusIcon = SimpleReport.STATUS_ICON_WARNING;
            strMessage = "Drivers extracted successfully with warnings...";
            driverPackReport.StatusMessage = strMessage;
            // A component counts as exported when lstResults.Contains finds it by Equals. For
            // example, 5 found and 3 exported leaves 2 failed, and their file names are appended
            // to the body, one per line.
            lstComponentsFailed.AddRange(from component in lstDriverComponents where !lstResults.Contains(component) select component);

            string strFailure = lstComponentsFailed.Aggregate("", (current, component) => current + ("\n" + component.FileName));
            driverPackReport.Body += strFailure;
            return true;
        }


        public IReport GetDriverPackReport()
        {
            return driverPackReport;
        }


        private static int NumberComponents(List<IBundle> bundles)
        {
            // Each item is converted through TypeConverter.ArbitraryCast to the concrete Bundle
            // type to reach its Components.
            var mybundle = bundles.ConvertAll(TypeConverter.ArbitraryCast<IBundle, Bundle>());
            return mybundle.Sum(bundle => bundle.Components.Count);
        }

        /// <summary>
        /// Gets the ISO path for SUU creation
        /// </summary>
        /// <param name="targetPath">User entered path for SUU ISO</param>
        /// <returns>The full path of the SUU ISO image inside the target folder</returns>
        public static string GetSuuIsoName(string targetPath)
        {
            // For example, "C:\out" becomes "C:\out\SuuImage.iso" on Windows. A path that already
            // ends in a separator gets a second one.
            return string.Format("{0}{1}{2}", targetPath, Path.DirectorySeparatorChar, "SuuImage.iso");
        }

        #region IAdvancedCommandReporter Members

        public string CurrentMessage
        {
            get 
            {
                return currentMessage;
            }
        }

        public long TotalSteps
        {
            get { return totalSteps; }
        }

        public long StepNum
        {
            get
            {
                int offset = 0;

                return stepNum + offset;
            }
        }
        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool SetCancel()
        {
            currentMessage = "Cancelling...";
            m_bcancel = true;
            return m_bcancel;
        }

        /// <summary>
        /// Gets whether or not the command should cancel
        /// </summary>
        /// <returns>TRUE if command should cancel, false otherwise</returns>
        public bool ShouldCancel()
        {
            return m_bcancel;
        }

        public IProgress CurrentProgress
        {
            get
            {
                return currentProgress;
            }
            set
            {
                // The value must not be null, because its Message is read right away. Copying it
                // into the fields lets CurrentMessage, StepNum and TotalSteps show what the
                // external creators report.
                currentProgress = value;

                currentMessage = currentProgress.Message;
                stepNum = currentProgress.Completed;
                totalSteps = currentProgress.Total;
            }
        }

        public int ProgressRate
        {
            get { return progressRate; }
            set 
            {
                progressRate = value;
            }
                
        }

        public int StepMax { get => stepMax; set => stepMax = value; }

        /// <summary>
        /// Always false; no alternate action is offered.
        /// </summary>
        public bool ShouldAltAction()
        {
            return false;
        }

        #endregion
    }
}
