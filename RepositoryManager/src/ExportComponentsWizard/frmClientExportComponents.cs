/*
 * Runs the Export Components wizard, a modal form that shows one page control at a time in
 * ctrlPanel while a sidebar of buttons marks the current step in white and finished steps with a
 * check image. Every page shares the same ExportData and ImportData objects and calls back through
 * IWizard to enable buttons or set the title. When Next leaves the destination page on a
 * repository export, the page list is rebuilt for the new-repository or existing-repository path.
 * Finish runs the export on waitWorker behind a PleaseWait dialog, and the form stays open if it
 * fails.
 */
using RepositoryManager.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RepositoryManager.CreateRepositoryWizard;

using RepositoryManager.ExportBundlesWizard;
using RepositoryManager.Properties;

namespace RepositoryManager.ExportComponentsWizard
{
    public partial class frmClientExportComponents : Form, IWizard
    {
        // class variables

        private Form m_parent;
        /// <summary>
        /// Passed by ref to the welcome, selection, name-and-description and summary pages, so they
        /// all read and write this one instance; its Name and Description feed the duplicate-name
        /// check and new-repository creation.
        /// </summary>
        private ImportData m_importData;
        /// <summary>
        /// Shared the same way with the destination, name-and-version, repository, bundle and
        /// summary pages; its ExportTo flags pick the page path in btnNext_Click and the operation
        /// in waitWorker_DoWork.
        /// </summary>
        private ExportData m_exportData;

        #region Controls created for Create Repository Wizard

        /// <summary>
        /// Each page is created once in InitializeControls and the same instance is shown again on
        /// every visit.
        /// </summary>
        ctrlWelcome m_ctrlWelcome;
        ctrlSelectSystemModels m_ctrlSelectSystemModels;
        ctrlSelectOperatingSystems m_ctrlSelectOperatingSystems;
        ctrlSelectBundlesList m_ctrlSelectBundlesList;
        ctrlSelectFormFactor m_ctrlSelectFormFactor;
        ctrlClientExportComponentsDestination m_ctrlClientExportDestination; // Control created for export destination 
        ctrlExportComponentsSummary m_ctrlSummary;
        ctrlBundleNameAndVersion m_ctrlNameAndVersion;
        ctrlNameAndDescription m_ctrlNameAndDescription;
        ctrlExportBundlesSelectRepository m_ctrlExportSelectRepository;
        ctrlBundlePlatforms m_ctrlBundlePlatforms;
        ctrlBundleOperatingSystems m_ctrlBundleOperatingSystems;

        /// <summary>
        /// Page order of the active path; m_iCurrent indexes into it, and the WizardFor methods
        /// clear and refill it.
        /// </summary>
        List<UserControl> m_lstControls;
        #endregion

        Image m_imgCheck;
        /// <summary>
        /// Index in m_lstControls of the page now in ctrlPanel; starts at 0, the welcome page.
        /// </summary>
        int m_iCurrent;
        /// <summary>
        /// Index Back returns to; after every Next or Back it equals m_iCurrent - 1, and -1
        /// disables Back. It also starts at 0, but Back is disabled at load.
        /// </summary>
        int m_iPrevious;
        /// <summary>
        /// Page count of the active path; m_iCurrent + 1 == m_iMax marks the last page, where Next
        /// becomes Finish.
        /// </summary>
        int m_iMax;
        /// <summary>
        /// Sidebar button for every page, including pages outside the current path; two pairs of
        /// pages share btnSelectModels and btnSelectOS, so a button can appear twice among the
        /// values.
        /// </summary>
        Dictionary<Control, Button> m_hashButtons;
        /// <summary>
        /// Error text filled by the repository operations and shown when the export fails.
        /// </summary>
        String m_strMessage;
        /// <summary>
        /// Modal dialog shown while waitWorker runs; DoWork hands it back to be closed.
        /// </summary>
        PleaseWait waitWindow;

        // List to store validation results for repository
        private List<Interfaces.Applications.Objects.IBundleValidation> m_lstValidationResults = new List<Interfaces.Applications.Objects.IBundleValidation>();


        // for event handler

        public event ButtonPressedDelegate NextButtonPressed;


