/*
 * Holds a user name and password form shown inside a dialog window. When the control loads it
 * finds its hosting window. The OK button checks that both fields are filled, then sets that
 * window's DialogResult to true, which the caller reads from ShowDialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;

namespace LORMETOSchedulerUI.View
{
    /// <summary>
    /// Interaction logic for UserCredentialsView.xaml
    /// </summary>
    public partial class UserCredentialsView : UserControl
    {
        private Window _window;
        #region Constructor

        public UserCredentialsView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(UserCredentialsView_Loaded);
        }

        #endregion

        #region Control Events

        private void UserCredentialsView_Loaded(object obj, RoutedEventArgs ev)
        {
            // The lookup waits for Loaded, since the control has no parent window before then. If
            // no window is found, OK does nothing.
            _window = Window.GetWindow(this);
        }
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The password is checked first, so with both fields empty only the password message
            // appears.
            if (passwordBox.Password == String.Empty)
            {
                Torritix_MessageBox.Show("Please enter a password.");
            }
            else if (userNameBox.Text == String.Empty)
            {
                Torritix_MessageBox.Show("Please enter a user name.");
            }
            else if (null != _window)
            {
                // close task
                _window.DialogResult = true;
            }
        }

        #endregion
        
    }
}
