/*
 * Base for the factories that turn a list of ComponentDM items into ComponentUpdaters for one
 * destination repository. Each subclass decides its scenario in GetComponentUpdaters. Each
 * protected helper appends one new action instance to an updater. The order in which a subclass
 * calls the helpers is the order RunActions executes the actions.
 */
using System.Collections.Generic;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMDataModels;

namespace RMCoreLibrary.Updater.Updater
{
    internal abstract class UpdaterFactory
    {
        protected IList<ComponentDM> updateComponents;
        protected IRepository destRepository;

        protected UpdaterFactory(IList<ComponentDM> updateComponents, IRepository destRepository)
        {
            this.updateComponents = updateComponents;
            this.destRepository = destRepository;
        }

        public abstract IList<ComponentUpdater> GetComponentUpdaters();

        /// <summary>
        /// Returns the bundles that currently contain the component. The lookup's success flag and
        /// message are dropped, so a failed lookup can yield null, which AddComponentBundleAction
        /// then reports as an error.
        /// </summary>
        protected IList<IBundle> GetDestBundles(IComponent component)
        {
            List<IBundle> bundlesList = null;
            var componentsList = new List<IComponent> { component };
            string message = null;
            ComponentOperations.GetBundlesForComponents(componentsList, ref bundlesList, ref message);
            return bundlesList;
        }

        protected void AddBackupAction(ComponentUpdater componentUpdater)
        {
            // Each helper adds a fresh instance, so calling one twice queues that action twice.
            componentUpdater.UpdateActions.Add(new BackupComponentFileAction());
        }

        protected void AddRemoveFromBundlesAction(ComponentUpdater componentUpdater)
        {
            componentUpdater.UpdateActions.Add(new RemoveComponentBundleAction());
        }

        protected void AddRemoveFromRepositoryAction(ComponentUpdater componentUpdater)
        {
            componentUpdater.UpdateActions.Add(new RemoveComponentRepositoryAction());
        }

        protected void AddAddRepositoryAction(ComponentUpdater componentUpdater)
        {
            componentUpdater.UpdateActions.Add(new AddComponentRepositoryAction());
        }

        protected void AddAddBundlesAction(ComponentUpdater componentUpdater)
        {
            componentUpdater.UpdateActions.Add(new AddComponentBundleAction());
        }
    }
}
