using System.Windows;
using QuabeDor.ViewModel;

namespace QuabeDor.Dialogs.RepositoryInfo
{
    /// <summary>
    /// Asks which changed repositories to save before the main window closes. The result is true
    /// when closing is cancelled: by Cancel, or when a save fails.
    /// </summary>
    public partial class ClosingNotificationsView : Window
    {
        private ClosingNotificationsViewModel m_viewModel;

        public ClosingNotificationsView(ClosingNotificationsViewModel viewModel)
        {
            InitializeComponent();
            m_viewModel = viewModel;
            DataContext = viewModel;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = !m_viewModel.SaveRepositories();
        }

        private void btnDontSave_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
