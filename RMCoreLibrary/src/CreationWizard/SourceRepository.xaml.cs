/*
 * Lets the user pick a source repository file, or clear the repository setting, through a
 * SourceRepositoryViewModel set as the DataContext. Browse opens a file dialog limited to .xml and
 * .cab files and stores the chosen path in the view model's SelectedLoadedRepo. Clear asks for
 * confirmation and then calls ClearRepo. If that fails, it shows an error and leaves the window
 * open. If it succeeds, it closes the host window. The view model must be assigned before either
 * button is used, because both handlers use it without a null check.
 */
using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;
using Microsoft.Win32;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for SourceRepository.xaml
    /// </summary>
    public partial class SourceRepository : UserControl
    {
        #region Properties
        RMCoreLibrary.CreationWizard.ViewModels.SourceRepositoryViewModel sourceRepoViewModel = null;
        public SourceRepositoryViewModel SourceRepoViewModel
        {
            get
            {
                return sourceRepoViewModel;
            }
            set
            {
                sourceRepoViewModel = value;
                this.DataContext = sourceRepoViewModel;
            }
        }
        #endregion

        public SourceRepository()
        {
            InitializeComponent();
        }

        #region Private Methods
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog browseFolder = new OpenFileDialog();
            browseFolder.DefaultExt = ".xml";
            // Each label|pattern pair is one dropdown entry, and the first pair, XML, is the one
            // selected when the dialog opens.
            browseFolder.Filter = "XML File (.xml)|*.xml|Cab File (.cab)|*.cab";

            // ShowDialog returns a nullable bool that is true only when the user confirms a file,
            // so cancelling leaves the current selection unchanged.
            if ((browseFolder.ShowDialog() as bool?).Value == true)
            {
                SourceRepoViewModel.SelectedLoadedRepo = browseFolder.FileName;
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Are you sure to want to clear the setting?", "Clear Setting",
                System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // ClearRepo reports success as a bool, and false keeps this dialog open so the
                // user sees the error.
                bool cleared = SourceRepoViewModel.ClearRepo();

                if (!cleared)
                {
                    ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("System Error has occured. Set repository could not be cleared.",
                        "Repository Setting", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    return;
                }

                // GetWindow returns null when the control has no host Window, and in that case
                // clearing succeeds but nothing is closed.
                Window currentWindow = Window.GetWindow(this);
                if (currentWindow != null)
                {
                    currentWindow.Close();
                }
            }
        }
        #endregion
    }
}
