/*
 * Shows the differences between a base and a comparison set of components, from either two
 * repositories or two bundles, in four grids, and lets the user apply chosen differences to the
 * base side. On load, both component lists are read and each grid is bound to a fresh table.
 * Controller diff calls then fill the newer-version map and the changed, added and removed lists
 * that feed the grid rows, and the report options decide which tabs stay. Checking a row's box
 * updates a name list that enables that tab's button. A button sets one flag and starts
 * waitWorker, which runs the matching apply method off the UI thread while a modal PleaseWait
 * dialog waits, then closes it through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager
{
    /// <summary>
    /// Whether m_baseBundle is null decides between repository mode and bundle mode in every
    /// method. The apply methods act on m_baseRepository, m_baseBundle or bundles found for base
    /// components, and none of them writes to the comparison repository or bundle.
    /// </summary>
    public class frmRepositoryCompare : Form
    {
        private const string COLUMN_BASEFILENAME = "Base File Name";
        private const string COLUMN_COMPAREFILENAME = "Comparison File Name";
        private const string COLUMN_BASEVERSION = "Base Version";
        private const string COLUMN_COMPAREVERSION = "Comparison Version";
        private const string COLUMN_BASEUPDATETYPE = "Base Update Type";
        private const string COLUMN_COMPAREUPDATETYPE = "Comparison Update Type";
        private const string COLUMN_BASERELEASEDATE = "Base Release Date";
        private const string COLUMN_COMPARERELEASEDATE = "Comparison Release Date";
        private const string COLUMN_BASECRITICALITY = "Base Criticality";
        private const string COLUMN_COMPARECRITICALITY = "Comparison Criticality";
        /// <summary>
        /// The Base and Comparison pairs above belong only to the newer-versions table. The plain
        /// names from here on make up the five-column table shared by the changed, add and remove
        /// grids. COLUMN_FILENAME is also the width hint passed to SetColumnWidths for all four
        /// grids.
        /// </summary>
        private const string COLUMN_FILENAME = "File Name";
        private const string COLUMN_VERSION = "Version";
        private const string COLUMN_UPDATETYPE = "Update Type";
        private const string COLUMN_RELEASEDATE = "Release Date";
        private const string COLUMN_CRITICALITY = "Criticality";
        /// <summary>
        /// Both table layouts end with this column, which holds the row's IComponent object. The
        /// apply methods cast the cell back to IComponent and look it up in the diff result lists.
        /// </summary>
        private const string COLUMN_COMPONENT = "Component";

        /// <summary>
        /// EnableDisableButton is wrapped in this delegate so the cell-change handlers can reach
        /// the buttons through Control.Invoke.
        /// </summary>
        private delegate void EnableDisableButtonDelegate(Button button, bool bEnable);
        private delegate void InitControlsDelegate();
        private delegate void UpdateGridControl();
        /// <summary>
        /// The comparison repository is read only to load its components and to name it in the
        /// labels and the report. Every change goes to the base repository.
        /// </summary>
        private Interfaces.Applications.Objects.IRepository m_baseRepository = null;
        private Interfaces.Applications.Objects.IRepository m_comparisonRepository = null;
        /// <summary>
        /// A non-null m_baseBundle puts the form in bundle mode. m_comparisonBundle is read only
        /// for its name and its components.
        /// </summary>
        private Interfaces.Applications.Objects.IBundle m_baseBundle = null;
        private Interfaces.Applications.Objects.IBundle m_comparisonBundle = null;
        /// <summary>
        /// ComponentOperations fills these through ref parameters. Each controller diff then
        /// receives them as its base and comparison input.
        /// </summary>
        private List<Interfaces.Applications.Objects.IComponent> m_lstBaseComponents = new List<Interfaces.Applications.Objects.IComponent>();
        private List<Interfaces.Applications.Objects.IComponent> m_lstComparisonComponents = new List<Interfaces.Applications.Objects.IComponent>();
        /// <summary>
        /// m_parent is used to place this form relative to the parent, and it is passed to
        /// frmCopyErrors.
        /// </summary>
        private Form m_parent = null;

        /// <summary>
        /// SetCheckBoxColumn creates each header cell once. cbAddedUpdates belongs to
        /// dgUpdatesToRemove and cbRemovedUpdates to dgUpdatesToAdd, which matches the tab page
        /// names rather than the grid names.
        /// </summary>
        private DatagridViewCheckBoxHeaderCell cbNewerVersions = null;
        private DatagridViewCheckBoxHeaderCell cbAddedUpdates = null;
        private DatagridViewCheckBoxHeaderCell cbRemovedUpdates = null;
        private DatagridViewCheckBoxHeaderCell cbChangedFiles = null;

        /// <summary>
        /// This stays null until the version diff runs. If the newer-versions option is off,
        /// UpdateBaseRepository skips every row and the report receives null.
        /// </summary>
        private Dictionary<Interfaces.Applications.Objects.IComponent, List<Interfaces.Applications.Objects.IComponent>> m_lstComparisonResults;
        /// <summary>
        /// The diff calls fill these three lists by ref. Each starts as null. The added and removed
        /// lists shrink as their rows are applied, and ProcessDataGrids nulls one when its tab is
        /// turned off.
        /// </summary>
        private List<Interfaces.Applications.Objects.IComponent> m_lstChangedComponents;
        private List<Interfaces.Applications.Objects.IComponent> m_lstAddedComponents;
        private List<Interfaces.Applications.Objects.IComponent> m_lstRemovedComponents;
        /// <summary>
        /// These hold the names of checked rows, one list per grid. They decide only whether each
        /// tab's button is enabled, while the apply methods read the check box cells directly.
        /// m_lstSelectedAdded follows dgUpdatesToRemove and m_lstSelectedRemoved follows
        /// dgUpdatesToAdd.
        /// </summary>
        private List<string> m_lstSelectedNewerVersions = new List<string>();
        private List<string> m_lstSelectedChangedFiles = new List<string>();
        private List<string> m_lstSelectedAdded = new List<string>();
        private List<string> m_lstSelectedRemoved = new List<string>();
        /// <summary>
        /// A bit mask tested against eDiffReportOptions in ProcessDataGrids.
        /// </summary>
        private int m_iReportOptions;

        /// <summary>
        /// Each button click sets one of these flags. waitWorker_DoWork tests them in the order
        /// add, remove, changed files, newer versions, then runs and clears the first one it finds
        /// set.
        /// </summary>
        private bool m_bAddUpdatesToBase = false;
        private bool m_bRemoveUpdates = false;
        private bool m_bChangedFiles = false;
        private bool m_bNewVersions = false;

        /// <summary>
        /// waitWindow is replaced on each button click, and on load in repository mode. The Shown
        /// handler and waitWorker_DoWork act on whichever instance is current.
        /// </summary>
        private PleaseWait waitWindow;

        /// <summary>
        /// AddUpdatesToBase replaces this list on every run, and btnAdd_Click shows it when it is
        /// not empty.
        /// </summary>
        private List<RepositoryManager.Utilities.ValidationError> _lstValidationErrors = new List<RepositoryManager.Utilities.ValidationError>();

        /// <summary>
        /// This worker is separate from the designer's waitWorker. Its DoWork only shows the wait
        /// dialog, on the worker's own thread, while the form loads in repository mode.
        /// </summary>
        BackgroundWorker initWorker = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// The ref parameters are only read. The result lists start as null and are set by the
        /// comparison steps.
        /// </summary>
        public frmRepositoryCompare(ref Interfaces.Applications.Objects.IRepository baseRepository, 
            ref Interfaces.Applications.Objects.IRepository comparisonRepository, int iReportOptions, Form parent)
        {
            // InitializeComponent has to run first so the grids and labels exist. No data is read
            // here, because loading happens in the Load handler.
            this.InitializeComponent();
            this.m_baseRepository = baseRepository;
            this.m_comparisonRepository = comparisonRepository;
            this.m_iReportOptions = iReportOptions;
            this.m_parent = parent;

            // A null list means its diff has not run. The apply methods test for null before
            // calling Contains.
            this.m_lstChangedComponents = null;
            this.m_lstAddedComponents = null;
            this.m_lstRemovedComponents = null;
        }

        /// <summary>
        /// Bundle comparison. Changes still go to baseRepository, and to baseBundle where the
        /// method uses it.
        /// </summary>
        public frmRepositoryCompare(ref Interfaces.Applications.Objects.IBundle baseBundle, ref Interfaces.Applications.Objects.IBundle comparisonBundle, 
            ref Interfaces.Applications.Objects.IRepository baseRepository, ref Interfaces.Applications.Objects.IRepository comparisonRepository, int iReportOptions, Form parent)
        {
            this.InitializeComponent();
            this.m_baseRepository = baseRepository;
            this.m_comparisonRepository = comparisonRepository;
            this.m_iReportOptions = iReportOptions;

            // Setting m_baseBundle here puts every later method into bundle mode.
            this.m_baseBundle = baseBundle;
            this.m_comparisonBundle = comparisonBundle;

            this.m_parent = parent;

            this.m_lstChangedComponents = null;
            this.m_lstAddedComponents = null;
            this.m_lstRemovedComponents = null;
        }

        /// <summary>
        /// The wait window and initWorker are used only for repository comparisons. Bundle
        /// comparisons load without it.
        /// </summary>
        private void frmRepositoryCompare_Load(object sender, EventArgs e)
        {
            // In repository mode the wait dialog is started on the worker thread so it can appear
            // while this thread goes on to load and diff.
            if (m_baseBundle == null)
            {
                this.waitWindow = new PleaseWait(this);
                this.waitWindow.BringToFront();
                initWorker.RunWorkerAsync();
            }

            initWorker.DoWork += new DoWorkEventHandler(initWorker_DoWork);
            // The form is placed relative to the parent before any data is loaded.
            Utility.SetChildWindowPosition(this.m_parent, this);
          
            // All loading and diffing runs on the UI thread inside Load, so the form first appears
            // with its grids already filled. The Shown handler then releases the wait window.
            InitDataAndControls();
        }   


        /// <summary>
        /// The read-only tag is based on the base repository even when comparing bundles, because
        /// changes are always written there.
        /// </summary>
        private void InitDataAndControls()
        {
            if (m_baseBundle == null)
            {
                // Repository mode takes its display names from Utility.GetRepositoryName, and
                // bundle mode uses each bundle's Name property.
                this.txtBaseRepository.Text = Utility.GetRepositoryName(this.m_baseRepository);
                this.txtComparisonRepository.Text = Utility.GetRepositoryName(this.m_comparisonRepository);
                this.Text = "Repository Comparison";
            }
            else
            {
                this.txtBaseRepository.Text = m_baseBundle.Name;
                this.txtComparisonRepository.Text = m_comparisonBundle.Name;
                this.Text = "Bundle Comparison";
            }
            // When the base is read-only, CanEdit also disables all four action buttons here,
            // before any row can be checked.
            if (!CanEdit(this.m_baseRepository))
            {
                this.txtBaseRepository.Text += " (Read Only)";
            }
          
            this.ApplyLabels();
            // ProcessDataGrids is the only path by which rows enter the grids.
            this.ProcessDataGrids();
        }

        /// <summary>
        /// The wait window is asked to close once the form is first shown.
        /// </summary>
        private void frmRepositoryCompare_Shown(object sender, EventArgs e)
        {
            // In bundle mode waitWindow is still null here, because Load creates it only in
            // repository mode.
            if (this.waitWindow != null)
                this.waitWindow.CloseWindow = true;
        }

        private void initWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The dialog runs its own message loop on this worker thread, so DoWork ends only when
            // the window closes.
            this.waitWindow.ShowDialog();
        }

        /// <summary>
        /// Both repositories are read with an empty first argument. The first failure stops the
        /// loading and returns false, and the error text is shown.
        /// </summary>
        private bool PopulateRepositoryComponents()
        {
            // Because || short-circuits, the comparison repository is not read when reading the
            // base fails. strError then holds the message of whichever call failed.
            string strError = "";
            if (!ComponentOperations.GetComponentsForRepository("", this.m_baseRepository, ref this.m_lstBaseComponents, ref strError) ||
                !ComponentOperations.GetComponentsForRepository("", this.m_comparisonRepository, ref this.m_lstComparisonComponents, ref strError))
            {
                MessageBox.Show(strError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each bundle is loaded on its own, with empty filters, so the base and comparison lists
        /// stay separate.
        /// </summary>
        private bool PopulateBundlesComponents()
        {
            string strError = "";
            // The same one-item list is cleared and refilled, so each call sees exactly one bundle
            // and fills only its own component list.
            List<Interfaces.Applications.Objects.IBundle> lstBundles = new List<Interfaces.Applications.Objects.IBundle>();
            lstBundles.Add(m_baseBundle);
            if (!ComponentOperations.GetComponentsForBundles(new SearchFilters(), lstBundles, ref this.m_lstBaseComponents, ref strError))
            {
                MessageBox.Show(strError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            lstBundles.Clear();
            lstBundles.Add(m_comparisonBundle);
            if (!ComponentOperations.GetComponentsForBundles(new SearchFilters(), lstBundles, ref this.m_lstComparisonComponents, ref strError))
            {
                MessageBox.Show(strError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Components are loaded before the grids are built, and a load failure leaves the grids
        /// empty. The grids must exist before the comparison steps below fill their tables.
        /// </summary>
        private void ProcessDataGrids()
        {
            bool bLoaded;
            if (m_baseBundle == null)
                bLoaded = PopulateRepositoryComponents();
            else
                bLoaded = PopulateBundlesComponents();
            // SetDataGrids runs even when loading failed, so every grid still gets its table and
            // columns. Only the diffing below is skipped.
            this.SetDataGrids();
            if (!bLoaded) return;
            // SetColumnWidths, called inside SetDataGrids, made every column read-only. These
            // lines open the check box column at index 0 again so its boxes can be ticked.
            if (this.dgUpdatesToAdd.Columns.Count > 0)
                this.dgUpdatesToAdd.Columns[0].ReadOnly = false;
            if (this.dgUpdatesToRemove.Columns.Count > 0)
                this.dgUpdatesToRemove.Columns[0].ReadOnly = false;
            if (this.dgNewVersions.Columns.Count > 0)
                this.dgNewVersions.Columns[0].ReadOnly = false;
            if (this.dgChangedFiles.Columns.Count > 0)
                this.dgChangedFiles.Columns[0].ReadOnly = false;

            // m_iReportOptions is a bit mask. 1 is newer versions, 2 is changed files, 4 is
            // updates only in the base, and 8 is updates only in the comparison. A tab whose bit
            // is clear is removed from the tab control rather than hidden.
            if ((this.m_iReportOptions & (int)eDiffReportOptions.NewerVersions) > 0)
            {
                this.tpgNewerVersions.Show();
                // SetVersionComparisonData fills both dgNewVersions and m_lstComparisonResults.
                this.SetVersionComparisonData();
            }
            else this.tabContents.TabPages.Remove(this.tpgNewerVersions);
            if ((this.m_iReportOptions & (int)eDiffReportOptions.ChangedFiles) > 0)
                this.SetComparisonData(eComparisonOperation.CompareChangedFiles);
            else this.tabContents.TabPages.Remove(this.tpgChangedFiles);
            // One diff call fills both the added and removed lists, so it runs once if either bit
            // 4 or bit 8 is set.
            if ((this.m_iReportOptions & (int)eDiffReportOptions.AddedUpdates) > 0 ||
                (m_iReportOptions & (int)eDiffReportOptions.RemovedUpdates) > 0)
                this.SetComparisonData(eComparisonOperation.CompareAdded);
            // Bit 4 keeps the "Updates to Remove" tab, which is fed from m_lstRemovedComponents.
            // Bit 8 keeps the "Updates to Add" tab, fed from m_lstAddedComponents. Turning a bit
            // off nulls the list behind that tab so the report and the Add or Remove handlers skip
            // it. For example, options 5 keep Newer Versions and Updates to Remove, and null the
            // added list.
            if ((this.m_iReportOptions & (int)eDiffReportOptions.AddedUpdates) <= 0)
            {
                this.tabContents.TabPages.Remove(this.tpgAddedUpdates);
                this.m_lstRemovedComponents = null;
            }
            if ((this.m_iReportOptions & (int)eDiffReportOptions.RemovedUpdates) <= 0)
            {
                this.tabContents.TabPages.Remove(this.tpgRemovedUpdates);
                this.m_lstAddedComponents = null;
            }
        }

        /// <summary>
        /// The diff result replaces any earlier one, because the field is set to null before the
        /// call. Each base component listed under a key becomes its own row, with the key's values
        /// in the comparison columns.
        /// </summary>
        private void SetVersionComparisonData()
        {
            // If no controller is created, the diff is skipped with no message, leaving
            // m_lstComparisonResults null and the grid empty.
            Interfaces.Applications.IController ctrl = RepositoryController.RepositoryControllerFactory.CreateController();
            if (ctrl != null)
            {
                this.m_lstComparisonResults = null;
                Interfaces.Applications.Objects.IStatus status = ctrl.DiffComponentsByVersion(this.m_lstBaseComponents,
                    this.m_lstComparisonComponents, ref this.m_lstComparisonResults);
                // The DataSource is the table built by GetNewerVersionFileTable. Rows added to it
                // show in the grid through data binding.
                DataTable newVersionTable = (DataTable)this.dgNewVersions.DataSource;
                if (status.Status == Interfaces.Applications.Objects.eStatus.Success)
                {
                    // For example, if comparison component X supersedes base components A and B,
                    // two rows are added, A against X and B against X, and both hold X in the
                    // Component column. Applying either row sends both A and B to UpdateComponent.
                    foreach (KeyValuePair<Interfaces.Applications.Objects.IComponent, List<Interfaces.Applications.Objects.IComponent>> keyValuePair in this.m_lstComparisonResults)
                    {
                        foreach (Interfaces.Applications.Objects.IComponent baseComponent in keyValuePair.Value)
                        {
                            DataRow row = newVersionTable.NewRow();
                            Interfaces.Applications.Objects.IComponent component = keyValuePair.Key;
                            row[COLUMN_BASEFILENAME] = baseComponent.FileName;
                            row[COLUMN_COMPAREFILENAME] = component.FileName;
                            row[COLUMN_BASEVERSION] = baseComponent.Version;
                            row[COLUMN_COMPAREVERSION] = component.Version;
                            // The release-date columns are typed DateTime, so text that does not
                            // parse has to become DBNull rather than stay a string.
                            object dtCol = this.GetDateTimeObject(component.Date);
                            if (dtCol != null) row[COLUMN_COMPARERELEASEDATE] = ((DateTime)dtCol).Date;
                            else row[COLUMN_COMPARERELEASEDATE] = DBNull.Value;
                            dtCol = this.GetDateTimeObject(baseComponent.Date);
                            if (dtCol != null) row[COLUMN_BASERELEASEDATE] = ((DateTime)dtCol).Date;
                            else row[COLUMN_BASERELEASEDATE] = DBNull.Value;
                            row[COLUMN_COMPAREUPDATETYPE] = component.UpdateType;
                            row[COLUMN_BASEUPDATETYPE] = baseComponent.UpdateType;
                            row[COLUMN_COMPARECRITICALITY] = component.Urgency;
                            row[COLUMN_BASECRITICALITY] = baseComponent.Urgency;
                            // The comparison component, not the base one, is stored because it is
                            // the key that UpdateBaseRepository looks up in
                            // m_lstComparisonResults.
                            row[COLUMN_COMPONENT] = component;
                            newVersionTable.Rows.Add(row);
                        }
                    }
                }
                else
                {
                    // A failure whose message contains "key" is passed over silently, and the grid
                    // stays empty.
                    if (!status.Message.ToLower().Contains("key"))
                        MessageBox.Show(status.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Runs one controller diff, chosen by operation, and appends a row for each resulting
        /// component to the matching grid's table. CompareChangedFiles uses the hash diff.
        /// CompareAdded and CompareRemoved share one call that fills both the added and the removed
        /// list.
        /// </summary>
        private void SetComparisonData(eComparisonOperation operation)
        {
            Interfaces.Applications.IController ctrl = RepositoryController.RepositoryControllerFactory.CreateController();
            if (ctrl != null)
            {
                Interfaces.Applications.Objects.IStatus status = null;
                DataTable table = null;
                if (operation == eComparisonOperation.CompareChangedFiles)
                {
                    // m_lstChangedComponents is passed by ref, and the loop below reads whatever
                    // list the controller leaves in it.
                    status = ctrl.DiffComponentsByHashCode(this.m_lstBaseComponents, this.m_lstComparisonComponents, ref this.m_lstChangedComponents);
                    table = (DataTable)this.dgChangedFiles.DataSource;
                    if (status.Status == Interfaces.Applications.Objects.eStatus.Success)
                    {
                        // The component stored in each row is the one AddCopyToBase later puts
                        // into the base, in place of the base component with the same file name.
                        foreach (Interfaces.Applications.Objects.IComponent component in this.m_lstChangedComponents)
                        {
                            DataRow row = table.NewRow();
                            row[COLUMN_FILENAME] = component.FileName;
                            object dtCol = this.GetDateTimeObject(component.Date);
                            if (dtCol != null) row[COLUMN_RELEASEDATE] = ((DateTime)dtCol).Date;
                            else row[COLUMN_RELEASEDATE] = DBNull.Value;
                            row[COLUMN_UPDATETYPE] = component.UpdateType;
                            row[COLUMN_CRITICALITY] = component.Urgency;
                            row[COLUMN_COMPONENT] = component;
                            table.Rows.Add(row);
                        }
                    }
                    else
                    {
                        // The same "key" rule applies here. Only a shown error ends the method
                        // early.
                        if (!status.Message.ToLower().Contains("key"))
                        {
                            MessageBox.Show(status.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                else if (operation == eComparisonOperation.CompareAdded ||
                    operation == eComparisonOperation.CompareRemoved)
                {
                    // Removed components go into dgUpdatesToRemove (the "Updates to Remove" tab).
                    // Added components go into dgUpdatesToAdd (the "Updates to Add" tab). Swapping
                    // the two tables here would point the Remove and Add buttons at the wrong set.
                    status = ctrl.DiffComponentsByAddedAndRemoved(this.m_lstBaseComponents,
                        this.m_lstComparisonComponents, ref this.m_lstAddedComponents, ref this.m_lstRemovedComponents);
                    // table is the Remove grid's table and addedTable is the Add grid's, and both
                    // are filled from the single diff call above.
                    table = (DataTable)this.dgUpdatesToRemove.DataSource;
                    DataTable addedTable = (DataTable)this.dgUpdatesToAdd.DataSource;
                    if (status.Status == Interfaces.Applications.Objects.eStatus.Success)
                    {
                        // Rows are appended rather than replaced, so running this diff twice would
                        // list each component twice. ProcessDataGrids runs it once for both lists.
                        foreach (Interfaces.Applications.Objects.IComponent component in this.m_lstRemovedComponents)
                        {
                            DataRow row = table.NewRow();
                            row[COLUMN_FILENAME] = component.FileName;
                            object dtCol = this.GetDateTimeObject(component.Date);
                            if (dtCol != null) row[COLUMN_RELEASEDATE] = ((DateTime)dtCol).Date;
                            else row[COLUMN_RELEASEDATE] = DBNull.Value;
                            row[COLUMN_UPDATETYPE] = component.UpdateType;
                            row[COLUMN_CRITICALITY] = component.Urgency;
                            row[COLUMN_COMPONENT] = component;
                            table.Rows.Add(row);
                        }
                        // Components in this list are the ones AddUpdatesToBase later adds to the
                        // base side.
                        foreach (Interfaces.Applications.Objects.IComponent component in this.m_lstAddedComponents)
                        {
                            DataRow row = addedTable.NewRow();
                            row[COLUMN_FILENAME] = component.FileName;
                            object dtCol = this.GetDateTimeObject(component.Date);
                            if (dtCol != null) row[COLUMN_RELEASEDATE] = ((DateTime)dtCol).Date;
                            else row[COLUMN_RELEASEDATE] = DBNull.Value;
                            row[COLUMN_UPDATETYPE] = component.UpdateType;
                            row[COLUMN_CRITICALITY] = component.Urgency;
                            row[COLUMN_COMPONENT] = component;
                            addedTable.Rows.Add(row);
                        }
                    }
                    else
                    {
                        // A message containing "key" leaves both tables empty, with both lists as
                        // the controller left them.
                        if (!status.Message.ToLower().Contains("key"))
                            MessageBox.Show(status.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// The result is a boxed DateTime, or null when the text does not parse under the current
        /// culture. Callers store the date part, or DBNull when null. For example, "2/3/2020 14:05"
        /// is stored as 2/3/2020 00:00.
        /// </summary>
        private object GetDateTimeObject(string strDateTime)
        {
            // TryParse overwrites this starting value in every case, so only its bool result
            // decides what is returned.
            DateTime dt = DateTime.Now;
            if (DateTime.TryParse(strDateTime, out dt)) return dt;
            return null;
        }

        /// <summary>
        /// Binds each grid to a new empty table, hides the Component column, inserts the check box
        /// column and sizes the columns. The order of these steps is what keeps the right column
        /// hidden and the right column narrow.
        /// </summary>
        private void SetDataGrids()
        {
            this.dgNewVersions.DataSource = this.GetNewerVersionFileTable("NewerVersion");
            // The table names are only labels. dgUpdatesToAdd is bound to a table named
            // "RemovedUpdates" and dgUpdatesToRemove to one named "AddedUpdates", and the rest of
            // the form relies on the grid, not the table name.
            this.dgUpdatesToAdd.DataSource = this.GetFileTable("RemovedUpdates");
            this.dgUpdatesToRemove.DataSource = this.GetFileTable("AddedUpdates");
            // Changing a DataSource makes the grid regenerate its bound columns from the table,
            // which is why the hiding and sizing below come after it.
            this.dgChangedFiles.DataSource = this.GetFileTable("ChangedFiles");
            // The Component column is added last by both table builders and holds the IComponent
            // object itself. It is hidden here but still read by the Update, Replace, Remove and
            // Add handlers through COLUMN_COMPONENT. This must run before the check box column is
            // inserted at index 0, or a different column would be hidden.
            if (this.dgNewVersions.Columns.Count > 0)
            {
                // The newer-versions table has 11 columns, so Component is at index 10 here. Once
                // the check box is inserted it moves to index 11.
                this.dgNewVersions.Columns[this.dgNewVersions.Columns.Count - 1].Visible = false;
            }
            if (this.dgUpdatesToAdd.Columns.Count > 0)
            {
                // The file tables have 5 columns, so index 4 is Component at this point.
                this.dgUpdatesToAdd.Columns[this.dgUpdatesToAdd.Columns.Count - 1].Visible = false;
            }
            if (this.dgChangedFiles.Columns.Count > 0)
            {
                this.dgChangedFiles.Columns[this.dgChangedFiles.Columns.Count - 1].Visible = false;
            }
            if (this.dgUpdatesToRemove.Columns.Count > 0)
            {
                this.dgUpdatesToRemove.Columns[this.dgUpdatesToRemove.Columns.Count - 1].Visible = false;
            }

            // SetCheckBoxColumn returns true only when it creates the column, so the header click
            // handler is attached once per grid even if this runs again.
            if (this.SetCheckBoxColumn(this.dgNewVersions, ref this.cbNewerVersions))
                this.cbNewerVersions.OnCheckBoxClicked += new CheckBoxClickedHandler(this.cbNewerVersions_OnCheckBoxClicked);
            // dgUpdatesToRemove uses cbAddedUpdates and its handler, which matches the page named
            // tpgAddedUpdates.
            if (this.SetCheckBoxColumn(this.dgUpdatesToRemove, ref this.cbAddedUpdates))
                this.cbAddedUpdates.OnCheckBoxClicked += new CheckBoxClickedHandler(this.cbAddedUpdates_OnCheckBoxClicked);
            if (this.SetCheckBoxColumn(this.dgUpdatesToAdd, ref this.cbRemovedUpdates))
                this.cbRemovedUpdates.OnCheckBoxClicked += new CheckBoxClickedHandler(this.cbRemovedUpdates_OnCheckBoxClicked);
            if (this.SetCheckBoxColumn(this.dgChangedFiles, ref this.cbChangedFiles))
                this.cbChangedFiles.OnCheckBoxClicked += new CheckBoxClickedHandler(this.cbChangedFiles_OnCheckBoxClicked);
            // For a file grid, 760 pixels over 6 columns, check box included, gives 760 / 5 = 152
            // per column and 228 for File Name, before column 0 is narrowed below.
            this.SetColumnWidths(this.dgNewVersions, this.dgNewVersions.Columns.Count, COLUMN_FILENAME);
            this.SetColumnWidths(this.dgUpdatesToAdd, this.dgUpdatesToAdd.Columns.Count, COLUMN_FILENAME);
            this.SetColumnWidths(this.dgUpdatesToRemove, this.dgUpdatesToRemove.Columns.Count, COLUMN_FILENAME);
            this.SetColumnWidths(this.dgChangedFiles, this.dgChangedFiles.Columns.Count, COLUMN_FILENAME);

            // These widths override what SetColumnWidths just gave column 0, which is the check
            // box column by then.
            this.dgNewVersions.Columns[0].Width = 25;
            this.dgUpdatesToAdd.Columns[0].Width = 25;
            this.dgUpdatesToRemove.Columns[0].Width = 25;
            this.dgChangedFiles.Columns[0].Width = 25;
        }

        /// <summary>
        /// The header check box sets every row that is not read-only. Rows locked after being
        /// applied keep their unchecked state.
        /// </summary>
        private void cbChangedFiles_OnCheckBoxClicked(bool state)
        {
            // Writing to the "Selected" cell raises CellValueChanged, which keeps the name list
            // and the button state in step with the header. Rows locked by a content click are
            // skipped.
            foreach (DataGridViewRow row in this.dgChangedFiles.Rows)
            {
                if (!row.ReadOnly)
                    row.Cells["Selected"].Value = state;
            }
            // RefreshEdit reloads the current cell's value if it is being edited, so a box in edit
            // mode shows the new state.
            this.dgChangedFiles.RefreshEdit();
        }

        /// <summary>
        /// This is the header handler for dgUpdatesToAdd, the "Updates to Add" grid.
        /// </summary>
        private void cbRemovedUpdates_OnCheckBoxClicked(bool state)
        {
            foreach (DataGridViewRow row in this.dgUpdatesToAdd.Rows)
            {
                if (!row.ReadOnly)
                    row.Cells["Selected"].Value = state;
            }
            this.dgUpdatesToAdd.RefreshEdit();
        }

        /// <summary>
        /// This is the header handler for dgUpdatesToRemove, the "Updates to Remove" grid.
        /// </summary>
        private void cbAddedUpdates_OnCheckBoxClicked(bool state)
        {
            foreach (DataGridViewRow row in this.dgUpdatesToRemove.Rows)
            {
                if (!row.ReadOnly)
                    row.Cells["Selected"].Value = state;
            }
            this.dgUpdatesToRemove.RefreshEdit();
        }

        private void cbNewerVersions_OnCheckBoxClicked(bool state)
        {
            foreach (DataGridViewRow row in this.dgNewVersions.Rows)
            {
                if (!row.ReadOnly)
                    row.Cells["Selected"].Value = state;
            }
            this.dgNewVersions.RefreshEdit();
        }
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }
        /// <summary>
        /// Builds the 11-column newer-versions table: ten columns in base and comparison pairs for
        /// file name, version, date, update type and criticality, then Component last. SetDataGrids
        /// relies on Component being last.
        /// </summary>
        private DataTable GetNewerVersionFileTable(string strTableName)
        {
            DataTable table = new DataTable(strTableName);
            DataColumn column = new DataColumn(COLUMN_BASEFILENAME);
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_COMPAREFILENAME);
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_BASEVERSION);
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_COMPAREVERSION);
            table.Columns.Add(column);
            // A DateTime column accepts only a DateTime or DBNull and sorts by date, which is why
            // the fill code converts parsed text first.
            column = new DataColumn(COLUMN_BASERELEASEDATE, typeof(DateTime));
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_COMPARERELEASEDATE, typeof(DateTime));
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_BASEUPDATETYPE);
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_COMPAREUPDATETYPE);
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_BASECRITICALITY);
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_COMPARECRITICALITY);
            table.Columns.Add(column);
            // Typing the column as object lets a cell hold the IComponent instance itself.
            column = new DataColumn(COLUMN_COMPONENT, typeof(object));
            table.Columns.Add(column);
            
            return table;
        }

        /// <summary>
        /// Builds the five-column table used by the changed-files, add and remove grids, again with
        /// Component last.
        /// </summary>
        private DataTable GetFileTable(string strTableName)
        {
            DataTable table = new DataTable(strTableName);
            DataColumn column = new DataColumn(COLUMN_FILENAME);
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_RELEASEDATE, typeof(DateTime));
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_UPDATETYPE);
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_CRITICALITY);
            table.Columns.Add(column);
            column = new DataColumn(COLUMN_COMPONENT, typeof(object));
            table.Columns.Add(column);
            return table;
        }

        /// <summary>
        /// Widths come from the grid width shared over every column except one. The newer-versions
        /// grid gets 400 extra pixels because it has more columns and scrolls sideways. For
        /// example, 760 + 400 = 1160 over 12 columns gives 1160 / 11 = 105 pixels, and a column
        /// whose name appears in strColumns gets 157. columnCount must be at least 2, since 1 would
        /// divide by zero.
        /// </summary>
        private void SetColumnWidths(DataGridView dgView, int columnCount, string strColumns)
        {
            int iWidthOfGrid = dgView.Width;
            // Among the four grids, only dgNewVersions has "New" in its name, so only it gets the
            // extra width.
            if (dgView.Name.Contains("New"))
            {
                iWidthOfGrid += 400;
            }
            // Integer division drops the remainder. columnCount includes the check box column,
            // whose width the caller overwrites afterwards anyway.
            int individualWidth = iWidthOfGrid / (columnCount - 1);
            foreach (DataGridViewColumn col in dgView.Columns)
            {
                // Every column, including the check box column, is made read-only here.
                // ProcessDataGrids and the click handlers set column 0 back to editable
                // afterwards, so that order must stay.
                col.ReadOnly = true;
                // The test is whether strColumns contains the column name, not equality. In the
                // newer-versions grid "Base File Name" is not found inside "File Name", so no
                // column there is widened.
                if (strColumns.ToLower().Contains(col.Name.ToLower()))
                {
                    // The result of multiplying by 1.5 is truncated, so 152 becomes 228 and 105
                    // becomes 157.
                    col.Width = (int)((double)individualWidth * 1.5);
                }
                else
                {
                    col.Width = individualWidth;
                }
            }
        }
        /// <summary>
        /// The check box column is inserted at index 0, and every handler reads selection from
        /// Cells[0] or the "Selected" cell. It is created only when missing. The header starts
        /// checked, but the rows start unset, which counts as not selected.
        /// </summary>
        private bool SetCheckBoxColumn(DataGridView dgView, ref DatagridViewCheckBoxHeaderCell cbHeader)
        {
            // Because the column is looked up by name, a repeat call inserts nothing and creates
            // no second header cell.
            if (dgView.Columns["Selected"] == null)
            {
                DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn();
                col.HeaderText = "";
                col.Name = "Selected";
                col.FlatStyle = FlatStyle.Standard;
                col.ReadOnly = false;
                cbHeader = new DatagridViewCheckBoxHeaderCell();
                col.HeaderCell = cbHeader;
                col.HeaderCell.Value = true;
                dgView.Columns.Insert(0, col);
                // SetDataGrids later replaces this width of 30 with 25.
                dgView.Columns[0].Width = 30;
                dgView.Columns[0].ReadOnly = false;
                return true;
            }
            // On a repeat call only editability is restored. Returning false tells the caller not
            // to subscribe the header handler again.
            dgView.Columns[0].ReadOnly = false;
            return false;
        }
        /// <summary>
        /// Opens the check box column for editing again after a content click.
        /// </summary>
        private void dgNewVersions_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgNewVersions.Columns.Count > 0)
            {
                this.dgNewVersions.Columns[0].ReadOnly = false;
            }
        }

        /// <summary>
        /// lstComponentsToRemove holds the base components that componentToUpdate supersedes, and
        /// there can be several. In bundle mode they leave the base bundle, and the new component
        /// is added to the base repository (that result is ignored) and then to the bundle. In
        /// repository mode, each old component that belongs to no bundle just causes the new one to
        /// be added to the repository. Otherwise the old one is swapped for the new one in every
        /// bundle that holds it. The first failure returns false and leaves earlier steps applied.
        /// </summary>
        private bool UpdateComponent(Interfaces.Applications.Objects.IComponent componentToUpdate, 
            List<Interfaces.Applications.Objects.IComponent> lstComponentsToRemove, ref string strError, ref Interfaces.Applications.Objects.IBundleValidation bundleValidation)
        {
            //This method is called if the file name changes.  There can be multiple files to remove.
            if (m_baseBundle != null)
            {
                // The base bundle drops every superseded component in one call. If that call
                // fails, the method returns before the repository or bundle add.
                if (!BundleOperations.RemoveComponentsFromBundles(lstComponentsToRemove, new List<Interfaces.Applications.Objects.IBundle>() { m_baseBundle }, ref strError))
                    return false;
                string strRepositoryError = "";
                // The separate error string means a failed repository add neither stops the method
                // nor overwrites strError.
                RepositoryOperations.AddComponentToRepository(componentToUpdate, m_baseRepository, ref strRepositoryError);
                // bundleValidation is passed by ref and carries whatever the most recent bundle
                // add produced.
                if (!BundleOperations.AddComponentToBundle(componentToUpdate, m_baseBundle, ref bundleValidation))
                    return false;
            }
            else
            {
                foreach (Interfaces.Applications.Objects.IComponent componentToRemove in lstComponentsToRemove)
                {
                    List<Interfaces.Applications.Objects.IBundle> lstBundleTemp = new List<Interfaces.Applications.Objects.IBundle>();
                    // Only the number of bundles found decides the branch. The lookup's own return
                    // value is not read.
                    ComponentOperations.GetBundlesForComponent(componentToRemove, ref lstBundleTemp, ref strError);
                    if (lstBundleTemp.Count == 0)
                    {
                        // When several superseded components are in no bundle, this adds the same
                        // new component to the repository once for each of them.
                        if (!RepositoryOperations.AddComponentToRepository(componentToUpdate, this.m_baseRepository, ref strError))
                            return false;
                    }
                    else
                    {
                        // In each bundle the old component is removed before the new one is added,
                        // and the bundles are handled one at a time.
                        foreach (Interfaces.Applications.Objects.IBundle tempBundle in lstBundleTemp)
                        {
                            List<Interfaces.Applications.Objects.IComponent> lstComponents = new List<Interfaces.Applications.Objects.IComponent>() { componentToRemove };
                            if (!BundleOperations.RemoveComponentsFromBundles(lstComponents, new List<Interfaces.Applications.Objects.IBundle>() { tempBundle }, ref strError))
                                return false;
                            if (!BundleOperations.AddComponentToBundle(componentToUpdate, tempBundle, ref bundleValidation))
                                return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Used for changed files, matched by hash. In bundle mode the old components are removed
        /// from the base repository before the new one is added to the base bundle. In repository
        /// mode each old component is removed from the repository and the new one is added, either
        /// to the repository or to every bundle that held the old one.
        /// </summary>
        private bool UpdateComponentHash(Interfaces.Applications.Objects.IComponent componentToUpdate, 
            List<Interfaces.Applications.Objects.IComponent> lstComponentsToRemove, ref string strError, ref Interfaces.Applications.Objects.IBundleValidation bundleValidation)
        {
            //This method is called if the file has no version and therefore the hash changes.
            //There can be multiple files to remove.
            if (m_baseBundle != null)
            {
                // In bundle mode all old components leave the base repository in one call, not
                // just the bundle.
                if (!RepositoryOperations.RemoveComponentsFromRepository(lstComponentsToRemove, m_baseRepository, ref strError))
                    return false;
                if (!BundleOperations.AddComponentToBundle(componentToUpdate, m_baseBundle, ref bundleValidation))
                    return false;
            }
            else
            {
                foreach (Interfaces.Applications.Objects.IComponent componentToRemove in lstComponentsToRemove)
                {
                    List<Interfaces.Applications.Objects.IBundle> lstBundleTemp = new List<Interfaces.Applications.Objects.IBundle>();
                    ComponentOperations.GetBundlesForComponent(componentToRemove, ref lstBundleTemp, ref strError);
                    if (lstBundleTemp.Count == 0)
                    {
                        // Because && short-circuits, the new component is added only after the old
                        // one has been removed. Either failure returns false.
                        if (RepositoryOperations.RemoveComponentFromRepository(componentToRemove, m_baseRepository, ref strError) &&
                            RepositoryOperations.AddComponentToRepository(componentToUpdate, this.m_baseRepository, ref strError))
                            continue;
                        else return false;
                    }
                    else
                    {
                        // The old component is removed from the repository once, and then the new
                        // one is added to each bundle that held it.
                        if (RepositoryOperations.RemoveComponentFromRepository(componentToRemove, this.m_baseRepository, ref strError))
                        {
                            foreach (Interfaces.Applications.Objects.IBundle tempBundle in lstBundleTemp)
                            {
                                if (!BundleOperations.AddComponentToBundle(componentToUpdate, tempBundle, ref bundleValidation))
                                    return false;
                            }
                        }
                        else return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The match is an exact, case-sensitive comparison of file names. The first match wins,
        /// and null comes back when nothing matches.
        /// </summary>
        private Interfaces.Applications.Objects.IComponent GetBaseComponent(string strFileName)
        {
            foreach (Interfaces.Applications.Objects.IComponent component in this.m_lstBaseComponents)
            {
                if (component.FileName == strFileName) return component;
            }
            return null;
        }

        /// <summary>
        /// RunWorkerAsync is started before ShowDialog because ShowDialog blocks this thread until
        /// waitWorker_DoWork closes the window.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // The flag tells waitWorker_DoWork which apply method to run.
            this.m_bNewVersions = true;
            this.waitWindow = new PleaseWait(this);
            // The window is passed as the worker argument, but DoWork reads this.waitWindow
            // instead.
            this.waitWorker.RunWorkerAsync(this.waitWindow);
            this.waitWindow.ShowDialog();
        }

        /// <summary>
        /// m_lstComparisonResults maps a comparison component to the base components it supersedes.
        /// The grid has one row per pair, so each row carries the key, and UpdateComponent receives
        /// the whole list for that key. Rows that succeed turn green, are unchecked, and mark the
        /// base repository as changed and due for refresh.
        /// </summary>
        private void UpdateBaseRepository()
        {
            string strError = "";
            Interfaces.Applications.Objects.IBundleValidation bundleValidation = null;
            // Rows are walked by index so each row can be restyled in place. A box that is
            // unchecked or was never touched is skipped.
            for (int i = 0; i < this.dgNewVersions.Rows.Count; i++)
            {
                bool bSelected = false;
                // A null value means the box was never touched. Otherwise the value is cast
                // directly, so the cell has to hold a bool.
                if (this.dgNewVersions.Rows[i].Cells[0].Value != null)
                    bSelected = (bool)this.dgNewVersions.Rows[i].Cells[0].Value;
                if (bSelected)
                {
                    Interfaces.Applications.Objects.IComponent component = (Interfaces.Applications.Objects.IComponent)this.dgNewVersions.Rows[i].Cells[COLUMN_COMPONENT].Value;
                    if (m_lstComparisonResults != null)
                    {
                        // Only keys from the last version diff are applied, and they are looked up
                        // by the component object stored in the hidden column.
                        if (this.m_lstComparisonResults.ContainsKey(component))
                        {
                            if (UpdateComponent(component, this.m_lstComparisonResults[component], ref strError, ref bundleValidation))
                            {
                                // This runs on waitWorker's thread. Clearing the box raises
                                // CellValueChanged there, which removes the name from the
                                // selection list and may disable the button.
                                this.dgNewVersions.Rows[i].Cells[0].Value = false;
                                this.dgNewVersions.Rows[i].DefaultCellStyle.BackColor = Color.Green;
                                this.dgNewVersions.Rows[i].DefaultCellStyle.ForeColor = Color.White;
                                // AddRepository is called once for every applied row, so the same
                                // base repository may be passed many times.
                                ChangedRepositories.AddRepository(this.m_baseRepository);
                                RepositoriesToRefresh.AddRepository(this.m_baseRepository);
                            }
                        }
                    }
                }
            }
        }

        private void btnAddCopy_Click(object sender, EventArgs e)
        {
            // Selects the changed-files path in waitWorker_DoWork.
            this.m_bChangedFiles = true;
            this.waitWindow = new PleaseWait(this);
            this.waitWorker.RunWorkerAsync(this.waitWindow);
            this.waitWindow.ShowDialog();
        }

        /// <summary>
        /// Each selected changed file replaces the base component with the same file name.
        /// GetBaseComponent returns the first exact match, or null when there is none, and that
        /// null goes into the list as it is.
        /// </summary>
        private void AddCopyToBase()
        {
            string strError = "";
            Interfaces.Applications.Objects.IBundleValidation bundleValidation = null;
            for (int i = 0; i < this.dgChangedFiles.Rows.Count; i++)
            {
                bool bSelected = false;
                if (this.dgChangedFiles.Rows[i].Cells[0].Value != null)
                    bSelected = (bool)this.dgChangedFiles.Rows[i].Cells[0].Value;
                if (bSelected)
                {
                    Interfaces.Applications.Objects.IComponent component = (Interfaces.Applications.Objects.IComponent)this.dgChangedFiles.Rows[i].Cells[COLUMN_COMPONENT].Value;
                    // Contains confirms that the row's component is still in the latest hash diff
                    // result.
                    if (this.m_lstChangedComponents != null && this.m_lstChangedComponents.Contains(component))
                    {
                        List<Interfaces.Applications.Objects.IComponent> componentsTemp = new List<Interfaces.Applications.Objects.IComponent>();
                        componentsTemp.Add(GetBaseComponent(component.FileName));
                        if (this.UpdateComponentHash(component, componentsTemp, ref strError, ref bundleValidation))
                        {
                            this.dgChangedFiles.Rows[i].Cells[0].Value = false;
                            this.dgChangedFiles.Rows[i].DefaultCellStyle.BackColor = Color.Green;
                            this.dgChangedFiles.Rows[i].DefaultCellStyle.ForeColor = Color.White;
                            ChangedRepositories.AddRepository(this.m_baseRepository);
                            RepositoriesToRefresh.AddRepository(this.m_baseRepository);
                        }
                    }
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Selects the remove path in waitWorker_DoWork.
            this.m_bRemoveUpdates = true;
            this.waitWindow = new PleaseWait(this);
            this.waitWorker.RunWorkerAsync(this.waitWindow);
            this.waitWindow.ShowDialog();
        }

        /// <summary>
        /// In bundle mode the component is only taken out of the base bundle and stays in the
        /// repository. In repository mode it is removed from the base repository itself.
        /// </summary>
        private void RemoveUpdatesFromBase()
        {
            string strError = "";
            // Both branches below assign this flag for every selected row that is still listed, so
            // no value carries over from an earlier row.
            bool bSuccessfulRemove = false;
            for (int i = 0; i < this.dgUpdatesToRemove.Rows.Count; i++)
            {
                bool bSelected = false;
                if (this.dgUpdatesToRemove.Rows[i].Cells[0].Value != null)
                    bSelected = (bool)this.dgUpdatesToRemove.Rows[i].Cells[0].Value;
                if (bSelected)
                {
                    Interfaces.Applications.Objects.IComponent component = (Interfaces.Applications.Objects.IComponent)this.dgUpdatesToRemove.Rows[i].Cells[COLUMN_COMPONENT].Value;
                    if (this.m_lstRemovedComponents != null && m_lstRemovedComponents.Contains(component))
                    {
                        if (m_baseBundle != null)
                        {
                            List<Interfaces.Applications.Objects.IComponent> lstComponents = new List<Interfaces.Applications.Objects.IComponent>() { component };
                            // Only the base bundle loses the component here, and the repository
                            // keeps it.
                            if (BundleOperations.RemoveComponentsFromBundles(lstComponents, new List<Interfaces.Applications.Objects.IBundle>() { m_baseBundle }, ref strError))
                                bSuccessfulRemove = true;
                            else bSuccessfulRemove = false;
                        }
                        else
                        {
                            // In repository mode the component is removed from the base repository
                            // itself.
                            if (RepositoryOperations.RemoveComponentFromRepository(component, m_baseRepository, ref strError))
                                bSuccessfulRemove = true;
                            else bSuccessfulRemove = false;
                        }
                        if (bSuccessfulRemove)
                        {
                            this.dgUpdatesToRemove.Rows[i].Cells[0].Value = false;
                            this.dgUpdatesToRemove.Rows[i].DefaultCellStyle.BackColor = Color.Green;
                            this.dgUpdatesToRemove.Rows[i].DefaultCellStyle.ForeColor = Color.White;
                            ChangedRepositories.AddRepository(this.m_baseRepository);
                            RepositoriesToRefresh.AddRepository(this.m_baseRepository);
                            // Removing the applied component from the list stops it being acted on
                            // twice and keeps it out of the report.
                            m_lstRemovedComponents.Remove(component);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The validation errors are read only after ShowDialog returns, which is after
        /// AddUpdatesToBase has finished on the worker thread and refilled _lstValidationErrors.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Selects the add path, which waitWorker_DoWork checks before any other flag.
            this.m_bAddUpdatesToBase = true;
            this.waitWindow = new PleaseWait(this);
            this.waitWorker.RunWorkerAsync(this.waitWindow);
            this.waitWindow.ShowDialog();
            // By this point AddUpdatesToBase has replaced _lstValidationErrors, so this count
            // covers only this click.
            if (this._lstValidationErrors.Count > 0)
            {
                frmCopyErrors frmCE = new frmCopyErrors(this._lstValidationErrors,this.m_parent);
                frmCE.ShowDialog();
            }
        }

        /// <summary>
        /// In bundle mode the component is first added to the base repository, and the result of
        /// that call is ignored. Then it is added to the base bundle. A bundle add counts as
        /// success when no validation results come back, or when the only result is
        /// InvalidParentVersion. That case is still recorded as a validation error for the user to
        /// see.
        /// </summary>
        private void AddUpdatesToBase()
        {
            String strError = "";
            bool bSuccessfulAdd = false;
            Interfaces.Applications.Objects.IBundleValidation bundleValidation = null;
            // The error list is replaced on every run, so the dialog in btnAdd_Click shows only
            // this run's problems.
            _lstValidationErrors = new List<RepositoryManager.Utilities.ValidationError>();
            for (int i = 0; i < this.dgUpdatesToAdd.Rows.Count; i++)
            {
                bool bSelected = false;
                if (this.dgUpdatesToAdd.Rows[i].Cells[0].Value != null)
                    bSelected = (bool)this.dgUpdatesToAdd.Rows[i].Cells[0].Value;
                if (bSelected)
                {
                    Interfaces.Applications.Objects.IComponent component = (Interfaces.Applications.Objects.IComponent)this.dgUpdatesToAdd.Rows[i].Cells[COLUMN_COMPONENT].Value;
                    // Contains skips rows already applied, because a successful add removes the
                    // component from m_lstAddedComponents.
                    if (m_lstAddedComponents != null && m_lstAddedComponents.Contains(component))
                    {
                        if (m_baseBundle != null)
                        {
                            RepositoryOperations.AddComponentToRepository(component, m_baseRepository, ref strError);
                            if (BundleOperations.AddComponentToBundle(component, m_baseBundle, ref bundleValidation))
                            {
                                if (bundleValidation != null)
                                {
                                    if (bundleValidation.ValidationResults.Count > 0)
                                    {
                                        // For example, results holding only InvalidParentVersion
                                        // count as success, while results holding that key plus
                                        // another one, or any other single key, count as failure.
                                        // All three cases are still recorded below.
                                        if (bundleValidation.ValidationResults.Count == 1 &&
                                            bundleValidation.ValidationResults.ContainsKey(Interfaces.Applications.Objects.eValidationState.InvalidParentVersion))
                                            bSuccessfulAdd = true;
                                        else bSuccessfulAdd = false;

                                        // The error is recorded whether or not the add counted as
                                        // success, so the InvalidParentVersion-only case also
                                        // appears in the copy-errors dialog.
                                        AddValidationError(new ValidationError(m_baseBundle, component, bundleValidation));
                                    }
                                    else bSuccessfulAdd = true;
                                }
                                else bSuccessfulAdd = true;
                            }
                            else bSuccessfulAdd = false;
                        }
                        else
                        {
                            // In repository mode a successful repository add is the only test.
                            if (RepositoryOperations.AddComponentToRepository(component, m_baseRepository, ref strError))
                                bSuccessfulAdd = true;
                            else
                                bSuccessfulAdd = false;
                        }

                        if (bSuccessfulAdd)
                        {
                            this.dgUpdatesToAdd.Rows[i].Cells[0].Value = false;
                            this.dgUpdatesToAdd.Rows[i].DefaultCellStyle.BackColor = Color.Green;
                            this.dgUpdatesToAdd.Rows[i].DefaultCellStyle.ForeColor = Color.White;
                            ChangedRepositories.AddRepository(this.m_baseRepository);
                            RepositoriesToRefresh.AddRepository(this.m_baseRepository);
                            // Dropping the component from the list makes a second click skip it,
                            // because of the Contains check above, and keeps it out of the report.
                            m_lstAddedComponents.Remove(component);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This has a side effect. For a read-only base it disables all four action buttons as well
        /// as returning false. A null repository counts as editable.
        /// </summary>
        private bool CanEdit(Interfaces.Applications.Objects.IRepository repository)
        {
            // A null repository skips the read-only check altogether. The disabling happens on
            // every call that finds the base read-only, including each one from
            // EnableDisableButton.
            if (repository != null && Utility.CheckRepoTreatedAsReadOnly(repository))
            {
                this.btnAdd.Enabled = false;
                this.btnRemove.Enabled = false;
                this.btnUpdate.Enabled = false;
                this.btnAddCopy.Enabled = false;
                return false;
            }
            return true;
        }

        private void ApplyLabels()
        {
            // Only bundle mode changes any text. String.Replace is case-sensitive, so only the
            // exact word "Repository" in each description becomes "Bundle".
            if (this.m_baseBundle != null)
            {
                this.lblBaseRepository.Text = "Base Bundle:";
                this.lblComparisonRepository.Text = "Comparison Bundle:";
                this.lblAddedUpdatesDescription.Text = this.lblAddedUpdatesDescription.Text.Replace("Repository", "Bundle");
                this.lblChangedFilesDescription.Text = this.lblChangedFilesDescription.Text.Replace("Repository", "Bundle");
                this.lblNewerVersionDescription.Text = this.lblNewerVersionDescription.Text.Replace("Repository", "Bundle");
                this.lblRemovedUpdatesDescription.Text = this.lblRemovedUpdatesDescription.Text.Replace("Repository", "Bundle");

            }
        }

        /// <summary>
        /// This runs on the worker thread while the PleaseWait dialog blocks the UI thread. Only
        /// the first set flag is handled, and it is cleared so the next click starts clean. The
        /// wait window is always closed through Invoke on the UI thread, which ends ShowDialog in
        /// the button handler.
        /// </summary>
        private void waitWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The flags are tested in a fixed order and only one branch runs per call, so the flag
            // set by the clicked button decides the work.
            if (this.m_bAddUpdatesToBase)
            {
                this.AddUpdatesToBase();
                this.m_bAddUpdatesToBase = false;
            }
            else if (this.m_bRemoveUpdates)
            {
                this.RemoveUpdatesFromBase();
                this.m_bRemoveUpdates = false;
            }
            else if (this.m_bChangedFiles)
            {
                this.AddCopyToBase();
                this.m_bChangedFiles = false;
            }
            else if (this.m_bNewVersions)
            {
                this.UpdateBaseRepository();
                this.m_bNewVersions = false;
            }
            // Utility.CloseWaitWindow receives the window and true as its arguments.
            WaitWindowCloseDelegate closeWin = new
                WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            // Invoke blocks until the UI thread runs the delegate. That can happen because the
            // modal ShowDialog in the button handler keeps pumping messages.
            this.Invoke(closeWin, new object[] { this.waitWindow, true });
        }

        /// <summary>
        /// Rows already applied are painted green. Clicking one unchecks it and locks the row, so
        /// it cannot be selected and applied again.
        /// </summary>
        private void dgNewVersions_CellContentClick_1(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgNewVersions.Columns.Count > 0)
            {
                this.dgNewVersions.Columns[0].ReadOnly = false;
            }
            // Negative indexes come from header clicks and are ignored.
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                // Only rows that an apply method painted Color.Green match this test.
                if (this.dgNewVersions.Rows[e.RowIndex].DefaultCellStyle.BackColor == Color.Green)
                {
                    this.dgNewVersions.Rows[e.RowIndex].Cells[0].Value = false;
                    // A read-only row cannot be edited by the user, and the header handlers skip
                    // it too. Code can still set its values.
                    this.dgNewVersions.Rows[e.RowIndex].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Locks rows of the changed-files grid that have already been applied, in the same way as
        /// the newer-versions grid.
        /// </summary>
        private void dgChangedFiles_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgChangedFiles.Columns.Count > 0)
            {
                this.dgChangedFiles.Columns[0].ReadOnly = false;
            }
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                if (this.dgChangedFiles.Rows[e.RowIndex].DefaultCellStyle.BackColor == Color.Green)
                {
                    this.dgChangedFiles.Rows[e.RowIndex].ReadOnly = true;
                    this.dgChangedFiles.Rows[e.RowIndex].Cells[0].Value = false;
                }
            }
        }

        /// <summary>
        /// This handler serves dgUpdatesToRemove, the "Updates to Remove" grid, despite its name.
        /// </summary>
        private void dgAddedUpdates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgUpdatesToRemove.Columns.Count > 0)
            {
                this.dgUpdatesToRemove.Columns[0].ReadOnly = false;
            }
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                if (this.dgUpdatesToRemove.Rows[e.RowIndex].DefaultCellStyle.BackColor == Color.Green)
                {
                    this.dgUpdatesToRemove.Rows[e.RowIndex].ReadOnly = true;
                    this.dgUpdatesToRemove.Rows[e.RowIndex].Cells[0].Value = false;
                }
            }
        }

        /// <summary>
        /// This handler serves dgUpdatesToAdd, the "Updates to Add" grid, despite its name.
        /// </summary>
        private void dgRemovedUpdates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgUpdatesToAdd.Columns.Count > 0)
            {
                this.dgUpdatesToAdd.Columns[0].ReadOnly = false;
            }
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                if (this.dgUpdatesToAdd.Rows[e.RowIndex].DefaultCellStyle.BackColor == Color.Green)
                {
                    this.dgUpdatesToAdd.Rows[e.RowIndex].ReadOnly = true;
                    this.dgUpdatesToAdd.Rows[e.RowIndex].Cells[0].Value = false;
                }
            }
        }

        /// <summary>
        /// Selections are tracked by comparison file name, without duplicates, so two rows with the
        /// same name count as one. The Update button is enabled only while at least one name is
        /// selected and the base is editable.
        /// </summary>
        private void dgNewVersions_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                bool bValue = false;
                // bool.TryParse on the text form of the value accepts True or False. Any other
                // value leaves the selection list unchanged.
                if (this.dgNewVersions[e.ColumnIndex, e.RowIndex].Value != null &&
                    bool.TryParse(this.dgNewVersions[e.ColumnIndex, e.RowIndex].Value.ToString(), out bValue))
                {
                    // This reads the comparison file name, so the key is the name shown in the
                    // comparison column.
                    string strNewerVersionName = this.dgNewVersions.Rows[e.RowIndex].Cells[COLUMN_COMPAREFILENAME].Value.ToString();
                    if (bValue)
                    {
                        if (!this.m_lstSelectedNewerVersions.Contains(strNewerVersionName))
                            this.m_lstSelectedNewerVersions.Add(strNewerVersionName);
                    }
                    else
                    {
                        this.m_lstSelectedNewerVersions.Remove(strNewerVersionName);
                    }
                }
            }
            // Invoke is used because the apply methods clear check boxes from waitWorker's thread,
            // which raises this event on that thread.
            EnableDisableButtonDelegate enableDelegate = new EnableDisableButtonDelegate(this.EnableDisableButton);
            this.Invoke(enableDelegate, new object[] { this.btnUpdate, (this.m_lstSelectedNewerVersions.Count > 0) });

        }

        /// <summary>
        /// Selections are tracked by file name, and the Replace button follows the count of
        /// selected names.
        /// </summary>
        private void dgChangedFiles_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                bool bValue = false;
                if (this.dgChangedFiles[e.ColumnIndex,e.RowIndex].Value != null &&
                    bool.TryParse(this.dgChangedFiles[e.ColumnIndex,e.RowIndex].Value.ToString(),out bValue))
                {
                    // For example, if two rows share the file name a.dll and both are checked,
                    // unchecking one removes a.dll from the list and can disable Replace while the
                    // other row is still checked.
                    string strChangedFilesName = this.dgChangedFiles.Rows[e.RowIndex].Cells[COLUMN_FILENAME].Value.ToString();
                    if (bValue)
                    {
                        if (!this.m_lstSelectedChangedFiles.Contains(strChangedFilesName))
                            this.m_lstSelectedChangedFiles.Add(strChangedFilesName);
                    }
                    else
                    {
                        this.m_lstSelectedChangedFiles.Remove(strChangedFilesName);
                    }
                }
            }
            EnableDisableButtonDelegate enableDelegate = new EnableDisableButtonDelegate(this.EnableDisableButton);
            this.Invoke(enableDelegate, new object[] { this.btnAddCopy, (this.m_lstSelectedChangedFiles.Count > 0) });
        }

        /// <summary>
        /// This grid drives the Remove button, through the list of selected names.
        /// </summary>
        private void dgAddedUpdates_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                bool bValue = false;
                if (this.dgUpdatesToRemove[e.ColumnIndex, e.RowIndex].Value != null &&
                    bool.TryParse(this.dgUpdatesToRemove[e.ColumnIndex, e.RowIndex].Value.ToString(), out bValue))
                {
                    // m_lstSelectedAdded tracks this Remove grid despite its name.
                    string strFilesName = this.dgUpdatesToRemove.Rows[e.RowIndex].Cells[COLUMN_FILENAME].Value.ToString();
                    if (bValue)
                    {
                        if (!this.m_lstSelectedAdded.Contains(strFilesName))
                            this.m_lstSelectedAdded.Add(strFilesName);
                    }
                    else
                    {
                        this.m_lstSelectedAdded.Remove(strFilesName);
                    }
                }
            }
            EnableDisableButtonDelegate enableDelegate = new EnableDisableButtonDelegate(this.EnableDisableButton);
            this.Invoke(enableDelegate, new object[] { this.btnRemove, (this.m_lstSelectedAdded.Count > 0) });
        }

        /// <summary>
        /// This grid drives the Add button, through the list of selected names.
        /// </summary>
        private void dgRemovedUpdates_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                bool bValue = false;
                if (this.dgUpdatesToAdd[e.ColumnIndex, e.RowIndex].Value != null &&
                    bool.TryParse(this.dgUpdatesToAdd[e.ColumnIndex, e.RowIndex].Value.ToString(), out bValue))
                {
                    // m_lstSelectedRemoved tracks this Add grid despite its name.
                    string strFilesName = this.dgUpdatesToAdd.Rows[e.RowIndex].Cells[COLUMN_FILENAME].Value.ToString();
                    if (bValue)
                    {
                        if (!this.m_lstSelectedRemoved.Contains(strFilesName))
                            this.m_lstSelectedRemoved.Add(strFilesName);
                    }
                    else
                    {
                        this.m_lstSelectedRemoved.Remove(strFilesName);
                    }
                }
            }
            EnableDisableButtonDelegate enableDelegate = new EnableDisableButtonDelegate(this.EnableDisableButton);
            this.Invoke(enableDelegate, new object[] { this.btnAdd, (this.m_lstSelectedRemoved.Count > 0) });

        }

        /// <summary>
        /// Editability is checked again on every change, so a read-only base keeps every action
        /// button disabled whatever is selected.
        /// </summary>
        private void EnableDisableButton(Button button, bool bEnable)
        {
            // Calling CanEdit here can also disable the other three buttons, not just the one
            // passed in.
            if (!this.CanEdit(this.m_baseRepository))
            {
                button.Enabled = false;
                return;
            }
            button.Enabled = bEnable;
        }

        /// <summary>
        /// The report gets the bundle names in bundle mode and the repository names otherwise.
        /// After a successful save the file is opened through the shell, and any failure to open it
        /// is ignored.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            // The controller comes from Utility.CreateController here, while the diff methods use
            // RepositoryControllerFactory.
            Interfaces.Applications.IController ctrl = Utility.CreateController();
            DialogResult dResult = this.saveFileDlg.ShowDialog();
            if (dResult == DialogResult.OK)
            {
                // strErrorPath is the output path the user chose for the HTML report.
                string strErrorPath = saveFileDlg.FileName;
                string strBaseRepo = "";
                string strComparisonRepo = "";
                if (m_baseBundle != null) 
                {
                    strBaseRepo = m_baseBundle.Name;
                    strComparisonRepo = m_comparisonBundle.Name;
                }
                else
                {
                    strBaseRepo = Utility.GetRepositoryName(m_baseRepository);
                    strComparisonRepo = Utility.GetRepositoryName(this.m_comparisonRepository);
                }
                // The lists passed here reflect what the user has done so far. Rows already
                // applied by Remove or Add are taken out of m_lstRemovedComponents and
                // m_lstAddedComponents, so the report omits them. A tab turned off by the report
                // options passes null for its list instead of an empty one.
                Interfaces.Applications.Objects.IStatus status = ctrl.OuptutDiffAsHTML(strBaseRepo,
                                                        strComparisonRepo,
                                                        this.m_lstAddedComponents,
                                                        this.m_lstRemovedComponents,
                                                        this.m_lstChangedComponents,
                                                        this.m_lstComparisonResults,
                                                        strErrorPath);
                if (status.Status != Interfaces.Applications.Objects.eStatus.Success)
                {
                    MessageBox.Show(status.Message, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    try
                    {
                        // Process.Start with a file path opens the file in whatever program the
                        // shell associates with its extension.
                        System.Diagnostics.Process.Start(strErrorPath);
                    }
                    catch (Exception)
                    {}
                }
            }
        }

        /// <summary>
        /// Duplicates are judged by the Equals method of ValidationError.
        /// </summary>
        private void AddValidationError(RepositoryManager.Utilities.ValidationError validationError)
        {
            if (!_lstValidationErrors.Contains(validationError))
                _lstValidationErrors.Add(validationError);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This is the designer's component container, and Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblBaseRepository;
        private Label lblComparisonRepository;
        private Label txtComparisonRepository;
        private Label txtBaseRepository;
        /// <summary>
        /// tpgAddedUpdates holds dgUpdatesToRemove and btnRemove, titled "Updates to Remove", while
        /// tpgRemovedUpdates holds dgUpdatesToAdd and btnAdd, titled "Updates to Add". Page names
        /// and grid names therefore point opposite ways.
        /// </summary>
        private TabControl tabContents;
        private TabPage tpgNewerVersions;
        private TabPage tpgChangedFiles;
        private TabPage tpgAddedUpdates;
        private TabPage tpgRemovedUpdates;
        private Label lblRemovedUpdatesDescription;
        private Button btnAdd;
        private DataGridView dgUpdatesToAdd;
        private Label lblAddedUpdatesDescription;
        private Button btnRemove;
        private DataGridView dgUpdatesToRemove;
        private Label lblNewerVersionDescription;
        private Button btnUpdate;
        private DataGridView dgNewVersions;
        private Label lblChangedFilesDescription;
        private Button btnAddCopy;
        private DataGridView dgChangedFiles;
        private Button btnClose;
        private Panel panel1;
        private Label lblComparisonReportTitle;
        /// <summary>
        /// waitWorker runs every button's apply work through waitWorker_DoWork.
        /// </summary>
        private BackgroundWorker waitWorker;
        private Button btnReport;
        /// <summary>
        /// The filter offers .html and .htm, and the chosen path is passed to OuptutDiffAsHTML.
        /// </summary>
        private SaveFileDialog saveFileDlg;

        /// <summary>
        /// Releases the designer container before the base Form dispose.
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
        /// Designer layout. It creates and places the controls, starts all four action buttons
        /// disabled, wires each grid's CellValueChanged and CellContentClick events and each
        /// button's Click, and hooks Load and Shown. The newer-versions grid's content clicks go to
        /// dgNewVersions_CellContentClick_1. btnClose sets DialogResult to OK and has no Click
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRepositoryCompare));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblBaseRepository = new System.Windows.Forms.Label();
            this.lblComparisonRepository = new System.Windows.Forms.Label();
            this.txtComparisonRepository = new System.Windows.Forms.Label();
            this.txtBaseRepository = new System.Windows.Forms.Label();
            this.tabContents = new System.Windows.Forms.TabControl();
            this.tpgNewerVersions = new System.Windows.Forms.TabPage();
            this.lblNewerVersionDescription = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.dgNewVersions = new System.Windows.Forms.DataGridView();
            this.tpgChangedFiles = new System.Windows.Forms.TabPage();
            this.lblChangedFilesDescription = new System.Windows.Forms.Label();
            this.btnAddCopy = new System.Windows.Forms.Button();
            this.dgChangedFiles = new System.Windows.Forms.DataGridView();
            this.tpgAddedUpdates = new System.Windows.Forms.TabPage();
            this.lblAddedUpdatesDescription = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.dgUpdatesToRemove = new System.Windows.Forms.DataGridView();
            this.tpgRemovedUpdates = new System.Windows.Forms.TabPage();
            this.lblRemovedUpdatesDescription = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.dgUpdatesToAdd = new System.Windows.Forms.DataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblComparisonReportTitle = new System.Windows.Forms.Label();
            this.waitWorker = new System.ComponentModel.BackgroundWorker();
            this.btnReport = new System.Windows.Forms.Button();
            this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.tabContents.SuspendLayout();
            this.tpgNewerVersions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgNewVersions)).BeginInit();
            this.tpgChangedFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgChangedFiles)).BeginInit();
            this.tpgAddedUpdates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgUpdatesToRemove)).BeginInit();
            this.tpgRemovedUpdates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgUpdatesToAdd)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBaseRepository
            // 
            this.lblBaseRepository.AutoSize = true;
            this.lblBaseRepository.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBaseRepository.Location = new System.Drawing.Point(9, 53);
            this.lblBaseRepository.Name = "lblBaseRepository";
            this.lblBaseRepository.Size = new System.Drawing.Size(110, 14);
            this.lblBaseRepository.TabIndex = 1;
            this.lblBaseRepository.Text = "Base Repository:";
            // 
            // lblComparisonRepository
            // 
            this.lblComparisonRepository.AutoSize = true;
            this.lblComparisonRepository.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComparisonRepository.Location = new System.Drawing.Point(9, 75);
            this.lblComparisonRepository.Name = "lblComparisonRepository";
            this.lblComparisonRepository.Size = new System.Drawing.Size(154, 14);
            this.lblComparisonRepository.TabIndex = 2;
            this.lblComparisonRepository.Text = "Comparison Repository:";
            // 
            // txtComparisonRepository
            // 
            this.txtComparisonRepository.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtComparisonRepository.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtComparisonRepository.Location = new System.Drawing.Point(171, 74);
            this.txtComparisonRepository.Name = "txtComparisonRepository";
            this.txtComparisonRepository.Size = new System.Drawing.Size(612, 16);
            this.txtComparisonRepository.TabIndex = 10;
            // 
            // txtBaseRepository
            // 
            this.txtBaseRepository.AutoSize = true;
            this.txtBaseRepository.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBaseRepository.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtBaseRepository.Location = new System.Drawing.Point(171, 53);
            this.txtBaseRepository.Name = "txtBaseRepository";
            this.txtBaseRepository.Size = new System.Drawing.Size(43, 14);
            this.txtBaseRepository.TabIndex = 11;
            this.txtBaseRepository.Text = "         ";
            // 
            // tabContents
            // 
            this.tabContents.Controls.Add(this.tpgNewerVersions);
            this.tabContents.Controls.Add(this.tpgChangedFiles);
            this.tabContents.Controls.Add(this.tpgAddedUpdates);
            this.tabContents.Controls.Add(this.tpgRemovedUpdates);
            this.tabContents.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabContents.Location = new System.Drawing.Point(4, 97);
            this.tabContents.Name = "tabContents";
            this.tabContents.SelectedIndex = 0;
            this.tabContents.Size = new System.Drawing.Size(795, 450);
            this.tabContents.TabIndex = 12;
            // 
            // tpgNewerVersions
            // 
            this.tpgNewerVersions.Controls.Add(this.lblNewerVersionDescription);
            this.tpgNewerVersions.Controls.Add(this.btnUpdate);
            this.tpgNewerVersions.Controls.Add(this.dgNewVersions);
            this.tpgNewerVersions.ForeColor = System.Drawing.Color.DarkGreen;
            this.tpgNewerVersions.Location = new System.Drawing.Point(4, 24);
            this.tpgNewerVersions.Name = "tpgNewerVersions";
            this.tpgNewerVersions.Padding = new System.Windows.Forms.Padding(3);
            this.tpgNewerVersions.Size = new System.Drawing.Size(787, 422);
            this.tpgNewerVersions.TabIndex = 0;
            this.tpgNewerVersions.Text = "Newer Versions";
            this.tpgNewerVersions.UseVisualStyleBackColor = true;
            // 
            // lblNewerVersionDescription
            // 
            this.lblNewerVersionDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewerVersionDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNewerVersionDescription.Location = new System.Drawing.Point(11, 10);
            this.lblNewerVersionDescription.Name = "lblNewerVersionDescription";
            this.lblNewerVersionDescription.Size = new System.Drawing.Size(764, 32);
            this.lblNewerVersionDescription.TabIndex = 5;
            this.lblNewerVersionDescription.Text = "Newer versions of the following updates are available in the Comparison Repository. If you would like to update the Base Repository with these versions, select one or more items and click Update.";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnUpdate.Location = new System.Drawing.Point(700, 395);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 4;
            this.btnUpdate.Text = "&Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // dgNewVersions
            // 
            this.dgNewVersions.AllowUserToAddRows = false;
            this.dgNewVersions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgNewVersions.Location = new System.Drawing.Point(11, 49);
            this.dgNewVersions.Name = "dgNewVersions";
            this.dgNewVersions.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgNewVersions.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dgNewVersions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgNewVersions.Size = new System.Drawing.Size(760, 340);
            this.dgNewVersions.TabIndex = 3;
            this.dgNewVersions.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgNewVersions_CellValueChanged);
            this.dgNewVersions.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgNewVersions_CellContentClick_1);
            // 
            // tpgChangedFiles
            // 
            this.tpgChangedFiles.Controls.Add(this.lblChangedFilesDescription);
            this.tpgChangedFiles.Controls.Add(this.btnAddCopy);
            this.tpgChangedFiles.Controls.Add(this.dgChangedFiles);
            this.tpgChangedFiles.Location = new System.Drawing.Point(4, 24);
            this.tpgChangedFiles.Name = "tpgChangedFiles";
            this.tpgChangedFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tpgChangedFiles.Size = new System.Drawing.Size(787, 422);
            this.tpgChangedFiles.TabIndex = 1;
            this.tpgChangedFiles.Text = "Changed Files";
            this.tpgChangedFiles.UseVisualStyleBackColor = true;
            // 
            // lblChangedFilesDescription
            // 
            this.lblChangedFilesDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChangedFilesDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblChangedFilesDescription.Location = new System.Drawing.Point(11, 10);
            this.lblChangedFilesDescription.Name = "lblChangedFilesDescription";
            this.lblChangedFilesDescription.Size = new System.Drawing.Size(764, 32);
            this.lblChangedFilesDescription.TabIndex = 5;
            this.lblChangedFilesDescription.Text = resources.GetString("lblChangedFilesDescription.Text");
            // 
            // btnAddCopy
            // 
            this.btnAddCopy.Enabled = false;
            this.btnAddCopy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddCopy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddCopy.Location = new System.Drawing.Point(700, 395);
            this.btnAddCopy.Name = "btnAddCopy";
            this.btnAddCopy.Size = new System.Drawing.Size(75, 23);
            this.btnAddCopy.TabIndex = 4;
            this.btnAddCopy.Text = "&Replace";
            this.btnAddCopy.UseVisualStyleBackColor = true;
            this.btnAddCopy.Click += new System.EventHandler(this.btnAddCopy_Click);
            // 
            // dgChangedFiles
            // 
            this.dgChangedFiles.AllowUserToAddRows = false;
            this.dgChangedFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgChangedFiles.Location = new System.Drawing.Point(11, 49);
            this.dgChangedFiles.Name = "dgChangedFiles";
            this.dgChangedFiles.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgChangedFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgChangedFiles.Size = new System.Drawing.Size(760, 340);
            this.dgChangedFiles.TabIndex = 3;
            this.dgChangedFiles.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgChangedFiles_CellValueChanged);
            this.dgChangedFiles.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgChangedFiles_CellContentClick);
            // 
            // tpgAddedUpdates
            // 
            this.tpgAddedUpdates.Controls.Add(this.lblAddedUpdatesDescription);
            this.tpgAddedUpdates.Controls.Add(this.btnRemove);
            this.tpgAddedUpdates.Controls.Add(this.dgUpdatesToRemove);
            this.tpgAddedUpdates.Location = new System.Drawing.Point(4, 24);
            this.tpgAddedUpdates.Name = "tpgAddedUpdates";
            this.tpgAddedUpdates.Size = new System.Drawing.Size(787, 422);
            this.tpgAddedUpdates.TabIndex = 2;
            this.tpgAddedUpdates.Text = "Updates to Remove";
            this.tpgAddedUpdates.UseVisualStyleBackColor = true;
            // 
            // lblAddedUpdatesDescription
            // 
            this.lblAddedUpdatesDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddedUpdatesDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAddedUpdatesDescription.Location = new System.Drawing.Point(11, 10);
            this.lblAddedUpdatesDescription.Name = "lblAddedUpdatesDescription";
            this.lblAddedUpdatesDescription.Size = new System.Drawing.Size(764, 32);
            this.lblAddedUpdatesDescription.TabIndex = 5;
            this.lblAddedUpdatesDescription.Text = resources.GetString("lblAddedUpdatesDescription.Text");
            // 
            // btnRemove
            // 
            this.btnRemove.Enabled = false;
            this.btnRemove.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRemove.Location = new System.Drawing.Point(700, 395);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // dgUpdatesToRemove
            // 
            this.dgUpdatesToRemove.AllowUserToAddRows = false;
            this.dgUpdatesToRemove.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgUpdatesToRemove.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgUpdatesToRemove.Location = new System.Drawing.Point(11, 49);
            this.dgUpdatesToRemove.Name = "dgUpdatesToRemove";
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgUpdatesToRemove.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgUpdatesToRemove.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgUpdatesToRemove.Size = new System.Drawing.Size(760, 340);
            this.dgUpdatesToRemove.TabIndex = 3;
            this.dgUpdatesToRemove.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgAddedUpdates_CellValueChanged);
            this.dgUpdatesToRemove.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgAddedUpdates_CellContentClick);
            // 
            // tpgRemovedUpdates
            // 
            this.tpgRemovedUpdates.Controls.Add(this.lblRemovedUpdatesDescription);
            this.tpgRemovedUpdates.Controls.Add(this.btnAdd);
            this.tpgRemovedUpdates.Controls.Add(this.dgUpdatesToAdd);
            this.tpgRemovedUpdates.Location = new System.Drawing.Point(4, 24);
            this.tpgRemovedUpdates.Name = "tpgRemovedUpdates";
            this.tpgRemovedUpdates.Size = new System.Drawing.Size(787, 422);
            this.tpgRemovedUpdates.TabIndex = 3;
            this.tpgRemovedUpdates.Text = "Updates to Add";
            this.tpgRemovedUpdates.UseVisualStyleBackColor = true;
            // 
            // lblRemovedUpdatesDescription
            // 
            this.lblRemovedUpdatesDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRemovedUpdatesDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRemovedUpdatesDescription.Location = new System.Drawing.Point(11, 10);
            this.lblRemovedUpdatesDescription.Name = "lblRemovedUpdatesDescription";
            this.lblRemovedUpdatesDescription.Size = new System.Drawing.Size(764, 32);
            this.lblRemovedUpdatesDescription.TabIndex = 5;
            this.lblRemovedUpdatesDescription.Text = resources.GetString("lblRemovedUpdatesDescription.Text");
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAdd.Location = new System.Drawing.Point(700, 395);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // dgUpdatesToAdd
            // 
            this.dgUpdatesToAdd.AllowUserToAddRows = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgUpdatesToAdd.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgUpdatesToAdd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgUpdatesToAdd.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgUpdatesToAdd.Location = new System.Drawing.Point(11, 49);
            this.dgUpdatesToAdd.Name = "dgUpdatesToAdd";
            this.dgUpdatesToAdd.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgUpdatesToAdd.Size = new System.Drawing.Size(760, 340);
            this.dgUpdatesToAdd.TabIndex = 3;
            this.dgUpdatesToAdd.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgRemovedUpdates_CellValueChanged);
            this.dgUpdatesToAdd.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgRemovedUpdates_CellContentClick);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(708, 550);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BackgroundImage = global::RepositoryManager.Properties.Resources.WizardTitle;
            this.panel1.Controls.Add(this.lblComparisonReportTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(794, 44);
            this.panel1.TabIndex = 14;
            // 
            // lblComparisonReportTitle
            // 
            this.lblComparisonReportTitle.AutoSize = true;
            this.lblComparisonReportTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblComparisonReportTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblComparisonReportTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblComparisonReportTitle.ForeColor = System.Drawing.Color.White;
            this.lblComparisonReportTitle.Location = new System.Drawing.Point(194, 14);
            this.lblComparisonReportTitle.Name = "lblComparisonReportTitle";
            this.lblComparisonReportTitle.Size = new System.Drawing.Size(131, 16);
            this.lblComparisonReportTitle.TabIndex = 9;
            this.lblComparisonReportTitle.Text = "Comparison Report";
            // 
            // waitWorker
            // 
            this.waitWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.waitWorker_DoWork);
            // 
            // btnReport
            // 
            this.btnReport.Location = new System.Drawing.Point(589, 550);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(113, 23);
            this.btnReport.TabIndex = 15;
            this.btnReport.Text = "Comparison Report";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // saveFileDlg
            // 
            this.saveFileDlg.Filter = "Html File (*.html)|*.html|Html Files(*.htm)|*.htm";
            // 
            // frmRepositoryCompare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 578);
            this.Controls.Add(this.btnReport);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tabContents);
            this.Controls.Add(this.txtBaseRepository);
            this.Controls.Add(this.txtComparisonRepository);
            this.Controls.Add(this.lblComparisonRepository);
            this.Controls.Add(this.lblBaseRepository);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRepositoryCompare";
            this.Text = "Repository Comparison Report";
            this.Load += new System.EventHandler(this.frmRepositoryCompare_Load);
            this.Shown += new System.EventHandler(this.frmRepositoryCompare_Shown);
            this.tabContents.ResumeLayout(false);
            this.tpgNewerVersions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgNewVersions)).EndInit();
            this.tpgChangedFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgChangedFiles)).EndInit();
            this.tpgAddedUpdates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgUpdatesToRemove)).EndInit();
            this.tpgRemovedUpdates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgUpdatesToAdd)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
