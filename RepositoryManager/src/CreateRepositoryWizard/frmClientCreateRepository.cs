/*
 * Runs a client repository wizard of up to six pages that all share one ImportData, so each page
 * reads and writes the same selections. SetPages picks the active sequence in m_lstControls from
 * the welcome page's LoadExisting choice. m_hashButtons ties every page to its step button for
 * highlighting and check marks. Next checks the current page before advancing, for example for a
 * duplicate name or a cancelled NextButtonPressed, and sets DirtyFlag; Back clears it. On the
 * summary page a BackgroundWorker builds the repository while a modal PleaseWait window blocks
 * until the worker closes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IComponent = Interfaces.Applications.Objects.IComponent;
using System.Drawing;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.CreateRepositoryWizard
{
    /// <summary>
    /// Client-mode Create/Load Repository wizard. Client repositories hold components, so the
    /// steps pick the line of business and system models instead of form factors and bundles.
    /// </summary>
    public partial class frmClientCreateRepository : Form, IWizard
    {
        /// <summary>
        /// The six pages are created once and kept for the wizard's lifetime, so going back shows
        /// the same page instance with its earlier state; SetPages only decides which of them are
        /// in the sequence.
        /// </summary>
        private ctrlWelcome m_ctrlWelcome;
        private ctrlNameAndDescription m_ctrlNameAndDescription;
        private ctrlSelectSources m_ctrlSelectSources;
        private ctrlClientSelectLineOfBusiness m_ctrlSelectLineOfBusiness;
        private ctrlClientSelectSystemModels m_ctrlSelectSystemModels;
        private ctrlClientSummary m_ctrlSummary;
        /// <summary>
        /// The active page sequence, indexed by m_iCurrent: six pages when creating, and three
        /// (welcome, sources, summary) when loading an existing repository.
        /// </summary>
        private List<UserControl> m_lstControls = new List<UserControl>();
        /// <summary>
        /// Holds all six pages whatever the sequence, so ShowPage can find the step button of the
        /// page shown in ctrlPanel.
        /// </summary>
        private Dictionary<Control, Button> m_hashButtons = new Dictionary<Control, Button>();
        private int m_iCurrent = 0;
        private ImportData m_importData;
        private Form m_parent;
        private string m_strMessage = "";
        /// <summary>
        /// Kept in a field so waitWorker_DoWork can hand the same window to
        /// Utility.CloseWaitWindow.
        /// </summary>
        private PleaseWait waitWindow;

        /// <summary>
        /// Raised only when leaving the sources page on a non-empty path; a handler that sets
        /// Cancel keeps the wizard on that page with Next disabled.
        /// </summary>
        public event ButtonPressedDelegate NextButtonPressed;

        public frmClientCreateRepository(Form parent, ref ImportData repData)
        {
            InitializeComponent();
            m_parent = parent;
            // A null repData is replaced by a new ImportData held in the field, and every page
            // below receives this same instance.
            m_importData = (repData != null) ? repData : new ImportData();
            m_ctrlWelcome = new ctrlWelcome(this, ref m_importData);
            m_ctrlNameAndDescription = new ctrlNameAndDescription(ref m_importData, this);
            m_ctrlSelectSources = new ctrlSelectSources(ref m_importData, this);
            m_ctrlSelectLineOfBusiness = new ctrlClientSelectLineOfBusiness(ref m_importData, this);
            m_ctrlSelectSystemModels = new ctrlClientSelectSystemModels(ref m_importData, this);
            m_ctrlSummary = new ctrlClientSummary(m_importData, this);
            m_hashButtons.Add(m_ctrlWelcome, btnWelcome);
            m_hashButtons.Add(m_ctrlNameAndDescription, btnNameAndDescription);
            m_hashButtons.Add(m_ctrlSelectSources, btnSelectRepository);
            m_hashButtons.Add(m_ctrlSelectLineOfBusiness, btnLineOfBusiness);
            m_hashButtons.Add(m_ctrlSelectSystemModels, btnSelectModels);
            m_hashButtons.Add(m_ctrlSummary, btnSummary);
            // Starts with the full create sequence; SetPages runs again with the welcome page's
            // choice when Next leaves that page.
            SetPages(false);
        }

        /// <summary>
        /// Loading an existing repository needs only the welcome, source and summary pages.
        /// </summary>
        private void SetPages(bool bLoadExisting)
        {
            m_lstControls.Clear();
            m_lstControls.Add(m_ctrlWelcome);
            if (!bLoadExisting)
                m_lstControls.Add(m_ctrlNameAndDescription);
            m_lstControls.Add(m_ctrlSelectSources);
            if (!bLoadExisting)
            {
                m_lstControls.Add(m_ctrlSelectLineOfBusiness);
                m_lstControls.Add(m_ctrlSelectSystemModels);
            }
            m_lstControls.Add(m_ctrlSummary);
            foreach (KeyValuePair<Control, Button> pair in m_hashButtons)
            {
                // Steps outside the active sequence are greyed; in load mode, for example, the
                // name, line of business and models buttons get ControlDark.
                pair.Value.ForeColor = m_lstControls.Contains((UserControl)pair.Key) ? Color.Black : SystemColors.ControlDark;
            }
        }

        private void frmClientCreateRepository_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
            ShowPage(0);
        }

        private void ShowPage(int iPage)
        {
            // ctrlPanel holds at most one page, at index 0, so the page found there is the one
            // being left.
            if (ctrlPanel.Controls.Count > 0)
            {
                Button leaving = m_hashButtons[ctrlPanel.Controls[0]];
                leaving.BackColor = leaving.Parent.BackColor;
                // Moving forward marks the step being left with a check, and moving back clears
                // it; a jump from sources to summary checks only the sources step.
                leaving.Image = (iPage > m_iCurrent) ? Properties.Resources.Check : null;
                ctrlPanel.Controls.RemoveAt(0);
            }
            m_iCurrent = iPage;
            ctrlPanel.Controls.Add(m_lstControls[m_iCurrent]);
            m_hashButtons[m_lstControls[m_iCurrent]].BackColor = Color.White;
            btnBack.Enabled = m_iCurrent > 0;
            // The last index gets Finish: with six pages, index 5 gives 5 + 1 == 6, and with three
            // pages index 2 does.
            btnNext.Text = (m_iCurrent + 1 == m_lstControls.Count) ? "&Finish" : "&Next >";
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Control current = ctrlPanel.Controls[0];
            if (current is ctrlWelcome)
            {
                // Welcome sits at index 0 in both sequences, so after the rebuild index 1 is the
                // name page when creating and the sources page when loading.
                SetPages(m_importData.LoadExisting);
            }
            else if (current is ctrlNameAndDescription && LoadedRepositories.Repositories.ContainsKey(m_importData.Name))
            {
                // Next stays disabled on the name page; in this form only EnableNextButton turns
                // it back on.
                btnNext.Enabled = false;
                MessageBox.Show("Please provide a different name, a repository with the same name is already loaded!",
                    "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (current is ctrlSelectSources)
            {
                // An empty repository needs no line of business or models, so it jumps straight to
                // the summary, the last page.
                if (m_importData.CreateEmpty)
                {
                    m_importData.DirtyFlag = true;
                    ShowPage(m_lstControls.Count - 1);
                    return;
                }
                CancelEventArgs cancelEventArgs = new CancelEventArgs();
                if (NextButtonPressed != null)
                {
                    // Handlers run synchronously, so Cancel is read after all of them return; with
                    // no handler attached the wizard simply advances.
                    NextButtonPressed(cancelEventArgs);
                    if (cancelEventArgs.Cancel)
                    {
                        btnNext.Enabled = false;
                        return;
                    }
                }
            }
            else if (current is ctrlClientSummary)
            {
                // FinishImport decides whether to build, and the wizard stays on the summary if
                // building fails.
                FinishImport();
                return;
            }
            // Pages rebuild their lists when they see DirtyFlag.
            m_importData.DirtyFlag = true;
            ShowPage(m_iCurrent + 1);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Going back clears DirtyFlag so the earlier page keeps its lists instead of
            // rebuilding them.
            m_importData.DirtyFlag = false;
            // The empty repository path jumps from the sources page to the summary.
            ShowPage((ctrlPanel.Controls[0] is ctrlClientSummary && m_importData.CreateEmpty) ? m_lstControls.IndexOf(m_ctrlSelectSources) : m_iCurrent - 1);
        }

        /// <summary>
        /// Builds the repository on a worker behind the wait window, unless an existing repository
        /// was loaded; a failure keeps the wizard open.
        /// </summary>
        private void FinishImport()
        {
            // Builds when CreateEmpty is set or when not loading an existing repository; only a
            // plain load goes straight to OK.
            if (m_importData.CreateEmpty || !m_importData.LoadExisting)
            {
                // Cleared before the worker starts, so both CreateEmptyRepository and
                // CreateNewRepository receive an empty location.
                m_importData.Location = "";
                waitWindow = new PleaseWait(m_parent);
                // The worker starts before ShowDialog, whose modal loop blocks here until the
                // worker's Invoke closes the window; the window's DialogResult then reports
                // success.
                waitWorker.RunWorkerAsync(waitWindow);
                if (waitWindow.ShowDialog() != DialogResult.OK)
                {
                    // m_strMessage holds whatever the failed operation wrote, and the wizard stays
                    // open on the summary page.
                    MessageBox.Show("Error while creating repository - " + m_strMessage, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Setting the form's DialogResult closes the wizard when it runs as a modal dialog.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The new repository receives the source's Windows components for the chosen lines of
        /// business and models, the same search the models page lists from.
        /// </summary>
        private bool CreateRepository()
        {
            // The same filters go to both the component search and CreateNewRepository, so the new
            // repository is created with the filters that picked its components.
            SearchFilters filters = Utility.CreateSearchFilterForOSAndSystems(OperatingSystemFilter.Windows, m_importData.AllSystemModels, m_importData.SelectedSystemModels);
            LineOfBusiness lineOfBusinessFilter = new LineOfBusiness();
            lineOfBusinessFilter.Optiplex = m_importData.Optiplex;
            lineOfBusinessFilter.Latitude = m_importData.Latitude;
            lineOfBusinessFilter.Precision = m_importData.Precision;
            filters.AddFilter(lineOfBusinessFilter);
            List<IComponent> lstComponents = new List<IComponent>();
            // On failure the search's message is left in m_strMessage and no repository is
            // created.
            if (!ComponentOperations.GetComponentsForRepository(filters, m_importData.Repository, ref lstComponents, ref m_strMessage))
                return false;
            // NewRepository is filled through ref, so the created repository ends up in the shared
            // ImportData.
            return RepositoryOperations.CreateNewRepository(m_importData.Repository, ref m_importData.NewRepository, m_importData.Name,
                m_importData.Location, m_importData.Description, null, lstComponents, false, filters, ref m_strMessage);
        }

        /// <summary>
        /// Runs on the worker thread; the UI thread reads m_strMessage and ImportData.NewRepository
        /// only after ShowDialog returns.
        /// </summary>
        private void waitWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool bCreated = false;
            if (m_importData.CreateEmpty)
                bCreated = RepositoryOperations.CreateEmptyRepository(ref m_importData.NewRepository, m_importData.Name, m_importData.Location, m_importData.Description, ref m_strMessage);
            else
                bCreated = CreateRepository();
            WaitWindowCloseDelegate closeWorkerDelegate = new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            // Invoke marshals the close onto the UI thread and blocks until it runs, so the wait
            // window is closed by the thread that owns it.
            this.Invoke(closeWorkerDelegate, new object[] { waitWindow, bCreated });
        }

        /// <summary>
        /// IWizard members through which the pages, which are given this form, set the navigation
        /// buttons.
        /// </summary>
        public void EnableNextButton(bool bEnable)
        {
            btnNext.Enabled = bEnable;
        }

        public void EnableBackButton(bool bEnable)
        {
            btnBack.Enabled = bEnable;
        }

        public void EnableCancelButton(bool bEnable)
        {
            btnCancel.Enabled = bEnable;
        }

        public void SetTitle(string strTitle)
        {
            // Sets both the window caption and the banner label.
            this.Text = strTitle;
            lblTitle.Text = strTitle;
        }
    }
}
