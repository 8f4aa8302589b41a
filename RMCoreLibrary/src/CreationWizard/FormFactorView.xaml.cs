/*
 * Code-behind for a WPF user control that shows a form-factor view model; assigning a model
 * through FfViewModel also makes it the control's data context.
 */
using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for FormFactorView.xaml
    /// </summary>
    public partial class FormFactorView : UserControl
    {
        private FormFactorViewModel ffViewModel = new FormFactorViewModel();

        public FormFactorViewModel FfViewModel
        {
            get
            {
                return ffViewModel;
            }
            set
            {
                ffViewModel = value;
                // XAML bindings resolve against DataContext, so assigning a new model here rebinds
                // the whole view to it.
                this.DataContext = ffViewModel;
            }
        }

        public FormFactorView()
        {
            InitializeComponent();
        }


    }
}
