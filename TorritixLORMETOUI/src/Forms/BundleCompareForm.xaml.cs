/*
 * Lets the user pick a repository and a bundle with the same OS family as a base bundle, compares
 * the components of the two bundles, and shows the result in a report dialog. Selecting a
 * repository fills the bundle list. The checkboxes build a bit mask (1 newer versions, 2 changed
 * files, 4 added, 8 removed), and a checked option plus a selected bundle enables Compare. Compare
 * looks up the chosen IBundle and runs ProcessData on a separate STA thread. It then waits in a
 * modal dialog that reads progress through GetCurrentStatus from fields the worker writes.
 * ProcessData loads both component lists and fills the four tables of one shared DataSet from the
 * controller's diff calls. That DataSet and the mask are then handed to RepositoryCompareForm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using ControlLibrary.Controls.Dialog;
using QuabeDor.Dialogs;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController;
using RepositoryController.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using System.Windows;
using System.Windows.Controls;

namespace Torritix.LORMETO.UI.Forms
{
    /// <summary>
    /// Interaction logic for BundleCompareForm.xaml
    /// </summary>
    public partial class BundleCompareForm : UserControl
    {
        /// <summary>
        ///  Column constants
        /// </summary>
        private const string COLUMN_BASEFILENAME = "BaseFileName";
        private const string COLUMN_COMPAREFILENAME = "ComparisonFileName";
        private const string COLUMN_BASEVERSION = "BaseVersion";
        private const string COLUMN_COMPAREVERSION = "ComparisonVersion";
        private const string COLUMN_BASEUPDATETYPE = "BaseUpdateType";
        private const string COLUMN_COMPAREUPDATETYPE = "ComparisonUpdateType";
        private const string COLUMN_BASERELEASEDATE = "BaseReleaseDate";
        private const string COLUMN_COMPARERELEASEDATE = "ComparisonReleaseDate";
        private const string COLUMN_BASECRITICALITY = "BaseCriticality";
        private const string COLUMN_COMPARECRITICALITY = "ComparisonCriticality";
        private const string COLUMN_FILENAME = "FileName";
        private const string COLUMN_VERSION = "Version";
        private const string COLUMN_UPDATETYPE = "UpdateType";
        private const string COLUMN_RELEASEDATE = "ReleaseDate";
        private const string COLUMN_CRITICALITY = "Criticality";
        private const string COLUMN_COMPONENT = "Component";
        /// <summary>
        /// Bit mask rebuilt by ChkBoxClicked: 1 newer versions, 2 changed files, 4 added updates, 8
        /// removed updates. For example, newer versions plus removed updates gives 1|8 = 9.
        /// ProcessData reads these bits on the worker thread, and the same value is passed to
        /// RepositoryCompareForm.
        /// </summary>
        private int m_iReportOptions;
        private IBundle m_baseBundle;
        private IBundle m_comparisonBundle;
        private bool isBundleSelected;
        private List<Interfaces.Applications.Objects.IComponent> m_lstBaseComponents = new List<IComponent>();
        private List<Interfaces.Applications.Objects.IComponent> m_lstComparisonComponents = new List<IComponent>();
        private List<SimpleRepository> mSimpleRepositories;
        /// <summary>
        /// Filled by ref in DiffComponentsByVersion. Each key is a comparison-side component, and
        /// each value lists the base components paired with it, which gives one report row per
        /// pair.
        /// </summary>
        private Dictionary<IComponent, List<IComponent>> m_lstComparisonResults;
        private List<IComponent> m_lstChangedComponents;
        private List<IComponent> m_lstAddedComponents;
        private List<IComponent> m_lstRemovedComponents;
        private string m_strGeneralMsg = string.Empty;
        private CompareRepoPleaseWaitViewModel m_RepViewModel;
        /// <summary>
        /// Written by ProcessData on the worker thread and read by GetCurrentStatus for the wait
        /// dialog; m_progTotal and m_strCurrentMessage are shared the same way.
        /// </summary>
        private long m_progressValue;
        private bool m_bAutoupdate = false;
        private string m_strCurrentMessage = string.Empty;
        /// <summary>
        /// Holds the four report tables. They are created on the first comparison and only emptied
        /// of rows on later ones, so each report gets this same DataSet instance.
        /// </summary>
        private readonly DataSet _dsData = new DataSet();
        private eStatus m_status = eStatus.OK;
        private bool m_bComponentsLoadFailed = false;
        /// <summary>
        /// Starts as an error status, so if no controller is created SetVersionComparisonData takes
        /// its error branch rather than reading results that were never produced.
        /// </summary>
        IStatus m_diffThreadstatus = new CommandStatus(eStatus.Error);
        private string m_strTitle = "Comparing Bundles";
        /// <summary>
        /// Set by LaunchPleaseWaitWindow when the wait dialog returns false; btnCompare_Click then
        /// returns without building the report.
        /// </summary>
        public bool m_bCancelClicked = false;
        private long m_progTotal;

        /// <summary>
        /// Only stores the inputs; the list boxes are filled later, when the control raises Loaded.
        /// </summary>
        public BundleCompareForm(ref IBundle baseBundle, List<SimpleRepository> repositories)
        {
            InitializeComponent();
            m_baseBundle = baseBundle;
            mSimpleRepositories = repositories;
        }

        #region Private Events

        private void lbRepositories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Assumes an item is selected; its Value is the SimpleRepository stored by
            // PopulateRepositories. The bundle list is rebuilt before the button state is
            // recomputed.
            PopulateBundles((SimpleRepository)((ListItem)lbRepositories.SelectedItem).Value);
            EnableDisableReportButton();
        }

        private void lbBundles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbBundles.SelectedItem != null)
            {
                // Only the flag is recorded here; the IBundle itself is looked up from its
                // repository when Compare is clicked.
                isBundleSelected = true;
            }
            else
            {
                m_comparisonBundle = null;
                isBundleSelected = false;
            }
            EnableDisableReportButton();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            lblBaseBundleName.Text = m_baseBundle.Name;

            // Selecting the first repository there raises lbRepositories_SelectionChanged, which
            // fills the bundle list for it.
            PopulateRepositories();
        }

        private void btnCompare_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds m_iReportOptions from the current checkboxes before the worker thread reads
            // the mask.
            ChkBoxClicked(null, null);
            var selRepItem = (ListItem)lbRepositories.SelectedItem;
            var selectedRepository = (SimpleRepository)selRepItem.Value;
            var repId = selectedRepository.Id;
            // A full Repository is built from the selected id to reach IBundle objects, because
            // the list box holds only SimpleBundle entries.
            IRepository _Repository = new Repository(repId);
            var bundleId = ((SimpleBundle)(((ListItem)(lbBundles.SelectedItem)).Value)).Id;
            m_comparisonBundle = ((Repository)_Repository).Bundles.FirstOrDefault(bun => bun.BundleId == bundleId);
            // If no bundle in that repository has the selected id, the click does nothing.
            if (m_comparisonBundle == null)
            {
                return;
            }
            //Compare Version
            var thdCompare = new Thread(ProcessData) { Name = "Compare" };
            // The diff steps can show message boxes from this thread, and WPF windows need an STA
            // thread.
            thdCompare.SetApartmentState(ApartmentState.STA);
            thdCompare.Start();

            // Returns only once the modal wait dialog closes; m_bCancelClicked then tells whether
            // the user cancelled.
            LaunchPleaseWaitWindow(thdCompare);

            if (m_bCancelClicked)
            {
                return;
            }

            // Set by ProcessData when either component lookup in PopulateBundlesComponents returns
            // false.
            if (m_bComponentsLoadFailed)
            {
                Torritix_MessageBox.Show("Unable to retrieve the components of the selected bundles.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            var compareForm = new DialogBox
            {
                Title = "Bundle Comparison Report",
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Help,
                ResizeMode = ResizeMode.CanResizeWithGrip,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                MinHeight = 600,
                MinWidth = 800,
                MaxHeight = SystemParameters.PrimaryScreenHeight,
                MaxWidth = SystemParameters.PrimaryScreenWidth,
            };
            // The report receives the base and comparison bundles, the DataSet filled by
            // ProcessData, and the option mask.
            var compareFormContent = new RepositoryCompareForm(m_baseBundle, m_comparisonBundle, _dsData, m_iReportOptions);
            compareForm.MainContent = compareFormContent;
            compareForm.ShowDialog();
        }

        private void ChkBoxClicked(object sender, RoutedEventArgs e)
        {
            EnableDisableReportButton();

            // Starts from zero each time, so an unchecked box drops its bit. For example, checking
            // newer versions and changed files gives 1|2 = 3.
            m_iReportOptions = 0;

            if (CheckBoxVal(chkNewerVersions))
            {
                m_iReportOptions |= 1;
            }

            if (CheckBoxVal(chkAddedUpdates))
            {
                m_iReportOptions |= 4;
            }

            if (CheckBoxVal(chkChangedFiles))
            {
                m_iReportOptions |= 2;
            }

            if (CheckBoxVal(chkRemovedUpdates))
            {
                m_iReportOptions |= 8;
            }
        }

        #endregion

        #region Other Events and Functions

        private void EnableDisableReportButton()
        {
            // Checkbox events can arrive before btnCompare is assigned, so a null button is
            // ignored.
            if (btnCompare == null)
            {
                return;
            }
            // Compare needs at least one report option and a selected bundle.
            btnCompare.IsEnabled = (CheckBoxVal(chkAddedUpdates) ||
                CheckBoxVal(chkRemovedUpdates) ||
                CheckBoxVal(chkNewerVersions) ||
                CheckBoxVal(chkChangedFiles)) && isBundleSelected == true;
        }

        private static bool CheckBoxVal(CheckBox chk)
        {
            if (chk == null)
            {
                return false;
            }
            // An indeterminate (null) checkbox counts as unchecked, as does a missing one.
            if (!chk.IsChecked.HasValue)
            {
                return false;
            }
            return chk.IsChecked.Value;

        }

        private void PopulateRepositories()
        {
            foreach (SimpleRepository repo in mSimpleRepositories)
            {
                // Each item shows the repository name and carries the SimpleRepository as its
                // Value for later selection handlers.
                var repositoryListItem = new ListItem(repo.Name, repo);
                lbRepositories.Items.Add(repositoryListItem);
            }

            if (lbRepositories.Items.Count > 0)
            {
                lbRepositories.SelectedIndex = 0;
            }
        }

        private void PopulateBundles(SimpleRepository repository)
        {
            lbBundles.Items.Clear();

            var OsFilter = new OperatingSystems();
            string bundleOs = String.Empty;
            string strBaseOs = m_baseBundle.OSType;
            // The OS family comes from OSType, or from the bundle name when OSType is empty. For
            // example, a base named "Windows Server Pack" with no OSType is treated as windows.
            if (string.IsNullOrEmpty(m_baseBundle.OSType))
            {
                strBaseOs = m_baseBundle.Name;
            }
            if (strBaseOs.ToLower().Contains("windows"))
            {
                bundleOs = "windows";
                OsFilter.OSFilter = OperatingSystemFilter.Windows;
            }
            else if (strBaseOs.ToLower().Contains("linux"))
            {
                bundleOs = "linux";
                OsFilter.OSFilter = OperatingSystemFilter.Linux;
            }

            // If the base matches neither word, bundleOs stays empty, and Contains("") is true for
            // every string, so every bundle of the repository is listed, sorted by name.
            var lstBundles = (from bun in repository.SimpleBundles where bun.OsType.ToLower().Contains(bundleOs) orderby bun.Name select bun).ToList();
            if (lstBundles.Count > 0)
            {
                foreach (var bundle in lstBundles)
                {
                    // The base bundle itself is left out by a case-insensitive name match.
                    if (bundle.Name.ToLower() != m_baseBundle.Name.ToLower())
                    {
                        var bundleListItem = new ListItem(bundle.Name, bundle);
                        lbBundles.Items.Add(bundleListItem);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the base list first, then the comparison list. It returns false when either lookup
        /// fails, and ProcessData then stops without building the report.
        /// </summary>
        private bool PopulateBundlesComponents()
        {
            var lstBundles = new List<IBundle>{m_baseBundle};
            string errorMessage = "";
            // A new empty SearchFilters is passed for each lookup, and each lookup targets one
            // bundle.
            if (!ComponentOperations.GetComponentsForBundles(new SearchFilters(), lstBundles, ref m_lstBaseComponents, ref errorMessage))
            {
                return false;
            }
            // The same list is reused, now holding only the comparison bundle.
            lstBundles.Clear();
            lstBundles.Add(m_comparisonBundle);
            if (!ComponentOperations.GetComponentsForBundles(new SearchFilters(), lstBundles, ref m_lstComparisonComponents, ref errorMessage))
            {
                return false;
            }
            return true;
        }

        private static DataTable GetNewerVersionFileTable(string strTableName)
        {
            // Row layout for the NewerVersions table: paired base and comparison columns, dates
            // typed as DateTime, and the comparison component object in the Component column. The
            // invariant locale keeps the table's culture-sensitive operations the same on every
            // machine.
            var tblFiles = new DataTable(strTableName) { Locale = CultureInfo.InvariantCulture };

            // Add columns
            DataColumn colFile = new DataColumn(COLUMN_BASEFILENAME);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_COMPAREFILENAME);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_BASEVERSION);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_COMPAREVERSION);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_BASERELEASEDATE, typeof(DateTime));
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_COMPARERELEASEDATE, typeof(DateTime));
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_BASEUPDATETYPE);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_COMPAREUPDATETYPE);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_BASECRITICALITY);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_COMPARECRITICALITY);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_COMPONENT, typeof(object));
            tblFiles.Columns.Add(colFile);

            return tblFiles;
        }

        private static DataTable GetFileTable(string strTableName)
        {
            // Shared layout for the AddedUpdates, RemovedUpdates and ChangedFiles tables, with one
            // component per row and the component object kept in the Component column.
            var tblFiles = new DataTable(strTableName) { Locale = CultureInfo.InvariantCulture };

            // Add columns
            DataColumn colFile = new DataColumn(COLUMN_FILENAME);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_RELEASEDATE, typeof(DateTime));
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_UPDATETYPE);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_CRITICALITY);
            tblFiles.Columns.Add(colFile);

            colFile = new DataColumn(COLUMN_COMPONENT, typeof(object));
            tblFiles.Columns.Add(colFile);

            return tblFiles;
        }

        private void SetVersionComparisonData()
        {
            var controller = RepositoryControllerFactory.CreateController();
            if (controller != null)
            {
                // Cleared before the call, which fills it by ref.
                m_lstComparisonResults = null;
                m_diffThreadstatus = controller.DiffComponentsByVersion(m_lstBaseComponents, m_lstComparisonComponents, ref m_lstComparisonResults);
            }
            // Relies on ProcessData having created the NewerVersions table beforehand.
            DataTable tblNewerVersions = _dsData.Tables["NewerVersions"];
            if (m_diffThreadstatus.Status == eStatus.OK)
            {
                // One row per pair. A comparison component mapped to two base components produces
                // two rows that share the same comparison columns.
                foreach (var resultComponent in m_lstComparisonResults)
                {
                    foreach (var baseComponent in resultComponent.Value)
                    {
                        DataRow tblRow = tblNewerVersions.NewRow();
                        var compComponent = resultComponent.Key;
                        tblRow[COLUMN_BASEFILENAME] = baseComponent.FileName;
                        tblRow[COLUMN_COMPAREFILENAME] = compComponent.FileName;
                        tblRow[COLUMN_BASEVERSION] = baseComponent.Version;
                        tblRow[COLUMN_COMPAREVERSION] = compComponent.Version;
                        // Component dates are strings. Parsed ones keep only their date part, and
                        // unparseable ones are stored as DBNull.
                        var date = GetDateTimeObject(compComponent.Date);
                        if (date != null)
                        {
                            tblRow[COLUMN_COMPARERELEASEDATE] = ((DateTime)date).Date;
                        }
                        else
                        {
                            tblRow[COLUMN_COMPARERELEASEDATE] = DBNull.Value;
                        }
                        date = GetDateTimeObject(baseComponent.Date);
                        if (date != null)
                        {
                            tblRow[COLUMN_BASERELEASEDATE] = ((DateTime)date).Date;
                        }
                        else
                        {
                            tblRow[COLUMN_BASERELEASEDATE] = DBNull.Value;
                        }
                        tblRow[COLUMN_COMPAREUPDATETYPE] = compComponent.UpdateType;
                        tblRow[COLUMN_BASEUPDATETYPE] = baseComponent.UpdateType;
                        tblRow[COLUMN_COMPARECRITICALITY] = compComponent.Urgency;
                        tblRow[COLUMN_BASECRITICALITY] = baseComponent.Urgency;
                        tblRow[COLUMN_COMPONENT] = compComponent;

                        tblNewerVersions.Rows.Add(tblRow);
                    }
                }
            }
            else
            {
                // No message is shown when the view model reports a cancel. Messages containing
                // "key" in any case are never shown either.
                if ((m_RepViewModel != null && m_RepViewModel.CancelClicked) == false)
                {
                    if (m_diffThreadstatus.Message.ToLowerInvariant().Contains("key") == false)
                    {
                        Torritix_MessageBox.Show(m_diffThreadstatus.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        private void SetComparisonData(eComparisonOperation operation)
        {
            var controller = RepositoryControllerFactory.CreateController();
            if (controller != null)
            {
                IStatus status = null;
                // Changed-file mode diffs by hash code into ChangedFiles. The other mode fills
                // AddedUpdates and RemovedUpdates from a single diff call.
                if (operation == eComparisonOperation.CompareChangedFiles)
                {
                    var retStatus = controller.DiffComponentsByHashCode(m_lstBaseComponents, m_lstComparisonComponents, ref m_lstChangedComponents);
                    DataTable tblChanged = _dsData.Tables["ChangedFiles"];
                    status = retStatus;
                    if (status.Status == eStatus.OK)
                    {
                        foreach (var component in m_lstChangedComponents)
                        {
                            DataRow tblRow = tblChanged.NewRow();

                            tblRow[COLUMN_FILENAME] = component.FileName;
                            var date = GetDateTimeObject(component.Date);
                            if (date != null)
                            {
                                tblRow[COLUMN_RELEASEDATE] = ((DateTime)date).Date;
                            }
                            else
                            {
                                tblRow[COLUMN_RELEASEDATE] = DBNull.Value;
                            }
                            tblRow[COLUMN_UPDATETYPE] = component.UpdateType;
                            tblRow[COLUMN_CRITICALITY] = component.Urgency;
                            tblRow[COLUMN_COMPONENT] = component;

                            tblChanged.Rows.Add(tblRow);
                        }
                    }
                    else
                    {
                        if (status.Message.ToLowerInvariant().Contains("key") == false)
                        {
                            Torritix_MessageBox.Show(status.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                }
                else if (operation == eComparisonOperation.CompareAdded || operation == eComparisonOperation.CompareRemoved)
                {
                    var retStatus = controller.DiffComponentsByAddedAndRemoved(m_lstBaseComponents, m_lstComparisonComponents,
                                                                                 ref m_lstAddedComponents,
                                                                                 ref m_lstRemovedComponents);
                    DataTable tblRemoved = _dsData.Tables["RemovedUpdates"];
                    DataTable tblAdded = _dsData.Tables["AddedUpdates"];
                    status = retStatus;
                    if (status.Status == eStatus.OK)
                    {
                        // Removed components go to RemovedUpdates and added ones to AddedUpdates,
                        // using the same row layout and date handling as ChangedFiles.
                        foreach (var component in m_lstRemovedComponents)
                        {
                            DataRow tblRow = tblRemoved.NewRow();

                            tblRow[COLUMN_FILENAME] = component.FileName;
                            var date = GetDateTimeObject(component.Date);
                            if (date != null)
                            {
                                tblRow[COLUMN_RELEASEDATE] = ((DateTime)date).Date;
                            }
                            else
                            {
                                tblRow[COLUMN_RELEASEDATE] = DBNull.Value;
                            }
                            tblRow[COLUMN_UPDATETYPE] = component.UpdateType;
                            tblRow[COLUMN_CRITICALITY] = component.Urgency;
                            tblRow[COLUMN_COMPONENT] = component;

                            tblRemoved.Rows.Add(tblRow);
                        }
                        foreach (var component in m_lstAddedComponents)
                        {
                            DataRow tblRow = tblAdded.NewRow();

                            tblRow[COLUMN_FILENAME] = component.FileName;
                            var date = GetDateTimeObject(component.Date);
                            if (date != null)
                            {
                                tblRow[COLUMN_RELEASEDATE] = ((DateTime)date).Date;
                            }
                            else
                            {
                                tblRow[COLUMN_RELEASEDATE] = DBNull.Value;
                            }
                            tblRow[COLUMN_UPDATETYPE] = component.UpdateType;
                            tblRow[COLUMN_CRITICALITY] = component.Urgency;
                            tblRow[COLUMN_COMPONENT] = component;

                            tblAdded.Rows.Add(tblRow);
                        }
                    }
                    else
                    {
                        // Same "key" filter as the other error paths; any other message is shown
                        // as an error box.
                        if (status.Message.ToLowerInvariant().Contains("key") == false)
                        {
                            Torritix_MessageBox.Show(status.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
            }
        }

        private static object GetDateTimeObject(string strDateTime)
        {
            // Returns a boxed DateTime or null. TryParse without a provider uses the current
            // culture, and a null string simply yields null. The initial Now is always overwritten
            // by TryParse.
            DateTime dt = DateTime.Now;
            if (DateTime.TryParse(strDateTime, out dt))
            {
                return dt;
            }
            return null;
        }

        private void ProcessData()
        {
            // Runs on the Compare thread. Progress is reported against a fixed total of 100.
            m_progTotal = 100;

            m_bComponentsLoadFailed = false;
            if (!PopulateBundlesComponents())
            {
                m_bComponentsLoadFailed = true;
                // Progress is set to the total on failure too, before btnCompare_Click reports the
                // error.
                m_progressValue = m_progTotal;
                return;
            }

            // The tables are added on the first run only. On later runs, Clear removes every row
            // but keeps the tables and their columns.
            if (_dsData.Tables.Count == 0)
            {
                _dsData.Tables.Add(GetNewerVersionFileTable("NewerVersions"));
                _dsData.Tables.Add(GetFileTable("AddedUpdates"));
                _dsData.Tables.Add(GetFileTable("RemovedUpdates"));
                _dsData.Tables.Add(GetFileTable("ChangedFiles"));
            }
            else
            {
                _dsData.Clear();
            }

            // Each selected step first sets its progress value (50, 70 or 80 of 100) and its
            // message, then runs.
            if ((m_iReportOptions & 1) > 0)
            {
                m_progressValue = 50;
                m_strCurrentMessage = "Comparing component versions...";
                SetVersionComparisonData();
            }

            if ((m_iReportOptions & 2) > 0)
            {
                m_progressValue = 70;
                m_strCurrentMessage = "Checking for changed files...";
                SetComparisonData(eComparisonOperation.CompareChangedFiles);
            }

            // Either bit 4 or bit 8 runs the combined diff once. For example, a mask of 8 alone
            // still fills both the added and removed tables.
            if ((m_iReportOptions & 4) > 0 || (m_iReportOptions & 8) > 0)
            {
                m_progressValue = 80;
                m_strCurrentMessage = "Checking for added/removed updates...";
                SetComparisonData(eComparisonOperation.CompareAdded);
            }

            if ((m_iReportOptions & 4) <= 0)
            {
                m_lstRemovedComponents = null;
            }
            if ((m_iReportOptions & 8) <= 0)
            {
                m_lstAddedComponents = null;
            }
            // Reaching the total marks the work as finished for the progress callback.
            m_progressValue = m_progTotal;
        }

        private void LaunchPleaseWaitWindow(Thread runningThread)
        {
            m_bCancelClicked = false;
            // The view model gets GetCurrentStatus as its status callback, plus the worker thread.
            var viewModel = new CompareRepoPleaseWaitViewModel(m_strTitle, new GetStatusCallBackType(GetCurrentStatus), m_strGeneralMsg, m_bAutoupdate, runningThread);
            var WinReadRepo = new PleaseWaitDialog(viewModel);
            bool? intResult = WinReadRepo.ShowDialog();
            // A null dialog result counts as success; only an explicit false is treated as a
            // cancel.
            var iResult = intResult.HasValue ? intResult.Value : true;
            if (!iResult)
            {
                // Only the thread started by btnCompare_Click, named "Compare", is stopped, and
                // only while it is still running.
                if (runningThread != null && runningThread.Name == "Compare")
                {
                    if (runningThread.IsAlive)
                        runningThread.Abort();
                }

                m_bCancelClicked = true;
            }

        }

        private void GetCurrentStatus(ref Progress progress)
        {
            // Each call builds a fresh Progress snapshot from the fields ProcessData updates.
            progress = new Progress
            {
                Completed = m_progressValue,
                Total = m_progTotal,
                Message = m_strCurrentMessage,
                Status = m_status
            };
        }


        #endregion
    }
}
