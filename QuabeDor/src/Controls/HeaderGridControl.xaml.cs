using System.Windows;
using System.Windows.Controls;
using RepositoryManager.Utilities;

namespace QuabeDor
{
    /// <summary>
    /// Masthead of the main window: the title with Save (the selected repository) and Help.
    /// </summary>
    public partial class HeaderGridControl : UserControl
    {
        public HeaderGridControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Save is offered only when a repository is selected.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (LoadedRepositories.SelectedRepository != null)
            {
                LoadedRepositories.SaveSelected();
            }
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            Utility.LaunchHelp();
        }
    }
}
