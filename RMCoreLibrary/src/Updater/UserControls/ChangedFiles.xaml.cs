/*
 * WPF code-behind for the changed-files view. Its only logic is the view-model property, whose
 * setter also makes the view model the control's DataContext so the XAML bindings resolve against
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RMCoreLibrary.Updater.ViewModels;
using RepositoryManager.Utilities;

namespace RMCoreLibrary.Updater.UserControls
{
    /// <summary>
    /// Interaction logic for ChangedFiles.xaml
    /// </summary>
    public partial class ChangedFiles : System.Windows.Controls.UserControl
    {
        private ChangedFilesViewModel changedFilesViewModel;

        public ChangedFiles()
        {
            InitializeComponent();
        }

        public ChangedFilesViewModel ChangedFilesViewModel
        {
            get { return changedFilesViewModel; }
            set
            {
                changedFilesViewModel = value;
                // Assigning null also clears the DataContext.
                this.DataContext = changedFilesViewModel;
            }
        }
    }
}
