/*
 * Lists saved search filters in a read-only grid and lets the user delete any number of them or
 * edit the properties of exactly one. On load the form positions itself against the parent and
 * fills the grid from SearchUtilities.GetSearchFilters. It also fills a dictionary keyed by filter
 * name that mirrors the grid rows. The click handlers read a row's first cell as the key into that
 * dictionary, so every rename or delete updates the grid and the dictionary together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager
{
    public partial class frmManageFilters : Form
    {
        public frmManageFilters(Form parent)
        {
            InitializeComponent();
            m_hashFilters = new Dictionary<string, RepositoryManager.Utilities.SerializedFilter>();
            m_parent = parent;
        }

        #region Private Methods
        private DataTable GetDataTable()
         {
            DataTable tblFilters = new DataTable("Filters");

            DataColumn dcFilterName = new DataColumn("Filter Name");
            tblFilters.Columns.Add(dcFilterName);

            DataColumn dcDescription = new DataColumn("Description");
            tblFilters.Columns.Add(dcDescription);

            return tblFilters;
        }

        private void SetDataTable()
        {
            DataTable tblFilters = GetDataTable();
            dgFilters.DataSource = tblFilters;

            string strError = "";
            // A null list signals failure, and strError then carries the message shown to the
            // user; the grid keeps only its two headers.
            List<object> arrFilters = SearchUtilities.GetSearchFilters(!Utility.IsClientMode, ref strError);

            if (arrFilters == null)
            {
                MessageBox.Show(strError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                foreach (object oSelFilter in arrFilters)
                {
                    SerializedFilter selFilter = (SerializedFilter)oSelFilter;
                    // When names repeat, only the first filter with a given name reaches the
                    // dictionary and the grid; later ones are skipped, since the name is the
                    // lookup key.
                    if (!m_hashFilters.ContainsKey(selFilter.FilterName))
                    {
                        m_hashFilters.Add(selFilter.FilterName, selFilter);
                        DataRow dtFilterRow = tblFilters.NewRow();
                        dtFilterRow["Filter Name"] = selFilter.FilterName;
                        dtFilterRow["Description"] = selFilter.Description;
                        tblFilters.Rows.Add(dtFilterRow);
                    }
                }
            }

            // This runs after DataSource is set, so both columns exist; for the designer width 425
            // the first column gets 141 and the second the remaining 284.
            int width = dgFilters.Width;
            dgFilters.Columns[0].Width = width / 3;
            dgFilters.Columns[1].Width = width - dgFilters.Columns[0].Width;
        }

        private void frmManageFilters_Load(object sender, EventArgs e)
        {
            RepositoryManager.Utilities.Utility.SetChildWindowPosition(m_parent, this);
            SetDataTable();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        private void dgFilters_SelectionChanged(object sender, EventArgs e)
        {
            // Delete works on any selection, but Properties needs exactly one row, which
            // btnProperties_Click relies on when it reads SelectedRows[0].
            if (dgFilters.SelectedRows.Count > 0)
            {
                btnDelete.Enabled = true;
            }
            else
            {
                btnDelete.Enabled = false;
            }

            if (dgFilters.SelectedRows.Count == 1)
            {
                btnProperties.Enabled = true;
            }
            else
            {
                btnProperties.Enabled = false;
            }
        }

        private void btnProperties_Click(object sender, EventArgs e)
        {
            string strFilterName = dgFilters.SelectedRows[0].Cells[0].Value.ToString();
            if (m_hashFilters.ContainsKey(strFilterName))
            {
                SerializedFilter oCurFilter = m_hashFilters[strFilterName];
                // The dialog edits a fresh SerializedFilter built from the current name,
                // description, file name and filter list, passed by ref; the dictionary entry is
                // replaced only when the dialog returns OK.
                SearchFilters selFilters = new SearchFilters();
                selFilters.Filters = oCurFilter.Filters.Filters;
                SerializedFilter oTempFilter = new SerializedFilter(oCurFilter.FilterName, oCurFilter.Description, selFilters);
                oTempFilter.FileName = oCurFilter.FileName;
                frmSaveSearchFilter dlgFilter = new frmSaveSearchFilter(ref oTempFilter, m_parent);
                if (dlgFilter.ShowDialog() == DialogResult.OK)
                {
                    // After a rename, the old filter's file is deleted, the selected row is
                    // rewritten in place and the dictionary is re-keyed under the new name, so
                    // later lookups by the grid cell still succeed.
                    if (oCurFilter.FilterName != oTempFilter.FilterName)
                    {
                        string strError = "";
                        SearchUtilities.DeleteSearchFilter(m_hashFilters[strFilterName].FileName, !Utility.IsClientMode, ref strError);
                        m_hashFilters.Remove(strFilterName);
                        dgFilters.SelectedRows[0].Cells["Filter Name"].Value = oTempFilter.FilterName;
                        dgFilters.SelectedRows[0].Cells["Description"].Value = oTempFilter.Description;
                        m_hashFilters.Add(oTempFilter.FilterName, oTempFilter);
                    }
                    else
                    {
                        m_hashFilters[strFilterName] = oTempFilter;
                        dgFilters.SelectedRows[0].Cells["Description"].Value = oTempFilter.Description;
                    }
                    MessageBox.Show("Search Filter Saved", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            string strMsg = "Do you really want to delete the selected filter(s)?";
            List<int> arrIndexToRemove = new List<int>();
            if (MessageBox.Show(strMsg, "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Each selected row's file is deleted through its dictionary entry; only rows
                // whose delete returned true are queued for removal, so failed ones stay listed
                // and keyed.
                for (int i = 0; i < dgFilters.SelectedRows.Count; i++)
                {
                    string strSelFilter = dgFilters.SelectedRows[i].Cells[0].Value.ToString();
                    string strError = "";
                    if (SearchUtilities.DeleteSearchFilter(m_hashFilters[strSelFilter].FileName, !Utility.IsClientMode, ref strError))
                    {
                        arrIndexToRemove.Add(dgFilters.SelectedRows[i].Index);
                        m_hashFilters.Remove(strSelFilter);
                    }
                }
                // Rows are removed from the highest index down so that earlier removals don't
                // shift indices still queued; with queued indices 1 and 4, removing 4 first leaves
                // index 1 pointing at the same row.
                arrIndexToRemove.Sort();
                for (int i = arrIndexToRemove.Count - 1; i >= 0; i--)
                {
                    dgFilters.Rows.RemoveAt(arrIndexToRemove[i]);
                }
            }
        }

        /// <summary>
        /// Scans the stored filters by their FilterName property and returns true on the first
        /// match; a null or empty dictionary gives false.
        /// </summary>
        private bool FindFilter(string strFilterName)
        {
            if (m_hashFilters != null)
            {
                foreach (SerializedFilter selFilter in m_hashFilters.Values)
                {
                    if (selFilter.FilterName == strFilterName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Shared by the load, properties and delete handlers; keys are the filter names shown in
        /// the grid's first column.
        /// </summary>
        Dictionary<string, SerializedFilter> m_hashFilters;
        /// <summary>
        /// Used to place this form on load and handed to the properties dialog.
        /// </summary>
        Form m_parent;
        #endregion

    }
}
