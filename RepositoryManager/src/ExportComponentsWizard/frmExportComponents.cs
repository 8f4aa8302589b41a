using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RepositoryManager.CreateRepositoryWizard;

using Interfaces.Applications.Objects;
using Interfaces.Applications;
using RepositoryManager.Utilities;
using RepositoryManager.ExportBundlesWizard;

namespace RepositoryManager.ExportComponentsWizard
{
    public partial class frmExportComponents : Form, IWizard
    {
        Form m_parent;

        ImportData m_importData;
        ExportData m_exportData;

        /// <summary>
        /// Welcome Screen
        /// </summary>
        ctrlWelcome m_ctrlWelcome;

        /// <summary>
        /// This is the first step in creating a new repository
        /// User selects which models will be part of the new repository
        /// </summary>
        ctrlSelectSystemModels m_ctrlSelectSystemModels;

        /// <summary>
        /// User selects which operating systems will be part of the new repository
        /// </summary>
        ctrlSelectOperatingSystems m_ctrlSelectOperatingSystems;

        /// <summary>
        /// Select which bundles will be a part of the new repository
        /// </summary>
        ctrlSelectBundlesList m_ctrlSelectBundlesList;

        /// <summary>
        /// Let the user decide what UI type to use
        /// </summary>
        ctrlSelectFormFactor m_ctrlSelectFormFactor;

        /// <summary>
        /// Destination of the repository the creator
        /// </summary>
        ctrlExportComponentsDestination m_ctrlExportDestination;

        /// <summary>
        /// Summary Page before the user creates the repository
        /// </summary>
        ctrlExportComponentsSummary m_ctrlSummary;

        ctrlBundleNameAndVersion m_ctrlNameAndVersion;
        ctrlNameAndDescription m_ctrlNameAndDescription;
        ctrlExportBundlesSelectRepository m_ctrlExportSelectRepository;
        ctrlBundlePlatforms m_ctrlBundlePlatforms;
        ctrlBundleOperatingSystems m_ctrlBundleOperatingSystems;

        List<UserControl> m_lstControls;

        Image m_imgCheck;
        int m_iCurrent;
        int m_iPrevious;
        int m_iMax;

        Dictionary<Control, Button> m_hashButtons;
        string m_strMessage;

        PleaseWait waitWindow;

        List<IBundleValidation> m_lstValidationResults = new List<IBundleValidation>();

        public frmExportComponents(Form parent, ref ExportData exportData)
        {
            InitializeComponent();

            m_parent = parent;

            if (exportData == null)
            {
                exportData = new ExportData();
            }

            m_exportData = exportData;
            m_importData = new ImportData();
            m_importData.ExportComponents = true;
            // ExportToExisting is forced true as the starting choice. btnNext_Click tests the
            // bundle and new flags first, so they must be cleared for this one to take effect.
            m_exportData.ExportToExisting = true;
            m_importData.Repository = m_exportData.Repository;
            // Location is read only when a repository is set.
            if (m_exportData.Repository != null)
            {
                m_importData.RepositorySource = m_exportData.Repository.Location;
            }
            m_exportData.ExistingRepositories = LoadedRepositories.GetLoadedRepositoriesList();
            InitializeControls();

            // m_iMax is the length of the full initial page list. It is reset whenever a
            // WizardFor* method replaces the list after the destination step.
            m_iMax = m_lstControls.Count;

            m_imgCheck = Properties.Resources.Check;
        }

