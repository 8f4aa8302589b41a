/*
 * Runs one of two catalog jobs on a background task and reports its outcome to a progress dialog.
 * Each constructor sets the titles and hands a work delegate to StartWork, so the work starts as
 * soon as the object is built. The work reports progress through Report as text and percent pairs.
 * A continuation then sets ProgressValue to 100, maps the task's end into Result as Canceled,
 * Faulted or Completed, and closes the workspace. CancelCommand signals the token that the task
 * and the import share, and it closes the dialog at once.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using RepositoryManager.Utilities;
using RMCoreLibrary.RMCore;
using RMDataServiceLibrary.DataServiceAPI;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.Helpers;
using Torritix.LORMETO.UI.Model;
using Utilities.BRIVOVO;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Progress dialog work with two uses: syncing the database with the source catalog (the
    /// new source repository is UpdatedRepository), or saving one repository's catalog to a file.
    /// Work starts in the constructor.
    /// </summary>
    public class SyncCatalogViewModel : WorkspaceViewModel, IProgressReport
    {
        /// <summary>
        /// One token serves both jobs: it goes to StartNew and to ImportCatalog, and CancelCommand
        /// signals it.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private RelayCommand _cancelCommand;
        private int _progressValue;
        private string _generalMessage;
        private string _rollingMessage;
        private bool _isCancelable = true;

        /// <summary>
        /// Syncs the database with the source catalog of the current mode.
        /// </summary>
        public SyncCatalogViewModel(IRepositoryDataStore repositoryDataStore)
        {
            if (repositoryDataStore == null) { throw new ArgumentNullException("repositoryDataStore"); }
            DisplayName = "Source Repository";
            GeneralMessage = "Syncing the database with the source catalog...";
            StartWork(() =>
            {
                // These values are read inside the task, so they are taken when the work runs, not
                // when the object is built.
                string catalogPath = Utility.SourceRepositoryPath;
                RepoCode repoCode = ApplicationLoader.SourceRepoCode;
                Report("Reading the source catalog", 10);
                DateTime publishDate = repositoryDataStore.GetSourcePublishDate(catalogPath);
                Report("Importing the source catalog", 20);
                Guid id = repositoryDataStore.ImportCatalog(catalogPath, repoCode, publishDate, CheckConnectionUtility.CheckConnection, _cts.Token);
                // Guid.Empty means the import produced no repository; UpdatedRepository then stays
                // null and the clear event is not raised.
                if (id != Guid.Empty)
                {
                    UpdatedRepository = repositoryDataStore.GetRepository(id);
                    SharedEvents.SourceCatalogUpdateClear(null, null);
                }
                // This token is the one given to StartNew, so a cancel requested during the import
                // ends the task as Canceled rather than Faulted.
                _cts.Token.ThrowIfCancellationRequested();
            });
        }

        /// <summary>
        /// Saves the catalog of a repository to outputLocation (.xml, or .cab holding it) with the
        /// given base location, and its report beside it when asked.
        /// </summary>
        public SyncCatalogViewModel(Guid repositoryId, string outputLocation, string baseLocation, bool generateReport)
        {
            // There is no null check here; a null outputLocation makes the extension test throw
            // inside the task, which then ends as Faulted.
            DisplayName = "Export Catalog";
            GeneralMessage = "Saving the catalog...";
            StartWork(() =>
            {
                var controller = new ExportCatalogController(repositoryId) { NewBaselocation = baseLocation };
                // The controller's notifications feed Report, so its own text and percent drive
                // the dialog.
                controller.OnNotify += Report;
                using (var temp = new TemporaryDirectory())
                {
                    // For "Cat.CAB" the XML goes to Cat.xml in the temporary directory and is
                    // packed afterwards; for "Cat.xml" it is written straight to outputLocation.
                    bool cab = Path.GetExtension(outputLocation).Equals(".cab", StringComparison.OrdinalIgnoreCase);
                    string xmlPath = cab ? Path.Combine(temp.TempDirectoryString, Path.GetFileNameWithoutExtension(outputLocation) + ".xml") : outputLocation;
                    if (!controller.ExportRepository(xmlPath))
                    {
                        // The exception's message becomes the dialog's final RollingMessage when
                        // StartWork maps the task to Faulted.
                        throw new InvalidOperationException("The catalog could not be written to " + outputLocation);
                    }
                    // A failed report only logs a warning; the export still counts as completed.
                    if (generateReport && !ExportCatalogController.GenerateReportFromXML(xmlPath, outputLocation))
                    {
                        RollingLog.RollingTrace.TraceWarning("The catalog report was not written for " + outputLocation);
                    }
                    if (cab)
                    {
                        // This runs inside the using block, while the temporary directory with the
                        // XML still exists.
                        CabUtilities.CreateCab(outputLocation, temp);
                    }
                }
            });
        }

        public SoftwareRepository UpdatedRepository { get; private set; }
        public PopResult Result { get; private set; }

        public int ProgressValue
        {
            get { return _progressValue; }
            set { _progressValue = value; OnPropertyChanged("ProgressValue"); }
        }

        public string GeneralMessage
        {
            get { return _generalMessage; }
            set { _generalMessage = value; OnPropertyChanged("GeneralMessage"); }
        }

        public string RollingMessage
        {
            get { return _rollingMessage; }
            set { _rollingMessage = value; OnPropertyChanged("RollingMessage"); }
        }

        public bool IsCancelable
        {
            get { return _isCancelable; }
            set { _isCancelable = value; OnPropertyChanged("IsCancelable"); }
        }

        public ICommand CancelCommand
        {
            get
            {
                // Created once on first read and reused afterwards.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(p =>
                {
                    _cts.Cancel();
                    Result = PopResult.Canceled;
                    // Closes without waiting for the task; when the task ends, the continuation
                    // still sets Result to Canceled again and executes CloseCommand a second time.
                    CloseCommand.Execute(null);
                }));
            }
        }

        private void Report(string text, int value)
        {
            // Each report makes its own ProgressReporter to apply the text and the value together.
            new ProgressReporter().ReportProgress(() =>
            {
                RollingMessage = text;
                ProgressValue = value;
            });
        }

        private void StartWork(Action work)
        {
            var progress = new ProgressReporter();
            // Because the token is passed here, a cancel made before the task starts leaves it
            // Canceled without running the work.
            Task task = Task.Factory.StartNew(work, _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);
            progress.RegisterContinuation(task, () =>
            {
                ProgressValue = 100;
                // The token is checked as well, so a job that returns or throws after a cancel
                // still counts as Canceled; an export throwing InvalidOperationException after a
                // cancel ends Canceled, not Faulted.
                if (task.IsCanceled || _cts.IsCancellationRequested)
                {
                    Result = PopResult.Canceled;
                }
                else if (task.Exception != null)
                {
                    Result = PopResult.Faulted;
                    // GetBaseException unwraps the task's AggregateException to the innermost
                    // exception, such as the export's InvalidOperationException.
                    RollingMessage = task.Exception.GetBaseException().Message;
                    RollingLog.RollingTrace.TraceError("Catalog operation failed: " + RollingMessage);
                }
                else
                {
                    Result = PopResult.Completed;
                }
                // Every outcome closes the workspace here.
                CloseCommand.Execute(null);
            });
        }
    }
}
