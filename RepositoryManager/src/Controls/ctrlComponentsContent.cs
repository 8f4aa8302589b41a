/*
 * Shows the components of the selected repository in a grid, lets the user narrow them by bundle
 * through a drop-down, and lets the user tick rows to add, remove, clone, export or inspect
 * components. RefreshView is the hub. The drop-down handler, RefreshRepository and outside callers
 * go through it. It queries again only when the filter text changed or the dirty flag is set;
 * otherwise it only reapplies ticks. Ticked rows are tracked by their "File Name" text in
 * m_lstSelectedComponentIds, which outlives reloads and sorts, and GetComponent maps those names
 * back to objects in m_lstComponents. After refreshes and tick changes, EnableDisableEditButtons
 * turns the tick count and the read-only state into a button bit mask for the host form, while
 * imports run on a BackgroundWorker behind a modal wait window.
 */
namespace RepositoryManager.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using RepositoryManager.Utilities;
    using Interfaces.Applications.Objects;
    using System.Text;
    using RepositoryManager.Utilities.Filters;

    /// <summary>
    /// The drop-down entries carry a Value that is an IBundle, a List&lt;IBundle&gt; or an
    /// eCurrentSelection; most methods below branch on which of the three the current entry holds.
    /// </summary>
    public class ctrlComponentsContent : UserControl
    {

        /// <summary>
        /// Raised when the bundle selection is changed.
        /// </summary>
        public event BundleSelectionChangedDelegate BundleSelectionChanged;

        /// <summary>
        /// flag to be set when repository object has changed
        /// </summary>
        private bool m_bDirtyFlag;

        /// <summary>
        /// string resulting from approved search
        /// </summary>
        private string m_strSearch;
        /// <summary>
        /// Filled by reference during an import; AddComponents clears it first and treats any text
        /// left in it as the list of files that were not imported.
        /// </summary>
        private string m_strMessage = "";
        /// <summary>
        /// approved filters
        /// </summary>
        private SearchFilters m_searchFilters;

        /// <summary>
        /// all bundles in repository
        /// </summary>
        private List<IBundle> m_lstAllBundles;

        /// <summary>
        /// bundles selected for compilation
        /// </summary>
        private List<IBundle> m_lstSelectedBundles;

        /// <summary>
        /// broad list of components (from filter)
        /// </summary>
        private List<IComponent> m_lstComponents;

        /// <summary>
        /// Datagrid view header cell
        /// </summary>
        private DatagridViewCheckBoxHeaderCell cbHeader;

        /// <summary>
        /// While true, SetSelectedRows ticks every row instead of restoring single ticks; set from
        /// the header check box, cleared when any row is unticked and by DeselectAll.
        /// </summary>
        private bool m_bCheckAll;

        /// <summary>
        /// File Name texts of ticked rows in the order they were ticked; kept across reloads so
        /// ticks can be restored, pruned of names no longer found in the grid, and
        /// ComponentProperties reads its last entry.
        /// </summary>
        private List<string> m_lstSelectedComponentIds;

        /// <summary>
        /// Host form: owner of the dialogs opened here and receiver of the button mask from
        /// EnableDisableEditButtons.
        /// </summary>
        private frmRepositoryManager m_parent;

        /// <summary>
        /// Result of Utility.CheckRepoTreatedAsReadOnly for the repository last passed to
        /// RefreshView; while true, EnableDisableEditButtons never offers Add or Remove.
        /// </summary>
        private bool m_bFtpTorritixCom;

        /// <summary>
        /// Modal wait dialog for the running import; the worker thread hands it back with the
        /// import result to Utility.CloseWaitWindow through Invoke.
        /// </summary>
        private PleaseWait waitWindow;

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Label lblRepository;
        private Panel panel3;
        private Label lblComponents;
        private Panel panel4;
        private DataGridView grdComponents;
        private Label lblSelectBundle;
        private ComboBox lbBundles;
        private GroupBox groupBox1;
        private RepositoryManager.Toolbar.ctrlToolbar toolBar;
        private OpenFileDialog dlgOpenFile;
        private System.ComponentModel.BackgroundWorker waitWorker;

        /// <summary>
        /// Constructor for ctrlComponentsContent
        /// </summary>
        /// 
        /// <param name="parent">
        /// main form hosting this control
        /// </param>
        public ctrlComponentsContent(frmRepositoryManager parent)
        {
            // InitializeComponent wires the grid, drop-down and worker events to the handlers
            // below, so the controls must exist before any field here is used by them.
            this.InitializeComponent();
            // Dirty from the start so the first RefreshView loads data.
            this.m_bDirtyFlag = true;
            this.m_lstAllBundles = new List<IBundle>();
            this.m_lstComponents = new List<IComponent>();
            this.m_lstSelectedComponentIds = new List<string>();
            this.m_lstSelectedBundles = new List<IBundle>();
            this.m_strSearch = "";
            this.m_bCheckAll = false;
            this.m_parent = parent;
            m_bFtpTorritixCom = false;

        }

        /// <summary>
        /// sets the data to be displayed on the form
        /// </summary>
        public void SetData(DataSet dataSet)
        {
            // A null DataSet or one with no tables leaves the grid as it was.
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                // Clearing the source first makes the grid rebind from scratch even when it is
                // handed the same table again.
                this.grdComponents.DataSource = null;
                this.grdComponents.DataSource = dataSet.Tables[0];
            }
        }

        /// <summary>
        /// check to see if we are switching to a different list of bundles
        /// </summary>
        private bool CheckNewBundles(List<IBundle> lstBundles)
        {
            // Reports a change when the counts differ or the repository has exactly one bundle;
            // for example, selected {A, B} against new {A} differs in count and returns true.
            if (lstBundles.Count != this.m_lstSelectedBundles.Count || this.m_lstAllBundles.Count == 1)
            {
                return true;
            }
            else if (lstBundles.Count == 0)
            {
                // Reached only when the counts already match, so both lists are empty here and an
                // empty-to-empty switch still counts as new.
                return true;
            }
            else
            {
                // Same non-zero count: any previously selected bundle missing from the new list
                // marks a change, so {A, B} against {A, C} returns true at B.
                foreach (IBundle bnd in this.m_lstSelectedBundles)
                {
                    if (!lstBundles.Contains(bnd))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// populate the bundle list control
        /// </summary>
        private void SetBundlesInListControl(List<IBundle> lstBundles)
        {
            // The list is rebuilt from nothing on each call, so the previous selection in the
            // drop-down is lost until SetSelectedBundles picks one.
            this.lbBundles.Items.Clear();

            ListItem item = null;

            // A repository with no bundles but with unassigned components gets just this one
            // entry, which SetSelectedBundles then picks as index 0.
            if (lstBundles.Count == 0 && RepositorySummaries.SelectedRepositorySummary.UnAssignedComponents && RepositorySummaries.SelectedRepositorySummary.NumBundles == 0)
            {
                item = new ListItem("UnAssigned Components", eCurrentSelection.UNASSIGNED);
                this.lbBundles.Items.Add(item);
                return;
            }

            // Otherwise the order is fixed: All, then UnAssigned when present, then Selected
            // Bundles, then one entry per bundle; SetSelectedBundles picks index 1 or 2 based on
            // this order.
            item = new ListItem("All Components", eCurrentSelection.ALL);
            this.lbBundles.Items.Add(item);

            if (RepositorySummaries.SelectedRepositorySummary.UnAssignedComponents)
            {
                item = new ListItem("UnAssigned Components", eCurrentSelection.UNASSIGNED);
                this.lbBundles.Items.Add(item);
            }

            // A copy, so the Selected Bundles entry keeps the selection as it was now even after
            // m_lstSelectedBundles is cleared and refilled.
            List<IBundle> lstNew = new List<IBundle>();

            lstNew.AddRange(this.m_lstSelectedBundles);

            item = new ListItem("Selected Bundles", lstNew);
            this.lbBundles.Items.Add(item);

            // Bundle names are the display text; SetSelectedBundles finds a single bundle's entry
            // by comparing this text.
            foreach (IBundle bundle in this.m_lstAllBundles)
            {
                item = new ListItem(bundle.Name, bundle);
                this.lbBundles.Items.Add(item);
            }
        }
        /// <summary>
        /// Inserts the UnAssigned entry at index 1, just after All, when the repository now has
        /// unassigned components and the list holds more than one entry; Contains uses ListItem's
        /// own equality to avoid a second copy.
        /// </summary>
        private void AddUnAssignedOption()
        {
            if(this.lbBundles.Items.Count > 1 && RepositorySummaries.SelectedRepositorySummary.UnAssignedComponents)
            {
                ListItem item = new ListItem("UnAssigned Components", eCurrentSelection.UNASSIGNED);
                if (!this.lbBundles.Items.Contains(item))
                {
                    this.lbBundles.Items.Insert(1, item);
                }
            }
        }

        /// <summary>
        /// Returns false only when a query produced no DataSet, with strError carrying the message
        /// from the data call; the finally block runs on every path, exceptions included, so
        /// toolbar, read-only flag and edit buttons follow the repository passed in.
        /// </summary>
        public bool RefreshView(SearchFilters filters, 
                                List<IBundle> lstBundles, 
                                IRepository repository, 
                                ref string strError)
        {
            try
            {
                // Runs first so an UnAssigned entry that appeared since the drop-down was built
                // exists before the current entry is read.
                AddUnAssignedOption();

                // A clean view is still forced to query again when the repository is queued in
                // RepositoriesToRefresh.
                if (!this.m_bDirtyFlag)
                {
                    this.m_bDirtyFlag = RepositoriesToRefresh.DoRefresh(LoadedRepositories.SelectedRepository);
                }

                List<IBundle> lstSelBundles = new List<IBundle>();

                // Null means keep the stored selection; the drop-down handler passes an empty
                // list, not null, for All and UnAssigned.
                if (lstBundles != null)
                {
                    lstSelBundles.AddRange(lstBundles);
                }
                else
                {
                    lstSelBundles.AddRange(this.m_lstSelectedBundles);
                }

                // Query only when the filters render to a different string or the view is dirty;
                // otherwise fall through to reapplying ticks.
                if (this.m_strSearch != filters.ToString() || this.m_bDirtyFlag)
                {
                    DataSet dataSet = new DataSet();

                    // The current drop-down entry, together with the number of bundles, decides
                    // which query runs.
                    ListItem item = (ListItem)this.lbBundles.SelectedItem;

                    // One bundle under a bundle entry queries that bundle; the Selected Bundles
                    // entry with members queries those; an empty Selected Bundles entry queries
                    // every bundle of the repository, e.g. 0 selected under that entry loads from
                    // all of m_lstAllBundles; anything else is All or UnAssigned.
                    if (lstSelBundles.Count == 1 && item.Value is IBundle)
                    {
                        dataSet = ComponentOperations.GetComponentsData(filters, lstSelBundles, ref this.m_lstComponents, ref strError);
                    }
                    else if (lstSelBundles.Count >= 1 && item.Value is List<IBundle>)
                    {
                        dataSet = ComponentOperations.GetComponentsData(filters, lstSelBundles, ref this.m_lstComponents, ref strError);
                    }
                    else if (lstSelBundles.Count == 0 && item.Value is List<IBundle>)
                    {
                        dataSet = ComponentOperations.GetComponentsData(filters, this.m_lstAllBundles, ref this.m_lstComponents, ref strError);
                    }
                    else
                    {
                        // All and UnAssigned query the repository itself; UnAssigned passes the
                        // extra true argument to the overload.
                        eCurrentSelection sel = (eCurrentSelection)item.Value;
                        if (sel == eCurrentSelection.UNASSIGNED)
                        {
                            dataSet = ComponentOperations.GetComponentsData(filters, repository, ref this.m_lstComponents, true, ref strError);
                        }
                        else
                        {
                            dataSet = ComponentOperations.GetComponentsData(filters, repository, ref this.m_lstComponents, ref strError);
                        }
                    }

                    // Remembered so the next call with the same filters and a clean flag skips the
                    // query.
                    this.m_strSearch = filters.ToString();

                    //if dirty flag, then new repo
                    if (m_bDirtyFlag)
                    {
                        // The repository name in the header is rewritten only on dirty reloads.
                        lblRepository.Text = string.Format("{0}: Components ", Utility.GetRepositoryName(repository));
                    }

                    this.m_bDirtyFlag = false;

                    if (dataSet != null)
                    {
                        // Table 0 is bound directly; SetCheckBoxColumn is skipped when the table
                        // has no rows.
                        this.grdComponents.DataSource = dataSet.Tables[0];

                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            this.SetCheckBoxColumn();
                        }
                        // Widths are worked out after the check-box column is inserted, because
                        // each column's share divides the grid width by the column count.
                        this.SetColumnWidths();


                        // Ticks are restored last, once the rows and the Selected column exist.
                        this.SetSelectedRows();
                        return true;
                    }
                    return false;
                }
                else
                {
                    this.SetSelectedRows();
                    return true;
                }
            }
            finally
            {
                this.toolBar.EnableDisableButtons(ChangedRepositories.IsChangedRepository(repository));
                // Read before EnableDisableEditButtons, which decides Add and Remove from it.
                m_bFtpTorritixCom = Utility.CheckRepoTreatedAsReadOnly(repository);
                EnableDisableEditButtons();
            }
        }

        /// <summary>
        /// gets the data displayed on the form
        /// </summary>
        public DataSet GetData()
        {
            // Returns a copy of the bound table in a new DataSet so callers can change it without
            // touching the grid; the cast expects the DataTable that SetData and RefreshView bind.
            if (this.grdComponents.DataSource != null)
            {
                return new DataSet
                {
                    Tables = { ((DataTable)this.grdComponents.DataSource).Copy() }
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// gets the components currently displayed in grid
        /// </summary>
        /// 
        /// <returns cref="List">
        /// list of components
        /// </returns>
        public List<IComponent> Components
        {
            // The live list from the last query, not a copy.
            get { return m_lstComponents; }
        }

        /// <summary>
        /// gets and sets the bundles associated with repository
        /// </summary>
        /// 
        public List<IBundle> Bundles
        {
            set
            {
                // Null is turned into an empty list so other members can iterate without a null
                // check.
                if (value == null)
                {
                    m_lstAllBundles = new List<IBundle>();
                }
                else
                {
                    m_lstAllBundles = value;
                }
            }

            get { return m_lstAllBundles; }
        }

        /// <summary>
        /// sets the currently selected bundles
        /// </summary>
        public void SetSelectedBundles(List<IBundle> lstBundles)
        {
            // Clears and refills the stored list in place, then rebuilds the drop-down from it;
            // AddRange throws on a null list, so lstBundles must not be null here.
            this.m_lstSelectedBundles.Clear();
            this.m_lstSelectedBundles.AddRange(lstBundles);
            this.SetBundlesInListControl(lstBundles);

            if (lstBundles != null && this.lbBundles.Items.Count > 0)
            {
                // Picking an index that differs from the current one raises SelectedIndexChanged,
                // which refreshes the grid. With no bundles and a single entry, that entry is
                // picked; one bundle picks the entry whose text equals its name, the last match
                // winning; several bundles pick Selected Bundles; anything else picks All.
                if (lstBundles.Count == 0 && this.lbBundles.Items.Count == 1)
                {
                    this.lbBundles.SelectedIndex = 0;
                }
                else if (lstBundles.Count == 1)
                {
                    IBundle bundle = lstBundles[0];

                    for (int i = 0; i < this.lbBundles.Items.Count; i++)
                    {
                        ListItem item = (ListItem)this.lbBundles.Items[i];
                        if (item.Text == bundle.Name)
                        {
                            this.lbBundles.SelectedIndex = i;
                        }
                    }
                }
                else if (lstBundles.Count > 1)
                {
                    // Selected Bundles sits at index 2 when UnAssigned occupies index 1, otherwise
                    // at index 1.
                    if (RepositorySummaries.SelectedRepositorySummary.UnAssignedComponents)
                    {
                        this.lbBundles.SelectedIndex = 2;
                    }
                    else
                    {
                        this.lbBundles.SelectedIndex = 1;
                    }
                }
                else
                {
                    this.lbBundles.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// All and UnAssigned entries yield a new empty list; any bundle entry yields the stored
        /// selection list itself.
        /// </summary>
        public List<IBundle> GetSelectedBundles()
        {
            ListItem item = (ListItem)this.lbBundles.SelectedItem;

            if (item.Value is eCurrentSelection)
            {
                return new List<IBundle>();
            }
            else
            {
                return this.m_lstSelectedBundles;
            }
        }

        /// <summary>
        /// Reads ticks from the grid cells rather than from m_lstSelectedComponentIds; each ticked
        /// row's File Name goes through GetComponent, and rows with an empty tick cell or no
        /// matching component are skipped.
        /// </summary>
        public List<IComponent> GetSelectedComponents()
        {
            List<IComponent> lstComponents = new List<IComponent>();

            foreach (DataGridViewRow dgvr in this.grdComponents.Rows)
            {
                bool bSelected = false;

                if (dgvr.Cells["Selected"].Value != null)
                {
                    bSelected = (bool)dgvr.Cells["Selected"].Value;

                    if (bSelected)
                    {
                        string strFileName = dgvr.Cells["File Name"].Value.ToString();
                        IComponent itemComponent = this.GetComponent(strFileName);

                        if (itemComponent != null)
                        {
                            lstComponents.Add(itemComponent);
                        }
                    }
                }
            }

            return lstComponents;
        }

        /// <summary>
        /// setter for approved filters
        /// </summary>
        public SearchFilters SearchFilters
        {
            // Null is ignored, so the previous filters stay in force.
            set
            {
                if (value != null)
                {
                    this.m_searchFilters = value;
                }
            }
        }

        /// <summary>
        /// gets or sets the dirty flag for refreshing
        /// </summary>
        public bool DirtyFlag
        {
            get { return this.m_bDirtyFlag; }
            set { this.m_bDirtyFlag = value; }
        }

        /// <summary>
        /// Every change of entry forces a query by setting the dirty flag, then passes RefreshView
        /// the bundles the entry stands for; a failed refresh shows strError in a message box.
        /// </summary>
        private void lstBundles_SelectedIndexChanged(object sender, EventArgs e)
        {            
            string strError = "";

            if (this.lbBundles.SelectedItem != null)
            {
                ListItem itemSelected = (ListItem)this.lbBundles.SelectedItem;
                List<IBundle> lstNewSelection = new List<IBundle>();

                this.m_bDirtyFlag = true;

                // A single bundle entry becomes a one-item list; the Selected Bundles entry
                // contributes a copy of its stored list.
                if (itemSelected.Value is IBundle)
                {
                    lstNewSelection.Add((IBundle)itemSelected.Value);

                    if (!this.RefreshView(this.m_searchFilters,
                                         lstNewSelection,
                                         LoadedRepositories.SelectedRepository,
                                         ref strError))
                    {
                        MessageBox.Show(strError);
                    }
                }
                else if (itemSelected.Value is List<IBundle>)
                {
                    lstNewSelection.AddRange((List<IBundle>)itemSelected.Value);

                    if (!this.RefreshView(this.m_searchFilters,
                                          lstNewSelection,
                                         LoadedRepositories.SelectedRepository,
                                          ref strError))
                    {
                        MessageBox.Show(strError);
                    }
                }
                else if (itemSelected.Value is eCurrentSelection)
                {
                    // All and UnAssigned leave lstNewSelection empty; RefreshView then picks the
                    // repository query from the entry itself.
                    if (!this.RefreshView(this.m_searchFilters,
                                         lstNewSelection,
                                         LoadedRepositories.SelectedRepository,
                                          ref strError))
                    {
                        MessageBox.Show(strError);
                    }
                }

                // Only bundle entries replace the stored selection; All and UnAssigned leave it as
                // it was.
                if (!(itemSelected.Value is eCurrentSelection))
                {
                    this.m_lstSelectedBundles.Clear();
                    this.m_lstSelectedBundles.AddRange(lstNewSelection);
                }

                // Listeners are told even for All and UnAssigned, with an empty list.
                if (this.BundleSelectionChanged != null)
                {
                    this.BundleSelectionChanged(lstNewSelection);
                }
            }
        }

        /// <summary>
        /// Runs after each reload, after each unchanged refresh and after sorting, because the
        /// check-box column is not part of the bound data.
        /// </summary>
        private void SetSelectedRows()
        {
            if (this.m_bCheckAll)
            {
                foreach (DataGridViewRow dgvr in this.grdComponents.Rows)
                {
                    if (this.grdComponents.Columns["Selected"] != null)
                    {
                        // Cell 0 is taken as the Selected cell, since SetCheckBoxColumn inserts
                        // that column at index 0.
                        dgvr.Cells[0].Value = m_bCheckAll;
                    }
                }
            }
            else
            {
                // Walks backwards so RemoveAt does not shift entries still to be visited; names
                // with no matching row, such as rows filtered out by the new query, are dropped
                // from the selection.
                for (int i = this.m_lstSelectedComponentIds.Count - 1; i >= 0; i--)
                {
                    if (!this.SetSelectedRow(this.m_lstSelectedComponentIds[i]))
                    {
                        this.m_lstSelectedComponentIds.RemoveAt(i);
                    }
                }
            }
            // Makes a check box in edit mode show the value just set rather than its pending edit.
            this.grdComponents.RefreshEdit();

        }

        /// <summary>
        /// Ticks the first row whose File Name text equals strBundleId and reports whether one was
        /// found; setting the value raises CellValueChanged, whose Contains check keeps the name
        /// from being stored twice.
        /// </summary>
        private bool SetSelectedRow(string strBundleId)
        {
            for (int i = 0; i < this.grdComponents.Rows.Count; i++)
            {
                if (grdComponents.Rows[i].Cells["File Name"].Value != null &&
                    this.grdComponents.Rows[i].Cells["File Name"].Value.ToString() == strBundleId)
                {
                    if (this.grdComponents.Rows[i].Cells["Selected"] != null)
                    {
                        this.grdComponents.Rows[i].Cells["Selected"].Value = true;
                    }

                    return true;
                }
            }

            return false;
        }

        private void grdComponents_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Only the first entry of SelectedRows is deselected each time rows are added.
            if (this.grdComponents.SelectedRows.Count > 0)
            {
                this.grdComponents.SelectedRows[0].Selected = false;
            }
        }

        /// <summary>
        /// Shares the grid width: File Name gets 1.5 shares, other columns 1/1.2 of a share,
        /// Category Description is hidden and Description takes the rest less 58 pixels. E.g. width
        /// 750 with 6 columns gives a share of 150, File Name 225, three others 125 each, and
        /// Description 750 - (225 + 375 + 58) = 92.
        /// </summary>
        private void SetColumnWidths()
        {
            if (this.grdComponents.Columns.Count > 0)
            {
                int intWidth = this.grdComponents.Width;
                int intColWidth = intWidth / (grdComponents.Columns.Count - 1);
                int intCurrentWidth = 0;

                foreach (DataGridViewColumn col in this.grdComponents.Columns)
                {
                    // Every column is made read-only here; the Selected column is reopened at the
                    // end so only the check boxes stay editable.
                    col.ReadOnly = true;

                    if (col.Name == "File Name")
                    {
                        col.Width = (int)(intColWidth * 1.5);
                        intCurrentWidth += col.Width;
                    }
                    else if (col.Name == "Category Description")
                    {
                        col.Visible = false;
                    }
                    else if (col.Name != "Description")
                    {
                        col.Width = (int)(intColWidth / 1.2);
                        intCurrentWidth += col.Width;
                    }
                }

                if (this.grdComponents.Columns["Description"] != null)
                {
                    this.grdComponents.Columns["Description"].Width = this.grdComponents.Width - (intCurrentWidth + 58);
                }
            }

            if (this.grdComponents.Columns["Selected"] != null)
            {
                this.grdComponents.Columns["Selected"].ReadOnly = false;
            }
        }

        /// <summary>
        /// Inserts the Selected check-box column once, at index 0, with a custom header cell whose
        /// click ticks or unticks every row; later calls only make column 0 editable again.
        /// </summary>
        private void SetCheckBoxColumn()
        {
            if (this.grdComponents.Columns["Selected"] == null)
            {
                DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn();
                col.HeaderText = "";
                col.Name = "Selected";
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                col.FlatStyle = FlatStyle.Standard;
                col.ReadOnly = false;

                cbHeader = new DatagridViewCheckBoxHeaderCell();
                // DeselectAll detaches and reattaches this handler while it resets the header.
                cbHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(cbHeader_OnCheckBoxClicked);
                cbHeader.Value = "";

                col.HeaderCell = cbHeader;

                col.HeaderCell.Value = true;

                this.grdComponents.Columns.Insert(0, col);
            }
            else
            {
                grdComponents.Columns[0].ReadOnly = false;
            }
        }

        /// <summary>
        /// Invoked when CheckBox header in datagrid is clicked
        /// </summary>
        /// <param name="state">True/False</param>
        private void cbHeader_OnCheckBoxClicked(bool state)
        {
            // Remembering the state lets SetSelectedRows keep every row ticked after a reload or
            // sort; each cell write also raises CellValueChanged, which updates the saved names.
            m_bCheckAll = state;
            foreach (DataGridViewRow dgvrow in grdComponents.Rows)
            {
                dgvrow.Cells[0].Value = state;                
            }
            grdComponents.RefreshEdit();
        }

        private void grdComponents_Resize(object sender, EventArgs e)
        {
            // The grid width changed, so the column shares are worked out again.
            this.SetColumnWidths();

            if (this.grdComponents.Columns["Selected"] != null)
            {
                this.grdComponents.Columns["Selected"].ReadOnly = false;
            }
        }

        /// <summary>
        /// Keeps m_lstSelectedComponentIds in step with ticks: a tick adds the row's File Name
        /// once, an untick removes it and turns off check-all. Cells of other columns give null
        /// from the as-cast and are ignored; ticks set in code raise this handler too, so
        /// SetSelectedRows and the header click feed the list.
        /// </summary>
        private void grdComponents_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if(grdComponents.Columns["Selected"] != null)
            {
                DataGridViewCheckBoxCell cb = grdComponents.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;

                if (cb != null && cb.Value != null)
                {
                    bool bSelected = (bool)cb.Value;

                    if (bSelected)
                    {
                        if (!this.m_lstSelectedComponentIds.Contains(this.grdComponents.Rows[e.RowIndex].Cells["File Name"].Value.ToString()))
                        {
                            this.m_lstSelectedComponentIds.Add(this.grdComponents.Rows[e.RowIndex].Cells["File Name"].Value.ToString());
                        }
                    }
                    else
                    {
                        this.m_bCheckAll = false;
                        this.m_lstSelectedComponentIds.Remove(this.grdComponents.Rows[e.RowIndex].Cells["File Name"].Value.ToString());
                    }
                }
            }

            // Buttons are worked out again after every cell value change, ticked or not.
            EnableDisableEditButtons();
        }

        /// <summary>
        /// Linear search on exact FileName; the first match is returned, and null when the name is
        /// not in the last loaded list.
        /// </summary>
        public IComponent GetComponent(string strFileName)
        {
            foreach (IComponent cmp in this.m_lstComponents)
            {
                if (cmp.FileName == strFileName)
                {
                    return cmp;
                }

            }
            return null;
        }

       /// <summary>
       /// Keep all items selected after a sort
       /// </summary>
        private void grdComponents_Sorted(object sender, EventArgs e)
        {
            // Reapplies ticks from the saved names after the row order changes.
            this.SetSelectedRows();
        }

        private void grdComponents_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Reopens column 0 for editing on each content click, as SetColumnWidths may have made
            // it read-only.
            grdComponents.Columns[0].ReadOnly = false;
        }

        /// <summary>
        /// Detaches both handlers while the header is reset, so the reset fires neither the tick
        /// bookkeeping nor the tick-all logic, then reattaches them; cbHeader must already exist,
        /// which needs SetCheckBoxColumn to have run.
        /// </summary>
        private void DeselectAll()
        {
            grdComponents.CellValueChanged -= new DataGridViewCellEventHandler(grdComponents_CellValueChanged);
            cbHeader.OnCheckBoxClicked -= new CheckBoxClickedHandler(cbHeader_OnCheckBoxClicked);
            m_bCheckAll = false;
            if (grdComponents.Columns.Contains("Selected"))
            {
                grdComponents.Columns["Selected"].HeaderCell.Value = false;
                cbHeader.Value = false;
                cbHeader.Selected = false;
            }
            cbHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(cbHeader_OnCheckBoxClicked);
            grdComponents.CellValueChanged += new DataGridViewCellEventHandler(grdComponents_CellValueChanged);

        }

        public void RemoveComponents()
        {
            // The components come from the ticked grid cells, not from the saved names.
            List<IComponent> components = GetSelectedComponents();

            bool bSuccess = false;
            string strError = "";

            if (components.Count > 0)
            {
                DialogResult dr = MessageBox.Show("Do you want to remove the selected component(s)?", "Confirm Remove", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // The current entry decides the scope: a bundle entry removes from that
                    // bundle, Selected Bundles from every bundle in its list, and All or
                    // UnAssigned from the repository itself.
                    ListItem selItem = (ListItem)this.lbBundles.SelectedItem;

                    if (selItem.Value is IBundle)
                    {
                        List<IBundle> selectedBundles = new List<IBundle>();
                        selectedBundles.Add(selItem.Value as IBundle);

                        if (BundleOperations.RemoveComponentsFromBundles(components,
                                                                         selectedBundles,
                                                                         ref strError))
                        {
                            bSuccess = true;
                        }
                    }
                    else if (selItem.Value is List<IBundle>)
                    {
                        if (BundleOperations.RemoveComponentsFromBundles(components,
                                                                         selItem.Value as List<IBundle>,
                                                                         ref strError))
                        {
                            bSuccess = true;
                        }
                    }
                    else if (RepositoryOperations.RemoveComponentsFromRepository(components,
                                                                                 LoadedRepositories.SelectedRepository,
                                                                                 ref strError))
                    {
                        bSuccess = true;
                    }

                    // On success the saved names and the header are cleared before the reload, so
                    // no removed component is ticked again; on failure strError is shown.
                    if (bSuccess)
                    {
                        this.m_lstSelectedComponentIds.Clear();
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

        /// <summary>
        /// Marks the repository changed, refreshes its summary and queues it for refresh before
        /// reloading, so RefreshView, via AddUnAssignedOption, reads the updated summary; the dirty
        /// flag forces a query even with unchanged filters.
        /// </summary>
        private void RefreshRepository()
        {
            string strError = "";
            m_bDirtyFlag = true;
            ChangedRepositories.AddRepository(LoadedRepositories.SelectedRepository);
            RepositorySummaries.RefreshSummary(LoadedRepositories.SelectedRepository);
            RepositoriesToRefresh.AddRepository(LoadedRepositories.SelectedRepository);
            this.RefreshView(m_searchFilters, m_lstSelectedBundles, LoadedRepositories.SelectedRepository, ref strError);
        }
        
        private void btnCloneBundle_Click(object sender, EventArgs e)
        {
            // Cloning needs exactly one saved name, matching the rule EnableDisableEditButtons
            // uses for Clone; the grid is reloaded only on success.
            if (this.m_lstSelectedComponentIds.Count == 1)
            {
                IComponent component = this.GetComponent(this.m_lstSelectedComponentIds[0]);

                string strError = "";

                if (RepositoryOperations.CloneComponentInRepository(component, LoadedRepositories.SelectedRepository, "", "", ref strError))
                {
                    this.RefreshRepository();
                }
            }
        }

        public void ExportComponents()
        {
            // Components are collected from the saved names; names with no loaded component are
            // skipped.
            if (this.m_lstSelectedComponentIds.Count > 0)
            {

                ExportData data = new ExportData();
                data.Repository = LoadedRepositories.SelectedRepository;

                foreach (string componentId in this.m_lstSelectedComponentIds)
                {
                    IComponent component = this.GetComponent(componentId);

                    if (component != null)
                    {
                        data.SelectedComponents.Add(component);
                    }
                }
                // ExportData goes to the wizard by ref, and its flags are read back once the
                // dialog returns OK.
                ExportComponentsWizard.frmExportComponents frm = new ExportComponentsWizard.frmExportComponents(m_parent, 
                                                                                                                ref data);

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // A new repository is registered and the toolbar enabled; when neither export
                    // flag is set, the current repository is reloaded.
                    if (data.ExportToNew)
                    {
                        LoadedRepositories.AddNewRepository(data.NewRepository);
                        this.toolBar.EnableDisableButtons(true);
                    }
                    else if (data.ExportToExisting)
                    {

                    }
                    else
                    {
                        this.RefreshRepository();
                    }
                }
            }
        }

        private void btnExportBundle_Click(object sender, EventArgs e)
        {
            
        }

        public void ComponentProperties()
        {
            string strFileName = "";
            if (this.m_lstSelectedComponentIds.Count > 0)
            {
                // Uses the most recently ticked name, the last entry in the list.
                strFileName = this.m_lstSelectedComponentIds[this.m_lstSelectedComponentIds.Count - 1];
                ShowComponentProps(strFileName);
            }
        }

        private void btnBundleProperties_Click(object sender, EventArgs e)
        {

        }

        private void grdComponents_DoubleClick(object sender, EventArgs e)
        {
            if (this.grdComponents.Rows.Count > 0)
            {
                // The first selected cell's row is opened unless that cell holds a bool, i.e. a
                // check-box cell, in which case only the buttons are worked out again.
                if (this.grdComponents.SelectedCells.Count > 0 && this.grdComponents.SelectedCells[0].ValueType != typeof(bool))
                {
                    DataGridViewCell dgvc = grdComponents.SelectedCells[0];
                    string strFileName = this.grdComponents.Rows[dgvc.RowIndex].Cells["File Name"].Value.ToString();
                    ShowComponentProps(strFileName);
                }
                else
                {
                    EnableDisableEditButtons();
                }
            }
        }

        /// <summary>
        /// Loads the component's details before opening the modal properties dialog; a name with no
        /// loaded component does nothing, and a load failure shows strError.
        /// </summary>
        private void ShowComponentProps(string strFileName)
        {
            IComponent bnd = null;
            bnd = this.GetComponent(strFileName);

            if (bnd != null)
            {
                ComponentInformation cmpInfo = new ComponentInformation(bnd);

                string strError = "";

                if (cmpInfo.LoadComponentInfo(ref strError))
                {
                    frmComponentProperties dlgComponentProps = new frmComponentProperties(this.m_parent, cmpInfo);
                    dlgComponentProps.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Error Loading Component Properties: " + strError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        //
        // Compare Bundles
        //
        private void btnCompareBundles_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Command Not Implemented Yet.", "Under Construction", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds the eActionButtons bit mask for the host form from the read-only flag and the
        /// number of saved names. Writable: Add always, Remove and Properties with one or more
        /// ticks, Clone with exactly one. Read-only: no Add or Remove, Properties with one or more
        /// ticks, Clone with exactly one. E.g. writable with 2 ticks gives Add | Remove |
        /// Properties.
        /// </summary>
        private void EnableDisableEditButtons()
        {
            int iButtons = 0;

            bool bEnableAdd = !m_bFtpTorritixCom;
            bool bEnableRemove = !m_bFtpTorritixCom;
            bool bEnableClone = false;
            bool bEnableProps = false;

            // The four branches cover every pairing of the read-only flag with a zero or non-zero
            // count, so each flag is settled before the mask is built.
            if (!m_bFtpTorritixCom && m_lstSelectedComponentIds.Count > 0)
            {
                bEnableRemove = true;
                bEnableProps = true;

                if (m_lstSelectedComponentIds.Count == 1)
                    bEnableClone = true; 
                   
                else
                    bEnableClone = false;

            }
            else if (!m_bFtpTorritixCom && m_lstSelectedComponentIds.Count == 0)
            {
                bEnableRemove = false;
                bEnableClone = false;
                bEnableProps = false;
            }
            else if (m_bFtpTorritixCom && m_lstSelectedComponentIds.Count > 0)
            {
                if (m_lstSelectedComponentIds.Count == 1)
                    bEnableClone = true; 
                else        
                    bEnableClone = false;

                bEnableProps = true;

            }
            else if (m_bFtpTorritixCom && m_lstSelectedComponentIds.Count == 0)
            {
                bEnableClone = false;
                bEnableProps = false;
            }

            if (bEnableAdd)
            {
                iButtons |= (int)eActionButtons.Add;
            }

            if (bEnableRemove)
            {
                iButtons |= (int)eActionButtons.Remove;
            }

            if (bEnableClone)
            {
                iButtons |= (int)eActionButtons.Clone;
            }

            if (bEnableProps)
	        {
                iButtons |= (int)eActionButtons.Properties;		
	        }

            m_parent.EnableComponentsButtons(iButtons);
        }

        /// <summary>
        /// Starts the import on waitWorker before ShowDialog, which blocks until the worker closes
        /// the wait window through Invoke; the DialogResult set at that point decides which message
        /// is shown.
        /// </summary>
        public void AddComponents()
        {
            m_strMessage = "";
            if (dlgOpenFile.ShowDialog() == DialogResult.OK)
            {
                waitWindow = new PleaseWait(m_parent);
                waitWorker.RunWorkerAsync(waitWindow);
                DialogResult dr = waitWindow.ShowDialog();
                
                if (dr == DialogResult.OK)
                {
                    // An empty message means a clean import; otherwise its text lists the files
                    // that were skipped.
                    if (string.IsNullOrEmpty(m_strMessage))
                    {
                        MessageBox.Show("DUP File(s) Imported.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        string msg = String.Format("DUP File(s) Imported with warnings!\r\n\r\nFollowing files are not imported,\r\n{0} ", m_strMessage);
                        MessageBox.Show(msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // The reload comes first so the refreshed summary decides whether the
                    // UnAssigned entry is added.
                    RefreshRepository();
                    AddUnAssignedOption();
                }
                else
                {
                    MessageBox.Show("Failed to Import selected DUP File(s).", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
        }
        private void btnAddComponent_Click(object sender, EventArgs e)
        {
        }
       
        /// <summary>
        /// Runs on the worker thread; it reads the dialog's FileNames and writes m_strMessage,
        /// which AddComponents reads only after the wait dialog has closed.
        /// </summary>
        private bool ImportComponents()
        {
            IRepository repo = LoadedRepositories.SelectedRepository;
            return RepositoryOperations.ImportComponentToRepository(ref repo, dlgOpenFile.FileNames, ref m_strMessage);
        }
        private void waitWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool bSuccess = ImportComponents();
            WaitWindowCloseDelegate d = new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            // Invoke runs the close on the UI thread that owns the wait window and waits for it to
            // finish before the worker ends.
            this.Invoke(d, waitWindow, bSuccess);
        }

        private void grdComponents_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            // When the last column's cell of a row is formatted, builds one "Name: value" line per
            // column after column 0 and sets that text as the tooltip of each such cell, so
            // hovering anywhere past the check box shows the whole record; the text is rebuilt on
            // every formatting pass.
            if (e.RowIndex >= 0 && e.ColumnIndex == grdComponents.Columns.Count - 1)//Last cell
            {
                DataGridViewCell cell = null;
                for (int i = 1; i < grdComponents.Columns.Count; i++)
                {
                    sb.Append(grdComponents.Columns[i].Name + ": ");
                    cell = grdComponents.Rows[e.RowIndex].Cells[i];
                    sb.Append(cell.Value.ToString() + "\r\n");
                }

                for (int i = 1; i < grdComponents.Columns.Count; i++)
                {
                    grdComponents.Rows[e.RowIndex].Cells[i].ToolTipText = sb.ToString();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.groupBox1 = new GroupBox();
            this.lbBundles = new ComboBox();
            this.lblSelectBundle = new Label();
            this.lblRepository = new Label();
            this.lblComponents = new Label();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.grdComponents = new DataGridView();
            this.dlgOpenFile = new OpenFileDialog();
            this.waitWorker = new System.ComponentModel.BackgroundWorker();
            this.toolBar = new RepositoryManager.Toolbar.ctrlToolbar();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdComponents)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Controls.Add(this.toolBar);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.lbBundles);
            this.panel1.Controls.Add(this.lblSelectBundle);
            this.panel1.Controls.Add(this.lblRepository);
            this.panel1.Controls.Add(this.lblComponents);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(750, 69);
            this.panel1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.Gray;
            this.groupBox1.Location = new System.Drawing.Point(1, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(745, 2);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            // 
            // lbBundles
            // 
            this.lbBundles.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lbBundles.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lbBundles.FormattingEnabled = true;
            this.lbBundles.Location = new System.Drawing.Point(443, 43);
            this.lbBundles.Name = "lbBundles";
            this.lbBundles.Size = new System.Drawing.Size(307, 21);
            this.lbBundles.TabIndex = 18;
            this.lbBundles.SelectedIndexChanged += new EventHandler(this.lstBundles_SelectedIndexChanged);
            // 
            // lblSelectBundle
            // 
            this.lblSelectBundle.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblSelectBundle.AutoSize = true;
            this.lblSelectBundle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectBundle.Location = new System.Drawing.Point(319, 46);
            this.lblSelectBundle.Name = "lblSelectBundle";
            this.lblSelectBundle.Size = new System.Drawing.Size(109, 14);
            this.lblSelectBundle.TabIndex = 17;
            this.lblSelectBundle.Text = "Selected Bundle:";
            // 
            // lblRepository
            // 
            this.lblRepository.AutoSize = true;
            this.lblRepository.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.lblRepository.Location = new System.Drawing.Point(1, 8);
            this.lblRepository.Name = "lblRepository";
            this.lblRepository.Size = new System.Drawing.Size(132, 23);
            this.lblRepository.TabIndex = 0;
            this.lblRepository.Text = "[Repository]";
            // 
            // lblComponents
            // 
            this.lblComponents.AutoSize = true;
            this.lblComponents.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblComponents.Location = new System.Drawing.Point(1, 46);
            this.lblComponents.Name = "lblComponents";
            this.lblComponents.Size = new System.Drawing.Size(85, 14);
            this.lblComponents.TabIndex = 16;
            this.lblComponents.Text = "Components";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Gainsboro;
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 69);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(750, 531);
            this.panel3.TabIndex = 3;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.grdComponents);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(750, 531);
            this.panel4.TabIndex = 25;
            // 
            // grdComponents
            // 
            this.grdComponents.AllowUserToAddRows = false;
            alternatingRowStyle.BackColor = System.Drawing.Color.Gainsboro;
            alternatingRowStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdComponents.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.grdComponents.BorderStyle = BorderStyle.None;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeaderStyle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.grdComponents.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.grdComponents.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.grdComponents.DefaultCellStyle = defaultCellStyle;
            this.grdComponents.Dock = DockStyle.Fill;
            this.grdComponents.Location = new System.Drawing.Point(0, 0);
            this.grdComponents.Name = "grdComponents";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.grdComponents.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.grdComponents.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.grdComponents.Size = new System.Drawing.Size(750, 531);
            this.grdComponents.TabIndex = 18;
            this.grdComponents.CellValueChanged += new DataGridViewCellEventHandler(this.grdComponents_CellValueChanged);
            this.grdComponents.Sorted += new EventHandler(this.grdComponents_Sorted);
            this.grdComponents.DoubleClick += new EventHandler(this.grdComponents_DoubleClick);
            this.grdComponents.CellFormatting += new DataGridViewCellFormattingEventHandler(this.grdComponents_CellFormatting);
            this.grdComponents.RowsAdded += new DataGridViewRowsAddedEventHandler(this.grdComponents_RowsAdded);
            this.grdComponents.Resize += new EventHandler(this.grdComponents_Resize);
            this.grdComponents.CellContentClick += new DataGridViewCellEventHandler(this.grdComponents_CellContentClick);
            // 
            // dlgOpenFile
            // 
            this.dlgOpenFile.Filter = "Exe Files (*.exe)|*.exe|Bin Files(*.bin)|*.bin";
            this.dlgOpenFile.Multiselect = true;
            this.dlgOpenFile.RestoreDirectory = true;
            this.dlgOpenFile.Title = "Select DUP File to Add";
            // 
            // waitWorker
            // 
            this.waitWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.waitWorker_DoWork);
            // 
            // toolBar
            // 
            this.toolBar.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.toolBar.BackColor = System.Drawing.Color.Transparent;
            this.toolBar.Location = new System.Drawing.Point(659, 3);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(81, 30);
            this.toolBar.TabIndex = 22;
            // 
            // ctrlComponentsContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Name = "ctrlComponentsContent";
            this.Size = new System.Drawing.Size(750, 600);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdComponents)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
