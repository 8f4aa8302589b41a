#pragma warning disable 1591

using System;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls {
    
    
    /// <summary>
    /// ctrlExportBundlesSelectRepository
    /// </summary>
    public partial class ctrlExportBundlesSelectRepository : System.Windows.Controls.UserControl {
  	 
        /// <summary>
        /// The parent wizard
        /// </summary>
        private IWizard		m_parent;
        private RepositoryManager.Utilities.ExportData m_exportBundlesData;
        private bool		m_bSelectedIndexChanged;
        private bool		bDisplayed;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ctrlExportBundlesSelectRepository" /> class.
        /// </summary>
        /// <param name="parent">The parent wizard</param>
        public ctrlExportBundlesSelectRepository(IWizard parent, ref RepositoryManager.Utilities.ExportData exportBundlesData)
        {
            this.InitializeComponent();
            m_parent = parent;
            if (exportBundlesData == null) exportBundlesData = new RepositoryManager.Utilities.ExportData();
            m_exportBundlesData = exportBundlesData;
            InitControls();
        } // ctrlExportBundlesSelectRepository()
        
        /// <summary>
        /// Initialize the repositories
        /// </summary>
        private void InitControls()
        {
            // init repository list
            foreach (RepositoryManager.Utilities.RepositoryIdName repository in m_exportBundlesData.RepositoriesInDatabase)
            {
                AddRepositoryToList(repository);
            }

            // selected repositories
            m_bSelectedIndexChanged = false;          
            foreach (Object obj in lstRepositories.Items)
            {
                RepositoryManager.Utilities.RepositoryIdName rep = obj as RepositoryManager.Utilities.RepositoryIdName;
                if (rep != null)
                {
                    if (m_exportBundlesData.SelectedRepositoriesId.Contains(rep.Id))
                    {
                        lstRepositories.SelectedItems.Add(rep);
                    }
                }
            }
            m_bSelectedIndexChanged = true;

            // update the header text in export wizard, if we are exporting components
            if (m_exportBundlesData != null && m_exportBundlesData.SelectedComponents.Count > 0)
            {
                lblSelectRepository.Text = "Specify the repositories to which you would like to copy selected components.";
            }
        } // InitControls()
        
        /// <summary>
        /// Enable next button
        /// </summary>
        private void EnableNextButton()
        {
            bool bState =!(lstRepositories.SelectedItems.Count > 0 ? false : true);
            m_parent.EnableNextButton(bState);
        } // EnableNextButton()
        
        /// <summary>
        /// Add repository to the list box
        /// </summary>
        /// <param name="repositoryIdName">the target repository</param>
        private void AddRepositoryToList(RepositoryManager.Utilities.RepositoryIdName repositoryIdName)
        {
            if (m_exportBundlesData.Repository.ID != repositoryIdName.Id.ToString())
            {
                lstRepositories.Items.Add(repositoryIdName);
            }
        } // AddRepositoryToList()
        
        /// <summary>
        /// Handles the Loaded event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            m_parent.SetTitle("Select Repository");
            if (bDisplayed == false)
            {
                bDisplayed = true;
                m_bSelectedIndexChanged = false;
                lstRepositories.Items.Clear();
                InitControls();
            }
            EnableNextButton();
        } // UserControl_Loaded()
        
        /// <summary>
        /// Selection changed event handler
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">event argument</param>
        private void lstRepositories_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (m_bSelectedIndexChanged)
            {
                m_exportBundlesData.SelectedRepositories.Clear();

                foreach (Object selectedItem in lstRepositories.SelectedItems)
                {
                    RepositoryManager.Utilities.RepositoryIdName repository = selectedItem as RepositoryManager.Utilities.RepositoryIdName;
                    if (repository != null)
                    {
                        RepositoryController.Objects.Repository repo = new RepositoryController.Objects.Repository(repository.Id);
                        m_exportBundlesData.SelectedRepositories.Add(repo);
                    }
                }
            }
            EnableNextButton();
        } // lstRepositories_SelectionChanged()
    } // ctrlExportBundlesSelectRepository

} // Torritix.LORMETO.UI.Forms.Wizards.StepControls

#pragma warning restore 1591
