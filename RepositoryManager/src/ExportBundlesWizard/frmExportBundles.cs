/*
 * Runs a multi-screen export wizard. It keeps an ordered list of screen controls and shows one at
 * a time in ctrlPanel. On Next, it reshapes the rest of that list according to the destination
 * chosen in the shared ExportData. Each screen is mapped to a sidebar button, which is drawn white
 * while current and gets a check image once completed. Finish on the last screen runs the chosen
 * export: most kinds run on a BackgroundWorker behind a modal PleaseWait window, while the
 * deployment pack runs directly on the UI thread. Results pass back through m_strError and
 * m_lstComponentsFailed, and setting DialogResult to OK ends the wizard while None keeps it open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using System.Drawing;

using Utilities.BRIVOVO;
using RepositoryManager.Utilities;
using QuabeDor.Dialog;
using System.Windows.Interop;
using SuuCreation;
using LinuxIsoCreation;
namespace RepositoryManager.ExportBundlesWizard
{
    /// <summary>
    /// Implement Export Bundles as a wizard frm here
    /// </summary>
    public partial class frmExportBundles : Form,IWizard
    {
        #region Declarations
        /// <summary>
        /// Screens currently on the wizard path, in display order. Summary starts last and stays
        /// last, because InsertScreenControl only inserts right after the current screen, which is
        /// never the last one when it is called.
        /// </summary>
        List<UserControl> m_lstControls;
        /// <summary>
        /// Index into m_lstControls of the screen shown in ctrlPanel. Navigation keeps m_iPrevious
        /// equal to m_iCurrent - 1.
        /// </summary>
        int m_iCurrent;
        /// <summary>
        /// Index of the screen Back returns to. Back decrements it one step at a time, and
        /// RemoveScreenControl moves it down when a screen at or before it is removed.
        /// </summary>
        int m_iPrevious;
        /// <summary>
        /// Kept equal to m_lstControls.Count by InsertScreenControl and RemoveScreenControl. It
        /// decides when Next becomes Finish.
        /// </summary>
        int m_iMax;
        /// <summary>
        /// Export settings shared by reference with the screens, which fill it in; the export code
        /// reads it afterwards.
        /// </summary>
        ExportData m_exportBundlesData;
        /// <summary>
        /// Name and description holder shared with the Welcome and Name and Description screens;
        /// btnNext_Click copies the name and description into the export data.
        /// </summary>
        Utilities.ImportData m_importData;
        //Private declerations
        Form m_parent;

        /// <summary>
        /// All seven screens are created once, so a screen removed from the path and inserted again
        /// is the same instance with whatever its controls still hold.
        /// </summary>
        CreateRepositoryWizard.ctrlWelcome m_ctrlExportWelcome;
        ctrlExportBundlesDestination m_ctrlExportDestination;
        ctrlExportBundlesSummary m_ctrlExportSummary;
        ctrlExportBundlesSelectRepository m_ctrlExportSelectRepository;
        CreateRepositoryWizard.ctrlNameAndDescription m_ctrlNameAndDescription;
        ctrlExportBundlesPlugins m_ctrlExportBundlesPlugins;
        ctrlExportBundleSelectCustomScript m_ctrlExportBundleSelectCustomScript;
        /// <summary>
        /// Maps each screen to its sidebar button. Every lookup in this class indexes it with the
        /// shown screen, so each screen that can enter the path must have an entry here.
        /// </summary>
        Dictionary <Control, Button> m_hashButtons;
        Image m_imgCheck;
        /// <summary>
        /// Set before the worker starts, because waitWorker_DoWork reads this field to close the
        /// window.
        /// </summary>
        PleaseWait waitWindow;
        /// <summary>
        /// Carries either an error or a success message from the worker and the export helpers to
        /// CompleteWizard, which shows it.
        /// </summary>
        string m_strError = "";
        /// <summary>
        /// Filled by Utility.ExtractDrivers during a driver-pack export; CompleteWizard lists each
        /// entry's FileName as a warning.
        /// </summary>
        List<IComponent> m_lstComponentsFailed;

        public event ButtonPressedDelegate NextButtonPressed;
        #endregion
        #region Constructor
        /// <summary>
        /// The steps run in order: m_hashButtons and m_importData must exist before
        /// InitializeControls adds to the map and passes m_importData by reference, and m_iMax is
        /// read only after the list is built, giving 3.
        /// </summary>
        public frmExportBundles(Form parent, ref ExportData bundlesData)
        {
            InitializeComponent();
            m_iCurrent = 0;
            m_iPrevious = -1;
            m_parent = parent; 
            m_imgCheck = Properties.Resources.Check;
            // A null argument gets a fresh ExportData, so the screens always receive a non-null
            // object.
            if(bundlesData == null)
                m_exportBundlesData = new ExportData();
            else
                m_exportBundlesData = bundlesData;

            m_hashButtons = new Dictionary<Control, Button>();
            m_importData = new Utilities.ImportData();
            // Set before the screens are built, since the Welcome and Name screens receive this
            // object.
            m_importData.ExportBundles = true;
            InitializeControls();
            m_iMax = m_lstControls.Count;
        }
        /// <summary>
        /// Builds all seven screens and maps each to its sidebar button. Only Welcome, Destination
        /// and Summary form the starting path; btnNext_Click inserts the others as the user's
        /// choices require.
        /// </summary>
        private void InitializeControls()
        {
            m_ctrlExportWelcome = new CreateRepositoryWizard.ctrlWelcome(this, ref m_importData);
            m_hashButtons.Add(m_ctrlExportWelcome, btnWelcome);
            m_ctrlExportDestination = new ctrlExportBundlesDestination(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportDestination, btnDestination);
            //Update for Plugins
            m_ctrlExportBundlesPlugins = new ctrlExportBundlesPlugins(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportBundlesPlugins, btnPlugin);
            m_ctrlExportSummary = new ctrlExportBundlesSummary(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportSummary, btnSummary);
            m_ctrlExportSelectRepository = new ctrlExportBundlesSelectRepository(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportSelectRepository, btnSelectRepository);
            m_ctrlNameAndDescription = new CreateRepositoryWizard.ctrlNameAndDescription(ref m_importData, this);
            m_hashButtons.Add(m_ctrlNameAndDescription, btnNameAndDescription);
            m_ctrlExportBundleSelectCustomScript = new ctrlExportBundleSelectCustomScript(this, ref m_exportBundlesData);
            m_hashButtons.Add(m_ctrlExportBundleSelectCustomScript, btnSelectCustomScript);
            m_lstControls = new List<UserControl>();
            m_lstControls.Add(m_ctrlExportWelcome);
            m_lstControls.Add(m_ctrlExportDestination);
            m_lstControls.Add(m_ctrlExportSummary);
        }
        #endregion
        #region Events
        /// <summary>
        /// Shows screen 0. Back starts disabled because m_iPrevious is -1.
        /// </summary>
        private void frmCreateRepository_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
            m_ctrlExportWelcome.Show();
            ctrlPanel.Controls.Add(m_lstControls[m_iCurrent]);
            SelectButton(btnWelcome);
            btnBack.Enabled = false;
        }
        /// <summary>
        /// Marks the button of the screen being shown.
        /// </summary>
        private void SelectButton(Button button)
        {
            button.BackColor = Color.White;
            button.ForeColor = Color.Black;
        }
        /// <summary>
        /// Returns the button to the flow panel's background, undoing SelectButton.
        /// </summary>
        private void UnSelectButton(Button button)
        {
            button.ForeColor = Color.Black;
            button.BackColor = button.Parent.BackColor;
        }
        /// <summary>
        /// The check image marks a screen as completed.
        /// </summary>
        private void CheckButton(Button button)
        {
            button.Image = m_imgCheck;
        }
        private void UnCheckButton(Button button)
        {
            button.Image = null;
        }
        private void btnNext_Click(object sender, EventArgs e)
        {
            // True on any screen but the last one. With [Welcome, Destination, Summary] and
            // m_iCurrent = 1, 2 < 3 holds, so Next moves on instead of finishing.
            if (m_iCurrent + 1 < m_iMax)
            {
                // The Plugins checks come before the folder prompt, so bundles that fail SUU
                // validation stop the move before a folder is asked for.
                if (ctrlPanel.Controls[0] is ctrlExportBundlesPlugins)
                {
                    if (m_exportBundlesData.ExportToSUUDirectory || m_exportBundlesData.ExportToSUUISO)
                    {
                        if (!BundlesAreValidForSuuExport())
                        {
                            // Clearing DialogResult keeps this click from closing the form.
                            btnNext.DialogResult = DialogResult.None;
                            return;
                        }
                    }


                    // Inserting at this point places the custom script screen directly after
                    // Plugins. Its removal covers a user who went Back and cleared the ISO choice.
                    if (m_exportBundlesData.ExportToISO)
                        InsertScreenControl(m_ctrlExportBundleSelectCustomScript);
                    else
                        RemoveScreenControl(m_ctrlExportBundleSelectCustomScript);


                    string strLocationOutPut = "";
                    // Cancelling the folder dialog leaves the current screen shown; the custom
                    // script change made just above stays in the list.
                    if (dlgFolder.ShowDialog() == DialogResult.OK)
                        strLocationOutPut = dlgFolder.SelectedPath;
                    else
                    {
                        btnNext.DialogResult = DialogResult.None;
                        return;

                    }

                    m_exportBundlesData.OutPutFolder = strLocationOutPut; //set output folder before removing ctrl
                    // These may still be in the path from an earlier repository choice made before
                    // the user went Back.
                    RemoveScreenControl(m_ctrlExportSelectRepository);
                    RemoveScreenControl(m_ctrlNameAndDescription);
                }
                // This is a separate if, not an else-if, but after the Plugins block it is false
                // because the panel still shows Plugins.
                if (ctrlPanel.Controls[0] is ctrlExportBundlesDestination)
                {//If export to repository
                    // Existing and new repository exports swap in one of the two repository
                    // screens, removing the other first so only one is on the path.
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
                        // Repository exports never use a custom script or the Plugins screen.
                        RemoveScreenControl(m_ctrlExportBundleSelectCustomScript);
                        RemoveScreenControl(m_ctrlExportBundlesPlugins);
                    }
                    else if (m_exportBundlesData.ExportToSUUISO ||
                        m_exportBundlesData.ExportToSUUDirectory ||
                        m_exportBundlesData.ExportToISO)
                    {
                        // Plugins goes right after Destination. The ISO custom script decision is
                        // then made when leaving Plugins.
                        InsertScreenControl(m_ctrlExportBundlesPlugins);
                    }
                    else//remove screens for ISO/Driverpack/Simple repo
                    {
                        // The remaining destinations have no later choice screen, so the output
                        // folder is asked for here and every optional screen is taken off the
                        // path.
                        string strLocationOutPutDestination = "";
                        if (dlgFolder.ShowDialog() == DialogResult.OK)
                            strLocationOutPutDestination = dlgFolder.SelectedPath;
                        else
                        {
                            btnNext.DialogResult = DialogResult.None;
                            return;

                        }

                        m_exportBundlesData.OutPutFolder = strLocationOutPutDestination; //set output folder before removing ctrl

                        RemoveScreenControl(m_ctrlExportSelectRepository);
                        RemoveScreenControl(m_ctrlNameAndDescription);
                        RemoveScreenControl(m_ctrlExportBundlesPlugins); //For Plugins
                        RemoveScreenControl(m_ctrlExportBundleSelectCustomScript);
                    }


                }
                else if (ctrlPanel.Controls[0] is CreateRepositoryWizard.ctrlNameAndDescription)
                {
                    // On a duplicate name, Next is disabled and the screen stays; nothing is
                    // marked complete.
                    if (CheckDuplicateRepositoryName())
                    {
                        btnNext.Enabled = false;
                        MessageBox.Show("Please provide a different name, a repository with the same name is already loaded!", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        // The name is stored trimmed; the description is stored as entered.
                        m_exportBundlesData.strNewRepositoryName = m_importData.Name.Trim();
                        m_exportBundlesData.strNewRepositoryDescription = m_importData.Description;
                    }
                }
                //Start generic stuff

                IndicateCurrentScreenComplete();
                // Marks the leaving screen complete before MoveNext swaps the panel content.
                MoveNext();
            }
            else if (m_iCurrent + 1 == m_iMax)
            {
                // On the last screen (Summary), Next acts as Finish.
                CompleteWizard();
            }
        }
        /// <summary>
        /// Validates that all the bundles can be exported to SUU.
        /// SUU requires at least one platform associate with every selected bundle 
        /// </summary>
        /// <returns>Returns true if all bundles are valid for export, false otherwise.</returns>
        private bool BundlesAreValidForSuuExport()
        {
            // The header starts the message; each invalid bundle is appended as "Name - ID", since
            // {1} is Name and {0} is ID.
            StringBuilder builder = new StringBuilder("SUU requires at least one platform per bundle.\nThe following bundles have no associated platforms:\n");
            IController controller = Utility.CreateController();
            Dictionary<IBundle, IBundleValidation> badBundles = null;
            // The controller fills badBundles. A null result counts as all bundles valid.
            controller.ValidateBundlesAreSuitableForSUUExport(m_exportBundlesData.SelectedBundles, ref badBundles);
            bool bundlesAreValid = true;
            if (badBundles != null)
            {
                foreach (var badPair in badBundles)
                {
                    // Only entries whose validation reports BundleIsValid false count; other
                    // entries in the dictionary are ignored.
                    if (!badPair.Value.BundleIsValid)
                    {
                        bundlesAreValid = false;
                        builder.AppendLine(string.Format("{1} - {0}", badPair.Key.ID, badPair.Key.Name));
                    }
                }
            }
            if (!bundlesAreValid)
            {
                MessageBox.Show(builder.ToString());
            }
            return bundlesAreValid;
        }
        /// <summary>
        /// Checks the flags in this order, so a matching flag in an earlier branch decides which
        /// completion path runs.
        /// </summary>
        private void CompleteWizard()
        {
            if (m_exportBundlesData.ExportToISO || m_exportBundlesData.ExportDriverPack ||
                m_exportBundlesData.ExportToSUUISO || m_exportBundlesData.ExportToSUUDirectory)
            {
                waitWindow = new PleaseWait(m_parent);
                // The worker starts before ShowDialog, which blocks here until the worker's Invoke
                // closes the wait window. An OK result is treated as success.
                waitWorker.RunWorkerAsync(waitWindow);
                if (waitWindow.ShowDialog() == DialogResult.OK)
                {
                    if (m_exportBundlesData.ExportDriverPack)
                    {
                        // A non-empty list means some bundles were skipped; the export still
                        // counts as completed, with a warning.
                        if (m_lstComponentsFailed.Count > 0)
                        {
                            string strExceptionMessage = "Export completed with warnings!\n\nFollowing files are not extracted " +
                                "because they do not contain any INF/SYS files,\n\n";
                            foreach (IComponent comp in m_lstComponentsFailed)
                            {
                                strExceptionMessage += comp.FileName + "\n";
                            }
                            System.Windows.Forms.MessageBox.Show(strExceptionMessage, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Drivers extracted successfully...", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        // On success, waitWorker_DoWork has put the success text into m_strError,
                        // so it is shown under a Success caption.
                        MessageBox.Show(m_strError, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    if (m_exportBundlesData.ExportDriverPack)
                        MessageBox.Show(m_strError, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                        MessageBox.Show(m_strError, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // None keeps the wizard open so the user can change settings or retry.
                    this.DialogResult = DialogResult.None;
                }
            }
            else if (m_exportBundlesData.ExportLightWeightDeploy)
            {
                // Runs synchronously on the UI thread without the wait window.
                if (ExportToDeploymentPack(m_exportBundlesData.OutPutFolder))
                {
                    System.Windows.Forms.MessageBox.Show("Export Successful...", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // A message appears only when m_strError has text.
                    if (!string.IsNullOrEmpty(m_strError))
                        MessageBox.Show(m_strError, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.None;
                }
            }
            else if (m_exportBundlesData.ExportToExisting || m_exportBundlesData.ExportToNew)
            {
                // Same wait-window pattern as above, for repository exports.
                waitWindow = new PleaseWait(m_parent);
                waitWorker.RunWorkerAsync(waitWindow);
                if (waitWindow.ShowDialog() == DialogResult.OK)
                {
                    System.Windows.Forms.MessageBox.Show("Bundles exported successfully", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(m_strError, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.None;
                }

                
            }
        }
        /// <summary>
        /// Shows a WPF dialog owned by this WinForms window through WindowInteropHelper, so it
        /// stays over the wizard. A true result maps to Yes; false or null map to No, so this
        /// method never returns Cancel despite the YesNoCancel state.
        /// </summary>
        private System.Windows.Forms.DialogResult ReplaceOrAppendDefaultBundleScriptWithCustomScript()
        {
            DialogBox promptBox = new QuabeDor.Dialog.DialogBox();
            WindowInteropHelper helper = new WindowInteropHelper(promptBox);
            helper.Owner = this.Handle;
            IncludeCustomScriptForISO includePromptBox = new IncludeCustomScriptForISO(ref m_exportBundlesData);
            // Routes the content's completion event to the dialog box's own handler.
            includePromptBox.ContentCompleted += promptBox.OnContentCompleted;
            promptBox.MainContent = includePromptBox;
            promptBox.State = DialogBox.States.YesNoCancel;
            promptBox.Title = "Custom Bundle Script";
            promptBox.ShowInTaskbar = true; 
            Nullable<bool> result = promptBox.ShowDialog();
            System.Windows.Forms.DialogResult mBoxResult = System.Windows.Forms.DialogResult.No;
            if (result.HasValue && result.Value)
                mBoxResult = System.Windows.Forms.DialogResult.Yes;
            return mBoxResult;
        }
        /// <summary>
        /// Relies on the shown screen having a button in m_hashButtons; a missing entry would throw
        /// KeyNotFoundException.
        /// </summary>
        private void IndicateCurrentScreenComplete()
        {
            CheckButton(m_hashButtons[ctrlPanel.Controls[0]]);
            UnSelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
        }
        /// <summary>
        /// Swaps to the next screen in m_lstControls, updates the sidebar, and turns Next into
        /// Finish on the last screen.
        /// </summary>
        private void MoveNext()
        {
            //Every time we go next check custom script is a valid file
            if (ctrlPanel.Controls[0].Equals(m_ctrlExportBundleSelectCustomScript))
            {
                // Rejects only a non-empty path that names no existing file; an empty path means
                // no custom script and passes.
                if (!System.IO.File.Exists(m_exportBundlesData.CustomBundleScript) && !string.IsNullOrEmpty(m_exportBundlesData.CustomBundleScript))
                {
                    MessageBox.Show("Custom Script location is invalid!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // This cancels out the increment below, so the same screen is shown again. On
                    // custom script at index 3, m_iCurrent goes to 2, then m_iPrevious = 2 and
                    // m_iCurrent = 3, and the screen reappears with Next disabled.
                    m_iCurrent--;
                    EnableNextButton(false);
                }
                else
                    EnableNextButton(true);
            }
            ctrlPanel.Controls.RemoveAt(0);
            // Keeps m_iPrevious one behind m_iCurrent, the screen Back will return to.
            m_iPrevious = m_iCurrent++;
            ctrlPanel.Controls.Add(m_lstControls[m_iCurrent]);
            SelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
            btnBack.Enabled = true;
            // The else branch clears any check left from an earlier visit, because Back checks the
            // screen it leaves. Summary is never checked by Back, so the Finish branch does not
            // need to clear it.
            if (m_iCurrent + 1 == m_iMax)
            {
                btnNext.Text = "&Finish";
            }
            else
            {
                btnNext.DialogResult = DialogResult.None;
                UnCheckButton(m_hashButtons[ctrlPanel.Controls[0]]);
            }
        }
        /// <summary>
        /// Does nothing if the screen is absent. It shifts the indexes so they still point at the
        /// same screens. Example: with [W, D, P, CS, S], m_iCurrent 3 and m_iPrevious 2, removing P
        /// (index 2) gives [W, D, CS, S], m_iCurrent 2, m_iPrevious 1 and m_iMax 4.
        /// </summary>
        private void RemoveScreenControl(UserControl ctrl)
        {
            if (m_lstControls.Contains(ctrl))
            {
                int iIndex = m_lstControls.IndexOf(ctrl);
                m_lstControls.Remove(ctrl);
                m_iMax--;
                if (iIndex < m_iCurrent)
                    m_iCurrent--;
                if (iIndex <= m_iPrevious)
                    m_iPrevious--;
                if (m_hashButtons.ContainsKey(ctrl))
                {
                    UnCheckButton(m_hashButtons[ctrl]);
                   
                    // Grey text marks the sidebar entry as off the current path.
                    m_hashButtons[ctrl].ForeColor = SystemColors.ControlDark;
                }
            }
        }

        /// <summary>
        /// Inserts right after the current screen, so it becomes the next one. An entry already
        /// present is skipped, keeping m_iMax in step. Example: on Destination of [W, D, S],
        /// inserting P gives [W, D, P, S] and m_iMax 4.
        /// </summary>
        private void InsertScreenControl(UserControl ctrl)
        {
            if (!m_lstControls.Contains(ctrl))
            {
                m_lstControls.Insert(m_iCurrent + 1, ctrl);
                m_iMax++;
            }
        }
        /// <summary>
        /// Steps back one screen. The screen being left is marked complete again, except Summary,
        /// and the target screen is shown as current and unchecked.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Clearing DialogResult keeps a later Next click from closing the form.
            btnNext.DialogResult = DialogResult.None;
            if (m_iPrevious >= 0)
            {
                UnSelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                if (!(ctrlPanel.Controls[0] is ctrlExportBundlesSummary))
                    CheckButton(m_hashButtons[ctrlPanel.Controls[0]]);
                ctrlPanel.Controls.RemoveAt(0);
                ctrlPanel.Controls.Add(m_lstControls[m_iPrevious]);
                SelectButton(m_hashButtons[ctrlPanel.Controls[0]]);
                UnCheckButton(m_hashButtons[ctrlPanel.Controls[0]]);
                // Example: on Summary of [W, D, S], m_iCurrent 2 and m_iPrevious 1 become 1 and 0,
                // leaving Back enabled. One more Back gives 0 and -1 and disables it.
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
        /// Looks up the name as typed, without trimming, among the keys of
        /// LoadedRepositories.Repositories. A null dictionary counts as no duplicate.
        /// </summary>
        private bool CheckDuplicateRepositoryName()
        {
            Dictionary<string, IRepository> hashRepositories = LoadedRepositories.Repositories;
            if (hashRepositories != null &&
                hashRepositories.ContainsKey(m_importData.Name))
            {
                return true;
            }
            return false;
        }
        #endregion


        #region Private functions
        /// <summary>
        /// Stops at the first repository that fails. Repositories before it have already been
        /// changed and registered for refresh, and later ones are left untouched. An empty list
        /// returns true.
        /// </summary>
        private bool ExportToExistingRepositories(List<IRepository> lstDestinationRepositories, List<IBundle> lstBundles, ref string strError)
        {
            foreach (IRepository repository in lstDestinationRepositories)
            {
                if (!RepositoryOperations.AddBundlesToRepository(lstBundles, repository, ref strError))
                {
                    return false;
                }
                RepositoriesToRefresh.AddRepository(repository);
                ChangedRepositories.AddRepository(repository);
            }
            return true;
        }
        /// <summary>
        /// Clears m_strError first. The method returns false when no connection is available, when
        /// the controller's status is not OK, or when an exception is thrown, which is only logged.
        /// </summary>
        private bool ExportToDeploymentPack(string strOutFolder)
        {
            m_strError = "";
            bool bRes = false;
            try
            {
                IController controller = Utility.CreateController();
                IDownloadManager ctrlDownloadManager = null;
                IRepository newRepository = null;
                if (!frmRepositoryManager.IsConnectionAvailable(this.Parent as Form, true))
                {
                    return false;
                }
                IStatus status = controller.ExportDeploymentPackForRepository(strOutFolder, m_exportBundlesData.SelectedBundles, ref ctrlDownloadManager, string.Empty);
                if (status.Status == eStatus.OK)
                {
                    // The download form gets the export and deploy options and a null repository.
                    // Its OK result is the method's result, and it is disposed once closed.
                    frmDownload frmDown = new frmDownload((ctrlDownloadManager), (eDownloadOptions.Export | eDownloadOptions.FormDeploy), newRepository,this);
                    bRes = (frmDown.ShowDialog() == DialogResult.OK);
                    if (frmDown != null)
                    {
                        frmDown.Dispose();
                        frmDown = null;
                    }
                }
            }
            catch (Exception ex)
            {
                global::Utilities.Logger.WriteLine(ex.Message);
            }
            return bRes;
        }
        /// <summary>
        /// Builds an intermediate repository from the selected bundles at the given repository's
        /// Location, with empty name and description, then creates the Linux ISO from it. Either
        /// step's failure returns false with strError set by the callee.
        /// </summary>
        private bool ExportToISO(string strCustomBundleScript, BRIVOVOUtilities.enumCustomScript enumCustomBundleScript, string strISOPath, IRepository repository, ref string strError)
        {
            if (!string.IsNullOrEmpty(strISOPath))
            {
                IRepository newRepository = null;

                if (!RepositoryOperations.CreateNewRepository(ref newRepository, "", repository.Location, "", m_exportBundlesData.SelectedBundles, null, ref strError))
                {
                    return false;
                }

                return LinuxIsoCreator.CreateLinuxISO(strCustomBundleScript, enumCustomBundleScript, strISOPath, newRepository, Utility.CreateController(), ref strError);
            }
            else
            {

                strError = "Please provide a valid destination folder name";
                return false;
            }
            
        }
        /// <summary>
        /// Writes the ISO to a fixed file name inside the chosen folder, built by GetSuuIsoName.
        /// </summary>
        private bool ExportToSuuIso(string strISOPath, List<IBundle> bundles, ref string strError)
        {
            if (!string.IsNullOrEmpty(strISOPath))
            {
               return SuuCreator.CreateSUUISO(GetSuuIsoName(strISOPath), bundles, Utility.CreateController(), ref strError);
            }
            else
            {
                strError = "Please provide a valid destination folder name";
                return false;
            }
        }

        /// <summary>
        /// Creates a SUU directory that can be burned to a CD/DVD or used as an ISOfolder for
        /// bootable USB tools.
        /// </summary>
        /// <param name="strDirectoryPath"></param>
        /// <param name="bundles"></param>
        /// <param name="strError"></param>
        /// <returns>returns true if the creation process was successful.</returns>
        private bool ExportToSuuDirectory(string strDirectoryPath, List<IBundle> bundles, ref string strError)
        {
            if (!string.IsNullOrEmpty(strDirectoryPath))
            {
                return SuuCreator.CreateSUUDirectory(strDirectoryPath, bundles, Utility.CreateController(), ref strError);
            }
            else
            {
                strError = "Please provide a valid destination folder name";
                return false;
            }

        }
        /// <summary>
        /// Passes m_lstComponentsFailed by reference, so the callee can record the components it
        /// skipped.
        /// </summary>
        private bool ExportDrivers(string strFolderPath, List<IBundle> lstBundles, ref string strError)
        {
            if (!string.IsNullOrEmpty(strFolderPath))
            {
                return Utility.ExtractDrivers(strFolderPath, lstBundles, ref m_lstComponentsFailed, ref strError);
            }
            else
            {
                strError = "Please provide a valid destination folder name";
                return false;
            }
        }
        /// <summary>
        /// Passes null for the fifth argument of CreateNewRepository; newRepository is returned
        /// through ref.
        /// </summary>
        private bool ExportToNewRepository(ref IRepository newRepository, List<IBundle> lstBundles, string strName, string strLocation, string strDescription, ref string strError)
        {
            return RepositoryOperations.CreateNewRepository(ref newRepository, strName, strLocation, strDescription, lstBundles, null, ref strError);
        }
        /// <summary>
        /// Example: "C:\Out" becomes "C:\Out\SuuImage.iso" on Windows.
        /// </summary>
        private string GetSuuIsoName(string targetPath)
        {
            return (targetPath + System.IO.Path.DirectorySeparatorChar + "SuuImage.iso");
        }
        #endregion

        /// <summary>
        /// Runs on the worker thread. The first set flag in the order ISO, SUU ISO, SUU directory,
        /// driver pack, existing repository, new repository decides the export. bRes stays false if
        /// none is set.
        /// </summary>
        private void waitWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BRIVOVOUtilities.enumCustomScript enumCustomBundleScript;
            string strError = "";
            bool bRes = false;
            if (m_exportBundlesData.ExportToISO)
            {
                // The custom script mode is Append only when AppendScript is set alone, Replace
                // only when ReplaceScript is set alone, and NoScript when both or neither are set.
                enumCustomBundleScript = BRIVOVOUtilities.enumCustomScript.NoScript;
                if (m_exportBundlesData.AppendScript && !m_exportBundlesData.ReplaceScript)
                    enumCustomBundleScript = BRIVOVOUtilities.enumCustomScript.AppendScript;
                if (!m_exportBundlesData.AppendScript && m_exportBundlesData.ReplaceScript)
                    enumCustomBundleScript = BRIVOVOUtilities.enumCustomScript.ReplaceScript;
                if (!ExportToISO(m_exportBundlesData.CustomBundleScript, enumCustomBundleScript, m_exportBundlesData.OutPutFolder, m_exportBundlesData.Repository, ref strError))
                {
                    // The ISO and SUU branches collect errors in a local and then put either that
                    // error or a success text into m_strError for CompleteWizard.
                    m_strError = strError;
                    bRes = false; 
                }
                else
                {
                    m_strError = "ISO created successfully ...";
                    bRes = true;
                }
            }
            else if (m_exportBundlesData.ExportToSUUISO)
            {
                if (!ExportToSuuIso(m_exportBundlesData.OutPutFolder, m_exportBundlesData.SelectedBundles, ref strError))
                {
                    m_strError = strError;
                    bRes = false;
                }
                else
                {
                    m_strError = "SUU ISO created successfully ...";
                    bRes = true;
                }

            }
            else if (m_exportBundlesData.ExportToSUUDirectory)
            {
                if (!ExportToSuuDirectory(m_exportBundlesData.OutPutFolder, m_exportBundlesData.SelectedBundles, ref strError))
                {
                    m_strError = strError;
                    bRes = false;
                }
                else
                {
                    m_strError = "SUU directory created successfully ...";
                    bRes = true;
                }

            }
            else if (m_exportBundlesData.ExportDriverPack)
            {
                // A fresh list for each driver-pack run, so warnings from an earlier attempt are
                // not shown again.
                m_lstComponentsFailed = new List<IComponent>();
                bRes = ExportDrivers(m_exportBundlesData.OutPutFolder, m_exportBundlesData.SelectedBundles, ref m_strError);
            }
            else if (m_exportBundlesData.ExportToExisting)
            {
                // This branch and the remaining ones write errors straight into m_strError by
                // reference.
                bRes = ExportToExistingRepositories(m_exportBundlesData.SelectedRepositories, m_exportBundlesData.SelectedBundles, ref m_strError);
            }
            else if (m_exportBundlesData.ExportToNew)
            {
                bRes = ExportToNewRepository(ref m_exportBundlesData.NewRepository, m_exportBundlesData.SelectedBundles, m_exportBundlesData.strNewRepositoryName,
                    m_exportBundlesData.OutPutFolder, m_exportBundlesData.strNewRepositoryDescription, ref m_strError);
            }


            // The wait window lives on the UI thread, so closing it is marshalled there with
            // Invoke. The worker waits until the call has run, and bRes goes with it as the
            // result.
            WaitWindowCloseDelegate wd = new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            this.Invoke(wd, new object[] { waitWindow, bRes });
        }
        /// <summary>
        /// Sets whether Next can be clicked; MoveNext also calls this when a custom script path is
        /// rejected.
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
        /// Shows the same text in the window caption and the banner label.
        /// </summary>
        public void SetTitle(string strTitle)
        {
            this.Text = strTitle;
            lblTitle.Text = strTitle;
        }
    }
}
