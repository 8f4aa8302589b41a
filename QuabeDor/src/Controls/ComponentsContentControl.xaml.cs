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
    /// The components of the selected repository that match the current filter, or of the bundles
    /// selected beside them. Lists and selections are kept in RepositoryContext, where the main
    /// window's component commands read them.
    /// </summary>
    public partial class ComponentsContentControl : UserControl
    {
        private bool m_bRefreshing;

        public ComponentsContentControl()
        {
            InitializeComponent();
            SharedEvents.OnSetBundles += SharedEvents_OnSetBundles;
            SharedEvents.OnRefreshComponentsViews += (filters, repository, bDirtyFlag) => LoadComponents(filters, repository);
            SharedEvents.OnDeSelectAllComponents += SharedEvents_OnDeSelectAllComponents;
        }

        /// <summary>
        /// Shows the bundles of the selected repository, those of RepositoryContext's selection
        /// selected; with bRefresh the components are searched again as well.
        /// </summary>
        private void SharedEvents_OnSetBundles(bool bRefresh)
        {
            List<string> lstSelectedIds = new List<string>(RepositoryContext.SelectedBundleIds);
            m_bRefreshing = true;
            lstBundles.ItemsSource = null;
            lstBundles.ItemsSource = RepositoryContext.Bundles;
            foreach (IBundle bundle in RepositoryContext.Bundles.Where(b => lstSelectedIds.Contains(b.ID)))
            {
                lstBundles.SelectedItems.Add(bundle);
            }
            m_bRefreshing = false;
            RepositoryContext.SelectedBundleIds = lstBundles.SelectedItems.Cast<IBundle>().Select(bundle => bundle.ID).ToList();
            if (bRefresh)
            {
                LoadComponents(CurrentFilters.Filters, LoadedRepositories.SelectedRepository);
            }
        }

        /// <summary>
        /// Searches the components again; those of RepositoryContext's selection that are still
        /// listed stay selected.
        /// </summary>
        private void LoadComponents(SearchFilters filters, IRepository repository)
        {
            if (repository == null)
            {
                gridComponents.ItemsSource = null;
                return;
            }
            List<IComponent> lstComponents = new List<IComponent>();
            string strError = "";
            List<IBundle> lstSelectedBundles = lstBundles.SelectedItems.Cast<IBundle>().ToList();
            if (lstSelectedBundles.Count > 0)
            {
                ComponentOperations.GetComponentsForBundles(filters, lstSelectedBundles, ref lstComponents, ref strError);
            }
            else
            {
                ComponentOperations.GetComponentsForRepository(filters, repository, ref lstComponents, ref strError);
            }
            RepositoryContext.Components = lstComponents ?? new List<IComponent>();
            List<string> lstSelectedIds = new List<string>(RepositoryContext.SelectedComponentIds);
            m_bRefreshing = true;
            gridComponents.ItemsSource = null;
            gridComponents.ItemsSource = RepositoryContext.Components;
            foreach (IComponent component in RepositoryContext.Components.Where(c => lstSelectedIds.Contains(c.FileName)))
            {
                gridComponents.SelectedItems.Add(component);
            }
            m_bRefreshing = false;
            gridComponents_SelectionChanged(gridComponents, null);
        }

        private void lstBundles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!m_bRefreshing && LoadedRepositories.SelectedRepository != null)
            {
                RepositoryContext.SelectedBundleIds = lstBundles.SelectedItems.Cast<IBundle>().Select(bundle => bundle.ID).ToList();
                LoadComponents(CurrentFilters.Filters, LoadedRepositories.SelectedRepository);
            }
        }

        /// <summary>
        /// Clears the rows shown as selected but keeps RepositoryContext's selection, which the
        /// refresh that follows selects again where the components are still listed.
        /// </summary>
        private void SharedEvents_OnDeSelectAllComponents()
        {
            m_bRefreshing = true;
            gridComponents.UnselectAll();
            m_bRefreshing = false;
        }

        private void gridComponents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!m_bRefreshing && LoadedRepositories.SelectedRepository != null)
            {
                RepositoryContext.SelectedComponentIds = gridComponents.SelectedItems.Cast<IComponent>().Select(component => component.FileName).ToList();
            }
        }

        private void gridComponents_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IComponent component = gridComponents.SelectedItem as IComponent;
            if (component != null)
            {
                SharedEvents.ComponentsRowDoubleClick(component.FileName);
            }
        }
    }
}
