/*
 * A WPF user control that binds its view to an AddnComponentViewModel and lets the user pick
 * additional components in a modal dialog. Setting the view-model property also sets DataContext,
 * so bindings follow whichever instance was assigned last. When the control loads, it asks that
 * view model to Load. The button hands the same instance to a SelectAddnComponent shown inside a
 * DialogBox, so choices made there land in the object this control displays.
 */
using ControlLibrary.Controls.Dialog;
using RMCoreLibrary.CreationWizard.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for AddnComponent.xaml
    /// </summary>
    public partial class AddnComponent : UserControl
    {
        private AddnComponentViewModel addnComponentViewModel;
        public AddnComponentViewModel AddnComponentViewModel
        {
            get { return addnComponentViewModel; }
            set
            {
                addnComponentViewModel = value;
                // The view model is assigned as DataContext here so that bindings and the property
                // never refer to different objects.
                this.DataContext = addnComponentViewModel;
            }
        }

        public AddnComponent()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogBox newWindow = new DialogBox()
            {
                Title = "Select Additional Components",
                EnableDoNotShowThisAgain = false,
                IconType = ControlLibrary.Controls.Dialog.IconType.None,
                ResizeMode = ResizeMode.CanResizeWithGrip,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                MinWidth = 640,
                MinHeight = 480,
                MaxWidth = System.Windows.SystemParameters.PrimaryScreenWidth,
                MaxHeight = System.Windows.SystemParameters.PrimaryScreenHeight
            };

            SelectAddnComponent addnContent = new SelectAddnComponent();
            // The dialog content shares this control's view model instance rather than getting its
            // own.
            addnContent.AddnComponentViewModel = AddnComponentViewModel;
            newWindow.MainContent = addnContent;

            // ShowDialog blocks until the dialog is closed, so the focus move below runs only
            // afterwards.
            newWindow.ShowDialog();

            // The as-cast and null check let the handler run safely even when the sender is not a
            // Button.
            Button btn = sender as Button;
            if (btn != null)
                btn.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // If no view model has been assigned before Loaded fires, Load is skipped and is not
            // retried when the property is set later.
            if (AddnComponentViewModel != null)
            {
                AddnComponentViewModel.Load();
            }
        }
    }
}
