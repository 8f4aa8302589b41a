/*
 * Wraps the operations of a controller from Utility.CreateController into static calls that return
 * a bool and pass an error message back through a ref string. Each method makes its own controller
 * and the class keeps no fields, so calls share no state here. Building a new repository follows a
 * fixed order: an empty repository, then bundles, then components one at a time with optional
 * cancel and progress reporting, then optionally unassigned components, and last the inventory
 * collectors from the source repository. Adding bundles or components to an existing repository
 * also ends with that collector step. The query methods chain a search with an OS or platform
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using System.Runtime.InteropServices;
using Interfaces.Applications.Objects;
using System.Linq;
using RepositoryController.Receivers;
using RepositoryController.Objects;
using Utilities.BRIVOVO;
using Interfaces.Applications;

namespace RepositoryManager.Utilities
{
    /// <summary>
    /// Callers get results through ref parameters. A false result usually comes with the controller
    /// status Message in strError, but some paths return false without writing strError, so callers
    /// should check the bool first.
    /// </summary>
    public static class RepositoryOperations
    {
        #region Create Repository

        /// <summary>
        /// Create Empty Repository
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="strName"></param>
        /// <param name="strLocation"></param>
        /// <param name="strDescription"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool CreateEmptyRepository(ref IRepository repository, string strName, string strLocation, string strDescription, ref string strError)
        {
            // The repository is passed by ref, so whatever object the controller assigns is what
            // the caller gets back.
            IController controller = Utility.CreateController();

            // Client mode is passed through from Utility, so the same call serves both modes.
            IStatus status = controller.CreateEmptyRepository(ref repository, strName, Utility.IsClientMode);
            if (status.Status == eStatus.OK)
            {
                // The controller may report OK and still leave the repository null, so the
                // description and location are only set when an object came back.
                if (repository != null)
                {
                    repository.Description = strDescription;
                    // Only null skips this assignment: an empty string is still written, while
                    // null keeps whatever Location the controller gave. Description is assigned
                    // even when it is null.
                    if (strLocation != null)
                        repository.Location = strLocation;
                }
                return true;
            }
            // On failure the repository is left however the controller set it, and nothing else is
            // changed.
            strError = status.Message;
            return false;
        }

        /// <summary>
        /// Collect inventory collectors from the repository holding the bundle then update the inventory collectors in the newly created repository
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="destRepo"></param>
        public static void UpdateInventoryCollectorsBasedOnBundle(IBundle bundle, IRepository destRepo)
        {
            // If the controller finds no repository for the bundle, sourceRepo stays null and is
            // passed on as it is.
            IRepository sourceRepo = null;

            IController controller = Utility.CreateController();
            controller.GetRepositoryForBundle(bundle, ref sourceRepo);

            UpdateInventoryCollectors(sourceRepo, destRepo);
        }

        /// <summary>
        /// Collect inventory collectors from the repository holding the component then update the inventory collectors in the newly created repository
        /// </summary>
        /// <param name="comp"></param>
        /// <param name="destRepo"></param>
        public static void UpdateInventoryCollectorsBasedOnComponent(IComponent comp, IRepository destRepo)
        {
            // Same lookup as the bundle variant, keyed on the component instead.
            IRepository sourceRepo = null;

            IController controller = Utility.CreateController();
            controller.GetRepositoryForComponent(comp, ref sourceRepo);

            UpdateInventoryCollectors(sourceRepo, destRepo);
        }

        /// <summary>
        /// Get inventory collectors defined in a repository and will update the destination repo. 
        /// Only Windows inventory collectors are taken and the operation doesn't allow downgrading their version
        /// </summary>
        /// <param name="sourceRepo">Source Repository</param>
        /// <param name="destRepo">Destination Repository</param>
        public static void UpdateInventoryCollectors(IRepository sourceRepo, IRepository destRepo)
        {
            // The operands are interface-typed, so == compares references. Two different objects
            // for the same repository pass this check and go on to the controller. Returning only
            // skips the case where the very same object is both source and destination.
            if (sourceRepo == destRepo)
            {
                return;
            }
            IController controller = Utility.CreateController();

            List<IInventoryComponent> lstInvColsInSourceRepo = null;
            // The source collectors are fetched first, and the destination is queried only if the
            // source has any. An empty or null source list means no update call is made at all.
            controller.GetInventoryCollectorData(sourceRepo, ref lstInvColsInSourceRepo);

            if (lstInvColsInSourceRepo != null && lstInvColsInSourceRepo.Count > 0)
            {
                List<IInventoryComponent> lstInvColsInDestRepo = null;
                controller.GetInventoryCollectorData(destRepo, ref lstInvColsInDestRepo);

                List<IInventoryComponent> lstInvColsNeedsToBeAdded = new List<IInventoryComponent>();

                foreach (IInventoryComponent sourceInvCol in lstInvColsInSourceRepo)
                {
                    // The OS code is lower-cased before comparing, so "WIN" and "Win" both pass.
                    // Collectors with any other OS code are never copied.
                    if (sourceInvCol.OSCode.ToLower().Equals("win"))
                    {
                        // The lookup compares OS codes exactly and case-sensitively. A source
                        // "Win" does not match a destination "win", so the source collector is
                        // treated as absent there and gets added.
                        IInventoryComponent destInvCol = FindCorrespondingInvCol(sourceInvCol, lstInvColsInDestRepo);

                        // A collector is queued when the destination has none for that OS code, or
                        // when comparing the destination version with the source version returns
                        // -1, taken as the destination being older. Results of 0 or 1 keep the
                        // destination's collector, so an equal or newer one is never replaced.
                        // Example: a destination with no Windows collector gets the source one
                        // added.
                        if (destInvCol == null || RepositoryController.VersioningUtilities.VersionStringCompareTo(destInvCol.VendorVersion, sourceInvCol.VendorVersion).Equals(-1))
                        {
                            lstInvColsNeedsToBeAdded.Add(sourceInvCol);
                        }
                    }
                }
                // This runs whenever the source had collectors, even if nothing was queued, and
                // the list holds the source objects themselves.
                controller.UpdateInventoryCollectors(destRepo, lstInvColsNeedsToBeAdded);
            }
        }

        /// <summary>
        /// Find inv collector from the List based on the OS code
        /// </summary>
        /// <param name="sourceInvCol"></param>
        /// <param name="lstInvCols"></param>
        /// <returns></returns>
        private static IInventoryComponent FindCorrespondingInvCol(IInventoryComponent sourceInvCol, List<IInventoryComponent> lstInvCols)
        {
            // Only the first collector with an equal OS code is returned, and null if there is
            // none. FirstOrDefault throws ArgumentNullException if lstInvCols is null.
            IInventoryComponent invCol = lstInvCols.FirstOrDefault(invCom => invCom.OSCode == sourceInvCol.OSCode);

            return invCol;
        }

        /// <summary>
        /// Create a new repository with the passed components and bundles
        /// </summary>
        /// <param name="sourceRepository"></param>
        /// <param name="newRepository"></param>
        /// <param name="strName"></param>
        /// <param name="strLocation"></param>
        /// <param name="strDescription"></param>
        /// <param name="lstBundles"></param>
        /// <param name="lstComponents"></param>
        /// <param name="bUnAssignedComponents"></param>
        /// <param name="filters"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool CreateNewRepository(IRepository sourceRepository, ref IRepository newRepository, string strName, string strLocation, string strDescription, List<IBundle> lstBundles, List<IComponent> lstComponents, bool bUnAssignedComponents, Filters.SearchFilters filters, ref string strError)
        {
            // Forwards with no reporter, so there is no cancellation and no progress reporting.
            return CreateNewRepository(sourceRepository,ref newRepository, strName,strLocation,strDescription,lstBundles,lstComponents,bUnAssignedComponents,filters,ref strError,null);
        }

        /// <summary>
        /// Create a new repository with the passed components and bundles
        /// </summary>
        /// <param name="newRepository"></param>
        /// <param name="strName"></param>
        /// <param name="strLocation"></param>
        /// <param name="strDescription"></param>
        /// <param name="lstBundles"></param>
        /// <param name="lstComponents"></param>
        /// <param name="bUnAssignedComponents"></param>
        /// <param name="filters"></param>
        /// <param name="strError"></param>
        /// <param name="commandReporter"></param>
        /// <returns></returns>
        public static bool CreateNewRepository(IRepository sourceRepository, ref IRepository newRepository, string strName, string strLocation, string strDescription, List<IBundle> lstBundles, List<IComponent> lstComponents, bool bUnAssignedComponents, Filters.SearchFilters filters, ref string strError, IAdvancedCommandReporter commandReporter)
        {
            // Only components count toward progress; bundles and unassigned components are not in
            // the figures. Example: with 3 components the reporter sees "Components (1 / 3)", then
            // "(2 / 3)", then "(3 / 3)".
            long total = (lstComponents != null) ? lstComponents.Count : 0;
            long completed = 0;
            string description = "Exporting components ...";

            // A cancel requested before any work returns false with strError untouched and nothing
            // created.
            if (ShouldCancel(commandReporter))
            {
                return false;
            }

            // If creation fails, strError already holds the controller message from
            // CreateEmptyRepository and no other step runs.
            if (CreateEmptyRepository(ref newRepository, strName, strLocation, strDescription, ref strError))
            {
                IController controller = Utility.CreateController();

                IStatus status = null;
                // Add bundles first
                if (lstBundles != null && lstBundles.Count > 0)
                {
                    // When the caller gave no source, the repository of the first bundle stands
                    // for all of them. This source is used later for unassigned components and
                    // inventory collectors.
                    if (sourceRepository == null)
                    {
                        controller.GetRepositoryForBundle(lstBundles[0], ref sourceRepository);
                    }
                    // All bundles go in one controller call. A failure here returns before any
                    // components are copied, but the empty repository already created stays.
                    status = controller.AddBundlesToRepository(lstBundles, newRepository);
                    if (status.Status != eStatus.OK)
                    {
                        strError = status.Message;
                        return false;
                    }
                }
                // Copy components individually in order to track progress
                if (lstComponents != null && lstComponents.Count > 0)
                {
                    if (sourceRepository == null)
                    {
                        // This runs only if the bundle step left the source null, so a source
                        // found from the bundles takes priority over one from the components.
                        controller.GetRepositoryForComponent(lstComponents[0], ref sourceRepository);
                    }
                    // Components go through RepositoryActionReceiver one at a time rather than in
                    // one batch, which gives a point between items to check for cancel and report
                    // progress.
                    RepositoryActionReceiver operation = new RepositoryActionReceiver();
                    // It starts as OK so the check after the loop passes when every component
                    // copies.
                    IStatus copyComponentStatus = new CommandStatus(eStatus.OK);
                    foreach (IComponent component in lstComponents)
                    {
                        // A cancel in the middle of the loop returns false without setting
                        // strError. Components already copied stay in the new repository; nothing
                        // is rolled back here.
                        if (ShouldCancel(commandReporter))
                        {
                            return false;
                        }
                        copyComponentStatus = operation.AddComponentToRepositoryExec(component, newRepository);

                        if (copyComponentStatus.Status != eStatus.OK)
                        {
                            // The loop breaks instead of returning so the failure is reported
                            // below with the status message. The failed component is not counted
                            // in completed.
                            break;
                        }
                        completed++;
                        description = string.Format("Components ({0} / {1})", completed, total);
                        // Progress is sent after each successful copy, so completed never exceeds
                        // total.
                        UpdateProgress(commandReporter, description, completed, total);
                    }
                    if (copyComponentStatus.Status != eStatus.OK)
                    {
                        strError = copyComponentStatus.Message;
                        return false;
                    }
                }

                // Add Unassigned Components
                if (bUnAssignedComponents)
                {
                    List<IComponent> lstUnAssocComponent = new List<IComponent>();
                    // Unassigned components are gathered from sourceRepository using the caller's
                    // filters. On failure GetComponents writes its message into strError through
                    // the ref argument, and this method returns false.
                    if (ComponentOperations.GetComponents(filters, sourceRepository, null, ref lstUnAssocComponent, true, ref strError))
                    {
                        status = controller.AddComponentsToRepository(lstUnAssocComponent, newRepository);
                        if (status.Status != eStatus.OK)
                        {
                            strError = status.Message;
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                // This runs last, after all content is in place, and copies newer Windows
                // collectors from the source. It runs even when both lists were empty and
                // sourceRepository is still null.
                UpdateInventoryCollectors(sourceRepository, newRepository);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Create a new repository with the passed components and bundles, but doesn't include the unassigned components
        /// </summary>
        /// <param name="newRepository"></param>
        /// <param name="strName"></param>
        /// <param name="strLocation"></param>
        /// <param name="strDescription"></param>
        /// <param name="lstBundles"></param>
        /// <param name="lstComponents"></param>
        /// <param name="commandReporter"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool CreateNewRepository(ref IRepository newRepository, string strName, string strLocation, string strDescription, List<IBundle> lstBundles, List<IComponent> lstComponents, ref string strError, IAdvancedCommandReporter commandReporter)
        {
            // The source is left null, so it is resolved from the first bundle or component.
            // Unassigned components are off and no filters are used.
            return CreateNewRepository(null, ref newRepository, strName, strLocation, strDescription, lstBundles, lstComponents, false, null, ref strError, commandReporter);
        }

        /// <summary>
        /// Create a new repository with the passed components and bundles, but doesn't include the unassigned components
        /// </summary>
        /// <param name="newRepository"></param>
        /// <param name="strName"></param>
        /// <param name="strLocation"></param>
        /// <param name="strDescription"></param>
        /// <param name="lstBundles"></param>
        /// <param name="lstComponents"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool CreateNewRepository(ref IRepository newRepository, string strName, string strLocation, string strDescription, List<IBundle> lstBundles, List<IComponent> lstComponents, ref string strError)
        {
            // Same defaults as above, routed through the overload without a reporter.
            return CreateNewRepository(null, ref newRepository, strName, strLocation, strDescription, lstBundles, lstComponents, false, null, ref strError);
        }

        #endregion

        #region Add Bundles and Components

        /// <summary>
        /// Add bundle to repository
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="destinationRepository"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool AddBundlesToRepository(List<IBundle> lstBundles, IRepository destinationRepository, ref string strError)
        {
            // All bundles are added in one controller call.
            IController controller = Utility.CreateController();
            IStatus status = null;
            status = controller.AddBundlesToRepository(lstBundles, destinationRepository);
            if (status.Status == eStatus.OK)
            {
                // Collectors are copied only from the repository of the first bundle. lstBundles
                // must not be null because Count is read after the controller call.
                if (destinationRepository != null && lstBundles.Count > 0)
                {
                    UpdateInventoryCollectorsBasedOnBundle(lstBundles[0], destinationRepository);
                }
                return true;
            }
            else
            {
                strError = status.Message;
                return false;
            }
        }

        /// <summary>
        /// Clone bundles in a repository
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="destinationRepository"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool CloneBundlesInRepository(List<IBundle> lstBundles, IRepository destinationRepository, ref string strError)
        {
            IController controller = Utility.CreateController();
            IStatus status = null;
            // On failure this returns false and leaves strError as it was.
            status = controller.CloneBundlesInRepository(lstBundles, destinationRepository);
            if (status.Status == eStatus.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Add Components to repository
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="repository"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool AddComponentsToRepository(List<IComponent> lstComponents, IRepository repository, ref string strError)
        {
            IController controller = Utility.CreateController();

            IStatus status = null;

            // No cancel or progress here; every component goes in one controller call.
            status = controller.AddComponentsToRepository(lstComponents, repository);

            if (status.Status == eStatus.OK)
            {
                // As with bundles, only the first component's repository is used as the collector
                // source.
                if (repository != null && lstComponents.Count > 0)
                {
                    UpdateInventoryCollectorsBasedOnComponent(lstComponents[0], repository);
                }
                return true;
            }
            // The failure path returns false without writing strError.
            return false;
        }

        /// <summary>
        /// Add component to repository
        /// </summary>
        /// <param name="component"></param>
        /// <param name="repository"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool AddComponentToRepository(IComponent component, IRepository repository, ref string strError)
        {
            // Wraps the single component in a list so it also gets the inventory collector update.
            return AddComponentsToRepository(new List<IComponent>() { component }, repository, ref strError);
        }

        /// <summary>
        /// Clone a bundle to another repository
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="destinationRepository"></param>
        /// <param name="strNewName"></param>
        /// <param name="strNewVersion"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool CloneBundleInRepository(IBundle bundle, IRepository destinationRepository, string strNewName, string strNewVersion, ref string strError)
        {
            IController controller = Utility.CreateController();
            IStatus status = null;
            List<IBundle> lstBundles = new List<IBundle>();
            lstBundles.Add(bundle);
            // A one-item list is passed to the same controller call that clones several bundles.
            status = controller.CloneBundlesInRepository(lstBundles, destinationRepository);
            if (status.Status == eStatus.OK)
            {
                return true;
            }
            else
            {
                strError = status.Message;
                return false;
            }

        }

        /// <summary>
        /// Clone a component to another repository
        /// </summary>
        /// <param name="component"></param>
        /// <param name="destinationRepository"></param>
        /// <param name="strNewName"></param>
        /// <param name="strNewVersion"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool CloneComponentInRepository(IComponent component, IRepository destinationRepository, string strNewName, string strNewVersion, ref string strError)
        {
            IController controller = Utility.CreateController();
            IStatus status = null;
            List<IComponent> lstComponents = new List<IComponent>();
            lstComponents.Add(component);
            // This calls the controller's batch add directly, so unlike AddComponentsToRepository
            // it does no inventory collector update.
            status = controller.AddComponentsToRepository(lstComponents, destinationRepository);
            if (status.Status == eStatus.OK)
            {
                return true;
            }
            else
            {
                strError = status.Message;
                return false;
            }
        }

        /// <summary>
        /// Add a new bundle to repository
        /// </summary>
        /// <param name="newBundle"></param>
        /// <param name="destinationRepository"></param>
        /// <param name="strNewName"></param>
        /// <param name="strNewVersion"></param>
        /// <param name="strOSType"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool AddNewBundleToRepository(ref IBundle newBundle, ref IRepository destinationRepository, string strNewName, string strNewVersion, string strOSType, ref string strError)
        {
            IController controller = Utility.CreateController();
            IStatus status = null;

            // The OS type is compared in lower case: "Windows" in any casing makes a Windows
            // bundle and "Linux" makes a Linux bundle. Any other value makes an OS-independent
            // bundle.
            if (strOSType.ToLower() == "windows")
            {
                status = controller.AddNewWindowsBundle(destinationRepository, strNewName, strNewVersion, ref newBundle);
            }
            else if (strOSType.ToLower() == "linux")
            {
                status = controller.AddNewLinuxBundle(destinationRepository, strNewName, strNewVersion, ref newBundle);
            }
            else
            {
                status = controller.AddNewOSIndBundle(destinationRepository, strNewName, strNewVersion, ref newBundle);
            }
            if (status.Status == eStatus.OK)
            {
                // Views showing this repository's bundles are refreshed only after a successful
                // add. They know repositories by database id; a catalog's own releaseID need not
                // be a GUID, and such a repository is in no such view.
                Guid repositoryId;
                if (Guid.TryParse(destinationRepository.ID, out repositoryId))
                {
                    SharedEvents.MyBundlesViewRefresh(repositoryId);
                }
                return true;
            }
            else
            {
                strError = status.Message;
                return false;
            }
        }

        /// <summary>
        /// Imports a component to repository from a file
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="arrDupFileNames"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool ImportComponentToRepository(ref IRepository repository, string[] arrDupFileNames, ref string strError)
        {
            // A null array returns false with strError unchanged.
            if (arrDupFileNames == null)
            {
                return false;
            }

            IController controller = Utility.CreateController();
            IStatus status = null;
            StringBuilder sb = new StringBuilder();
            int fileImportSuccessCount = 0;
            // Each file is imported separately, so one failure does not stop the rest. The
            // repository is passed by ref, so the controller may replace the object between files.
            foreach (string strFileName in arrDupFileNames)
            {
                status = controller.ImportComponent(strFileName, ref repository);
                if (status.Status != eStatus.OK)
                {
                    sb.Append(strFileName);
                    sb.Append("\r\n");
                    // The counter goes up once for each file whose import failed.
                    fileImportSuccessCount++;
                }
            }
            strError = "";
            strError = sb.ToString();
            // Returns true when at least one file imported. Example: with 3 files and 1 failure, 1
            // < 3 gives true, and strError holds that file name followed by CRLF. If all fail, or
            // the array is empty (0 < 0), it returns false.
            return (fileImportSuccessCount < arrDupFileNames.Length);
            
        }

        /// <summary>
        /// Remove Bundles from Repository
        /// </summary>
        /// <param name="lstBundlesToRemove"></param>
        /// <param name="repository"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool RemoveBundlesFromRepository(ref List<IBundle> lstBundlesToRemove, IRepository repository, ref string strError)
        {
            IController controller = Utility.CreateController();
            IStatus status = null;
            List<IBundle> removedBundles = new List<IBundle>();

            // Iterating over a copy lets the loop remove items from the caller's list without
            // breaking the enumerator.
            removedBundles.AddRange(lstBundlesToRemove);

            foreach (IBundle bundle in removedBundles)
            {
                status = controller.RemoveBundleFromRepository(bundle, repository);
                if (status.Status != eStatus.OK)
                {
                    strError = status.Message;
                    return false;
                }
                else
                {
                    // The caller's list ends up holding only the bundles not yet removed. Example:
                    // for [A, B, C] where B fails, A is removed, the list becomes [B, C], and the
                    // method returns false.
                    lstBundlesToRemove.Remove(bundle);
                }
            }

            return true;
        }

        /// <summary>
        ///  Export Repository XML
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="path"></param>
        /// <param name="baseLocation"></param>
        /// <returns></returns>
        public static bool ExportRepositoryXML(IRepository repo, string path, string baseLocation)
        {
            IController controller = Utility.CreateController();
            IStatus status = null;
            // Only success or failure comes back; no message is passed to the caller.
            status = controller.SaveRepositoryXML(path, baseLocation, repo);
            return status.Status == eStatus.OK;
        }

        /// <summary>
        /// Remove list of components from repository
        /// </summary>
        /// <param name="lstComponentsToRemove"></param>
        /// <param name="repository"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool RemoveComponentsFromRepository(List<IComponent> lstComponentsToRemove, IRepository repository, ref string strError)
        {
            // Removal stops at the first failure. Earlier removals stay done, strError comes from
            // the failing call, and the caller's list is not changed.
            foreach (IComponent comp in lstComponentsToRemove)
            {
                if (!RemoveComponentFromRepository(comp, repository, ref strError))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///  Removes component from repository
        /// </summary>
        /// <param name="component"></param>
        /// <param name="repository"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool RemoveComponentFromRepository(IComponent component, IRepository repository, ref string strError)
        {
            IController controller = Utility.CreateController();
            IStatus status = null;
            status = controller.RemoveComponentFromRepository(component, repository);
            if (status.Status != eStatus.OK)
            {
                strError = status.Message;
                return false;
            }
            return true;
        }

        #endregion

        #region Query Repository

        /// <summary>
        /// Gets List of OperatingSystems for the passed repository
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="lstOSes"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetOSesForComponents(IRepository repository, ref List<IOperatingSystem> lstOSes, ref string strError)
        {
            if (repository != null)
            {
                IController controller = Utility.CreateController();

                ISearch mySearch = null;
                IStatus status = controller.CreateSearch(ref mySearch);

                List<IComponent> lstComponents = new List<IComponent>();

                if (status.Status == eStatus.OK)
                {
                    // A ComponentType criterion with an empty value is added before searching.
                    mySearch.Criteria.Add(eSearchCriteria.ComponentType, string.Empty);
                    status = controller.SearchRepositoryForComponents(mySearch, repository, ref lstComponents);
                    if (status.Status == eStatus.OK)
                    {
                        status = controller.GetOSesForComponents(lstComponents, ref lstOSes);
                        if (status.Status == eStatus.OK)
                        {
                            return true;
                        }
                    }
                }
                // strError gets the message of whichever step failed first: CreateSearch, the
                // component search, or the OS lookup.
                strError = status.Message;
                return false;
            }
            else
            {
                strError = "GetOSesForRepository - Null Repository Object Provided";
                return false;
            }
        }

        /// <summary>
        /// List of Systems for the passed repository
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="lstPlatforms"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetSytemsForRepository(IRepository repository, ref List<IPlatform> lstPlatforms, ref string strError)
        {
            if (repository != null)
            {
                List<IComponent> lstComponents = new List<IComponent>();
                List<IBundle> lstBundles = new List<IBundle>();
                List<IPlatform> platformsForBundles = new List<IPlatform>();
                IController controller = Utility.CreateController();

                ISearch mySearch = null;
                IStatus status = controller.CreateSearch(ref mySearch);

                // lstPlatforms is replaced with a new list up front, so anything the caller passed
                // in is dropped. If CreateSearch fails, the list comes back empty.
                lstPlatforms = new List<IPlatform>();

                if (status.Status == eStatus.OK)
                {
                    // get components
                    mySearch.Criteria.Add(eSearchCriteria.ComponentType, string.Empty);
                    status = controller.SearchRepositoryForComponents(mySearch, repository, ref lstComponents);
                    if (status.Status == eStatus.OK)
                    {
                        // Component platforms are written straight into lstPlatforms. This status
                        // is then overwritten by the bundle search, so only the bundle steps
                        // decide the final message.
                        status = controller.GetSystemsForComponents(lstComponents, ref lstPlatforms);
                    }

                    // get bundles
                    status = controller.SearchRepositoryForBundles(mySearch, repository, ref lstBundles);
                    // The bundle search reuses mySearch, including the ComponentType criterion
                    // added above.
                    if (status.Status == eStatus.OK)
                    {
                        status = controller.GetSystemsForBundles(lstBundles, ref platformsForBundles);
                        if (status.Status == eStatus.OK)
                        {
                            // Bundle platforms are merged in using Contains, which relies on the
                            // platform objects' Equals. A platform found for both components and
                            // bundles appears once only if equality recognises it.
                            foreach (IPlatform platform in platformsForBundles)
                            {
                                if (!lstPlatforms.Contains(platform))
                                {
                                    lstPlatforms.Add(platform);
                                }
                            }
                        }
                    }
                }
                // Returns true for any non-null repository, even when a step failed. strError
                // carries the last status message, so callers must check it or the list.
                strError = status.Message;
                return true;
            }
            else
            {
                strError = "GetSytemsForRepository - Null Repository Object Provided";
                return false;
            }
        }

        /// <summary>
        /// List of Systems Available for Bundles for the passed repository
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="lstPlatforms"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetBundleSytemsForRepository(IRepository repository, ref List<IPlatform> lstPlatforms, ref string strError)
        {
            if (repository != null)
            {
                List<IBundle> lstBundles = new List<IBundle>();
                List<IPlatform> platformsForBundles = new List<IPlatform>();
                IController controller = Utility.CreateController();

                ISearch mySearch = null;
                IStatus status = controller.CreateSearch(ref mySearch);

                lstPlatforms = new List<IPlatform>();

                if (status.Status == eStatus.OK)
                {

                    // get bundles
                    status = controller.SearchRepositoryForBundles(mySearch, repository, ref lstBundles);
                    if (status.Status == eStatus.OK)
                    {
                        status = controller.GetSystemsForBundles(lstBundles, ref platformsForBundles);
                        if (status.Status == eStatus.OK)
                        {
                            foreach (IPlatform platform in platformsForBundles)
                            {
                                if (!lstPlatforms.Contains(platform))
                                {
                                    lstPlatforms.Add(platform);
                                }
                            }
                        }
                    }
                }
                // As with the combined query, the result is true for any non-null repository, with
                // the last status message in strError.
                strError = status.Message;
                return true;
            }
            else
            {
                strError = "GetSytemsForRepository - Null Repository Object Provided";
                return false;
            }
        }

        /// <summary>
        ///  List of systems for Components for the passed repository
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="lstPlatforms"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetComponentSytemsForRepository(IRepository repository, ref List<IPlatform> lstPlatforms, ref string strError)
        {
            if (repository != null)
            {
                List<IComponent> lstComponents = new List<IComponent>();
                List<IBundle> lstBundles = new List<IBundle>();
                List<IPlatform> platformsForBundles = new List<IPlatform>();
                IController controller = Utility.CreateController();

                ISearch mySearch = null;
                IStatus status = controller.CreateSearch(ref mySearch);

                lstPlatforms = new List<IPlatform>();

                if (status.Status == eStatus.OK)
                {
                    // get components
                    mySearch.Criteria.Add(eSearchCriteria.ComponentType, string.Empty);
                    status = controller.SearchRepositoryForComponents(mySearch, repository, ref lstComponents);
                    if (status.Status == eStatus.OK)
                    {
                        // Only component platforms are gathered; the controller fills lstPlatforms
                        // directly, with no duplicate check here.
                        status = controller.GetSystemsForComponents(lstComponents, ref lstPlatforms);
                    }
                }
                strError = status.Message;
                // Returns true even when the search or lookup failed; check strError and the list.
                return true;
            }
            else
            {
                strError = "GetSytemsForRepository - Null Repository Object Provided";
                return false;
            }
        }

        #endregion

        #region Helpers

        private static bool ShouldCancel(IAdvancedCommandReporter comReporter)
        {
            // With no reporter, the operation is never cancelled.
            return null != comReporter && comReporter.ShouldCancel();
        }

        private static void UpdateProgress(IAdvancedCommandReporter comReporter, string message, long completed, long total)
        {
            if (null != comReporter)
            {
                // A new Progress object replaces CurrentProgress on each call rather than changing
                // the existing one. Without a reporter the update is dropped.
                comReporter.CurrentProgress = new Progress() { Message = message, Completed = completed, Total = total };
            }
        }

        private static IProgress GetProgress(IAdvancedCommandReporter comReporter)
        {
            // With no reporter there is no progress to read, so this returns null.
            if (null == comReporter)
            {
                return null;
            }

            return comReporter.CurrentProgress;
        }

        #endregion
    }
}
