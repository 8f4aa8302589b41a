/*
 * Keeps the repository list and the saved-filter box in step with SharedEvents, and turns user
 * choices into SharedEvents calls. SharedEvents adds, removes and selects repositories by index,
 * and replaces, adds or removes saved filters. The filter box keeps a placeholder entry first. A
 * chosen saved filter, the placeholder or a text search each reach
 * SharedEvents.SearchFilterChanged, with the saved filter or null as the selected filter. The
 * buttons only forward to SharedEvents.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace QuabeDor
{
    /// <summary>
    /// The loaded repositories with their commands, and the search: a text search or a saved
    /// filter becomes the current filter of the main window.
    /// </summary>
    public partial class NavigationControl : UserControl
    {
        public NavigationControl()
        {
            InitializeComponent();
            // Filled before the subscriptions so the box starts with only the placeholder,
            // selected.
            SharedEvents_OnSetSearchFilters(null);
            SharedEvents.OnRepositoryAdded += SharedEvents_OnRepositoryAdded;
            SharedEvents.OnRemoveRepositoryFromList += SharedEvents_OnRemoveRepositoryFromList;
            SharedEvents.OnRemoveRepositoryAt += index => lstRepositories.Items.RemoveAt(index);
            SharedEvents.OnSelectedIndex += index => lstRepositories.SelectedIndex = index;
            SharedEvents.OnSetSearchFilters += SharedEvents_OnSetSearchFilters;
            SharedEvents.OnAddSearchFilter += SharedEvents_OnAddSearchFilter;
            SharedEvents.OnRemoveSearchFilter += SharedEvents_OnRemoveSearchFilter;
            // The toggle's flag is ignored; the current filters and selected filter are published
            // again unchanged.
            CurrentFilters.OnAltToggleFilters += bBundles => SharedEvents.SearchFilterChanged(CurrentFilters.Filters, CurrentFilters.SelectedFilter);
        }

        private void SharedEvents_OnRepositoryAdded(ListItem item, bool bSelected)
        {
            lstRepositories.Items.Add(item);
            if (bSelected)
            {
                // The new item is the last one, so adding a third repository selects index 2.
                lstRepositories.SelectedIndex = lstRepositories.Items.Count - 1;
            }
        }

        /// <summary>
        /// Removes the selected repository and selects the last one left, if any.
        /// </summary>
        private void SharedEvents_OnRemoveRepositoryFromList()
        {
            if (lstRepositories.SelectedIndex >= 0)
            {
                lstRepositories.Items.RemoveAt(lstRepositories.SelectedIndex);
                // Count - 1 is the last item, or -1 on an empty list, which leaves nothing
                // selected; removing index 1 of three selects index 1 of the two left.
                lstRepositories.SelectedIndex = lstRepositories.Items.Count - 1;
            }
        }

        /// <summary>
        /// Lists the saved filters after a first entry that stands for no filter.
        /// </summary>
        private void SharedEvents_OnSetSearchFilters(List<object> lstFilters)
        {
            cmbFilters.Items.Clear();
            // Its empty-string value is not a SerializedFilter, so choosing it publishes an empty
            // filter with no selected filter.
            cmbFilters.Items.Add(new ListItem("(no saved filter)", string.Empty));
            if (lstFilters != null)
            {
                foreach (object filter in lstFilters)
                {
                    // Entries of any other type are skipped.
                    SerializedFilter serializedFilter = filter as SerializedFilter;
                    if (serializedFilter != null)
                    {
                        cmbFilters.Items.Add(new ListItem(serializedFilter.FilterName, serializedFilter));
                    }
                }
            }
            cmbFilters.SelectedIndex = 0;
        }

        private void SharedEvents_OnAddSearchFilter(SerializedFilter filter, bool bSavedAs)
        {
            cmbFilters.Items.Add(new ListItem(filter.FilterName, filter));
            if (bSavedAs)
            {
                cmbFilters.SelectedIndex = cmbFilters.Items.Count - 1;
            }
        }

        private void SharedEvents_OnRemoveSearchFilter(SerializedFilter filter)
        {
            // Walks backwards so RemoveAt shifts only entries already visited, and stops before
            // index 0 so the placeholder stays; every matching entry is removed, duplicates
            // included.
            for (int i = cmbFilters.Items.Count - 1; i > 0; i--)
            {
                if (filter.Equals(((ListItem)cmbFilters.Items[i]).Value))
                {
                    cmbFilters.Items.RemoveAt(i);
                }
            }
        }

        private void lstRepositories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListItem item = lstRepositories.SelectedItem as ListItem;
            if (item != null)
            {
                SharedEvents.RepositorySelectionChanged(item, lstRepositories.SelectedIndex);
            }
        }

        private void cmbFilters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListItem item = cmbFilters.SelectedItem as ListItem;
            // When no item is selected, as after Items.Clear, item is null and nothing is
            // published.
            SerializedFilter filter = (item != null) ? item.Value as SerializedFilter : null;
            if (filter != null)
            {
                SharedEvents.SearchFilterChanged(filter.Filters, filter);
            }
            else if (item != null)
            {
                SharedEvents.SearchFilterChanged(new SearchFilters(), null);
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchFilters filters = new SearchFilters();
            // Text is trimmed, so "  BIOS " searches for "BIOS", and blank text publishes an empty
            // filter.
            if (txtSearch.Text.Trim().Length > 0)
            {
                filters.AddFilter(new SearchText(txtSearch.Text.Trim()));
            }
            // Null, since a typed search is no saved filter.
            SharedEvents.SearchFilterChanged(filters, null);
        }

        /// <summary>
        /// Like the handlers below, this passes nothing from the control's state; SharedEvents gets
        /// only the command.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.AddRepository();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.RemoveRepository();
        }

        private void btnDetails_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.OpenRepositoryDetails();
        }

        private void btnCompare_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.OpenRepositoryCompare();
        }

        private void btnExportXml_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.ExportRepositoryXML();
        }
    }
}
