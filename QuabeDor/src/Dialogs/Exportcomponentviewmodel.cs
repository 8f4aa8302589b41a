/*
 * Copies selected components either into bundles or into a repository, choosing the command from
 * the ExportData flags, and shows the progress in a please-wait dialog. Execute starts the command
 * and, on SUCCESS, the timer. Each tick polls the command's progress, sets a percentage, and
 * closes the dialog when Completed equals Total or when the status is not SUCCESS. The report
 * properties ask the command for its report on every access. GetReloadedRepositories hands back
 * the repositories reloaded by the repository command when exporting to an existing repository.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryAPI.Commands;

namespace QuabeDor.Dialogs
{
    /// <summary>
    /// The public ResultRepository-style fields of the sibling export model are absent here;
    /// results come back through GetReloadedRepositories and the report.
    /// </summary>
    public class ExportComponentViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        private ExportData exportData;
        private IAdvancedCommand advancedCommand;
        
        #region Fields

        private string currentMessage;
        private int currentValue;
        private bool isComplete;
        
        #endregion

        #region Constructor

        public ExportComponentViewModel(ExportData exportData, ImportData importData, string filename, Form parent)
        {
            this.exportData = exportData;

            // Bundle targets are checked first, so when a bundle flag and a repository flag are
            // both set, the bundle command is chosen. When no flag is set, advancedCommand stays
            // null.
            if (exportData.ExportToNewBundle == true || exportData.ExportToExistingBundle == true)
            {
                advancedCommand = new AdvancedCompToBundle(exportData.SelectedComponents, exportData.SelectedBundles);
            }
            else if (exportData.ExportToNew == true || exportData.ExportToExisting == true)
            {
                // Only the repository command receives the import data and file name; the parent
                // form is not stored.
                advancedCommand = new AdvancedCompToRepo(exportData, importData, filename);
            }
        }

        #endregion

        #region PleaseWaitViewModelBase implemenation
        public override string Title
        {
            get { return "Copy Components"; }
        }

        public override string GeneralMessage
        {
            get { return "Copying components ..."; }
        }

        public override String RollingMessage
        {
            get { return currentMessage; }
            set
            {
                currentMessage = value; 
                OnPropertyChanged("RollingMessage");
            }
        }

        public override int ProgressValue
        {
            get { return this.currentValue; }
            set
            {
                currentValue = value; 
                OnPropertyChanged("ProgressValue");
            }
        }

        public override bool IsComplete
        {
            get 
            {
                return isComplete; 
            }
            set
            {
                isComplete = value;
                OnPropertyChanged("IsComplete");
            }
        }

        public override void Cancel()
        {
            // Cancel, then Undo, on the command. The timer keeps running, so the following ticks
            // decide when the dialog closes.
            advancedCommand.Cancel();
            advancedCommand.Undo();
        }

        public override void Execute()
        {
            IStatus reportObj = advancedCommand.Execute();
            if (reportObj.Status == Interfaces.Applications.Objects.eStatus.SUCCESS)
            {
                // On any other status the timer is not started, so no tick updates or closes the
                // dialog.
                dispatcherTimer.Start();
            }
        }

        public override void AlternateAction()
        {
        }

        public override void Undo()
        {
        }
        #endregion    
  
        #region Abstract base class Implementation

        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            IStatus status = advancedCommand.GetProgress();
            if (status.Status == Interfaces.Applications.Objects.eStatus.SUCCESS)
            {
                Interfaces.Applications.Objects.IProgress prog = (Interfaces.Applications.Objects.IProgress)status;
  
                if (prog.Total > 0)
                {
                    // For example, 3 of 4 gives 300 / 4 = 75.
                    ProgressValue = (int)((prog.Completed * 100) / prog.Total);
                }
                else
                {
                    ProgressValue = (int)prog.Completed + 1;
                }

                // Tested before the message is set, so the last message is assigned after the
                // close request.
                if (prog.Completed == prog.Total)
                {
                    dispatcherTimer.Stop();
                    IsComplete = true;
                    base.OnRequestClose();
                }
                RollingMessage = prog.Message;
            }
            else
            {
                // A non-success status ends polling and closes the dialog as not complete.
                RollingMessage = status.Message;
                dispatcherTimer.Stop();
                base.OnRequestClose();
            }
        }

        public List<Interfaces.Applications.Objects.IRepository> GetReloadedRepositories()
        {
            // The cast relies on the constructor having chosen AdvancedCompToRepo, which it does
            // when ExportToExisting is set and neither bundle flag is.
            if (exportData.ExportToExisting)
            {
                return ((AdvancedCompToRepo)advancedCommand).GetReloadedRepositories();
            }
            // Null, not an empty list, for every other kind of export.
            return null;
        }
        #endregion


        #region IReportViewModel implementation

        public String ReportTitle
        {
            // Each report property calls GetReport again rather than keeping the report it got.
            get { return advancedCommand.GetReport().Title; }
        }

        public String ReportBody
        {
            get { return advancedCommand.GetReport().Body; }
            set { }
        }

        public String StatusIcon
        {
            get { return advancedCommand.GetReport().StatusIcon; }
        }

        public String StatusMessage
        {
            get { return advancedCommand.GetReport().StatusMessage; }
        }
        #endregion
    }
}
