/*
 * Collects two host addresses and credentials in a two-step flow. The Spectre host is entered
 * first and checked with the check button, which runs a please-wait dialog whose view model probes
 * that host and reports a detected version. Until that check succeeds, the VC host, user name,
 * passwords and OK stay disabled. A newer detected version enables the VC fields; an initial
 * version also requires the Spectre host password and sets NeedAdminHeader. Any edit to the
 * Spectre host disables those fields again and forces a new check. OK validates both host strings,
 * copies the inputs into fields read through the public properties, and closes the window with
 * DialogResult true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security;
using System;

namespace QuabeDor.Dialog
{
    using System.Text.RegularExpressions;
    using InvCollectors;

    /// <summary>
    /// Interaction logic for SpectreUserCredentials.xaml
    /// </summary>
    public partial class SpectreUserCredentials : UserControl
    {
        private string m_strVCUserName = string.Empty;
        private string m_strdomain = string.Empty;
        public string UserName { get { return m_strVCUserName; } }

        /// <summary>
        /// Both passwords stay null until OK succeeds.
        /// </summary>
        SecureString m_strVCPassword = null;
        SecureString m_strSpectreHostPassword = null;

        /// <summary>
        /// Reflects the last successful check: true for the initial version, false for the newer
        /// one. Callers read it after the dialog closes.
        /// </summary>
        bool m_bNeedAdminHeader = false;
        public bool NeedAdminHeader
        {
            get { return m_bNeedAdminHeader; }
        }

        public SecureString SpectreHostPassword { get { return m_strSpectreHostPassword; } }
        public SecureString VCPassword { get { return m_strVCPassword; } }
        public string Domain { get { return m_strdomain; } }
        private string m_strVCHost = string.Empty;
        private string m_SpectreHost = string.Empty;
        /// <summary>
        /// The setters also write into the text boxes, so callers can prefill both hosts; the
        /// stored values are overwritten from the text boxes on OK.
        /// </summary>
        public string VCHost { get { return m_strVCHost; } set { m_strVCHost = value; uiVCHost.Text = m_strVCHost; } }
        public string SpectreHost { get { return m_SpectreHost; } set { m_SpectreHost = value; uiSpectreHost.Text = m_SpectreHost; } }
        

        Window _window;
        /// <summary>
        /// Chooses the initial focus on Loaded: the VC user name if true, otherwise the Spectre
        /// host. It is set-only and must be set before the control loads.
        /// </summary>
        bool bFocusUsername = false;
        public bool FocusUserName {  set { bFocusUsername = value; } }
        /// <summary>
        /// Set by the check result; decides whether EnableVC_UIStates enables the Spectre host
        /// password box.
        /// </summary>
        bool bNeedAdminPassword = false;

        public SpectreUserCredentials()
        {
            this.InitializeComponent();
            this.Loaded += SpectreUserCredentials_Loaded;
        }

        void SpectreUserCredentials_Loaded(object sender, RoutedEventArgs e)
        {
            AttachViewEvents();
            // Starts with everything past the Spectre host disabled and the check button enabled.
            // Passing nulls works because the handler ignores its arguments.
            DisableVC_UIStates(null, null);

            
            if (bFocusUsername)
            {
                uiVCUsername.Focus();
            }
            else
            {
                uiSpectreHost.Focus();
            }

            // OK and Cancel need this window to set its DialogResult.
            _window = Window.GetWindow(this);
        }

        void AttachViewEvents()
        {
            // Any edit to the Spectre host invalidates the previous check: it disables the
            // dependent fields and re-enables the check button.
            this.uiSpectreHost.TextChanged += DisableVC_UIStates;
            this.uiOkButton.Click += new RoutedEventHandler(uiOkButton_Click);
            this.uiCancelButton.Click += new RoutedEventHandler(uiCancelButton_Click);
        }

        void uiOkButton_Click(object sender, RoutedEventArgs rea)
        {
            // If validation fails, nothing is stored and the dialog stays open.
            if (ValidateInput())
            {
                m_SpectreHost = uiSpectreHost.Text;
                m_strVCHost = uiVCHost.Text;
                m_strVCUserName = uiVCUsername.Text;
                // The Spectre host password is copied whether or not the check enabled its box.
                m_strSpectreHostPassword = uiSpectreHostPassword.SecurePassword;
                m_strVCPassword = uiVCPassword.SecurePassword;
            }
            else
                return;

            _window.DialogResult = true;
        }

        void uiCancelButton_Click(object sender, RoutedEventArgs rea)
        {
            // Resets the VC values and the domain; the Spectre host and its password field are not
            // reset here.
            m_strVCPassword = null;
            m_strdomain = string.Empty;
            m_strVCUserName = string.Empty;
            m_strVCHost = string.Empty;

            _window.DialogResult = false;
        }

        /// <summary>
        /// Called only after a successful check. uiReq is shown exactly when the Spectre host
        /// password box is disabled, which happens for the newer version.
        /// </summary>
        private void EnableVC_UIStates()
        {
            this.uiVCHost.IsEnabled = true;
            this.uiVCUsername.IsEnabled = true;
            this.uiVCPassword.IsEnabled = true;
            this.uiOkButton.IsEnabled = true;
            if (bNeedAdminPassword)
            {
                this.uiSpectreHostPassword.IsEnabled = true;
                this.uiReq.Visibility = Visibility.Hidden;
            }
            else
            {
                this.uiSpectreHostPassword.IsEnabled = false;
                this.uiReq.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// Matches the TextChanged handler signature so it can be hooked directly; its arguments
        /// are unused, which is why other calls pass nulls. The check button is the only control it
        /// enables.
        /// </summary>
        private void DisableVC_UIStates(object sender, EventArgs evtargs)
        {
            this.uiVCHost.IsEnabled = false;
            this.uiVCUsername.IsEnabled = false;
            this.uiVCPassword.IsEnabled = false;
            this.uiSpectreHostPassword.IsEnabled = false;
            this.uiOkButton.IsEnabled = false;
            this.btnCheck.IsEnabled = true;
            this.uiReq.Visibility = Visibility.Hidden;
        }

        private bool ValidateInput()
        {
            // Both hosts must be non-blank before either is format-checked, and at each stage the
            // Spectre host is checked before the VC host, so its message and focus come first.
            if (uiSpectreHost.Text.Trim().Length == 0)
            {
                ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Please specify a Host Name or IP address.");
                uiSpectreHost.Focus();
                return false;
            }

            if (uiVCHost.Text.Trim().Length == 0)
            {
                ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Please specify a Host Name or IP address.");
                uiVCHost.Focus();
                return false;
            }

            // Four dot-separated octets from 0 to 255; a string failing this must pass the
            // host-name rules instead.
            bool bIP = Regex.IsMatch(uiSpectreHost.Text, @"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");
            if (!IsValidHostName(uiSpectreHost.Text) && !bIP)
            {
                ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Please specify a valid Host Name or IP address.");
                uiSpectreHost.Focus();
                return false;
            }

            bIP = Regex.IsMatch(uiVCHost.Text, @"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");
            if (!IsValidHostName(uiVCHost.Text) && !bIP)
            {
                ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Please specify a valid Host Name or IP address.");
                uiVCHost.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rules: 2 to 255 characters, ASCII letters or digits at both ends, only letters, digits,
        /// '.' and '-' inside, every '.' or '-' followed by a letter or digit, and at least one
        /// letter. "vc-01.corp" passes; "a.-b" and "1234" fail.
        /// </summary>
        private bool IsValidHostName(string strIn)
        {
            var sb = new System.Text.StringBuilder(strIn);

            // The containment limitation is guaranteed by isAlpha(), isDigit(), etc

            if (sb.Length < 2 || sb.Length > 255
                || (!isAlpha(sb[0]) && !isDigit(sb[0]))
                || (!isAlpha(sb[sb.Length - 1]) && !isDigit(sb[sb.Length - 1]))
                || (sb.Length == 2 && isDigit(sb[0]) && isDigit(sb[1])))		// A valid host shouldn't has all digits.
            {
                return false;
            }

            // The loop skips the two end characters, so they seed the letter flag.
            bool isValid = isAlpha(sb[0]) || isAlpha(sb[sb.Length - 1]);// first or last char 
            for (int i = 1; i < sb.Length - 1; i++)
            {
                if (!isAlpha(sb[i]) && !isDigit(sb[i]) && sb[i] != '.' && sb[i] != '-')
                {
                    return false;
                }
                if (sb[i] == '.' || sb[i] == '-')
                {
                    // i + 1 is at most the last index, because the loop ends one short of it.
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
        /// ASCII-only tests, so any other character fails the host-name rules.
        /// </summary>
        private bool isDigit(char a)
        {
            return a >= '0' && a <= '9';
        }

        private bool isAlpha(char a)
        {
            return (a >= 'A' && a <= 'Z') || (a >= 'a' && a <= 'z');
        }       

        private void btnCheck_Click(object sender, RoutedEventArgs e)
        {
            // An empty host skips the probe and keeps the dependent fields disabled;
            // whitespace-only text is not treated as empty here.
            if (!string.IsNullOrEmpty(this.uiSpectreHost.Text))
            {
                // The view model carries the host into the wait dialog and exposes bError and
                // SpectreVersion once the dialog closes.
                QuabeDor.Dialogs.SpectrePleaseWaitViewModel vm = new Dialogs.SpectrePleaseWaitViewModel(this.uiSpectreHost.Text, true);
                QuabeDor.Dialogs.PleaseWaitDialog dg = new Dialogs.PleaseWaitDialog(vm);
                bool? result = dg.ShowDialog();
                // A null dialog result counts as failure; success needs a true result and no error
                // flag.
                bool res = result.HasValue ? result.Value : false;
                if (res && !vm.bError)
                {

                    // The newer version needs no Spectre host password and no admin header, so
                    // focus moves to the VC host.
                    if (vm.SpectreVersion == SpectreInventoryCollection.SpectreSupportVersions.Spectre_Next_Detected)
                    {
                        this.bNeedAdminPassword = false;
                        EnableVC_UIStates();
                        // The check button stays disabled until the Spectre host text changes,
                        // which re-enables it through DisableVC_UIStates.
                        btnCheck.IsEnabled = false;
                        m_bNeedAdminHeader = false;
                        this.uiVCHost.Focus();
                    }
                    else if (vm.SpectreVersion == SpectreInventoryCollection.SpectreSupportVersions.Spectre_IntialVersion_Detected)
                    {
                        // The initial version requires the Spectre host password, so its box is
                        // enabled and focused, and NeedAdminHeader becomes true.
                        this.bNeedAdminPassword = true;
                        EnableVC_UIStates();
                        btnCheck.IsEnabled = false;
                        m_bNeedAdminHeader = true;
                        this.uiSpectreHostPassword.Focus();
                    }
                    else
                    {
                        // Any other reported version is treated as no host found, and the form
                        // goes back to its pre-check state.
                        ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Torritix Management Virtual Appliance not detected.\nPlease enter a valid IP/Host address for the Virtual Appliance.",
                            "Connection Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        DisableVC_UIStates(null, null);
                        this.uiSpectreHost.Focus();
                    }
                }
                else
                {
                    // A cancelled or failed probe also puts the form back to its pre-check state.
                    ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Error connecting to Torritix Management Virtual appliance host.\nPlease check logs for details",
                        "Connection Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    DisableVC_UIStates(null, null);
                    this.uiSpectreHost.Focus();
                }
            }
            else
            {
                DisableVC_UIStates(null, null);
            }
        }
    }
}
