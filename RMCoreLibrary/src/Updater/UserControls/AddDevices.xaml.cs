/*
 * WPF code-behind that binds a component picker to an AddDevicesViewModel. On each tab change it
 * copies the system and device tab states into the view model, then refreshes the view model's
 * component view.
 */
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.TorritixDataGrid;
using RepositoryManager.Utilities;
using RMCoreLibrary.Updater.ViewModels;

namespace RMCoreLibrary.Updater.UserControls
{
    /// <summary>
    /// Interaction logic for AddDevices.xaml
    /// </summary>
    public partial class AddDevices : UserControl
    {
        private AddDevicesViewModel addDevicesViewModel;
        public AddDevices()
        {
            InitializeComponent();
        }

        private void SysDeviceTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes also bubble up from controls inside the tabs, so only changes from
            // a tab control are handled, and only once a view model is set.
            if (e.Source is TabControl && addDevicesViewModel != null)
            {
                if (SystemTab.IsSelected)
                    addDevicesViewModel.SystemTabSelected = true;
                else
                    addDevicesViewModel.SystemTabSelected = false;

                if (DeviceTab.IsSelected)
                    addDevicesViewModel.DeviceTabSelected = true;
                else
                    addDevicesViewModel.DeviceTabSelected = false;

                // Refresh runs after both flags are written, so the view sees the new tab state.
                addDevicesViewModel.ComponentsView.Refresh();
            }
        }


        public AddDevicesViewModel AddDevicesViewModel
        {
            get { return addDevicesViewModel; }
            set
            {
                addDevicesViewModel = value;
                this.DataContext = addDevicesViewModel;
            }
        }
    }
}
