using System.Windows;
using System.Windows.Controls;
using RepositoryManager.Utilities;

namespace QuabeDor
{
    /// <summary>
    /// Adds bundles to the selected repository, or removes or exports the selected bundles.
    /// </summary>
    public partial class BundlesActionButtonsControl : UserControl
    {
        public BundlesActionButtonsControl()
        {
            InitializeComponent();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.AddBundles();
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.RemoveBundles();
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.ExportBundles();
        }
    }
}
