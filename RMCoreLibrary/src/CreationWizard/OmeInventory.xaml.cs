/*
 * Code-behind for the OME inventory page: it binds the page to an OmeInventoryViewModel and
 * forwards button and radio clicks to it. Column header clicks sort the system table locally
 * through its DefaultView, and each column keeps its own direction, which flips on every click.
 */
using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;
using System;
using System.Data;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for OmeInventory.xaml
    /// </summary>
    public partial class OmeInventory : UserControl
    {

        /// <summary>
        /// Setting the view model binds the page and the system list to it and keeps its SystemInfo
        /// table, so header sorts act on the table being shown.
        /// </summary>
        public OmeInventoryViewModel OmeViewModel
        {
            get { return omeViewModel; }
            set
            {
                omeViewModel = value;
                this.DataContext = omeViewModel;
                lsSystemInfo.DataContext = omeViewModel.SystemInfo;
                m_dtSystemInfo = omeViewModel.SystemInfo;
            }
        }

        private OmeInventoryViewModel omeViewModel;

        private DataTable m_dtSystemInfo = new DataTable();

        string systemSortDirection = "ASC";
        string modelSortDirection = "ASC";
        public OmeInventory()
        {
            InitializeComponent();
            
            // These columns belong to a placeholder table that is replaced once OmeViewModel is
            // set; the sort expressions rely on the same names.
            m_dtSystemInfo.Columns.Add("SystemName",typeof(String));
            m_dtSystemInfo.Columns.Add("Model", typeof(String));
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ResyncButton_Click(object sender, RoutedEventArgs e)
        {
            if (omeViewModel != null)
            {
                // Clearing the collected flag first makes Load retrieve the inventory again
                // instead of reusing the earlier result.
                omeViewModel.ReSyncSystemInfo = true;
                omeViewModel.Load();
            }
        }

        private void radioButton1_Checked(object sender, RoutedEventArgs e)
        {
            if (omeViewModel != null)
            {
                omeViewModel.GetAllDeviceUpdates = true;
            }
        }

        private void radioButton2_Checked(object sender, RoutedEventArgs e)
        {
            if (omeViewModel != null)
            {
                omeViewModel.GetAllDeviceUpdates = false;
            }
        }

        private void SystemHeader_Click(object sender, RoutedEventArgs e)
        {
            if (m_dtSystemInfo.Rows.Count > 0)
            {
                // The current direction is applied and then flipped, so the first click sorts
                // ascending and the second descending; an empty table is left alone.
                m_dtSystemInfo.DefaultView.Sort = "SystemName " + systemSortDirection;
                systemSortDirection = (systemSortDirection == "ASC") ? "DESC" : "ASC";
            }
        }
        private void ModelHeader_Click(object sender, RoutedEventArgs e)
        {
            if (m_dtSystemInfo.Rows.Count > 0)
            {
                m_dtSystemInfo.DefaultView.Sort = "Model " + modelSortDirection;
                modelSortDirection = (modelSortDirection == "ASC") ? "DESC" : "ASC";
            }
        }

        private void Connect_Click(object sender, RoutedEventArgs e)
        {
            omeViewModel.Connect();
        }
    }
}
