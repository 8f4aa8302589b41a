/*
 * Shows an error message in a dialog body and lets the user turn future update checks on or off
 * through the shared user setting. Callers take a fresh host window from HostDialog, build an
 * ErrorDialog with the message, set it as the host's MainContent and show it.
 */
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using RepositoryManager.Utilities;

namespace QuabeDor.Dialog
{
    /// <summary>
    /// Interaction logic for ErrorDialog.xaml
    /// </summary>
    public partial class ErrorDialog : UserControl
    {
        RMLibrary.IRepositoryManagerInstaller repositoryInstaller;
        public ErrorDialog()
        {
        }

        /// <summary>
        /// Loads the XAML, puts the message in the error text box and sets the checkbox from the
        /// stored setting.
        /// </summary>
        public ErrorDialog(string error)
        {
            InitializeComponent();
            repositoryInstaller = new RMLibrary.RepositoryManagerInstaller();
            errorList.Text = error;

            // The setting is inverted: an empty, null or exact "false" value means updates are
            // still checked. Any other value, such as "true" or "False", leaves the box unchecked.
            if (string.IsNullOrEmpty(UserConfig.DoNotCheckUpdate) || UserConfig.DoNotCheckUpdate == "false")
            {
                futureUpdateChk.IsChecked = true;
            }
            else
            {
                futureUpdateChk.IsChecked = false;
            }
        }

        private void futureUpdateChk_Click(object sender, RoutedEventArgs e)
        {
            // Checked stores "false", meaning do not skip update checks. Unchecked stores "true".
            if (futureUpdateChk.IsChecked.Value)
            {
                UserConfig.DoNotCheckUpdate = "false";
            }
            else
            {
                UserConfig.DoNotCheckUpdate = "true";
            }
        }

        /// <summary>
        /// Each read builds a new DialogBox, so every caller gets its own window to fill and show.
        /// </summary>
        public static ControlLibrary.Controls.Dialog.DialogBox HostDialog
        {
            get
            {

                ControlLibrary.Controls.Dialog.DialogBox HostDialog = new ControlLibrary.Controls.Dialog.DialogBox
                {
                    Title = "Application Update Errors",
                    EnableDoNotShowThisAgain = false,
                    IconType = IconType.Information2,
                    ResizeMode = ResizeMode.NoResize,
                    
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                    VerticalContentAlignment = VerticalAlignment.Stretch,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };

                return HostDialog;
            }
        }
    }
}
