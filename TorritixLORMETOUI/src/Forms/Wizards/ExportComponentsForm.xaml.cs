/*
 * Runs a step-by-step WPF wizard that exports the selected components to one of four targets: an
 * existing repository, a new repository, existing bundles or a newly created bundle. The
 * constructor builds one page control per step and a default page order; all pages share the
 * caller's ExportData and an internal ImportData. Once the destination page is passed, the Next
 * handler rebuilds m_lstControls into a sequence for the chosen target, checks names, and creates
 * the new bundle when leaving the platforms page. Navigation swaps the single child of ctrlPanel
 * using m_iCurrent and m_iPrevious and records each step's state in its button's Tag. Finish on
 * the last page runs the export behind PleaseWaitDialog, and the Unloaded handler deletes a
 * created bundle when the window's DialogResult is false.
 */
using System.Windows;
using System.Windows.Controls;
using Torritix.LORMETO.UI.Forms.Wizards.StepControls;

using RepositoryController.Objects;
using Interfaces.Applications;
using RepositoryManager.Utilities;
using Interfaces.Applications.Objects;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using QuabeDor.Dialogs;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using Utilities.BRIVOVO;
using System;

namespace Torritix.LORMETO.UI.Forms.Wizards
{
    /// <summary>
    /// Interaction logic for ExportComponentsForm.xaml
    /// </summary>
    public partial class ExportComponentsForm : UserControl, IWizard
    {
        /// <summary>
        /// Built in the constructor rather than passed in; it takes its repository and source
        /// location from the export data and is handed by ref to the pages that work on ImportData.
        /// </summary>
        private ImportData m_importData;
        /// <summary>
        /// The object the caller passed by ref, or the one created for a null argument; its mode
        /// flags decide which page sequence the Next handler builds and which messages Finish
        /// shows.
        /// </summary>
        private ExportData m_exportData;

        // Control Pointers
        ctrlWelcome m_ctrlWelcome;
        ctrlSelectSystemModels m_ctrlSelectSystemModels;
        ctrlSelectOperatingSystems m_ctrlSelectOperatingSystems;
        ctrlSelectBundlesList m_ctrlSelectBundlesList;
        ctrlExportComponentsDestination m_ctrlExportDestination;
        ctrlExportComponentsSummary m_ctrlSummary;
        ctrlBundleNameAndVersion m_ctrlNameAndVersion;
        /// <summary>
        /// These four pages are created and mapped to buttons in InitializeControls but left out of
        /// the default order; only the WizardFor methods put them into m_lstControls.
        /// </summary>
        ctrlNameAndDescription m_ctrlNameAndDescription;
        ctrlExportBundlesSelectRepository m_ctrlExportSelectRepository;
        ctrlBundlePlatforms m_ctrlBundlePlatforms;
        ctrlBundleOperatingSystems m_ctrlBundleOperatingSystems;

        // The list of actual controls
        List<UserControl> m_lstControls;

        /// <summary>
        /// Set only by the two-argument constructor, after the main constructor has run;
        /// UserControl_Loaded reads it to start directly at the bundle name and version page.
        /// </summary>
        readonly bool preselectNewBundle = false;

        /// <summary>
        /// Index in m_lstControls of the page now shown in ctrlPanel; it starts at 0 and only the
        /// Next and Back handlers move it.
        /// </summary>
        int m_iCurrent;
        /// <summary>
        /// Index of the page before the current one, -1 once Back reaches the first page; it starts
        /// at 0, but Back is disabled on load.
        /// </summary>
        int m_iPrevious;
        /// <summary>
        /// Number of pages in the active sequence; it has to be reset whenever m_lstControls
        /// changes, as each WizardFor method does and the OS-page toggle does by one.
        /// </summary>
        int m_iMax;
        /// <summary>
        /// Maps each page to the step button that shows its state; the two pairs of alternative
        /// pages share btnSelectModels and btnSelectOS.
        /// </summary>
        Dictionary<UserControl, Button> m_hashButtons;

