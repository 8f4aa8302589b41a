/*
 * Runs edit commands on repositories and bundles. Each public method ending in Exec casts its
 * interface arguments to the concrete Objects types, makes one change and returns a CommandStatus.
 * The casts throw InvalidCastException for other implementations, so callers must pass Objects
 * instances. Copying components into a bundle is the longest path. It validates the components,
 * imports any component the repository lacks by file name, adds it to the bundle, drops components
 * reported as MinVersionNotFound, and resets the repository data. Callers read the last validation
 * report and the last created repository afterwards through the two read-only properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using Objects = RepositoryController.Objects;
using RMDataServiceLibrary.DataServiceAPI;
using RollingLog;
using Utilities;

namespace RepositoryController.Receivers
{
    public class RepositoryActionReceiver
    {
        /// <summary>
        /// Assigned only by ValidateComponentsAsBundleExec. After CopyComponentsToBundleExec it
        /// holds the report from the second, merged validation run, not the report returned through
        /// the caller's ref argument.
        /// </summary>
        private IBundleValidation resultValidation;
        private IAdvancedSupport advancedSupport;

        public IAdvancedSupport AdvancedSupport
        {
            get { return advancedSupport; }
            set { advancedSupport = value; }
        }

        /// <summary>
        /// Assigned only by CreateEmptyRepositoryExec, and assigned even when that call reports
        /// Failure.
        /// </summary>
        public IRepository resultRepository;
        public IRepository ResultRepository
        {
            get { return resultRepository; }
        }

        /// <summary>
        /// Passed to the data service when a repository is created, so it must be set before
        /// CreateEmptyRepositoryExec is called.
        /// </summary>
        public RepoCode RepositoryRepoCode;
        

        public IBundleValidation ResultValidation
        {
            get { return resultValidation; }
        }


        public IStatus AddComponentToRepositoryExec(IComponent component, IRepository destinationRepo)
        {
            Objects::Repository repository = (Objects::Repository)destinationRepo;
            Objects::Component comp = (Objects::Component)component;
            // Turns the boolean from the repository import into a status; false gives Failure with
            // a fixed message.
            IStatus result = (!ImportComponent(comp, repository))
                                 ? new Objects::CommandStatus(eStatus.Failure, "Problem importing component")
                                 : new Objects::CommandStatus(eStatus.Success);
            return result;
        }

        private static bool ImportComponent(Objects::Component component, Objects::Repository m_repository)
        {
            return m_repository.ImportComponent(component);
        }

        /// <summary>
        /// The flag is handed unchanged to Repository.ImportBundle. The status starts as Failure
        /// and becomes Success only when the import returns true.
        /// </summary>
        public IStatus AddExistingBundleToRepositoryExec(IBundle bundle, IRepository destinationRepo, bool bCreateNewBundleIdOnImport)
        {
            Objects::Repository repository = (Objects::Repository)destinationRepo;
            Objects::Bundle mbundle = (Objects::Bundle)bundle;
            IStatus result = new Objects::CommandStatus(eStatus.Failure, "Problem importing bundle");
            bool success = ImportBundle(mbundle, repository, bCreateNewBundleIdOnImport);
            if (success)
            {
                result = new Objects::CommandStatus(eStatus.Success);
            }
            return result;
        }

        private static bool ImportBundle(Objects::Bundle bundle, Objects::Repository destinationRepo, bool bCreateNewBundleIdOnImport)
        {
            return destinationRepo.ImportBundle(bundle, bCreateNewBundleIdOnImport);
        }

        public IStatus AddOperatingSystemsToBundleExec(IBundle bundleToModify, List<IOperatingSystem> lstOperatingSystemsToAdd)
        {
            Objects::Bundle bundle = (Objects::Bundle)bundleToModify;
            // The bundle receives a new list holding the same elements, so the caller's list
            // object is not the one handed to it.
            List<IOperatingSystem> lstTempOsToAdd = new List<IOperatingSystem>(lstOperatingSystemsToAdd);
            bundle.AddOperatingSystems(lstTempOsToAdd);
            return new Objects::CommandStatus(eStatus.Success);
        }

        public IStatus AddPlatformsToBundleExec(IBundle bundleToModify, List<IPlatform> lstPlatformsToAdd)
        {            
            Objects::Bundle bundle = (Objects::Bundle)bundleToModify;
            List<IPlatform> lstTempPlatformsToAdd = new List<IPlatform>(lstPlatformsToAdd);
            bundle.AddPlatforms(lstTempPlatformsToAdd);
            return new Objects::CommandStatus(eStatus.Success);
        }
   
        /// <summary>
        /// Always returns Success, whatever the validation finds; the findings travel back only
        /// through result and the resultValidation field.
        /// </summary>
        public IStatus ValidateComponentsAsBundleExec(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation result)
        {
            List<Objects::Component> mlstComponents = lstComponents.ConvertAll(TypeConverter.ArbitraryCast<IComponent, Objects::Component>());
            // Uses as, not a cast, so a bundle of another type arrives as null here instead of
            // throwing.
            Objects::Bundle mbundle = bundle as Objects::Bundle;
            int softwareCount = 0;
            BundleValidationUtilities.ValidateComponentsAgainstBundle(mlstComponents, mbundle, ref result, ref softwareCount);

            resultValidation = result;
            return new Objects::CommandStatus(eStatus.Success);
        }

    
        /// <summary>
        /// Validates the caller's components into result, then gathers the components already in
        /// the bundle by searching it with a default SearchObject. It appends each caller component
        /// not yet present and validates the merged set into a local report. That second run only
        /// updates resultValidation.
        /// </summary>
        private void CopyComponentsToBundleInit(ref List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation result)
        {
            ValidateComponentsAsBundleExec(lstComponents, bundle, ref result);

            List<IComponent> lstFilteredComponents = new List<IComponent>();
            SearchReceiver searcher = new SearchReceiver();
            List<IBundle> lstBundles = new List<IBundle> { bundle};
            Objects::SearchObject searchObject = new Objects::SearchObject();
            searcher.SearchBundlesForComponentsExec(searchObject, lstBundles, ref lstFilteredComponents);

            foreach (IComponent elem in lstComponents)
            {
                Objects::Component component = elem as Objects::Component;
                // Keeps the merged list free of duplicates: a bundle holding A and B plus caller
                // components B and C gives A, B, C.
                if (lstFilteredComponents != null && !lstFilteredComponents.Contains(component))
                    lstFilteredComponents.Add(component);
            }

            IBundleValidation duplcheckresult = null;
            ValidateComponentsAsBundleExec(lstFilteredComponents, bundle, ref duplcheckresult);
        }


        /// <summary>
        /// With no reporter the operation can never be cancelled.
        /// </summary>
        private static bool ShouldCancel(IAdvancedCommandReporter comReporter)
        {
            return comReporter != null && comReporter.ShouldCancel();
        }

        private static void UpdateProgress(IAdvancedCommandReporter comReporter, String message, long completed, long total)
        {
            if (comReporter == null) return;
            comReporter.CurrentProgress = new Objects::Progress
            {
                Message = message,
                Completed = completed,
                Total = total
            };
        }

        private static IProgress GetProgress(IAdvancedCommandReporter comReporter)
        {
            if (comReporter == null)
                return null;
            return comReporter.CurrentProgress;
        }


        public IStatus CopyComponentsToBundleExec(List<IComponent> lstComponents, IBundle bundle,
            ref IBundleValidation result, IAdvancedCommandReporter commandReporter)
        {
            // Must run first, because result is filled here and then drives both IsValidToCopy and
            // RemoveAllOldVersions below.
            CopyComponentsToBundleInit(ref lstComponents, bundle, ref result);
            List<Objects::Component> mlstComponents = lstComponents.ConvertAll(TypeConverter.ArbitraryCast<IComponent, Objects::Component>());
            Objects::Bundle mbundle = (Objects::Bundle)bundle; 
            long completed = 0;

            Objects::Repository repository = mbundle.Repository;
            foreach (Objects::Component component in mlstComponents)
            {
                //Test for the cancel command
                if (ShouldCancel(commandReporter))
                {
                    RollingTrace.TraceInformation("Insert component into bundle has been canceled");
                    // Returning here skips RemoveAllOldVersions and SetData, so components already
                    // inserted stay in the bundle.
                    return new Objects::CommandStatus(eStatus.Cancelled,
                                                      "Insert component into bundle has been canceled.");
                }
                // Components named anywhere in the validation report are skipped but still counted
                // for progress.
                if (IsValidToCopy(component, result))
                {
                    InsertComponentIntoBundle(component, mbundle);
                }
                ++completed;

                IProgress progress = GetProgress(commandReporter);
                if (progress != null)
                {
                    // The message counts only this call's components, while Completed advances the
                    // reporter's own counter by one and keeps its Total. For example, a reporter
                    // at 10 of 50, on the third of 4 components, shows "Components (3 / 4)" with
                    // 11 of 50.
                    String message = String.Format("Components ({0} / {1})", completed, mlstComponents.Count);
                    UpdateProgress(commandReporter, message, progress.Completed + 1, progress.Total);
                }
            }
            // Uses the report from validating the caller's list, not the merged one.
            RemoveAllOldVersions(mbundle, result);
            // Replaces the repository data with a copy of its own current data set.
            repository.SetData(repository.GetDataSetCopy());
            return new Objects::CommandStatus(eStatus.Success);
        }



        /// <summary>
        /// Removes from the bundle every component listed under MinVersionNotFound; when the report
        /// has no such key, nothing changes.
        /// </summary>
        private static void RemoveAllOldVersions(Objects::Bundle bundle, IBundleValidation report)
        {
            if (report.ValidationResults.ContainsKey(eValidationState.MinVersionNotFound))
            {
                List<IComponent> lstErrors = report.ValidationResults[eValidationState.MinVersionNotFound];
                foreach (IComponent elem in lstErrors)
                {
                    bundle.RemoveComponent(elem);
                }
            }
        }

        /// <summary>
        /// Looks the component up by FileName, so the bundle receives the repository's matching
        /// instance, which may differ from the object passed in. A missing component is imported
        /// and looked up again; if it is still absent, an exception stops the whole copy loop.
        /// </summary>
        private static void InsertComponentIntoBundle(Objects::Component component, Objects::Bundle bundle)
        {
            Objects::Repository repository = bundle.Repository;
            String strFileName = component.FileName;

            IComponent foundComponent = FindComponentByName(strFileName, repository);
            if (foundComponent == null)
            {
                repository.ImportComponent(component);
                foundComponent = FindComponentByName(strFileName, repository);
                if (foundComponent == null)
                {
                    throw new Exception("Failed to import component");
                }
            }
            bundle.AddComponent(foundComponent);
        }

        private static IComponent FindComponentByName(string strFileName, Objects::Repository repository)
        {
            ICollection<IComponent> lstComponents = repository.Components;
            // Returns the first component whose FileName is exactly equal (ordinal,
            // case-sensitive), or null when none matches.
            return lstComponents.FirstOrDefault(currentComponent => currentComponent.FileName == strFileName);
        }
        

        /// <summary>
        /// True only when the component appears in none of the report's lists, whatever state each
        /// list is filed under. An empty report lets every component through.
        /// </summary>
        private static bool IsValidToCopy(Objects::Component component, IBundleValidation report)
        {
            Dictionary<eValidationState, List<IComponent>> dicReport = report.ValidationResults;
            return dicReport.Keys.Select(state => dicReport[state])
                .All(lstErrorComponents => !lstErrorComponents.Contains(component));
        }

        public IStatus ClearLocationExec(ref IRepository repository)
        {
            Objects::Repository mrepository = (Objects::Repository)repository;
            // Clears the location to an empty string rather than null.
            mrepository.Location = "";
            return new Objects::CommandStatus(eStatus.Success);
        }

        public IStatus CreateEmptyRepositoryExec(IRepository repository, string m_strRepoName)
        {
            DataServiceApi datasvcapi = DataServiceApi.Instance;
            // The repository is created in the data service before its data set is built. If the
            // data set comes back null, the service-side repository still exists, and
            // resultRepository still points to a repository with no data set.
            Guid m_guidRepoID = datasvcapi.CreateRepository(m_strRepoName, RepositoryRepoCode);

            Objects::Repository mrepository = new Objects::Repository(m_guidRepoID);
            IStatus result = new Objects::CommandStatus(eStatus.Failure, "problem creating empty repository");
            System.Data.DataSet ds = RepositoryControllerUtilities.CreateNewEmptyRepositoryDataSet(m_strRepoName, m_guidRepoID);
            if (ds != null)
            {
                mrepository.SetData(ds);
                result = new Objects::CommandStatus(eStatus.Success);
            }
            resultRepository = mrepository;
            return result;
        }

        public IStatus DeleteComponentFromRepositoryExec(IComponent component, IRepository repository)
        {
            Objects::Component comp = (Objects::Component)component;
            Objects::Repository mrepository = (Objects::Repository)repository;
            // Passed by ref, so the repository may replace the local reference. The status is
            // Success regardless.
            mrepository.RemoveComponent(ref comp);
            IStatus result = new Objects::CommandStatus(eStatus.Success);
            return result;
        }

        public IStatus RemoveBundleFromRepositoryExec(IBundle bundle, IRepository repository)
        {
            Objects::Bundle mbundle = (Objects::Bundle)bundle;
            Objects::Repository mrepository = (Objects::Repository)repository;
            mrepository.RemoveBundle(ref mbundle);
            return new Objects::CommandStatus(eStatus.Success);
        }

        public IStatus RemoveComponentFromBundleExec(IComponent m_component, IBundle bundle)
        {
            Objects::Bundle mbundle = (Objects::Bundle)bundle;
            // Removes the component object as passed; no cast to a concrete component type is
            // made.
            mbundle.RemoveComponent(m_component);
            return new Objects::CommandStatus(eStatus.Success);
        }

        public IStatus RemoveOperatingSystemsFromBundleExec(IBundle bundleToModify, List<IOperatingSystem> lstOperatingSystemsToRemove)
        {
            Objects::Bundle bundle = (Objects::Bundle)bundleToModify; 
            // Unlike adding, the caller's own list is handed to the bundle.
            bundle.RemoveOperatingSystems(lstOperatingSystemsToRemove);
            return new Objects::CommandStatus(eStatus.Success);
        }

        public IStatus RemovePlatformsFromBundleExec(IBundle bundleToModify, List<IPlatform> lstPlatformsToRemove)
        {
            Objects::Bundle bundle = (Objects::Bundle)bundleToModify;
            bundle.RemovePlatforms(lstPlatformsToRemove);
            return new Objects::CommandStatus(eStatus.Success);
        }

        public IStatus UpdateBundleIDExec(string m_strNewBundleID, ref IBundle bundle)
        {
            Objects::Bundle mbundle = (Objects::Bundle)bundle;
            IStatus result = new Objects::CommandStatus(eStatus.Success);
            Objects::Repository repository = mbundle.Repository;
            // Uniqueness is checked only within the bundle's own repository. On a clash the ID
            // stays unchanged and Failure is returned.
            if (RepositoryControllerUtilities.IsIDUnique(m_strNewBundleID, repository))
            {
                mbundle.ID = m_strNewBundleID;
            }
            else
            {
                result = new Objects::CommandStatus(eStatus.Failure, "BundleID not unique in Repository");
            }
            return result;
        }
    }
}
