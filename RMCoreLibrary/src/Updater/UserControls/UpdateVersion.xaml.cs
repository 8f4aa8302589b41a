/*
 * WPF code-behind for the version view: it binds an UpdateVersionViewModel as the DataContext and
 * forwards row selection changes from the XAML to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ControlLibrary.Controls.TorritixDataGrid;
using RMCoreLibrary.Updater.ViewModels;
using RepositoryManager.Utilities;

namespace RMCoreLibrary.Updater.UserControls
{
    /// <summary>
    /// Interaction logic for UpdateVersion.xaml
    /// </summary>
    public partial class UpdateVersion : System.Windows.Controls.UserControl
    {
        private UpdateVersionViewModel updateVersionViewModel;
        public UpdateVersion()
        {
            InitializeComponent();
        }

        public UpdateVersionViewModel UpdateVersionViewModel
        {
            get { return updateVersionViewModel; }
            set
            {
                updateVersionViewModel = value;
                this.DataContext = updateVersionViewModel;
            }
        }

        /// <summary>
        /// Passes nothing from the event on, because SelectionChanged takes no arguments; the view
        /// model must be set before any row is selected.
        /// </summary>
        private void RowSelectionChange(object sender, RoutedEventArgs e)
        {
            updateVersionViewModel.SelectionChanged();
        }
    }
}
