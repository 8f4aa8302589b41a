/*
 * Serves as the bundle view's action handler for the repository manager: each public method runs
 * one bundle command (add, remove, clone, export, compare, properties) against
 * LoadedRepositories.SelectedRepository and the selection held in RepositoryContext. A command
 * opens its dialog modally, applies the change through RepositoryOperations, BundleOperations or
 * Utility, and then calls RefreshRepository. That method marks the repository as changed,
 * refreshes its summary, queues it for refresh and raises the shared events that redraw the bundle
 * grid and toolbar. Double-clicks on a bundle row reach ShowBundleProps through a static
 * SharedEvents subscription that lasts for the life of each instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.CreateRepositoryWizard;
using RepositoryManager.ExportBundlesWizard;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Controls 
{
    /// <summary>
    /// Bundle Content class
    /// </summary>
    public partial class ctrlBundlesContent1 : UserControl
    {
        /// <summary>
        /// To hold reference of parent.
        /// </summary>
        private frmRepositoryManager m_parent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Instance of frmRepositoryManager</param>
        public ctrlBundlesContent1(frmRepositoryManager parent)
        {
            // The hosted bundle grid must exist before the shared event is wired, so the designer
            // setup runs first.
            InitializeComponent();
            m_parent = parent;
            // The handler is added to a shared static event and removed when this control is
            // disposed, so each instance stays subscribed only while it exists.
            RepositoryManager.Utilities.SharedEvents.OnBundlesRowDoubleClick += new RowDoubleClickDelegate(SharedEvents_OnBundlesRowDoubleClick);
            this.Disposed += new EventHandler(ctrlBundlesContent1_Disposed);
        }

        private void ctrlBundlesContent1_Disposed(object sender, EventArgs e)
        {
            // A new delegate built from the same method and target compares equal to the one
            // added, so this removes the earlier subscription.
            RepositoryManager.Utilities.SharedEvents.OnBundlesRowDoubleClick -= new RowDoubleClickDelegate(SharedEvents_OnBundlesRowDoubleClick);
        }

        /// <summary>
        /// Receives the ID of the double-clicked bundle row and opens the same properties dialog as
        /// the toolbar command.
        /// </summary>
        private void SharedEvents_OnBundlesRowDoubleClick(string strId)
        {
            ShowBundleProps(strId);
        }

        /// <summary>
        /// For Remove Bundle.
        /// </summary>
        public void RemoveBundles()
        {
            string strMsg = "";
            // Does nothing, and asks nothing, when no bundle is selected.
            if (RepositoryContext.SelectedBundleIds.Count > 0)
            {
                if (System.Windows.Forms.MessageBox.Show("Do you want to remove the selected bundle(s) ?",
                    "Confirm Remove", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    List<IBundle> selectedBundles = new List<IBundle>();
                    selectedBundles = RepositoryContext.SelectedBundles;
                    // The list is passed by ref, so the removal call can change which bundles it
                    // holds; strMsg carries the failure text shown below.
                    if (!RepositoryOperations.RemoveBundlesFromRepository(ref selectedBundles, 
                        LoadedRepositories.SelectedRepository, ref strMsg))
                    {
                        System.Windows.Forms.MessageBox.Show(strMsg, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The selection is rebuilt from whatever bundles the call left in the
                        // list, and then the grid's own selection is cleared.
                        RepositoryContext.SelectedBundleIds.Clear();
                        if (selectedBundles.Count > 0)
                        {
                            foreach (IBundle bundle in selectedBundles)
                            {
                                RepositoryContext.SelectedBundleIds.Add(bundle.ID);
                            }
                        }
                        SharedEvents.DeSelectAllBundles();
                        RefreshRepository();
                    }
                }
            }
        }

        /// <summary>
        /// The same sequence runs after every successful bundle change, with the current filters,
        /// so the grid and toolbar redraw with the same view the user had.
        /// </summary>
        private void RefreshRepository()
        {
            ChangedRepositories.AddRepository(LoadedRepositories.SelectedRepository);
            RepositorySummaries.RefreshSummary(LoadedRepositories.SelectedRepository);
            RepositoriesToRefresh.AddRepository(LoadedRepositories.SelectedRepository);
            SharedEvents.RefreshBundlesView(CurrentFilters.Filters, LoadedRepositories.SelectedRepository, true);
            SharedEvents.RefreshBundlesToolBar(CurrentFilters.Filters, LoadedRepositories.SelectedRepository, true);
        }

        /// <summary>
        /// For Add Bundle.
        /// </summary>
        public void AddBundles()
        {
            ImportData data = new ImportData();
            data.SelectedRepository = LoadedRepositories.SelectedRepository;

            // The wizard receives the import data by ref; the repository is set before and after
            // construction, and the view refreshes only when the wizard ends with OK.
            frmImportBundles frmBundle = new frmImportBundles(m_parent, ref data);
            data.Repository = LoadedRepositories.SelectedRepository;
            if (frmBundle.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RefreshRepository();
                SharedEvents.SetSearch();
            }
        }

        /// <summary>
        /// To Load Bundle Clone.
        /// </summary>
        public void CloneBundles()
        {
            // Cloning works on exactly one selected bundle; with zero or several selected it does
            // nothing.
            if (RepositoryContext.SelectedBundleIds.Count == 1)
            {
                IBundle bundle = RepositoryContext.GetBundle(RepositoryContext.SelectedBundleIds[0]);
                // Snapshot of the bundle list before cloning, so the clone can be found afterwards
                // as a bundle missing from this snapshot.
                List<IBundle> currRepoBundles = new List<IBundle>(RepositoryContext.Bundles);
                frmCloneBundle clone = new frmCloneBundle(m_parent, bundle);
                if (clone.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string strMsg = "";
                    if (RepositoryOperations.CloneBundlesInRepository(new List<IBundle>() { bundle }, LoadedRepositories.SelectedRepository, ref strMsg))
                    {
                        RefreshRepository();

                        //Get newely cloned bundle
                        List<IBundle> newBundles = RepositoryContext.GetBundlesNotInList(currRepoBundles);
                        // Takes the first bundle not in the snapshot as the clone, then gives it
                        // the name and version entered in the dialog and refreshes a second time
                        // so the edit is shown.
                        IBundle newBundle = newBundles[0];

                        // Update cloned bundle name and version
                        newBundle.Name = clone.BundleName;
                        newBundle.Version = clone.BundleVersion;
                        RepositoryContext.SelectedBundleIds.Clear();
                        RefreshRepository();
                    }
                }
            }
        }

        /// <summary>
        /// To Load Export Bundle.
        /// </summary>
        public void ExportBundles()
        {
            // The wizard gets every loaded repository as a possible target plus a copy of the
            // current bundle selection.
            ExportData data = new ExportData();
            data.ExistingRepositories = new List<IRepository>();
            data.ExistingRepositories.AddRange(LoadedRepositories.GetLoadedRepositoriesList());
            data.SelectedBundles = new List<IBundle>();
            data.SelectedBundles.AddRange(RepositoryContext.SelectedBundles);
            data.Repository = LoadedRepositories.SelectedRepository;
            frmExportBundles expBundles = new frmExportBundles(m_parent, ref data);

            if (expBundles.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A new target repository is added to the loaded list; for an existing target only
                // that repository's summary and bundle view are refreshed, not the source.
                if (data.ExportToNew)
                {
                    LoadedRepositories.AddNewRepository(data.NewRepository);
                }
                else if (data.ExportToExisting)
                {
                    RepositorySummaries.RefreshSummary(data.Repository);
                    SharedEvents.RefreshBundlesView(CurrentFilters.Filters, data.Repository, true);
                }
            }
        }

        /// <summary>
        /// To Load Compare Bundles.
        /// </summary>
        public void CompareBundles()
        {
            if (RepositoryContext.SelectedBundleIds.Count == 1)
            {
                IBundle bundle = RepositoryContext.SelectedBundles[0];
                IRepository primaryRepo = LoadedRepositories.SelectedRepository;
                frmCompareBundles bundleComp = new frmCompareBundles(ref bundle, ref primaryRepo, LoadedRepositories.Repositories, m_parent);
                bundleComp.ShowDialog();

                // The compare dialog's result is ignored; the view refreshes only when the
                // selected repository has been marked changed.
                if (ChangedRepositories.IsChangedRepository(LoadedRepositories.SelectedRepository))
                {
                    RefreshRepository();
                }
            }
        }

        /// <summary>
        /// To Load Bundle Properties.
        /// </summary>
        public void BundleProperties()
        {
            if (RepositoryContext.SelectedBundleIds.Count == 1)
            {
                ShowBundleProps(RepositoryContext.SelectedBundleIds[0]);
            }
        }

        /// <summary>
        /// To Load Bundle Properties.
        /// </summary>
        /// <param name="strBundleId"></param>
        private void ShowBundleProps(string strBundleId)
        {
            IBundle bundle = RepositoryContext.GetBundle(strBundleId);
            frmBundleProperties properties = new frmBundleProperties(m_parent, ref bundle);
            // Name and version are saved before the dialog so that a refresh runs only when the
            // user actually changed one of them.
            string origName = bundle.Name;
            string origVersion = bundle.Version;
            string strMsg = null;
            if (properties.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Edits made on a repository treated as read-only are not applied.
                if (Utility.CheckRepoTreatedAsReadOnly(LoadedRepositories.SelectedRepository))
                {
                    return;
                }
                if (origName != properties.BundleName || origVersion != properties.BundleVersion)
                {
                    // Renaming a bundle linked to Torritix recommended bundles first needs the
                    // user to accept a disclaimer; declining leaves the bundle unchanged.
                    var linkedTorritixBundles = BundleOperations.FindTorritixRecommendedBundles(new List<IBundle>() { bundle });

                    if (linkedTorritixBundles.Count > 0)
                    {
                        bool result = BundleOperations.ShowDisclaimer(linkedTorritixBundles, ref strMsg);
                        if (result)
                        {
                            // Name, version and a freshly generated GUID string are written to the
                            // bundle through the ref parameter, followed by a full refresh.
                            Utility.UpdateBundleInformation(properties.BundleName, properties.BundleVersion, Guid.NewGuid().ToString(), ref bundle);
                            RefreshRepository();
                        }
                    }
                    else
                    {
                        Utility.UpdateBundleInformation(properties.BundleName, properties.BundleVersion, Guid.NewGuid().ToString(), ref bundle);
                        RefreshRepository();
                    }
                }
            }
        }
    }
}
