using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlSelectSystemModels.xaml
    /// </summary>
    public partial class ctrlSelectSystemModels : UserControl
    {
        #region VARIABLES
        /// <summary>
        /// Pointer back to the Import Bundles form
        /// </summary>
        IWizard m_parent = null;
        /// <summary>
        /// Pointer back to the RepData structure in the main form
        /// </summary>
        ImportData m_importData = null;

        // Used to detect whether the form refresh is necessary
        private bool m_saveFormFactorBlade;
        /// <summary>
        /// These fields hold the form factor and OS values used in the last InitControls call.
        /// UserControl_Loaded compares them with the current values to decide whether to rebuild
        /// the list.
        /// </summary>
        private bool m_saveFormFactorRack;
        private bool m_saveFormFactorTower;
        private OperatingSystemFilter m_saveOperatingSystemFilter;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor (make-work)
        /// </summary>
        /// <param name="parent"></param>
        public ctrlSelectSystemModels(IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;

        }
        /// <summary>
        /// Constructor for the system models list. Used when importing bundles.
        /// </summary>
        /// <param name="repData">Structure we are using to store our selections</param>
        public ctrlSelectSystemModels(ref ImportData repData, IWizard parent)
            : this(parent)
        {
            m_importData = repData;
            // The string built here is discarded.
            GetFormFactorString();
        }

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Occurs when the fom is first loaded into view. Initializes controls
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle( "Select System Model(s)" );
            // Check to see if the selected form factors or OS has changed. If they have, refresh the 
            // list of available system models
            bool bRefreshList = (m_saveFormFactorBlade != m_importData.BladeChassisFormFactor ||
                m_saveFormFactorRack != m_importData.RackFormFactor ||
                m_saveFormFactorTower != m_importData.TowerFormFactor ||
                m_saveOperatingSystemFilter != m_importData.OsFilter ||
                m_importData.DirtyFlag);
            // The list is rebuilt when it is empty, when a form factor or the OS filter has
            // changed since the last build, or when the dirty flag is set.
            if (lstSelectModels.Items.Count == 0 || bRefreshList)
            {// Need to refresh the system models control
                InitControls( );
                // IncludeAll runs after InitControls, so with "Include all" checked,
                // SelectedSystemModels is refilled from the newly built list.
                IncludeAll();
                if (m_importData.AllSystemModels == false)
                {
                    SetSelectedIndices();
                }
                // NOTE: Not sure why the IsEnabled has to be refreshed here every time
                // but it doesn't hurt.
                rbtSelectModels.IsEnabled = !(lstSelectModels.Items.Count == 0);
            }

            EnableBtnNext();
        }
        /// <summary>
        /// Occurs when one of the radio buttons is clicked.
        /// </summary>
        /// <param name="sender">The radio button that raised this event.</param>
        /// <param name="e">The event.</param>
        void RbtClick(object sender, RoutedEventArgs e)
        {// User Clicked on Radio Button; we need to clear the items in the list
            if (rbtIncludeAll.IsChecked ?? false)
            {
                // AllSystemModels is always true in this branch, because the enclosing if has
                // already checked the same condition.
                m_importData.AllSystemModels = rbtIncludeAll.IsChecked ?? false;
                lstSelectModels.IsEnabled = false;
                // Clearing the selection raises SelectionChanged, which replaces
                // SelectedSystemModels with an empty list. IncludeAll runs next so that the list
                // ends up holding every model again.
                lstSelectModels.SelectedItems.Clear();
                IncludeAll();

                EnableBtnNext();
            }
            if (rbtSelectModels.IsChecked ?? false)
            {
                m_importData.AllSystemModels = false;
                lstSelectModels.IsEnabled = rbtSelectModels.IsChecked ?? false;
                // Switching to manual selection starts from an empty choice. EnableBtnNext then
                // disables Next until at least one model is picked.
                m_importData.SelectedSystemModels.Clear();

                EnableBtnNext();
            }  
        }
        /// <summary>
        /// Occurs when a selection is made in the system modeles list.
        /// </summary>
        /// <param name="sender">The system model being changed.</param>
        /// <param name="e">The event.</param>
        private void lstSelectModels_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This list will contain the selected platforms list that we must download
            m_importData.SelectedSystemModels = new List<IPlatform>();

            if (rbtSelectModels.IsChecked ?? false)
            {
                for (int i = 0; i < lstSelectModels.SelectedItems.Count; ++i)
                {
                    ListItem list = (ListItem)lstSelectModels.SelectedItems[i];
                    IPlatform platform = (IPlatform)list.Value;
                    m_importData.SelectedSystemModels.Add(platform);
                }
            }

            EnableBtnNext();
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Occurs when the complete list of system models is populated,
        /// based on the formfactor, os, and selected catalog
        /// </summary>
        void InitControls()
        {
            string sError = "";
            SearchFilters filters = new SearchFilters();
            // Set up the filters
            OperatingSystems osFilter = new OperatingSystems();
            FormFactor ffFilter = new FormFactor();

            osFilter.OSFilter = m_importData.OsFilter;
            filters.AddFilter(osFilter);

            ffFilter.Blade = m_importData.BladeChassisFormFactor;
            ffFilter.Rack = m_importData.RackFormFactor;
            ffFilter.Tower = m_importData.TowerFormFactor;
            m_saveFormFactorBlade = m_importData.BladeChassisFormFactor;
            m_saveFormFactorRack = m_importData.RackFormFactor;
            m_saveFormFactorTower = m_importData.TowerFormFactor;
            m_saveOperatingSystemFilter = m_importData.OsFilter;
            filters.AddFilter(ffFilter);
            // Get the list of bundles returned based on the filter(s)
            m_importData.Bundles = new List<IBundle>();
            // The result and error of this query are ignored. The model list below is filled from
            // the branding view's selected platforms, not from these bundles.
            BundleOperations.GetBundlesForRepository(filters, m_importData.Repository, ref m_importData.Bundles, ref sError); 
            // Okay, now we have the proper list of bundles, let's identify the models supported
            List<IPlatform> lstPlatforms = new List<IPlatform>();
            lstSelectModels.SelectionChanged -= new SelectionChangedEventHandler(lstSelectModels_SelectionChanged);
            lstSelectModels.Items.Clear();
            lstSelectModels.SelectionChanged += new SelectionChangedEventHandler(lstSelectModels_SelectionChanged);
            // This cast requires the parent wizard to be an ImportBundlesForm. Any other IWizard
            // throws InvalidCastException here.
            lstPlatforms = ((ImportBundlesForm)m_parent).ctrlBrandingView.GetSelectedPlatforms();
            // Setting the dirty flag tells the later bundle step to refresh its contents.
            m_importData.DirtyFlag = true;
            // Sort the items in the list
            Utility.SortList(ref lstPlatforms);
            // Add the sorted list of platforms to the selection list
            foreach (IPlatform platform in lstPlatforms)
            {
                ListItem item = new ListItem( platform.BrandName + " " + platform.ModelName, platform );
                // Make sure we don't add two items from two different catalogs
                if (this.FindItem( platform) < 0)
                {
                    lstSelectModels.Items.Add(item);
                }
            }
            // Now select the systems we have already selected, if
            // any
            if (m_importData.SelectedSystemModels != null && m_importData.AllSystemModels == false)
            {
                foreach (IPlatform platform in m_importData.SelectedSystemModels)
                {
                    int index = this.FindItem(platform);
                    if ( index >= 0 )
                    {
                        // Items in the list are ListItem wrappers, so the matching wrapper is
                        // added to SelectedItems.
                        lstSelectModels.SelectedItems.Add( lstSelectModels.Items[index] );
                    }
                }
            }

        }

        /// <summary>
        /// Used when Next and Prev Are clicked, need to mark the selected items in the list.
        /// Unfortunately, the Selected does not persist in the ListBox Items.
        /// </summary>
        void SetSelectedIndices()
        {
            // The handler is detached so that restoring the selection does not rebuild
            // SelectedSystemModels while the loop below is still enumerating it.
            lstSelectModels.SelectionChanged -= new SelectionChangedEventHandler(lstSelectModels_SelectionChanged);

            foreach (IPlatform platform in m_importData.SelectedSystemModels)
            {
                ListItem lItem = new ListItem(platform.BrandName + " " + platform.ModelName, platform);
                // FindItem looks up the list entry holding this platform. If it finds nothing,
                // that platform stays unselected.
                int index = this.FindItem(platform);
                if (index >= 0)
                {
                    lstSelectModels.SelectedItems.Add(lstSelectModels.Items[index]);
                }
            }

            // The handler is attached again so that later user clicks update SelectedSystemModels.
            lstSelectModels.SelectionChanged += new SelectionChangedEventHandler(lstSelectModels_SelectionChanged);

        }

        /// <summary>
        /// This occurs when the Include All radio button is checked.
        /// </summary>
        void IncludeAll()
        {// Add all of the models in the list to the selected models structure
            // This does nothing unless "Include all" is checked. In that case SelectedSystemModels
            // becomes every platform in the list, or an empty list if the list is empty.
            if (rbtIncludeAll.IsChecked ?? false)
            {
                m_importData.SelectedSystemModels = new List<IPlatform>();
                for (int i = 0; i < lstSelectModels.Items.Count; ++i)
                {
                    ListItem list = (ListItem)lstSelectModels.Items[i];
                    IPlatform platform = (IPlatform)list.Value;
                    m_importData.SelectedSystemModels.Add(platform);
                }
            }
        }
        /// <summary>
        /// Find the given platform in the selected platforms list
        /// </summary>
        /// <param name="platform">Platform to search for</param>
        /// <returns>Index where the item was found. -1 if not.</returns>
        int FindItem(IPlatform platform )
        {
            for (int i = 0; i < lstSelectModels.Items.Count; ++i)
            {
                ListItem item = (ListItem)lstSelectModels.Items[i];
                IPlatform pl = (IPlatform)item.Value;
                if (platform.Equals(pl))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Enables the Next button at the bottom of the form if a selection has been made
        /// </summary>
        void EnableBtnNext()
        {
            // In select mode, Next needs at least one selected model. In "Include all" mode it is
            // always enabled, even when the list is empty.
            if (rbtSelectModels.IsChecked ?? false)
                m_parent.EnableNextButton((lstSelectModels.SelectedItems.Count > 0));
            else
                m_parent.EnableNextButton(true);

        }

        /// <summary>
        /// Gets the form factor string.
        /// </summary>
        void GetFormFactorString()
        {
            string sTemp = "";
            if (m_importData.RackFormFactor == true)
                sTemp = "Rack";
            if (m_importData.TowerFormFactor == true)
                sTemp += ",Tower";
            if (m_importData.BladeChassisFormFactor == true)
                sTemp += ",Blade";
        }
        #endregion
    }
}
