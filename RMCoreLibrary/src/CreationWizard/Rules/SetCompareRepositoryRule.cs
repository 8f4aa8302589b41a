/*
 * Stores the wizard's chosen source repository path and auto-check setting in the shared Utility
 * settings, then runs the next rule in the chain. When the path changes, or auto-check is switched
 * on, it clears the source catalog update and checks it again through shared events. An empty path
 * stops the chain with false.
 */
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using System;
using RMDataModels;
using RMCoreLibrary.RMCore;

namespace RMCoreLibrary.CreationWizard.Rules
{
  public class SetCompareRepositoryRule : IRmCoreRule
  {
    private SourceRepositoryDataModel sourceRepositoryDataModel;
    private IRmCoreRule nextRule;
    private readonly CreationWizardModelManager cwModelManager;

    public SetCompareRepositoryRule()
    {
      this.cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
    }

    #region IRmCoreRule Members

    public IRmCoreRule NextRule
    {
      get { return nextRule; }
      set { nextRule = value; }
    }

    public bool Execute()
    {
      this.sourceRepositoryDataModel = cwModelManager.GetSourceRepositoryDataModel();
      // Return false if no repository path is provided.
      if (String.IsNullOrEmpty(this.sourceRepositoryDataModel.RepositoryPath))
        return false;

      // If a repository needed to get loaded, load it.
      if (!LoadRepository())
        return false;

      bool rtnStatus = true;
      if (nextRule != null)
      {
        rtnStatus = nextRule.Execute();
      }

      return rtnStatus;
    }

    #endregion

    private bool LoadRepository()
    {
      // Set source repository
      bool isSameRepository = (string.Compare(Utility.SourceRepositoryPath, this.sourceRepositoryDataModel.RepositoryPath, StringComparison.InvariantCultureIgnoreCase) == 0);
      // Paths are compared without regard to case, so a change in letter case alone is neither
      // saved nor treated as a new repository.
      if (!isSameRepository)
        Utility.SourceRepositoryPath = this.sourceRepositoryDataModel.RepositoryPath;

      // Update auto check for source repository
      bool isSameAutoCheckSetting = (string.Compare(Utility.IsAutoCheckSourceRepo, this.sourceRepositoryDataModel.IsAutoCheckSourceRepo.ToString(), StringComparison.InvariantCultureIgnoreCase) == 0);

      // The setting is stored as the text of the bool, "True" or "False", and compared without
      // regard to case.
      if (!isSameAutoCheckSetting)
        Utility.IsAutoCheckSourceRepo = this.sourceRepositoryDataModel.IsAutoCheckSourceRepo.ToString();

      // Re-check source repository only if source repository changed or if auto check got enabled.
      if (!isSameRepository || (!isSameAutoCheckSetting && this.sourceRepositoryDataModel.IsAutoCheckSourceRepo))
      {
        // Clear is raised before check, and both run only under the condition above; turning
        // auto-check off just saves the setting.
        SharedEvents.SourceCatalogUpdateClear(null, null);
        SharedEvents.SourceCatalogUpdateCheck(null, null);
      }

      return true;
    }
  }
}
