/*
 * Creates a new repository from the wizard's import data behind a modal progress dialog. If
 * components were picked in the additional-components step, it then exports them into that
 * repository. After that it records the repository for the summary step and shows a report. Last,
 * it runs the next rule, refreshes the repository list and opens the new repository. A failed
 * export removes the repository and stops the chain with false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RepositoryManager.Utilities;
using RepositoryController.Objects;
using Interfaces.Applications.Objects;
using RMCoreLibrary.RMCore;
using RMDataModels;
using System.Windows;
using System.Windows.Forms;
using RMDataModels.BrandTreeDataModel.Config;
using System.Collections;
using System.Windows.Controls;
using System.Net.Mail;
using QuabeDor.Dialogs;

namespace RMCoreLibrary.CreationWizard.Rules
{
    public class CreateRepositoryRule : IRmCoreRule
    {
        private IRmCoreRule nextRule;

        public bool Execute()
        {
            ImportDataFactory importFactory = new ImportDataFactory();
            ImportData importData = importFactory.GetImportData();
            String initialComponentID = "";

            CreateRepositoryViewModel viewModel = new CreateRepositoryViewModel(importData, initialComponentID);
            PleaseWaitDialog createDialog = new PleaseWaitDialog(viewModel);
            // ShowDialog blocks until the dialog closes; a null or false result is treated as
            // failure and skips all follow-up work.
            bool? result = createDialog.ShowDialog();

            bool success = result.HasValue && result.Value;
            if (success && importData.NewRepository != null)
            {
                bool fakeit = false;

                // Components chosen in the additional-components step, keeping only those that
                // implement IComponent; the query is lazy and is evaluated again by each Count()
                // call.
                IEnumerable<IComponent> shimmedComponents = RMDataModels.ModelManager.Instance.GetCreationWizardModelManager().GetAddnComponentDataModel()
                    .SelectedComponents.Select(c => c.Component).OfType<IComponent>();
                                               
                if (!fakeit || shimmedComponents.Count() > 0)
                {
                    LoadedRepositories.AddRepository(importData.NewRepository, true);
                }
                ExportComponentViewModel exportViewModel = null;
                if (shimmedComponents.Count() > 0)
                {
                    // The export reads from the import source repository and writes only into the
                    // newly created one.
                    ExportData exportData = new ExportData()
                    {
                        ExportToRepository = true,
                        Repository = importData.Repository,
                    };
                    exportData.SelectedRepositories.Add(importData.NewRepository);
                    exportData.SelectedComponents.AddRange(shimmedComponents);

                    exportViewModel = new ExportComponentViewModel(exportData, importData, "", null);
                    PleaseWaitDialog dialog = new PleaseWaitDialog(exportViewModel);
                    bool? exportResult = dialog.ShowDialog();
                    bool exportSuccess = exportResult.HasValue && exportResult.Value;
                    // On export failure the repository is removed and false is returned, so the
                    // summary, report and next rule are all skipped.
                    if (!exportSuccess)
                    {
                        SharedEvents.RemoveRepository();
                        return false;
                    }

                    RepositorySummaries.RefreshSummary(importData.NewRepository);
                }  

                // Stored so the summary step can show which repository was created.
                RMDataModels.ModelManager.Instance.GetCreationWizardModelManager().GetSummaryDataModel().CreatedRepository = importData.NewRepository;

                if (exportViewModel != null)
                {
                    System.Text.StringBuilder reportBody = new System.Text.StringBuilder(viewModel.ReportBody);
                    // The creation report was written with zero additional components, so that
                    // phrase is replaced with the real count; for example, three exported
                    // components turn "0 Additional components added" into "3 Additional
                    // components added".
                    reportBody.Replace(String.Format("{0} Additional components added", 0), String.Format("{0} Additional components added", shimmedComponents.Count()));
                    viewModel.StatusIcon = SimpleReport.STATUS_ICON_SUCCESS;
                    viewModel.StatusMessage = "New repository was created successfully.";
                    viewModel.ReportBody = reportBody.ToString();
                }
                

                if (!fakeit)
                {
                    PleaseWaitReportDialog reportDlg = new PleaseWaitReportDialog(viewModel);
                    reportDlg.ShowDialog();
                }

                

                if (nextRule != null)
                {
                    // The next rule's result is combined with creation success, so a failing later
                    // rule makes the whole rule return false.
                    success = success && nextRule.Execute();
                }

                SharedEvents.MyRepositoriesRefresh(null, null);

                if (importData.NewRepository != null)
                {
                    // Guid.Parse throws if the repository ID is not in GUID format.
                    SharedEvents.OpenRepository(Guid.Parse(importData.NewRepository.ID));
                }
            }
            return success;
        }

        public IRmCoreRule NextRule
        {
            get { return nextRule; }
            set { nextRule = value; }
        }
    }
}
