/*
 * Runs a step-by-step wizard that either imports bundles into a repository or creates a new bundle
 * by hand, showing one step page at a time in ctrlPanel. The pages share m_importData or
 * m_exportData with the wizard and receive it as IWizard, so they can toggle its buttons and set
 * the window title. m_lstControls holds the current page order, and m_iCurrent, m_iPrevious and
 * m_iMax index into it. That order is rebuilt when the user leaves the options page and adjusted
 * after the name page. Next on the last page runs the import or the bundle creation and closes the
 * window on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuabeDor.Dialogs;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMDataModels;
using Torritix.LORMETO.UI.Forms.Wizards.StepControls;
using ControlLibrary.Controls.Dialog;

namespace Torritix.LORMETO.UI.Forms.Wizards
{
    /// <summary>
    /// Interaction logic for ImportBundlesForm.xaml
    /// </summary>
    public partial class ImportBundlesForm : UserControl, IWizard
    {
        #region Members

        #region Step Controls

        /// <summary>
        /// Pages of the import path; each is created once in InitializeControls and the same
        /// instances are reused whenever the page order is rebuilt.
        /// </summary>
        StepControls.ctrlWelcome m_ctrlWelcome;
        StepControls.ctrlImportBundlesOptions m_ctrlOptions;
        StepControls.ctrlSelectSources m_ctrlSelectSources;
        StepControls.ctrlSelectSystemModels m_ctrlSelectSystemModels;
        StepControls.ctrlSelectOperatingSystems m_ctrlSelectOperatingSystems;
        StepControls.ctrlSelectBundles m_ctrlSelectBundles;
        StepControls.ctrlImportBundlesSummary m_ctrlSummary;
        /// <summary>
        /// Branding page; InitializeControls sets its view model from the repository ID.
        /// </summary>
        internal StepControls.ctrlSelectBrandingView ctrlBrandingView;

        //For Manually created Bundle
        private StepControls.ctrlBundleNameAndVersion m_ctrlNameAndVersion;
        private StepControls.ctrlBundlePlatforms m_ctrlBundlePlatforms;
        /// <summary>
        /// This page is inserted at or removed from position 3 of the manual page order, depending
        /// on the chosen OS type (see btnNext_Click).
        /// </summary>
        private StepControls.ctrlBundleOperatingSystems m_ctrlBundleOperatingSystems;

        #endregion

        /// <summary>
        /// The current page order; btnNext_Click and btnBack_Click navigate by index into it, and
        /// WizardForImportBundles or WizardForManuallyCreateBundle replace its contents.
        /// </summary>
        private List<UserControl> m_lstControls;

        /// <summary>
        /// Current User Control to be shown
        /// </summary>
        int m_iCurrent;

        /// <summary>
        /// Previously shown control
        /// </summary>
        int m_iPrevious;

        /// <summary>
        /// Total user controls
        /// </summary>
        int m_iMax;

        /// <summary>
        /// Passed to every import-path page when it is created; its flags, set here and by the
        /// pages, decide which path runs and what the last step does.
        /// </summary>
        ImportData m_importData;
        /// <summary>
        /// Collects the name, version, OS type, OSes and platforms for a manually created bundle.
        /// </summary>
        ExportData m_exportData;

        /// <summary>
        /// Hash of UserControl pageId with its associated Button
        /// </summary>
        Dictionary<UserControl, Button> m_hashButtons;

        /// <summary>
        /// Error text from the last import or bundle creation; it is shown in the failure message
        /// box.
        /// </summary>
        string m_strMessage;

        /// <summary>
        ///  The Window container of the user control when the control is in a window.
        /// </summary>
        private Window _window;

        #endregion

        #region Constructor
        public ImportBundlesForm(ref ImportData repData)
        {
            // Required to initialize variables
            InitializeComponent();
            m_hashButtons = new Dictionary<UserControl, Button>();
            // Set up our initial values.
            m_iCurrent = 0;
            m_iPrevious = -1;

            // A null repData is replaced by a new ImportData, and the two flags below are set
            // whatever the caller passed.
            m_importData = repData ?? new ImportData();
            m_importData.CreateEmpty = false;
            m_importData.FtpTorritixCom = true;
            // m_exportData takes the repository of m_importData, so both paths work on one
            // repository.
            m_exportData = new ExportData {Repository = m_importData.Repository};

            // Our pages are loaded. Initialize them.
            InitializeControls();

            // Read after InitializeControls because that call creates m_lstControls; the import
            // path gives 8 pages here.
            m_iMax = m_lstControls.Count;
        }
        #endregion

        #region Event handling

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // _window is looked up only outside design mode. It is captured before the first page
            // is added, because pages call SetTitle, which writes _window.Title.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                _window = Window.GetWindow(this);
            }

            // Select the welcome button automatically.
            SelectButton(this.m_hashButtons[(UserControl)m_ctrlWelcome]);

            //Load first control in to panel
            ctrlPanel.Children.Add(m_lstControls[m_iCurrent]);

            // Not needed on first dialog
            btnBack.IsEnabled = false;
        }

        /// <summary>
        /// Next Button click.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Passed to NextButtonPressed handlers so that the Select Sources page can cancel
            // leaving it.
            var cancelDownloadsEventArgs = new CancelEventArgs();


            //here we have to chage the controls and also count according to the bundle type selected
            if (ctrlPanel.Children[0] is ctrlImportBundlesOptions)
            {
                // ctrlPanel.Children[0] is always the page being left. On the options page the
                // whole order is rebuilt for the chosen path while m_iCurrent is still 1. Both
                // orders share Welcome and Options at 0 and 1, so advancing continues at index 2.
                if (m_importData.ImportBundles)
                    WizardForImportBundles();
                else
                    WizardForManuallyCreateBundle();
            }
            else if (ctrlPanel.Children[0] is ctrlBundleNameAndVersion)
            {
                // Name and version are compared case-insensitively by lowering both sides; a
                // duplicate stops navigation and keeps the user on this page.
                if (CheckDuplicateBundleName(m_exportData.strBundleName.ToLower(), m_exportData.strBundleVersion.ToLower()))
                {
                    Torritix_MessageBox.Show("Please choose a unique name and version for the new bundle!", "Duplicate Name",
                                         MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // The manual order is Welcome, Options, NameAndVersion, BundleOperatingSystems,
                // Platforms, Summary, so the OS page sits at 3. For NoOS it is removed and m_iMax
                // drops, e.g. from 6 to 5. If the page was already gone, Remove returns false and
                // m_iMax stays unchanged.
                if (m_exportData.SelectedOS == OSType.NoOS)
                {
                    // Remove the OS selector control;
                    // Which control:  m_lstControls[3] == m_ctrlBundleOperatingSystems
                    if (m_lstControls.Remove(m_ctrlBundleOperatingSystems))
                        --m_iMax;

                }
                else
                {
                    // For any other OS type the page is put back at 3 only when it is missing, so
                    // repeated visits never insert it twice.
                    if (!(m_lstControls[3] is ctrlBundleOperatingSystems))
                    {
                        // Add the OS selector
                        // Which control:  m_lstControls[3] == m_ctrlBundleOperatingSystems
                        m_lstControls.Insert(3, m_ctrlBundleOperatingSystems);
                        ++m_iMax;
                    }
                }
            }

            // Not yet on the last page, so advance. For example, with 6 pages a click on index 4
            // passes 4+1<6 and moves to index 5, which then turns Next into Finish.
            if (m_iCurrent + 1 < m_iMax)
            {
                // This notification goes out before the page change, even when a NextButtonPressed
                // handler then cancels the move.
                SharedEvents.ImportBundleWindowNextClick();

                // Check to see if this is the Select Sources screen, which implements the NextButtonPressed event
                if (ctrlPanel.Children[0] is ctrlSelectSources)
                {
                    if (NextButtonPressed != null)
                    {
                        // If a handler sets Cancel, Next is disabled and the page stays; the page
                        // can re-enable Next through EnableNextButton.
                        NextButtonPressed(cancelDownloadsEventArgs);

                        // If cancelDownloadsEventArgs.Cancel == true, do not navigate to the next window...
                        if (cancelDownloadsEventArgs.Cancel)
                        {
                            btnNext.IsEnabled = false;
                            return;
                        }
                    }
                }

                // The page being left is marked Complete, then the panel is emptied, so it never
                // holds more than one page.
                UnSelectButton(this.m_hashButtons[(UserControl)ctrlPanel.Children[0]]);
                ctrlPanel.Children.RemoveAt(0);
                // m_iPrevious takes the old index, which keeps it one below m_iCurrent;
                // btnBack_Click relies on this.
                m_iPrevious = m_iCurrent++;

                // DirtyFlag is set on every forward step and cleared on every Back.
                m_importData.DirtyFlag = true;
                ctrlPanel.Children.Add(m_lstControls[m_iCurrent]);
                SelectButton(this.m_hashButtons[(UserControl)ctrlPanel.Children[0]]);


                btnBack.IsEnabled = true;
                // Reaching the last index relabels Next as Finish; btnBack_Click restores the
                // label.
                if (m_iCurrent + 1 == m_iMax)
                {
                    btnNext.Content = "Finish";
                }
            }
            else if (m_iCurrent + 1 == m_iMax)
            {
                // On the last page, Next runs the chosen operation against the one repository the
                // user selected.
                List<IRepository> repositories = new List<IRepository> { m_importData.SelectedRepository };
                if (m_importData.ImportBundles)
                {
                    #region ImportBundle

                    // The view model keeps the import's error, which is read once the dialog has
                    // closed. An error means the import failed even when the dialog completed; an
                    // empty message after a cancelled dialog is taken to mean the user stopped it.
                    var viewModel = new ExpBundletoRepPleaseWaitViewModel(repositories, m_importData.SelectedBundles, ref m_strMessage);
                    // The wait dialog's cancel button reads Stop; stopping partway leaves the
                    // earlier bundles imported, as the message below says.
                    viewModel.CancelText = "Stop";
                    viewModel.SetTitle("Importing Bundles to Existing Repository");
                    viewModel.SetGeneralMessage("Importing bundles to repository...");

                    var dialog = new PleaseWaitDialog(viewModel);
                    bool? dialogResult = dialog.ShowDialog();
                    // m_strMessage is overwritten with the view model's error once the dialog
                    // closes.
                    m_strMessage = viewModel.ResultError;

                    var success = dialogResult.HasValue && dialogResult.Value && string.IsNullOrEmpty(m_strMessage);

                    if (success)
                    {
                        Torritix_MessageBox.Show("Bundles imported successfully", "Success", MessageBoxButton.OK,
                                             MessageBoxImage.Asterisk);
                        // Setting DialogResult on a window opened with ShowDialog closes it; on
                        // failure the window stays open on the summary page.
                        _window.DialogResult = true;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(m_strMessage))
                            Torritix_MessageBox.Show("Bundles import stopped.\nSome bundles were imported.", "Operation Stopped", MessageBoxButton.OK, MessageBoxImage.Warning);
                        else
                            Torritix_MessageBox.Show("Error while importing bundles - " + m_strMessage, "Failure",
                                                 MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    #endregion ImportBundle
                }
                else
                {
                    // Creates the bundle and attaches its OSes and platforms; on failure
                    // m_strMessage carries the error text shown below.
                    if (ImportNewBundleToRepository())
                    {
                        string strMsg = "";
                        strMsg = "Bundle Created...";
                        Torritix_MessageBox.Show(strMsg, "Success", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        _window.DialogResult = true;

                        // Listeners refresh the bundle view of this repository; its ID is parsed
                        // into a Guid here.
                        SharedEvents.MyBundlesViewRefresh(new Guid(m_importData.Repository.ID));
                    }
                    else
                    {
                        Torritix_MessageBox.Show("Error while importing bundles - " + m_strMessage, "Failure",
                                              MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                // Runs after either branch, whether the operation succeeded or failed.
                ModelManager.Instance.DisposeCreationWizardModelManager();
            }

        }

        /// <summary>
        /// Previous Button click.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // m_iPrevious is -1 only on page 0, so there Back does nothing except disable itself.
            if (m_iPrevious >= 0)
            {
                // Remove style from the button we're leaving...
                ReSetButton(this.m_hashButtons[(UserControl)ctrlPanel.Children[0]]);
                // The page being left was tagged Disabled through ReSetButton, unlike forward
                // moves, which tag it Complete.
                ctrlPanel.Children.RemoveAt(0);

                // Not dirty...
                m_importData.DirtyFlag = false;

                ctrlPanel.Children.Add(m_lstControls[m_iPrevious]);
                SelectButton(this.m_hashButtons[(UserControl)ctrlPanel.Children[0]]);
                // Going back one step keeps m_iPrevious one below m_iCurrent; for example, from
                // index 3, m_iCurrent becomes 2 and m_iPrevious 1.
                m_iCurrent = m_iPrevious;
                --m_iPrevious;

                // Any move back leaves the last page, so Finish reverts to Next.
                btnNext.Content = "Next >";
            }

            if (m_iPrevious < 0)
            {
                // Back is disabled once page 0 is shown.
                btnBack.IsEnabled = false;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates every page once, builds the import-path order and links each page to its button.
        /// It must run after InitializeComponent, which creates the buttons, and after m_importData
        /// and m_exportData are set.
        /// </summary>
        private void InitializeControls()
        {
            m_ctrlWelcome = new ctrlWelcome(this, ref m_importData);
            m_ctrlOptions = new ctrlImportBundlesOptions(this, ref m_importData);
            m_ctrlSelectSources = new ctrlSelectSources(ref m_importData, this);
            m_ctrlSelectSystemModels = new ctrlSelectSystemModels(ref m_importData, this);
            m_ctrlSelectOperatingSystems = new ctrlSelectOperatingSystems(ref m_importData, this);
            m_ctrlSelectBundles = new ctrlSelectBundles(ref m_importData, this);

            // The summary page gets both data objects, since it ends both page orders.
            m_ctrlSummary = new ctrlImportBundlesSummary(m_importData, m_exportData, this);
            ctrlBrandingView = new ctrlSelectBrandingView(ref m_importData, this);

            // Get the branding Versions Models
            ImportBrandingViewModel importBrandingVM = new ImportBrandingViewModel(new Guid(m_importData.Repository.ID));
            // Branding versions are loaded for the repository whose ID is parsed into a Guid here.
            this.ctrlBrandingView.BrandingVM = importBrandingVM;

            // This collection dictates the order in which the controls are displayed to the screen.
            //if you change the controls order change it also of the buttons
            m_lstControls = new List<UserControl>();
            m_lstControls.Add(m_ctrlWelcome);
            // Each page is keyed to its button; Dictionary.Add throws on a duplicate key, so each
            // page may be added only once.
            m_hashButtons.Add(m_ctrlWelcome, btnWelcome);
            m_lstControls.Add(m_ctrlOptions);
            m_hashButtons.Add(m_ctrlOptions, btnImportOptions);
            m_lstControls.Add(m_ctrlSelectSources);
            m_hashButtons.Add(m_ctrlSelectSources, btnSelectRepository);
            m_lstControls.Add(ctrlBrandingView);
            m_hashButtons.Add(ctrlBrandingView, btnFormFactor);
            m_lstControls.Add(m_ctrlSelectOperatingSystems);
            m_hashButtons.Add(m_ctrlSelectOperatingSystems, btnSelectOS);
            m_lstControls.Add(m_ctrlSelectSystemModels);
            m_hashButtons.Add(m_ctrlSelectSystemModels, btnSelectModels);
            m_lstControls.Add(m_ctrlSelectBundles);
            m_hashButtons.Add(m_ctrlSelectBundles, btnSelectBundles);
            m_lstControls.Add(m_ctrlSummary);
            m_hashButtons.Add(m_ctrlSummary, btnSummary);

            //for manually created bundle
            m_ctrlNameAndVersion = new ctrlBundleNameAndVersion(ref m_exportData, this, true);
            // The manual-path pages are only mapped to buttons here; they enter m_lstControls
            // through WizardForManuallyCreateBundle.
            m_hashButtons.Add(m_ctrlNameAndVersion, btnNameAndVersion);
            m_ctrlBundlePlatforms = new ctrlBundlePlatforms(ref m_exportData, this);
            m_hashButtons.Add(m_ctrlBundlePlatforms, btnPlatforms);
            m_ctrlBundleOperatingSystems = new ctrlBundleOperatingSystems(ref m_exportData, this);
            // Both OS pages share btnSelectOS, so that one button tracks whichever OS page is
            // current.
            m_hashButtons.Add(m_ctrlBundleOperatingSystems, btnSelectOS);
        }

        /// <summary>
        /// Restores the same 8-page order as InitializeControls, undoing any earlier manual-path
        /// order.
        /// </summary>
        private void WizardForImportBundles()
        {
            m_lstControls.Clear();
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlOptions);
            m_lstControls.Add(m_ctrlSelectSources);
            m_lstControls.Add(ctrlBrandingView);
            m_lstControls.Add(m_ctrlSelectOperatingSystems);
            m_lstControls.Add(m_ctrlSelectSystemModels);
            m_lstControls.Add(m_ctrlSelectBundles);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        /// <summary>
        /// Six pages; btnNext_Click may later drop the OS page at index 3 for NoOS bundles.
        /// </summary>
        private void WizardForManuallyCreateBundle()
        {
            m_lstControls.Clear();
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlOptions);
            m_lstControls.Add(m_ctrlNameAndVersion);
            //the order of the following control is important. The OS page page has to be inserted MANUALLY
            //when the user chooses a bundle type of "complete with payload" 
            m_lstControls.Add(m_ctrlBundleOperatingSystems);
            m_lstControls.Add(m_ctrlBundlePlatforms);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        /// <summary>
        /// Checks duplicate bundle name in the selected repository
        /// </summary>
        private bool CheckDuplicateBundleName(string strName, string strVersion)
        {
            List<IBundle> lstBundles = new List<IBundle>();
            string strErrMsg = "";
            // Lists the bundles of m_exportData.Repository; callers pass the name and version
            // already lowered. If the listing fails, the name counts as unique.
            if (BundleOperations.GetBundlesForRepository("", m_exportData.Repository, ref lstBundles, ref strErrMsg))
            {
                // For example, an existing bundle "Base" with version "1.0A" matches the arguments
                // "base" and "1.0a".
                return lstBundles.Any(bundle => bundle.Name.ToLower() == strName && bundle.Version.ToLower() == strVersion);
            }
            return false;

        }

        private bool ImportNewBundleToRepository()
        {
            bool bResult = false;
            string name = m_exportData.strBundleName;

            // The OS text sent to the repository; an OSType other than these three leaves it
            // empty.
            string osType = "";
            switch (m_exportData.SelectedOS)
            {
                case OSType.Windows:
                    osType = "windows";
                    break;
                case OSType.Linux:
                    osType = "linux";
                    break;
                case OSType.NoOS:
                    osType = "ANY";
                    break;
            }
            IBundle bundle = null;
            // The method's result comes from this call alone, and m_strMessage receives its error
            // text.
            bResult = RepositoryOperations.AddNewBundleToRepository(ref bundle, ref m_importData.Repository, name, m_exportData.strBundleVersion, osType, ref m_strMessage);

            IController appsController = Utility.CreateController();

            //first remove all the OSes currently available in bundle
            if (m_exportData.lstOperatingSystems.Count != 0)
            {
                // Only when OSes were chosen are the new bundle's current OSes fetched and removed
                // first, so the chosen list replaces them.
                List<IOperatingSystem> osList = new List<IOperatingSystem>();
                List<IBundle> tempBundleList = new List<IBundle> { bundle };
                appsController.GetOSesForBundles(tempBundleList, ref osList);
                appsController.RemoveOperatingSystemsFromBundle(bundle, osList);
            }

            // The OSes and platforms chosen on the manual pages are attached to the new bundle.
            appsController.AddOperatingSystemsToBundle(bundle, m_exportData.lstOperatingSystems);
            appsController.AddPlatformsToBundle(bundle, m_exportData.lstPlatforms);

            return bResult;
        }

        #endregion

        #region Button Highlighting
        /// <summary>
        /// Tag records a button's step state: InProgress for the current page, Complete for a page
        /// passed going forward, Disabled for a page left with Back.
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

        #region IWizard Methods
        /// <summary>
        /// Pages call this to gate navigation; for example, the name page enables Next only while
        /// both name and version are filled.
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
        /// <summary>
        /// Writes the host window's title; _window stays null until Loaded runs outside design
        /// mode.
        /// </summary>
        public void SetTitle(string strTitle)
        {
            _window.Title = strTitle;
        }
        /// <summary>
        /// Raised only when Next is clicked on the Select Sources page; a CancelEventArgs with
        /// Cancel set blocks the move.
        /// </summary>
        public event ButtonPressedDelegate NextButtonPressed;
        #endregion
    }
}
