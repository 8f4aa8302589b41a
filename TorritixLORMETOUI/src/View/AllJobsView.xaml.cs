/*
 * Code-behind for a WPF view that plays the "InfoAlert" storyboard resource whenever a UserControl
 * wired to this handler becomes visible, logging failures instead of throwing.
 */
using System.Windows.Controls;

namespace Torritix.LORMETO.UI.View
{
    public partial class AllJobsView : UserControl
    {
        public AllJobsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing when the sender is not a UserControl or when it is being hidden.
        /// </summary>
        private void InfoAlert_IsVisibleChanged(
            object sender,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var control = sender as UserControl;

                if (control != null)
                {
                    if (control.IsVisible.Equals(true))
                    {
                        var sb =
                            this.FindResource("InfoAlert")
                                as System.Windows.Media.Animation.Storyboard;

                        if (sb != null)
                        {
                            // Passing this view as the containing object lets the storyboard
                            // resolve named targets within this view.
                            sb.Begin(this);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // FindResource throws when no resource has the key, so a missing storyboard ends
                // up here as a warning.
                RollingLog.RollingTrace.TraceWarning(
                    "Exception showing info alert: " + ex.Message);
            }
        }
    }
}
