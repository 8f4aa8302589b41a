/*
 * WPF code-behind for the remove-files view, exposing a RemoveFilesViewModel property that also
 * serves as the control's binding source.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RepositoryManager.Utilities;
using RMCoreLibrary.Updater.ViewModels;

namespace RMCoreLibrary.Updater.UserControls
{
    /// <summary>
    /// Interaction logic for RemoveFiles.xaml
    /// </summary>
    public partial class RemoveFiles : System.Windows.Controls.UserControl
    {
        private RemoveFilesViewModel removeFilesViewModel;

        public RemoveFiles()
        {
            InitializeComponent();
        }

        public RemoveFilesViewModel RemoveFilesViewModel
        {
            get { return removeFilesViewModel; }
            set
            {
                removeFilesViewModel = value;
                // Assigning a view model replaces the DataContext, so all XAML bindings switch to
                // the new instance at once.
                this.DataContext = removeFilesViewModel;
            }
        }
    }
}
