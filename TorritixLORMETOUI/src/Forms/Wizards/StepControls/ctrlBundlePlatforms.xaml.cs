namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Interfaces.Applications.Objects;
    using RepositoryManager.Utilities;

    /// <summary>
    /// Interaction logic for ctrlBundlePlatforms.xaml
    /// </summary>
    public partial class ctrlBundlePlatforms : UserControl
    {
        #region Members

        private ExportData m_exportData;
        private IWizard m_parent;
        /// <summary>
        /// Holds the full platform objects; the list box only carries their display text.
        /// </summary>
        private List<IPlatform> m_lstPlatforms;

        #endregion

        #region Constructors

        /// <summary>
        /// Parent Wizard Control
        /// </summary>
        /// <param name="exportData">Export data shared between the wizard steps</param>
        /// <param name="parent">Instance of the parent wizard</param>
        public ctrlBundlePlatforms(ref ExportData exportData, IWizard parent)
        {
            InitializeComponent();

            m_exportData = exportData;
            m_parent = parent;
            
            // options
            this.listBoxPlatforms.IsEnabled = false;

            // Filled in the constructor, unlike the OS step, so it reflects the repository set in
            // the export data when this step was created.
            this.SetPlatformsList();

            // register for events
            SharedEvents.OnImportBundleWindowNextClick += this.SharedEventsSelectPlatformsForNewBundle;
            SharedEvents.OnExportComponentWindowNextClick += this.SharedEventsSelectPlatformsForNewBundle;
        }

        #endregion

        #region Events/Delegates

        /// <summary>
        /// Executes when either radio button is clicked
        /// </summary>
        /// <param name="sender">object that was clicked</param>
        /// <param name="e">event associated with the click</param>
        private void RbtClick(object sender, RoutedEventArgs e)
        {
            bool rbtEnable = this.listBoxPlatforms.IsEnabled;
            this.listBoxPlatforms.IsEnabled = this.radioButtonSelectPlatforms.IsChecked ?? false;

            if (rbtEnable == false && this.listBoxPlatforms.IsEnabled)
            {
                this.listBoxPlatforms.SelectedItems.Clear();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Select Platforms");
        }

        private void SetPlatformsList()
        {
            // clear the list of any items
            this.listBoxPlatforms.Items.Clear();
            
            // set the global selected repository if it isnt already set
            if ((LoadedRepositories.SelectedRepository == null && this.m_exportData.Repository != null) || (LoadedRepositories.SelectedRepository != null && this.m_exportData.Repository != null && LoadedRepositories.SelectedRepository != this.m_exportData.Repository))
            {
                // Makes the export data's repository the global selection whenever it is set and
                // differs, so the lookup below reads the repository chosen in this wizard.
                LoadedRepositories.SelectedRepository = this.m_exportData.Repository;
            }

            if (LoadedRepositories.SelectedRepository != null)
            {
                m_lstPlatforms = new List<IPlatform>();
                // Filled by the lookup on failure; nothing here reads it.
                string errorString = "";
                // Go get all the platforms from the selected repository
                if (RepositoryOperations.GetSytemsForRepository(LoadedRepositories.SelectedRepository, ref this.m_lstPlatforms, ref errorString))
                {
                    // sort the platforms based upon the alphabetical order of the name code
                    Utility.SortList(ref m_lstPlatforms);

                    // did it have any platforms at all? if not disable the box
                    if (m_lstPlatforms.Count == 0)
                    {
                        // With no platforms, only "All platforms" remains selectable.
                        this.listBoxPlatforms.IsEnabled = false;
                        this.radioButtonSelectPlatforms.IsEnabled = false;
                    }
                    else
                    {
                        this.radioButtonSelectPlatforms.IsEnabled = true;
                        if (this.radioButtonSelectPlatforms.IsChecked ?? false)
                        {
                            this.listBoxPlatforms.IsEnabled = true;
                        }

                        foreach (IPlatform existingPlat in this.m_lstPlatforms)
                        {
                            // make a new list item, assigning it the friendly name and
                            // store the value as the friendly name as well
                            ListItem listItem = new ListItem(existingPlat.BrandName + " " + existingPlat.ModelName, existingPlat.BrandName + " " + existingPlat.ModelName);

                            // Text and value are both "Brand Model", e.g. "Acme X100", and the
                            // lookup below matches on that same string.
                            this.listBoxPlatforms.Items.Add(listItem);
                        }
                    }
                }
            }
        }

        private void SharedEventsSelectPlatformsForNewBundle()
        {
            // Cleared every time, so choosing "All platforms" leaves the list empty rather than
            // holding a stale selection.
            m_exportData.lstPlatforms.Clear();
            
            // if the controls are not enabled, skip the whole function
            if (this.listBoxPlatforms.IsEnabled == true)
            {
                for (int i = 0; i < this.listBoxPlatforms.SelectedItems.Count; i++)
                {
                    ListItem item = (ListItem)this.listBoxPlatforms.SelectedItems[i];
                    IPlatform platform = SearchForPlatformObject(item);

                    m_exportData.lstPlatforms.Add(platform);
                }
            }
        }

        private IPlatform SearchForPlatformObject(ListItem item)
        {
            // Rebuilds "Brand Model" to match the list text; platforms with the same brand and
            // model resolve to the first.
            return m_lstPlatforms.FirstOrDefault(t => item.Text.Equals(t.BrandName + " " + t.ModelName));
        }

        #endregion
    }
}
