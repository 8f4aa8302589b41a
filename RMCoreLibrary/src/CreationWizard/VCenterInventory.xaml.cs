/*
 * Code-behind for the inventory step's WPF view: it passes button clicks and the Loaded event to
 * VCenterInventoryViewModel, copies two radio-button choices into its GetAllDeviceUpdates flag,
 * and sorts the system table's default view when a column header is clicked. Assigning
 * VCenterInvViewModel wires the data contexts, and it must happen before the Loaded, Connect or
 * Resync handlers run, because they use the view model without a null check.
 */
using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for VCenterInventory.xaml
    /// </summary>
    public partial class VCenterInventory : UserControl
    {
        private VCenterInventoryViewModel vCenterInvViewModel;
        /// <summary>
        /// Each column keeps its own next direction: a header click applies it and then flips it,
        /// so the first click sorts "SystemName ASC", the second "SystemName DESC", and the other
        /// column's state is untouched.
        /// </summary>
        private string systemSortDirection = "ASC";
        private string modelSortDirection = "ASC";

        public VCenterInventoryViewModel VCenterInvViewModel
        {
            get { return vCenterInvViewModel; }
            set
            {
                vCenterInvViewModel = value;
                this.DataContext = vCenterInvViewModel;
                // Reading SystemData also fetches the shared inventory data model from
                // ModelManager when the view model has none yet, so the list binds to that model's
                // dtSystemInfo table.
                lsSystemInfo.DataContext = vCenterInvViewModel.SystemData;

            }
        }
        public VCenterInventory() 
        {
            InitializeComponent();
        }

        private void Connect_Click(object sender, RoutedEventArgs e)
        {
            vCenterInvViewModel.Connect();
        }

        private void ResyncButton_Click(object sender, RoutedEventArgs e)
        {
            vCenterInvViewModel.Resync();
        }

        private void radioButton1_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            vCenterInvViewModel.Loaded();
        }

        private void rdLatestUpdatesForAllDevices_Checked(object sender, RoutedEventArgs e)
        {
            // The null guard lets a Checked event that arrives before the view model is assigned
            // pass without effect.
            if (this.vCenterInvViewModel != null)
            {
                this.vCenterInvViewModel.GetAllDeviceUpdates = true;
            }
        }

        private void rdLatestUpdatesForOuofDateDevs_Checked(object sender, RoutedEventArgs e)
        {
            if (this.vCenterInvViewModel != null)
            {
                this.vCenterInvViewModel.GetAllDeviceUpdates = false;
            }
        }

        private void ModelHeader_Click(object sender, RoutedEventArgs e)
        {
            // With no rows both the sort and the direction flip are skipped, so the first click
            // after data arrives still sorts ascending.
            if (vCenterInvViewModel.SystemData.Rows.Count > 0)
            {
                this.vCenterInvViewModel.SystemData.DefaultView.Sort = "Model " + this.modelSortDirection;
                if (this.modelSortDirection == "ASC")
                {
                    this.modelSortDirection = "DESC";
                }
                else
                {
                    this.modelSortDirection = "ASC";
                }
            }
        }

        private void SystemHeader_Click(object sender, RoutedEventArgs e)
        {
            if (vCenterInvViewModel.SystemData.Rows.Count > 0)
            {
                this.vCenterInvViewModel.SystemData.DefaultView.Sort = "SystemName " + this.systemSortDirection;
                if (this.systemSortDirection == "ASC")
                {
                    this.systemSortDirection = "DESC";
                }
                else
                {
                    this.systemSortDirection = "ASC";
                }
            }
        }

        private void radioButton2_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