        /// <summary>
        /// Constructor for the form
        /// </summary>
        public frmClientExportComponents(Form parent, ref ExportData exportData)
        {
            // The caller's reference is replaced when it passes null, so the caller gets back the
            // same ExportData this wizard fills in. Its repository's Location is read below only
            // when one is set.
            InitializeComponent();
            m_parent = parent;
            if (exportData == null)
            {
                exportData = new ExportData();
            }
            m_exportData = exportData;
            m_importData = new ImportData();
            m_importData.ExportComponents = true;

            // Defaults the destination to an existing repository; btnNext_Click tests ExportToNew
            // first, so this only decides the path when ExportToNew is false on leaving the
            // destination page.
            m_exportData.ExportToExisting = true;
            m_importData.Repository = m_exportData.Repository;
            if (m_exportData.Repository != null)
            {
                m_importData.RepositorySource = m_exportData.Repository.Location;
            }
            // Loaded repositories are stored on the shared ExportData before InitializeControls
            // builds the pages that receive it.
            m_exportData.ExistingRepositories = LoadedRepositories.GetLoadedRepositoriesList();
            InitializeControls();
            // Covers all eight pages of the initial list until Next from the destination page
            // picks a shorter path.
            m_iMax = m_lstControls.Count;
            // load all the images
            m_imgCheck = Resources.Check;
        }


        /// <summary>
        /// This function initializes all the controls that are needed
        /// for the wizard. 
        /// </summary>
        private void InitializeControls()
        {
            // The order added to m_lstControls below is the default path; the four pages added
            // only to m_hashButtons are shown only when a WizardFor method lists them.
            m_ctrlWelcome = new ctrlWelcome(this, ref m_importData);
            m_ctrlSelectFormFactor = new ctrlSelectFormFactor(ref m_importData, this);
            m_ctrlSelectSystemModels = new ctrlSelectSystemModels(ref m_importData, this);
            m_ctrlSelectOperatingSystems = new ctrlSelectOperatingSystems(ref m_importData, this);
            m_ctrlSelectBundlesList = new ctrlSelectBundlesList(ref m_importData, this);
            m_ctrlClientExportDestination = new ctrlClientExportComponentsDestination(ref m_exportData,this);
            m_ctrlSummary = new ctrlExportComponentsSummary(ref m_exportData, m_importData, this);
            m_ctrlNameAndVersion = new ctrlBundleNameAndVersion(ref m_exportData,this, true);


            m_lstControls = new List<UserControl>();
            m_hashButtons = new Dictionary<Control, Button>();
            m_lstControls.Add(m_ctrlWelcome);
            m_hashButtons.Add(m_ctrlWelcome, btnWelcome);
            m_lstControls.Add(m_ctrlClientExportDestination);
            m_hashButtons.Add(m_ctrlClientExportDestination, btnDestination);
            m_lstControls.Add(m_ctrlNameAndVersion);
            m_hashButtons.Add(m_ctrlNameAndVersion, btnNameAndVersion);
            m_lstControls.Add(m_ctrlSelectFormFactor);
            m_hashButtons.Add(m_ctrlSelectFormFactor, btnFormFactor);
            m_lstControls.Add(m_ctrlSelectOperatingSystems);
            m_hashButtons.Add(m_ctrlSelectOperatingSystems, btnSelectOS);
            m_lstControls.Add(m_ctrlSelectSystemModels);
            m_hashButtons.Add(m_ctrlSelectSystemModels, btnSelectModels);
            m_lstControls.Add(m_ctrlSelectBundlesList);
            m_hashButtons.Add(m_ctrlSelectBundlesList, btnSelectBundles);
            m_lstControls.Add(m_ctrlSummary);
            m_hashButtons.Add(m_ctrlSummary, btnSummary);
            // The last two of these pages reuse the models and OS buttons, so the sidebar marks
            // the same step for either page of a pair.
            m_ctrlNameAndDescription = new ctrlNameAndDescription(ref m_importData, this);
            m_hashButtons.Add(m_ctrlNameAndDescription, btnNameAndDescription);
            m_ctrlExportSelectRepository = new ctrlExportBundlesSelectRepository(this, ref m_exportData);
            m_hashButtons.Add(m_ctrlExportSelectRepository, btnSelectRepository);
            m_ctrlBundlePlatforms = new ctrlBundlePlatforms(ref m_exportData,this);
            m_hashButtons.Add(m_ctrlBundlePlatforms, btnSelectModels);
            m_ctrlBundleOperatingSystems = new ctrlBundleOperatingSystems(ref m_exportData, this);
            m_hashButtons.Add(m_ctrlBundleOperatingSystems, btnSelectOS);
        }

