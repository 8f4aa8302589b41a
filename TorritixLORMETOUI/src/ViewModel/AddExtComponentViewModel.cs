/*
 * Imports a set of files as repository components on a background task, then adds each created
 * component to every selected bundle and reports a summary. The constructor checks its inputs and
 * starts the work at once. The task sends progress through ProgressReporter into bound message
 * properties and records each outcome in the completed, failed and bundle lists. A continuation on
 * the UI scheduler refreshes a view and closes the workspace whatever the outcome, and the
 * IProgressReport members later read those lists to build the summary's severity, status and body.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.Helpers;
using RepositoryController.Objects;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using System.Collections.Generic;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.ViewModel
{
    internal class AddExtComponentViewModel : WorkspaceViewModel, IProgressReport
    {
        #region Fields

        /// <summary>
        /// Created in StartWork and read by Cancel; its token is checked before each file and each
        /// bundle, and is also passed to StartNew, so a token canceled before the task starts stops
        /// it from running.
        /// </summary>
        private CancellationTokenSource _cts;
        private readonly IRepositoryDataStore _repositoryDataStore;
        private RelayCommand _closeCommand;
        private int _progressValue;
        private string _generalMessage;
        private string _rollingMessage;
        private string[] _fileNames;
        private Guid _repositoryId;
        
        //to check if operation aborted operation
        private bool m_bAbort = false;

        /// <summary>
        /// Keyed by the imported file's name without its folder, with the names of the bundles it
        /// joined; an empty list is created on success, so ReportBody lists only files that joined
        /// at least one bundle.
        /// </summary>
        private Dictionary<string,List<string>> dictAddedToBundles = new Dictionary<string,List<string>>();
        /// <summary>
        /// Names of bundles that refused at least one component, each stored once.
        /// </summary>
        private List<string> lstNotAddedToBundles = new List<string>();
        /// <summary>
        /// Read on the worker thread during the bundle stage, so it must be set and hold a
        /// BundleViewModel for every selected bundle id by then.
        /// </summary>
        public AllBundlesViewModel AllBundleViewModelInstance;
        private List<string> m_failed = new List<string>();
        private List<string> m_completed = new List<string>();
        /// <summary>
        /// Maps each selected bundle id to the name shown in the report; null or empty skips the
        /// bundle stage.
        /// </summary>
        private Dictionary<Guid, string> m_dictBundles = null;

        #endregion

        /// <summary>
        /// Throws ArgumentNullException for a null or empty file array and for an empty repository
        /// id; a null bundle map is accepted.
        /// </summary>
        public AddExtComponentViewModel(IRepositoryDataStore repositoryDataStore, string[] fileNames, Guid repositoryId, Dictionary<Guid, String> dictBundles)
        {
            if (repositoryDataStore == null)
            {
                throw new ArgumentNullException("repositoryDataStore");
            }
            _repositoryDataStore = repositoryDataStore;

            if (fileNames == null || fileNames.Length == 0)
            {
                throw new ArgumentNullException("fileNames");
            }
            _fileNames = fileNames;

            m_dictBundles = dictBundles;

            if (repositoryId == Guid.Empty)
            {
                throw new ArgumentNullException("repositoryId");
            }
            _repositoryId = repositoryId;

            // The task may already be running when the constructor returns, before the caller
            // assigns AllBundleViewModelInstance.
            StartWork();

            IsCancelable = true;
        }

        #region Progress Bar Access

        /// <summary>
        /// Set from inside ProgressReporter callbacks; each setter raises PropertyChanged so the
        /// bound progress view updates.
        /// </summary>
        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        public string GeneralMessage
        {
            get { return _generalMessage; }
            set
            {
                _generalMessage = value;
                OnPropertyChanged("GeneralMessage");
            }
        }

        public string RollingMessage
        {
            get { return _rollingMessage; }
            set
            {
                _rollingMessage = value;
                OnPropertyChanged("RollingMessage");
            }
        }

        /// <summary>
        /// StartWork sets Completed; any exception while adding a file changes it to Faulted, and
        /// Cancel changes it to Canceled; later files never reset it.
        /// </summary>
        public PopResult Result { get; private set; }

        #endregion

        #region Cancel Command and Method

        /// <summary>
        /// Built once and cached in _closeCommand; it signals cancellation first, then closes the
        /// workspace.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return _closeCommand ??
                       (_closeCommand = new RelayCommand(param =>
                           {
                               Cancel();
                               CloseCommand.Execute(null);
                           })
                           );
            }
        }

        public bool IsCancelable { get; set; }

        /// <summary>
        /// Only signals the token; the loops stop at their next check and set m_bAbort, and nothing
        /// already added is undone by this code.
        /// </summary>
        public void Cancel()
        {
            _cts.Cancel();
            Result = PopResult.Canceled;
        }

        #endregion

        #region Background Task

        private void StartWork()
        {
            _cts = new CancellationTokenSource();

            var progress = new ProgressReporter();
            Result = PopResult.Completed;

            var task = Task.Factory.StartNew(() =>
                {
                    // Ids of successfully created components in input order; the bundle stage adds
                    // each of them to every selected bundle.
                    var ids = new List<Guid>();

                    int totalCount = _fileNames.Length;
                    // Incremented inside the progress callback, so with three files the first
                    // message reads "Processing 1 of 3...".
                    int counter = 1;

                    //loop to create BAU component
                    foreach (string filename in _fileNames)
                    {
                        string fn = filename;
                        // Setting m_bAbort here also skips the bundle stage below and makes the
                        // summary report an abort.
                        if (_cts.Token.IsCancellationRequested)
                        {
                            m_bAbort = true;
                            break;
                        }

                        try
                        {
                            progress.ReportProgress(() =>
                            {
                                RollingMessage = string.Format("Adding {0}...", Path.GetFileNameWithoutExtension(filename));
                                GeneralMessage = string.Format("Processing {0} of {1}...", counter, totalCount);
                                counter++;
                            });

                            // An empty Guid return counts as a failure; any other value is the new
                            // component's id.
                            var id = _repositoryDataStore.AddExtComponent(filename, _repositoryId);
                            if (id == default(Guid))
                            {
                                if(!m_failed.Contains(filename))
                                    m_failed.Add(Path.GetFileName(filename));
                            }
                            else
                            {
                                if(!m_completed.Contains(filename))
                                {
                                    m_completed.Add(Path.GetFileName(filename));
                                    dictAddedToBundles.Add(Path.GetFileName(filename), new List<string>());
                                }

                                ids.Add(id);
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception marks the run as faulted and lists the file as failed;
                            // the loop continues with the next file.
                            Result = PopResult.Faulted;
                            m_failed.Add(Path.GetFileName(filename));
                        }
                    }

                    // Add the created BAU component to the bundles selected
                    if (m_dictBundles != null && m_dictBundles.Count() > 0 && !m_bAbort)
                    {
                        foreach (var bundleId in m_dictBundles)
                        {
                            if (_cts.Token.IsCancellationRequested)
                            {
                                m_bAbort = true;
                                break;
                            }

                            // Takes the first view model whose BundleID matches the selected key
                            // and casts its BundleObject to Bundle.
                            var bundleListViewModel = AllBundleViewModelInstance.AllBundlesView.OfType<BundleViewModel>().Where(
                                                                            bviewModel => bviewModel.BundleID == bundleId.Key);

                            var destBundle = (Bundle)bundleListViewModel.FirstOrDefault().BundleObject;

                            foreach (var newComponentId in ids)
                            {
                                // Fetch the component object from data base
                                var compApiData = DataServiceApi.Instance.GetComponent(_repositoryId, newComponentId);
                                var component = new Component(_repositoryId, newComponentId, compApiData);

                                // Add the created component object to the bundle
                                if(destBundle.AddComponent(component))
                                {
                                    if (dictAddedToBundles.ContainsKey(component.FileName))
                                    {
                                        if(!dictAddedToBundles[component.FileName].Contains(bundleId.Value))
                                            dictAddedToBundles[component.FileName].Add(bundleId.Value);
                                    }
                                }
                                else
                                {
                                    if (!lstNotAddedToBundles.Contains(bundleId.Value))
                                        lstNotAddedToBundles.Add(bundleId.Value);
                                }
                            }
                        }
                    }
                    // The continuation does not read this result.
                    return ids;
                }
                , _cts.Token, TaskCreationOptions.None, TaskScheduler.Default);

            // Runs on the UI scheduler after success, fault or cancellation, because it has no
            // continuation filter and its own token is never canceled. If RMMode is "server" in
            // any letter case, the bundles view is refreshed; otherwise the component view is
            // refreshed.
            task.ContinueWith(retTask =>
                {
                    if (Utility.RMMode.ToLower() == "server")
                        SharedEvents.MyBundlesViewRefresh(_repositoryId);
                    else 
                        SharedEvents.MyComponentViewRefresh(_repositoryId);
                    CloseCommand.Execute(null);
                }
                , CancellationToken.None, TaskContinuationOptions.None, ApplicationLoader.UiScheduler);
        }

        #endregion

        #region IProgressReport Implementation

        public string ReportTitle
        {
            get 
            {
                return "Adding Components to Repository"; 
            }
        }

        /// <summary>
        /// Returns 3 on abort. It returns 2 when files both succeeded and failed, or when any
        /// bundle refused a component. It returns 0 when only successes occurred, and 2 when
        /// nothing was imported. Example: 3 files with 2 completed and 1 failed gives 2.
        /// </summary>
        public int ReportSeverity
        {
            get 
            {
                if (m_bAbort)
                {
                    return 3;
                }

                if ((m_completed.Count > 0 && m_failed.Count >0) || lstNotAddedToBundles.Count > 0)
                {
                    return 2;
                }

                if (m_completed.Count > 0)
                {
                    return 0;
                }

                return 2;
            }
        }

        /// <summary>
        /// Checks the same cases as ReportSeverity in the same order, but words a partial import
        /// apart from a bundle warning and a total failure apart from success.
        /// </summary>
        public string StatusMessage
        {
            get 
            {
                if (m_bAbort)
                {
                    return "DUP File(s) import aborted";
                }

                if (m_completed.Count > 0 && m_failed.Count > 0)
                {
                    return "Some DUP File(s) failed to import";
                }

                if (lstNotAddedToBundles.Count > 0)
                {
                    return "DUP File(s) imported sucessfully with some warnings";
                }

                if (m_completed.Count > 0)
                {
                    return "DUP File(s) Imported sucessfully";
                }

                return "DUP File(s) failed to import";
            }
        }

        public string ReportBody
        {
            get
            {
                // The total counts every input file, including those never reached after an abort;
                // for example, "2 of 3 DUPs imported".
                string body = string.Format("{0} of {1} DUPs imported\n\n", m_completed.Count, _fileNames.Count());
                if(m_completed.Count > 0)
                {
                    body += "DUP File(s) imported successfully to repository:\n";
                    foreach (string file in m_completed)
                        body += file + "\n";
                }

                if(m_failed.Count > 0)
                {
                    body += "\nDUP File(s) failed to import:\n";
                    foreach (string file in m_failed)
                        body += file + "\n";
                }

                // The bundle heading is repeated before each file that joined at least one bundle.
                foreach (var addedToBundles in dictAddedToBundles)
                {
                    if (addedToBundles.Value.Count > 0)
                    {
                        body += "\nAddition to bundle(s):\n";

                        body += string.Format("{0} added to:\n", addedToBundles.Key);
                        foreach (var bundle in addedToBundles.Value)
                        {
                            body += bundle + "\n";
                        }
                    }
                }

                if (lstNotAddedToBundles.Count > 0)
                {
                    body += "\nSome DUP File(s) failed to be added to following bundles:\n";
                    foreach (var bundle in lstNotAddedToBundles)
                    {
                        body += bundle + "\n";
                    }
                    body += "Please check log for more details.\n";
                }

                return body;
            }
            set
            {
            }
        }

        #endregion

    }
}
