/*
 * A WPF user control for picking a source repository file. Assigning its view model flags that
 * model as used for repository setting and binds it as DataContext. The browse button opens a file
 * dialog filtered to XML or CAB files and stores the chosen path in SelectedLoadedRepo.
 */
using RMCoreLibrary.CreationWizard.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for SourceRepositorySetting.xaml
    /// </summary>
    public partial class SourceRepositorySetting : UserControl
    {
        private SourceRepositoryViewModel sourceRepoViewModel;
        public SourceRepositoryViewModel SourceRepoViewModel
        {
            get { return sourceRepoViewModel; }
            set
            {
                sourceRepoViewModel = value;
                // This line dereferences the incoming value, so assigning null throws here.
                sourceRepoViewModel.IsSourceRepositorySetting = true;
                this.DataContext = sourceRepoViewModel;
            }
        }
        public SourceRepositorySetting()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ".xml";
            // Each filter entry is a label and a pattern separated by a bar, and the first entry
            // is selected by default.
            dlg.Filter = "XML File (.xml)|*.xml|Cab File (.cab)|*.cab"; 
            
            bool? result = dlg.ShowDialog();

            // Only a confirmed choice updates the view model, and cancelling leaves
            // SelectedLoadedRepo unchanged.
            if (result.Value)
            {
               SourceRepoViewModel.SelectedLoadedRepo = dlg.FileName;
            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
