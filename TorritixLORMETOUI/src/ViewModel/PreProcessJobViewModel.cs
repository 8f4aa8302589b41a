/*
 * Builds the export data for a job in the background while a progress view is shown, and reports
 * the outcome through Result. The constructor schedules StartWork, which reads the repository's
 * catalog from the database. It exports a manifest of the whole repository or of the given
 * bundles, serializes it, and can also write one read-me page per bundle. When the work ends, a
 * continuation sets Result to Completed, Canceled or Faulted and closes the view. CancelCommand
 * cancels the shared token source and closes the view at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Linq;
using System.Xml.Serialization;
using Interfaces.Applications.Objects;
using RepositoryController.Commands;
using RMDataServiceLibrary.CatalogParser;
using RMDataServiceLibrary.CatalogParser.Export;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDataStructure;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.Helpers;
using Utilities.BRIVOVO;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Prepares an export job before it is queued: writes the catalog of the repository, or of the
    /// chosen bundles and their components, and the bundles' read-me pages. Work starts when the
    /// progress view is shown.
    /// </summary>
    public class PreProcessJobViewModel : WorkspaceViewModel, IProgressReport
    {
        /// <summary>
        /// The header text handed to the generator of each bundle's read-me page.
        /// </summary>
        private const string ReadMeHeader = "Summarized Information of the devices, OS, and platforms in your deployment pack.";
        /// <summary>
        /// Applied only when NeedPrefix is set and bundles were given.
        /// </summary>
        private const string BundlePrefix = "Torritix ";

        private readonly Guid _repositoryId;
        /// <summary>
        /// Null means the whole repository is exported; otherwise only these bundles' ids go to the
        /// exporter.
        /// </summary>
        private readonly List<IBundle> _bundles;
        /// <summary>
        /// One token source is shared by the background work, the read-me loop, the continuation
        /// and CancelCommand.
        /// </summary>
        private CancellationTokenSource _cts;
        private RelayCommand _cancelCommand;
        private int _progressValue;
        private string _generalMessage = "Preparing the job...";
        private string _rollingMessage;
        private bool _isCancelable = true;

        /// <summary>
        /// A whole-repository export, so no read-me is written, since that step needs bundles.
        /// </summary>
        public PreProcessJobViewModel(Guid repositoryId) : this(repositoryId, null)
        {
        }

        public PreProcessJobViewModel(Guid repositoryId, List<IBundle> bundles)
        {
            _repositoryId = repositoryId;
            _bundles = bundles;
            DisplayName = "Preparing Job";
            _cts = new CancellationTokenSource();
            // Started on the UI scheduler, so the caller has set the options and shown the view
            // before the work reads them.
            Task.Factory.StartNew(StartWork, CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler ?? TaskScheduler.Default);
        }

        /// <summary>
        /// Unnamed bundles get a name from this prefix, their system and operating system.
        /// </summary>
        public bool NeedPrefix { get; set; }
        public bool NeedReadMe { get; set; }
        /// <summary>
        /// The job the catalog is prepared for; handed back to the caller unchanged.
        /// </summary>
        public object JobMethod { get; set; }
        public string CatalogXML { get; private set; }
        public string ReadMe { get; private set; }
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
                // The command is created once and cached, so the same instance is returned each
                // time.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(p =>
                {
                    // The view closes without waiting for the work; because the continuation also
                    // checks the token source, it keeps Result as Canceled.
                    _cts.Cancel();
                    Result = PopResult.Canceled;
                    CloseCommand.Execute(null);
                }));
            }
        }

        private void StartWork()
        {
            // Property updates from the worker and the final continuation go through this reporter
            // rather than being set directly from the worker.
            var progress = new ProgressReporter();
            // Passing _cts.Token means a cancel made before the task starts leaves it canceled
            // without running its body.
            var task = Task.Factory.StartNew(() =>
            {
                var controller = new ExportCatalogController(_repositoryId);
                controller.OnNotify += (text, value) => progress.ReportProgress(() => { RollingMessage = text; ProgressValue = value; });
                RepositoryCoreModel repository = controller.ReadDbCatalog();
                // The token is checked after the database read and again before results are
                // stored, so a cancel during export or read-me writing leaves CatalogXML and
                // ReadMe unset.
                _cts.Token.ThrowIfCancellationRequested();

                var exporter = new ExportCatalog();
                Manifest manifest;
                if (_bundles == null)
                {
                    manifest = exporter.ExportManifest(repository);
                }
                else
                {
                    // For a bundle export the inventory components are left out, and the name
                    // prefix depends on NeedPrefix as it stands when the work reaches this line.
                    exporter.NeedInvComponents = false;
                    exporter.BundleNamePrefix = NeedPrefix ? BundlePrefix : string.Empty;
                    manifest = exporter.ExportManifest(repository, _bundles.Select(b => b.BundleId.ToString()).ToArray());
                }
                string catalog = WriteCatalog(manifest);

                string readMe = null;
                // Read-me pages need both the option and a bundle list; otherwise ReadMe stays
                // null.
                if (NeedReadMe && _bundles != null)
                {
                    progress.ReportProgress(() => RollingMessage = "Writing read-me files");
                    readMe = WriteReadMe(_bundles, _cts.Token);
                }
                _cts.Token.ThrowIfCancellationRequested();
                CatalogXML = catalog;
                ReadMe = readMe;
            }, _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);

            // Whatever the outcome, the continuation sets ProgressValue to 100 and closes the
            // view, so the caller reads Result after the view closes.
            progress.RegisterContinuation(task, () =>
            {
                ProgressValue = 100;
                // A cancel requested after the work finished still reports Canceled, because the
                // token source is checked as well as the task.
                if (task.IsCanceled || _cts.IsCancellationRequested)
                {
                    Result = PopResult.Canceled;
                }
                else if (task.Exception != null)
                {
                    // Only the innermost exception's message is logged, and CatalogXML stays null.
                    Result = PopResult.Faulted;
                    RollingLog.RollingTrace.TraceError("Preprocessing the job failed: " + task.Exception.GetBaseException().Message);
                }
                else
                {
                    Result = PopResult.Completed;
                }
                CloseCommand.Execute(null);
            });
        }

        /// <summary>
        /// The catalog as the catalog writer lays it out, without namespace declarations.
        /// </summary>
        private static string WriteCatalog(Manifest manifest)
        {
            // Mapping an empty prefix to an empty namespace stops XmlSerializer from writing its
            // default xsi and xsd declarations on the root.
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(Manifest)).Serialize(writer, manifest, namespaces);
                return writer.ToString();
            }
        }

        /// <summary>
        /// One Bundle element per bundle, named as the bundle, holding its HTML read-me page.
        /// </summary>
        private static string WriteReadMe(List<IBundle> bundles, CancellationToken token)
        {
            var readMe = new XElement("ReadMe");
            // The pages are generated into a temporary directory, which is disposed after each
            // page has been read back into memory.
            using (var temp = new TemporaryDirectory())
            {
                foreach (IBundle bundle in bundles)
                {
                    token.ThrowIfCancellationRequested();
                    // Each file is named by bundle id, so two bundles with the same name do not
                    // overwrite each other's page.
                    string file = Path.Combine(temp.TempDirectoryString, bundle.BundleId + ".html");
                    new BRIVOVOReadme(bundle, file, ReadMeHeader).Execute();
                    // A bundle whose generator wrote no file is left out without notice, and a
                    // null bundle name becomes an empty Name attribute; for three bundles with two
                    // files written, the result holds two Bundle elements.
                    if (File.Exists(file))
                        readMe.Add(new XElement("Bundle", new XAttribute("Name", bundle.Name ?? string.Empty), File.ReadAllText(file)));
                }
            }
            // The HTML is stored as element text, so XElement escapes its markup in the returned
            // string.
            return readMe.ToString();
        }
    }
}