        /// <summary>
        /// Receives the message from RemoveBundlesFromRepository when Back leaves the summary in
        /// new-bundle mode.
        /// </summary>
        string m_strMessage;
        /// <summary>
        /// The hosting window, looked up in UserControl_Loaded outside design mode; SetTitle,
        /// Finish and the Unloaded handler all depend on it.
        /// </summary>
        private Window _window;

        /// <summary>
        /// exportData is passed by ref, so a null argument is replaced by a new ExportData that the
        /// caller also gets back. ExportToExisting is set to true here, making export to an
        /// existing repository the starting mode until the destination page changes the flags.
        /// </summary>
        public ExportComponentsForm(ref ExportData exportData)
            : base()
        {
            InitializeComponent();

            if (null == exportData)
            {
                exportData = new ExportData();
            }

            m_exportData = exportData;
            m_importData = new ImportData();
            
            m_importData.ExportComponents = true;

            m_exportData.ExportToExisting = true;

            // The repository has to be copied before InitializeControls, which reads
            // m_importData.Repository.ID to look up bundle IDs.
            m_importData.Repository = m_exportData.Repository;
            m_importData.RepositorySource = m_exportData.Repository.Location;

            InitializeControls();

            // The default order gives seven pages; UserControl_Loaded or the destination page may
            // later replace the list and this count.
            m_iMax = m_lstControls.Count;
            
            this.Unloaded += ExportComponentsForm_Unloaded;
        }

        /// <summary>
        /// By operator precedence the test reads (!DialogResult) ?? false: only a DialogResult of
        /// false triggers removal, while true or null leave the bundle in place. Only the first
        /// selected bundle is removed, and only in new-bundle mode.
        /// </summary>
        private void ExportComponentsForm_Unloaded(object sender, RoutedEventArgs e)
        {
            //remove the newly created bundle when cancel is clicked
            if (!_window.DialogResult ?? false)
            {
                if (m_exportData.ExportToNewBundle && m_exportData.SelectedBundles.Count > 0)
                {
                    Bundle bundle = (Bundle)m_exportData.SelectedBundles.First();
                    ((Repository)m_exportData.Repository).RemoveBundle(ref bundle);
                }
            }
        }

        /// <summary>
        /// Chains to the main constructor first, so every page and the default order exist before
        /// the flag is stored.
        /// </summary>
        public ExportComponentsForm(ref ExportData exportData, bool preselectNewBundle)
            : this(ref exportData)
        {
            this.preselectNewBundle = preselectNewBundle;
        }

        #region Event Handlers
        #region btnNext_Click

