/*
 * Runs the main window of a repository manager, in either client or server mode, and swaps a
 * bundles view or a components view into panelContent for the selected repository. InitForm picks
 * mode-specific WPF controls, then subscribes to static events on SharedEvents, LoadedRepositories
 * and RepositorySummaries; Load places those controls in their hosts, and Shown loads the first
 * catalog. Loaded repositories come back through RepositoryAdded, which is marshalled into
 * AddRepositoryToList, and a selection change then calls AddContent. AddContent compares the
 * requested repository, tab and filter text against fields recording what it last rendered, to
 * decide whether views rebuild. ChangedRepositories tracks unsaved edits, which CloseRepository,
 * SaveSelectedRepository and FormClosing consult before saving or discarding.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using QuabeDor;
using QuabeDor.Dialog;
using QuabeDor.Dialogs;
using QuabeDor.ViewModel;
using QuabeDor.Dialogs.RepositoryInfo;
using Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// The form holds no repository data itself: repositories, selection, filters and change marks
    /// live in static helpers, and the fields below only record what the form last rendered.
    /// </summary>
    public class frmRepositoryManager : Form
    {
        #region Data
        /// <summary>
        /// Created in InitForm and given the temp folder; SaveRepository does not use it and
        /// creates its own controller per save.
        /// </summary>
        private Interfaces.Applications.IController m_controller = null;
        /// <summary>
        /// The tab AddContent should render next; set by tab clicks, count links and InitForm's
        /// mode choice.
        /// </summary>
        ButtonPressed m_buttonPressed = ButtonPressed.Bundles;
        /// <summary>
        /// The tab AddContent rendered last; AddContent compares it with m_buttonPressed to detect
        /// a tab switch.
        /// </summary>
        ButtonPressed m_prevButton = ButtonPressed.Bundles;
        /// <summary>
        /// Name of the repository AddContent rendered last. It starts empty and ClearContent
        /// empties it again, so the next AddContent sees a different repository and does a full
        /// refresh.
        /// </summary>
        private string m_strSelectedRep = "";

        /// <summary>
        /// Set in InitForm to the system temp path plus "RepositoryManager"; DeleteTempFiles wipes
        /// and recreates it at start-up and on close.
        /// </summary>
        private string m_strTempPath = null;

        /// <summary>
        /// Set by AddRepositoryToList and consumed by the next selection change, which then
        /// refreshes the summary without checking RepositoriesToRefresh.
        /// </summary>
        private bool m_bAdded = false;

        /// <summary>
        /// Fixed by the constructor; picks client or server dialogs, controls, remote catalog path
        /// and starting tab throughout the form.
        /// </summary>
        private bool m_bClientMode = false;

        /// <summary>
        /// The button bar ResetTabButtons places in contentButtonsHost for the bundles tab; Load
        /// also places it there first.
        /// </summary>
        QuabeDor.BundlesActionButtonsControl m_bundlesActionButtonsControl = new QuabeDor.BundlesActionButtonsControl();
        /// <summary>
        /// The button bar placed in contentButtonsHost when the components tab is shown.
        /// </summary>
        QuabeDor.ComponentsActionButtonsControl m_componentsActionButtonsControl = new QuabeDor.ComponentsActionButtonsControl();
        /// <summary>
        /// Hosted in searchButtonsHost by Load.
        /// </summary>
        QuabeDor.FilterButtonsControl m_filterButtonsControl = new QuabeDor.FilterButtonsControl();
        QuabeDor.TabPageBorderControl m_tabsBorderControl = new QuabeDor.TabPageBorderControl();

        private System.Drawing.Image img_BundlesTab = null;
        private System.Drawing.Image img_ComponentsTab = null;

        /// <summary>
        /// Saved search filters, filled by LoadFilters during Load. SaveFilter adds and removes
        /// entries here, so it relies on Load having run first.
        /// </summary>
        List<object> m_lstSerializedSearchObjects;


        /// <summary>
        /// These three WPF elements are built per mode in InitForm and handed to their ElementHosts
        /// in Load.
        /// </summary>
        private System.Windows.UIElement m_tabbedGridControl = null;
        private System.Windows.UIElement m_mastHeadControl = null;
        private System.Windows.UIElement m_navigationControl = null;

        /// <summary>
        /// Set by ProcessCreateRepoWizard when the wizard opened an existing repository;
        /// AddRepositoryToList reads it to skip the change mark, then clears it.
        /// </summary>
        private bool m_bLoadExisting = false;


        /// <summary>
        /// The modal PleaseWait shown while a background worker loads a catalog; the worker closes
        /// it through Invoke when done.
        /// </summary>
        PleaseWait m_waitWindow = null;
        /// <summary>
        /// Cleared by LoadFtpRepository and LoadDefaultRepository when they finish.
        /// </summary>
        private bool m_bWait = false;

        /// <summary>
        /// The filters.ToString() text of the last AddContent call; a different text on the next
        /// call forces a refresh.
        /// </summary>
        private string m_strSearch = "none";
        /// <summary>
        /// Set when the Components tab rebuilt the bundle list for the repository, so the next
        /// AddContent refreshes fully even if nothing else changed.
        /// </summary>
        private bool m_bIsRepositoryLoadedFromComponentsTab = false;

        /// <summary>
        /// Views and toolbars are created lazily by AddContent and disposed or dropped by
        /// ClearContent. The action handlers that forward to them do nothing while they are null.
        /// </summary>
        private Controls.ctrlBundlesContent1 m_bundlesContent = null;
        private Controls.ctrlComponentsContent1 m_componentsContent = null;
        private Controls.ctrlBundleToolBar m_bundlesToolBar = null;
        private Controls.ctrlComponentsToolBar m_ComponentsToolBar = null;

        #endregion
        #region Constructors
        /// <summary>
        /// The default catalog path is stored before InitForm runs; Shown later reads it to decide
        /// between loading that catalog and showing the welcome dialog.
        /// </summary>
        public frmRepositoryManager(string strDefaultCatalogPath, bool isClientMode)
        {
            Utility.setDefaultCatalogPath(strDefaultCatalogPath);
            m_bClientMode = isClientMode;
            InitForm();
        }

        /// <summary>
        /// Mode-specific controls must exist before InitializeComponent and Load, since Load hosts
        /// them. The remaining steps set up the controller, temp folder, payload folder, empty
        /// filters and every event subscription the form reacts to.
        /// </summary>
        private void InitForm()
        {
            // The tab-click subscriptions are made first, before the mode branch sets the starting
            // tab.
            SharedEvents.OnBundlesTabClick += new ButtonClickDelegate(SharedEvents_OnBundlesTabClick);
            SharedEvents.OnComponentsTabClick += new ButtonClickDelegate(SharedEvents_OnComponentsTabClick);

            if (m_bClientMode)
            {
                m_mastHeadControl = new QuabeDor.ClientHeaderGridControl();
                m_tabbedGridControl = new QuabeDor.ClientTabbedGridControl();
                m_navigationControl = new QuabeDor.ClientNavigationControl();
                m_buttonPressed = ButtonPressed.Components;
                m_prevButton = ButtonPressed.Components;
                // Client mode shows the Components tab first and uses the client catalog. Server
                // mode starts on Bundles.
                Utility.RemoteRepositoryPath = "ftp.vendor.example/catalog/CatalogPC.cab";
                Utility.RMMode = "Client";
            }
            else
            {
                m_mastHeadControl = new QuabeDor.HeaderGridControl();
                m_tabbedGridControl = new QuabeDor.TabbedGridControl();
                m_navigationControl = new QuabeDor.NavigationControl();
                m_buttonPressed = ButtonPressed.Bundles;
                m_prevButton = ButtonPressed.Bundles;
                Utility.RemoteRepositoryPath = "ftp.vendor.example/catalog/Catalog.cab";
                Utility.RMMode = "Server";
            }
            
            // Designer layout is built after the mode controls are created; the hosts stay empty
            // until Load assigns their children.
            InitializeComponent();

            // create controller
            m_controller = Utility.CreateController();

            // setup temporary directory
            m_strTempPath = Path.GetTempPath() + "RepositoryManager";
            // The temp folder is wiped and recreated before the controller is pointed at it, so no
            // files survive from an earlier run.
            DeleteTempFiles();
            m_controller.SetTemporaryDirectoryLocation(m_strTempPath);

            // Local payloads go in a Payloads folder under the application directory, created on
            // first run if it is missing.
            PluginPayload.Payload.LocalPayloadRoot = Utility.GetAppDir() + Path.DirectorySeparatorChar + "Payloads";
            if (!Directory.Exists(PluginPayload.Payload.LocalPayloadRoot))
            {
                Directory.CreateDirectory(PluginPayload.Payload.LocalPayloadRoot);
            }
            // The default remote payload root is fixed here for both modes, unlike the catalog
            // path chosen above.
            PluginPayload.Payload.DefaultRemotePayloadRoot = "ftp.vendor.example/sysman";

            // No repository has been added yet, so the first selection change must not be treated
            // as following an add.
            m_bAdded = false;

            // An empty SearchFilters gives AddContent something to compare and pass on before the
            // user chooses any filter.
            CurrentFilters.Filters = new SearchFilters();

            img_BundlesTab = RepositoryManager.Properties.Resources.BundlesTab;
            img_ComponentsTab = RepositoryManager.Properties.Resources.ComponentsTab;

            // Repository-level notifications: additions are marshalled into AddRepositoryToList,
            // save requests are answered by SaveSelectedRepository, and summary refreshes may load
            // and switch repositories.
            LoadedRepositories.RepositoryAdded += new RepositoryAddedDelegate(LoadedRepositories_RepositoryAdded);
            LoadedRepositories.SaveSelectedRepository += new SaveSelectedRepositoryDelegate(LoadedRepositories_SaveSelectedRepository);
            RepositorySummaries.RefreshRepositorySummary += new RefreshRepositoryInfoDelegate(RepositorySummaries_RefreshRepositorySummary);


            // Bundle and component actions below are raised by the shared button bars and
            // forwarded to whichever content view is currently built.
            SharedEvents.OnAddBundles += new ButtonClickDelegate(SharedEvents_OnAddBundles);
            SharedEvents.OnBundleProperties += new ButtonClickDelegate(SharedEvents_OnBundleProperties);
            SharedEvents.OnShowBundleDisclaimer += new ShowBundleDisclaimerDelegate(SharedEvents_OnShowBundleDisclaimer);

            SharedEvents.OnCloneBundles += new ButtonClickDelegate(SharedEvents_OnCloneBundles);
            SharedEvents.OnExportBundles += new ButtonClickDelegate(SharedEvents_OnExportBundles);
            SharedEvents.OnRemoveBundles += new ButtonClickDelegate(SharedEvents_OnRemoveBundles);
            SharedEvents.OnCompareBundles += new ButtonClickDelegate(SharedEvents_OnCompareBundles);

            SharedEvents.OnExportComponents += new ButtonClickDelegate(SharedEvents_OnExportComponents);
            SharedEvents.OnRemoveComponents += new ButtonClickDelegate(SharedEvents_OnRemoveComponents);
            SharedEvents.OnComponentProperties += new ButtonClickDelegate(SharedEvents_OnComponentProperties);
            SharedEvents.OnAddComponents += new ButtonClickDelegate(SharedEvents_OnAddComponents);
            SharedEvents.OnDownloadComponents += new ButtonClickDelegate(SharedEvents_OnDownloadComponents);

            // Repository list, filter and summary actions from the shared navigation and header
            // controls.
            SharedEvents.OnAddRepository += new ButtonClickDelegate(SharedEvents_OnAddRepository);
            SharedEvents.OnRepsitorySelectionChanged += new SelectionChangedDelegate(SharedEvents_OnRepsitorySelectionChanged);
            SharedEvents.OnRemoveRepository += new ButtonClickDelegate(SharedEvents_OnRemoveRepository);
            SharedEvents.OnRepositoryCompare += new ButtonClickDelegate(SharedEvents_OnRepositoryCompare);
            SharedEvents.OnExportRepositoryXML += new ButtonClickDelegate(SharedEvents_OnExportRepositoryXML);
            SharedEvents.OnRepositoryDetails += new ButtonClickDelegate(SharedEvents_OnRepositoryDetails);
            SharedEvents.OnSearchFilterChanged += new SearchFilterChangedDelegate(SharedEvents_OnSearchFilterChanged);
            SharedEvents.OnManageFilters += new ButtonClickDelegate(SharedEvents_OnManageFilters);
            SharedEvents.OnSaveFilters += new ButtonClickDelegate(SharedEvents_OnSaveFilters);

            // Count links on the summary jump to the matching tab and render it straight away.
            SharedEvents.OnComponentsCountLink += new ButtonClickDelegate(SharedEvents_OnComponentsCountLink);
            SharedEvents.OnBundlesCountLink += new ButtonClickDelegate(SharedEvents_OnBundlesCountLink);

        }
 
        #endregion

        /// <summary>
        /// Any delete failure, such as a missing folder or locked files, is ignored. The folder is
        /// always recreated afterwards.
        /// </summary>
        private void DeleteTempFiles()
        {
            try
            {
                Directory.Delete(m_strTempPath, true);
            }
            catch (Exception) { }
            finally
            {
                Directory.CreateDirectory(m_strTempPath);
            }
        }
        #region Shared Events for Repository Content Pages
        /// <summary>
        /// Only records the chosen tab; the view is rebuilt the next time AddContent runs.
        /// </summary>
        void SharedEvents_OnBundlesTabClick()
        {
            m_buttonPressed = ButtonPressed.Bundles;
            Interfaces.Applications.Objects.IRepository repository = LoadedRepositories.SelectedRepository;
        }

        /// <summary>
        /// Unlike a plain tab click, this also moves the shared tab selection and renders the
        /// bundles view; it does nothing while no repository is selected.
        /// </summary>
        void SharedEvents_OnBundlesCountLink()
        {
            if (LoadedRepositories.SelectedRepository != null)
            {
                m_buttonPressed = ButtonPressed.Bundles;
                SharedEvents.SelectBundlesTab();
                AddContent();
            }
        }

        /// <summary>
        /// Same as the bundles count link, but switches to and renders the components tab.
        /// </summary>
        void SharedEvents_OnComponentsCountLink()
        {
            if (LoadedRepositories.SelectedRepository != null)
            {
                m_buttonPressed = ButtonPressed.Components;
                SharedEvents.SelectComponentsTab();
                AddContent();
            }
        }

        /// <summary>
        /// Records the components tab only, like the bundles tab click.
        /// </summary>
        void SharedEvents_OnComponentsTabClick()
        {
            m_buttonPressed = ButtonPressed.Components;
            Interfaces.Applications.Objects.IRepository repository = LoadedRepositories.SelectedRepository;
        }
        /// <summary>
        /// With no filter selected, this saves a new filter. Otherwise it edits a copy of the
        /// selected one.
        /// </summary>
        void SharedEvents_OnSaveFilters()
        {
            if (CurrentFilters.SelectedFilter == null)
            {
                SaveFilter(true, CurrentFilters.SelectedFilter);
                return;
            }
            SaveFilter(false, CurrentFilters.SelectedFilter);
        }

        /// <summary>
        /// A new filter starts as a blank SerializedFilter wrapping the current
        /// CurrentFilters.Filters; frmSaveSearchFilter fills in its name and description through
        /// the ref parameter. On OK it is listed, selected and kept in
        /// m_lstSerializedSearchObjects.
        /// </summary>
        private void SaveFilter(bool bNewFilter, SerializedFilter selectedFilter)
        {
            string strPath = "";
            SerializedFilter searchFilter = null;
            if (bNewFilter)
            {
                searchFilter = new SerializedFilter("", "", CurrentFilters.Filters);
                frmSaveSearchFilter saveFilterForm = new frmSaveSearchFilter(ref searchFilter, this);
                if (saveFilterForm.ShowDialog() == DialogResult.OK)
                {
                    SharedEvents.AddSearchFilter(searchFilter, true);
                    CurrentFilters.SelectedFilter = searchFilter;
                    m_lstSerializedSearchObjects.Add(searchFilter);
                    MessageBox.Show("Search Filter Saved", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // Editing keeps the selected filter object intact while the dialog works on
                // sFilter.
                searchFilter = selectedFilter;
                // A new SearchFilters wraps the current filter entries so the edited copy carries
                // what is active now, not what was saved before.
                SearchFilters filters = new SearchFilters();
                filters.Filters = CurrentFilters.Filters.Filters;
                // The edit works on a copy that reuses the same file name, so the original object
                // is untouched if the dialog is cancelled.
                SerializedFilter sFilter = new SerializedFilter(searchFilter.FilterName, searchFilter.Description, filters);
                sFilter.FileName = searchFilter.FileName;
                frmSaveSearchFilter saveFilterForm = new frmSaveSearchFilter(ref sFilter, this);
                if (saveFilterForm.ShowDialog() == DialogResult.OK)
                {
                    // A rename reloads the original from its file and lists it again under the old
                    // name. The copy is then added alongside it as a separate filter.
                    if (searchFilter.FilterName != sFilter.FilterName)
                    {
                        // The original is read back from its file, using the same client/server
                        // flag LoadFilters uses; strPath receives the location through ref.
                        object serializedObj = SearchUtilities.GetSearchFilter(searchFilter.FileName, !Utility.IsClientMode, ref strPath);
                        // If the file cannot be read back, the old entry stays listed as it is and
                        // only the renamed copy is added and selected.
                        if (serializedObj != null)
                        {
                            SharedEvents.RemoveSearchFilter(searchFilter);
                            m_lstSerializedSearchObjects.Remove(searchFilter);
                            SerializedFilter orgFilter = (SerializedFilter)serializedObj;
                            m_lstSerializedSearchObjects.Add(orgFilter);
                            SharedEvents.AddSearchFilter(orgFilter, false);
                        }

                        SharedEvents.AddSearchFilter(sFilter, true);
                        CurrentFilters.SelectedFilter = sFilter;
                        MessageBox.Show("Search Filter Saved...", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                       }
                    else
                    {
                        // With the name unchanged, the edited copy replaces the old entry in both
                        // the shared list and the local list, and becomes the selected filter.
                        SharedEvents.RemoveSearchFilter(searchFilter);
                        m_lstSerializedSearchObjects.Remove(searchFilter);
                        m_lstSerializedSearchObjects.Add(sFilter);
                        SharedEvents.AddSearchFilter(sFilter, true);
                        CurrentFilters.SelectedFilter = sFilter;
                        MessageBox.Show("Search Filter Saved...", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// The list is reloaded after the dialog closes whatever its result, so renames or
        /// deletions made there show up.
        /// </summary>
        void SharedEvents_OnManageFilters()
        {
            frmManageFilters frm = new frmManageFilters(this);
            frm.ShowDialog();
            LoadFilters();
        }

        /// <summary>
        /// Both the selected saved filter and the active filter set are stored before rendering;
        /// AddContent then sees a new filter text and refreshes.
        /// </summary>
        void SharedEvents_OnSearchFilterChanged(SearchFilters filters, SerializedFilter selectedFilter)
        {
            CurrentFilters.SelectedFilter = selectedFilter;
            CurrentFilters.Filters = filters;
            if (LoadedRepositories.SelectedRepository != null)
            {
                AddContent();
            }
        }

        /// <summary>
        /// Reads saved filters from storage chosen by the client/server flag and pushes the list to
        /// the shared filter control. Called from Load and after the manage dialog.
        /// </summary>
        private void LoadFilters()
        {
            // The new list is replaced at once by the result of GetSearchFilters.
            m_lstSerializedSearchObjects = new List<object>();
            string strValue = "";
            // strValue receives an output through ref that is not used here.
            m_lstSerializedSearchObjects = SearchUtilities.GetSearchFilters(!Utility.IsClientMode, ref strValue);
            SharedEvents.SetSearchFilters(m_lstSerializedSearchObjects);
        }

        /// <summary>
        /// The name and list index are captured before the dialog opens, because the OK branch
        /// removes the old entry by that index after the dialog may have changed the selection.
        /// </summary>
        void SharedEvents_OnRepositoryDetails()
        {
            if (LoadedRepositories.SelectedRepository != null)
            {
                string strRepositoryName = LoadedRepositories.SelectedRepositoryName;
                int nSelectedIndex = LoadedRepositories.SelectedIndex;
                // The summary object is passed by ref, so the dialog can replace its Repository
                // with an edited one that the OK branch then adds.
                RepositoryInformation serializedInfo = RepositorySummaries.GetSummary(strRepositoryName);
                Form frmDetails = null;

                if (m_bClientMode)
                {
                    frmDetails = new frmClientRepositorySummary(ref serializedInfo, this);
                }
                else
                {
                    frmDetails = new frmRepositorySummary(ref serializedInfo, this);
                }

                DialogResult _dr = frmDetails.ShowDialog();
                // OK means the summary dialog produced an edited repository. The old entry is
                // removed from the recent, loaded and list collections, and the new one is
                // selected as the last loaded item. Yes means the repository was modified in place
                // and only needs marking as changed.
                if (_dr == DialogResult.OK)
                {
                    // remove old repository
                    RecentRepositories.RemoveRepository(strRepositoryName);
                    LoadedRepositories.RemoveRepository(strRepositoryName);
                    // Removes the list entry at the index captured before the dialog.
                    SharedEvents.RemoveRepositoryAt(nSelectedIndex);

                    // The edited repository is marked as changed, so closing or quitting prompts
                    // to save it.
                    ChangedRepositories.AddRepository(serializedInfo.Repository);
                    RepositorySummaries.RefreshSummary(serializedInfo.Repository);

                    // select new repository
                    SharedEvents.SetSelectedIndex(LoadedRepositories.Repositories.Count - 1);
                    // The recent list is also cleared of the newly selected name, as it was for
                    // the old one.
                    RecentRepositories.RemoveRepository(LoadedRepositories.SelectedRepositoryName);
                    AddContent();
                }
                else if (_dr == DialogResult.Yes)
                {
                    ChangedRepositories.AddRepository(serializedInfo.Repository);
                    AddContent();
                }
            }
        }

        void SharedEvents_OnRepositoryCompare()
        {
            // Comparison needs at least two loaded repositories. A refresh follows only if the
            // compare dialog marked the selected repository as changed.
            if (LoadedRepositories.Repositories.Count >= 2)
            {
                // The dialog receives every loaded repository and the current selection as the
                // default side of the comparison.
                frmSelectCompareRepositories frmSelect = new frmSelectCompareRepositories(this, LoadedRepositories.Repositories, LoadedRepositories.SelectedRepository);
                frmSelect.ShowDialog();
                if (ChangedRepositories.IsChangedRepository(LoadedRepositories.SelectedRepository))
                {
                    // real change of repository
                    RepositorySummaries.RefreshSummary(LoadedRepositories.SelectedRepository);
                    AddContent();
                }
            }
            else
            {
                MessageBox.Show("Please load at least two repositories for comparison ...", "Load Repositories", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Export works on the selected repository; with none loaded, only a message is shown.
        /// </summary>
        void SharedEvents_OnExportRepositoryXML()
        {
            if (LoadedRepositories.Repositories.Count > 0)
            {
                frmExportRepositoryXML frmsaveRepositoryXML = new frmExportRepositoryXML(this, LoadedRepositories.SelectedRepository);
                frmsaveRepositoryXML.ShowDialog();
            }
            else
            {
                MessageBox.Show("Please load a repository for export.", "Export Repository XML", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Returns false when the user cancels the save dialog or the save fails, leaving the
        /// repository loaded and still marked as changed. Declining to save discards the change
        /// mark and closes the repository.
        /// </summary>
        bool CloseRepository(string strRepository)
        {
            Interfaces.Applications.Objects.IRepository repository = LoadedRepositories.GetRepository(strRepository);
            if (ChangedRepositories.IsChangedRepository(repository))
            {
                // An empty Location means the repository has never been saved, so a path is asked
                // for first.
                String strPath = repository.Location;
                if (MessageBox.Show("Do you want to save changes to the repository before closing?", "Save Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (String.IsNullOrEmpty(strPath))
                    {
                        if (dlgSaveFile.ShowDialog() == DialogResult.OK)
                        {
                            // The chosen path gets the extension of the selected file type added
                            // if it lacks it.
                            strPath = GetValidSaveFilename();
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // SaveRepository is given a non-empty path here, so it will not prompt a
                    // second time.
                    if (!SaveRepository(strPath, ref repository))
                    {
                        return false;
                    }
                }
                // The change mark is dropped after a successful save and also when the user
                // declines to save.
                ChangedRepositories.RemoveRepository(strRepository);
            }

            // RemoveRepository returning false means no repository by that name was loaded; the
            // method then returns false and nothing is added to the recent list.
            if (LoadedRepositories.RemoveRepository(strRepository))
            {
                // A closed repository is kept in the recent list so it can be reopened.
                RecentRepositories.AddRepository(repository);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The list entry is removed only when CloseRepository succeeded, so a cancelled save keeps
        /// the repository listed. Removing the last one resets the content panel.
        /// </summary>
        void SharedEvents_OnRemoveRepository()
        {
            if (LoadedRepositories.SelectedRepository != null)
            {
                string strName = LoadedRepositories.SelectedRepositoryName;
                if (CloseRepository(strName))
                {
                    SharedEvents.RemoveRepositoryFromList();

                    if (LoadedRepositories.Repositories.Count == 0)
                    {
                        ClearContent();
                    }
                }
            }
        }

        /// <summary>
        /// Clears all content and selection, then puts back a bare bundles toolbar, the same state
        /// the form starts with in Load.
        /// </summary>
        void ClearContent()
        {
            // Controls are removed from the panel before the views are disposed, so the panel
            // holds no disposed children.
            panelContent.Controls.Clear();
            if (m_componentsContent != null)
                m_componentsContent.Dispose();
            if (m_bundlesContent != null)
                m_bundlesContent.Dispose();
            // Nulling the fields makes AddContent create fresh views and toolbars next time.
            m_componentsContent = null;
            m_bundlesContent = null;
            m_bundlesToolBar = null;
            m_ComponentsToolBar = null;
            // An empty name makes the next AddContent treat any repository as a change and refresh
            // fully.
            m_strSelectedRep = "";
            RepositoryManager.Utilities.LoadedRepositories.SelectedRepository = null;
            m_bundlesToolBar = new Controls.ctrlBundleToolBar(this);
            m_bundlesToolBar.Dock = DockStyle.Top;
            panelContent.Controls.Add(m_bundlesToolBar);
            m_bundlesToolBar.Visible = true;
            SharedEvents.ResetBundlesToolBar();

        }

        /// <summary>
        /// The list entry's display text is the lookup key into LoadedRepositories. The selection
        /// is set before AddContent, which reads SelectedRepositoryName.
        /// </summary>
        void SharedEvents_OnRepsitorySelectionChanged(ListItem item, int index)
        {
            String strName = item.Text;
            Interfaces.Applications.Objects.IRepository repository = LoadedRepositories.GetRepository(strName);
            LoadedRepositories.SelectedRepository = repository;
            LoadedRepositories.SelectedIndex = index;

            // Right after an add, the summary is refreshed unconditionally and the flag reset.
            if (m_bAdded)
            {
                RepositorySummaries.RefreshSummary(repository);
                AddContent();
                m_bAdded = false;

            }
            else
            {
                // Otherwise the summary is refreshed only if the repository was queued for
                // refresh, and the queue entry is then removed.
                if (RepositoriesToRefresh.DoRefresh(strName))
                {
                    RepositorySummaries.RefreshSummary(repository);
                    RepositoriesToRefresh.RemoveRepository(strName);
                }
                AddContent();
            }

            // The summary panel is updated after the content view, from whatever summary
            // RepositorySummaries now holds.
            SetRepositoryInfo(strName);
        }

        /// <summary>
        /// Runs on the UI thread, reached through Invoke from LoadedRepositories_RepositoryAdded.
        /// </summary>
        private void AddRepositoryToList(String strRepositoryName, Interfaces.Applications.Objects.IRepository repository, bool bSelected)
        {
            // This makes the SelectionChanged handler raised by AddRepositoryToList refresh the
            // summary unconditionally, then reset the flag.
            m_bAdded = true;
            // The list entry shows the name and carries the repository's location.
            ListItem item = new ListItem(strRepositoryName, repository.Location);
            if (bSelected)
            {
                LoadedRepositories.SelectedRepository = repository;
                // Count - 1 is the index of the last loaded entry; with three repositories loaded,
                // the new selection index is 2.
                LoadedRepositories.SelectedIndex = LoadedRepositories.Repositories.Count - 1;
            }
            // New or imported repositories start out marked as changed so closing prompts a save.
            // Repositories opened through the "load existing" wizard path, or treated as
            // read-only, are not marked.
            if (!Utility.CheckRepoTreatedAsReadOnly(repository) && !m_bLoadExisting)
            {
                ChangedRepositories.AddRepository(repository);
            }
            // Adding the entry as selected makes the shared list raise its selection change, which
            // renders the repository.
            SharedEvents.AddRepositoryToList(item, bSelected);
            // The search control is updated after the list changes.
            SharedEvents.SetSearch();
            // m_bLoadExisting applies to exactly one add and is cleared here.
            m_bLoadExisting = false;
        }

        /// <summary>
        /// Invoke called from the UI thread, as from ProcessCreateRepoWizard, runs
        /// AddRepositoryToList directly and synchronously.
        /// </summary>
        void LoadedRepositories_RepositoryAdded(String strRepositoryName, Interfaces.Applications.Objects.IRepository repository, bool bSelected)
        {
            AddRepositoryDelegate AddRepo = new AddRepositoryDelegate(AddRepositoryToList);
            // RepositoryAdded can be raised from the BackgroundWorker loaders, so list and UI
            // updates are marshalled to the UI thread. Invoke blocks the worker until they finish.
            this.Invoke(AddRepo, strRepositoryName, repository, bSelected);
        }

        /// <summary>
        /// Adding a repository from the shared button bar opens the same wizard as the form's own
        /// link and button.
        /// </summary>
        void SharedEvents_OnAddRepository()
        {
            ProcessCreateRepoWizard();
        }

        /// <summary>
        /// Each component action is forwarded to the components view; before that view has been
        /// built, the action is ignored.
        /// </summary>
        void SharedEvents_OnAddComponents()
        {
            if (m_componentsContent != null)
            {
                m_componentsContent.AddComponents();
            }
        }

        void SharedEvents_OnComponentProperties()
        {
            if (m_componentsContent != null)
            {
                m_componentsContent.ComponentProperties();
            }
        }

        void SharedEvents_OnRemoveComponents()
        {
            if (m_componentsContent != null)
            {
                m_componentsContent.RemoveComponents();
            }
        }

        void SharedEvents_OnExportComponents()
        {
            if (m_componentsContent != null)
            {
                m_componentsContent.ExportComponents();
            }
        }
        /// <summary>
        /// The connection check runs only for repositories with a BaseLocation; with a connection,
        /// or without a BaseLocation, the view downloads.
        /// </summary>
        void SharedEvents_OnDownloadComponents()
        {
            if (m_componentsContent != null)
            {
                // Repositories with a BaseLocation need a connection before downloading. If none
                // is available, the download is abandoned after the error is shown.
                if (!String.IsNullOrEmpty(LoadedRepositories.SelectedRepository.BaseLocation) && !IsConnectionAvailable(this, true))
                {
                    return;
                }
                m_componentsContent.DownloadComponents();
            }
        }

        /// <summary>
        /// Child views call this to update the bundle buttons; the state value is passed on
        /// unchanged.
        /// </summary>
        public void EnableBundlesButtons(int iState)
        {
            SharedEvents.EnableBundlesButtons(iState);
        }
        /// <summary>
        /// Same as EnableBundlesButtons for the component buttons.
        /// </summary>
        public void EnableComponentsButtons(int iState)
        {
            SharedEvents.EnableComponentsButtons(iState);
        }

        /// <summary>
        /// Each bundle action is forwarded to the bundles view and ignored while that view has not
        /// been built.
        /// </summary>
        void SharedEvents_OnCompareBundles()
        {
            if (m_bundlesContent != null)
            {
                m_bundlesContent.CompareBundles();
            }
        }

        void SharedEvents_OnRemoveBundles()
        {
            if (m_bundlesContent != null)
            {
                m_bundlesContent.RemoveBundles();
            }
        }

        void SharedEvents_OnExportBundles()
        {
            if (m_bundlesContent != null)
            {
                m_bundlesContent.ExportBundles();
            }
        }

        void SharedEvents_OnCloneBundles()
        {
            if (m_bundlesContent != null)
            {
                m_bundlesContent.CloneBundles();
            }
        }

        void SharedEvents_OnBundleProperties()
        {
            if (m_bundlesContent != null)
            {
                m_bundlesContent.BundleProperties();
            }
        }

        bool SharedEvents_OnShowBundleDisclaimer(List<Interfaces.Applications.Objects.IBundle> lstBundles, ref string strError)
        {
            // When the disclaimer setting is off, this proceeds without asking. Cancel sets
            // strError to "Cancelled", and any other dialog result fails with strError unchanged.
            if (!RepositoryManager.Properties.NonPersistant.Default.ShowBundleDisclaimer)
            {
                return true;
            }
            // Client and server mode show different disclaimer dialogs over the same bundle list.
            Form frmBundleDisclaimerInfo = null;
            if (m_bClientMode)
            {
                frmBundleDisclaimerInfo = new frmClientBundleDisclaimer(lstBundles, this);
            }
            else
            {
                frmBundleDisclaimerInfo = new frmBundleDisclaimer(lstBundles, this);
            }
            DialogResult dr = frmBundleDisclaimerInfo.ShowDialog();

            if (dr == DialogResult.OK)
            {
                return true;
            }
            else if (dr == DialogResult.Cancel)
            {
                strError = "Cancelled";
                return false;
            }
            return false;

        }

        void SharedEvents_OnAddBundles()
        {
            if (m_bundlesContent != null)
            {
                m_bundlesContent.AddBundles();
            }
        }
        #endregion

        /// <summary>
        /// Only pushes a summary to the shared display when RepositorySummaries already has one for
        /// that name.
        /// </summary>
        private void SetRepositoryInfo(string strRepository)
        {
            if (RepositorySummaries.FindSummary(strRepository))
            {
                RepositoryInformation serializedInfo = RepositorySummaries.GetSummary(strRepository);
                SharedEvents.RefreshRepositorySummary(serializedInfo);
            }
        }

        void RepositorySummaries_RefreshRepositorySummary(Interfaces.Applications.Objects.IRepository repository)
        {
            // The repository name is derived before AddRepository, so it can be compared with the
            // selection afterwards.
            RepositoryInformation serializedInfo = new RepositoryInformation();
            string strName = Utility.GetRepositoryName(repository);
            // AddRepository returning true means the repository was not already loaded. In that
            // case the currently selected repository is closed, with a save prompt.
            if (LoadedRepositories.AddRepository(repository, true))
            {
                if (CloseRepository(LoadedRepositories.SelectedRepositoryName))
                {
                    SharedEvents.RemoveRepositoryFromList();

                    if (LoadedRepositories.Repositories.Count == 0)
                    {
                        ClearContent();
                    }
                }
            }
            // The summary display is updated only when the refreshed repository is the one
            // selected.
            if (strName == LoadedRepositories.SelectedRepositoryName)
            {
                SetRepositoryInfo(strName);
            }
        }

        /// <summary>
        /// The outcome of SaveSelectedRepository is written back through the ref flag.
        /// </summary>
        void LoadedRepositories_SaveSelectedRepository(ref bool bSaved)
        {
            bSaved = SaveSelectedRepository();
        }

        /// <summary>
        /// The link and the button both open the create-repository wizard.
        /// </summary>
        private void linkAddRepository_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessCreateRepoWizard();
        }

        private void btnAddRep_Click(object sender, EventArgs e)
        {
            ProcessCreateRepoWizard();
        }

        /// <summary>
        /// Runs on waitWorker's thread. A failed remote load is silent here, unlike the default
        /// catalog load; a successful one reaches the list through RepositoryAdded.
        /// </summary>
        private void LoadFtpRepository()
        {
            Interfaces.Applications.Objects.IRepository repository = null;
            String strError = "";
            // The remote catalog path was chosen per mode in InitForm; the true flag is passed for
            // this remote load, false for the local one.
            if (Utility.LoadRepository(Utility.RemoteRepositoryPath, true, ref repository, ref strError))
            {
                if (repository != null)
                {
                    LoadedRepositories.AddRepository(repository, true);
                }
            }
            m_bWait = false;
        }

        /// <summary>
        /// Runs on bwLoadDefaultRepository's thread and loads the catalog path given to the
        /// constructor; a failure shows the error text.
        /// </summary>
        private void LoadDefaultRepository()
        {
            Interfaces.Applications.Objects.IRepository repository = null;
            String strError = "";
            if (Utility.LoadRepository(Utility.getDefaultCatalogPath(), false, ref repository, ref strError))
            {
                if (repository != null)
                {
                    LoadedRepositories.AddRepository(repository, true);
                }
            }
            else
            {
                MessageBox.Show(strError, "Local Repository", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            m_bWait = false;
        }

        /// <summary>
        /// The wizard fills ImportData through ref. LoadExisting picks either the repository it
        /// opened or the one it created.
        /// </summary>
        private void ProcessCreateRepoWizard()
        {
            ImportData data = new ImportData(); ;

            Form frmWizard = null;
            if (m_bClientMode)
            {
                frmWizard = new CreateRepositoryWizard.frmClientCreateRepository(this, ref data);
            }
            else
            {
                frmWizard = new CreateRepositoryWizard.frmCreateRepository(this, ref data);
            }
            if (frmWizard.ShowDialog() == DialogResult.OK)
            {

                Interfaces.Applications.Objects.IRepository repo = null;
                if (data.LoadExisting)
                {
                    repo = data.Repository;
                    // m_bLoadExisting must be set before AddRepository, because the add reaches
                    // AddRepositoryToList synchronously and reads it there.
                    m_bLoadExisting = true;
                }
                else
                {
                    repo = data.NewRepository;
                    m_bLoadExisting = false;
                }

                // A duplicate load returns false. m_bLoadExisting is reset here because
                // AddRepositoryToList, which would normally clear it, does not run.
                if (!LoadedRepositories.AddRepository(repo, true))
                {
                    m_bLoadExisting = false;
                    MessageBox.Show("Repository is already loaded!", "Duplicate Repository", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Returns OK without a dialog when the do-not-show setting is on; on Yes, the FTP import
        /// runs and then the wizard opens.
        /// </summary>
        private DialogResult ProcessWelcomeWindow()
        {
            if (!Utility.CheckDoNotShow())
            {
                frmWelCome frmWelcome = new frmWelCome(this);
                DialogResult dr = frmWelcome.ShowDialog();
                if (dr == DialogResult.Yes)
                {
                    AutoImportFtp();
                    ProcessCreateRepoWizard();
                }
                return dr;
            }
            return DialogResult.OK;
        }
        /// <summary>
        /// WPF counterpart of ProcessWelcomeWindow, the one Shown uses. Returns No unless the
        /// dialog closes with true, which runs the FTP import and the wizard and returns Yes.
        /// </summary>
        private DialogResult ProcessWelcomeWindowWPF()
        {
            if (!Utility.CheckDoNotShow())
            {
                QuabeDor.Dialog.DialogBox dbWelcome = new QuabeDor.Dialog.DialogBox();

                System.Windows.Interop.WindowInteropHelper winHelper = new System.Windows.Interop.WindowInteropHelper(dbWelcome);
                // Owning the WPF dialog by the form's handle keeps it above the form while modal.
                winHelper.Owner = this.Handle;

                QuabeDor.Dialog.DialogContentBase welcomeContent = null;
                if (m_bClientMode)
                {
                    welcomeContent = new QuabeDor.WelcomeScreenClientContent();
                }
                else
                {
                    welcomeContent = new QuabeDor.WelcomeScreenContent();
                }
                welcomeContent.ContentCompleted += new EventHandler<QuabeDor.Dialog.ContentCompletedEventArgs>(dbWelcome.OnContentCompleted);
                dbWelcome.MainContent = welcomeContent;

                dbWelcome.State = QuabeDor.Dialog.DialogBox.States.OkCancel;
                dbWelcome.Title = "Welcome";
                dbWelcome.ShowInTaskbar = true;
                // The local named DialogResult hides the enum in this scope, which is why the
                // results below are fully qualified.
                bool? DialogResult = dbWelcome.ShowDialog();

                DialogResult dr = System.Windows.Forms.DialogResult.No;
                if (DialogResult.HasValue && DialogResult.Value)
                {
                    AutoImportFtp();
                    ProcessCreateRepoWizard();
                    dr = System.Windows.Forms.DialogResult.Yes;
                }
                return dr;
            }
            return DialogResult.OK;
        }

        /// <summary>
        /// An empty location prompts for a path, and cancelling returns false. When a save produces
        /// downloads, the repository counts as saved only if the download dialog ends with OK.
        /// Otherwise the written location is deleted and the repository is marked as changed again.
        /// Exceptions are logged and reported as false.
        /// </summary>
        private bool SaveRepository(String strLocation, ref Interfaces.Applications.Objects.IRepository repository)
        {
            try
            {
                if (String.IsNullOrEmpty(strLocation))
                {
                    string Title = dlgSaveFile.Title;
                    dlgSaveFile.Title = System.String.Format("Where would you like to save: {0}", Utility.GetRepositoryName(repository));

                    if (dlgSaveFile.ShowDialog() == DialogResult.OK)
                    {
                        strLocation = GetValidSaveFilename();
                    }
                    else
                    {
                        return false;
                    }
                    // The original dialog title is restored only on the OK path. A cancelled
                    // prompt leaves the per-repository title in place.
                    dlgSaveFile.Title = Title;
                }
                // Repositories with a BaseLocation need a connection to save; failing the check
                // ends the save with false.
                if (!String.IsNullOrEmpty(repository.BaseLocation))
                {
                    bool bOk = IsConnectionAvailable(this, true);
                    if (!bOk)
                    {
                        return false;
                    }
                }
                // A fresh controller is created per save instead of m_controller.
                Interfaces.Applications.IController controller = Utility.CreateController();
                Interfaces.Applications.Objects.IDownloadManager dm = null;
                Cursor = Cursors.WaitCursor;
                Interfaces.Applications.Objects.IStatus s;
                // The controller fills dm through ref with whatever downloads the save requires.
                s = controller.SaveRepository(strLocation, repository, ref dm);
                Cursor = Cursors.Default;
                if (s.Status == Interfaces.Applications.Objects.eStatus.Success)
                {
                    // Only saves that produce downloads need the download dialog; a save with none
                    // returns true at once.
                    if (dm.TotalDownloads > 0)
                    {
                        frmDownload frmDownload = null; ;
                        try
                        {
                            frmDownload = new frmDownload(dm, RepositoryManager.Utilities.eDownloadOptions.Download, repository, this);
                            if (frmDownload.ShowDialog() == DialogResult.OK)
                            {
                                List<Interfaces.Applications.Objects.IInventoryComponent> inventoryColl = null;
                                controller.GetInventoryCollectorData(repository, ref inventoryColl);
                                // Inventory collector files are copied next to the repository's
                                // folder, overwriting existing copies, for example
                                // C:\Repo\Catalog\x.xml copies into C:\Repo.
                                string strModifiedDestination = new DirectoryInfo(repository.Location).Parent.FullName;
                                foreach (Interfaces.Applications.Objects.IInventoryComponent ic in inventoryColl)
                                {
                                    string strTemp = strModifiedDestination + "\\" + System.IO.Path.GetFileName(ic.FullPath);
                                    File.Copy(ic.FullPath, strTemp, true);
                                }

                                return true;
                            }
                            controller.DeleteRepositoryLocation(ref repository);
                            ChangedRepositories.AddRepository(repository, true);
                            return false;
                        }
                        finally
                        {
                            // The finally block disposes the download form on every path,
                            // including the early returns.
                            dm = null;
                            if (frmDownload != null)
                            {
                                frmDownload.Dispose();
                                frmDownload = null;
                            }
                        }
                    }
                    return true;
                }
            }
            catch (System.Exception e)
            {
                // The wait cursor is reset here too, since an exception can skip the reset after
                // the save call.
                Cursor = Cursors.Default;
                Logger.WriteLine(e.Message);
            }

            // A non-success status from the controller also ends here with false and no message.
            return false;
        }

        /// <summary>
        /// Builds a repository summary view named after ButtonPressed.Summary, adds it to
        /// panelContent when the panel exists, and fills it.
        /// </summary>
        Controls.ctrlRepositorySummary CreateSummaryContent()
        {
            Controls.ctrlRepositorySummary content = new Controls.ctrlRepositorySummary();
            content.Name = ButtonPressed.Summary.ToString();
            if ((panelContent != null) && (panelContent.Controls != null))
            {
                panelContent.Controls.Add(content);
            }
            content.Dock = DockStyle.Fill;
            return content;
        }

        /// <summary>
        /// Renders the selected repository with the active filters.
        /// </summary>
        private void AddContent()
        {
            AddContent(LoadedRepositories.SelectedRepositoryName, CurrentFilters.Filters);

        }

        /// <summary>
        /// Decides whether a refresh is needed, then shows and refreshes the view for
        /// m_buttonPressed, building views and toolbars on first use. Example: with repository A
        /// shown under filter F, selecting B refreshes; keeping A but changing F refreshes; keeping
        /// both refreshes only if A is queued in RepositoriesToRefresh.
        /// </summary>
        private void AddContent(string strRepository, SearchFilters filters)
        {
            String strError = "";
            List<Interfaces.Applications.Objects.IBundle> lstBundles = new List<Interfaces.Applications.Objects.IBundle>();
            bool bClear = false;
            bool bRefresh = false;
            // A different repository, or one last built from the Components tab, forces a full
            // refresh and clears that flag. Otherwise a refresh happens only when the filter text
            // changed or the repository is queued in RepositoriesToRefresh.
            if (strRepository != m_strSelectedRep || m_bIsRepositoryLoadedFromComponentsTab)
            {
                RepositoriesToRefresh.AddRepository(LoadedRepositories.SelectedRepository);
                bRefresh = true;
                m_bIsRepositoryLoadedFromComponentsTab = false;
            }
            else if (m_strSearch != filters.ToString())
            {
                RepositoriesToRefresh.AddRepository(LoadedRepositories.SelectedRepository);
                bRefresh = true;
            }
            else
            {
                bRefresh = RepositoriesToRefresh.DoRefresh(LoadedRepositories.SelectedRepository);
            }

            // This is recorded before the switch so the next call compares against the filters
            // that were just applied.
            m_strSearch = filters.ToString();
            switch (m_buttonPressed)
            {
                case ButtonPressed.Bundles:
                    // A visible components view found by name is hidden before the bundles view is
                    // shown.
                    if (panelContent.Controls.Count > 0)
                    {
                        if ((panelContent.Controls[ButtonPressed.Components.ToString()] is Controls.ctrlComponentsContent) &&
                             panelContent.Controls[ButtonPressed.Components.ToString()].Visible)
                        {
                            List<Interfaces.Applications.Objects.IBundle> lstSelectedBundles = RepositoryContext.SelectedBundles;
                            panelContent.Controls[ButtonPressed.Components.ToString()].Visible = false;
                        }
                    }
                    // Puts the bundle action buttons into the content button host.
                    ResetTabButtons(m_buttonPressed);

                    if (m_bundlesContent == null)
                    {
                        m_bundlesContent = new Controls.ctrlBundlesContent1(this);
                        m_bundlesContent.Dock = DockStyle.Fill;
                    }
                    if (m_bundlesToolBar == null)
                    {
                        m_bundlesToolBar = new Controls.ctrlBundleToolBar(this);
                        m_bundlesToolBar.Dock = DockStyle.Top;
                    }
                    // Controls are looked up by Name. The Name is assigned after Add, so the first
                    // lookup on a fresh panel returns null and the control is added exactly once.
                    if (panelContent.Controls[ButtonPressed.Bundles.ToString()] == null)
                    {
                        panelContent.Controls.Add(m_bundlesContent);
                        m_bundlesContent.Name = ButtonPressed.Bundles.ToString();
                    }
                    if (panelContent.Controls[ButtonPressed.BundlesToolBar.ToString()] == null)
                    {
                        panelContent.Controls.Add(m_bundlesToolBar);
                        m_bundlesToolBar.Name = ButtonPressed.BundlesToolBar.ToString();
                    }
                    // Only one tab's view and toolbar are visible at a time; the other tab's
                    // controls stay in the panel, hidden.
                    if (m_componentsContent != null)
                        m_componentsContent.Visible = false;
                    if (m_ComponentsToolBar != null)
                        m_ComponentsToolBar.Visible = false;
                    m_bundlesToolBar.Visible = true;
                    m_bundlesContent.Visible = true;
                    // bRefresh tells the shared view and toolbar whether to reload data or reuse
                    // what they have.
                    SharedEvents.RefreshBundlesView(filters, LoadedRepositories.SelectedRepository, bRefresh);
                    SharedEvents.RefreshBundlesToolBar(filters, LoadedRepositories.SelectedRepository, bRefresh);
                    break;
                case ButtonPressed.Components:
                    // bClear is set only when Components was already the active tab and the
                    // repository changed; for example, Components showing A and then B being
                    // selected.
                    if (m_prevButton == ButtonPressed.Components)
                    {
                        if (m_strSelectedRep != strRepository)
                        {
                            bClear = true;
                        }
                    }
                    // The Components view rebuilds its bundle list when the panel holds only the
                    // bundles toolbar (first visit after load or ClearContent), or when the
                    // repository changed while Components was already active.
                    if ((panelContent.Controls.Count == 1 && panelContent.Controls.Contains(m_bundlesToolBar)) || bClear)
                    {
                        List<Interfaces.Applications.Objects.IBundle> lstOrgBundles = new List<Interfaces.Applications.Objects.IBundle>();
                        // The bundle list is rebuilt from the current filters and stored in
                        // RepositoryContext for the components view.
                        BundleOperations.GetBundles(CurrentFilters.Filters, LoadedRepositories.SelectedRepository, null, ref lstOrgBundles, ref strError);

                        
                        RepositoryContext.Bundles = lstOrgBundles;
                        SharedEvents.SetBundles(true);
                        SharedEvents.RefreshComponentsToolBar(filters, LoadedRepositories.SelectedRepository, bRefresh);

                        // This makes the next AddContent call refresh fully even if the repository
                        // and filters are unchanged.
                        m_bIsRepositoryLoadedFromComponentsTab = true;
                    }

                    // Unlike the bundles view, the components view is named before it is added,
                    // and is added only when first created.
                    if (m_componentsContent == null)
                    {
                        m_componentsContent = new Controls.ctrlComponentsContent1(this, m_bClientMode);
                        m_componentsContent.Name = ButtonPressed.Components.ToString();
                        m_componentsContent.Dock = DockStyle.Fill;
                        panelContent.Controls.Add(m_componentsContent);
                    }
                    if (m_ComponentsToolBar == null)
                    {
                        m_ComponentsToolBar = new Controls.ctrlComponentsToolBar(this);
                        m_ComponentsToolBar.Name = ButtonPressed.ComponentsToolBar.ToString();
                        m_ComponentsToolBar.Dock = DockStyle.Top;
                        panelContent.Controls.Add(m_ComponentsToolBar);
                    }
                    ResetTabButtons(m_buttonPressed);

                    if (m_bundlesContent != null)
                        m_bundlesContent.Visible = false;
                    if (m_bundlesToolBar != null)
                        m_bundlesToolBar.Visible = false;
                    m_ComponentsToolBar.Visible = true;
                    m_componentsContent.Visible = true;
                    // The components toolbar is refreshed only when a refresh was decided above;
                    // otherwise SetBundles(false) lets the view reuse its bundle list.
                    if (bRefresh)
                    {
                        SharedEvents.SetBundles(true);
                        SharedEvents.RefreshComponentsToolBar(filters, LoadedRepositories.SelectedRepository, bRefresh);
                    }
                    else
                    {
                        SharedEvents.SetBundles(false);
                    }
                    break;
            }

            // A tab switch consumes the pending refresh, since the newly shown view was just
            // refreshed.
            if (m_prevButton != m_buttonPressed)
            {
                RepositoriesToRefresh.RemoveRepository(LoadedRepositories.SelectedRepository);
            }
            // These must be updated last, because every check above compares against the previous
            // repository and tab.
            m_strSelectedRep = strRepository;
            m_prevButton = m_buttonPressed;

        }

        /// <summary>
        /// Shows the action button bar for the given tab; any other value leaves the host as it is.
        /// </summary>
        private void ResetTabButtons(ButtonPressed buttonPressed)
        {
            switch (buttonPressed)
            {
                case ButtonPressed.Bundles:
                    {
                        contentButtonsHost.Child = m_bundlesActionButtonsControl;
                    } break;
                case ButtonPressed.Components:
                    {
                        contentButtonsHost.Child = m_componentsActionButtonsControl;
                    } break;
                default:
                    {
                    } break;
            }
        }

        private void CloseWaitDialog()
        {
            while ((m_bWait)) ;
        }

        /// <summary>
        /// Matches AddRepositoryToList, so LoadedRepositories_RepositoryAdded can pass it to
        /// Invoke.
        /// </summary>
        delegate void AddRepositoryDelegate(string strName, Interfaces.Applications.Objects.IRepository repository,
                                            bool bSelected);

        /// <summary>
        /// Runs off the UI thread. Closing the wait window through Invoke ends the modal ShowDialog
        /// in AutoImportFtp; the window is read from the field, not the worker argument.
        /// </summary>
        private void waitWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LoadFtpRepository();
            if (m_waitWindow != null)
            {
                WaitWindowCloseDelegate closeWithThreadControl = Utility.CloseWaitWindow;
                this.Invoke(closeWithThreadControl, new object[] { m_waitWindow, true });
            }
        }

        /// <summary>
        /// Same pattern as waitWorker_DoWork for the default catalog; closing the window ends the
        /// ShowDialog in Shown.
        /// </summary>
        private void bwLoadDefaultRepository_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LoadDefaultRepository();
            if (m_waitWindow != null)
            {
                WaitWindowCloseDelegate closeWithThreadControl = Utility.CloseWaitWindow;
                this.Invoke(closeWithThreadControl, new object[] { m_waitWindow, true });
            }
        }


        /// <summary>
        /// Runs before Shown: restores the recent list, sizes and titles the form, hosts the mode
        /// controls, loads saved filters, and leaves a bare bundles toolbar as the only content,
        /// the same state ClearContent restores.
        /// </summary>
        private void frmRepositoryManager_Load(object sender, EventArgs e)
        {
            RepositoryManager.Utilities.RecentRepositories.Load();
            SetDimensions();
            SetVersionInTitle();
            mastHeadHost.Child = m_mastHeadControl;
            tabsBorderHost.Child = m_tabbedGridControl;
            searchControlHost.Child = m_navigationControl;
            contentButtonsHost.Child = m_bundlesActionButtonsControl;
            searchButtonsHost.Child = m_filterButtonsControl;

            LoadFilters();

            // The panel holding only this toolbar is the condition AddContent's Components branch
            // checks to rebuild its bundle list on a first visit.
            m_bundlesToolBar = new Controls.ctrlBundleToolBar(this);
            m_bundlesToolBar.Dock = DockStyle.Top;
            panelContent.Controls.Add(m_bundlesToolBar);
            m_bundlesToolBar.Visible = true;
            SharedEvents.ResetBundlesToolBar();
        }

        /// <summary>
        /// With a default catalog path, only that catalog is loaded on a worker behind the modal
        /// PleaseWait window. Without one, the welcome dialog and optional FTP auto-import run
        /// instead.
        /// </summary>
        private void frmRepositoryManager_Shown(System.Object sender, System.EventArgs e)
        {
            if (!String.IsNullOrEmpty(Utility.getDefaultCatalogPath()))
            {
                Interfaces.Applications.Objects.IRepository loadedRepository = null;
                // IsLoaded is given an empty name and the catalog path; a catalog already loaded
                // is not loaded again.
                if (!LoadedRepositories.IsLoaded(string.Empty, Utility.getDefaultCatalogPath(), out loadedRepository))
                {
                    m_waitWindow = new PleaseWait(this);
                    // The worker closes the wait window through Invoke when loading finishes,
                    // which ends the modal ShowDialog below.
                    bwLoadDefaultRepository.RunWorkerAsync(m_waitWindow);
                    m_waitWindow.ShowDialog();
                }
            }
            else
            {
                ProcessWelcomeWindowWPF();
                // AutoImportFtp checks the auto-FTP setting, the connection and IsLoaded again
                // before it starts a load.
                if (Utility.CheckAutoFtp())
                {
                    if (IsConnectionAvailable(this, true))
                    {
                        AutoImportFtp();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the connection check succeeds. On UnauthorizedAccessException
        /// with a created parent and messages enabled, the result comes from the network
        /// credentials dialog. Every other failure returns false.
        /// </summary>
        public static bool IsConnectionAvailable(Form parent, bool bShowErrorMsg)
        {
            // Static, so other forms can check the connection with themselves as the parent.
            String strError = "";
            try
            {
                if (Utility.CheckConnection(ref strError))
                {
                    return true;
                }
                if (bShowErrorMsg)
                {
                    MessageBox.Show(strError, "Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }
            catch (UnauthorizedAccessException unAuthEx)
            {
                // Initialize flag to default value. 
                bool bResult = false;
                // Check for ShowMessageBox
                if (bShowErrorMsg && parent != null && parent.Created)
                {
                    // Show Message.
                    MessageBox.Show(unAuthEx.Message, "Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Show Dialog and store the result.
                    ShowNetworkCredentialsDelegate showDelegate = ShowNetworkCredentialsDialog;
                    // The credentials dialog is shown through the parent's Invoke so it runs on
                    // the parent's UI thread.
                    bResult = (bool)parent.Invoke(showDelegate, parent, unAuthEx.Message);

                }
                return bResult;
            }
            catch (Exception ce)
            {
                if (bShowErrorMsg)
                {
                    MessageBox.Show(ce.Message, "Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }
        }

        /// <summary>
        /// Signature for invoking ShowNetworkCredentialsDialog on the parent's thread.
        /// </summary>
        private delegate bool ShowNetworkCredentialsDelegate(Form parent, string message);

        /// <summary>
        /// Shows an OK/Cancel WPF dialog holding NetworkCredentialsContent and returns whether it
        /// closed with true; the owner is set only when a parent is given.
        /// </summary>
        private static bool ShowNetworkCredentialsDialog(Form parent, string msg)
        {
            QuabeDor.Dialog.DialogBox dbWelcome = new QuabeDor.Dialog.DialogBox();
            dbWelcome.Title = "Network Credentials";
            dbWelcome.State = QuabeDor.Dialog.DialogBox.States.OkCancel;
            dbWelcome.ShowInTaskbar = true;
            QuabeDor.NetworkCredentialsContent credentialsContent = new QuabeDor.NetworkCredentialsContent();
            credentialsContent.ContentCompleted += new EventHandler<QuabeDor.Dialog.ContentCompletedEventArgs>(dbWelcome.OnContentCompleted);
            dbWelcome.MainContent = credentialsContent;

            if (parent != null)
            {
                System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(dbWelcome);
                helper.Owner = parent.Handle;
            }
            bool? DialogResult = dbWelcome.ShowDialog();
            // A WPF ShowDialog result of null counts as cancelled.
            if (!DialogResult.HasValue)
            {
                return false;
            }
            return DialogResult.Value;
        }


        /// <summary>
        /// Loads the remote catalog on waitWorker behind a modal PleaseWait, unless auto-FTP is
        /// off, no connection is available or that catalog is already loaded.
        /// </summary>
        private void AutoImportFtp()
        {
            if (!Utility.CheckAutoFtp() || !IsConnectionAvailable(this, true))
            {
                return;
            }
            Interfaces.Applications.Objects.IRepository loadedRepository = null;
            if (!LoadedRepositories.IsLoaded(string.Empty, Utility.RemoteRepositoryPath, out loadedRepository))
            {
                m_waitWindow = new PleaseWait(this);
                waitWorker.RunWorkerAsync(m_waitWindow);
                m_waitWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Sets the forms dimensions so that it is a fixed percentage of the screen height and width
        /// </summary>
        private void SetDimensions()
        {
            int width, height, DialogLocationX, DialogLocationY;
            width = Screen.PrimaryScreen.WorkingArea.Width;
            height = Screen.PrimaryScreen.WorkingArea.Height;
            // The form takes 95% of the primary working area and is centred in it. For example, on
            // a 1920x1040 area it is 1824x988 at (48,26).
            this.Width = (int)(width * .95);
            this.Height = (int)(height * .95);
            // Size already reflects the Width and Height just set, so half of it is subtracted to
            // centre the form.
            DialogLocationX = Screen.PrimaryScreen.WorkingArea.X + width / 2 - Size.Width / 2;
            DialogLocationY = Screen.PrimaryScreen.WorkingArea.Y + height / 2 - Size.Height / 2;
            this.Location = new System.Drawing.Point(DialogLocationX, DialogLocationY);
        }

        private void splitContainer1_Resize(object sender, EventArgs e)
        {

        }

        private void splitContainer1_Panel1_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns true only when the selected repository was marked as changed and the save
        /// succeeded. An unchanged repository returns false without saving.
        /// </summary>
        private bool SaveSelectedRepository()
        {
            // Expects a selected repository, since its Location is read before any check.
            Interfaces.Applications.Objects.IRepository repository = LoadedRepositories.SelectedRepository;
            String strLocation = repository.Location;
            if (ChangedRepositories.IsChangedRepository(repository))
            {
                if (String.IsNullOrEmpty(strLocation))
                {
                    if (dlgSaveFile.ShowDialog() == DialogResult.OK)
                    {
                        strLocation = GetValidSaveFilename();
                    }
                    else
                    {
                        return false;
                    }
                }

                if (SaveRepository(strLocation, ref repository))
                {
                    RepositorySummaries.RefreshSummary(repository);
                    // Queuing the repository for refresh makes AddContent reload the view, even
                    // though the repository and filters are unchanged.
                    RepositoriesToRefresh.AddRepository(repository);
                    AddContent(Utility.GetRepositoryName(repository), CurrentFilters.Filters);

                    ChangedRepositories.RemoveRepository(repository);
                    MessageBox.Show("Repository successfully saved.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Saved repositories are recorded in the recent list and the list is persisted
                    // at once.
                    RecentRepositories.AddRepository(repository);
                    RecentRepositories.Save();
                    return true;
                }
            }
            return false;
       }    

        /// <summary>
        /// The version is reported as Major.Minor.Build, with the revision omitted.
        /// </summary>
        public static String GetVersionString()
        {
            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            String strVersion = System.String.Format("{0}.{1}.{2}", ver.Major, ver.Minor, ver.Build);
            return strVersion;
        }

        /// <summary>
        /// The version is appended, after a space, to the title set by InitializeComponent.
        /// </summary>
        private void SetVersionInTitle()
        {
            string version = GetVersionString();
            this.Text = (this.Text + (" " + version));
        }
        private void frmRepositoryManager_FormClosingOrig(object sender, FormClosingEventArgs e)
        {
            if (!ChangedRepositories.IsEmpty() && LoadedRepositories.Repositories.Count > 0)
            {
                if (System.Windows.Forms.MessageBox.Show("You have unsaved work. Do you want to quit Repository Manager?", "Confirm Quit",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    foreach (Interfaces.Applications.Objects.IRepository repository in LoadedRepositories.Repositories.Values)
                    {
                        RecentRepositories.AddRepository(repository);
                    }
                    RecentRepositories.Save();
                    DeleteTempFiles();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                foreach (Interfaces.Applications.Objects.IRepository repository in LoadedRepositories.Repositories.Values)
                {
                    RecentRepositories.AddRepository(repository);
                }
                RecentRepositories.Save();
                DeleteTempFiles();
            }
        }

        /// <summary>
        /// When changed repositories exist, closing goes through the notifications dialog, which
        /// saves through SaveRepository. A null result counts as cancel and keeps the form open.
        /// Otherwise all loaded repositories are recorded as recent and the temp folder is cleared.
        /// </summary>
        private void frmRepositoryManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!ChangedRepositories.IsEmpty() && LoadedRepositories.Repositories.Count > 0)
            {
                // Only loaded repositories still marked as changed are offered in the closing
                // dialog.
                var repositoriesToBeSaved = LoadedRepositories.Repositories.Values.Where(dr => ChangedRepositories.IsChangedRepository(dr)).ToList();

                ClosingNotificationsViewModel vm = new ClosingNotificationsViewModel(repositoriesToBeSaved);
                // The lambda adapts SaveRepository's ref parameter; an empty path makes
                // SaveRepository prompt for one.
                vm.RequestSaveRepositoryFunc = (path, repo) => SaveRepository(path, ref repo);

                ClosingNotificationsView dialog = new ClosingNotificationsView(vm);
                System.Windows.Interop.WindowInteropHelper winHelper = new System.Windows.Interop.WindowInteropHelper(dialog);
                winHelper.Owner = this.Handle;
                bool? DialogResult = dialog.ShowDialog();

                // The dialog's true result is treated as cancel.
                bool isDialogCancelled = DialogResult.HasValue ? DialogResult.Value : true;
                if (isDialogCancelled)
                {
                    e.Cancel = isDialogCancelled;
                    return;
                }
            }

            // Reached when nothing is unsaved or the dialog was not cancelled; every loaded
            // repository is remembered for the next start.
            foreach (Interfaces.Applications.Objects.IRepository repository in LoadedRepositories.Repositories.Values)
            {
                RecentRepositories.AddRepository(repository);
            }
            RecentRepositories.Save();
            DeleteTempFiles();
        }
        #region Content Pages Button Click Events

        /// <summary>
        /// Tab labels render at once, but only while a repository is selected.
        /// </summary>
        private void lblBundlesTab_Click(object sender, EventArgs e)
        {
            if (LoadedRepositories.SelectedRepository != null)
            {
                m_buttonPressed = ButtonPressed.Bundles;
                AddContent();
            }
        }

        /// <summary>
        /// Same as the bundles label, for the components tab.
        /// </summary>
        private void lblComponentsTab_Click(object sender, EventArgs e)
        {
            if (LoadedRepositories.SelectedRepository != null)
            {
                m_buttonPressed = ButtonPressed.Components;

                AddContent();

            }
        }
        #endregion
        /// <summary>
        /// Read after the save dialog returned OK, so FileName and FilterIndex reflect the user's
        /// choice.
        /// </summary>
        private string GetValidSaveFilename()
        {
            string filename = dlgSaveFile.FileName;
            try
            {
                String[] fileExtensionArray = dlgSaveFile.Filter.Split('|');
                // Assumes the Filter string alternates description and pattern, so FilterIndex
                // (1-based) n selects the pattern at index 2n-1. With "Xml Files (*.xml)|*.xml|Cab
                // Files (*.cab)|*.cab" and FilterIndex 2, index 3 is "*.cab", and dropping the
                // leading "*" gives ".cab".
                string selectedExtension = fileExtensionArray[dlgSaveFile.FilterIndex * 2 - 1].Remove(0, 1);
                // The match is case-sensitive, so "Catalog.XML" with the xml filter becomes
                // "Catalog.XML.xml". Any parse failure is swallowed and the name is returned
                // unchanged.
                if (!filename.EndsWith(selectedExtension))
                {
                    filename = filename + selectedExtension;
                }
            }
            catch { }     

            return filename;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SaveFileDialog dlgSaveFile;
        private System.Windows.Forms.OpenFileDialog dlgOpenFile;
        private System.ComponentModel.BackgroundWorker waitWorker;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Integration.ElementHost mastHeadHost;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Integration.ElementHost contentButtonsHost;
        private System.Windows.Forms.Panel panelSearchButtons;
        private System.Windows.Forms.Integration.ElementHost searchButtonsHost;
        private System.Windows.Forms.Integration.ElementHost tabsBorderHost;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Integration.ElementHost searchControlHost;
        private System.ComponentModel.BackgroundWorker bwLoadDefaultRepository;

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It sets the save dialog's default name and XML/CAB filter string that
        /// GetValidSaveFilename parses, hooks both background workers' DoWork, and wires Load,
        /// Shown and FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRepositoryManager));
            this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.waitWorker = new System.ComponentModel.BackgroundWorker();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.searchControlHost = new System.Windows.Forms.Integration.ElementHost();
            this.panelSearchButtons = new System.Windows.Forms.Panel();
            this.searchButtonsHost = new System.Windows.Forms.Integration.ElementHost();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.contentButtonsHost = new System.Windows.Forms.Integration.ElementHost();
            this.tabsBorderHost = new System.Windows.Forms.Integration.ElementHost();
            this.mastHeadHost = new System.Windows.Forms.Integration.ElementHost();
            this.bwLoadDefaultRepository = new System.ComponentModel.BackgroundWorker();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelSearchButtons.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dlgSaveFile
            // 
            this.dlgSaveFile.FileName = "Catalog.xml";
            this.dlgSaveFile.Filter = "Xml Files (*.xml)|*.xml|Cab Files (*.cab)|*.cab";
            // 
            // dlgOpenFile
            // 
            this.dlgOpenFile.FileName = "openFileDialog1";
            this.dlgOpenFile.Filter = "Cab File(*.cab)|*.cab|Xm File(*.xml)|*.xml";
            // 
            // waitWorker
            // 
            this.waitWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.waitWorker_DoWork);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitContainer1.Location = new System.Drawing.Point(0, 71);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.FromArgb(232, 233, 234);
            this.splitContainer1.Panel1.Controls.Add(this.searchControlHost);
            this.splitContainer1.Panel1.Controls.Add(this.panelSearchButtons);
            this.splitContainer1.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer1.Panel1.Resize += new System.EventHandler(this.splitContainer1_Panel1_Resize);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelContent);
            this.splitContainer1.Panel2.Controls.Add(this.panelButtons);
            this.splitContainer1.Panel2.Controls.Add(this.tabsBorderHost);
            this.splitContainer1.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer1.Size = new System.Drawing.Size(800, 490);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 9;
            this.splitContainer1.Resize += new System.EventHandler(this.splitContainer1_Resize);
            // 
            // searchControlHost
            // 
            this.searchControlHost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.searchControlHost.BackColor = System.Drawing.Color.FromArgb(232, 233, 234);
            this.searchControlHost.Location = new System.Drawing.Point(8, 2);
            this.searchControlHost.Name = "searchControlHost";
            this.searchControlHost.Size = new System.Drawing.Size(190, 454);
            this.searchControlHost.TabIndex = 2;
            this.searchControlHost.Text = "elementHost2";
            this.searchControlHost.Child = null;
            // 
            // panelSearchButtons
            // 
            this.panelSearchButtons.Controls.Add(this.searchButtonsHost);
            this.panelSearchButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSearchButtons.Location = new System.Drawing.Point(0, 462);
            this.panelSearchButtons.Name = "panelSearchButtons";
            this.panelSearchButtons.Size = new System.Drawing.Size(200, 28);
            this.panelSearchButtons.TabIndex = 17;
            // 
            // searchButtonsHost
            // 
            this.searchButtonsHost.BackColor = System.Drawing.Color.FromArgb(232, 233, 234);
            this.searchButtonsHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchButtonsHost.Location = new System.Drawing.Point(0, 0);
            this.searchButtonsHost.Name = "searchButtonsHost";
            this.searchButtonsHost.Size = new System.Drawing.Size(200, 28);
            this.searchButtonsHost.TabIndex = 3;
            this.searchButtonsHost.Text = "elementHost2";
            this.searchButtonsHost.Child = null;
            // 
            // panelContent
            // 
            this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContent.BackColor = System.Drawing.Color.White;
            this.panelContent.Location = new System.Drawing.Point(5, 49);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(572, 401);
            this.panelContent.TabIndex = 5;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.contentButtonsHost);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 462);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(598, 28);
            this.panelButtons.TabIndex = 5;
            // 
            // contentButtonsHost
            // 
            this.contentButtonsHost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.contentButtonsHost.Location = new System.Drawing.Point(0, 0);
            this.contentButtonsHost.Name = "contentButtonsHost";
            this.contentButtonsHost.Size = new System.Drawing.Size(592, 28);
            this.contentButtonsHost.TabIndex = 6;
            this.contentButtonsHost.Text = "elementHost2";
            this.contentButtonsHost.Child = null;
            // 
            // tabsBorderHost
            // 
            this.tabsBorderHost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabsBorderHost.Location = new System.Drawing.Point(0, 2);
            this.tabsBorderHost.Margin = new System.Windows.Forms.Padding(0);
            this.tabsBorderHost.Name = "tabsBorderHost";
            this.tabsBorderHost.Size = new System.Drawing.Size(582, 454);
            this.tabsBorderHost.TabIndex = 4;
            this.tabsBorderHost.Text = "elementHost2";
            this.tabsBorderHost.Child = null;
            // 
            // mastHeadHost
            // 
            this.mastHeadHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mastHeadHost.Location = new System.Drawing.Point(8, 8);
            this.mastHeadHost.Name = "mastHeadHost";
            this.mastHeadHost.Size = new System.Drawing.Size(780, 63);
            this.mastHeadHost.TabIndex = 1;
            this.mastHeadHost.Text = "s";
            this.mastHeadHost.Child = null;
            // 
            // bwLoadDefaultRepository
            // 
            this.bwLoadDefaultRepository.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwLoadDefaultRepository_DoWork);
            // 
            // frmRepositoryManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(232, 233, 234);
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.mastHeadHost);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRepositoryManager";
            this.Text = "Torritix Repository Manager";
            this.Load += new System.EventHandler(this.frmRepositoryManager_Load);
            this.Shown += new System.EventHandler(this.frmRepositoryManager_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRepositoryManager_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelSearchButtons.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
