/*
 * Collects connection credentials in one of two modes, chosen through Mode before the control
 * loads: a host name with a password, or a user name with a password. On Loaded it wires the input
 * events so that every edit re-runs SetUIControlStates. That method shows the field for the
 * current mode and enables OK only when the password and that field are filled. OK validates the
 * input (host mode only), copies the values into the fields behind UserName, Domain and Password,
 * and sets the hosting window's DialogResult to true; Cancel clears them and sets it to false.
 * Callers read the properties after the dialog closes.
 */
using System;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace QuabeDor.Dialog
{
    /// <summary>
    /// Interaction logic for OMEUserCredentials.xaml
    /// </summary>
    public partial class OMEUserCredentials : UserControl
    {
        private string _message = "Account not configured to use OpenMananger Essentials";
        private string m_strUserName = string.Empty;
        /// <summary>
        /// Holds the domain parsed from a user-name entry such as "CORP\alice" in user-name mode,
        /// or the validated host name or IP address in host-name mode.
        /// </summary>
        private string m_strdomain = string.Empty;
        public string UserName { get { return m_strUserName; } }

        /// <summary>
        /// Stays null until OK succeeds, and Cancel resets it to null.
        /// </summary>
        SecureString m_strPassword = null;
        public SecureString Password { get { return m_strPassword; } }
        public string Domain { get { return m_strdomain; } }

        /// <summary>
        /// The window hosting this control, looked up on Loaded; OK and Cancel set its
        /// DialogResult, so the control must sit inside a window.
        /// </summary>
        Window _window;
        public OMEUserCredentials()
        {
            this.InitializeComponent();
            this.Loaded += OMEUserCredentials_Loaded;
        }

        /// <summary>
        /// Chains to the default constructor first, so the components and the Loaded hook exist; a
        /// null or empty msg keeps the default _message.
        /// </summary>
        public OMEUserCredentials(string msg)
            : this()
        {
            if (!string.IsNullOrEmpty(msg))
                _message = msg;
        }

        void OMEUserCredentials_Loaded(object sender, RoutedEventArgs e)
        {
            // Handlers are attached before the checkbox is cleared, so that if it starts checked,
            // its Unchecked event re-runs SetUIControlStates.
            AttachViewEvents();
            
            SetUIControlStates();
            uiUseCurrentCheck.IsChecked = false;

            _window = Window.GetWindow(this);

            // Host-name mode replaces the message text and focuses the host field, which reuses
            // the uiDomain box; every other mode focuses the user name.
            if (this.Mode == OMEUserCredentialsMode.ShowHostName)
            {
                this.uiDomain.Focus();
                uiMessage.Text = "Please provide the hostname and password to connect to Torritix Management Plugin for vCenter.";
            }
            else
            {
                this.uiUsername.Focus();
            }

        }

        /// <summary>
        /// Every change to the checkbox, user name, host/domain box or password goes through
        /// SetUIState, which keeps the OK button's enabled state in step with the input.
        /// </summary>
        void AttachViewEvents()
        {
            this.uiUseCurrentCheck.Unchecked += this.SetUIState;
            this.uiUseCurrentCheck.Checked += this.SetUIState;
            this.uiUsername.TextChanged += this.SetUIState;
            this.uiDomain.TextChanged += this.SetUIState;
            this.uiPassword.PasswordChanged += this.SetUIState;
            this.uiOkButton.Click += new RoutedEventHandler(uiOkButton_Click);
            this.uiCancelButton.Click += new RoutedEventHandler(uiCancelButton_Click);
        }       

        void uiOkButton_Click(object sender, RoutedEventArgs rea)
        {
            // Spectre flow 
            if (this.Mode == OMEUserCredentialsMode.ShowHostName)
            {
                // If validation fails, the method returns before DialogResult is set, so the
                // dialog stays open with focus on the host field.
                if (ValidateInput())
                {
                    m_strPassword = uiPassword.SecurePassword;
                    // The host name or IP address is stored in the domain field and read back
                    // through Domain.
                    m_strdomain = uiDomain.Text;
                }                    
                else
                    return;
            }

            // OME flow
            if (this.Mode == OMEUserCredentialsMode.ShowUserName)
            {
                // A slash or backslash separates the domain from the user: "CORP\alice" or
                // "CORP/alice" gives domain CORP and user alice. If the split yields anything
                // other than two parts, as with "a/b/c", neither field is assigned and both keep
                // their earlier values.
                if (uiUsername.Text.Contains("/") || uiUsername.Text.Contains("\\"))
                {
                    var arr = uiUsername.Text.Split(new char[] { '/', '\\' });
                    if (arr.Length == 2)
                    {
                        this.m_strUserName = arr[1];
                        this.m_strdomain = arr[0];
                    }
                }
                else
                {
                    // Without a separator, the whole text becomes the user name and the domain is
                    // left as it was.
                    this.m_strUserName = uiUsername.Text;    
                }
                
                m_strPassword = uiPassword.SecurePassword;
            }

            // In host-name mode this is reached only after validation; in user-name mode nothing
            // is validated here, so the OK button's enabled state is the only guard.
            _window.DialogResult = true;
        }

        void uiCancelButton_Click(object sender, RoutedEventArgs rea)
        {
            m_strPassword = null;
            m_strdomain = string.Empty;
            m_strUserName = string.Empty;
            _window.DialogResult = false;
        }

        /// <summary>
        /// Its EventArgs parameter lets this one method serve the checkbox, text box and password
        /// box events.
        /// </summary>
        void SetUIState(object sender, EventArgs rea)
        {
            SetUIControlStates();
        }

        private void SetUIControlStates()
        {
            // Host-name mode shows the host field (uiDomain) and hides the user name; any other
            // mode does the reverse.
            if (this.Mode == OMEUserCredentialsMode.ShowHostName)
            {
                this.uiDomain.Visibility = Visibility.Visible;
                this.lblDomain.Visibility = Visibility.Visible;
                this.uiUsername.Visibility = Visibility.Collapsed;
                this.lblUsername.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.uiDomain.Visibility = Visibility.Collapsed;
                this.lblDomain.Visibility = Visibility.Collapsed;
                this.uiUsername.Visibility = Visibility.Visible;
                this.lblUsername.Visibility = Visibility.Visible;
            }

            // A null IsChecked counts as unchecked.
            if (!(this.uiUseCurrentCheck.IsChecked ?? false))
            {
                this.uiPassword.IsEnabled = true;
                this.uiDomain.IsEnabled = true;

                // OK needs a non-empty password plus the field for the active mode. In user-name
                // mode with user "bob" and password "x", OK is enabled; clearing the password
                // disables it. Whitespace counts as non-empty here.
                if (!string.IsNullOrEmpty(this.uiPassword.Password))
                    this.uiOkButton.IsEnabled =
                        ((this.Mode == OMEUserCredentialsMode.ShowHostName) && 
                         !string.IsNullOrEmpty(this.uiDomain.Text)) ||
                        ((this.Mode == OMEUserCredentialsMode.ShowUserName) &&
                         !string.IsNullOrEmpty(this.uiUsername.Text));
                else
                    this.uiOkButton.IsEnabled = false;
            }
            else
            {
                // When the checkbox is checked, only the password is disabled; the host field and
                // the OK button keep their previous states.
                this.uiPassword.IsEnabled = false;
            }
        }
        /// <summary>
        /// Must be set before the control loads; Loaded and every state refresh read it.
        /// </summary>
        public OMEUserCredentialsMode Mode { get; set; }

        private bool ValidateInput()
        {
            // A blank or whitespace-only host is rejected first, with its own message.
            if (uiDomain.Text.Trim().Length == 0)
            {
                ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Please specify a Host Name or IP address.");
                uiDomain.Focus();
                return false;
            }

            bool bHost = IsValidHostName(uiDomain.Text);
            bool bIP = Regex.IsMatch(uiDomain.Text, @"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");
            if (! bHost && !bIP)
            {
                ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Please specify a valid Host Name or IP address.");
                uiDomain.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rules: length from 2 to 255; first and last characters are ASCII letters or digits;
        /// inner characters are limited to letters, digits, '.' and '-'; every '.' or '-' is
        /// followed by a letter or digit; at least one letter appears somewhere. "web-01.lan"
        /// passes, "a..b" fails at the first dot, and "12.34" fails for lack of a letter.
        /// </summary>
        private bool IsValidHostName(string strIn)
        {
            var sb = new StringBuilder(strIn);

            // The containment limitation is guaranteed by isAlpha(), isDigit(), etc

            if (sb.Length < 2 || sb.Length > 255
                || (!isAlpha(sb[0]) && !isDigit(sb[0]))
                || (!isAlpha(sb[sb.Length - 1]) && !isDigit(sb[sb.Length - 1]))
                || (sb.Length == 2 && isDigit(sb[0]) && isDigit(sb[1])))		// A valid host shouldn't has all digits.
            {
                return false;
            }

            // Seeds the at-least-one-letter flag from the two end characters, which the loop never
            // visits.
            bool isValid = isAlpha(sb[0]) || isAlpha(sb[sb.Length - 1]);// first or last char 
            for (int i = 1; i < sb.Length - 1; i++)
            {
                if (!isAlpha(sb[i]) && !isDigit(sb[i]) && sb[i] != '.' && sb[i] != '-')
                {
                    return false;
                }
                if (sb[i] == '.' || sb[i] == '-')
                {
                    // Reading i + 1 stays in range because the loop stops before the last index.
                    if (!isAlpha(sb[i + 1]) && !isDigit(sb[i + 1]))
                    {
                        return false;
                    }
                }
                isValid = isValid || isAlpha(sb[i]);
            }

            if (!isValid)
                return false;

            return true;
        }

        /// <summary>
        /// Both helpers test plain ASCII ranges, so any non-ASCII letter or digit makes a name
        /// invalid.
        /// </summary>
        private bool isDigit(char a)
        {
            return a >= '0' && a <= '9';
        }

        private bool isAlpha(char a)
        {
            return (a >= 'A' && a <= 'Z') || (a >= 'a' && a <= 'z');
        }
    }
}
