/*
 * Builds one ComponentUpdater per ComponentDM for the plain add scenario. Each updater carries
 * only the destination repository and the source component, and gets a single
 * AddComponentRepositoryAction. No destination component or bundles are looked up, so a component
 * already in the repository is skipped by that action rather than replaced.
 */
using System.Collections.Generic;
using RMDataModels;
using Interfaces.Applications.Objects;

namespace RMCoreLibrary.Updater.Updater
{
    internal class AddComponentUpdaterFactory : UpdaterFactory 
    {
        public AddComponentUpdaterFactory(IList<ComponentDM> updateComponents, IRepository destRepository)
            : base(updateComponents,destRepository)
        {
        }

        public override IList<ComponentUpdater> GetComponentUpdaters()
        {
            IList<ComponentUpdater> updaters = new List<ComponentUpdater>();

            foreach (var component in updateComponents)
            {
                var updaterParams = new ComponentUpdaterParams
                {
                    DestRepository = destRepository, 
                    SourceComponent = component.Component,
                    ComponentDm = component,
                };

                var updater = new ComponentUpdater(updaterParams);

                // Always add missing component to repositories
                AddAddRepositoryAction(updater);

                updaters.Add(updater);
            }
            return updaters;
        }

    }
}
