/*
 * Acts as the component view's command handler for the repository manager, hosting a WPF component
 * grid inside a WinForms ElementHost. A client-mode flag chosen at construction picks the grid
 * type and the export wizard, and public methods add, remove, export, download and show properties
 * for components selected in RepositoryContext. Adding runs the import on a BackgroundWorker while
 * a modal PleaseWait window blocks the UI; the worker closes that window through Invoke and leaves
 * its warnings in m_strMessage for AddComponents to read. After a change, RefreshRepository marks
 * the repository changed and redraws either the component view or the bundles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using Interfaces.Applications;
using System.IO;
using RepositoryManager.ExportComponentsWizard;
using RepositoryController;
using QuabeDor;

namespace RepositoryManager.Controls 
{
    /// <summary>
    /// Component Content class
    /// </summary>
    public partial class ctrlComponentsContent1 : UserControl
    {
        /// <summary>
        /// To hold reference of parent.
        /// </summary>
        private frmRepositoryManager m_parent;

        /// <summary>
        /// Collects the names of files the import skipped; it is written on the worker thread and
        /// read on the UI thread once the wait window closes.
        /// </summary>
        private string m_strMessage = "";
        
        /// <summary>
        /// To hold wait window.
        /// </summary>
        private PleaseWait waitWindow;

        /// <summary>
        /// A new folder dialog is created on each download.
        /// </summary>
        private FolderBrowserDialog dlgFolder;

        /// <summary>
        /// Chooses the client grid and the client export wizard instead of the standard ones.
        /// </summary>
        private bool m_bClientMode = false;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Instance of frmRepositoryManager</param>
        public ctrlComponentsContent1(frmRepositoryManager parent, bool isClientMode)
        {
            m_bClientMode = isClientMode;
            if (m_bClientMode)
            {
                // The grid is built before InitializeComponent, and attached after it because the
                // designer code sets the host's Child to null.
                componentsContentControl1 = new ClientComponentsContentControl();
            }
            else
            {
                componentsContentControl1 = new ComponentsContentControl();
            }

            InitializeComponent();
            elementHost1.Child = componentsContentControl1;
            m_parent = parent;
            // The handler is added to a shared static event and removed when this control is
            // disposed, so each instance stays subscribed only while it exists.
            RepositoryManager.Utilities.SharedEvents.OnComponentsRowDoubleClick += new RowDoubleClickDelegate(SharedEvents_OnComponentsRowDoubleClick);
            this.Disposed += new EventHandler(ctrlComponentsContent1_Disposed);
        }

        private void ctrlComponentsContent1_Disposed(object sender, EventArgs e)
        {
            RepositoryManager.Utilities.SharedEvents.OnComponentsRowDoubleClick -= new RowDoubleClickDelegate(SharedEvents_OnComponentsRowDoubleClick);
        }

        private void SharedEvents_OnComponentsRowDoubleClick(string strId)
        {
            // Receives the ID of the double-clicked component row and opens the same properties
            // dialog as the toolbar command.
            ShowComponentProps(strId);
        }

        /// <summary>
        /// For remove components in the selected rows.
        /// </summary>
        public void RemoveComponents()
        {
            List<IComponent> selectedComponents = RepositoryContext.SelectedComponents;
            List<IComponent> compLinkedBundles = new List<IComponent>();
            List<IComponent> compNotInBundles = new List<IComponent>();
            List<IBundle> tempBundles = new List<IBundle>();

            // Selected bundles, if any, become the bundles to remove the components from; only
            // with no bundle selected is each component looked up in the controller.
            tempBundles.AddRange(RepositoryContext.SelectedBundles);
            if (tempBundles.Count == 0)
            {
                List<IBundle> bundles = new List<IBundle>();
                List<IComponent> comps = new List<IComponent>();
                IController controller = RepositoryControllerFactory.CreateController();
                // Each component is queried alone so it can be sorted. Example: A in B1, C in B1
                // and B2, D in none gives bundles B1, B1, B2, and only D is left for repository
                // removal.
                foreach (IComponent comp in selectedComponents)
                {
                    bundles.Clear();
                    comps.Clear();
                    comps.Add(comp);
                    controller.GetBundlesForComponents(comps, ref bundles);
                    if (bundles.Count > 0)
                    {
                        tempBundles.AddRange(bundles);
                        compLinkedBundles.Add(comp);
                    }
                    else
                    {
                        compNotInBundles.Add(comp);
                    }
                }
            }

            var deleteStatus = false;
            bool bSetBundles = false;
            string strMsg = "";
            // Distinct removes bundles shared by several components, so B1, B1, B2 becomes B1, B2
            // and each bundle is processed once.
            var tempBndls = tempBundles.Distinct().ToList();
            // With no component selected nothing is removed and no prompt appears, although the
            // bundle lookup above has already run.
            if (selectedComponents.Count > 0)
            {
                if (System.Windows.Forms.MessageBox.Show("Do you want to remove the selected component(s)?",
                    "Confirm Remove", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (tempBndls.Count > 0)
                    {
                        if (BundleOperations.RemoveComponentsFromBundles(selectedComponents, tempBndls, ref strMsg))
                        {
                            bSetBundles = true;
                            deleteStatus = true;
                        }
                    }
                    // When bundles were selected this list stays empty, so components are only
                    // taken out of those bundles and not removed from the repository.
                    if (compNotInBundles.Count > 0)
                    {
                        // Only components outside any bundle are sent for repository removal.
                        if(RepositoryOperations.RemoveComponentsFromRepository(compNotInBundles, 
                            LoadedRepositories.SelectedRepository, ref strMsg))
                        {
                            deleteStatus = true;
                        }
                    }

                    // The removal counts as done if either step succeeded; both steps write to the
                    // same strMsg, so the last message set is the one shown.
                    if (deleteStatus)
                    {
                        SharedEvents.DeSelectAllComponents();
                        RefreshRepository(bSetBundles);
                    }
                    else
                    {
                        // A "Cancelled" message produces no error box.
                        if (!strMsg.Equals("Cancelled"))
                        {
                            System.Windows.Forms.MessageBox.Show(strMsg, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        private void RefreshRepository(bool bSetBundles)
        {
            ChangedRepositories.AddRepository(LoadedRepositories.SelectedRepository);
            RepositorySummaries.RefreshSummary(LoadedRepositories.SelectedRepository);
            RepositoriesToRefresh.AddRepository(LoadedRepositories.SelectedRepository);
            // After bundle membership changes, the bundles are reset through SetBundles instead of
            // the component view being redrawn; the component toolbar is refreshed in both cases.
            if (!bSetBundles)
            {
                SharedEvents.RefreshComponentsView(CurrentFilters.Filters, LoadedRepositories.SelectedRepository, true);
            }
            else
            {
                SharedEvents.SetBundles(true);
            }
            SharedEvents.RefreshComponentsToolBar(CurrentFilters.Filters, 
                LoadedRepositories.SelectedRepository, true);
        }

        /// <summary>
        /// For Export Components.
        /// </summary>
        public void ExportComponents()
        {
            if (RepositoryContext.SelectedComponentIds.Count > 0)
            {
                ExportData data = new ExportData();
                data.Repository = LoadedRepositories.SelectedRepository;
                IComponent comp;
                // IDs that no longer resolve to a component are skipped, so the wizard only
                // receives existing components.
                foreach (string strId in RepositoryContext.SelectedComponentIds)
                {
                    comp = RepositoryContext.GetComponent(strId);
                    if (comp != null)
                    {
                        data.SelectedComponents.Add(comp);
                    }
                }

                System.Windows.Forms.Form expWizard;
                if (m_bClientMode)
                {
                    expWizard = new frmClientExportComponents(m_parent, ref data);
                }
                else
                {
                    expWizard = new frmExportComponents(m_parent, ref data);
                }

                if (expWizard.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A new repository is added to the loaded list, an existing target needs
                    // nothing here, and a new bundle causes the bundle list to be reloaded with
                    // empty search filters before refreshing.
                    if (data.ExportToNew)
                    {
                        LoadedRepositories.AddNewRepository(data.NewRepository);
                    }
                    else if (data.ExportToExisting)
                    {

                    }
                    else if (data.ExportToNewBundle)
                    {
                        string strMsg = "";
                        List<IBundle> bundles = new List<IBundle>();
                        BundleOperations.GetBundles(new RepositoryManager.Utilities.Filters.SearchFilters(), 
                            LoadedRepositories.SelectedRepository ,null, ref bundles, 
                            ref strMsg);
                        RepositoryContext.Bundles = bundles;
                        RefreshRepository(true);
                    }
                    else
                    {
                        // Any other OK outcome still refreshes with the bundle reset.
                        RefreshRepository(true);
                    }
                }
            }
        }

        /// <summary>
        /// To Load Component Properties.
        /// </summary>
        public void ComponentProperties()
        {
            string strId = "";
            // Only the first selected component is shown, even if several are selected.
            if (RepositoryContext.SelectedComponentIds.Count > 0)
            {
                strId = RepositoryContext.SelectedComponentIds[0];
                ShowComponentProps(strId);
            }
        }

        /// <summary>
        /// To Load Component Properties.
        /// </summary>
        /// <param name="strFileName"></param>
        private void ShowComponentProps(string strFileName)
        {
            IComponent component = null;
            component = RepositoryContext.GetComponent(strFileName);

            if (component != null)
            {
                // The component's details are loaded before the dialog opens; if loading fails, an
                // error box with the returned message is shown in its place.
                ComponentInformation compInfo = new ComponentInformation(component);
                string strMessage = "";
                if (compInfo.LoadComponentInfo(ref strMessage))
                {
                    frmComponentProperties properties = new frmComponentProperties(m_parent, compInfo);
                    properties.ShowDialog();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Error Loading Component Properties: " +
                        strMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Typed as UIElement so either grid type can be stored and given to the ElementHost.
        /// </summary>
        private System.Windows.UIElement componentsContentControl1;

        /// <summary>
        /// For Add Components.
        /// </summary>
        public void AddComponents()
        {
            // Cleared before each import so warnings from an earlier run are not reported again.
            m_strMessage = "";
            if (dlgOpenFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                waitWindow = new PleaseWait(m_parent);
                // The worker starts before the modal wait window opens; its Invoke call waits
                // until the window's message loop runs, and the window's result then decides which
                // outcome is reported.
                this.waitWorker.RunWorkerAsync(waitWindow);
                if (waitWindow.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // An empty message means every selected file was imported; otherwise the
                    // skipped files are listed in a warning.
                    if (string.IsNullOrEmpty(m_strMessage))
                    {
                        System.Windows.Forms.MessageBox.Show("DUP File(s) Imported.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        string message = string.Format("DUP File(s) Imported with warnings!\r\n\r\nFollowing files are not imported,\r\n{0} ",
                            m_strMessage);
                        System.Windows.Forms.MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    RefreshRepository(false);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Failed to Import selected DUP File(s).", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// To download components.
        /// </summary>
        public void DownloadComponents()
        {
            // The selection is read before the folder dialog, so the components downloaded are
            // those selected when the command started.
            List<IComponent> selectedComponents = RepositoryContext.SelectedComponents;
            string destination = null;

            dlgFolder = new FolderBrowserDialog();
            if (dlgFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                destination = dlgFolder.SelectedPath;
                DialogResult downloadStatus = DownloadComponentsToDisc(selectedComponents, destination);
                // OK means success, Cancel stays silent, and any other result, including None from
                // a failed start, shows an error.
                if (downloadStatus == System.Windows.Forms.DialogResult.OK)
                {
                    System.Windows.Forms.MessageBox.Show("Download Successful...", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (downloadStatus != System.Windows.Forms.DialogResult.Cancel)
                {
                    System.Windows.Forms.MessageBox.Show("Error while downloading components", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// To Save components to disc
        /// </summary>
        /// <param name="lstComponents">components list</param>
        /// <param name="strDestination">destination</param>
        /// <returns></returns>
        public DialogResult DownloadComponentsToDisc(List<IComponent> lstComponents, string strDestination)
        {
            // Stays None when the controller does not report SUCCESS or an exception occurs, which
            // the caller treats as failure.
            DialogResult returnResult = DialogResult.None;
            // Allocate the controller.
            try
            {
                IController repoController = Utility.CreateController();
                IDownloadManager jobID = null;
                IRepository selectedRepository = null;
                // The controller returns a download job handle through the ref parameter, and the
                // progress form then tracks it.
                IStatus status = repoController.SaveComponentsToDisc(strDestination, lstComponents, ref jobID);
                if (status.Status == eStatus.SUCCESS)
                {
                    RepositoryManager.frmDownload downloadForm = new RepositoryManager.frmDownload(jobID, eDownloadOptions.DownloadFiles, selectedRepository, this.m_parent);
                    // The download form's result becomes the method's result, and the form is
                    // disposed after it closes.
                    returnResult = downloadForm.ShowDialog();
                    if (downloadForm != null)
                    {
                        downloadForm.Dispose();
                        downloadForm = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller sees None.
                global::Utilities.Logger.WriteLine(ex.Message);
            }
            return returnResult;
        }

        private bool ImportComponents()
        {
            IRepository repository = LoadedRepositories.SelectedRepository;
            // All files chosen in the multi-select dialog are imported into the selected
            // repository, and the names of skipped files are collected in m_strMessage.
            return RepositoryOperations.ImportComponentToRepository(ref repository, dlgOpenFile.FileNames, ref m_strMessage);
        }

        private void waitWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on the worker thread; the wait window must be closed through Invoke because it
            // belongs to the UI thread.
            bool success = false;
            success = ImportComponents();
            WaitWindowCloseDelegate closeWindow = new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            this.Invoke(closeWindow, waitWindow, success);
        }
    }
}
