/*
 * Puts the source component into the destination repository unless a component with the same file
 * name is already there, recording lookup or add failures as Errors on the shared list.
 */
using System.Collections.Generic;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RMCoreLibrary.Updater.Updater
{
    internal class AddComponentRepositoryAction : IUpdateAction
    {
        public bool RunAction(ComponentUpdaterParams componentUpdaterParams)
        {
            string message = null;
            List<IComponent> componentsList = null;
            
            // Check if the component already exists in the repository
            var succeeded = ComponentOperations.GetComponentsForRepository(componentUpdaterParams.SourceComponent.FileName, componentUpdaterParams.DestRepository, ref componentsList, ref message);
            // A successful lookup with no matches falls through to the add below.
            if (succeeded)
            {
                if (componentsList.Count > 0)
                {
                    return true; // Component already exists nothing to do - continue on
                }
            }
            else
            {
                // The lookup's message becomes the error text, and the step stops without trying
                // to add.
                var updateError = new UpdateActionError
                {
                    ComponentName = componentUpdaterParams.SourceComponent.FileName,
                    ErrorLevel = UpdateErrorLevel.Error,
                    ErrorMessage = message
                };
                componentUpdaterParams.Errors.Add(updateError);
                return false;
            }

            // The same message variable is reused for the add, so the text reported on failure is
            // whatever the add left in it.
            succeeded = RepositoryOperations.AddComponentToRepository(componentUpdaterParams.SourceComponent, componentUpdaterParams.DestRepository, ref message);
            if (!succeeded)
            {
                var updateError = new UpdateActionError
                    {
                        ComponentName = componentUpdaterParams.SourceComponent.FileName,
                        ErrorLevel = UpdateErrorLevel.Error,
                        ErrorMessage = message
                    };
                componentUpdaterParams.Errors.Add(updateError);
                return false;
            }
            return true;
        }

    }
}
