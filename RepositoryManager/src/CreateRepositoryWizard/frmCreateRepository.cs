/*
 * Runs a multi-page wizard that either builds a new repository or loads an existing one, with
 * every page sharing one ImportData object. The constructor creates all nine page controls and
 * links each one to a sidebar button. btnNext_Click and btnBack_Click then swap one page at a time
 * into ctrlPanel, following a page list chosen on the Welcome page. On the last page, FinishImport
 * starts waitWorker behind a modal PleaseWait window to create the repository off the UI thread.
 * The form's DialogResult reports success to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using RepositoryManager.CreateRepositoryWizard;
using RepositoryManager.Properties;
using System.ComponentModel;
using Interfaces.Applications.Objects;

namespace RepositoryManager.CreateRepositoryWizard
{
    /// <summary>
    /// Each page gets this form as its IWizard, so pages can call EnableNextButton,
    /// EnableBackButton, EnableCancelButton and SetTitle, and can subscribe to NextButtonPressed.
    /// </summary>
    public class frmCreateRepository : Form, IWizard
    {
        #region Members
        /// <summary>
        /// The page controls are created once and reused, so values a user entered survive moving
        /// Back and Next and switching between page lists.
        /// </summary>
        private ctrlNameAndDescription m_ctrlNameAndDescription;
        private ctrlWelcome m_ctrlWelcome;
        private ctrlSelectSources m_ctrlSelectSources;
        private ctrlSelectSystemModels m_ctrlSelectSystemModels;
        private ctrlSelectOperatingSystems m_ctrlSelectOperatingSystems;
        private ctrlSelectBundles m_ctrlSelectBundles;
        private ctrlSummary m_ctrlSummary;
        private ctrlSelectAdditionalComponents m_ctrlSelectAdditionalComponents;
        private ctrlSelectFormFactor m_ctrlSelectFormFactor;
        /// <summary>
        /// Ordered pages for the current path; m_iCurrent and m_iPrevious index into this list, not
        /// into the sidebar.
        /// </summary>
        private List<UserControl> m_lstControls;
        /// <summary>
        /// Index in m_lstControls of the page now shown in ctrlPanel.
        /// </summary>
        private int m_iCurrent;
        /// <summary>
        /// Index of the page Back returns to; -1 means there is none, and Back is then disabled.
        /// </summary>
        private int m_iPrevious;
        /// <summary>
        /// Count of m_lstControls, reset by each Wizard... method whenever the list is rebuilt.
        /// </summary>
        private int m_iMax;
        /// <summary>
        /// The single data object that all pages edit through their ref parameter and that the
        /// repository operations read.
        /// </summary>
        private ImportData m_importData;
        private Form m_parent;
        private Image m_imgCheck;
        /// <summary>
        /// Maps each page control to its sidebar button, so navigation can restyle the button of
        /// whatever control sits in ctrlPanel.Controls[0].
        /// </summary>
        private Dictionary<Control, Button> m_hashButtons;
        /// <summary>
        /// Receives error text from RepositoryOperations by ref; FinishImport shows it when
        /// creation fails.
        /// </summary>
        private string m_strMessage;
        /// <summary>
        /// Created by FinishImport and passed to waitWorker, which closes it from DoWork through
        /// Invoke.
        /// </summary>
        private PleaseWait waitWindow;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Panel ctrlPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnWelcome;
        private System.Windows.Forms.Button btnNameAndDescription;
        private System.Windows.Forms.Button btnSelectRepository;
        private System.Windows.Forms.Button btnFormFactor;
        private System.Windows.Forms.Button btnSelectOS;
        private System.Windows.Forms.Button btnSelectModels;
        private System.Windows.Forms.Button btnSelectBundles;
        private System.Windows.Forms.Button btnAdditionalComponents;
        private System.Windows.Forms.Button btnSummary;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.BackgroundWorker waitWorker;
        private System.Windows.Forms.SaveFileDialog dlgSaveFile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTitle;
        #endregion Members

        #region Construction/Initialization
        /// <summary>
        /// Constructor for CreateRepository Wizard form
        /// </summary>
        /// <param name="parent">Parent form</param>
        public frmCreateRepository( Form parent, ref ImportData repData )
        {
            // Must run first, because InitializeControls stores the designer-created buttons in
            // m_hashButtons.
            InitializeComponent();
            // Must exist before InitializeControls, which adds one entry per page.
            m_hashButtons = new Dictionary<Control, Button>();
            m_iCurrent = 0;
            m_iPrevious = -1;
            m_parent = parent;
            // When the caller passes null, the wizard works on its own new ImportData.
            if ( null == repData )
                m_importData = new ImportData();
            else
                m_importData = repData;
            InitializeControls();
            // Nine pages at this point; frmCreateRepository_Load rebuilds the same nine-page list
            // before anything is shown.
            m_iMax = m_lstControls.Count;
            m_imgCheck = RepositoryManager.Properties.Resources.Check;
        }

        /// <summary>
        /// Sets up sub control elements
        /// </summary>
        private void InitializeControls()
        {
            // All pages receive the same m_importData reference, so a change made on one page is
            // visible on the others and in FinishImport.
            m_ctrlWelcome = new ctrlWelcome( this, ref m_importData );
            m_ctrlNameAndDescription = new ctrlNameAndDescription( ref m_importData, this );
            m_ctrlSelectSources = new ctrlSelectSources( ref m_importData, this );
            m_ctrlSelectFormFactor = new ctrlSelectFormFactor( ref m_importData, this );
            m_ctrlSelectSystemModels = new ctrlSelectSystemModels( ref m_importData, this );
            m_ctrlSelectOperatingSystems = new ctrlSelectOperatingSystems( ref m_importData, this );
            m_ctrlSelectBundles = new ctrlSelectBundles( ref m_importData, this );
            m_ctrlSelectAdditionalComponents = new ctrlSelectAdditionalComponents( ref m_importData, this );
            m_ctrlSummary = new ctrlSummary( m_importData, this );

            // The order of Add calls sets the Next order; the button map itself does not depend on
            // order.
            m_lstControls = new List<UserControl>();

            m_lstControls.Add( m_ctrlWelcome );
            m_hashButtons.Add( m_ctrlWelcome, btnWelcome );

            m_lstControls.Add( m_ctrlNameAndDescription );
            m_hashButtons.Add( m_ctrlNameAndDescription, btnNameAndDescription );

            m_lstControls.Add( m_ctrlSelectSources );
            m_hashButtons.Add( m_ctrlSelectSources, btnSelectRepository );

            m_lstControls.Add( m_ctrlSelectFormFactor );
            m_hashButtons.Add( m_ctrlSelectFormFactor, btnFormFactor );

            m_lstControls.Add( m_ctrlSelectOperatingSystems );
            m_hashButtons.Add( m_ctrlSelectOperatingSystems, btnSelectOS );

            m_lstControls.Add( m_ctrlSelectSystemModels );
            m_hashButtons.Add( m_ctrlSelectSystemModels, btnSelectModels );

            m_lstControls.Add( m_ctrlSelectBundles );
            m_hashButtons.Add( m_ctrlSelectBundles, btnSelectBundles );

            m_lstControls.Add( m_ctrlSelectAdditionalComponents );
            m_hashButtons.Add( m_ctrlSelectAdditionalComponents, btnAdditionalComponents );

            m_lstControls.Add( m_ctrlSummary );
            m_hashButtons.Add( m_ctrlSummary, btnSummary );
        }

        /// <summary>
        /// Creation handler for CreateRepository Wizard window
        /// </summary>
        /// <param name="sender">Sender object - frmCreateRepository</param>
        /// <param name="e">Event Arguments</param>
        private void frmCreateRepository_Load( object sender, EventArgs e )
        {
            // Place the wizard relative to m_parent before it is first shown.
            Utility.SetChildWindowPosition( m_parent, this );
            m_ctrlWelcome.Show();
            SelectButton( m_hashButtons[m_ctrlWelcome] );
            // Starts on the full create-new path; btnNext_Click picks the final path when the user
            // leaves the Welcome page.
            WizardForCreateNew();
            // m_iCurrent is 0 here, so the Welcome page is the first one shown.
            ctrlPanel.Controls.Add( m_lstControls[m_iCurrent] );
            // Back is disabled because m_iPrevious is still -1.
            btnBack.Enabled = false;
        }
        #endregion Constructions/Initialization

        #region General Button Handling
        /// <summary>
        /// Setup graphics to get a "selected" look for a button
        /// </summary>
        /// <param name="button">button to setup</param>
        private void SelectButton( Button button )
        {
            // A white background marks the page now shown.
            button.BackColor = Color.White;
            button.ForeColor = Color.Black;
        }

        /// <summary>
        /// Setup graphics to get an "unselected" look for a button
        /// </summary>
        /// <param name="button">button to setup</param>
        private void UnSelectButton( Button button )
        {
            button.ForeColor = Color.Black;
            // Uses the sidebar panel's colour, so the button blends back into the sidebar.
            button.BackColor = button.Parent.BackColor;
        }

        /// <summary>
        /// Setup graphics to get an "checked" look for a button
        /// </summary>
        /// <param name="button">button to setup</param>
        private void CheckButton( Button button )
        {
            // A check image marks a page the user has already passed.
            button.Image = m_imgCheck;
        }

        /// <summary>
        /// Setup graphics to get an "unchecked" look for a button
        /// </summary>
        /// <param name="button">button to setup</param>
        private void UnCheckButton( Button button )
        {
            button.Image = null;
        }

        /// <summary>
        /// Fix buttons when loading an existing repository
        /// </summary>
        private void ResetButtonsForLoadRepository()
        {
            // Buttons are matched by their designer Name, so renaming a button in the designer
            // changes which ones stay styled.
            foreach ( Button b in m_hashButtons.Values )
            {
                if ( ( "btnWelcome" != b.Name ) && ( "btnSelectRepository" != b.Name ) )
                {
                    UnCheckButton( b );
                    // Pages left out of the load-existing path are grayed out.
                    b.ForeColor = SystemColors.ControlDark;
                }
            }
        }

        /// <summary>
        /// Fix buttons when creating an empty repository
        /// </summary>
        private void ResetButtonsForCreateEmpty()
        {
            foreach ( Button b in m_hashButtons.Values )
            {
                // Same as the load-existing reset, but here Welcome and Name and Description stay
                // active.
                if ( ( "btnWelcome" != b.Name ) && ( "btnNameAndDescription" != b.Name ) )
                {
                    UnCheckButton( b );
                    b.ForeColor = SystemColors.ControlDark;
                }
            }
        }
        #endregion General Button Handling

        #region Wizard  Flow Handling
        /// <summary>
        /// Fix up wizard for the user created a new repository
        /// </summary>
        private void WizardForCreateNew()
        {
            // Welcome, name, sources, form factor, OS, models, bundles, extra components and
            // summary, so m_iMax becomes 9 and the summary is at index 8.
            m_lstControls.Clear();
            m_lstControls.Add( m_ctrlWelcome );
            m_lstControls.Add( m_ctrlNameAndDescription );
            m_lstControls.Add( m_ctrlSelectSources );
            m_lstControls.Add( m_ctrlSelectFormFactor );
            m_lstControls.Add( m_ctrlSelectOperatingSystems );
            m_lstControls.Add( m_ctrlSelectSystemModels );
            m_lstControls.Add( m_ctrlSelectBundles );
            m_lstControls.Add( m_ctrlSelectAdditionalComponents );
            m_lstControls.Add( m_ctrlSummary );

            m_iMax = m_lstControls.Count;
        }

        /// <summary>
        /// Fix up wizard for the user loading an existing reppository
        /// </summary>
        private void WizadForLoadExisting()
        {
            // Three pages: with m_iCurrent 1 on the sources page, one more Next gives 2 + 1 == 3,
            // so the summary becomes the Finish page.
            m_lstControls.Clear();
            m_lstControls.Add( m_ctrlWelcome );
            m_lstControls.Add( m_ctrlSelectSources );
            m_lstControls.Add( m_ctrlSummary );
            m_iMax = m_lstControls.Count;
        }

        /// <summary>
        /// Fix up wizard for the user creating a blank repository
        /// </summary>
        private void WizadForCreareBlank()
        {
            // Three pages, with name and description in place of source selection.
            m_lstControls.Clear();
            m_lstControls.Add( m_ctrlWelcome );
            m_lstControls.Add( m_ctrlNameAndDescription );
            m_lstControls.Add( m_ctrlSummary );
            m_iMax = m_lstControls.Count;
        }

        /// <summary>
        /// Navigation logic for the wizard
        /// </summary>
        /// <param name="sender">The Next Button</param>
        /// <param name="e">Event Data</param>
        private void btnNext_Click( object sender, EventArgs e )
        {
            // Passed to NextButtonPressed subscribers, who may set Cancel to keep the user on the
            // sources page.
            CancelEventArgs cancelEventArgs = new CancelEventArgs();
            // Reset on each click; the branches below switch it back to Finish when the last page
            // is reached.
            btnNext.Text = "&Next >";
            // if the next button is pressed on the WelcomeScreen check for the two choices
            if ( ctrlPanel.Controls[0] is ctrlWelcome )
            {
                // The Welcome choice sets the page list before the index checks below, so m_iMax
                // already reflects the chosen path.
                if ( m_importData.LoadExisting )
                {
                    ResetButtonsForLoadRepository();
                    WizadForLoadExisting();
                }
                else
                    WizardForCreateNew();
            }

            // When creating an empty repository, the pages between sources and summary are
            // skipped.
            if ( true == m_importData.CreateEmpty )
            {
                if ( ctrlPanel.Controls[0] is ctrlSelectSources )
                {
                    UnSelectButton( m_hashButtons[ctrlPanel.Controls[0]] );
                    CheckButton( m_hashButtons[ctrlPanel.Controls[0]] );
                    ctrlPanel.Controls.RemoveAt( 0 );
                    // Post-increment, so m_iPrevious keeps the sources index and Back returns
                    // there, while the panel shows m_lstControls[m_iMax - 1], the summary.
                    m_iPrevious = m_iCurrent++;
                    m_importData.DirtyFlag = true;
                    ctrlPanel.Controls.Add( m_lstControls[m_iMax - 1] );
                    SelectButton( m_hashButtons[ctrlPanel.Controls[0]] );
                    btnBack.Enabled = true;
                    btnNext.Text = "&Finish";
                    return;
                }
                else if ( ctrlPanel.Controls[0] is ctrlSummary )
                {
                    FinishImport();
                    // A None result means creation failed, so the wizard stays on the summary
                    // page.
                    if ( DialogResult.None == DialogResult )
                        return;
                }
            }
            // True on every page except the last. For example, on the 9-page path, m_iCurrent 7
            // gives 8 < 9, so the wizard moves on to the summary.
            if ( m_iCurrent + 1 < m_iMax )
            {

                if ( ctrlPanel.Controls[0] is ctrlSelectSources )
                {
                    if ( null != NextButtonPressed )
                    {
                        // Subscribers run on the UI thread before the page changes; a cancel
                        // disables Next and leaves the page as it is.
                        NextButtonPressed( cancelEventArgs );
                        if ( cancelEventArgs.Cancel )
                        {
                            btnNext.Enabled = false;
                            return;
                        }
                    }
                }
                if ( ctrlPanel.Controls[0] is ctrlNameAndDescription )
                {
                    // m_importData.Name must not be null here, because Dictionary.ContainsKey
                    // throws on a null key.
                    if ( CheckDuplicateRepositoryName() )
                    {
                        btnNext.Enabled = false;
                        // Next stays disabled after the duplicate-name message until a page calls
                        // EnableNextButton.
                        MessageBox.Show( "Please provide a different name, a repository with the same name is already loaded!",
                            "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Information );
                        return;
                    }
                }
                UnSelectButton( m_hashButtons[ctrlPanel.Controls[0]] );
                // The page being left gets a check mark in the sidebar.
                CheckButton( m_hashButtons[ctrlPanel.Controls[0]] );
                ctrlPanel.Controls.RemoveAt( 0 );
                // For example, with m_iCurrent 1, m_iPrevious becomes 1 and m_iCurrent becomes 2.
                m_iPrevious = m_iCurrent++;
                m_importData.DirtyFlag = true;
                ctrlPanel.Controls.Add( m_lstControls[m_iCurrent] );
                SelectButton( m_hashButtons[ctrlPanel.Controls[0]] );
                btnBack.Enabled = true;
                // Reaching the last index turns the button into Finish; its DialogResult of OK
                // lets the Finish click close the dialog, unless FinishImport resets the form's
                // result to None.
                if ( m_iCurrent + 1 == m_iMax )
                {
                    btnNext.Text = "&Finish";
                    btnNext.DialogResult = DialogResult.OK;
                }
                else
                {
                    // Cleared on the other pages so that Next does not close the dialog.
                    btnNext.DialogResult = DialogResult.None;
                    // Removes any check mark left from an earlier visit while the page is current.
                    UnCheckButton( m_hashButtons[ctrlPanel.Controls[0]] );
                }
                return;
            }
            else if ( m_iCurrent + 1 == m_iMax )
            {
                btnNext.Text = "&Finish";
                FinishImport();
            }
        }

        /// <summary>
        /// Finish import here - 
        /// 1) create new repository and import bundles
        /// or 2) call done, by having caller use loaded repository
        /// </summary>
        private void FinishImport()
        {
            // Creation runs for an empty repository or a new one; loading an existing repository
            // needs no work here.
            if ( m_importData.CreateEmpty || !m_importData.LoadExisting )
            {
                // Cleared before the worker starts; CreateRepository passes this value to
                // CreateNewRepository.
                m_importData.Location = "";
                waitWindow = new PleaseWait( m_parent );
                // The worker is started before ShowDialog; its Invoke call waits on the UI thread,
                // which the wait window's modal loop keeps serving.
                waitWorker.RunWorkerAsync( waitWindow );
                // An OK result from the wait window is taken as success of the background
                // creation.
                if ( DialogResult.OK == waitWindow.ShowDialog() )
                {
                    // Setting the form's DialogResult ends a modal form, so the caller receives
                    // OK.
                    DialogResult = DialogResult.OK;
                    return;
                }
                else
                {
                    MessageBox.Show( "Error while creating repository - " + m_strMessage, "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    // None keeps the wizard open so the user can go Back and change the input.
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            // The load-existing path closes with OK and no further work.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Check whether a repository with the new name is already loaded
        /// </summary>
        /// <returns>true if the name is already in use, false otherwise</returns>
        private bool CheckDuplicateRepositoryName()
        {
            // A null collection counts as no duplicates.
            Dictionary<string, IRepository> repositories = LoadedRepositories.Repositories;
            if ( ( null != repositories ) && ( repositories.ContainsKey( m_importData.Name ) ) )
                return true;
            return false;
        }
        #endregion Wizard Flow Handling

        #region Repository Operations
        /// <summary>
        /// Create and import data into our new repository
        /// </summary>
        /// <returns>true if created with no errors, false otherwise</returns>
        private bool CreateRepository()
        {
            // drill down to only get the links beause that is all we need for an import
            SearchFilters searchFilter = null;
            // Builds one filter from the OS and model choices on the earlier pages; it is handed
            // to CreateNewRepository together with the selected bundles and additional components.
            searchFilter = Utility.CreateSearchFilterForOSAndSystems( m_importData.OsFilter, true, m_importData.SelectedSystemModels );
            // The new repository comes back through m_importData.NewRepository, and any error text
            // through m_strMessage.
            bool bCreated = RepositoryOperations.CreateNewRepository( 
                                m_importData.Repository, 
                                ref m_importData.NewRepository,
                                m_importData.Name,
                                m_importData.Location,
                                m_importData.Description,
                                m_importData.SelectedBundles,
                                null,
                                m_importData.AdditionalComponents,
                                searchFilter,
                                ref m_strMessage );
            if ( false == bCreated )
                return false;
            return true;
        }

        /// <summary>
        /// Create an empty repository
        /// </summary>
        /// <param name="repository">repository that gets populated with new repository</param>
        /// <param name="strName">repository name</param>
        /// <param name="strLocation">repository location</param>
        /// <param name="strDescription">repository description</param>
        /// <returns>true if created with no errors, false otherwise</returns>
        private bool CreateEmptyRepository( ref IRepository repository, string strName, string strLocation, string strDescription )
        {
            // Wraps RepositoryOperations so that error text lands in m_strMessage, which
            // FinishImport shows.
            return RepositoryOperations.CreateEmptyRepository( ref repository, strName, strLocation, 
                                                           strDescription, ref m_strMessage );
        }
        #endregion Repository Operations

        #region IWizard Interface
        /// <summary>
        /// Handler for back button
        /// </summary>
        /// <param name="sender">"Back" button</param>
        /// <param name="e">Event Data</param>
        private void btnBack_Click( object sender, EventArgs e )
        {
            // Undoes the OK set on the Finish button, so a later Next click does not close the
            // dialog.
            btnNext.DialogResult = DialogResult.None;
            // Back moves to m_iPrevious, which may not be m_iCurrent - 1; after the
            // empty-repository jump it is the sources page.
            if ( 0 <= m_iPrevious )
            {
                UnSelectButton( m_hashButtons[ctrlPanel.Controls[0]] );
                // The summary gets no check mark when left by Back, because it was never
                // completed.
                if ( !( ctrlPanel.Controls[0] is ctrlSummary ) )
                    CheckButton( m_hashButtons[ctrlPanel.Controls[0]] );
                ctrlPanel.Controls.RemoveAt( 0 );
                // Cleared on Back, while each Next sets it again.
                m_importData.DirtyFlag = false;
                ctrlPanel.Controls.Add( m_lstControls[m_iPrevious] );
                SelectButton( m_hashButtons[ctrlPanel.Controls[0]] );
                UnCheckButton( m_hashButtons[ctrlPanel.Controls[0]] );
                // For example, current 3 and previous 2 become current 2 and previous 1.
                m_iCurrent = m_iPrevious;
                m_iPrevious--;
                btnNext.Text = "&Next >";
            }
            // After returning to index 0, m_iPrevious is -1 and Back is disabled.
            if ( 0 > m_iPrevious )
                btnBack.Enabled = false;
        }

        /// <summary>
        /// Handler called by subcontrols to enable/disable 
        /// "Next" button controls
        /// </summary>
        /// <param name="bEnable">True to enable, false to disable</param>
        public void EnableNextButton( bool bEnable )
        {
            // Pages use this to block Next until their input is complete.
            btnNext.Enabled = bEnable;
        }

        /// <summary>
        /// Handler called by subcontrols to enable/disable 
        /// "Back" button controls
        /// </summary>
        /// <param name="bEnable">True to enable, false to disable</param>
        public void EnableBackButton( bool bEnable )
        {
            btnBack.Enabled = bEnable;
        }

        /// <summary>
        /// Handler called by subcontrols to enable/disable 
        /// "Cancel" button
        /// </summary>
        /// <param name="bEnable">True to enable, false to disable</param>
        public void EnableCancelButton( bool bEnable )
        {
            btnCancel.Enabled = bEnable;
        }

        /// <summary>
        /// Method called by test cases to set window title
        /// </summary>
        /// <param name="strTitle">Title to set</param>
        public void SetTitle( String strTitle )
        {
            // Sets both the window caption and the header label inside the title panel.
            this.Text = strTitle;
            lblTitle.Text = strTitle;
        }

        /// <summary>
        /// Registered handlers to notify user when the
        /// "Next" button is pressed
        /// </summary>
        public event ButtonPressedDelegate NextButtonPressed;

        #endregion IWizard

        #region Event Handlers
        /// <summary>
        /// Called when acviated, we'll use it on a modal dialog
        /// </summary>
        /// <param name="e"></param>
        protected override void OnActivated( EventArgs e )
        {
            base.OnActivated( e );
        }

        /// <summary>
        /// Background worker that creates the repository and then
        /// closes the wait window with the result
        /// </summary>
        /// <param name="sender"> The background worker</param>
        /// <param name="e">Event Data</param>
        private void waitWorker_DoWork( object sender, DoWorkEventArgs e )
        {
            // Runs on a worker thread, so it must not touch UI controls directly; the result goes
            // back through Invoke.
            bool bCreated = false;
            // The empty case is checked first, so CreateEmpty wins when both flags are set; the
            // location comes from dlgSaveFile.FileName, not from m_importData.Location.
            if ( m_importData.CreateEmpty )
                bCreated = CreateEmptyRepository( ref m_importData.NewRepository, m_importData.Name, dlgSaveFile.FileName, m_importData.Description );
            else if ( !m_importData.LoadExisting )
                bCreated = CreateRepository();
            // Invoke marshals the close onto the UI thread, which owns waitWindow, and passes
            // along whether creation succeeded.
            WaitWindowCloseDelegate closeWorkerDelegate = new WaitWindowCloseDelegate( Utility.CloseWaitWindow );
            this.Invoke( closeWorkerDelegate, new object[] { waitWindow, bCreated } );
        }
        #endregion Event Handlers

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Only the designer component container is disposed here; base.Dispose handles the
            // child controls.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( frmCreateRepository ) );
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.ctrlPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnWelcome = new System.Windows.Forms.Button();
            this.btnNameAndDescription = new System.Windows.Forms.Button();
            this.btnSelectRepository = new System.Windows.Forms.Button();
            this.btnFormFactor = new System.Windows.Forms.Button();
            this.btnSelectOS = new System.Windows.Forms.Button();
            this.btnSelectModels = new System.Windows.Forms.Button();
            this.btnSelectBundles = new System.Windows.Forms.Button();
            this.btnAdditionalComponents = new System.Windows.Forms.Button();
            this.btnSummary = new System.Windows.Forms.Button();
            this.waitWorker = new System.ComponentModel.BackgroundWorker();
            this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add( this.label2 );
            this.groupBox2.Controls.Add( this.btnCancel );
            this.groupBox2.Controls.Add( this.btnNext );
            this.groupBox2.Controls.Add( this.btnBack );
            this.groupBox2.Location = new System.Drawing.Point( -2, 378 );
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size( 591, 50 );
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0 );
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label2.Location = new System.Drawing.Point( 406, 13 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 15, 19 );
            this.label2.TabIndex = 13;
            this.label2.Text = "|";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point( 328, 12 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.SystemColors.Control;
            this.btnNext.Location = new System.Drawing.Point( 504, 12 );
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size( 75, 23 );
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next >";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler( this.btnNext_Click );
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.SystemColors.Control;
            this.btnBack.Location = new System.Drawing.Point( 423, 12 );
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size( 75, 23 );
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< &Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler( this.btnBack_Click );
            // 
            // ctrlPanel
            // 
            this.ctrlPanel.Location = new System.Drawing.Point( 213, 52 );
            this.ctrlPanel.Name = "ctrlPanel";
            this.ctrlPanel.Size = new System.Drawing.Size( 364, 321 );
            this.ctrlPanel.TabIndex = 4;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.flowLayoutPanel1.Controls.Add( this.btnWelcome );
            this.flowLayoutPanel1.Controls.Add( this.btnNameAndDescription );
            this.flowLayoutPanel1.Controls.Add( this.btnSelectRepository );
            this.flowLayoutPanel1.Controls.Add( this.btnFormFactor );
            this.flowLayoutPanel1.Controls.Add( this.btnSelectOS );
            this.flowLayoutPanel1.Controls.Add( this.btnSelectModels );
            this.flowLayoutPanel1.Controls.Add( this.btnSelectBundles );
            this.flowLayoutPanel1.Controls.Add( this.btnAdditionalComponents );
            this.flowLayoutPanel1.Controls.Add( this.btnSummary );
            this.flowLayoutPanel1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.flowLayoutPanel1.Location = new System.Drawing.Point( 0, 43 );
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size( 207, 341 );
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // btnWelcome
            // 
            this.btnWelcome.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.btnWelcome.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnWelcome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWelcome.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.btnWelcome.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnWelcome.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnWelcome.Location = new System.Drawing.Point( 0, 0 );
            this.btnWelcome.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnWelcome.Name = "btnWelcome";
            this.btnWelcome.Size = new System.Drawing.Size( 207, 30 );
            this.btnWelcome.TabIndex = 0;
            this.btnWelcome.TabStop = false;
            this.btnWelcome.Text = "Welcome";
            this.btnWelcome.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWelcome.UseVisualStyleBackColor = false;
            // 
            // btnNameAndDescription
            // 
            this.btnNameAndDescription.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.btnNameAndDescription.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnNameAndDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNameAndDescription.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.btnNameAndDescription.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnNameAndDescription.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNameAndDescription.Location = new System.Drawing.Point( 0, 30 );
            this.btnNameAndDescription.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnNameAndDescription.Name = "btnNameAndDescription";
            this.btnNameAndDescription.Size = new System.Drawing.Size( 207, 30 );
            this.btnNameAndDescription.TabIndex = 1;
            this.btnNameAndDescription.TabStop = false;
            this.btnNameAndDescription.Text = "Name and Description";
            this.btnNameAndDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNameAndDescription.UseVisualStyleBackColor = false;
            // 
            // btnSelectRepository
            // 
            this.btnSelectRepository.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.btnSelectRepository.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectRepository.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectRepository.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.btnSelectRepository.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectRepository.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectRepository.Location = new System.Drawing.Point( 0, 60 );
            this.btnSelectRepository.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnSelectRepository.Name = "btnSelectRepository";
            this.btnSelectRepository.Size = new System.Drawing.Size( 207, 30 );
            this.btnSelectRepository.TabIndex = 2;
            this.btnSelectRepository.TabStop = false;
            this.btnSelectRepository.Text = "Select Repository";
            this.btnSelectRepository.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectRepository.UseVisualStyleBackColor = false;
            // 
            // btnFormFactor
            // 
            this.btnFormFactor.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.btnFormFactor.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnFormFactor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFormFactor.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.btnFormFactor.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnFormFactor.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFormFactor.Location = new System.Drawing.Point( 0, 90 );
            this.btnFormFactor.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnFormFactor.Name = "btnFormFactor";
            this.btnFormFactor.Size = new System.Drawing.Size( 207, 30 );
            this.btnFormFactor.TabIndex = 3;
            this.btnFormFactor.TabStop = false;
            this.btnFormFactor.Text = "Form Factor";
            this.btnFormFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFormFactor.UseVisualStyleBackColor = false;
            // 
            // btnSelectOS
            // 
            this.btnSelectOS.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.btnSelectOS.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectOS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectOS.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.btnSelectOS.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectOS.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectOS.Location = new System.Drawing.Point( 0, 120 );
            this.btnSelectOS.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnSelectOS.Name = "btnSelectOS";
            this.btnSelectOS.Size = new System.Drawing.Size( 207, 30 );
            this.btnSelectOS.TabIndex = 4;
            this.btnSelectOS.TabStop = false;
            this.btnSelectOS.Text = "Select OS";
            this.btnSelectOS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectOS.UseVisualStyleBackColor = false;
            // 
            // btnSelectModels
            // 
            this.btnSelectModels.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.btnSelectModels.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectModels.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectModels.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.btnSelectModels.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectModels.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectModels.Location = new System.Drawing.Point( 0, 150 );
            this.btnSelectModels.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnSelectModels.Name = "btnSelectModels";
            this.btnSelectModels.Size = new System.Drawing.Size( 207, 30 );
            this.btnSelectModels.TabIndex = 5;
            this.btnSelectModels.TabStop = false;
            this.btnSelectModels.Text = "Select Model(s)";
            this.btnSelectModels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectModels.UseVisualStyleBackColor = false;
            // 
            // btnSelectBundles
            // 
            this.btnSelectBundles.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.btnSelectBundles.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSelectBundles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectBundles.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.btnSelectBundles.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSelectBundles.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectBundles.Location = new System.Drawing.Point( 0, 180 );
            this.btnSelectBundles.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnSelectBundles.Name = "btnSelectBundles";
            this.btnSelectBundles.Size = new System.Drawing.Size( 207, 30 );
            this.btnSelectBundles.TabIndex = 6;
            this.btnSelectBundles.TabStop = false;
            this.btnSelectBundles.Text = "Select Bundle(s)";
            this.btnSelectBundles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectBundles.UseVisualStyleBackColor = false;
            // 
            // btnAdditionalComponents
            // 
            this.btnAdditionalComponents.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.btnAdditionalComponents.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnAdditionalComponents.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdditionalComponents.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.btnAdditionalComponents.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnAdditionalComponents.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdditionalComponents.Location = new System.Drawing.Point( 0, 210 );
            this.btnAdditionalComponents.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnAdditionalComponents.Name = "btnAdditionalComponents";
            this.btnAdditionalComponents.Size = new System.Drawing.Size( 207, 30 );
            this.btnAdditionalComponents.TabIndex = 7;
            this.btnAdditionalComponents.TabStop = false;
            this.btnAdditionalComponents.Text = "Additional Components";
            this.btnAdditionalComponents.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdditionalComponents.UseVisualStyleBackColor = false;
            // 
            // btnSummary
            // 
            this.btnSummary.BackColor = System.Drawing.Color.FromArgb( 201, 218, 234 );
            this.btnSummary.FlatAppearance.BorderColor = System.Drawing.Color.AliceBlue;
            this.btnSummary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSummary.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.btnSummary.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnSummary.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSummary.Location = new System.Drawing.Point( 0, 240 );
            this.btnSummary.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnSummary.Name = "btnSummary";
            this.btnSummary.Size = new System.Drawing.Size( 207, 30 );
            this.btnSummary.TabIndex = 8;
            this.btnSummary.TabStop = false;
            this.btnSummary.Text = "Summary and Finish";
            this.btnSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSummary.UseVisualStyleBackColor = false;
            // 
            // waitWorker
            // 
            this.waitWorker.DoWork += new System.ComponentModel.DoWorkEventHandler( this.waitWorker_DoWork );
            // 
            // dlgSaveFile
            // 
            this.dlgSaveFile.FileName = "Catalog.xml";
            this.dlgSaveFile.Filter = "Xml Files (*.xml)|*.xml|Cab Files (*.cab)|*.cab";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BackgroundImage = RepositoryManager.Properties.Resources.WizardTitle;
            this.panel1.Controls.Add( this.lblTitle );
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 584, 44 );
            this.panel1.TabIndex = 13;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblTitle.Font = new System.Drawing.Font( "Arial", 10F );
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point( 194, 14 );
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size( 66, 16 );
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "Welcome";
            // 
            // frmCreateRepository
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 584, 425 );
            this.Controls.Add( this.panel1 );
            this.Controls.Add( this.flowLayoutPanel1 );
            this.Controls.Add( this.ctrlPanel );
            this.Controls.Add( this.groupBox2 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = (System.Drawing.Icon)resources.GetObject( "$this.Icon" );
            this.MaximizeBox = false;
            this.Name = "frmCreateRepository";
            this.Text = "Create/Load a Repository";
            this.Load += new System.EventHandler( this.frmCreateRepository_Load );
            this.groupBox2.ResumeLayout( false );
            this.groupBox2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout( false );
            this.panel1.ResumeLayout( false );
            this.panel1.PerformLayout();
            this.ResumeLayout( false );
        }
        #endregion
    }
}
