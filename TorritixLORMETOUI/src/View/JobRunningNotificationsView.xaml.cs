/*
 * Displays running-job notifications, using the JobNotificationsViewModel that the caller passes
 * to the constructor as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Torritix.LORMETO.UI.ViewModel;

namespace Torritix.LORMETO.UI.View
{
    /// <summary>
    /// Interaction logic for JobRunningNotificationsView.xaml
    /// </summary>
    public partial class JobRunningNotificationsView : UserControl
    {
        public JobRunningNotificationsView(JobNotificationsViewModel vm)
        {
            InitializeComponent();
            this.DataContext = vm;
        }
    }
}
