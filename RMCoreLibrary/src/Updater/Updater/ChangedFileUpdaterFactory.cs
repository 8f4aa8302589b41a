/*
 * Builds updaters that replace existing components in the destination repository with changed
 * versions from the source. For each ComponentDM it looks up the single destination component with
 * the same file name and that component's current bundles. It then queues removal from those
 * bundles, removal from the repository, re-adding the source component, and re-adding it to the
 * captured bundles. The bundle list is read while the factory runs, before any action executes, so
 * the last step can restore memberships the first step removes. A component without exactly one
 * match is marked finished and failed at once, and its updater gets a warning and no actions.
 */
using System.Collections.Generic;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMDataModels;

namespace RMCoreLibrary.Updater.Updater
{
    internal class ChangedFileUpdaterFactory : UpdaterFactory 
    {
        private readonly IRepository sourceRepository;
        public ChangedFileUpdaterFactory(IList<ComponentDM> updateComponents, IRepository destRepository, IRepository sourceRepository)
            : base(updateComponents, destRepository)
        {
            this.sourceRepository = sourceRepository;
        }

        public override IList<ComponentUpdater> GetComponentUpdaters()
        {
            IList<ComponentUpdater> updaters = new List<ComponentUpdater>();

            foreach (var component in updateComponents)
            {
                // Null when the destination holds no match, more than one, or the lookup fails.
                var destComponent = GetDestComponent(component.Component);
                ComponentUpdater updater = null;
                if (destComponent != null)
                {
                    var updaterParams = new ComponentUpdaterParams
                    {
                        DestRepository = destRepository,
                        DestComponent = destComponent, 
                        DestBundles = GetDestBundles(destComponent), 
                        SourceComponent = component.Component,
                        ComponentDm = component
                    };
                    updater = new ComponentUpdater(updaterParams);
                    // This order removes the bundle links before the component itself, and
                    // restores them only after the component is back in the repository.
                    AddRemoveFromBundlesAction(updater);
                    AddRemoveFromRepositoryAction(updater);
                    AddAddRepositoryAction(updater);
                    AddAddBundlesAction(updater);
                }
                else
                {
                    // Mark it as not selected and as failed set the message that it no longer exist in the dest and mark it as unable to complete
                    component.IsSuccessful = false;
                    // These flags are set here because this updater gets no actions to set them.
                    component.IsCompleted = true;
                    component.IsSelected = false;

                    var updaterParams = new ComponentUpdaterParams
                    {
                        DestRepository = destRepository,
                        SourceComponent = component.Component,
                        ComponentDm = component
                    };
                    updater = new ComponentUpdater(updaterParams);
                    // The warning goes into the updater's own ActionErrors list, not the params'
                    // Errors list.
                    updater.ActionErrors.Add(new UpdateActionError
                        {
                            ComponentName = component.FileName,
                            ErrorLevel = UpdateErrorLevel.Warning,
                            ErrorMessage = "Component to update no longer exists in Destination Repository. "
                        });
                }
                updaters.Add(updater);
            }
            return updaters;
        }

        /// <summary>
        /// Returns the source repository's component with the same file name only if exactly one is
        /// found; otherwise null.
        /// </summary>
        private IComponent GetSourceComponent(IComponent destComponent)
        {
            List<IComponent> componentsList = null;
            string message = null;
            // The call's success flag is not checked; a failed lookup shows only as a null list or
            // a count other than one, which leads to null.
            ComponentOperations.GetComponentsForRepository(destComponent.FileName, sourceRepository, ref componentsList, ref message);
            if (componentsList != null && componentsList.Count == 1)
                return componentsList[0];
            return null;
        }
        private IComponent GetDestComponent(IComponent sourceComponent)
        {
            List<IComponent> componentsList = null;
            string message = null;
            ComponentOperations.GetComponentsForRepository(sourceComponent.FileName, destRepository, ref componentsList, ref message);
            if (componentsList != null && componentsList.Count == 1)
                return componentsList[0];
            return null;
        }
    }
}
