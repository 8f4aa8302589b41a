using System.Windows;
using System.Windows.Controls;
using RepositoryManager.Utilities;

namespace QuabeDor
{
    /// <summary>
    /// Saves the current search filter or opens the saved filters.
    /// </summary>
    public partial class FilterButtonsControl : UserControl
    {
        public FilterButtonsControl()
        {
            InitializeComponent();
        }

        private void btnSaveFilter_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.SaveFilters();
        }

        private void btnManageFilters_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.ManageFilters();
        }
    }
}