        /// <summary>
        /// Every path list starts with welcome and destination, so the destination stays at index 1
        /// and m_iCurrent, still 1 when btnNext_Click swaps lists, continues at index 2 of the new
        /// list, here the summary.
        /// </summary>
        private void WizardForExportToExistingBundles()
        {
            m_lstControls.Clear();
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlClientExportDestination);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        /// <summary>
        /// New-bundle path: name and version, then the bundle operating system and platform pages,
        /// which light the OS and models buttons.
        /// </summary>
        private void WizardForExportToNewBundle()
        {
            m_lstControls.Clear();
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlClientExportDestination);
            m_lstControls.Add(m_ctrlNameAndVersion);
            m_lstControls.Add(m_ctrlBundleOperatingSystems);
            m_lstControls.Add(m_ctrlBundlePlatforms);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        /// <summary>
        /// New-repository path: m_iMax becomes 4, so from the destination (index 1) Next shows Name
        /// and Description (2), then the summary (3) with the button relabelled Finish.
        /// </summary>
        private void WizardForExportToNewRepository()
        {
            m_lstControls.Clear();
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlClientExportDestination);
            m_lstControls.Add(m_ctrlNameAndDescription);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        /// <summary>
        /// Existing-repository path, with the repository picker in place of name and description.
        /// </summary>
        private void WizardForExportToExistingRepository()
        {
            m_lstControls.Clear();
            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlClientExportDestination);
            m_lstControls.Add(m_ctrlExportSelectRepository);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        /// <summary>
        /// This function selects the button
        /// </summary>
        /// <param name="button"></param>
        private void SelectButton(Button button)
        {
            button.BackColor = Color.White;
            button.ForeColor = Color.Black;
        }

        /// <summary>
        /// Resets the color of the button
        /// </summary>
        /// <param name="button"></param>
        private void UnSelectButton(Button button)
        {
            button.ForeColor = Color.Black;
            // Restores the sidebar panel's colour but keeps black text, unlike the ControlDark of
            // steps not yet visited or reset.
            button.BackColor = button.Parent.BackColor;
        }

        /// <summary>
        /// This function displays an arrow next to the button 
        /// to show completion of the task. 
        /// </summary>
        /// <param name="button"></param>
        private void CheckButton(Button button)
        {
            // The check stays until UnCheckButton or one of the reset methods clears it.
            button.Image = m_imgCheck;
        }

        /// <summary>
        /// This function undisplays an arrow next to the button 
        /// to show completion of the task. 
        /// </summary>
        /// <param name="button"></param>
        private void UnCheckButton(Button button)
        {
            button.Image = null;
        }

        private bool CheckDuplicateRepositoryName()
        {
            Dictionary<string, Interfaces.Applications.Objects.IRepository> hashRepositories = LoadedRepositories.Repositories;
            // True only when repositories are loaded and one is keyed by exactly the entered name;
            // m_importData.Name must be non-null here, since Dictionary.ContainsKey rejects a null
            // key.
            return ((hashRepositories != null) && (hashRepositories.ContainsKey(m_importData.Name)));
        }

        /// <summary>
        /// Advances one page, or runs the export when already on the last page; path selection
        /// comes first so the page after the destination is taken from the new list.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            CancelEventArgs eDirtyForm = new CancelEventArgs();

