using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMDataModels.UpdaterDataModels;

namespace RMCoreLibrary.Updater.Updater
{
    internal class RemoveComponentBundleAction : IUpdateAction
    {
        /// <summary>
        /// Removes destination component from the destination bundles that contain it.
        /// </summary>
        /// <param name="componentUpdaterParams">Parameter data needed to perform the tasks</param>
        /// <returns>Passed/failed or Canceled</returns>
        public bool RunAction(ComponentUpdaterParams componentUpdaterParams)
        {
            List<IComponent> toRemove = new List<IComponent> { componentUpdaterParams.DestComponent };
            string errorMessage = null;
            // Removes only DestComponent, and only from the bundles that were captured when the
            // updater was built.
            bool success = BundleOperations.RemoveComponentsFromBundles(toRemove, componentUpdaterParams.DestBundles.ToList(), ref errorMessage);
            
            // Special Chalk case, really.  After adding component to new bundle, we try to remove component from bundle
            // That comes back with no error message and success is false.  If success='False' but no error message - canceled
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = "Canceled";
            }
            
            if (!success && !string.IsNullOrEmpty(errorMessage))
            {
                componentUpdaterParams.Errors.Add(new UpdateActionError
                {
                    ComponentName = componentUpdaterParams.DestComponent.FileName,
                    ErrorLevel = UpdateErrorLevel.Warning,
                    ErrorMessage = errorMessage
                });
                return false;
            }
            
            return true;
        }
    }
}
