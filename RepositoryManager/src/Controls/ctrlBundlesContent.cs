/*
 * Shows the bundles of a repository in a grid with a leading checkbox column, keeps track of which
 * bundles are checked, and opens the dialogs that add, remove, clone, export, compare or edit
 * them. RefreshView reloads the grid through BundleOperations.GetBundlesData only when the
 * filters' string form changes or the dirty flag is set; otherwise it just reapplies the check
 * marks. Checked bundles are kept in two lists, one of IDs and one of IBundle objects, which
 * CellValueChanged and SetSelectedRows update. Every change of check state or data ends in
 * EnableDisableEditButtons, which sends a bitmask to the parent form. Actions that change the
 * repository call RefreshRepository, which registers the repository as changed and reruns
 * RefreshView with the last filters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using RepositoryManager.Toolbar;
using System.Diagnostics;
using RepositoryManager.Properties;

namespace RepositoryManager.Controls
{
    public partial class ctrlBundlesContent : UserControl
    {
        /// <summary>
        /// When true, the next RefreshView reloads the grid even if the filters are unchanged; it
        /// starts true so the first call always loads.
        /// </summary>
        private bool                m_bDirtyFlag;
        /// <summary>
        /// String form of the filters used for the last reload, compared with filters.ToString() to
        /// detect a new search.
        /// </summary>
        private string              m_strSearch;
        /// <summary>
        /// Every bundle from the last load, filled by reference in GetBundlesData; GetBundle looks
        /// up IDs here.
        /// </summary>
        private List<IBundle>       m_lstBundles;
        /// <summary>
        /// IDs of checked rows; m_lstSelectedBundles holds the matching bundle objects, and the two
        /// are added to and removed from together in CellValueChanged and SetSelectedRows.
        /// </summary>
        private List<string>        m_lstSelectedBundlesIds;
        private List<IBundle>       m_lstSelectedBundles;
        /// <summary>
        /// Set by the header checkbox; while true, SetSelectedRows checks every row instead of
        /// restoring checks by ID, and unchecking any row clears it.
        /// </summary>
        private bool                m_bCheckAll;
        /// <summary>
        /// Created only by SetCheckBoxColumn, so it stays null until a load has returned at least
        /// one row.
        /// </summary>
        private DatagridViewCheckBoxHeaderCell cbHeader;
        /// <summary>
        /// Owner of the dialogs this control opens and receiver of the edit-button mask.
        /// </summary>
        private frmRepositoryManager m_parent;
        /// <summary>
        /// Filters of the last reload, reused by RefreshRepository and ExportBundles to reload with
        /// the same search.
        /// </summary>
        private SearchFilters m_searchFilters;
        /// <summary>
        /// Set from Utility.CheckRepoTreatedAsReadOnly at the end of every RefreshView; when true,
        /// Add, Remove and Clone start out disabled in EnableDisableEditButtons.
        /// </summary>
        private bool m_bFtpTorritixCom;
        
        public ctrlBundlesContent(frmRepositoryManager parent)
        {
            InitializeComponent();

            m_bDirtyFlag                 = true;
            m_lstBundles                 = new List<IBundle>();
            m_lstSelectedBundles         = new List<IBundle>();
            m_lstSelectedBundlesIds      = new List<string>();
            m_bCheckAll                  = false;
            m_parent                     = parent;
            m_bFtpTorritixCom                = false;
        }

        /// <summary>
        /// Sizes columns from sixths of the grid width: at 750 pixels a sixth is 125, so Name gets
        /// (int)(125*1.8)=225, Description (int)(125*1.5)=187 and every other column 62.
        /// </summary>
        private void SetColumnWidths()
        {
            int iWidth = grdBundles.Width;
            int iSixWidth = iWidth / 6;
            foreach (DataGridViewColumn col in grdBundles.Columns)
            {
                // Every column, the checkbox column included, becomes read-only here, so callers
                // that need the checkbox editable must reset it afterwards, as SetCheckBoxColumn
                // and the Resize handler do.
                col.ReadOnly = true;
                if (col.Name == "Name")
                {
                    col.Width = (int)(iSixWidth * 1.8);
                }
                else if (col.Name == "Description")
                {
                    col.Width = (int)(iSixWidth * 1.5);
                }
                else
                {
                    col.Width = iSixWidth / 2;
                }
            }
           
            // Only renamed when the bound table has a BundleId column.
            if (grdBundles.Columns["BundleId"] != null)
            {
                grdBundles.Columns["BundleId"].HeaderText = "ID";
            }
        }

        private void SetCheckBoxColumn()
        {
            // The column is inserted only once; later rebinds reuse it, and the else branch relies
            // on it sitting at index 0, where it was inserted.
            if (grdBundles.Columns["Selected"] == null)
            {
                DataGridViewCheckBoxColumn colCheckBox = new DataGridViewCheckBoxColumn();
                colCheckBox.HeaderText = "";
                colCheckBox.Name = "Selected";
                colCheckBox.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                colCheckBox.FlatStyle = FlatStyle.Standard;
                colCheckBox.ReadOnly = false;
                cbHeader = new DatagridViewCheckBoxHeaderCell();
                // A click on the header checkbox checks or unchecks all rows through
                // cbHeader_OnCheckBoxClicked.
                cbHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(cbHeader_OnCheckBoxClicked);
                colCheckBox.HeaderCell = cbHeader;
                colCheckBox.HeaderCell.Value = true;
                grdBundles.Columns.Insert(0, colCheckBox);
            }
            else
            {
                grdBundles.Columns[0].ReadOnly = false;
            }
        }

        /// <summary>
        /// Setting each row's cell raises CellValueChanged, so the selected lists gain or lose
        /// every bundle one row at a time and the buttons are recomputed along the way.
        /// </summary>
        private void cbHeader_OnCheckBoxClicked(bool state)
        {
            m_bCheckAll = state;
            
            foreach (DataGridViewRow row in grdBundles.Rows)
            {
                row.Cells[0].Value = state;
            }
            // Makes a cell that is currently in edit mode show the new value.
            grdBundles.RefreshEdit();
        }

        /// <summary>
        /// Returns false only when GetBundlesData gives no DataSet; strError is passed through to
        /// that call. The finally block runs on every path, so toolbar and edit buttons are always
        /// updated.
        /// </summary>
        public bool RefreshView(SearchFilters filters, IRepository repository, ref string strError)
        {
            try
            {
                if (!m_bDirtyFlag)
                {
                    // When nothing here asked for a reload, asks RepositoriesToRefresh whether the
                    // currently selected repository is queued for one.
                    m_bDirtyFlag = RepositoriesToRefresh.DoRefresh(LoadedRepositories.SelectedRepository);
                }

                // A reload happens when the filters differ from the last load or the dirty flag is
                // set.
                if ((filters.ToString() != m_strSearch) || m_bDirtyFlag)
                {
                    m_bDirtyFlag = false;
                    m_strSearch = filters.ToString();
                    m_searchFilters = filters;

                    lblRepository.Text = Utility.GetRepositoryName(repository) + ": Bundles";

                    // Also replaces m_lstBundles by reference with the bundles behind the returned
                    // table.
                    DataSet ds = BundleOperations.GetBundlesData(filters, repository, ref m_lstBundles, ref strError);
                   
                    if (ds != null)
                    {
                        // Rebinding replaces the rows and columns, so widths are recalculated
                        // straight after.
                        grdBundles.DataSource = ds.Tables[0];
                        SetColumnWidths();

                        // only set check box if there are records
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            SetCheckBoxColumn();
                            // After the rebind the checkboxes are empty; SetSelectedRows marks the
                            // remembered IDs again and drops those no longer shown.
                            SetSelectedRows();
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Same filters and nothing dirty: the rows are unchanged, so only the check
                    // marks are reapplied.
                    SetSelectedRows();
                }

                return true;
            }
            finally
            {
                toolBar.EnableDisableButtons(ChangedRepositories.IsChangedRepository(repository));
                // The flag must be set before EnableDisableEditButtons, which reads it.
                m_bFtpTorritixCom = Utility.CheckRepoTreatedAsReadOnly(repository);
                EnableDisableEditButtons();
            }
        }

        /// <summary>
        /// Builds a bitmask of allowed bundle actions from the read-only flag, the number of
        /// checked bundles and the number of loaded repositories. Example: not read-only, one
        /// bundle checked, two repositories loaded gives Add, Remove, Clone, Properties, Export and
        /// Move; read-only with two checked and three repositories gives only Move.
        /// </summary>
        private void EnableDisableEditButtons()
        {
            int iMask = 0;
            bool bAddBundle     = !m_bFtpTorritixCom;
            bool bRemoveBundle  = !m_bFtpTorritixCom;
            bool bCloneBundle   = !m_bFtpTorritixCom;
            bool bExportBundle  = false;
            bool bMoveBundle    = false;
            bool bPropsBundle   = false;
            
            // Whether anything is checked is judged by the ID list, while the single-selection
            // test below uses the object list.
            if (!m_bFtpTorritixCom && m_lstSelectedBundlesIds.Count > 0)
            {
                bRemoveBundle   = true;
                
                // Move needs another loaded repository to move to.
                if (LoadedRepositories.Repositories.Count() > 1)
                {
                    bMoveBundle = true;
                }

                // These should be disabled when more than one is selected
                if (m_lstSelectedBundles.Count == 1)
                {
                    bCloneBundle = true;
                    bExportBundle = true;
                    bPropsBundle = true;
                }
                else
                {
                    bCloneBundle = false;
                    bExportBundle = false;
                    bPropsBundle = false;
                }
            }
            else if (!m_bFtpTorritixCom && m_lstSelectedBundlesIds.Count == 0)
            {
                bRemoveBundle  = false;
                bCloneBundle   = false;
                bExportBundle  = false;
                bPropsBundle   = false;
                bMoveBundle    = false;
            }
            else if (m_bFtpTorritixCom && m_lstSelectedBundlesIds.Count > 0)
            {
                if (m_lstSelectedBundles.Count == 1)
                {
                    bExportBundle = true;
                    bPropsBundle = true;
                }
                else
                {
                    bExportBundle = false;
                    bPropsBundle = false;
                }
                if (LoadedRepositories.Repositories.Count() > 1)
                {
                    bMoveBundle = true;
                }
            }
            else if (m_bFtpTorritixCom && m_lstSelectedBundlesIds.Count == 0)
            {
                bExportBundle = false;
                bPropsBundle = false;
                bMoveBundle = false;
            }

            // Each allowed action ORs its EditMaskBundles value into the mask.
            if (bAddBundle)
            {
                iMask |= (int)EditMaskBundles.Add;
            }
            if (bRemoveBundle)
            {
                iMask |= (int)EditMaskBundles.Remove;
            }
            if (bCloneBundle)
            {
                iMask |= (int)EditMaskBundles.Clone;
            }
            if (bPropsBundle)
            {
                iMask |= (int)EditMaskBundles.Properties;
            }
            if (bExportBundle)
            {
                iMask |= (int)EditMaskBundles.Export;
            }
            if (bMoveBundle)
            {
                iMask |= (int)EditMaskBundles.Move;
            }
            

            // The parent form applies the mask to its bundle buttons.
            m_parent.EnableBundlesButtons(iMask);
        }

        public List<IBundle> Bundles
        {
            get { return m_lstBundles; }
        }

        public bool DirtyFlag
        {
            get { return m_bDirtyFlag; }
            set { m_bDirtyFlag = value; }
        }

        /// <summary>
        /// Linear search of the loaded bundles; returns the first with a matching ID, or null if
        /// none matches.
        /// </summary>
        private IBundle GetBundle(string strBundleId)
        {
            foreach (IBundle bundle in m_lstBundles)
            {
                if (bundle.ID == strBundleId)
                {
                    return bundle;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as GetBundle, but over the checked bundles only.
        /// </summary>
        public IBundle GetSelectedBundle(string strBundleId)
        {
            foreach (IBundle bundle in m_lstSelectedBundles)
            {
                if (bundle.ID == strBundleId)
                {
                    return bundle;
                }
            }
            return null;
        }

        private void ClearSelection()
        {
            // The handler is detached so unchecking each row does not touch the selected lists or
            // recompute the buttons; only the ID list is cleared here and m_lstSelectedBundles is
            // left to the caller.
            grdBundles.CellValueChanged -= new DataGridViewCellEventHandler(grdBundles_CellValueChanged);
            m_lstSelectedBundlesIds.Clear();
            for (int i = 0; i < grdBundles.Rows.Count; i++)
            {
                grdBundles.Rows[i].Cells[0].Value = false;
            }
            grdBundles.CellValueChanged += new DataGridViewCellEventHandler(grdBundles_CellValueChanged);
        }

        /// <summary>
        /// Restores check marks after a reload or sort and trims the selection to rows still in the
        /// grid.
        /// </summary>
        private void SetSelectedRows()
        {
            if (m_bCheckAll)
            {
                foreach (DataGridViewRow row in grdBundles.Rows)
                {
                    if (grdBundles.Columns["Selected"] != null)
                    {
                        row.Cells[0].Value = m_bCheckAll;
                    }
                }
            }
            else
            {
                // Walks the IDs backwards so RemoveAt does not shift entries not yet visited.
                // Example: IDs [A,B,C] with B filtered out: C is found, B is removed from both
                // lists giving [A,C], then A is found.
                for (int i = m_lstSelectedBundlesIds.Count - 1; i >= 0; i--)
                {
                    if (!SetSelectedRow(m_lstSelectedBundlesIds[i]))
                    {
                        m_lstSelectedBundles.Remove(GetSelectedBundle(m_lstSelectedBundlesIds[i]));
                        m_lstSelectedBundlesIds.RemoveAt(i);
                    }
                }
            }
            grdBundles.RefreshEdit();
        }

        /// <summary>
        /// Returns true if a row with the ID exists, even when there is no Selected cell to check.
        /// Checking the cell raises CellValueChanged, whose Contains test keeps the lists free of
        /// duplicates.
        /// </summary>
        private bool SetSelectedRow(string strBundleId)
        {
            for (int i = 0; i < grdBundles.Rows.Count; i++)
            {
                if (grdBundles.Rows[i].Cells["BundleId"].Value != null)
                {
                    if (grdBundles.Rows[i].Cells["BundleId"].Value.ToString() == strBundleId)
                    {
                        if (grdBundles.Rows[i].Cells["Selected"] != null)
                        {
                            grdBundles.Rows[i].Cells["Selected"].Value = true;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Built from the grid's highlighted rows, not from the checkbox lists.
        /// </summary>
        public List<string> SelectedBundleIds
        {
            get 
            {
                List<string> selected = new List<string>();
                foreach (DataGridViewRow row in grdBundles.SelectedRows)
                {
                    selected.Add(row.Cells["BundleId"].Value.ToString());
                }
                
                return selected;
            }
        }

        /// <param name="lstBundles">List of bundles that are set as selected</param>
        public void SetSelectedBundlesFromComponents(List<IBundle> lstBundles)
        {
            // A null list leaves the selection as it is; otherwise the given bundles replace the
            // current check marks.
            if (lstBundles != null)
            {
                // The object list is cleared here and the ID list by ClearSelection;
                // SetSelectedRow below refills both through CellValueChanged.
                m_lstSelectedBundles.Clear();
                ClearSelection();
                try
                {
                    // cbHeader is null until SetCheckBoxColumn has run, so the exception that then
                    // follows is logged and ignored.
                    cbHeader.Selected = false;
                }
                catch (Exception e)
                {
                    global::Utilities.Logger.WriteLine(e.Message);
                }
                m_bCheckAll = false;
                if (lstBundles.Count > 0)
                {
                    foreach (IBundle bundle in lstBundles)
                    {
                        SetSelectedRow(bundle.ID);
                    }
                    grdBundles.RefreshEdit();
                    // Only counts are compared: checking 5 bundles when 5 are loaded also checks
                    // the header and sets check-all.
                    if (lstBundles.Count == m_lstBundles.Count)
                    {
                        cbHeader.Selected = true;
                        m_bCheckAll = true;
                    }
                }
            }
        }

        public List<IBundle> SelectedBundles
        {
            get { return m_lstSelectedBundles; }
        }

        /// <returns>the bundle selected in this panel by the user</returns>
        public List<IBundle> GetSelectedBundlesForComponents()
        {
            // Resolves each checked ID against the loaded bundles, skipping IDs that are no longer
            // loaded.
            List<IBundle> bundles = new List<IBundle>();
            IBundle bundle;

            foreach (string bundleId in m_lstSelectedBundlesIds)
            {
                bundle = GetBundle(bundleId);

                if (bundle != null)
                {
                    bundles.Add(bundle);
                }
            }

            return bundles;
        }

        #region Datagrid Events
        /// <summary>
        /// MultiSelect is off, so at most one row is highlighted; it is deselected so newly bound
        /// rows show no highlight.
        /// </summary>
        private void grdBundles_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (grdBundles.SelectedRows.Count > 0)
            {
                grdBundles.SelectedRows[0].Selected = false;
            }
        }

        private void grdBundles_Resize(object sender, EventArgs e)
        {
            // SetColumnWidths makes every column read-only, so the checkbox column is made
            // editable again right after.
            SetColumnWidths();
            if (grdBundles.Columns["Selected"] != null)
            {
                grdBundles.Columns["Selected"].ReadOnly = false;
            }
        }

        /// <summary>
        /// Fires for any cell, but only checkbox cells with a value change the selection; the
        /// buttons are then recomputed.
        /// </summary>
        private void grdBundles_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            Trace.Write("Event Fired");
            if (grdBundles.Columns["Selected"] != null)
            {
                DataGridViewCheckBoxCell cbCell = grdBundles.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                if (cbCell != null && cbCell.Value != null)
                {
                    bool bChecked = (bool)cbCell.Value;

                    if (bChecked)
                    {
                        // Rows checked again by SetSelectedRows or the header are already in the
                        // lists, and this test stops them being added twice.
                        if (!m_lstSelectedBundlesIds.Contains(grdBundles.Rows[e.RowIndex].Cells["BundleId"].Value.ToString()))
                        {
                            m_lstSelectedBundlesIds.Add(grdBundles.Rows[e.RowIndex].Cells["BundleId"].Value.ToString());
                            m_lstSelectedBundles.Add(GetBundle(grdBundles.Rows[e.RowIndex].Cells["BundleId"].Value.ToString()));
                        }
                    }
                    else
                    {
                        // Unchecking any single row means not all rows are checked any more.
                        m_bCheckAll = false;
                        m_lstSelectedBundlesIds.Remove(grdBundles.Rows[e.RowIndex].Cells["BundleId"].Value.ToString());
                        m_lstSelectedBundles.Remove(GetBundle(grdBundles.Rows[e.RowIndex].Cells["BundleId"].Value.ToString()));
                    }
                }
                
                EnableDisableEditButtons();
                

            }
        }

        private void grdBundles_Sorted(object sender, EventArgs e)
        { 
            // Sorting reorders the rows, so the check marks are reapplied from the ID list.
            SetSelectedRows();
        }
        
        private void grdBundles_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            grdBundles.Columns[0].ReadOnly = false;
        }
        #endregion

        #region remove actions
        /// <summary>
        /// Resets only the header checkbox; both handlers are detached so that doing so neither
        /// unchecks every row nor changes the selected lists.
        /// </summary>
        private void DeselectAll()
        {
            cbHeader.OnCheckBoxClicked -= new CheckBoxClickedHandler(cbHeader_OnCheckBoxClicked);
            grdBundles.CellValueChanged -= new DataGridViewCellEventHandler(grdBundles_CellValueChanged);
            m_bCheckAll = false;
            if (grdBundles.Columns.Contains("Selected"))
            {
                grdBundles.Columns["Selected"].HeaderCell.Value = false;
                cbHeader.Value = false;
                cbHeader.Selected = false;
            }
            cbHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(cbHeader_OnCheckBoxClicked);
            grdBundles.CellValueChanged += new DataGridViewCellEventHandler(grdBundles_CellValueChanged);
        }

        /// <summary>
        /// Asks for confirmation, removes the checked bundles from the selected repository and
        /// reloads the view; on failure the error text is shown.
        /// </summary>
        public void RemoveBundles()
        {
            string strError = "";
            if (m_lstSelectedBundles.Count > 0)
            {
                if (MessageBox.Show("Do you want to remove the selected bundle(s) ?", "Confirm Remove", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // remove from repo
                    if (RepositoryOperations.RemoveBundlesFromRepository(ref m_lstSelectedBundles,
                                                        LoadedRepositories.SelectedRepository,
                                                        ref strError))
                    {
                        // The removal call gets the object list by reference, so the IDs are
                        // rebuilt from whatever it leaves in that list; the reload then drops IDs
                        // whose rows are gone.
                        m_lstSelectedBundlesIds.Clear();
                        if (m_lstSelectedBundles.Count > 0)
                        {
                            foreach (IBundle bundle in m_lstSelectedBundles)
                            {
                                m_lstSelectedBundlesIds.Add(bundle.ID);
                            }
                        }
                        DeselectAll();
                        RefreshRepository();
                    }
                    else
                    {
                        MessageBox.Show(strError, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void btnRemoveBundle_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region add actions

        /// <summary>
        /// Marks the view dirty, registers the selected repository as changed and queued for
        /// refresh, updates its summary and reloads with the last filters; any error text from the
        /// reload is discarded.
        /// </summary>
        private void RefreshRepository()
        {
            string strError = "";
            m_bDirtyFlag = true;
            ChangedRepositories.AddRepository(LoadedRepositories.SelectedRepository);
            RepositorySummaries.RefreshSummary(LoadedRepositories.SelectedRepository);
            RepositoriesToRefresh.AddRepository(LoadedRepositories.SelectedRepository);
            RefreshView(m_searchFilters, LoadedRepositories.SelectedRepository, ref strError);
        }

        /// <summary>
        /// Opens the import wizard for the selected repository and reloads only when it closes with
        /// OK.
        /// </summary>
        public void AddBundles()
        {
            ImportData impData = new ImportData();
            impData.SelectedRepository = LoadedRepositories.SelectedRepository;
            CreateRepositoryWizard.frmImportBundles frmImportBundles = new CreateRepositoryWizard.frmImportBundles(m_parent, ref impData);
            impData.Repository = LoadedRepositories.SelectedRepository;
            if (frmImportBundles.ShowDialog() == DialogResult.OK)
            {
                RefreshRepository();
            }
        }

        private void btnAddBundle_Click(object sender, EventArgs e)
        {
        }
        #endregion
           
        #region clone actions
        /// <summary>
        /// Acts only when exactly one bundle object is checked.
        /// </summary>
        public void CloneBundles()
        {
            if (m_lstSelectedBundles.Count == 1)
            {
                
                IBundle bundle = GetBundle(m_lstSelectedBundlesIds[0]);
                // The bundle list is copied before cloning so the clone can be found as the one
                // missing from this copy.
                List<IBundle> lstOldBundles = new List<IBundle>(m_lstBundles);
                frmCloneBundle frmClone = new frmCloneBundle(m_parent,bundle);
                if (frmClone.ShowDialog() == DialogResult.OK)
                {
                    string strError= "";
                    if (RepositoryOperations.CloneBundlesInRepository(new List<IBundle>() { bundle }, LoadedRepositories.SelectedRepository, ref strError))
                    {
                        RefreshRepository();
                        
                        // The clone is looked up in the bundle list that the first refresh
                        // reloaded.
                        bundle = m_lstBundles.First(b => !lstOldBundles.Exists(old => old.ID == b.ID));
                        // The new name and version chosen in the dialog are set on the clone; the
                        // selection is cleared, so the second refresh reloads the view without
                        // restoring any check marks.
                        bundle.Name = frmClone.BundleName;
                        bundle.Version = frmClone.BundleVersion;
                        m_lstSelectedBundlesIds.Clear();
                        m_lstSelectedBundles.Clear();
                        
                        RefreshRepository();
                    }
                }
                

            }
        }

        private void btnCloneBundle_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region export actions
        /// <summary>
        /// Opens the export wizard with every loaded repository and the checked bundles. Exporting
        /// to a new repository adds it to the loaded ones; exporting to an existing one refreshes
        /// that repository's summary and reloads the view for it.
        /// </summary>
        public void ExportBundles()
        {
            string strError = "";
            ExportData expData = new ExportData();
            expData.ExistingRepositories = new List<IRepository>();
            expData.ExistingRepositories.AddRange(LoadedRepositories.GetLoadedRepositoriesList());
            expData.SelectedBundles = new List<IBundle>();
            expData.SelectedBundles.AddRange(m_lstSelectedBundles);
            expData.Repository = LoadedRepositories.SelectedRepository;
            ExportBundlesWizard.frmExportBundles frmExport = new ExportBundlesWizard.frmExportBundles(m_parent, ref expData);
            if (frmExport.ShowDialog() == DialogResult.OK)
            {
                if (expData.ExportToNew)
                {
                    LoadedRepositories.AddNewRepository(expData.NewRepository);
                    toolBar.EnableDisableButtons(true);
                }
                else if (expData.ExportToExisting)
                {
                    m_bDirtyFlag = true;
                    RepositorySummaries.RefreshSummary(expData.Repository);
                    RefreshView(m_searchFilters, expData.Repository, ref strError);
                }
            }
        }

        private void btnExportBundle_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region properties actions

        private void btnBundleProperties_Click(object sender, EventArgs e)
        {
        }

        public void BundleProperties()
        {
            // Properties are only shown for a single checked bundle.
            if (m_lstSelectedBundles.Count == 1)
            {
                ShowBundleProps(m_lstSelectedBundlesIds[0]);
            }
        }

        /// <summary>
        /// Opens the properties of the row whose first selected cell was double-clicked; if that
        /// cell holds a bool, as the checkbox cells do, only the buttons are recomputed.
        /// </summary>
        private void grdBundles_DoubleClick(object sender, EventArgs e)
        {
            if (grdBundles.Rows.Count > 0)
            {
                if (grdBundles.SelectedCells != null)
                {
                    if (grdBundles.SelectedCells[0].ValueType != typeof(bool))
                    {
                        DataGridViewCell cell = grdBundles.SelectedCells[0];
                        string strBundleId = grdBundles.Rows[cell.RowIndex].Cells["BundleId"].Value.ToString();
                        ShowBundleProps(strBundleId);
                        return;
                    }
                    EnableDisableEditButtons();
                }
            }
        }

        private void ShowBundleProps(string strBundleId)
        {
            IBundle bundle = GetBundle(strBundleId);
            // The bundle goes to the dialog by reference; on OK its name and version are copied
            // back from the dialog before the reload.
            frmBundleProperties frmBundleProps = new frmBundleProperties(m_parent,ref bundle);
            if (frmBundleProps.ShowDialog() == DialogResult.OK)
            {
                bundle.Name = frmBundleProps.BundleName;
                bundle.Version = frmBundleProps.BundleVersion;
                RefreshRepository();
            }
        }
        #endregion

        #region compare actions
        /// <summary>
        /// Opens the compare dialog for the single checked bundle against the loaded repositories,
        /// and reloads afterwards only if the selected repository was marked as changed.
        /// </summary>
        public void CompareBundles()
        {
            if (m_lstSelectedBundlesIds.Count == 1)
            {
                IBundle bundle = m_lstSelectedBundles[0];
                IRepository repository = LoadedRepositories.SelectedRepository;
                frmCompareBundles frmCompareBundles = new frmCompareBundles(ref bundle, ref repository, LoadedRepositories.Repositories, m_parent);
                frmCompareBundles.ShowDialog();
                if (ChangedRepositories.IsChangedRepository(LoadedRepositories.SelectedRepository))
                {
                    RefreshRepository();
                }
            }
        }

        private void btnCompareBundles_Click(object sender, EventArgs e)
        {
        }
        #endregion

        private void grdBundles_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks in the checkbox column of a data row count; header clicks have a row
            // index of -1.
            if (e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                grdBundles.RefreshEdit();
                EnableDisableEditButtons();
            }
        }

        private void grdBundles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            if (e.RowIndex >= 0 && e.ColumnIndex == grdBundles.Columns.Count - 1)
            {
                DataGridViewCell cell = null;
                for (int i = 1; i < grdBundles.Columns.Count; i++)
                {
                    sb.Append(grdBundles.Columns[i].Name + ": ");
                    cell = grdBundles.Rows[e.RowIndex].Cells[i];
                    sb.Append(cell.Value.ToString() + "\r\n");
                }

                grdBundles.Rows[e.RowIndex].Cells[1].ToolTipText = sb.ToString();
            }
        }
    }
}