            SharedEvents.ExportComponentWindowNextClick();
            // Bundle exports keep the list they have; only repository exports rebuild it here.
            if (!m_exportData.ExportToNewBundle && !m_exportData.ExportToExistingBundle)
            {
                if (m_exportData.ExportToNew)
                {
                    // Leaving the destination page: swap in the new-repository pages and grey the
                    // sidebar steps that path skips, before moving on.
                    if (ctrlPanel.Controls[0] is ctrlClientExportComponentsDestination)
                    {
                        WizardForExportToNewRepository();
                        ResetButtonsForExportToNewRepository();
                    }
                    else if ((ctrlPanel.Controls[0] is ctrlNameAndDescription) && (CheckDuplicateRepositoryName()))
                    {
                        // Next stays disabled and the user stays on the name page; re-enabling is
                        // left to EnableNextButton.
                        btnNext.Enabled = false;
                        MessageBox.Show("Please provide a different name, a repository with the same name is already loaded!", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else if (m_exportData.ExportToExisting)
                {
                    if (ctrlPanel.Controls[0] is ctrlClientExportComponentsDestination)
                    {
                        WizardForExportToExistingRepository();
                        ResetButtonsForExportToExistingRepository();
                    }
                    else if ((ctrlPanel.Controls[0] is ctrlNameAndDescription) && (CheckDuplicateRepositoryName()))
                    {
                        btnNext.Enabled = false;
                        MessageBox.Show("Please provide a different name, a repository with the same name is already loaded!", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            // The page being left gets a check on its button, then the next page from
            // m_lstControls replaces it as ctrlPanel's only child, always read at index 0.
            if (m_iCurrent + 1 < m_iMax)
            {
                UnSelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                CheckButton(m_hashButtons[ctrlPanel.Controls[0]]);

                ctrlPanel.Controls.RemoveAt(0);
                // Saves the old index for Back before incrementing; e.g. 1 becomes m_iPrevious and
                // m_iCurrent becomes 2.
                m_iPrevious = m_iCurrent++;
                // Both data objects are flagged dirty on each forward step, while Back clears only
                // the ImportData flag.
                m_importData.DirtyFlag = true;
                ctrlPanel.Controls.Add(m_lstControls[m_iCurrent]);

                SelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                btnBack.Enabled = true;
                m_exportData.DirtyFlag = true;
                // On the last page Next becomes Finish with DialogResult OK, which WinForms
                // assigns to the form on click before this handler runs; otherwise None keeps the
                // form open and the new page loses any check from an earlier visit.
                if (m_iCurrent + 1 == m_iMax)
                {
                    btnNext.Text = "&Finish";
                    btnNext.DialogResult = DialogResult.OK;
                }
                else
                {
                    btnNext.DialogResult = DialogResult.None;
                    UnCheckButton(m_hashButtons[ctrlPanel.Controls[0]]);
                }
            }
            else if (m_iCurrent + 1 == m_iMax)
            {
                // Finish on the last page: the worker starts first and the modal wait dialog
                // blocks here until DoWork has it closed.
                waitWindow = new PleaseWait(m_parent);
                waitWorker.RunWorkerAsync(waitWindow);
                if (waitWindow.ShowDialog() == DialogResult.OK)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("Error while exporting components - " + m_strMessage, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Overrides the OK the Finish button gave the form, so it stays open after a
                    // failure and the user can go back or cancel.
                    this.DialogResult = DialogResult.None;
                }
            }
        }

        /// <summary>
        /// Reports whether the repository already has a bundle named the trimmed name plus "
        /// (Windows)" or " (Linux)"; e.g. " Base " is checked as "Base (Windows)" and "Base
        /// (Linux)". Returns false when the bundle list can't be read; strName must be non-null.
        /// </summary>
        private bool CheckDuplicateBundleName(String strName)
        {
            List<Interfaces.Applications.Objects.IBundle> lstBundle = new List<Interfaces.Applications.Objects.IBundle>();
            String strMessage = "";
            String strWin = string.Format("{0} (Windows)", strName.Trim());
            String strLinux = string.Format("{0} (Linux)", strName.Trim());
            if (BundleOperations.GetBundlesForRepository("", m_exportData.Repository, ref lstBundle, ref strMessage))
            {
                foreach (Interfaces.Applications.Objects.IBundle iBundle in lstBundle)
                {
                    if (iBundle.Name == strWin || iBundle.Name == strLinux)
                    {
                        return true;
                    }
                }
            }            
            return false;
        }

  
        /// <summary>
        /// Function to handle back button clicks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Any backward step leaves the last page, so Next must no longer close the form.
            btnNext.DialogResult = DialogResult.None;
            if (m_exportData.ExportToNewBundle)
            {
                // The rollback runs only when leaving the summary page with at least one selected
                // bundle.
                if (ctrlPanel.Controls[0] is ctrlExportComponentsSummary)
                {
                    if (m_exportData.SelectedBundles.Count != 0)
                    {
                        // remove the newly added bundle from the repository
                        RepositoryOperations.RemoveBundlesFromRepository(ref m_exportData.SelectedBundles, m_exportData.Repository, ref m_strMessage);
                    }
                }
            }

            // A non-negative m_iPrevious means a page lies behind; e.g. with m_iCurrent 2 and
            // m_iPrevious 1, Back shows page 1 and leaves the indices at 1 and 0.
            if (m_iPrevious >= 0)
            {
                UnSelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                // The summary's button stays unchecked when left backwards; any other page keeps
                // its check.
                if (!(ctrlPanel.Controls[0] is ctrlExportComponentsSummary))
                {
                    CheckButton(m_hashButtons[ctrlPanel.Controls[0]]);
                }

                ctrlPanel.Controls.RemoveAt(0);

                m_importData.DirtyFlag = false;
                ctrlPanel.Controls.Add(m_lstControls[m_iPrevious]);
                SelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                // The page returned to is current again, so its check is removed until Next leaves
                // it.
                UnCheckButton(m_hashButtons[ctrlPanel.Controls[0]]);
                m_iCurrent = m_iPrevious;
                --m_iPrevious;
                btnNext.Text = "&Next >";
            }
            // Back is disabled once the first page is reached and m_iPrevious is -1.
            if (m_iPrevious < 0)
            {
                btnBack.Enabled = false;
            }
        }

        /// <summary>
        /// Greys and unchecks every step button except welcome, destination, name-and-version,
        /// models and OS, the steps the new-bundle path shows; a button listed twice among the
        /// values is just processed twice.
        /// </summary>
        private void ResetButtonsForExportToNewBundles()
        {
            foreach (Button button in m_hashButtons.Values)
            {
                if ((button.Name != "btnWelcome") &&
                    (button.Name != "btnDestination") &&
                    (button.Name != "btnNameAndVersion") &&
                    (button.Name != "btnSelectModels") &&
                    (button.Name != "btnSelectOS"))
                {
                    UnCheckButton(button);
                    button.ForeColor = SystemColors.ControlDark;
                }
            }
        }

        /// <summary>
        /// Clears the check and greys the first button met named btnNameAndVersion or
        /// btnNameAndDescription, then stops, leaving the other as it is.
        /// </summary>
        private void ResetButtonsForExportToExistingBundles()
        {
            foreach (Button button in m_hashButtons.Values)
            {
                if ((button.Name == "btnNameAndVersion") ||
                    (button.Name == "btnNameAndDescription"))
                {
                    UnCheckButton(button);
                    button.ForeColor = SystemColors.ControlDark;
                    break;
                }
            }
        }

        /// <summary>
        /// Greys and unchecks every step except welcome, destination and name and description; the
        /// summary button is reset too and turns black again when selected.
        /// </summary>
        private void ResetButtonsForExportToNewRepository()
        {
            foreach (Button button in m_hashButtons.Values)
            {
                if ((button.Name != "btnWelcome") &&
                    (button.Name != "btnDestination") &&
                    (button.Name != "btnNameAndDescription"))
                {
                    UnCheckButton(button);
                    button.ForeColor = SystemColors.ControlDark;
                }
            }
        }

        /// <summary>
        /// Same reset for the existing-repository path, keeping btnSelectRepository.
        /// </summary>
        private void ResetButtonsForExportToExistingRepository()
        {
            foreach (Button button in m_hashButtons.Values)
            {
                if ((button.Name != "btnWelcome") &&
                    (button.Name != "btnDestination") &&
                    (button.Name != "btnSelectRepository"))
                {
                    UnCheckButton(button);
                    button.ForeColor = SystemColors.ControlDark;
                }
            }
        }

        #region methods for interface IWizard
        /// <summary>
        /// Called back by the pages, each of which was built with this form as its IWizard.
        /// </summary>
        public void EnableNextButton(bool bEnable)
        {
            btnNext.Enabled = bEnable;
        }

        public void EnableBackButton(bool bEnable)
        {
            btnBack.Enabled = bEnable;
        }

        public void EnableCancelButton(bool bEnable)
        {
            btnCancel.Enabled = bEnable;
        }

        /// <summary>
        /// Sets both the window caption and the banner label drawn over the title image.
        /// </summary>
        public void SetTitle(String strTitle)
        {
            this.Text = strTitle;
            lblTitle.Text = strTitle;
        }
        #endregion
   

         protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        /// <summary>
        /// Adds the components to each destination in list order and registers it for refresh and
        /// as changed; the first failure returns false with strError set, leaving repositories
        /// already updated as they are. An empty list returns true.
        /// </summary>
        private bool ExportToExistingRepositories(List<Interfaces.Applications.Objects.IRepository> lstDestinationRepositories, List<Interfaces.Applications.Objects.IComponent> lstComponents, ref String strError)
        {
            foreach (Interfaces.Applications.Objects.IRepository iRepository in lstDestinationRepositories)
            {
                if (!RepositoryOperations.AddComponentsToRepository(lstComponents, iRepository, ref strError))
                {
                    return false;
                }

                RepositoriesToRefresh.AddRepository(iRepository);
                ChangedRepositories.AddRepository(iRepository);
            }
            return true;
        }

        /// <summary>
        /// Places the form relative to the parent and opens on page 0, the welcome page, with Back
        /// disabled.
        /// </summary>
        private void frmExportComponents_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
            m_ctrlWelcome.Show();
            SelectButton(m_hashButtons[m_ctrlWelcome]);
            ctrlPanel.Controls.Add(m_lstControls[m_iCurrent]);
            btnBack.Enabled = false;
        }

        /// <summary>
        /// Runs on the worker thread. The flags are tested in this order, so a bundle export wins
        /// when several are set; with none set the export counts as failed.
        /// </summary>
        private void waitWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool bSuccess = false;
            if (m_exportData.ExportToNewBundle)
            {
                bSuccess = BundleOperations.AddComponentsToBundles(m_exportData.SelectedComponents, m_exportData.SelectedBundles, ref m_lstValidationResults);
            }
            else if (m_exportData.ExportToExistingBundle)
            {
                bSuccess = BundleOperations.AddComponentsToBundles(m_exportData.SelectedComponents, m_exportData.SelectedBundles, ref m_lstValidationResults);
            }
            else if (m_exportData.ExportToNew)
            {
                // Uses dlgSaveFile.FileName as the file, the designer default Catalog.xml unless
                // set elsewhere, and passes NewRepository by ref so the call can set it.
                bSuccess = RepositoryOperations.CreateNewRepository(ref m_exportData.NewRepository, m_importData.Name, dlgSaveFile.FileName, m_importData.Description, null, m_exportData.SelectedComponents, ref m_strMessage);
            }
            else if (m_exportData.ExportToExisting)
            {
                bSuccess = ExportToExistingRepositories(m_exportData.SelectedRepositories, m_exportData.SelectedComponents, ref m_strMessage);
            }
            // The wait window belongs to the UI thread, so closing it is marshalled there with
            // Invoke along with the outcome; btnNext_Click then checks the dialog's result.
            WaitWindowCloseDelegate waitWindowDelegate = new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            this.Invoke(waitWindowDelegate, new object[] { waitWindow, bSuccess });
        }

        /// <summary>
        /// The designer gives Cancel a DialogResult of Cancel, so the form closes regardless; this
        /// handler only undoes new-bundle work when cancelled from the summary.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_exportData.ExportToNewBundle)
            {
                if (ctrlPanel.Controls[0] is ctrlExportComponentsSummary)
                {
                    if (m_exportData.SelectedBundles.Count != 0)
                    {
                        // remove the newly added bundle from the repository
                        RepositoryOperations.RemoveBundlesFromRepository(ref m_exportData.SelectedBundles, m_exportData.Repository, ref m_strMessage);
                    }
                }
            }
        }

    }
}
