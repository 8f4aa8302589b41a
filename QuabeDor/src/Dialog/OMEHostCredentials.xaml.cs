using System;
using System.Linq;
using System.Text;
using System.Security;
using System.Security.Principal;
using System.Security.Permissions;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using ControlLibrary.Controls.Dialog;
using System.Text.RegularExpressions;

namespace QuabeDor.Dialog

{
    /// <summary>
    /// Interaction logic for OMEHostCredentials.xaml
    /// </summary>
    public partial class OMEHostCredentials : UserControl
    {
        private String m_strUserName = String.Empty;
        private SecureString m_strPassword;
        private String m_strHost = String.Empty;
        private String m_strDomain = String.Empty;
        private Window _window;
        private bool bInitLoad = true;
        /// <summary>
        /// The user name to use against the service.
        /// </summary>
        public string UserName
        {
            get { return m_strUserName; }
        }
        public string Domain
        {
            get { return m_strDomain; }
        }

        public SecureString Password
        {
            get { return m_strPassword; }
        }
        public String Host
        {
            get { return m_strHost; }
            set
            {
                m_strHost = value;
            }
        }
        /// <summary>
        /// Constructs an OMEHostCredentials dialog that verifies a host name/IP entered.
        /// </summary>
        public OMEHostCredentials()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OMEUserCredentials_Loaded);
        }

        public OMEHostCredentials(string msg)
        {

        }

        /// <summary> Notify a listener that a specified property has changed. </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the subscribers whenever a property value has been changed. 
        /// </summary>
        /// <param name="propertyName">Name of the property used to notify listeners.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void OMEUserCredentials_Loaded(object sender, RoutedEventArgs e)
        {
            this.AttachViewEvents();
            // The window is captured on load, so OK and Cancel need the control to be loaded
            // inside a Window.
            this._window = Window.GetWindow(this);
            Keyboard.Focus(uiHost);
        }

        /// <summary>
        /// Binds the UI to the code behind events.
        /// </summary>
        private void AttachViewEvents()
        {
            this.uiUsername.TextChanged += SetUIState;
            this.uiOkButton.Click += new RoutedEventHandler(uiOkButton_Click);
            this.uiCancelButton.Click += new RoutedEventHandler(uiCancelButton_Click);
        }

        /// <summary>
        /// Handles the Button.Click event of the uiOkButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="rea">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void uiOkButton_Click(object sender, RoutedEventArgs rea)
        {
            if (ValidateInput())
            {
                m_strHost = this.uiHost.Text;
            }
            else
            {
                return;
            }

            // IsChecked is a nullable bool, so an indeterminate state counts as unchecked. When
            // unchecked, UserName and Password keep their earlier values and Password may be null.
            if (chkEnableDifferentUser.IsChecked.Equals(true))
            {
                if (this.uiUsername.Text.Contains("/") || this.uiUsername.Text.Contains(@"\"))
                {
                    string[] temp = this.uiUsername.Text.Split('/', '\\');

                    if (temp.Length == 2)
                    {
                        m_strUserName = temp[1];
                        m_strDomain = temp[0];
                    }

                }
                else
                {
                    m_strUserName = this.uiUsername.Text;
                }
                m_strHost = this.uiHost.Text;
                m_strPassword = this.uiPassword.SecurePassword;
            }

            // Setting DialogResult closes a window opened with ShowDialog and requires that it was
            // opened that way.
            _window.DialogResult = true;
        }

        /// <summary>
        /// Handles the Button.Click event of the uiCancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="rea">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void uiCancelButton_Click(object sender, RoutedEventArgs rea)
        {
            // Domain is not cleared here.
            this.m_strPassword = null;
            this.m_strHost = String.Empty;
            this.m_strUserName = String.Empty;

            _window.DialogResult = false;
        }

        private void SetUIState(object sender, EventArgs rea)
        {

        }

        /// <summary>
        /// Gets or sets the mode used in determining the layout and input restrictions.
        /// </summary>
        /// <value>The mode of the username/password dialog.</value>
        public OMEUserCredentialsMode Mode
        {
            get;
            set;
        }

        /// <summary>
        /// Validates the input.
        /// </summary>
        /// <returns>true if valid, false otherwise.</returns>
        private bool ValidateInput()
        {
            // Empty or whitespace-only input is rejected before any format check.
            if (this.uiHost.Text.Trim().Length == 0)
            {
                Torritix_MessageBox.Show("Please specify a Host Name or IP address.");
                this.uiHost.Focus();
                return false;
            }

            // The untrimmed text is checked, so leading or trailing spaces make the entry invalid
            // even though the emptiness test trims.
            bool bValidHostName = IsValidHostName(this.uiHost.Text);
            Regex regexIPAddress = new Regex(@"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");
            bool bValidIPAddress = regexIPAddress.IsMatch(this.uiHost.Text);

            if (!bValidHostName && !bValidIPAddress)
            {
                Torritix_MessageBox.Show("Please specify a valid Host Name or IP address.");
                this.uiHost.Focus();
                return false;
            }

            return true;
        }
        private bool IsValidHostName(string strIn)
        {
            StringBuilder sb = new StringBuilder(strIn);

            if (sb.Length < 2 || sb.Length > 255)
                return false;
            if (!isAlpha(sb[0]) && !isDigit(sb[0]))
                return false;
            if (!isAlpha(sb[sb.Length - 1]) && !isDigit(sb[sb.Length - 1]))
                return false;
            if (sb.Length == 2 && (isDigit(sb[0]) && isDigit(sb[1])))
                return false;

            bool bOneAlpha = false;
            if (isAlpha(sb[0]) || isAlpha(sb[sb.Length - 1]))
                bOneAlpha = true;

            // The loop stops before the last character, so sb[i + 1] is always in range.
            for (int i = 1; i < sb.Length - 1; i++)
            {
                if (!isAlpha(sb[i]) && !isDigit(sb[i]) && sb[i] != '.' && sb[i] != '-')
                    return false;
                if (sb[i] == '.' || sb[i] == '-')
                {
                    if (!isAlpha(sb[i + 1]) && !isDigit(sb[i + 1]))
                        return false;
                }
                if (isAlpha(sb[i]))
                    bOneAlpha = true;
            }

            if (!bOneAlpha)
                return false;

            return true;
        }
        private bool isDigit(char ch)
        {
            if (ch < '0' || ch > '9')
                return false;
            return true;
        }
        private bool isAlpha(char ch)
        {
            if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z'))
                return true;
            return false;
        }
        private void uiHost_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Only the first loss of focus after load sends focus back to the host box; later
            // losses are left alone.
            if ( bInitLoad )
            {
                Keyboard.Focus(uiHost);
                bInitLoad = false;
            }
        }
    }
}
