using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Name and description step of the creation wizard.
    /// </summary>
    public partial class NameDescription : UserControl
    {
        private NameDescriptionViewModel nameDescriptionViewModel;

        public NameDescription()
        {
            InitializeComponent();
        }

        public NameDescriptionViewModel NameDescriptionViewModel
        {
            get { return nameDescriptionViewModel; }
            set
            {
                nameDescriptionViewModel = value;
                // Bindings in the XAML resolve against the view model assigned here.
                this.DataContext = nameDescriptionViewModel;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model must be assigned before the control loads, since this handler calls
            // into it.
            nameDescriptionViewModel.ViewLoaded();
        }
    }
}
