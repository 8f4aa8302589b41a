/*
 * Makes the wizard's source repository path the default repository, first confirming that it can
 * be read when a reload is requested. A repository already in the loaded list is used as is.
 * Otherwise a please-wait dialog checks it with IsLoad set to false, and an error or a cancel
 * shows a message and returns false. On success the path and repository name are stored in
 * Utility, and then the next rule, if any, runs.
 */
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMDataModels;
using QuabeDor.Dialogs;
using System;
using ControlLibrary.Controls.Dialog;
using System.Windows;
using RMCoreLibrary.RMCore;

namespace RMCoreLibrary.CreationWizard.Rules
{
  public class SetDefaultRepositoryRule : IRmCoreRule
  {
    private SourceRepositoryDataModel sourceRepositoryDataModel;
    private IRmCoreRule nextRule;
    private readonly CreationWizardModelManager cwModelManager;

    public SetDefaultRepositoryRule()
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
      // Without a reload request nothing is checked or stored and true is returned, so the
      // existing default settings stay as they are.
      if (!this.sourceRepositoryDataModel.ReloadRepository)
        return true;

      bool bFtpRepository = this.sourceRepositoryDataModel.RepositoryPath.ToLower().StartsWith("ftp");
      if (bFtpRepository)
      {
        // Check network connection
        if (!CheckConnectionUtility.CheckConnection(string.Empty))
          return false;
      }

      // This value is replaced through IsLoaded's out parameter before it is used.
      IRepository rmRepository = this.sourceRepositoryDataModel.SourceRepository;

      if (!LoadedRepositories.IsLoaded("", this.sourceRepositoryDataModel.RepositoryPath, out rmRepository))
      {
        var vm = new LoadPleaseWaitViewModel(this.sourceRepositoryDataModel.RepositoryPath, ref rmRepository, bFtpRepository, CheckConnectionUtility.CheckConnection(this.sourceRepositoryDataModel.RepositoryPath)) { IsLoad = false };
        var dialog = new PleaseWaitDialog(vm);
        var result = dialog.ShowDialog() ?? false;
        if (result)
        {
          if (rmRepository == null || string.IsNullOrEmpty(rmRepository.Location))
          {
            Torritix_MessageBox.Show(string.Format("Error checking repository.\n{0}", vm.LastErrorMessage), "Default Repository", MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
          }
        }
        else
        {
          Torritix_MessageBox.Show("Checking repository is cancelled. Default Repository will not be set.", "Default Repository", MessageBoxButton.OK, MessageBoxImage.Warning);
          return false;
        }
      }

      Utility.DefaultRepositoryPath = this.sourceRepositoryDataModel.RepositoryPath;
      // The name comes from the instance in the loaded list or from the repository produced by the
      // dialog.
      Utility.DefaultRepositoryName = rmRepository.Name;
      
      return true;
    }
  }
}
