using System.Collections.Generic;
using Interfaces.Applications.Objects;
using RMDataModels;

namespace RMCoreLibrary.Updater.Updater
{
    /// <summary>
    /// A <see cref="ComponentUpdater"/> factory to prepare removal component updaters for the update process
    /// </summary>
    internal class RemoveComponentUpdaterFactory : UpdaterFactory
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="updateComponents"><see cref="ComponentDM"/> components to update</param>
        /// <param name="destRepository">Destination Repository</param>
        public RemoveComponentUpdaterFactory(IList<ComponentDM> updateComponents, IRepository destRepository)
            : base(updateComponents, destRepository)
        {
        }
        
        /// <summary>
        /// Creates <see cref="ComponentUpdater"/> list for the update proccess.
        /// </summary>
        /// <returns>ComponentUpdater list</returns>
        public override IList<ComponentUpdater> GetComponentUpdaters()
        {
            // Removal does not add any source. Each component is backed up, then removed from its
            // bundles, then removed from the repository.
            IList<ComponentUpdater> result = new List<ComponentUpdater>();
            ComponentUpdater componentUpdater;
            
            foreach (var c in updateComponents)
            {
                componentUpdater = new ComponentUpdater(new ComponentUpdaterParams
                {
                    DestRepository = destRepository,
                    DestComponent = c.Component,
                    DestBundles = GetDestBundles(c.Component),
                    DeletedComponent = new ComponentDM(c.FileName, c.Urgency, c.UpdateType, c.Version, c.Date, c.ReleaseID),
                    ComponentDm = c
                });
    
                AddBackupAction(componentUpdater);
                AddRemoveFromBundlesAction(componentUpdater);
                AddRemoveFromRepositoryAction(componentUpdater);
    
                result.Add(componentUpdater);
            }
    
            return result;
        }
    }
}
