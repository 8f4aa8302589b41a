/*
 * Closes whichever window hosts the report view when its Close button is clicked, so the hosting
 * dialog needs no close handler of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeDor.Dialogs.PleaseWaitControls
{
    /// <summary>
    /// Report view bound to an IReportViewModel, shown by PleaseWaitReportDialog.
    /// </summary>
    public partial class PleaseWaitReportForm : UserControl
    {
        public PleaseWaitReportForm()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);
            // GetWindow gives null when the view is not inside a window, so Close is skipped then.
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
