/*
 * Shows one bundle's name, version, OS type and size, plus the operating systems and platforms
 * that a controller reports for it, and lets the user edit the name and version. The constructor
 * fills every field through DisplayInfo and only then attaches the text-change handlers. Loaded
 * finds the hosting window and starts with OK disabled. Each later edit re-runs the validation,
 * which enables OK only when both fields are non-blank and differ case-insensitively from the
 * bundle's current values. OK rejects a name and version pair already used in the bundle's
 * repository; otherwise it sets the window's DialogResult to true, and callers then read
 * BundleName and BundleVersion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using ControlLibrary.Primitives;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.DataServiceAPI;

namespace Torritix.LORMETO.UI.Forms
{
	/// <summary>
	/// Interaction logic for BundlePropertiesForm.xaml
	/// </summary>
	public partial class BundlePropertiesForm : UserControl
	{

		/// <summary>
		/// Bundle being shown; validation compares against its Name and Version, and the duplicate
		/// check casts it to Bundle to reach its repository.
		/// </summary>
		IBundle m_bundle;
		Window _window;
        bool m_bReadOnly = false;

        /// <summary>
        /// Returns the raw text box contents, untrimmed, although validation and the duplicate
        /// check work on trimmed values.
        /// </summary>
        public string BundleName { get { return txtName.Text; } }
        public string BundleVersion { get { return txtVersion.Text; } }

        internal BundlePropertiesForm()
        {
            InitializeComponent();
        }

        public BundlePropertiesForm(ref IBundle bundle,bool bIsReadOnly = false)
        {
            this.InitializeComponent();

            // Must be set before DisplayInfo runs, because DisplayInfo reads it to lock the text
            // boxes.
            m_bReadOnly = bIsReadOnly;
            // Insert code required on object creation below this point.

            InitializeComponent();
            m_bundle = bundle;
            
            // Runs before the TextChanged handlers below are attached, so filling the boxes here
            // does not trigger validation.
            DisplayInfo(bundle);

            Loaded += new RoutedEventHandler(BundlePropertiesForm_Loaded);
            btnOk.Click += new RoutedEventHandler(btnOk_Click);
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            txtName.TextChanged += new TextChangedEventHandler(Required_TextChanged);
            txtVersion.TextChanged += new TextChangedEventHandler(Required_TextChanged);        
        }

        void BundlePropertiesForm_Loaded(object sender, RoutedEventArgs e)
        {
            // In the designer _window stays null; at run time it is the window hosting this
            // control.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue) // Design mode check
            {
                _window = Window.GetWindow(this);
            }
            // OK starts disabled regardless of the shown values; only a later edit, through
            // TextChanged, can enable it.
            btnOk.IsEnabled = false;
        }

        private void DisplayInfo(IBundle bundle)
        {
            // With no bundle, a warning is logged and every field and list stays empty.
            if (bundle == null)
            {
                RollingLog.RollingTrace.TraceWarning("No bundle to show properties");
                return;
            }

            txtName.Text = bundle.Name;
            txtVersion.Text = bundle.Version;
            txtOS.Text = bundle.OSType;

            txtName.IsReadOnly = m_bReadOnly;
            txtVersion.IsReadOnly = m_bReadOnly;

            // For a read-only repository the boxes are locked, so typing cannot fire the
            // validation that would enable OK.
            if (m_bReadOnly)
            {
                 btnOk.IsEnabled = false;
                 lbWarningTip.Text = "Read-only repository.";
                 WarningTip.Visibility = Visibility.Visible;
            }

            // display list of Operating Systems
            List<IBundle> lstBundles = new List<IBundle>();
            // The controller calls take a list of bundles, so the single bundle is wrapped, and
            // both lookups reuse that list.
            lstBundles.Add(bundle);
            DisplayOperatingSystemList(lstBundles);

            // display list of Platforms
            DisplayPlatformsList(lstBundles);

            DisplaySizeInfo(bundle);
        }

        private void DisplayOperatingSystemList(List<IBundle> lstBundles )
        {
            List<IOperatingSystem> lstOperatingSystems = new List<IOperatingSystem>();
            IController ctlr = Utility.CreateController();
            // If the status is not Success, the list box stays empty and nothing is shown to the
            // user.
            IStatus status = ctlr.GetOSesForBundles(lstBundles,ref lstOperatingSystems);
            if (status.Status == eStatus.Success)
            {
                foreach(IOperatingSystem os in lstOperatingSystems)
                {
                    ListItem newItem = new ListItem(os.Description, os.OSCode);
                    lstboxOperatingSystems.Items.Add(newItem);
                }
            }
        }

        /// <summary>
        /// Populates the supported platforms list for the given bundles
        /// </summary>
        private void DisplayPlatformsList(List<IBundle> lstBundles)
        {
            List<IPlatform> lstPlatforms = new List<IPlatform>();
            IController ctlr = Utility.CreateController();
            IStatus status = ctlr.GetSystemsForBundles(lstBundles, ref lstPlatforms);
            if (status.Status == eStatus.Success)
            {
                foreach (IPlatform platform in lstPlatforms)
                {
                    // Display text and value are both "brand model"; for example, brand "X" with
                    // model "Y" gives "X Y".
                    ListItem newItem = new ListItem(platform.BrandName + " " + platform.ModelName, platform.BrandName + " " + platform.ModelName);
                    lstBoxPlatforms.Items.Add(newItem);
                }
            }
        }
        private void DisplaySizeInfo(IBundle bundle)
        {
            txtSize.Text = Utility.ConvertBytesToFileSize(bundle.Size);

            // Falls back to "Unknown" when the size conversion yields null or an empty string.
            if (string.IsNullOrEmpty(txtSize.Text))
                txtSize.Text = "Unknown";
        }

        void Required_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnableDisableOkButton();
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window that was opened with ShowDialog.
            _window.DialogResult = false; //necessary to disable DialogClosing
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            //Duplicate bundle information validation
            if (this.CheckDuplicateBundleNameAndVersion(txtName.Text.Trim().ToLower(), txtVersion.Text.Trim().ToLower()))
            {
                Torritix_MessageBox.Show("A bundle with the same name and version already exists.\nPlease provide a different name or version.", "Duplicate bundle names",
                        MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            _window.DialogResult = true; //DialogResult is not updated until after DialogClosing completes
        }

        /// <summary>
        /// Enables/disables the ok button based on management parameters (e.g. all fields entered.)
        /// </summary>
        private void EnableDisableOkButton()
        {
            // Each required field gets its own warning marker, shown while that field is blank or
            // whitespace.
            if (String.IsNullOrEmpty(txtName.Text.Trim()))
                pbBldNameWarning.Visibility = Visibility.Visible;
            else
                pbBldNameWarning.Visibility = Visibility.Hidden;


            if (String.IsNullOrEmpty(txtVersion.Text.Trim()))
                pbBldVersionWarning.Visibility = Visibility.Visible;
            else
                pbBldVersionWarning.Visibility = Visibility.Hidden;

            //Display Warning Tip if required info is missing
            if (pbBldNameWarning.Visibility == Visibility.Visible || pbBldVersionWarning.Visibility == Visibility.Visible)
                WarningTip.Visibility = Visibility.Visible;
            else
                WarningTip.Visibility = Visibility.Hidden;

            if (!String.IsNullOrEmpty(txtName.Text.Trim()) && !String.IsNullOrEmpty(txtVersion.Text.Trim()))
            {
                // Example: for a bundle "Base"/"1.0", typing " base " leaves OK disabled, because
                // the trimmed and lowercased values match; changing the version to "1.1" enables
                // it.
                if (m_bundle.Name.ToLower() != txtName.Text.Trim().ToLower() || m_bundle.Version.ToLower() != txtVersion.Text.Trim().ToLower())
                    btnOk.IsEnabled = true;
                else
                    btnOk.IsEnabled = false;
            }
            else
            {
                btnOk.IsEnabled = false;
            }
        }

        private void txtVersion_TextChanged(object sender, EventArgs e)
        {
            EnableDisableOkButton();
        }

        private bool CheckDuplicateBundleNameAndVersion(string strName, string strVersion)
        {
            List<RMDataServiceLibrary.DataServiceAPIDataObjects.BundleApiData> bundleNames = new List<RMDataServiceLibrary.DataServiceAPIDataObjects.BundleApiData>();
            // Loads every bundle in this bundle's repository; the repository ID has to parse as a
            // Guid, and m_bundle has to be a Bundle for the cast to succeed.
            bundleNames = DataServiceApi.Instance.GetBundles(Guid.Parse(((Bundle)m_bundle).Repository.ID));
            // Matches case-insensitively on both Name and VendorVersion; a bundle that matches
            // only one of the two is not a duplicate.
            return bundleNames.Any(bundle => bundle.Name.ToLower() == strName && bundle.VendorVersion.ToLower() == strVersion);
        }
    }
}
