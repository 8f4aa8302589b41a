/*
 * Shows the wizard's summary page, bound to a SummaryViewModel. When the control loads, it calls
 * SummaryLoaded on the view model. Two radio buttons then set SaveRepository to true or false. The
 * load handler needs the view model assigned first. The radio handlers skip the update while it is
 * still null.
 */
using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for Summary.xaml
    /// </summary>
    public partial class Summary : UserControl
    {
        #region Properties
        SummaryViewModel summaryViewModel;
        public SummaryViewModel SummaryViewModel
        {
            get
            {
                return summaryViewModel;
            }
            set
            {
                summaryViewModel = value;
                this.DataContext = summaryViewModel;
            }
        }

        #endregion


        public Summary()
        {
            InitializeComponent();
        }

        #region Event Handlers

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // This call has no null guard, unlike the radio handlers, so SummaryViewModel must be
            // set before the control is loaded.
            summaryViewModel.SummaryLoaded();
        }

        private void radioButton1_Checked(object sender, RoutedEventArgs e)
        {
            if (summaryViewModel != null)
            {
                // radioButton1 selects saving the repository; radioButton2 clears SaveRepository
                // back to false.
                summaryViewModel.SaveRepository = true;
            }
        }

        private void radioButton2_Checked(object sender, RoutedEventArgs e)
        {
            if (summaryViewModel != null)
            {
                summaryViewModel.SaveRepository = false;
            }
        }

        #endregion
    }
}
