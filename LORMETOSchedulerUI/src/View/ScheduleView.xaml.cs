/*
 * Code-behind for a scheduling panel. It creates a LORMETOSchedulerViewModel and uses that model's
 * ScheduleVM as the data context. The weekly and monthly menus mark their buttons when closed.
 * Unchecking the enable box asks for confirmation, may collect credentials through a DialogBox
 * that hosts UserCredentialsView, and calls DisableTask. The outcome then sets both the checkbox
 * and IsRequiredComplete.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using LORMETOSchedulerUI.ViewModel;
using System.Security.Principal;
using ControlLibrary.Controls.Dialog;
using System.Security;

namespace LORMETOSchedulerUI.View
{
    /// <summary>
    /// Interaction logic for ScheduleView.xaml
    /// </summary>
    public partial class ScheduleView : UserControl
    {
        #region Private Fields

        public LORMETOSchedulerViewModel MainWindowModel;
        private ScheduleViewModel _schedulerVM = new ScheduleViewModel();
        public UserCredentialsView UserCredentials;

        #endregion

        #region Constructor

        public ScheduleView()
        {
            InitializeComponent();
            MainWindowModel = new LORMETOSchedulerViewModel();
            // The view binds to the ScheduleVM owned by MainWindowModel, so the bindings and the
            // model's task logic act on one instance.
            _schedulerVM = MainWindowModel.ScheduleVM;
            this.DataContext = _schedulerVM;
        }

        #endregion

        #region Control Events

        private void WeeklyMenuDropDownClosed(object sender, EventArgs e)
        {
            weeklyButton.IsChecked = true;

        }

        private void MonthlyMenuDropDownClosed(object sender, EventArgs e)
        {
            monthlyButton.IsChecked = true;

            // SelectedIndex is zero-based, so index 28 gives day 29 and index 30 gives day 31, and
            // both raise the warning. An index of -1 (nothing selected) gives day 0, and no
            // warning is shown.
            int day = monthlyMenu.SelectedIndex + 1;
            // Show a warning it has been selected on 29, 30 or 31 day
            if (day >= 29 && day <= 31)
            {
                Torritix_MessageBox.Show("The updating task will only be executed on the months of the year that have the selected day.",
                             "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void EnableTask_Checked(object sender, RoutedEventArgs e)
        {
            MainWindowModel.IsRequiredComplete = true;
        }

        private void DisableTask_UnChecked(object sender, RoutedEventArgs e)
        {
            // if the task was not enabled, do nothing.
            if (!MainWindowModel.isTaskInSystemEnabled())
            {
                MainWindowModel.IsRequiredComplete = false;
                return;
            }
            if (Torritix_MessageBox.Show("Do you want to disable the task registered in the system ?",
                             "Disable scheduled task", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
            {
                // The box is checked again so it matches the system task, which stays enabled
                // after a cancel.
                EnableTask.IsChecked = true;
                MainWindowModel.IsRequiredComplete = false;
                return;
            }
            WindowsIdentity winId = WindowsIdentity.GetCurrent();
            string userName = winId.Name; //default to current user

            bool result = false; 
            // A password is only requested when RequirePassword is set. Otherwise DisableTask
            // receives a null password.
            if (MainWindowModel.ScheduleVM.RequirePassword)
            {
                // Get credentials from the user
                DialogBox dialog = new DialogBox();
                dialog.Title = "User Credentials";
                UserCredentials = new UserCredentialsView();
                dialog.MainContent = UserCredentials;
                dialog.EnableDoNotShowThisAgain = false;
                dialog.ResizeMode = ResizeMode.NoResize;
                dialog.IconType = IconType.Info;
                // Populate current user name
                UserCredentials.userNameBox.Text = userName;

                // If the dialog is closed without OK, result stays false and the failure branch
                // below runs.
                if (dialog.ShowDialog() == true)
                {
                    SecureString password = UserCredentials.passwordBox.SecurePassword;
                    result = MainWindowModel.DisableTask(userName, password);
                }
            }
            else
            {
                result = MainWindowModel.DisableTask(userName, null);
            }
            if (result)
            {
                Torritix_MessageBox.Show("Registered task successfully disabled",
                             "Disable scheduled task", MessageBoxButton.OK, MessageBoxImage.Information);
                MainWindowModel.IsRequiredComplete = false;
            }
            else
            {
                Torritix_MessageBox.Show("Error disabling registering task.\nPlease check logs for detailed error.",
                             "Disable scheduled task", MessageBoxButton.OK, MessageBoxImage.Error);
                // On failure the box is checked again and IsRequiredComplete becomes true, because
                // the task is treated as still enabled.
                EnableTask.IsChecked = true;
                MainWindowModel.IsRequiredComplete = true;
            }


        }


        #endregion
    }
}
