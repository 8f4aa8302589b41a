/*
 * Binds the control to an assigned view model and has that model load when the control loads.
 */
using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for BundleView.xaml
    /// </summary>
    public partial class BundleView : UserControl
    {
        private BundleViewModel bundleViewModel;
        public BundleView()
        {
            InitializeComponent();

        }

        public BundleViewModel BundleViewModel
        {
            get { return bundleViewModel; }
            set
            {
                bundleViewModel = value;
                // Data bindings resolve against the data context, so reassigning the model rebinds
                // the view.
                this.DataContext = bundleViewModel;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // If no model was assigned before loading, nothing loads.
            if (BundleViewModel != null)
            {
                BundleViewModel.Load();
            }
        }
    }
}
