/*
 * Loads the source repository chosen in the creation wizard, then passes control to the next rule
 * in the chain. The constructor caches the creation wizard model manager. Execute reads the shared
 * source repository data model and returns false when no repository id is set. Otherwise it builds
 * a Repository object from the id and runs NextRule if one is set.
 */
#region Using Directives

using System;

using RMDataModels;
using RMCoreLibrary.RMCore;

#endregion

namespace RMCoreLibrary.CreationWizard.Rules
{
    public class LoadSourceRepositoryRule : IRmCoreRule
    {
        #region Members

        SourceRepositoryDataModel sourceRepositoryDataModel;

        private IRmCoreRule nextRule;

        private readonly CreationWizardModelManager cwModelManager;

        #endregion

        #region Constructor

        public LoadSourceRepositoryRule()
        {
            cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
        }

        #endregion

        #region Properties

        public IRmCoreRule NextRule
        {
            get { return nextRule; }
            set { nextRule = value; }
        }

        #endregion

        #region Public Methods

        public bool Execute()
        {
            sourceRepositoryDataModel = cwModelManager.GetSourceRepositoryDataModel();

            if (sourceRepositoryDataModel.SourceRepositoryId == Guid.Empty)
                return false;

            if (!LoadRepository()) return false;

            bool success = true;

            if (nextRule != null)
                success = nextRule.Execute();

            return success;
        }

        #endregion

        #region Private Methods

        private bool LoadRepository()
        {
            sourceRepositoryDataModel.SourceRepository = new RepositoryController.Objects.Repository(sourceRepositoryDataModel.SourceRepositoryId);

            // Clears the repository reload request and flags the system data model to reload its
            // models once the new repository is in place.
            cwModelManager.GetSourceRepositoryDataModel().ReloadRepository = false;
            cwModelManager.GetSystemDataModel().ReloadModels = true;

            return true;
        }

        #endregion
    }
}
