/*
 * Finishes repository creation from inventory. It takes the compliant repository produced by the
 * compliance rule and records in the database how that repository was built, for a later refresh.
 * When a summary model is set, it also opens the repository and shows a summary report. The
 * repository comes from VCenterInvDatamodel when UseVcenter is set; otherwise it comes from the
 * OME model, with the generic inventory model as fallback. Repo_Type in the refresh record marks
 * the source: 2 for vCenter, 1 for OME, 0 for a generic inventory file. SaveRepository, with
 * GetValidSaveFilename, exports a repository to a file picked by the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RMCoreLibrary.RMCore;
using RMDataModels;

using System.Windows.Forms;
using System.IO;

using Interfaces.Applications;
using Interfaces.Applications.Objects;

using RepositoryManager.Utilities;
using RepositoryController.Objects;

using System.Xml.Linq;
using QuabeDor.Dialogs;

using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.RMDatabase.Create;
using RollingLog;

namespace RMCoreLibrary.CreationWizard.Rules
{
    public class LoadRepoRule : IRmCoreRule
    {
        private IRmCoreRule nextRule;

        public IRmCoreRule NextRule
        {
            get { return nextRule; }
            set { nextRule = value; }
        }

        /// <summary>
        /// When set, Execute opens the new repository and shows the summary report; when null, only
        /// the refresh record is written.
        /// </summary>
        public SummaryDataModel dmodel;
        public OMEInvDataModel invDatamodel;
        public VCenterInventoryDataModel VCenterInvDatamodel;
        public GenericInventoryDataModel GenInvDataModel;

        /// <summary>
        /// Chooses the vCenter model as the source of the compliant repository; otherwise the OME
        /// model is tried before the generic one.
        /// </summary>
        public bool UseVcenter;


        /// <summary>
        /// Returns false when no compliant repository is found or the refresh record cannot be
        /// written; otherwise true, whatever the next rule returns.
        /// </summary>
        public bool Execute()
        {
            IRepository sourceRepository = null;

            if (UseVcenter)
            {
                sourceRepository = VCenterInvDatamodel?.CompliantRepo;

                if (sourceRepository == null)
                {
                    return false;
                }
            }
            else
            {
                // The OME repository wins when both the OME and generic models hold one, so the
                // refresh record below is also written as OME.
                sourceRepository = invDatamodel?.CompliantRepo;

                if (sourceRepository == null)
                {
                    sourceRepository = GenInvDataModel?.CompliantRepo;
                }

                if (sourceRepository == null)
                {
                    return false;
                }
            }

            //Insert repo details to DB to use it later for repo refresh
            if (sourceRepository != null)
            {
                if (UseVcenter)
                {
                    RepoRefreshCoreModel repoRefreshModel = new RepoRefreshCoreModel();
                    // The record is keyed by the new repository's ID and stores the hosts and the
                    // full inventory XML for a later refresh.
                    repoRefreshModel.Repository_Id = new Guid(sourceRepository.ID);
                    repoRefreshModel.Repo_Type = 2;
                    repoRefreshModel.Host = VCenterInvDatamodel.SpectreHost;
                    repoRefreshModel.VCHost = VCenterInvDatamodel.VCHost;
                    repoRefreshModel.InventoryXML = VCenterInvDatamodel.InvXML.ToString();
                    repoRefreshModel.SourceRepository_ID = new Guid(VCenterInvDatamodel.sourceRepoDataModel.SourceRepository.ID);
                    repoRefreshModel.GetAllDeviceUpdates = VCenterInvDatamodel.GetAllDeviceUpdates;

                    CreateDbRefreshInfo dbRefreshInfo = new CreateDbRefreshInfo();
                    if (!dbRefreshInfo.CreateRepoRefreshInfo(repoRefreshModel))
                    {
                        RollingTrace.TraceError( "Error writing refreshInfo to DB");
                        return false;
                    }
                }
                else if (invDatamodel != null && invDatamodel.CompliantRepo != null)
                {
                    RepoRefreshCoreModel repoRefreshModel = new RepoRefreshCoreModel();
                    repoRefreshModel.Repository_Id = new Guid(sourceRepository.ID);
                    repoRefreshModel.Repo_Type = 1;
                    repoRefreshModel.Host = invDatamodel.OMEHost;
                    repoRefreshModel.VCHost = string.Empty;
                    repoRefreshModel.InventoryXML = invDatamodel.OMEInventoryXML.ToString();
                    repoRefreshModel.SourceRepository_ID = new Guid(invDatamodel.sourceRepoDataModel.SourceRepository.ID);
                    repoRefreshModel.GetAllDeviceUpdates = invDatamodel.GetAllDeviceUpdates;

                    CreateDbRefreshInfo dbRefreshInfo = new CreateDbRefreshInfo();
                    if (!dbRefreshInfo.CreateRepoRefreshInfo(repoRefreshModel))
                    {
                        RollingTrace.TraceError("Error writing refreshInfo to DB");
                        return false;
                    }
                }
                else if(GenInvDataModel != null)
                {
                    try
                    {
                        RepoRefreshCoreModel repoRefreshModel = new RepoRefreshCoreModel();
                        repoRefreshModel.Repository_Id = new Guid(sourceRepository.ID);
                        repoRefreshModel.Repo_Type = 0;
                        // For a generic inventory the Host field holds the inventory file path
                        // rather than a host name.
                        repoRefreshModel.Host = GenInvDataModel.InventoryPath;
                        repoRefreshModel.VCHost = string.Empty;
                        // Failures while building or writing this record are logged and turn into
                        // a false return.
                        repoRefreshModel.InventoryXML = GenInvDataModel.InventoryXML.ToString();
                        repoRefreshModel.SourceRepository_ID = new Guid(GenInvDataModel.sourceRepoDataModel.SourceRepository.ID);
                        repoRefreshModel.GetAllDeviceUpdates = GenInvDataModel.GetAllDeviceUpdates;

                        CreateDbRefreshInfo dbRefreshInfo = new CreateDbRefreshInfo();
                        if (!dbRefreshInfo.CreateRepoRefreshInfo(repoRefreshModel))
                        {
                            RollingTrace.TraceError("Error writing refreshInfo to DB");
                            return false;
                        }
                    }
                    catch(Exception e)
                    {
                        RollingTrace.TraceError("Exception saving Generic inventory refreshInfo to DB: " + e.Message);
                        return false;
                    }
                }

            }

            if (dmodel != null)
            {
                if (sourceRepository != null)
                {
                    // Opens the new repository in the UI before the summary text is built.
                    SharedEvents.OpenRepository(Guid.Parse(sourceRepository.ID));
                }
                String notification = "";
                // For a repository named "R" with 4 bundles and 10 components, the text reads
                // "Repository : R", then "Total New bundles added    : 4" and "Total New
                // components added : 10".
                notification = "Repository : " + sourceRepository.Name + "\n\n";
                notification = notification + "Total New bundles added    : " + ((Repository)sourceRepository).Bundles.Count.ToString() + "\n";
                notification = notification + "Total New components added : " + ((Repository)sourceRepository).Components.Count.ToString() + "\n\n";

                if (VCenterInvDatamodel != null && VCenterInvDatamodel.SpectreHostErrorList != null && VCenterInvDatamodel.SpectreHostErrorList.Count > 0)
                {
                    notification = notification + "List of hosts that failed to get inventory: \n\n";
                    int count = 0;
                    // Each entry holds a host name at index 0 and its error at index 1; with two
                    // failures the list reads "(1) Host: a", its error, "(2) Host: b", its error.
                    foreach(string[] hostDetails in VCenterInvDatamodel.SpectreHostErrorList)
                    {
                        count++;
                        notification = notification + string.Format("({0}) Host: {1}\n", count, hostDetails[0]);
                        notification = notification + string.Format("Error: {0}\n\n", hostDetails[1]);
                    }
                }

                if (VCenterInvDatamodel != null && VCenterInvDatamodel.SpectreHostErrorList != null)
                {
                    // A blank compliance view model is created only to carry the report; the host
                    // error count decides whether the status mentions warnings.
                    DisplayReport(new InvCompliancePleaseWaitViewModel(null, null, string.Empty, string.Empty, string.Empty, false, false), notification, VCenterInvDatamodel.SpectreHostErrorList.Count);
                }
                else
                {
                    // Without a vCenter error list, the count comes from the shared
                    // InvConvertors.InvCompliance host error list.
                    DisplayReport(new InvCompliancePleaseWaitViewModel(null, null, string.Empty, string.Empty, string.Empty, false, false), notification, 
                                  InvConvertors.InvCompliance.HostErrorlist.Count);
                }

                // Refreshes the repository list so the new repository appears.
                SharedEvents.MyRepositoriesRefresh(null, null);
            }

            // The next rule's result is ignored; this rule returns true once the report is done.
            if (nextRule != null)
            {
                nextRule.Execute();
            }
            return true;
        }

        /// <summary>
        /// Appends the extension of the selected filter when the name lacks it. Filter parts
        /// alternate label and pattern, and FilterIndex is 1-based, so FilterIndex*2-1 picks the
        /// pattern: index 2 gives "*.cab", trimmed to ".cab", so "Catalog" becomes "Catalog.cab".
        /// Any exception leaves the name unchanged.
        /// </summary>
        private string GetValidSaveFilename(SaveFileDialog dlgSaveFile)
        {
            string strFilename = dlgSaveFile.FileName;
            try
            {
                String[] strTemp = dlgSaveFile.Filter.Split('|');
                String ext = strTemp[dlgSaveFile.FilterIndex * 2 - 1].Remove(0, 1);
                if (!strFilename.EndsWith(ext))
                {
                    strFilename = strFilename + ext;
                }
            }
            catch { }

            return strFilename;
        }

        /// <summary>
        /// Asks for a target file, saves the repository through a please-wait dialog, copies the
        /// inventory collector tools next to it and shows a report. Returns false on cancel, on a
        /// failed FTP connection check or on an exception; otherwise true, even when the save
        /// reported an error.
        /// </summary>
        private bool SaveRepository(IRepository repository)
        {
            try
            {
                SaveFileDialog dlgSaveFile = new SaveFileDialog();

                // Set desired properties
                dlgSaveFile.FileName = "Catalog";
                dlgSaveFile.Filter = "Xml Files (*.xml)|*.xml|Cab Files (*.cab)|*.cab";
                String saveToFile = string.Empty;

                // Call the ShowDialog method to show the dialog box.
                dlgSaveFile.Title = string.Format("Where would you like to save: {0}", Utility.GetRepositoryName(repository));
                DialogResult dlgResult = dlgSaveFile.ShowDialog();

                if (dlgResult == DialogResult.OK)  // Test result.
                {
                    saveToFile = GetValidSaveFilename(dlgSaveFile);
                }
                else
                {
                    return false;
                }

                Repository logicRepo = (Repository)repository;

                // A connection check is needed only for FTP sources, detected by the base location
                // or by the first component's path starting with "ftp."; the base location test
                // ignores case, the component test does not.
                if ((string.IsNullOrEmpty(repository.BaseLocation) == false && 
                    repository.BaseLocation.ToLower().StartsWith("ftp.")) ||
                    (logicRepo.Components != null && logicRepo.Components.Count > 0 &&
                        logicRepo.Components.First().FullPath.StartsWith("ftp.")))
                {
                    if (RMCore.CheckConnectionUtility.CheckConnection(string.Empty) == false)
                    {
                       return false;
                    }
                }

                IController target = Utility.CreateController();
                IDownloadManager fileMgr = null;
                SavePleaseWaitViewModel saveViewModel = new SavePleaseWaitViewModel(saveToFile, repository, ref fileMgr);
                PleaseWaitDialog pwdRepoSync = new PleaseWaitDialog(saveViewModel);

                saveViewModel.ParentWindow = pwdRepoSync;

                var results = pwdRepoSync.ShowDialog(); // Show Please wait dialog here
                // A null dialog result counts as success.
                var result = results != null ? results.Value : true;
                if (result == true && saveViewModel.ErrorSet == false)
                {
                    // Now we have to copy all the inventory collector tools to the output folder by 
                    // calling the local repository
                    List<IInventoryComponent> IC_Files = null;
                    target.GetInventoryCollectorData(repository, ref IC_Files);

                    // Tools are copied to the parent folder of repository.Location, overwriting
                    // files with the same name.
                    var outputFolder = new DirectoryInfo(repository.Location).Parent.FullName;

                    foreach (IInventoryComponent ic_file in IC_Files)
                    {
                        string filename = outputFolder + "\\" + Path.GetFileName(ic_file.FullPath);
                        File.Copy(ic_file.FullPath, filename, true);
                    }
                }
                // The report is shown whether or not the save succeeded.
                PleaseWaitReportDialog dlg = new PleaseWaitReportDialog(saveViewModel);
                dlg.ShowDialog();
                return true;
            }
            catch (Exception e)
            {
                RollingTrace.TraceError("Save repository failed with error: " + e.Message );
            }

            return false;
        }

        /// <summary>
        /// Fills the given view model with the report text and shows it; a count above zero gives
        /// the warnings status, zero or less the success status.
        /// </summary>
        private void DisplayReport(InvCompliancePleaseWaitViewModel pwdModel, string strReportText, int count)
        {
            pwdModel.ReportTitle = "New repository from inventory";

            pwdModel.ReportBody = strReportText;
            pwdModel.ReportSeverity = PleaseWaitViewModelBase.ReportSeverityType.None;

            if (count > 0)
            {
                pwdModel.StatusMessage = "Repository created from inventory with warnings";
            }
            else
            {
                pwdModel.StatusMessage = "Successfully created repository from inventory";
            }

            PleaseWaitReportDialog dlg = new PleaseWaitReportDialog(pwdModel);

            dlg.ShowDialog(); // Show Please wait dialog here
        }

    }
}
