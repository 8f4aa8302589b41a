/*
 * Runs as one link in a chain of rules. When the shared summary model asks for a save and holds a
 * created repository, the rule asks the user for a target file and saves through a please-wait
 * dialog. It then copies inventory collector files next to the saved repository, updates the
 * changed and loaded repository lists, and shows a report. The next rule, if one is set, runs
 * afterwards regardless of the save result.
 */
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RMDataModels;
using RepositoryController.Objects;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuabeDor.Dialogs;
using RepositoryManager.Utilities;
using RMCoreLibrary.RMCore;
using System.Collections.Generic;

namespace RMCoreLibrary.CreationWizard.Rules
{
  class SaveRepositoryRule : IRmCoreRule
  {
    private IRmCoreRule nextRule;
    public SummaryDataModel dmodel;

    #region IRmCoreRule Members

    public bool Execute()
    {
      bool result = true;
      SummaryDataModel summaryDataModel = ModelManager.Instance.GetCreationWizardModelManager().GetSummaryDataModel();
      if (summaryDataModel.SaveRepository)
      {
        IRepository repository = summaryDataModel.CreatedRepository;

        if (repository != null)
        {
          result = this.SaveRepository(repository);
        }
      }

      if (nextRule != null)
      {
        // The next rule's result overwrites this rule's, so when a next rule exists a failed or
        // cancelled save neither stops the chain nor shows in the return value.
        result = nextRule.Execute();
      }

      return result;
    }

    public IRmCoreRule NextRule
    {
      get { return this.nextRule; }
      set { this.nextRule = value; }
    }

    #endregion

    private bool SaveRepository(IRepository repository)
    {
      try
      {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.FileName = "Catalog";
        saveFileDialog.Filter = "Xml Files (*.xml)|*.xml|Cab Files (*.cab)|*.cab";
        string path = string.Empty;

        saveFileDialog.Title = string.Format("Where would you like to save: {0}", Utility.GetRepositoryName(repository));
        // Cancelling the file dialog ends the save with false before any other work is done.
        if (saveFileDialog.ShowDialog() == DialogResult.OK)
          path = GetValidSaveFilename(saveFileDialog);
        else
          return false;

        Repository repositoryImpl = (Repository)repository;
        // The connection check runs only when the base location or the first component path starts
        // with "ftp.". The base location is lowered first, but the component path is compared as
        // written.
        if ((!string.IsNullOrEmpty(repository.BaseLocation) && repository.BaseLocation.ToLower().StartsWith("ftp."))
            || (repositoryImpl.Components != null && repositoryImpl.Components.Count > 0 && repositoryImpl.Components.First().FullPath.StartsWith("ftp.")))
        {
          // Check network connection
          if (!CheckConnectionUtility.CheckConnection(string.Empty))
            return false;
        }
        IController controller = Utility.CreateController();
        IDownloadManager downloadManager = null;
        SavePleaseWaitViewModel savePleaseWaitVM = new SavePleaseWaitViewModel(path, repository, ref downloadManager);
        PleaseWaitDialog pleaseWaitDialog = new PleaseWaitDialog(savePleaseWaitVM);
        savePleaseWaitVM.ParentWindow = pleaseWaitDialog;
        // A null dialog result counts as success here, unlike the file dialog, where anything but
        // OK cancels.
        bool success = pleaseWaitDialog.ShowDialog() ?? true;
        if (success)
        {
          // Get all the inventory files from the imsorg to repository
          if (!savePleaseWaitVM.ErrorSet)
          {
            List<IInventoryComponent> invcomponents = null;
            controller.GetInventoryCollectorData(repository, ref invcomponents);
            // Inventory files go into the folder that contains the repository location,
            // overwriting any files with the same name.
            var parentFolder = new DirectoryInfo(repository.Location).Parent.FullName;
            foreach (var component in invcomponents)
            {
              var file = parentFolder + "\\" + Path.GetFileName(component.FullPath);
              File.Copy(component.FullPath, file, true);
            }
          }

          //Remove repository from changed list
          if (ChangedRepositories.IsChangedRepository(repository))
            ChangedRepositories.RemoveRepository(repository);

          //Remove if this repository is in the view.
          if (LoadedRepositories.IsLoaded(repository.Name, repository.Location, out repository))
          {
            // repository now holds the instance returned through IsLoaded's out parameter. The
            // shared remove event fires only when that repository has the same name as the
            // selected one.
            if (LoadedRepositories.SelectedRepository.Name == repository.Name)
              SharedEvents.RemoveRepository();
          }

          PleaseWaitReportDialog reportDialog = new PleaseWaitReportDialog(savePleaseWaitVM);
          reportDialog.ShowDialog();
        }

        return success;
      }
      catch (Exception e)
      {
        // Any exception, including one from the cast to Repository or from a file copy, is logged
        // and turns into false.
        RollingLog.RollingTrace.TraceError("Save repository failed with error: " + e.Message);
      }
      return false;
    }

    ///////////////////////////////////////////////////////////////////////////////////
    // 
    //  This function appends the file extension (based on the currently selected entry
    //  in the Filetype combobox) to the end of the save filename, if it is not already present.
    //
    ///////////////////////////////////////////////////////////////////////////////////
    private string GetValidSaveFilename(SaveFileDialog dlgSaveFile)
    {
      string path = dlgSaveFile.FileName;
      // Filter entries alternate between label and pattern, so FilterIndex 2 selects element 3,
      // "*.cab", and removing its first character gives ".cab". On any failure the chosen name is
      // returned unchanged.
      try
      {
        //Split out our file extension from the Filter property
        string[] Filters = dlgSaveFile.Filter.Split(new char[] { '|' });
        //Grab the stored extension from the index
        string fileExtension = Filters[(dlgSaveFile.FilterIndex * 2) - 1].Remove(0, 1);
        //Check if string ends with stored extension
        if (!path.EndsWith(fileExtension, StringComparison.OrdinalIgnoreCase))
          path += fileExtension;
      }
      catch
      {
      }
      return path;
    }
  }
}
