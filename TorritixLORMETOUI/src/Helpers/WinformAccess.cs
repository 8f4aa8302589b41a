/*
 * Lets view models open modal DialogBox windows that host a form, then act on how each one closed:
 * saving edits through DataServiceApi, refreshing views, or queuing work on
 * ApplicationLoader.JobService. Each public method builds a DialogBox, sets a form as MainContent
 * and calls ShowDialog, which blocks until the window closes, and only then reads the nullable
 * result and the form's state. The bundle export path is the longest: ShowBundleExportWindow
 * either queues a plug-in download or hands off to one of four PreProcess methods. Each of those
 * shows a ProgressDialog bound to a PreProcessJobViewModel and submits its job only if
 * preprocessing completed and produced a catalog. The methods disagree on what a null dialog
 * result means; some treat it as cancel and others as OK.
 */
using ControlLibrary.Controls.Dialog;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.Forms;
using Torritix.LORMETO.UI.Forms.Wizards;
using Torritix.LORMETO.UI.View;
using Torritix.LORMETO.UI.ViewModel;
using Interfaces.Applications.Objects;
using Utilities.BRIVOVO;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;

namespace Torritix.LORMETO.UI.Helpers
{
    /// <summary>
    /// Some windows needed to be displayed from the ViewModel
    /// These are the supporting functions to do that
    /// </summary>
    class WinformAccess
    {
        /// <summary>
        /// Returns true only when the dialog closes with an explicit true result, and false without
        /// opening anything when repository is null. On save it copies the edited name and
        /// description back into the view model and pushes the new name to every job that belongs
        /// to this repository.
        /// </summary>
        public static bool ShowRepositoryPropertiesWindow(RepositoryViewModel repository)
        {
            if (repository != null)
            {
                string repoName = repository.RepositoryObject.Name;
                RepositoryInformation repoInfo = null;

                // The summary is refreshed before it is fetched so the form edits current data.
                // The lookup uses the name captured before editing, since the edit can change it.
                RepositorySummaries.RefreshSummary(repository.RepositoryObject);
                repoInfo = RepositorySummaries.GetSummary(repoName);
                var dbox = new DialogBox
                {
                    Title = repository.IsReadOnly ? "Source Properties" : "Repository Properties",
                    EnableDoNotShowThisAgain = false,
                    IconType = IconType.Info,
                    ResizeMode = ResizeMode.NoResize,
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                };

                // repoInfo is passed by ref, so the form's constructor may reassign it. The reads
                // after the dialog closes use whatever object the variable holds at that point.
                var form = new RepositoryPropertiesForm(ref repoInfo);
                dbox.MainContent = form;
                bool? result = dbox.ShowDialog();

                // A null result (no explicit choice) counts the same as false, so nothing is
                // written back.
                bool userSaves = ((result != null) && (result.Value));
                if (userSaves)
                {
                    repository.Name = repoInfo.Repository.Name;
                    repository.Description = repoInfo.Repository.Description;
                    // Every job in the database is loaded and then filtered in memory by
                    // Repository_Id, so the cost grows with the total number of jobs, not just
                    // this repository's.
                    ReadDbJobs readDbJob = new ReadDbJobs();
                    List<JobCoreModel> allJobs = readDbJob.ReadAllJobs();
                    // Where is lazy, so both Count() and the foreach below walk allJobs and apply
                    // the filter again.
                    var jobs = allJobs.Where(job => job.Repository_Id == repository.Id);
                    //Update repository know at job level && JobDetailsCollapsImageView
                    if (jobs.Count() > 0)
                    {
                        foreach (var item in jobs)
                        {
                            // repository.Name has just been set from the edited summary, so each
                            // job receives the new name, not the old one.
                            Torritix.LORMETO.UI.Core.SharedUIEvents.UpdateJobProperty(item.JobId, repository.Name);
                        }
                    }
                }
                return userSaves;
            }

            return false;
        }

