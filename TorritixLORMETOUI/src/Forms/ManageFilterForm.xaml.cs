/*
 * Shows the saved search filters for the current bundle mode in a grid and lets the user edit or
 * delete them. On load, SetDataTable fetches the filters through SearchUtilities and fills both a
 * two-column DataTable bound to dgFilters and m_hashFilters, keyed by filter name. Each grid row
 * finds its filter through that map by the FilterName column. Selection changes turn the Delete
 * and Properties buttons on or off. Properties edits one filter through WinformAccess and writes
 * the result back to the row and the map. Delete removes the filter files first and then only the
 * rows whose files were deleted.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using Torritix.LORMETO.UI.Helpers;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace Torritix.LORMETO.UI.Forms
{
    /// <summary>
    /// Interaction logic for ManageFilterForm.xaml
    /// </summary>
    public partial class ManageFilterForm : UserControl
    {
        #region Members

		/// <summary>
		/// Passed to every SearchUtilities call and to the save window, so it picks which set of
		/// filters is listed; it defaults to true.
		/// </summary>
		private bool _bIsBundle = true;
        /// <summary>
        /// Holds one SerializedFilter per distinct FilterName; the grid's FilterName column is the
        /// key used to find a row's filter here.
        /// </summary>
        private Dictionary<string,SerializedFilter> m_hashFilters;

        #endregion

        #region Constructor

        public ManageFilterForm()
        {
            InitializeComponent();
            m_hashFilters = new Dictionary<string, SerializedFilter>();
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Must be set before the control's Loaded event, because SetDataTable reads the flag only
        /// then.
        /// </summary>
        public bool IsBundle
		{
			get { return _bIsBundle; }
			set { _bIsBundle = value; }
		}

        /// <summary>
        /// The column names here are the same strings that SetDataTable and both click handlers use
        /// to index rows.
        /// </summary>
        private static DataTable GetDataTable()
        {
            DataTable tbl = new DataTable("Filters");

            DataColumn col = new DataColumn("FilterName");
            tbl.Columns.Add(col);
            col = new DataColumn("Description");
            tbl.Columns.Add(col);
            return tbl;
        }

        private void SetDataTable()
        {
            DataTable tbl = GetDataTable();
            string strError = "";
            // A null list means the fetch failed and strError holds the message; the grid then
            // gets no items source at all.
            List<object> filters = SearchUtilities.GetSearchFilters(_bIsBundle, ref strError);
            if (null == filters)
            {
                Torritix_MessageBox.Show(strError, "Error", MessageBoxButton.OK,MessageBoxImage.Error);
                return;
            }
            foreach (object  filterObject in filters)
            {
                SerializedFilter filter = (SerializedFilter)filterObject;
                // Only the first filter with a given name is kept, in both the map and the grid;
                // for example, two stored filters named "A" give one row, and every row name has
                // exactly one map entry.
                if (!m_hashFilters.ContainsKey(filter.FilterName))
                {
                    m_hashFilters.Add(filter.FilterName, filter);
                    DataRow row = tbl.NewRow();
                    row["FilterName"] = filter.FilterName;
                    row["Description"] = filter.Description;
                    tbl.Rows.Add(row);
                }
            }
            dgFilters.ItemsSource = tbl.DefaultView;
            // Clears the view's current item so that no row starts out as current after binding.
            System.Windows.Data.CollectionViewSource.GetDefaultView(tbl.DefaultView).MoveCurrentTo(null);

        }

        #endregion

        #region Events
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetDataTable();
        }

        private void dgFilters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Delete works on any number of rows, but Properties reads SelectedItem, so it is
            // enabled only for exactly one selected row.
            btnDelete.IsEnabled = dgFilters.SelectedItems.Count > 0;
            btnProperties.IsEnabled = dgFilters.SelectedItems.Count == 1;
        }

        private void btnProperties_Click(object sender, System.EventArgs e)
        {
            string strFilterName = "";
            DataRowView row = dgFilters.SelectedItem as DataRowView;
            if (null != row)
                strFilterName = row.Row["FilterName"].ToString();
            if (m_hashFilters.ContainsKey(strFilterName))
            {
                SerializedFilter filter = m_hashFilters[strFilterName];
                // The window gets a new SerializedFilter, so edits to its name, description and
                // file name do not touch the stored entry; the inner Filters collection is handed
                // over as it is.
                SearchFilters filters = new SearchFilters() {Filters = filter.Filters.Filters};

                SerializedFilter propFilters = new SerializedFilter(filter.FilterName,filter.Description,filters);
                propFilters.FileName = filter.FileName;
                if(WinformAccess.ShowSaveFilterWindow(_bIsBundle,propFilters))
                {
                    // Renamed: the old file is deleted using the stored entry's file name, and the
                    // map entry moves to the new key. For example, "Old" renamed to "New" removes
                    // "Old", the row shows "New", and map["New"] is set to the edited filter.
                    if (filter.FilterName != propFilters.FilterName)
                    {
                        string strError = "";
                        SearchUtilities.DeleteSearchFilter( m_hashFilters[strFilterName].FileName, _bIsBundle, ref strError);
                        m_hashFilters.Remove(strFilterName);
                        DataRowView  rw = (DataRowView)dgFilters.SelectedItem;
                        rw["FilterName"] = propFilters.FilterName;
                        rw["Description"] = propFilters.Description;
                        m_hashFilters[propFilters.FilterName] = propFilters;

                    }
                    else
                    {
                        // Same name: only the description can differ, so the name cell stays as it
                        // is.
                        DataRowView drw = (DataRowView) dgFilters.SelectedItem;
                        //override the filter
                        m_hashFilters[strFilterName] = propFilters;
                        drw["Description"] = propFilters.Description;
                    }
                    Torritix_MessageBox.Show("Search Filter Saved", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (Torritix_MessageBox.Show("Do you really want to delete the selected filter(s)?", "Confirm Delete", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                List<DataRow> rowsToDelete = new List<DataRow>();
                // Rows are collected first and removed after the loop, because removing a row here
                // would change SelectedItems while it is being indexed.
                for (int currentRow = 0; currentRow < dgFilters.SelectedItems.Count; currentRow++)
                {
                    DataRow row = ((DataRowView)dgFilters.SelectedItems[currentRow]).Row;
                    string strFilterName = row["FilterName"].ToString();
                    string strError = "";
                    // A row is removed only when its file was deleted, so a row whose delete
                    // failed stays visible.
                    if (SearchUtilities.DeleteSearchFilter(m_hashFilters[strFilterName].FileName, _bIsBundle, ref strError))
                    {
                        rowsToDelete.Add(row);
                    }
                }
                foreach (DataRow row in rowsToDelete)
                {
                    // Deleted names stay in the filter map until reload; a rename to such a name
                    // replaces the stale entry.
                    row.Table.Rows.Remove(row);
                }
            }
        }

        #endregion
    }
}
