using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace QuabeDor
{
    /// <summary>
    /// The bundles of the selected repository that match the current filter. The list and the
    /// selection are kept in RepositoryContext, where the main window's bundle commands read them.
    /// </summary>
    public partial class BundlesContentControl : UserControl
    {
        private bool m_bRefreshing;

        public BundlesContentControl()
        {
            InitializeComponent();
            SharedEvents.OnRefreshBundlesView += SharedEvents_OnRefreshBundlesView;
            SharedEvents.OnDeSelectAllBundles += SharedEvents_OnDeSelectAllBundles;
        }

        /// <summary>
        /// Searches the repository again when it changed or has no bundle list yet; otherwise
        /// shows the list already found. The bundles of RepositoryContext's selection that are
        /// still listed stay selected.
        /// </summary>
        private void SharedEvents_OnRefreshBundlesView(SearchFilters filters, IRepository repository, bool bDirtyFlag)
        {
            if (repository == null)
            {
                gridBundles.ItemsSource = null;
                return;
            }
            if (bDirtyFlag || RepositoryContext.Bundles == null)
            {
                List<IBundle> lstBundles = new List<IBundle>();
                string strError = "";
                BundleOperations.GetBundles(filters, repository, null, ref lstBundles, ref strError);
                RepositoryContext.Bundles = lstBundles ?? new List<IBundle>();
            }
            List<string> lstSelectedIds = new List<string>(RepositoryContext.SelectedBundleIds);
            m_bRefreshing = true;
            gridBundles.ItemsSource = null;
            gridBundles.ItemsSource = RepositoryContext.Bundles;
            foreach (IBundle bundle in RepositoryContext.Bundles.Where(b => lstSelectedIds.Contains(b.ID)))
            {
                gridBundles.SelectedItems.Add(bundle);
            }
            m_bRefreshing = false;
            gridBundles_SelectionChanged(gridBundles, null);
        }

        /// <summary>
        /// Clears the rows shown as selected but keeps RepositoryContext's selection, which the
        /// refresh that follows selects again where the bundles are still listed.
        /// </summary>
        private void SharedEvents_OnDeSelectAllBundles()
        {
            m_bRefreshing = true;
            gridBundles.UnselectAll();
            m_bRefreshing = false;
        }

        private void gridBundles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!m_bRefreshing && LoadedRepositories.SelectedRepository != null)
            {
                RepositoryContext.SelectedBundleIds = gridBundles.SelectedItems.Cast<IBundle>().Select(bundle => bundle.ID).ToList();
            }
        }

        private void gridBundles_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IBundle bundle = gridBundles.SelectedItem as IBundle;
            if (bundle != null)
            {
                SharedEvents.BundlesRowDoubleClick(bundle.ID);
            }
        }
    }
}