        void InitializeControls()
        {
            //Create user control for each creation step
            m_ctrlWelcome = new ctrlWelcome(this, ref m_importData);
            m_ctrlSelectFormFactor = new ctrlSelectFormFactor(ref m_importData, this);
            m_ctrlSelectSystemModels = new ctrlSelectSystemModels(ref m_importData, this);
            m_ctrlSelectOperatingSystems = new ctrlSelectOperatingSystems(ref m_importData, this);
            m_ctrlSelectBundlesList = new ctrlSelectBundlesList(ref m_importData, this);
            m_ctrlExportDestination = new ctrlExportComponentsDestination(ref m_exportData, this);
            m_ctrlSummary = new ctrlExportComponentsSummary(ref m_exportData, m_importData, this);
            m_ctrlNameAndVersion = new ctrlBundleNameAndVersion(ref m_exportData, this, true);

            // use this list to swap panels in the main user control panel
            m_lstControls = new List<UserControl>();

            // use this list to select buttons and keep them uptodate
            m_hashButtons = new Dictionary<Control, Button>();

            // User Control Objects
            m_lstControls.Add(m_ctrlWelcome);
            // User Control panel assiciate with particular buttons
            m_hashButtons.Add(m_ctrlWelcome, btnWelcome);

            m_lstControls.Add(m_ctrlExportDestination);
            m_hashButtons.Add(m_ctrlExportDestination, btnDestination);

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

            // Not placed in m_lstControls at start. It only enters the page list through
            // WizardFor* after the destination has been chosen, but it still needs a button
            // mapping for when it is shown.
            m_ctrlNameAndDescription = new ctrlNameAndDescription(ref m_importData, this);
            m_hashButtons.Add(m_ctrlNameAndDescription, btnNameAndDescription);

            // User Control Objects
            m_ctrlExportSelectRepository = new ctrlExportBundlesSelectRepository(this, ref m_exportData);
            // User Control panel assiciate with particular buttons
            m_hashButtons.Add(m_ctrlExportSelectRepository, btnSelectRepository);
            
            m_ctrlBundlePlatforms = new ctrlBundlePlatforms(ref m_exportData, this);            
            // btnSelectModels and btnSelectOS are each mapped from two controls: the
            // repository-step pickers and the bundle-step pickers. Whichever path is shown, the
            // same side button lights up.
            m_hashButtons.Add(m_ctrlBundlePlatforms, btnSelectModels);

            m_ctrlBundleOperatingSystems = new ctrlBundleOperatingSystems(ref m_exportData, this);
            m_hashButtons.Add(m_ctrlBundleOperatingSystems, btnSelectOS);

        }

        /// <summary>
        /// Each WizardFor* method rebuilds the page list for one destination type. The first two
        /// entries must stay Welcome and Destination, so that m_iCurrent, which points at the
        /// destination page when this is called, keeps pointing at the same page.
        /// </summary>
        void WizardForExportToExistingBundles()
        {
            m_lstControls.Clear();

            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlExportDestination);
            m_lstControls.Add(m_ctrlSelectBundlesList);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        void WizardForExportToNewBundle()
        {
            m_lstControls.Clear();

            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlExportDestination);
            m_lstControls.Add(m_ctrlNameAndVersion);
            m_lstControls.Add(m_ctrlBundleOperatingSystems);
            m_lstControls.Add(m_ctrlBundlePlatforms);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        void WizardForExportToNewRepository()
        {
            m_lstControls.Clear();

            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlExportDestination);
            m_lstControls.Add(m_ctrlNameAndDescription);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        void WizardForExportToExistingRepository()
        {
            m_lstControls.Clear();

            m_lstControls.Add(m_ctrlWelcome);
            m_lstControls.Add(m_ctrlExportDestination);
            m_lstControls.Add(m_ctrlExportSelectRepository);
            m_lstControls.Add(m_ctrlSummary);
            m_iMax = m_lstControls.Count;
        }

        void SelectButton(Button button)
        {
            button.BackColor = Color.White;
            button.ForeColor = Color.Black;
        }

        void UnSelectButton(Button button)
        {
            button.ForeColor = Color.Black;
            button.BackColor = button.Parent.BackColor;
        }

        void CheckButton(Button button)
        {
            button.Image = m_imgCheck;
        }

        void UnCheckButton(Button button)
        {
            button.Image = null;
        }

