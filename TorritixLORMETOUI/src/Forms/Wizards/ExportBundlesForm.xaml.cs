/*
 * Runs a step-by-step export wizard that gathers choices into one shared ExportData object and
 * then either hands a chosen export kind back to the caller or exports bundles into a repository
 * itself. The screen path starts as welcome, destination and summary. btnNext_Click adds or
 * removes optional screens based on the current screen's choices, and MoveNext and btnBack_Click
 * swap the single child of ctrlPanel for the screen at the new index. Each screen is paired with a
 * sidebar button whose Tag records its progress. m_iMax must always equal m_lstControls.Count,
 * which InsertScreenControl and RemoveScreenControl maintain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using QuabeDor.Dialogs;
using Torritix.LORMETO.UI.Forms.Wizards.StepControls;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMLibrary;
using Utilities;

namespace Torritix.LORMETO.UI.Forms.Wizards
{
    public partial class ExportBundlesForm : IWizard
    {
        #region MembersPrivate Data

        /// <summary>
        /// One folder picker is reused by every step that asks for an output folder; cancelling it
        /// aborts the Next click before the screen changes.
        /// </summary>
        private readonly System.Windows.Forms.FolderBrowserDialog dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
        /// <summary>
        /// Ordered screen path currently in effect; m_iCurrent and m_iPrevious index into it, so
        /// inserts and removals change what Next and Back reach.
        /// </summary>
        private List<UserControl> m_lstControls;
        /// <summary>
        /// m_iPrevious is -1 on the first screen and otherwise one less than m_iCurrent, because
        /// MoveNext sets it from the old index and Back decrements both together.
        /// </summary>
        private int m_iCurrent;
        private int m_iPrevious;
        private int m_iMax;
        /// <summary>
        /// The same instance is passed by ref to every step control, so their edits land here and
        /// are read back by btnNext_Click and CompleteWizard.
        /// </summary>
        public ExportData m_exportBundlesData;
        /// <summary>
        /// Holds the name and description typed on the name screen, which btnNext_Click copies into
        /// the new repository fields of m_exportBundlesData.
        /// </summary>
        private ImportData m_importData;
        private ctrlWelcome m_ctrlExportWelcome;
        private ctrlExportBundlesDestination m_ctrlExportDestination;
        private ctrlExportBundleLWDPOptions m_ctrlExportBundleLWDPOptions;
        private ctrlExportBundlesSummary m_ctrlExportSummary;
        private ctrlExportBundlesSelectRepository m_ctrlExportSelectRepository;
        private ctrlNameAndDescription m_ctrlNameAndDescription;
        public ctrlExportBundlesPlugins m_ctrlExportBundlesPlugins;
        private ctrlExportBundleSelectCustomScript m_ctrlExportBundleSelectCustomScript;
        /// <summary>
        /// Maps each step control to its sidebar button; every control is registered in
        /// InitializeControls, so lookups succeed even for screens inserted later.
        /// </summary>
        private Dictionary<UserControl, Button> m_hashButtons;
        private Window _window;
        /// <summary>
        /// Passed by ref into the please-wait view model in CompleteWizard.
        /// </summary>
        private string m_strError = string.Empty;
        ExportLWDPOptionDataModel exportLwdpOptionDataModel;
        /// <summary>
        /// These flags are public so the caller can read which export to start after the window
        /// closes with DialogResult true; CompleteWizard sets at most one of them per call.
        /// </summary>
        public bool InitiateSUUExport = false;
        public bool InitiateDDMExport = false;
        public bool InitiateLWDPExport = false;
        public bool InitiateRawDrvPackExport = false;


        #endregion MembersPrivate Data
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportBundlesForm(ref ExportData bundlesData)
        {

            // The options model is a shared singleton, so it is reset here to keep force and
            // combine settings from an earlier wizard run out of this one.
            exportLwdpOptionDataModel = ExportLWDPOptionDataModel.INSTANCE;
            //paranoid
            exportLwdpOptionDataModel.Reset();

            InitializeComponent();
            m_iCurrent = 0;       //Current Index
            m_iPrevious = -1;     // Previos Index
            // A null argument is replaced by a fresh object held only in the field; the caller's
            // variable is not reassigned, so results are read through m_exportBundlesData.
            m_exportBundlesData = bundlesData ?? new ExportData();
            m_hashButtons = new Dictionary<UserControl, Button>();
            m_importData = new ImportData { ExportBundles = true } ;
            // Must run after m_hashButtons and m_importData exist, because it registers controls
            // in the dictionary and passes m_importData to them, and before m_iMax, which counts
            // the list it builds.
            InitializeControls();
            // Starts at 3: welcome, destination and summary.
            m_iMax = m_lstControls.Count;  //Number of screens
        }
        #endregion Constructor
        #region Button Click Events

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // With three screens and the summary showing, m_iCurrent is 2 and 2 + 1 equals m_iMax,
            // so the else branch finishes the wizard instead of advancing.
            if (m_iCurrent + 1 < m_iMax)
            {
                // The custom script screen is only on the path for ISO export; inserting at
                // m_iCurrent + 1 makes it the screen right after plugins.
                if (ctrlPanel.Children[0] is ctrlExportBundlesPlugins)
                {
                    if (m_exportBundlesData.ExportToISO)
                    {
                        InsertScreenControl(m_ctrlExportBundleSelectCustomScript);
                    }
                    else
                    {
                        RemoveScreenControl(m_ctrlExportBundleSelectCustomScript);
                    }

                    string strOutPutFolder = "";
                    if (dlgFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        strOutPutFolder = dlgFolder.SelectedPath;

                    }
                    else
                    {
                        return;
                    }
                    m_exportBundlesData.OutPutFolder = strOutPutFolder;

                    RemoveScreenControl(m_ctrlExportSelectRepository);
                    RemoveScreenControl(m_ctrlNameAndDescription);
                }

                // The destination choice decides the rest of the path. For example, from [welcome,
                // destination, summary] at index 1, choosing an existing repository inserts the
                // select-repository screen at index 2 and raises m_iMax to 4.
                if (ctrlPanel.Children[0] is ctrlExportBundlesDestination)
                {
                    if (m_exportBundlesData.ExportToRepository)
                    {
                        if (m_exportBundlesData.ExportToExisting)
                        {
                            RemoveScreenControl(m_ctrlNameAndDescription);
                            InsertScreenControl(m_ctrlExportSelectRepository);
                        }
                        else if (m_exportBundlesData.ExportToNew)
                        {
                            RemoveScreenControl(m_ctrlExportSelectRepository);
                            InsertScreenControl(m_ctrlNameAndDescription);
                        }
                        // Screens from other destinations are removed, so a user who goes Back and
                        // changes the destination does not keep screens left over from the earlier
                        // choice.
                        RemoveScreenControl(m_ctrlExportBundlesPlugins);
                        RemoveScreenControl(m_ctrlExportBundleSelectCustomScript);
                        RemoveScreenControl(m_ctrlExportBundleLWDPOptions);
                    }
                    else if (m_exportBundlesData.ExportLightWeightDeploy)
                    {
                        InsertScreenControl(m_ctrlExportBundleLWDPOptions);
                        RemoveScreenControl(m_ctrlExportSelectRepository);
                        RemoveScreenControl(m_ctrlNameAndDescription);
                        RemoveScreenControl(m_ctrlExportBundlesPlugins);
                        RemoveScreenControl(m_ctrlExportBundleSelectCustomScript);
                    }
                    else if (m_exportBundlesData.ExportToSUUISO || m_exportBundlesData.ExportToSUUDirectory || m_exportBundlesData.ExportToISO)
                    {
                        InsertScreenControl(m_ctrlExportBundlesPlugins);
                        RemoveScreenControl(m_ctrlExportSelectRepository);
                        RemoveScreenControl(m_ctrlNameAndDescription);
                        RemoveScreenControl(m_ctrlExportBundleSelectCustomScript);
                        RemoveScreenControl(m_ctrlExportBundleLWDPOptions);
                    }
                    else
                    {
                        // Any other destination asks for the folder at once and leaves only the
                        // summary after this screen.
                        string strOutPutFolder = "";
                        if (dlgFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            strOutPutFolder = dlgFolder.SelectedPath;
                        }
                        else
                        {
                            return;
                        }
                        m_exportBundlesData.OutPutFolder = strOutPutFolder;


                        RemoveScreenControl(m_ctrlExportSelectRepository);
                        RemoveScreenControl(m_ctrlNameAndDescription);
                        RemoveScreenControl(m_ctrlExportBundlesPlugins);
                        RemoveScreenControl(m_ctrlExportBundleSelectCustomScript);
                        RemoveScreenControl(m_ctrlExportBundleLWDPOptions);
                    }
                }
                else if (ctrlPanel.Children[0] is ctrlNameAndDescription)
                {
                    // Rejecting a duplicate disables Next and returns, so the user stays on this
                    // screen until the name changes.
                    if (CheckDuplicateRepositoryName(m_importData.Name))
                    {
                        btnNext.IsEnabled = false;
                        Torritix_MessageBox.Show("Please provide a different name, a repository with the same name already exists in the database!", "Duplicate Name",
                            MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    // The stored repository name is trimmed; the description is stored as typed.
                    m_exportBundlesData.strNewRepositoryName = m_importData.Name.Trim();
                    m_exportBundlesData.strNewRepositoryDescription = m_importData.Description;
                }
                else if (ctrlPanel.Children[0] is ctrlExportBundleLWDPOptions)
                {
                    string strOutPutFolder = "";

                    //ugly hack made due to reusing existing code
                    exportLwdpOptionDataModel.ForceOption = m_exportBundlesData.ExportLWDPForce;
                    // Force and combine choices are copied into the shared options model before
                    // the folder prompt, so they are set even if the prompt is then cancelled.
                    exportLwdpOptionDataModel.CombineOption = m_exportBundlesData.ExportLWDPCombine;

                    if (dlgFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        strOutPutFolder = dlgFolder.SelectedPath;

                    }
                    else
                    {
                        return;
                    }
                    m_exportBundlesData.OutPutFolder = strOutPutFolder;

                    RemoveScreenControl(m_ctrlExportSelectRepository);
                    RemoveScreenControl(m_ctrlNameAndDescription);
                    RemoveScreenControl(m_ctrlExportBundlesPlugins);
                    RemoveScreenControl(m_ctrlExportBundleSelectCustomScript);
                }

                // The finished screen's button is marked complete before MoveNext replaces the
                // screen and marks the next button in progress.
                IndicateCurrentScreenComplete();
                MoveNext();
            }
            else if (m_iCurrent + 1 == m_iMax)
            {
                CompleteWizard();
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // Steps back exactly one index. The screen list itself is not restored, because the
            // next Next click on an earlier screen re-evaluates which optional screens belong on
            // the path.
            if (m_iPrevious >= 0)
            {
                // The screen being left gets its button reset to disabled, since it is no longer
                // reached on the current path.
                ReSetButton(m_hashButtons[(UserControl)ctrlPanel.Children[0]]);
                ctrlPanel.Children.RemoveAt(0);
                ctrlPanel.Children.Add(m_lstControls[m_iPrevious]);
                SelectButton(m_hashButtons[(UserControl)ctrlPanel.Children[0]]);
                m_iCurrent = m_iPrevious;
                m_iPrevious--;
                // Leaving any screen via Back means the shown screen is not the last, so the
                // Finish label is reverted.
                btnNext.Content = "Next >";
            }
            if (m_iPrevious < 0) //For Fist Screen
            {
                btnBack.IsEnabled = false;
            }
        }

        #endregion Button Click Events

        #region Control Events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The window lookup is skipped in the designer; at runtime _window must be set here
            // before SetTitle or CompleteWizard use it.
            if (!((bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue))
                _window = Window.GetWindow(this);
            SelectButton(btnWelcome);
            // ctrlPanel always holds exactly one child, which is why every navigation method reads
            // the current screen as Children[0].
            ctrlPanel.Children.Add(m_lstControls[m_iCurrent]);        // Add the first Screen
            btnBack.IsEnabled = false;
        }

        #endregion

        #region Private Methodes

        /// <summary>
        /// Initializing the Wizard Controls
        /// </summary>
        private void InitializeControls()
        {
            // Every possible screen is built up front, including the optional ones, so they keep
            // their entered values when removed and re-inserted.
            m_ctrlExportWelcome = new ctrlWelcome(this, ref m_importData);
            m_hashButtons.Add(m_ctrlExportWelcome, btnWelcome);
            m_ctrlExportDestination = new ctrlExportBundlesDestination(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportDestination, btnDestination);
            m_ctrlExportBundleLWDPOptions = new ctrlExportBundleLWDPOptions(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportBundleLWDPOptions, btnLWDPOptions);
            m_ctrlExportBundlesPlugins = new ctrlExportBundlesPlugins(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportBundlesPlugins, btnPlugin);
            m_ctrlExportSummary = new ctrlExportBundlesSummary(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportSummary, btnSummary);
            m_ctrlExportSelectRepository = new ctrlExportBundlesSelectRepository(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportSelectRepository, btnSelectRepository);
            // The name screen is bound to m_importData rather than the export data, unlike the
            // other step controls.
            m_ctrlNameAndDescription = new ctrlNameAndDescription(ref m_importData, this);
            m_hashButtons.Add(m_ctrlNameAndDescription, btnNameAndDescription);
            m_ctrlExportBundleSelectCustomScript = new ctrlExportBundleSelectCustomScript(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportBundleSelectCustomScript, btnSelectCustomScript);
            // Only the screens every export uses; the optional screens are inserted by
            // btnNext_Click.
            m_lstControls = new List<UserControl> { m_ctrlExportWelcome, m_ctrlExportDestination, m_ctrlExportSummary };
        }

        private void CompleteWizard()
        {
            // Checks run in this order and the first match wins, so SUU wins over ISO if both are
            // set. If none matches, nothing happens and the window stays open.
            if (m_exportBundlesData.ExportToSUUISO || m_exportBundlesData.ExportToSUUDirectory)
            {
                // OutPutFolder is replaced by the path returned for a date-stamped subfolder
                // labelled SUU; each file-based branch does the same with its own label.
                m_exportBundlesData.OutPutFolder = FileIOOperations.CreateDateStampSubfolder(m_exportBundlesData.OutPutFolder, "SUU");
                InitiateSUUExport = true;
                _window.DialogResult = true;
            }
            else if(m_exportBundlesData.ExportToISO)
            {
                m_exportBundlesData.OutPutFolder = FileIOOperations.CreateDateStampSubfolder(m_exportBundlesData.OutPutFolder, "BootableISO");
                InitiateDDMExport = true;
                _window.DialogResult = true;
            }
            else if(m_exportBundlesData.ExportDriverPack)
            {
                m_exportBundlesData.OutPutFolder = FileIOOperations.CreateDateStampSubfolder(m_exportBundlesData.OutPutFolder, "DriverPacks");
                InitiateRawDrvPackExport = true;
                _window.DialogResult = true;
            }
            else if(m_exportBundlesData.ExportLightWeightDeploy)
            {
                m_exportBundlesData.OutPutFolder = FileIOOperations.CreateDateStampSubfolder(m_exportBundlesData.OutPutFolder, "LightScripts");
                InitiateLWDPExport = true;
                _window.DialogResult = true;
            }
            else if (m_exportBundlesData.ExportToExisting || m_exportBundlesData.ExportToNew)
            {
                // Repository exports run inside this method behind a modal please-wait dialog
                // instead of being handed back to the caller.
                ExpBundletoRepPleaseWaitViewModel viewModel = null;
                if (m_exportBundlesData.ExportToExisting)
                {
                    // The cancel button reads "Stop" here, matching the message below that
                    // stopping an export into an existing repository may leave partial data
                    // committed.
                    viewModel = new ExpBundletoRepPleaseWaitViewModel(m_exportBundlesData.SelectedRepositories, m_exportBundlesData.SelectedBundles,ref m_strError) { CancelText = "Stop" }; 
                       
                }
                else
                {                    
                    // A new repository export takes the name, description and output folder
                    // gathered earlier; NewRepository is passed by ref.
                    viewModel = new ExpBundletoRepPleaseWaitViewModel(ref m_exportBundlesData.NewRepository, m_exportBundlesData.SelectedBundles, m_exportBundlesData.strNewRepositoryName, m_exportBundlesData.OutPutFolder, m_exportBundlesData.strNewRepositoryDescription, ref m_strError);
                }

                var dialog = new PleaseWaitDialog(viewModel);
                bool? result = dialog.ShowDialog();

                // A null dialog result counts the same as false and takes the stopped or cancelled
                // branch.
                if (result ?? false)
                {
                    if (!m_exportBundlesData.ExportToExisting)
                    {
                        // The created repository is read from the view model, so callers see it in
                        // NewRepository after a successful new-repository export.
                        m_exportBundlesData.NewRepository = viewModel.Resultrepository;
                    }
                    // operation was successful
                    Torritix_MessageBox.Show("Bundles exported successfully",
                            "Success", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    _window.DialogResult = true;
                    SharedEvents.MyRepositoriesRefresh(null, null); // to refresh the repositories list if "Finish" is clicked
                }
                else
                {
                    // operation was canceled
                    m_exportBundlesData.SelectedRepositories = viewModel.GetReloadedRepositories() ?? m_exportBundlesData.SelectedRepositories;

                    if (m_exportBundlesData.ExportToExisting)
                    {
                        Torritix_MessageBox.Show("Exporting bundles into  existing repository was stopped.\nSome data was partially committed.",
                                "Operation Stopped", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        SharedEvents.MyRepositoriesRefresh(null, null); // to refresh the repositories list
                    }
                    else
                    {
                        Torritix_MessageBox.Show("Export bundles into repository was canceled.",
                            "Operation Canceled", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            }
            
        }

         private void IndicateCurrentScreenComplete()
        {
            UnSelectButton(m_hashButtons[(UserControl)ctrlPanel.Children[0]]);
        }

        private void MoveNext()
        {
            // An empty script path is allowed, and only a non-empty path to a missing file is
            // rejected. In that case m_iCurrent is lowered first, so the increment below lands on
            // the same index: with the script screen at 3, m_iCurrent goes 3 to 2, then back to 3,
            // and the same screen is shown again.
            if (ctrlPanel.Children[0].Equals(m_ctrlExportBundleSelectCustomScript))
            {
                if (!File.Exists(m_exportBundlesData.CustomBundleScript) && !string.IsNullOrEmpty(m_exportBundlesData.CustomBundleScript))
                {
                    Torritix_MessageBox.Show("Custom Script location is invalid!", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand  );
                    --m_iCurrent;
                    EnableNextButton(false);
                }
                else
                {
                    EnableNextButton(true);
                }

              
            }

            ctrlPanel.Children.RemoveAt(0);
            // Post-increment: m_iPrevious takes the old index and m_iCurrent the next, keeping
            // them one apart for btnBack_Click.
            m_iPrevious = m_iCurrent++;
            ctrlPanel.Children.Add(m_lstControls[m_iCurrent]);        // Add the next Screen
            SelectButton(m_hashButtons[(UserControl)ctrlPanel.Children[0]]);
            btnBack.IsEnabled = true;
            // Showing the last screen turns Next into Finish, and the next click goes to
            // CompleteWizard.
            if (m_iCurrent + 1 == m_iMax)
                btnNext.Content = "Finish";
        }

        private void RemoveScreenControl(UserControl ctrl)
        {
            // Removal and the count change happen only when the control is present, so repeated
            // removals keep m_iMax equal to the list count.
            if (m_lstControls.Contains(ctrl))
            {
                m_lstControls.Remove(ctrl);
                m_iMax--;
            }
        }

        private void InsertScreenControl(UserControl ctrl)
        {
            if (!m_lstControls.Contains(ctrl))
            {
                // Inserting right after the current index makes the control the next screen. A
                // control already on the path is left where it is.
                m_lstControls.Insert(m_iCurrent + 1, ctrl);
                m_iMax++;
            }
        }

        private static bool CheckDuplicateRepositoryName(string newName)
        {
            // Fetches every repository and compares names with an invariant, case-insensitive
            // test, so "Repo" and "repo" count as duplicates.
            var repositories = DataServiceApi.Instance.GetSimpleRepositories();
            var existingRepo = repositories.FirstOrDefault(r => string.Compare(r.Name, newName, StringComparison.InvariantCultureIgnoreCase) == 0);
            return existingRepo != null;
        }

        private static void SelectButton(Button button)
        {
            // The sidebar progress state is held only in the button's Tag string, set here and by
            // the two methods below.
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

        #endregion Private Methodes

        #region IWizard

        /// <summary>
        /// Step controls receive this form as the IWizard argument in their constructors and use
        /// these members to change the wizard's buttons and title.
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
            // Relies on _window, which is only set in UserControl_Loaded.
            _window.Title = strTitle;
        }

        public event ButtonPressedDelegate NextButtonPressed;

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Each Next press gets a fresh CancelEventArgs; its Cancel value is not read after the
            // handlers run.
            CancelEventArgs args = new CancelEventArgs();
            if (NextButtonPressed != null)
            {
                NextButtonPressed(args);
            }
        }

        #endregion IWizard
    }
}
