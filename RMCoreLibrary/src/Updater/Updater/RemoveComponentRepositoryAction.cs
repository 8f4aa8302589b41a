using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RMCoreLibrary.Updater.Updater
{
    internal class RemoveComponentRepositoryAction : IUpdateAction
    {
        /// <summary>
        /// Removes destination component from the destination repositories ICatalog object.  This will be completely removed regardless
        /// of the existence of a backup repository.
        /// </summary>
        /// <param name="componentUpdaterParams">Parameter data needed to perform the tasks</param>
        /// <returns>Passed/failed or Canceled</returns>
        public bool RunAction(ComponentUpdaterParams componentUpdaterParams)
        {
            string errorMessage = null;
            // The return value is always true, so the action chain never stops here. A failure
            // only logs a Warning.
            bool success = RepositoryOperations.RemoveComponentFromRepository(componentUpdaterParams.DestComponent, componentUpdaterParams.DestRepository, ref errorMessage);
            
            /**
             * Ignore the fact that the component was removed.  We only care about components that are missing.  However,
             * null the 'DeleteComponent' to avoid the restore from taking place.  Backup action is done before remove
             * action.
             */
            
            if (!success && !string.IsNullOrEmpty(errorMessage))
            {
                // DeletedComponent is cleared so that no restore is attempted for a component the
                // repository still holds.
                componentUpdaterParams.DeletedComponent = null;
                
                componentUpdaterParams.Errors.Add(new UpdateActionError
                {
                    ComponentName = componentUpdaterParams.DestComponent.FileName,
                    ErrorLevel = UpdateErrorLevel.Warning,
                    ErrorMessage = errorMessage
                });
            }
            
            return true;
        }
    }
}
