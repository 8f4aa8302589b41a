/*
 * Dialog content for cloning a bundle. On load it shows the source name, suggests a new name not
 * yet used in the source bundle's repository and copies the version and OS. OK is enabled only
 * while the new name and version are both non-blank and do not both match the source's. On OK the
 * repository is queried for a bundle with the same name and version, compared case-insensitively;
 * if none exists, the host window closes with DialogResult true, and the caller then reads
 * BundleName and BundleVersion. Loaded must run before OK, because it sets the host window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RepositoryController.Objects;
using RMDataServiceLibrary.DataServiceAPI;

namespace Torritix.LORMETO.UI.Forms
{
    using System.ComponentModel;
    using ControlLibrary.Controls.Dialog;
    using Interfaces.Applications.Objects;

    /// <summary>
    /// Interaction logic for BundleCloneForm.xaml
    /// </summary>
    public partial class BundleCloneForm : UserControl
    {
        /// <summary>
        /// Must be a Bundle whose Repository.ID parses as a Guid, because both duplicate checks
        /// cast to Bundle and call Guid.Parse on that ID.
        /// </summary>
        private IBundle m_srcBundle;
        /// <summary>
        /// Set in UserControl_Loaded only outside design mode; btnOk_Click relies on it being set.
        /// </summary>
        private System.Windows.Window _window;

        public BundleCloneForm(IBundle sourceBundle)
        {
            InitializeComponent();
            m_srcBundle = sourceBundle;
        }

        /// <summary>
        /// Returns the untrimmed text, while the checks work on trimmed text.
        /// </summary>
        public string BundleName
        {
            get { return txtNewName.Text; }
        }
        public string BundleVersion
        {
            get { return txtVersion.Text; }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (CheckDuplicateBundleNameAndVersion(txtNewName.Text.Trim(), txtVersion.Text.Trim()))
            {
                Torritix_MessageBox.Show("A bundle with the same name and version already exists.\nPlease provide a different name or version.", "Duplicate bundle names", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // On a window opened with ShowDialog, setting DialogResult closes it and returns true
            // to the caller.
            _window.DialogResult = true;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Design mode is detected from the default metadata value of IsInDesignModeProperty,
            // so the window lookup happens only at run time.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                _window = Window.GetWindow(this);
            }

            // The fields are filled first so that the OK state is computed from the values shown.
            DisplayInfo();
            EnableDisableOkButton();
        }

        private void DisplayInfo()
        {
            txtName.Text = m_srcBundle.Name;
            string strName = m_srcBundle.Name;

            // Example: if "Setup" exists, "Setup ( Copy )" is tried, then "Setup ( Copy )(2)",
            // "(3)" and so on. The counter starts at 1 with an empty suffix, so the first numbered
            // copy is 2, and each try queries the service again.
            if (CheckDuplicateBundleName(m_srcBundle.Name))
            {
                int intNameCnt = 1;
                string bundleNumber = string.Empty;
                strName += " ( Copy )";
                while (CheckDuplicateBundleName(strName + bundleNumber))
                {
                    intNameCnt++;
                    bundleNumber = String.Format("({0})", intNameCnt);
                }
                strName += bundleNumber;
            }

            txtNewName.Text = strName;
            txtVersion.Text = m_srcBundle.Version;
            txtOS.Text = m_srcBundle.OSType;
        }

        private void EnableDisableOkButton()
        {
            bool bIsOK = false;

            if (!string.IsNullOrEmpty(txtNewName.Text.Trim()) &&
                !string.IsNullOrEmpty(txtVersion.Text.Trim()))
            {
                bIsOK = true;

                // Keeping the source name is allowed only with a different version; the same name
                // and the same version disable OK.
                if (txtNewName.Text.Trim().Equals(txtName.Text.Trim()))
                {
                    bIsOK = m_srcBundle.Version.Trim().Equals(txtVersion.Text.Trim()) ? false : true;
                }
            }

            btnOk.IsEnabled = bIsOK;
        }

        private bool CheckDuplicateBundleName(string strName)
        {
            // Fetches every bundle of the repository on each call and compares names
            // case-insensitively with ToLowerInvariant.
            List<RMDataServiceLibrary.DataServiceAPIDataObjects.BundleApiData> list = DataServiceApi.Instance.GetBundles(Guid.Parse(((Bundle)m_srcBundle).Repository.ID));
            if (list.Any(bundle => bundle.Name.ToLowerInvariant() == strName.ToLowerInvariant()))
                return true;
            return false;
        }

        private bool CheckDuplicateBundleNameAndVersion(string strName, string strVersion)
        {
            List<RMDataServiceLibrary.DataServiceAPIDataObjects.BundleApiData> list = DataServiceApi.Instance.GetBundles(Guid.Parse(((Bundle)m_srcBundle).Repository.ID));
            if (list.Any(bundle => bundle.Name.ToLowerInvariant() == strName.ToLowerInvariant() && bundle.VendorVersion.ToLowerInvariant() == strVersion.ToLowerInvariant()))
                return true;
            return false;
        }

        /// <summary>
        /// The OK state is recomputed on every edit of either text box.
        /// </summary>
        private void txtNewName_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnableDisableOkButton();
        }

        private void txtVersion_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnableDisableOkButton();
        }
    }
}