        bool CheckDuplicateRepositoryName()
        {
            Dictionary<string, IRepository> Repositories = LoadedRepositories.Repositories;
            // if the repository contains the name as the key then return true

            if (Repositories != null)
            {
                if (Repositories.ContainsKey(m_importData.Name))
                    return true;
            }

            return false;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            SharedEvents.ExportComponentWindowNextClick();

            //if we are exporting to new bundle, need to handle bundle name duplication
            if (m_exportData.ExportToNewBundle)
            {
                // Only if the selected control is the controlDestination and it is the first time around
                if (ctrlPanel.Controls[0] is ctrlExportComponentsDestination)
                {
                    ResetButtonsForExportToNewBundles();
                    WizardForExportToNewBundle();
                }
                else if (ctrlPanel.Controls[0] is ctrlBundleNameAndVersion)
                {
                    // if the name already exists show a message box and don't go further
                    // this case happens for export option for bundle
                    if (CheckDuplicateBundleName(m_exportData.strBundleName))
                    {
                        MessageBox.Show("Please choose a unique name for the new bundle!",
                        "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Setting DialogResult to None keeps the form open in case Next is
                        // carrying OK at this point.
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
                else if (ctrlPanel.Controls[0] is ctrlBundlePlatforms)
                {
                    //in order to add operating systems to the new bundle, we need to make sure that
                    //bundle exists first
                    string strBundleName = m_exportData.strBundleName;
                    // The form factor string and the name suffix must agree with the suffixes that
                    // CheckDuplicateBundleName tests, or the duplicate check would miss bundles
                    // made here.
                    string strFormFactor = "";
                    if (m_exportData.SelectedOS == OSType.Windows)
                    {
                        strFormFactor = "windows";
                        strBundleName += " (Windows)";
                    }
                    else
                    {
                        strFormFactor = "linux";
                        strBundleName += " (Linux)";
                    }

                    //add the new bundle to the repository
                    IBundle newBundle = null;
                    if (RepositoryManager.Utilities.RepositoryOperations.AddNewBundleToRepository(ref newBundle, ref m_exportData.Repository, strBundleName,
                        m_exportData.strBundleVersion, strFormFactor, ref m_strMessage))
                    {
                        // The new bundle is appended to SelectedBundles. The code below always
                        // edits index 0, so that index only refers to the new bundle when the list
                        // was empty before this step.
                        m_exportData.SelectedBundles.Add(newBundle);
                    }
                    else
                    {
                        MessageBox.Show("Error creating new Bundle!",
                        "Creation Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        DialogResult = DialogResult.None;
                        return;
                    }

                    //let's add operating systems user select to the bundle
                    if (m_exportData.SelectedBundles.Count > 0)
                    {
                        IController controller = Utility.CreateController();

                        if (m_exportData.lstOperatingSystems.Count > 0)
                        {
                            //remove all operating systems from the bundle first
                            List<IOperatingSystem> lstOSes = new List<IOperatingSystem>();
                            controller.GetOSesForBundles(m_exportData.SelectedBundles, ref lstOSes);
                            controller.RemoveOperatingSystemsFromBundle(m_exportData.SelectedBundles[0], lstOSes);
                        }

                        if (m_exportData.lstPlatforms.Count > 0)
                        {
                            //remove all platforms from the bundle first
                            List<IPlatform> lstPlatforms = new List<IPlatform>();
                            controller.GetSystemsForBundles(m_exportData.SelectedBundles, ref lstPlatforms);
                            controller.RemovePlatformsFromBundle(m_exportData.SelectedBundles[0], lstPlatforms);
                        }
                        // add OSes from the controller
                        controller.AddOperatingSystemsToBundle(m_exportData.SelectedBundles[0], m_exportData.lstOperatingSystems);
                        // add platform from the controller
                        controller.AddPlatformsToBundle(m_exportData.SelectedBundles[0], m_exportData.lstPlatforms);
                    }
                }
            }
            else if (m_exportData.ExportToExistingBundle)
            {
                // Only if the selected control is the controlDestination and it is the first time around
                if (ctrlPanel.Controls[0] is ctrlExportComponentsDestination)
                {
                    ResetButtonsForExportToExistingBundles();
                    WizardForExportToExistingBundles();
                }
            }
            else if (m_exportData.ExportToNew)
            {
                // Only if the selected control is the controlDestination and it is the first time around
                if (ctrlPanel.Controls[0] is ctrlExportComponentsDestination)
                {
                    // Here the list is rebuilt before the buttons are reset, the opposite order to
                    // the bundle branches. The reset only changes button looks, so the order has
                    // no effect.
                    WizardForExportToNewRepository();
                    ResetButtonsForExportToNewRepository();
                }
                else if (ctrlPanel.Controls[0] is ctrlNameAndDescription)
                {
                    //check for duplication
                    if (CheckDuplicateRepositoryName())
                    {
                        // Next stays disabled after a duplicate name. It is turned on again only
                        // through EnableNextButton, presumably called by a step control.
                        btnNext.Enabled = false;
                        MessageBox.Show("Please provide a different name, a repository with the same name is already loaded!",
                        "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
            }
            else if (m_exportData.ExportToExisting)
            {

                // Only if the selected control is the controlDestination and it is the first time around
                if (ctrlPanel.Controls[0] is ctrlExportComponentsDestination)
                {
                    WizardForExportToExistingRepository();
                    ResetButtonsForExportToExistingRepository();
                }
                else if (ctrlPanel.Controls[0] is ctrlNameAndDescription)
                {
                    //check for duplication
                    if (CheckDuplicateRepositoryName())
                    {
                        btnNext.Enabled = false;
                        MessageBox.Show("Please provide a different name, a repository with the same name is already loaded!",
                        "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
            }

            // From here on the buttons are keyed by ctrlPanel.Controls[0]. The panel is assumed to
            // hold exactly one control, and every control shown must have an entry in
            // m_hashButtons, or the lookup throws.
            if (m_iCurrent + 1 < m_iMax)
            {
                UnSelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                CheckButton(m_hashButtons[ctrlPanel.Controls[0]]);
                ctrlPanel.Controls.RemoveAt(0);
                // m_iPrevious always trails m_iCurrent by one. Back therefore steps linearly
                // through m_lstControls rather than keeping a history.
                m_iPrevious = m_iCurrent++;
                m_importData.DirtyFlag = true;
                ctrlPanel.Controls.Add(m_lstControls[m_iCurrent]);
                SelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                btnBack.Enabled = true;

                m_exportData.DirtyFlag = true;

                // When the last page is reached, Next becomes Finish. Its DialogResult of OK is
                // cleared again on Back.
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
                waitWindow = new PleaseWait(m_parent);
                waitWorker.RunWorkerAsync(waitWindow);

                DialogResult dr = waitWindow.ShowDialog();

                switch (dr)
                {
                    case DialogResult.OK:
                        DialogResult = DialogResult.OK;
                        break;
                    case DialogResult.Cancel:
                        DialogResult = DialogResult.Cancel;
                        break;
                    default:
                        MessageBox.Show("Error while exporting components - " + m_strMessage, "Failure",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.None;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds both suffixed forms, so a name that exists under either OS counts as taken.
        /// Example: "Model1" with " Model1 " typed is compared against "Model1 (Windows)" and
        /// "Model1 (Linux)". The empty first argument and a failed lookup both lead to false,
        /// meaning "not a duplicate".
        /// </summary>
        private bool CheckDuplicateBundleName(string strName)
        {
            // get existing bundle names from this repository and compare with the user entered bundle name which 
            // looks like this: Model (Windows) or Model (Linux) depending on the form factor the
            // user selected
            List<IBundle> lstBundles = new List<IBundle>();
            string strError = "";
            string strWindowsBundleName = string.Format("{0} (Windows)", strName.Trim());
            string strLinuxBundleName = string.Format("{0} (Linux)", strName.Trim());
            if (BundleOperations.GetBundlesForRepository("", m_exportData.Repository, ref lstBundles, ref strError))
            {
                foreach (IBundle bundle in lstBundles)
                {
                    // return true if there are any duplication with the same model and form factor
                    if (bundle.Name == strWindowsBundleName || bundle.Name == strLinuxBundleName)
                        return true;
                }
            }

            return false;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            btnNext.DialogResult = DialogResult.None;
            // if some how export components fails, we need to rollback as the user goes back to
            // start from scratch
            if (m_exportData.ExportToNewBundle)
            {
                // Removing the bundle on the way back from the summary undoes the creation done
                // when leaving the platforms step. Going forward again creates the bundle anew and
                // adds it to SelectedBundles once more.
                if (ctrlPanel.Controls[0] is ctrlExportComponentsSummary)
                {
                    if (m_exportData.SelectedBundles.Count > 0)
                    {
                        RepositoryOperations.RemoveBundlesFromRepository(ref m_exportData.SelectedBundles, m_exportData.Repository, ref m_strMessage);
                    }
                }
            }

            // m_iPrevious is -1 on the first page, since int fields start at 0 and one Next sets
            // previous to 0, then current to 1. This guard stops Back from indexing below the
            // list.
            if (m_iPrevious >= 0)
            {

                UnSelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                // The summary page is never marked with a check when leaving it backwards.
                if (!(ctrlPanel.Controls[0] is ctrlExportComponentsSummary))
                {
                    CheckButton(m_hashButtons[ctrlPanel.Controls[0]]);
                }
                ctrlPanel.Controls.RemoveAt(0);
                m_importData.DirtyFlag = false;

                ctrlPanel.Controls.Add(m_lstControls[m_iPrevious]);
                SelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                UnCheckButton(m_hashButtons[ctrlPanel.Controls[0]]);

                m_iCurrent = m_iPrevious;
                m_iPrevious--;

                btnNext.Text = "&Next >";
            }
            if (m_iPrevious < 0)
            {
                btnBack.Enabled = false;
            }


        }

        /// <summary>
        /// Greys out and unchecks every step button that is not on the new-bundle path. It matches
        /// buttons by their designer Name, so renaming a button breaks this.
        /// </summary>
        void ResetButtonsForExportToNewBundles()
        {
            foreach (Button b in m_hashButtons.Values)
            {
                if ((b.Name != "btnWelcome") && (b.Name != "btnDestination") && (b.Name != "btnNameAndVersion") &&
                    (b.Name != "btnSelectModels") && (b.Name != "btnSelectOS"))
                {
                    UnCheckButton(b);
                    b.ForeColor = SystemColors.ControlDark;
                }
            }
        }

        void ResetButtonsForExportToExistingBundles()
        {
            foreach (Button b in m_hashButtons.Values)
            {
                if ((b.Name == "btnNameAndVersion") || (b.Name == "btnNameAndDescription"))
                {
                    UnCheckButton(b);
                    b.ForeColor = SystemColors.ControlDark;
                    // The loop stops at the first match, so only one of the two named buttons is
                    // greyed, whichever the dictionary yields first.
                    break;
                }
            }
        }

        void ResetButtonsForExportToNewRepository()
        {
            foreach (Button b in m_hashButtons.Values)
            {
                if ((b.Name != "btnWelcome") && (b.Name != "btnDestination") && (b.Name != "btnNameAndDescription"))
                {
                    UnCheckButton(b);
                    b.ForeColor = SystemColors.ControlDark;
                }
            }
        }

        void ResetButtonsForExportToExistingRepository()
        {
            foreach (Button b in m_hashButtons.Values)
            {
                if ((b.Name != "btnWelcome") && (b.Name != "btnDestination") && (b.Name != "btnSelectRepository"))
                {
                    UnCheckButton(b);
                    b.ForeColor = SystemColors.ControlDark;
                }
            }
        }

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

        public void SetTitle(string strTitle)
        {
            Text = strTitle;
            lblTitle.Text = strTitle;
        }

        public event ButtonPressedDelegate NextButtonPressed;

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        /// <summary>
        /// Export To A repository
        /// </summary>
        /// <param name="lstDestinationRepositories">lstDestinationRepositories</param>
        /// <param name="lstComponents">lstComponents</param>
        /// <param name="strError">strError</param>
        /// <returns>bool</returns>
        private bool ExportToExistingRepositories(List<IRepository> lstDestinationRepositories, List<Interfaces.Applications.Objects.IComponent> lstComponents, ref string strError)
        {
            // go thru each destination repositories to export the components to
            foreach (IRepository repository in lstDestinationRepositories)
            {
                // exort the components from selected repository to the destination repository
                // includes Copy
                if (RepositoryOperations.AddComponentsToRepository(lstComponents, repository, ref strError) == false)
                {
                    return false;
                }

                // Add repositories to list so they can be refreshed with the newly copied bits
                RepositoriesToRefresh.AddRepository(repository);
                // Add changedrepositories to list so they can be refreshed with the newly copied bits
                ChangedRepositories.AddRepository(repository);
            }

            return true;
        }


        private void frmExportComponents_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);

            // Show Welcome Screen
            m_ctrlWelcome.Show();

            // Add the first control for buttons
            SelectButton(m_hashButtons[m_ctrlWelcome]);
            // Add the first to the controlpanel
            ctrlPanel.Controls.Add(m_lstControls[m_iCurrent]);
            //disable back button
            btnBack.Enabled = false;
        }

        //Worker Thread to Export Components
        private void waitWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool res = false;

            if (m_exportData.ExportToNewBundle)
            {
                // Export To New Bundle
                res = BundleOperations.AddComponentsToBundles(m_exportData.SelectedComponents, m_exportData.SelectedBundles, ref m_lstValidationResults);
            }
            else if (m_exportData.ExportToExistingBundle)
            {
                // Export to Existing Bundle(s)
                res = BundleOperations.AddComponentsToBundles(m_exportData.SelectedComponents, m_exportData.SelectedBundles, ref m_lstValidationResults);
            }
            else if (m_exportData.ExportToNew)
            {
                // Export To New Repository
                res = RepositoryOperations.CreateNewRepository(
                  ref m_exportData.NewRepository, m_importData.Name, dlgSaveFile.FileName, m_importData.Description, null, m_exportData.SelectedComponents, ref m_strMessage);
            }
            else if (m_exportData.ExportToExisting)
            {
                //Export To Existing Repository
                res = ExportToExistingRepositories(m_exportData.SelectedRepositories, m_exportData.SelectedComponents, ref m_strMessage);
            }

            WaitWindowCloseDelegate d = new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            Invoke(d, new object[] { waitWindow, res });
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // if some how export components fails, we need to rollback as the user goes back to
            // start from scratch
            if (m_exportData.ExportToNewBundle)
            {
                if (ctrlPanel.Controls[0] is ctrlExportComponentsSummary)
                {
                    if (m_exportData.SelectedBundles.Count > 0)
                    {
                        RepositoryOperations.RemoveBundlesFromRepository(ref m_exportData.SelectedBundles, m_exportData.Repository, ref m_strMessage);
                    }
                }
            }
        }
    }
}
