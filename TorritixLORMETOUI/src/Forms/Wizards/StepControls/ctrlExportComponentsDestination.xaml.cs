/*
 * Lets the user pick where copied components go: each radio button click records the four
 * destination choices in the shared ExportData, and loading the step limits which choices are
 * offered.
 */
using System.Windows;
using System.Windows.Controls;
using Torritix.LORMETO.UI.Forms.Wizards;
using Torritix.LORMETO.UI.Forms.Wizards.StepControls;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
     /// <summary>
    /// Destination export components step
    /// </summary>
    public partial class ctrlExportComponentsDestination : UserControl
    {
        //Wizard interface 
        private IWizard m_parent;

        //Exporting componentsdata
        private ExportData m_exportData = null;
        #region Implementation

        public ctrlExportComponentsDestination(ref ExportData data, IWizard parent)
        {
            InitializeComponent();
            m_exportData = data;
            m_parent = parent;
        }

        #endregion

        #region Control Event Handlers
        /// <summary>
        /// Every click rewrites all four flags at once, so only the checked button's flag is true.
        /// IsChecked is a nullable bool, and a null value counts as false.
        /// </summary>
        private void RbtClick(object sender, RoutedEventArgs e)
        {
            
            //New to new repo selection 
            m_exportData.ExportToNew = rbtExportNewRepository.IsChecked == true;
            
            //Search Select selection 
            m_exportData.ExportToExistingBundle = rbtSearchNSelect.IsChecked == true;

            //Existing repo selection 
            m_exportData.ExportToExisting = rbtExportExistingRepo.IsChecked == true;

            //New bundle selection
            m_exportData.ExportToNewBundle = rbtExportToNewBundle.IsChecked == true;
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Copy Destination");
            // Next is enabled as soon as the step loads, before any choice is made.
            m_parent.EnableNextButton(true);
        
            // A repository treated as read-only cannot receive a new bundle or a chosen existing
            // bundle, so those two options are disabled.
            if (Utility.CheckRepoTreatedAsReadOnly(m_exportData.Repository))
            {
                rbtExportToNewBundle.IsEnabled = false;
                rbtSearchNSelect.IsEnabled = false;
            }

            // In client mode the two bundle options are collapsed, which removes them from the
            // layout entirely.
            if (Utility.IsClientMode == true)
            {
                rbtSearchNSelect.Visibility = Visibility.Collapsed;
                rbtExportToNewBundle.Visibility = Visibility.Collapsed;
            }
        }
        #endregion
    }
}