        /// <summary>
        /// Always returns true, whatever way the window was closed. The window can be resized, is
        /// at least 800 by 600, and is capped at the primary screen's size.
        /// </summary>
        public static bool ShowUpdateWindow(IRepository baseRepository, IRepository selectedRepository)
        {
            var dbox = new DialogBox
            {
                Title = "Update Repository",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Info,
                ResizeMode = ResizeMode.CanResizeWithGrip,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                MinHeight = 600,
                MinWidth = 800,
                MaxHeight = System.Windows.SystemParameters.PrimaryScreenHeight,
                MaxWidth = System.Windows.SystemParameters.PrimaryScreenWidth,
            };

            // Both arguments are passed by ref to the form, but they are plain parameters here.
            // Any reassignment the form makes stays inside this method and never reaches the
            // caller.
            var form = new RepositoryCompareUpdateForm(ref baseRepository, ref selectedRepository);
            dbox.MainContent = form;
            dbox.ShowDialog();
            return true;
        }

        /// <summary>
        /// The dialog result is ignored. The form itself is returned after the window closes, so
        /// the caller reads whatever choices it holds.
        /// </summary>
        public static RepositoryExport ExportRepoWindow(IRepository selectedRepository)
        {

            var dbox = new DialogBox
            {
                Title = "Save Repository",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Info,
                ResizeMode = ResizeMode.NoResize,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            var form = new RepositoryExport(selectedRepository);
            dbox.MainContent = form;
            dbox.ShowDialog();
            return form;
        }

        /// <summary>
        /// On OK, a bundle whose ID matches the pattern below must also pass the disclaimer, and a
        /// refusal returns false with nothing saved. Otherwise the form's name and version are sent
        /// to the data service. The return value is the dialog result, with null counted as false.
        /// </summary>
        public static bool ShowBundlePropertiesWindow(BundleViewModel bundle, bool bReadOnly)
        {
            if (bundle != null)
            {

                IBundle selectedBundle = bundle.BundleObject;
                var dbox = new DialogBox
                {
                    Title = "Bundle Properties",
                    EnableDoNotShowThisAgain = false,
                    IconType = IconType.Info,
                    ResizeMode = ResizeMode.NoResize,
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };

                var form = new BundlePropertiesForm(ref selectedBundle, bReadOnly);
                dbox.MainContent = form;
                dbox.ShowDialog();

                if (dbox.DialogResult == true)
                {
                    // The pattern has no anchors, so IsMatch succeeds if any part of the ID
                    // matches. That means "PH" anywhere, or r or R followed by a digit. For
                    // example "PH12", "xPH" and "r3x" match, while "ph1" and "BUNDLE" do not.
                    if (new Regex(@"PH[0-9,A-Z]*.*|PH[0-9,A-Z]*_WIN.*|PH[0-9,A-Z]*_LIN.*|[rR][0-9][0-9]*").IsMatch(selectedBundle.ID))
                    {
                        var sAlert = "";
                        // The alert text filled in by the disclaimer call is not used here. Only
                        // the boolean decides whether saving goes ahead.
                        if (!SharedEvents.BundleDisclaimer(new List<IBundle> { selectedBundle }, ref sAlert))
                        {
                            return false;
                        }
                    }
                    // BundleName and BundleVersion are read from the form after it has closed, so
                    // they hold the user's final edits.
                    DataServiceApi.Instance.UpdateBundleProperties(bundle.BundleID, form.BundleName, form.BundleVersion, "");
                }
                return dbox.DialogResult ?? false;
            }
            return false;
        }

        /// <summary>
        /// repository must not be null, since it is dereferenced straight away. Builds ImportData
        /// with every other repository under the general repo code and the source repository's id,
        /// then shows the import form. Here a null dialog result counts as true.
        /// </summary>
        public static bool ShowBundleAddWindow(RepositoryViewModel repository)
        {
            ImportData importData = new ImportData() { Repository = repository.RepositoryObject, SelectedRepository = repository.RepositoryObject };
            RepoCode generalRepoCode = ApplicationLoader.GeneralRepoCode;
            DataServiceApi serviceAPI = DataServiceApi.Instance;

            List<RepositoryApiData> repoApiData = serviceAPI.GetRepositories(generalRepoCode);
            foreach (RepositoryApiData repoData in repoApiData)
            {
                // The current repository is left out, so the form only offers other repositories
                // to import from.
                if (repository.Id != repoData.Id)
                {
                    importData.RepositoriesInDatabase.Add(new RepositoryIdName() { Id = repoData.Id, Name = repoData.Name });
                }
            }

            // Only the first repository under the source repo code is used. If there is none,
            // RepositorySourceId keeps whatever value ImportData starts with.
            RepositoryApiData sourceRepoApiData = serviceAPI.GetRepositories(ApplicationLoader.SourceRepoCode).FirstOrDefault();
            if (sourceRepoApiData != null)
            {
                importData.RepositorySourceId = sourceRepoApiData.Id;
            }

            var dbox = new DialogBox
            {
                Title = "Add Bundle(s)",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Info,
                ResizeMode = ResizeMode.NoResize,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            var form = new ImportBundlesForm(ref importData);
            dbox.MainContent = form;
            bool? result = dbox.ShowDialog();
            // Unlike the properties window, a dialog closed with no explicit result returns true.
            return (result != null) ? result.Value : true;
        }

        /// <summary>
        /// Returns true at once, without showing anything, when the disclaimer setting is off.
        /// Otherwise it shows the disclaimer for lstBundles and returns whether the user accepted
        /// it.
        /// </summary>
        public static bool ShowBundleDisclaimer(List<IBundle> lstBundles, ref string strError)
        {
            //skip if the configuration is disabled
            if (!ApplicationLoader.ShowBundleDisclaimer)
            {
                return true;
            }

            // The dialog is created inside a task scheduled on ApplicationLoader.UiScheduler, so
            // the window is built and shown by that scheduler, not necessarily on the calling
            // thread.
            Task<bool> disclaimerTask = Task.Factory.StartNew(() =>
            {
                var dbox = new DialogBox
                {
                    Title = "Bundle Disclaimer",
                    EnableDoNotShowThisAgain = false,
                    IconType = IconType.Info,
                    ResizeMode = ResizeMode.NoResize,
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };
                var form = new BundleDisclaimer(lstBundles);
                dbox.MainContent = form;
                dbox.ShowDialog();
                return (dbox.DialogResult == true);
            },
            System.Threading.CancellationToken.None,
            TaskCreationOptions.None,
            ApplicationLoader.UiScheduler);

            // Blocks the calling thread until the disclaimer window has closed and the task has
            // produced its result.
            disclaimerTask.Wait();
            // strError is written only when the user declines. On acceptance the caller's string
            // is left as it was.
            if (!disclaimerTask.Result)
            {
                //only set an error if there needed to be one
                strError = "Cancelled";
            }

            return disclaimerTask.Result;
        }

        /// <summary>
        /// Returns false only when an argument is null; otherwise it returns true whether or not
        /// anything was queued. After the dialog, a pending plug-in download takes priority over
        /// any export. After that, the export flags are checked in the order SUU, DDM, LWDP, then
        /// raw driver pack, and only the first one set runs.
        /// </summary>
        public static bool ShowBundleExportWindow(List<BundleViewModel> bundles, RepositoryViewModel repository, List<RepositoryApiData> loadedRepos)
        {
            if ((bundles == null) || (repository == null) || (loadedRepos == null))
            {
                return false;
            }

            ExportData exportData = new ExportData()
            {
                RepositoriesInDatabase = loadedRepos.Select(repo => new RepositoryIdName() { Id = repo.Id, Name = repo.Name }).ToList(),
                SelectedBundles = new List<IBundle>(from b in bundles select b.BundleObject),
                Repository = repository.RepositoryObject
            };

            var dbox = new DialogBox
            {
                Title = "Export Bundle(s)",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Info,
                ResizeMode = ResizeMode.NoResize,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,

            };
            var form = new ExportBundlesForm(ref exportData);
            dbox.MainContent = form;
            dbox.ShowDialog();
            // Count > 0 guards the [0] index. Only the first file in the list is queued, even when
            // there are more. The message then asks the user to start the export again, so no
            // export is submitted in this branch.
            if (form.m_ctrlExportBundlesPlugins.InitiateSUUPluginDownload && form.m_ctrlExportBundlesPlugins.filelistToDownload.Count > 0)
            {
                ApplicationLoader.JobService.DownloadPluginJob(form.m_ctrlExportBundlesPlugins.filelistToDownload[0], (int)PluginPayload.PluginUtils.RMPLUGIN_TAG.SUU, string.Empty);
                var message = "The SUU Plug-in download has been submitted to the Jobs Queue.\nPlease check the Jobs Queue for progress on the operation.\nAfter download is complete start the export operation again.";
                Torritix_MessageBox.Show(message, "Plug-in Download Queued", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else if (form.m_ctrlExportBundlesPlugins.InitiateDDMPluginDownload && form.m_ctrlExportBundlesPlugins.filelistToDownload.Count > 0)
            {
                ApplicationLoader.JobService.DownloadPluginJob(form.m_ctrlExportBundlesPlugins.filelistToDownload[0], (int)PluginPayload.PluginUtils.RMPLUGIN_TAG.DDM, string.Empty);
                var message = "The Bootable ISO Plug-in download has been submitted to the Jobs Queue.\nPlease check the Jobs Queue for progress on the operation.\nAfter download is complete start the export operation again.";
                Torritix_MessageBox.Show(message, "Plug-in Download Queued", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                // If no Initiate flag is set, for example after the user cancels, nothing is
                // submitted and the method still returns true.
                if (form.InitiateSUUExport)
                {
                    PreProcessSUUJob(repository.Id, form.m_exportBundlesData.SelectedBundles, form.m_exportBundlesData.OutPutFolder,
                                        form.m_exportBundlesData.ExportToSUUISO);
                }
                else if (form.InitiateDDMExport)
                {
                    BRIVOVOUtilities.enumCustomScript exporttype;
                    // Append wins over Replace when both are set. BRIVOVO_NONE applies when neither
                    // is.
                    if (form.m_exportBundlesData.AppendScript) { exporttype = BRIVOVOUtilities.enumCustomScript.BRIVOVO_APPEND; }
                    else if (form.m_exportBundlesData.ReplaceScript) { exporttype = BRIVOVOUtilities.enumCustomScript.BRIVOVO_REPLACE; }
                    else { exporttype = BRIVOVOUtilities.enumCustomScript.BRIVOVO_NONE; }
                    PreProcessDDMJob(repository.Id, form.m_exportBundlesData.SelectedBundles, form.m_exportBundlesData.OutPutFolder,
                                        form.m_exportBundlesData.CustomBundleScript, exporttype);
                }
                else if (form.InitiateLWDPExport)
                {
                    PreProcessLWDPJob(repository.Id, form.m_exportBundlesData.SelectedBundles, form.m_exportBundlesData.OutPutFolder,
                                        form.m_exportBundlesData.ExportLWDPForce, form.m_exportBundlesData.ExportLWDPCombine);
                }
                else if (form.InitiateRawDrvPackExport)
                {
                    PreProcessRawDriverJob(repository.Id, form.m_exportBundlesData.SelectedBundles, form.m_exportBundlesData.OutPutFolder);
                }

            }


            return true;
        }

        /// <summary>
        /// Shows a ProgressDialog bound to a PreProcessJobViewModel; ShowDialog blocks until the
        /// view model raises RequestClose. Completed with a catalog submits the SUU job and tells
        /// the user. Completed without a catalog reports a failure. Canceled and Faulted each show
        /// their own message. Any other Result value shows nothing, since the switch has no
        /// default.
        /// </summary>
        private static void PreProcessSUUJob(Guid repoid, List<IBundle> lstBundles, string outputFolder, bool bExportToSUUISO)
        {
            var ppVm = new PreProcessJobViewModel(repoid, lstBundles);
            var view = new ProgressDialog();
            // The handler is first declared as null so the lambda can refer to itself and
            // unsubscribe. It detaches on the first RequestClose, so the view model no longer
            // calls Close on the dialog after it has closed.
            EventHandler handler = null;
            handler = (a, b) =>
            {
                ppVm.RequestClose -= handler;
                view.Close();
            };
            ppVm.RequestClose += handler;
            view.DataContext = ppVm;
            // Only the SUU path sets NeedPrefix and leaves NeedReadMe unset. ReadMe is also not
            // passed to SubmitExportSUUJob.
            ppVm.NeedPrefix = true;
            view.ShowDialog();

            switch (ppVm.Result)
            {
                case PopResult.Completed:
                    if (ppVm.CatalogXML != null)
                    {
                        ApplicationLoader.JobService.SubmitExportSUUJob(repoid, lstBundles, ppVm.CatalogXML, outputFolder, bExportToSUUISO);
                        var alertString = "An Export to SUU job has been submitted to the Jobs Queue.\nPlease check the Jobs Queue for progress on the operation.";
                        Torritix_MessageBox.Show(alertString, "SUU Export Queued", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        Torritix_MessageBox.Show("Preprocessing of job failed", "Export process");
                    }
                    break;
                case PopResult.Canceled:
                    Torritix_MessageBox.Show("Preprocessing was canceled.", "New Job submission");
                    break;
                case PopResult.Faulted:
                    Torritix_MessageBox.Show("Error occured.", "New job submission", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
            }
        }

        /// <summary>
        /// Same preprocessing flow as the SUU path. NeedReadMe is set because the ReadMe produced
        /// by preprocessing is passed to SubmitDDMJob, together with the script path and the script
        /// option as an int.
        /// </summary>
        private static void PreProcessDDMJob(Guid repoid, List<IBundle> lstBundles, string outputFolder,
                                                string strScriptlocation, BRIVOVOUtilities.enumCustomScript customOption)
        {
            var ppVm = new PreProcessJobViewModel(repoid, lstBundles) { NeedReadMe = true };
            var view = new ProgressDialog();
            EventHandler handler = null;
            handler = (a, b) =>
            {
                ppVm.RequestClose -= handler;
                view.Close();
            };
            ppVm.RequestClose += handler;
            view.DataContext = ppVm;
            view.ShowDialog();
            switch (ppVm.Result)
            {
                case PopResult.Completed:
                    // CatalogXML is the only check on success. ReadMe is passed on as it is, even
                    // if it is null.
                    if (ppVm.CatalogXML != null)
                    {
                        ApplicationLoader.JobService.SubmitDDMJob(repoid, lstBundles, ppVm.CatalogXML, ppVm.ReadMe,
                                                    outputFolder, strScriptlocation, (int)customOption);
                        var alertString = "An Export to Bootable ISO job has been submitted to the Jobs Queue.\nPlease check the Jobs Queue for progress on the operation.";
                        Torritix_MessageBox.Show(alertString, "Bootable ISO Export Queued", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        Torritix_MessageBox.Show("Preprocessing of job failed", "Export process");
                    }
                    break;
                case PopResult.Canceled:
                    Torritix_MessageBox.Show("Preprocessing was canceled.", "New Job submission");
                    break;
                case PopResult.Faulted:
                    Torritix_MessageBox.Show("Error occured.", "New job submission", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
            }
        }

        /// <summary>
        /// Same preprocessing flow, with NeedReadMe set so the ReadMe can go to SubmitLWDPJob along
        /// with the force and combine flags chosen in the export form.
        /// </summary>
        private static void PreProcessLWDPJob(Guid repoid, List<IBundle> lstBundles, string outputFolder, bool bForceOption, bool bCombineOption)
        {
            var ppVm = new PreProcessJobViewModel(repoid, lstBundles) { NeedReadMe = true };
            var view = new ProgressDialog();
            EventHandler handler = null;
            handler = (a, b) =>
            {
                ppVm.RequestClose -= handler;
                view.Close();
            };
            ppVm.RequestClose += handler;
            view.DataContext = ppVm;
            view.ShowDialog();
            switch (ppVm.Result)
            {
                case PopResult.Completed:
                    if (ppVm.CatalogXML != null)
                    {
                        ApplicationLoader.JobService.SubmitLWDPJob(repoid, lstBundles, ppVm.CatalogXML, ppVm.ReadMe,
                                                    outputFolder, bForceOption, bCombineOption);
                        var alertString = "An Export to Light Weight Deployment Scripts has been submitted to the Jobs Queue.\nPlease check the Jobs Queue for progress on the operation.";
                        Torritix_MessageBox.Show(alertString, "Light Weight Deployment Scripts Export Queued", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        Torritix_MessageBox.Show("Preprocessing of job failed", "Export process");
                    }
                    break;
                case PopResult.Canceled:
                    Torritix_MessageBox.Show("Preprocessing was canceled.", "New Job submission");
                    break;
                case PopResult.Faulted:
                    Torritix_MessageBox.Show("Error occured.", "New job submission", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
            }
        }

        /// <summary>
        /// Same preprocessing flow with NeedReadMe explicitly false. The raw driver pack job
        /// receives only the catalog and the output folder.
        /// </summary>
        private static void PreProcessRawDriverJob(Guid repoid, List<IBundle> lstBundles, string outputFolder)
        {
            var ppVm = new PreProcessJobViewModel(repoid, lstBundles) { NeedReadMe = false };
            var view = new ProgressDialog();
            EventHandler handler = null;
            handler = (a, b) =>
            {
                ppVm.RequestClose -= handler;
                view.Close();
            };
            ppVm.RequestClose += handler;
            view.DataContext = ppVm;
            view.ShowDialog();
            switch (ppVm.Result)
            {
                case PopResult.Completed:
                    if (ppVm.CatalogXML != null)
                    {
                        ApplicationLoader.JobService.SubmitRawDriverJob(repoid, lstBundles, ppVm.CatalogXML, outputFolder);
                        var alertString = "An Export to Raw Driver Pack has been submitted to the Jobs Queue.\nPlease check the Jobs Queue for progress on the operation.";
                        Torritix_MessageBox.Show(alertString, "Raw Driver Pack Export Queued", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        Torritix_MessageBox.Show("Preprocessing of job failed", "Export process");
                    }
                    break;
                case PopResult.Canceled:
                    Torritix_MessageBox.Show("Preprocessing was canceled.", "New Job submission");
                    break;
                case PopResult.Faulted:
                    Torritix_MessageBox.Show("Error occured.", "New job submission", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
            }
        }

        /// <summary>
        /// A null dialog result is taken as OK, so clicking OK or closing with no result both go
        /// ahead and clone. The bundle is copied into the same repository, since source and target
        /// are both repository.Id, and Guid.Empty from CopyBundle means the copy failed.
        /// </summary>
        public static bool ShowBundleCloneWindow(BundleViewModel bundle, RepositoryViewModel repository, IRepositoryDataStore _repositoryDataStore)
        {
            if ((bundle == null) || (repository == null))
            {
                return false;
            }

            //get the clone info
            var dbox = new DialogBox
            {
                Title = "Clone Bundle",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Info,
                ResizeMode = ResizeMode.NoResize,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            var form = new BundleCloneForm(bundle.BundleObject);
            dbox.MainContent = form;
            bool? dialogResult = dbox.ShowDialog();
            bool okClicked = dialogResult ?? true;
            if (!okClicked)
            {
                return false;
            }

            DataServiceApi serviceAPI = DataServiceApi.Instance;
            Guid newBundleId = serviceAPI.CopyBundle(repository.Id, repository.Id, bundle.BundleID, true);
            if (newBundleId == Guid.Empty)
            {
                Torritix_MessageBox.Show("There was an error cloning the bundle", "Bundle Clone", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Name and version are applied to the new copy in two separate calls after it has been
            // created, using the form's values trimmed of surrounding spaces.
            serviceAPI.UpdateBundleName(newBundleId, form.BundleName.Trim());
            serviceAPI.UpdateBundleVersion(newBundleId, form.BundleVersion.Trim());

            // Refreshes the bundle view for this repository so the new copy appears.
            RepositoryManager.Utilities.SharedEvents.MyBundlesViewRefresh(repository.Id);

            return true;
        }
        /// <summary>
        /// Returns false without showing anything when bundle or repository is null, and otherwise
        /// true only on an explicit true result. The form receives the bundle by ref and the list
        /// of all repositories to compare against.
        /// </summary>
        public static bool ShowBundleCompareWindow(BundleViewModel bundle, RepositoryViewModel repository, List<SimpleRepository> allRepos)
        {
            if ((bundle == null) || (repository == null))
            {
                return false;
            }

            IBundle selectedBundle = bundle.BundleObject;
            IRepository repo = repository.RepositoryObject;

            var dbox = new DialogBox
            {
                Title = "Compare Bundles",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Info,
                ResizeMode = ResizeMode.NoResize,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            var form = new BundleCompareForm(ref selectedBundle, allRepos);
            dbox.MainContent = form;
            bool? result = dbox.ShowDialog();
            return ((result != null) && (result.Value));
        }

        /// <summary>
        /// Component details are loaded before any window opens. If loading fails, a generic error
        /// is shown and the text in strError is not displayed. The dialog only gets a Close button
        /// and its result is ignored, so nothing is saved.
        /// </summary>
        public static void ShowComponentPropertiesWindow(ComponentViewModel comp)
        {
            if (comp != null)
            {
                IComponent component = comp.ComponentObject;
                ComponentInformation compInfo = new ComponentInformation(component);
                string strError = "";
                if (compInfo.LoadComponentInfo(ref strError))
                {
                    var dbox = new DialogBox
                    {
                        Title = "Component Properties",
                        EnableDoNotShowThisAgain = false,
                        IconType = IconType.Info,
                        ResizeMode = ResizeMode.NoResize,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    };
                    var form = new ComponentPropertiesForm(compInfo);
                    dbox.MainContent = form;
                    dbox.Buttons.Add("Close");
                    dbox.ShowDialog();
                }
                else
                {
                    Torritix_MessageBox.Show("Error displaying the Component properties");
                }
            }
        }

        /// <summary>
        /// Returns false for null exportData. Otherwise a null dialog result counts as OK. A
        /// reassignment of exportData by the form stays local, but changes made to the same object
        /// are seen by the caller.
        /// </summary>
        public static bool ShowComponentExportWindow(ExportData exportData,
                                                bool preSelectExportNewBundle)
        {
            if (exportData == null)
            {
                return false;
            }

            var dbox = new DialogBox
            {
                Title = "Copy Component(s)",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Info,
                ResizeMode = ResizeMode.NoResize,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,

            };
            var form = new ExportComponentsForm(ref exportData, preSelectExportNewBundle);
            dbox.MainContent = form;
            bool? dialogResult = dbox.ShowDialog();
            bool okClicked = dialogResult ?? true;
            return okClicked;
        }

        /// <summary>
        /// IsBundle is set before the dialog opens so the form knows whether to manage bundle
        /// filters or the other kind. The result is ignored.
        /// </summary>
        public static void ShowManageFiltersWindow(bool isBundle)
        {
            var dbox = new DialogBox
            {
                Title = "Manage Filters",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Info,
                ResizeMode = ResizeMode.NoResize,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,

            };
            var form = new ManageFilterForm();
            form.IsBundle = isBundle;
            dbox.MainContent = form;
            dbox.ShowDialog();
        }

        /// <summary>
        /// The title shows "Save Filter" for a filter with no name yet, and "Filter Properties"
        /// otherwise.
        /// </summary>
        public static bool ShowSaveFilterWindow(bool isBundle, SerializedFilter filter)
        {
            if (filter == null)
            {
                return false;
            }

            var dbox = new DialogBox
            {
                Title = (string.IsNullOrEmpty(filter.FilterName)) ? "Save Filter" : "Filter Properties",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Info,
                ResizeMode = ResizeMode.NoResize,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            var form = new SaveSearchFilterForm(ref filter);
            form.IsBundle = isBundle;
            dbox.MainContent = form;
            bool? dialogResult = dbox.ShowDialog();
            // Both the dialog result and form.Success must be true for the method to return true.
            // For example, result true with Success false gives false, and a null result gives
            // false whatever Success says.
            bool userClicked = form.Success;
            if (dialogResult == null)
            {
                userClicked = false;
            }
            else
            {
                userClicked = dialogResult.Value ? userClicked : false;
            }

            return userClicked;
        }
    }
}
