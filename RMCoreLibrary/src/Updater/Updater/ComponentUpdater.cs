/*
 * Runs an ordered list of update actions for one component against one destination repository and
 * records the outcome on the component's view data. Factories build it from a
 * ComponentUpdaterParams and append actions through UpdateActions. RunActions hands the same
 * params object to each action, so all actions share its Errors list and its source, destination
 * and bundle values. After the run, ComponentDm, or ComponentInfo when there is no ComponentDm, is
 * flagged completed with the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications.Objects;
using RMDataServiceLibrary.RMDatabase;

namespace RMCoreLibrary.Updater.Updater
{
    public class ComponentUpdater
    {
        private readonly IList<IUpdateAction> updateActions;
        private readonly IComponent sourceComponent;
        private readonly IComponent destComponent;
        private readonly IComponent deletedComponent;
        private readonly IList<IBundle> destBundles;
        private readonly IRepository destRepository;
        private readonly ComponentUpdaterParams componentUpdaterParams;
        /// <summary>
        /// Starts as its own empty list that a factory may add to directly; RunActions swaps in the
        /// params' Errors list only after an action fails.
        /// </summary>
        private IList<UpdateActionError> actionErrors;

        public ComponentUpdater(ComponentUpdaterParams componentUpdaterParams)
        {
            this.componentUpdaterParams = componentUpdaterParams;
            actionErrors = new List<UpdateActionError>();
            updateActions = new List<IUpdateAction>();
            sourceComponent = componentUpdaterParams.SourceComponent;
            destRepository = componentUpdaterParams.DestRepository;
            destBundles = componentUpdaterParams.DestBundles;
            destComponent = componentUpdaterParams.DestComponent;
            deletedComponent = componentUpdaterParams.DeletedComponent;
        }
        /// <summary>
        /// Run the action functions that were added previously based on the scenario being used, when a step fails to be completed
        ///     errors added and executed stop executing steps.
        /// </summary>
        /// <returns>true-(o errors or only informational or warning errors), false - there were major errors</returns>
        public bool RunActions()
        {
            // Stays true when no actions are queued, so an updater without actions reports
            // success.
            bool result = true;
            foreach (var updateAction in updateActions)
            {
                var tempResult = updateAction.RunAction(componentUpdaterParams);
                // Clear the cache once for every repository that we update actions to, instead of within each function.
                RMDatabaseCache.Instance.ResetCache(new Guid(componentUpdaterParams.DestRepository.ID));
                if (!tempResult)
                {
                    actionErrors = componentUpdaterParams.Errors;
                    // The whole shared list is checked, including entries from earlier actions.
                    // E.g. an AddComponentBundleAction that returns false after adding an "Invalid
                    // Platform" Warning stops the loop here with result false.
                    if (componentUpdaterParams.Errors.Where(updateActionError => updateActionError.ErrorLevel == UpdateErrorLevel.Warning || updateActionError.ErrorLevel == UpdateErrorLevel.Error || updateActionError.ErrorLevel == UpdateErrorLevel.Fatal).ToList().Count > 0)
                    {
                        result = false;
                        break;
                    }
                }
                // A failed action whose errors are all below Warning does not stop the loop, but
                // this line still makes the final result false.
                result = result ? tempResult : false;
            }
            CheckErrorResults(result);
            return result;
        }
        private void CheckErrorResults(bool success)
        {
            // ComponentInfo is updated only when no ComponentDm is set, and with neither present
            // nothing is recorded.
            if (componentUpdaterParams.ComponentDm != null)
            {
                componentUpdaterParams.ComponentDm.IsSuccessful = success;
                componentUpdaterParams.ComponentDm.IsCompleted = true;
                // Failed components stay selected and successful ones are deselected.
                componentUpdaterParams.ComponentDm.IsSelected = !success;
            }
            else if (componentUpdaterParams.ComponentInfo != null)
            {
                componentUpdaterParams.ComponentInfo.IsSuccessful = success;
                componentUpdaterParams.ComponentInfo.IsCompleted = true;
                componentUpdaterParams.ComponentInfo.IsSelected = !success;
            }
        }


        #region Properties
        public IComponent SourceComponent
        {
            get { return sourceComponent; }
        }
        public IComponent DestComponent
        {
            get { return destComponent; }
        }
        public IComponent DeletedComponent
        {
            get { return deletedComponent; }
        }

        public IList<IBundle> DestBundles
        {
            get { return destBundles; }
        }

        public IRepository DestRepository
        {
            get { return destRepository; }
        }

        public IList<IUpdateAction> UpdateActions
        {
            get { return updateActions; }
        }

        public IList<UpdateActionError> ActionErrors
        {
            get { return actionErrors; }
        }

        #endregion

    }
}
