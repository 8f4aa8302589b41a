using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.NewUpdates.ViewModels;

namespace RMCoreLibrary.NewUpdates.UIElements
{
    /// <summary>
    /// Dialog content choosing the repositories support files are exported into; the host
    /// dialog's result tells whether to export.
    /// </summary>
    public partial class ExistingRepositories : UserControl
    {
        public ExistingRepositories()
        {
            InitializeComponent();
            ViewModel = new ExistingRepositoriesViewModel();
            DataContext = ViewModel;
        }

        public ExistingRepositoriesViewModel ViewModel { get; private set; }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).DialogResult = false;
        }
    }
}
