/*
 * WPF code-behind for the update summary, which can also be hosted in a WinForms tab. Both the WPF
 * Loaded event and the WinForms tab-selection callback call the view model's TabSelected, so the
 * summary is updated either way. The view model has to be assigned before either one fires.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using RMCoreLibrary.Updater.ViewModels;
using RepositoryManager.Utilities;

namespace RMCoreLibrary.Updater.UserControls
{
    public partial class UpdateSummary : System.Windows.Controls.UserControl, IWinFormTabControl
    {
        private UpdateSummaryViewModel updateSummaryViewModel;

        public UpdateSummary()
        {
            InitializeComponent();
        }

        public UpdateSummaryViewModel UpdateSummaryViewModel
        {
            get { return updateSummaryViewModel; }
            set
            {
                updateSummaryViewModel = value;
                this.DataContext = updateSummaryViewModel;
            }
        }

        /// <summary>
        /// Loaded can be raised again whenever the control re-enters the visual tree, so
        /// TabSelected may run more than once.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            updateSummaryViewModel.TabSelected();
        }

        #region IWinFormTabControl Members
        /**************************************************************************
         ** Only used as a WinForms WPf Host. When the summary tab is selected
         ** This event is fired.
         *** ***********************************************************************/
        public void HandleTabSelectionEvent()
        {
            updateSummaryViewModel.TabSelected();
        }
        #endregion
    }
}
