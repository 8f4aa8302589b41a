using System.Collections.Generic;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMDataModels;
using RMDataModels.UpdaterDataModels;

namespace RMCoreLibrary.Updater.Updater
{
    /// <summary>
    /// A <see cref="ComponentUpdater"/> factory to prepare source to destination component updaters for the update process
    /// </summary>
    internal class NewVersionUpdaterFactory : UpdaterFactory
    {
        /// <summary>
        /// Each entry pairs a source file name with a destination file name. The entry's status
        /// flags are set here when its destination cannot be found.
        /// </summary>
        IList<UpdateVersionComponentInfo> updateVersionComponents;
        readonly IRepository sourceRepository;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="updateComponents"><see cref="ComponentDM"/> components to update</param>
        /// <param name="destRepository">Destination Repository</param>
        /// <param name="updateVersionComponents"><para>Update version component update info.  Additional Data Model holding more data versus</para>
        /// <see cref="updateComponents"/> component for the update proccess.</param>
        /// <param name="sourceRepository">Location containing the source components.</param>
        public NewVersionUpdaterFactory(IList<ComponentDM> updateComponents, IRepository destRepository, IList<UpdateVersionComponentInfo> updateVersionComponents, IRepository sourceRepository)
            : base(updateComponents, destRepository)
        {
            this.updateVersionComponents = updateVersionComponents;
            this.sourceRepository = sourceRepository;
        }

        /// <summary>
        /// Creates <see cref="ComponentUpdater"/> list for the update proccess.
        /// </summary>
        /// <returns>ComponentUpdater list</returns>
        public override IList<ComponentUpdater> GetComponentUpdaters()
        {
            IList<ComponentUpdater> result = new List<ComponentUpdater>();
            
            // Each ComponentUpdater will have the same BundlesPriorToUpdate of both the source component to update and the removed one.
            foreach (var c in updateVersionComponents)
            {
                // Retrieves components to independently update on their own.
                // 'Source' is where update information comes FROM
                // 'Dest' is where update is currently located TO BE REMOVED and REPLACED with 'Source'
                var destComponent = GetDestComponent(c.DestinationFileName);
                // Null unless exactly one match is found, and it is stored without a check. The
                // missing-destination branch below then names the listed source file instead.
                var sourceComponent = GetSourceComponent(c.SourceFileName);
                ComponentUpdater componentUpdater = null; 

                // If destComponent doesn't exists, there is nothing to upgrade version upgrade
                if (destComponent != null)
                {
                    // Establishes parameter values to used down the ComponentUpdater chain of events.
                    componentUpdater = new ComponentUpdater(new ComponentUpdaterParams
                    {
                        DestRepository = destRepository,
                        DestComponent = destComponent,
                        SourceComponent = sourceComponent,
                        DestBundles = GetDestBundles(destComponent),
                        ComponentInfo = c,
                        DeletedComponent = new ComponentDM(destComponent.FileName, destComponent.Urgency, destComponent.UpdateType, destComponent.Version, destComponent.Date, destComponent.ReleaseID)
                    });

                    // The order of actions matters. The source is added to the repository and
                    // bundles first, then the destination is backed up, and only then removed from
                    // bundles and the repository. The remove action depends on the backup having
                    // already run.
                    AddAddRepositoryAction(componentUpdater);
                    AddAddBundlesAction(componentUpdater);
                    AddBackupAction(componentUpdater);
                    AddRemoveFromBundlesAction(componentUpdater);
                    AddRemoveFromRepositoryAction(componentUpdater);
                }
                else
                {
                    // Updater will not be able to determine what to do.  There is a chance that the file was removed
                    // all together from destination repository.  Collector may have detected this if user changed version
                    // using the Property Editor without selecting the original component to REMOVE
                    c.IsSuccessful = false;
                    // The entry is marked as finished, unsuccessful and unselected, and no actions
                    // are attached. The Warning added below places it in the report's failure
                    // group.
                    c.IsCompleted = true;
                    c.IsSelected = false;
                    componentUpdater = new ComponentUpdater(new ComponentUpdaterParams
                    {
                        DestRepository = destRepository,
                        SourceComponent = sourceComponent,
                        ComponentInfo = c
                    });
                    
                    componentUpdater.ActionErrors.Add(new UpdateActionError
                    {
                        ComponentName = sourceComponent != null ? sourceComponent.FileName : c.SourceFileName,
                        ErrorLevel = UpdateErrorLevel.Warning,
                        ErrorMessage = "Component to update no longer exists in Destination Repository. "
                    });
                }
        
                result.Add(componentUpdater);
            }
        
            return result;
        }

        /// <summary>
        /// Determine Component to be used as SourceComponent
        /// </summary>
        /// <returns>IComponent</returns>
        private IComponent GetSourceComponent(string sourceComponentFileName)
        {
            List<IComponent> iComponents = null;
            string errorMessage = null;
            //  Provides us with the component to update to.
            ComponentOperations.GetComponentsForRepository(
                    sourceComponentFileName,
                    sourceRepository, 
                    ref iComponents, ref errorMessage);
        
            // Zero matches and several matches are both treated as not found.
            if (iComponents != null && iComponents.Count == 1)
            {
                return iComponents[0];
            }
            
            return null;
        }

        /// <summary>
        /// Determine Component to be used as DestComponent
        /// </summary>
        /// <returns>IComponent</returns>
        private IComponent GetDestComponent(string destComponentFileName)
        {
            List<IComponent> iComponents = null;
            string errorMessage = null;
            //  Provides us with the component removed from the dest repo to eventually backup
            ComponentOperations.GetComponentsForRepository(
                    destComponentFileName,
                    destRepository, 
                    ref iComponents, ref errorMessage);
        
            if (iComponents != null && iComponents.Count == 1)
            {
                return iComponents[0];
            }
            
            return null;
        }
    }
}
