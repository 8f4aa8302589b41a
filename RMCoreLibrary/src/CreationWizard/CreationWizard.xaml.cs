/*
 * Shows the wizard's current step view inside ctrlPanel and swaps it when the user moves forward
 * or back. CwViewModel must be set before Window_Loaded, which reads the model's CurrentStep. Next
 * and Back read NextStep or PrevStep, which move the scenario, then show the new step's view.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// The view hosting the steps of the CreationWizard.
    /// </summary>
    public partial class CreationWizard : UserControl
    {
        private CreationStep creationStep;
        private CreationWizardViewModel cwViewModel;
        private Window _window;

        /// <summary>
        /// The ViewModel of the wizard; also used as the DataContext.
        /// </summary>
        public CreationWizardViewModel CwViewModel
        {
            get { return cwViewModel; }
            set
            {
                cwViewModel = value;
                this.DataContext = cwViewModel;
            }
        }

        public CreationWizard()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The host window is looked up only at run time; in the designer _window stays null.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                _window = Window.GetWindow(this);
            }

            cwViewModel.WindowLoaded();
            // Reading CurrentStep moves the change subscription to the new step and raises
            // button-state notifications.
            creationStep = cwViewModel.CurrentStep;
            ctrlPanel.Children.Add((UIElement)creationStep.StepView);
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (cwViewModel.NextStep)
            {
                ctrlPanel.Children.Clear();
                ctrlPanel.Children.Add((UIElement)cwViewModel.CurrentStep.StepView);
                return;
            }

            // NextStep returned false; if the scenario had no further step, the wizard finishes by
            // closing its window.
            if (cwViewModel.IsLastStep)
            {
                _window.Close();
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            if (cwViewModel.PrevStep)
            {
                ctrlPanel.Children.Clear();
                ctrlPanel.Children.Add((UIElement)cwViewModel.CurrentStep.StepView);
            }
        }
    }
}
