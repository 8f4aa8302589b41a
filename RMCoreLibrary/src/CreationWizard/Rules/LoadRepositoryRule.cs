using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMCoreLibrary.RMCore;
using RMDataModels;
using QuabeDor.Dialogs;
using ControlLibrary.Controls.Dialog;
using System;
using System.Windows;

namespace RMCoreLibrary.CreationWizard.Rules
{
  /// <summary>
  /// Chain step that loads the source repository through a wait dialog and registers it as loaded.
  /// The next rule runs only if loading succeeds.
  /// </summary>
  public class LoadRepositoryRule : IRmCoreRule
  {
    private SourceRepositoryDataModel sourceRepositoryDataModel;
    private IRmCoreRule nextRule;
    private readonly CreationWizardModelManager cwModelManager;

    public LoadRepositoryRule()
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
      this.sourceRepositoryDataModel = this.cwModelManager.GetSourceRepositoryDataModel();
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
      // Nothing is loaded unless a reload was requested; this counts as success.
      if (!this.sourceRepositoryDataModel.ReloadRepository)
        return true;

      // This test matches any path that starts with "ftp", not only "ftp.", because the whole path
      // is lowercased first.
      bool bFtpRepository = this.sourceRepositoryDataModel.RepositoryPath.ToLower().StartsWith("ftp");
      if (bFtpRepository)
      {
        // Check network connection
        if (!CheckConnectionUtility.CheckConnection(string.Empty))
          return false;
      }

      // This value is always overwritten by the out parameter of IsLoaded just below.
      IRepository rmRepository = this.sourceRepositoryDataModel.SourceRepository;

      // A repository that is already loaded counts as success; it becomes the source repository
      // and the reload flags are updated as after a new load.
      if (LoadedRepositories.IsLoaded("", this.sourceRepositoryDataModel.RepositoryPath, out rmRepository))
      {
        Torritix_MessageBox.Show("Repository is already loaded!", "Duplicate Repository", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        this.sourceRepositoryDataModel.SourceRepository = rmRepository;
        this.cwModelManager.GetSourceRepositoryDataModel().ReloadRepository = false;
        this.cwModelManager.GetSystemDataModel().ReloadModels = true;
        return true;
      }

      // The second connection check, for the repository path itself, is evaluated once here and
      // passed in as a flag.
      var vm = new LoadPleaseWaitViewModel(this.sourceRepositoryDataModel.RepositoryPath, ref rmRepository, bFtpRepository, CheckConnectionUtility.CheckConnection(this.sourceRepositoryDataModel.RepositoryPath));
      var dialog = new PleaseWaitDialog(vm);
      var result = dialog.ShowDialog() ?? false;
      if (result)
      {
        // A dialog that closes normally can still leave no repository or an empty location; that
        // counts as a load failure.
        if (rmRepository == null || string.IsNullOrEmpty(rmRepository.Location))
        {
          Torritix_MessageBox.Show(string.Format("Error loading repository.\n{0}", vm.LastErrorMessage), "Loading Repository", MessageBoxButton.OK, MessageBoxImage.Error);
          return false;
        }
        else
        {
          //Set source repository if user selects "Source Repository" from "File" menu
          this.sourceRepositoryDataModel.SourceRepository = rmRepository;
          //Add the source repository to the list of "Loaded Repositories"
          if (LoadedRepositories.AddRepository(rmRepository, true))
          {
            //Remove the repository from list of "Changed Repositories"
            ChangedRepositories.RemoveRepository(rmRepository);
          }
        }
      }
      else
      {
        Torritix_MessageBox.Show("Loading repository is canceled", "Load Repository", MessageBoxButton.OK, MessageBoxImage.Warning);
        return false;
      }

      // The reload flag is cleared after a successful new load, and dependent models are marked
      // for reload.
      this.cwModelManager.GetSourceRepositoryDataModel().ReloadRepository = false;
      this.cwModelManager.GetSystemDataModel().ReloadModels = true;

      return true;
    }

  }
}