        /******************************
         * Next button
         * **************************/
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Listeners are notified before any checks, so they hear the click even when the page
            // then refuses to advance. The action depends on the mode flags and on which page
            // ctrlPanel shows; any early return keeps the user on that page.
            SharedEvents.ExportComponentWindowNextClick();
            if (m_exportData.ExportToNewBundle)
            {
                // The list is rebuilt while m_iCurrent is 1, and every rebuilt sequence keeps
                // Welcome at 0 and the destination at 1, so the advance below lands on the first
                // page of the chosen target; the other three destination branches rely on the same
                // layout.
                if (ctrlPanel.Children[0] is ctrlExportComponentsDestination)
                {
                    WizardForExportToNewBundle();
                }
                else if (ctrlPanel.Children[0] is ctrlBundleNameAndVersion)
                {
                    // The arguments are lowercased here and the stored values in
                    // CheckDuplicateBundleName, so a new bundle Base 1.0 collides with an existing
                    // BASE 1.0.
                    if (CheckDuplicateBundleName(this.m_exportData.strBundleName.ToLower(), this.m_exportData.strBundleVersion.ToLower()))
                    {
                        ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show(
                                    "Please choose a unique name and version for the new bundle!",
                                    "Duplicate Name",
                                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }

                    // Skipped in the preselected flow, whose list starts at the name and version
                    // page. In the six-page new-bundle order the OS page sits at index 3; choosing
                    // all OS types removes it and leaves five pages, and picking a specific OS
                    // later puts it back at 3.
                    if (m_lstControls[0] is ctrlWelcome)
                    {
                        // Do not show os selection control if all operating systems are selected.  This is the first page.
                        if (m_exportData.SelectedOS == OSType.All)
                        {
                            // m_iMax drops only when Remove finds the page, so returning here with
                            // All still selected does not lower the count twice.
                            if (m_lstControls.Remove(m_ctrlBundleOperatingSystems))
                            {
                                m_iMax--;
                            }
                        }
                        else if (m_lstControls.Count > 3
                            && !(m_lstControls[3] is ctrlBundleOperatingSystems))
                        {
                            m_lstControls.Insert(3, m_ctrlBundleOperatingSystems);
                            m_iMax++;
                        }
                    }
                }
                else if (ctrlPanel.Children[0] is ctrlBundlePlatforms)
                {
                    // Each Next from this page creates another bundle in the repository; Back from
                    // the summary deletes the selected bundles so that returning here does not
                    // leave a stray one.
                    string strName = m_exportData.strBundleName;
                    string strKey = string.Empty;
                    // Windows and Linux pick their bundle keys; any other OS value keeps strKey as
                    // initialised.
                    switch (m_exportData.SelectedOS)
                    {
                        case OSType.Windows:
                            strKey = BRIVOVOBundles.WindowsBundle;
                            break;
                        case OSType.Linux:
                            strKey = BRIVOVOBundles.LinuxBundle;
                            break;
                        default: // All OS types
                            break;
                    }
                    Bundle newBundle = null;

                    ((Repository)m_exportData.Repository).CreateNewBundle(strKey, strName,
                        this.m_exportData.strBundleVersion, ref newBundle);

                    // On a null result the user stays on this page and nothing is added to
                    // SelectedBundles.
                    if (newBundle == null)
                    {
                        ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Error creating new Bundle!", "Creation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    m_exportData.SelectedBundles.Add(newBundle);
                    // Add selected platforms and operating systems to the export data bundle lists.
                    if (m_exportData.SelectedBundles.Count > 0)
                    {

                        // When choices exist, the OSes and platforms already linked to the
                        // selected bundles are first detached from SelectedBundles[0]. The chosen
                        // lists are then attached, replacing the old links instead of adding to
                        // them; the attach calls run even when a list is empty.
                        IController controller = Utility.CreateController();
                        if (m_exportData.lstOperatingSystems.Count > 0)
                        {
                            List<IOperatingSystem> oses = new List<IOperatingSystem>();

                            controller.GetOSesForBundles(m_exportData.SelectedBundles, ref oses);

                            controller.RemoveOperatingSystemsFromBundle(m_exportData.SelectedBundles[0], oses);

                        }
                        if (m_exportData.lstPlatforms.Count > 0)
                        {
                            List<IPlatform> platforms = new List<IPlatform>();

                            controller.GetSystemsForBundles(m_exportData.SelectedBundles, ref platforms);

                            controller.RemovePlatformsFromBundle(m_exportData.SelectedBundles[0], platforms);
                        }

                        controller.AddOperatingSystemsToBundle(m_exportData.SelectedBundles[0], m_exportData.lstOperatingSystems);
                        controller.AddPlatformsToBundle(m_exportData.SelectedBundles[0], m_exportData.lstPlatforms);
                    }
                }
            }
            else if (m_exportData.ExportToExistingBundle)
            {
                if (ctrlPanel.Children[0] is ctrlExportComponentsDestination)
                {
                    WizardForExportToExistingBundles();
                }
            }
            else if (m_exportData.ExportToNew)
            {
                if (ctrlPanel.Children[0] is ctrlExportComponentsDestination)
                {
                    WizardForExportToNewRepository();
                }
                else if (ctrlPanel.Children[0] is ctrlNameAndDescription)
                {
                    // Next is disabled and stays so until something calls EnableNextButton(true);
                    // the name comparison ignores case.
                    if (CheckDuplicateRepositoryName(this.m_importData.Name))
                    {
                        this.btnNext.IsEnabled = false;
                        string strMessage = "Please provide a different name, a repository with the same name already exists in the database!";

                        ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show(strMessage, "Duplicate Name", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
            }
            else if (m_exportData.ExportToExisting)
            {
                if (ctrlPanel.Children[0] is ctrlExportComponentsDestination)
                {
                    WizardForExportToExistingRepository();
                }
            }

            // Forward step: the old page's button becomes Complete and the new page's InProgress.
            // m_iPrevious takes the old index before m_iCurrent increments, so moving on from 1
            // gives previous 1 and current 2. When the new page is the last one the button reads
            // Finish, and the next click falls to the branch below.
            if (m_iCurrent + 1 < m_iMax)
            {
                UnSelectButton(m_hashButtons[(UserControl)ctrlPanel.Children[0]]);
                ctrlPanel.Children.RemoveAt(0);
                m_iPrevious = m_iCurrent++;
                m_importData.DirtyFlag = true;

                ctrlPanel.Children.Add(m_lstControls[m_iCurrent]);
                SelectButton(m_hashButtons[(UserControl)ctrlPanel.Children[0]]);

                btnBack.IsEnabled = true;
                m_exportData.DirtyFlag = true;

                if (m_iCurrent + 1 == m_iMax)
                {
                    btnNext.Content = "Finish";
                }

                return;
            }
            else if ((m_iCurrent + 1) == m_iMax)
            {
                string strDisclaimer = "";
                List<IBundle> lstBundlesNotRecommended = BundleOperations.FindTorritixRecommendedBundles(m_exportData.SelectedBundles);

                if (lstBundlesNotRecommended.Count > 0 && !SharedEvents.BundleDisclaimer(m_exportData.SelectedBundles, ref strDisclaimer))
                {
                    return;
                }

               ExportComponentViewModel model = new ExportComponentViewModel(m_exportData, m_importData, "", null);

                // In the existing-repository and both bundle modes the wait dialog's cancel button
                // reads Stop, matching the later message that partial data was committed.
                if (m_exportData.ExportToExisting || m_exportData.ExportToExistingBundle
                    || m_exportData.ExportToNewBundle)
                {
                    model.CancelText = "Stop";
                }

                var dialog = new PleaseWaitDialog(model);
                bool? flag = dialog.ShowDialog();

                bool boolActionCanceled = flag.HasValue ? flag.Value : false;

                // A true result from the wait dialog is the success path. In WPF, setting
                // DialogResult on a window opened with ShowDialog closes it, and a value of true
                // also keeps the Unloaded handler from deleting the new bundle.
                if (boolActionCanceled)
                {
                    _window.DialogResult = true;
                    var reportDialog = new PleaseWaitReportDialog(model);
                    reportDialog.ShowDialog();
                }
                else
                {
                    // Repositories reloaded by the model replace SelectedRepositories when it
                    // returns any. The message depends on the mode: stopped with partial commits
                    // for existing repositories and bundle targets, canceled for a new repository.
                    m_exportData.SelectedRepositories = model.GetReloadedRepositories() ?? m_exportData.SelectedRepositories;
                    if (m_exportData.ExportToExisting || m_exportData.ExportToExistingBundle
                        || m_exportData.ExportToNewBundle)
                    {
                        ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Exporting components into existing repository was stopped.\n"
                            + "Some data was partially committed.",
                                "Operation Stopped", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    else
                    {
                        ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Export components into new repository was canceled.", "Operation Canceled",
                            MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            }
        }
        #endregion
        
        #region btnBack_Click

        /******************************
         * Back button
         * **************************/
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // The platforms page's Next creates a new bundle every time it is passed, so going
            // back from the summary in new-bundle mode deletes the selected bundles from the
            // repository.
            if (m_exportData.ExportToNewBundle && ctrlPanel.Children[0] is ctrlExportComponentsSummary)
            {
                if (m_exportData.SelectedBundles.Count > 0)
                {
                    RepositoryOperations.RemoveBundlesFromRepository(ref m_exportData.SelectedBundles, m_exportData.Repository, ref m_strMessage);
                }
            }
            // Back step: the page being left gets its button set to Disabled, the page at
            // m_iPrevious is shown, and both indexes drop by one, so current 3 and previous 2
            // become 2 and 1. The shown page can no longer be the last, so Next gets back its
            // normal caption.
            if (m_iPrevious >= 0)
            {
                ReSetButton(m_hashButtons[(UserControl)ctrlPanel.Children[0]]);
                ctrlPanel.Children.RemoveAt(0);
                m_importData.DirtyFlag = false;

                ctrlPanel.Children.Add(m_lstControls[m_iPrevious]);
                SelectButton(m_hashButtons[(UserControl)ctrlPanel.Children[0]]);

                m_iCurrent = m_iPrevious;
                m_iPrevious--;

                btnNext.Content = "Next >";
            }

            // Back stays enabled until the first page, where m_iPrevious has reached -1.
            if (m_iPrevious < 0)
                btnBack.IsEnabled = false;
        }
        #endregion
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The default value of this metadata is true only inside a designer, so the hosting
            // window is looked up only at run time.
            if (!(bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                _window = System.Windows.Window.GetWindow(this);
            }

            // Preselection replaces the default order with the four-page new-bundle flow;
            // m_iCurrent is still 0, so the name and version page is shown first.
            if (preselectNewBundle)
            {
                SelectButton(m_hashButtons[m_ctrlNameAndVersion]);
                m_exportData.ExportToNewBundle = true;
                m_exportData.ExportToExisting = false;

                WizardForPreselectedNewBundle();
            }
            else
            {
                SelectButton(m_hashButtons[m_ctrlWelcome]);
            }

            // Client mode hides the OS, models, bundles and name-and-version step buttons; the
            // order of the pages themselves is unchanged.
            if(Utility.IsClientMode)
            {
                btnSelectOS.Visibility = Visibility.Collapsed;
                btnSelectModels.Visibility = Visibility.Collapsed;
                btnSelectBundles.Visibility = Visibility.Collapsed;
                btnNameAndVersion.Visibility = Visibility.Collapsed;
            }
            // The first page is placed here rather than in the constructor, after any reordering
            // above.
            ctrlPanel.Children.Add(m_lstControls[m_iCurrent]);
            btnBack.IsEnabled = false;
        }

        #region IWizard Members
        /// <summary>
        /// These methods let the pages switch the navigation buttons on or off through the IWizard
        /// interface.
        /// </summary>
        public void EnableNextButton(bool bEnable)
        {
            btnNext.IsEnabled = bEnable;
        }

        public void EnableBackButton(bool bEnable)
        {
            btnBack.IsEnabled = bEnable;
        }

        public void EnableCancelButton(bool bEnable)
        {
            btnCancel.IsEnabled = bEnable;
        }

        public void SetTitle(string strTitle)
        {
            // Relies on _window, so it only works after UserControl_Loaded has found the hosting
            // window.
            _window.Title = strTitle;
        }

        public event ButtonPressedDelegate NextButtonPressed;

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Raises NextButtonPressed with a new CancelEventArgs when there are subscribers.
            CancelEventArgs ce = new CancelEventArgs();
            if (NextButtonPressed != null)
            {
                NextButtonPressed(ce);
            }
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// The Tag stores the step state as a string: InProgress for the page shown, Complete for
        /// pages passed with Next, Disabled for pages left with Back.
        /// </summary>
        private static void SelectButton(Button button)
        {
            button.Tag = "InProgress";
        }

        private static void UnSelectButton(Button button)
        {
            button.Tag = "Complete";
        }

        private static void ReSetButton(Button button)
        {
            button.Tag = "Disabled";
        }
        #endregion

        /// <summary>
        /// Four pages with no welcome or destination step. The same page objects are reused by
        /// every rebuild, so anything entered on them carries over.
        /// </summary>
        void WizardForPreselectedNewBundle()
        {
            m_lstControls.Clear();

            m_lstControls.Add(m_ctrlNameAndVersion);
            m_lstControls.Add(m_ctrlBundleOperatingSystems);
            m_lstControls.Add(m_ctrlBundlePlatforms);
            m_lstControls.Add(m_ctrlSummary);

            m_iMax = m_lstControls.Count;

        }

        /// <summary>
        /// Welcome, destination, repository choice and summary; m_iMax follows the new count for
        /// the Next and Finish tests.
        /// </summary>
        void WizardForExportToExistingRepository()
        {
            m_lstControls.Clear();

            // Add controls
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlExportDestination);
            m_lstControls.Add(m_ctrlExportSelectRepository);
            m_lstControls.Add(m_ctrlSummary);

            m_iMax = m_lstControls.Count;

        }

        /// <summary>
        /// Welcome, destination, name and description for the new repository, then summary.
        /// </summary>
        void WizardForExportToNewRepository()
        {
            m_lstControls.Clear();

            // Add controls
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlExportDestination);
            m_lstControls.Add(m_ctrlNameAndDescription);
            m_lstControls.Add(m_ctrlSummary);

            m_iMax = m_lstControls.Count;

        }

        /// <summary>
        /// Welcome, destination, the list of existing bundles, then summary.
        /// </summary>
        void WizardForExportToExistingBundles()
        {
            m_lstControls.Clear();

            // Add controls
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlExportDestination);
            m_lstControls.Add(m_ctrlSelectBundlesList);
            m_lstControls.Add(m_ctrlSummary);

            m_iMax = m_lstControls.Count;

        }

        /// <summary>
        /// Six pages; the OS page at index 3 may be removed or put back when leaving the name and
        /// version page.
        /// </summary>
        void WizardForExportToNewBundle()
        {
            m_lstControls.Clear();

            // Add controls
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlExportDestination);
            m_lstControls.Add(m_ctrlNameAndVersion);
            m_lstControls.Add(m_ctrlBundleOperatingSystems);
            m_lstControls.Add(m_ctrlBundlePlatforms);
            m_lstControls.Add(m_ctrlSummary);

            m_iMax = m_lstControls.Count;

        }

        /// <summary>
        /// Loads the repository's bundles and reports whether one matches both name and version,
        /// comparing lowercased stored values with the arguments. If loading fails it returns
        /// false, so the name counts as free.
        /// </summary>
        bool CheckDuplicateBundleName(string strName, string strVersion)
        {
            List<IBundle> lstBundlesInRepository = new List<IBundle>();
            string strLogMessage = "";

            bool result = BundleOperations.GetBundlesForRepository("", m_exportData.Repository, ref lstBundlesInRepository, ref strLogMessage);

            if (!result)
            {
                return result;
            }

            return lstBundlesInRepository.Any(bundle =>
                                              bundle.Name.ToLower() == strName &&
                                              bundle.Version.ToLower() == strVersion);
        }

        static bool CheckDuplicateRepositoryName(string newName)
        {
            // Client mode searches repositories of every code, otherwise only REGULAR ones; the
            // match ignores case, so Main collides with MAIN.
            RepoCode repoCode;
            if (Utility.IsClientMode)
                repoCode = RepoCode.ALL;
            else
                repoCode = RepoCode.REGULAR;

            List<SimpleRepository> simpleRepositories = DataServiceApi.Instance.GetSimpleRepositories(new[] { repoCode });

            SimpleRepository simpleRepository = simpleRepositories.FirstOrDefault(r => string.Compare(r.Name, newName, StringComparison.InvariantCultureIgnoreCase) == 0);

            return simpleRepository != null;
        }

        private void InitializeControls()
        {
            // Find Matching Bundles
            var componentIDs = m_exportData.SelectedComponents.Select(component => component.ID);
            // Looks up the bundle IDs of the selected components in this repository for the bundle
            // list page; new Guid throws if the repository ID is not in GUID form.
            var theIDList = DataServiceApi.Instance.GetComponentBundleIdList(componentIDs.ToList(), new Guid(m_importData.Repository.ID));

            m_ctrlWelcome = new ctrlWelcome(this, ref m_importData);
            m_ctrlSelectSystemModels = new ctrlSelectSystemModels(ref m_importData, this);
            m_ctrlSelectOperatingSystems = new ctrlSelectOperatingSystems(ref m_importData, this);
            m_ctrlSelectBundlesList = new ctrlSelectBundlesList(ref m_importData, this, theIDList);
            m_ctrlExportDestination = new ctrlExportComponentsDestination(ref m_exportData, this);
            m_ctrlSummary = new ctrlExportComponentsSummary(ref m_exportData, m_importData, this);
            m_ctrlNameAndVersion = new ctrlBundleNameAndVersion(ref m_exportData, this, true);

            // The default order has seven pages: welcome, destination, name and version, OS,
            // models, bundles, summary; every page is also mapped to its step button.
            m_lstControls = new List<UserControl>();
            m_hashButtons = new Dictionary<UserControl, Button>();

            // Add controls
            m_lstControls.Add(m_ctrlWelcome);
            m_hashButtons.Add(m_ctrlWelcome, btnWelcome);

            m_lstControls.Add(m_ctrlExportDestination);
            m_hashButtons.Add(m_ctrlExportDestination, btnDestination);

            m_lstControls.Add(m_ctrlNameAndVersion);
            m_hashButtons.Add(m_ctrlNameAndVersion, btnNameAndVersion);

            m_lstControls.Add(m_ctrlSelectOperatingSystems);
            m_hashButtons.Add(m_ctrlSelectOperatingSystems, btnSelectOS);

            m_lstControls.Add(m_ctrlSelectSystemModels);
            m_hashButtons.Add(m_ctrlSelectSystemModels, btnSelectModels);

            m_lstControls.Add(m_ctrlSelectBundlesList);
            m_hashButtons.Add(m_ctrlSelectBundlesList, btnSelectBundles);

            m_lstControls.Add(m_ctrlSummary);
            m_hashButtons.Add(m_ctrlSummary, btnSummary);

            // These pages are mapped but not listed. btnSelectModels and btnSelectOS each end up
            // mapped to two pages, which the dictionary allows because its keys are the pages.
            m_ctrlNameAndDescription = new ctrlNameAndDescription(ref m_importData, this);
            m_hashButtons.Add(m_ctrlNameAndDescription, btnNameAndDescription);

            m_ctrlExportSelectRepository = new ctrlExportBundlesSelectRepository(this, ref m_exportData);
            m_hashButtons.Add(m_ctrlExportSelectRepository, btnSelectRepository);

            m_ctrlBundlePlatforms = new ctrlBundlePlatforms(ref m_exportData, this);
            m_hashButtons.Add(m_ctrlBundlePlatforms, btnSelectModels);

            m_ctrlBundleOperatingSystems = new ctrlBundleOperatingSystems(ref m_exportData, this);
            m_hashButtons.Add(m_ctrlBundleOperatingSystems, btnSelectOS);
        }
    }
}
