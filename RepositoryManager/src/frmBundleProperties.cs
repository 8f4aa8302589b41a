/*
 * Fills a dialog from one bundle and gets its operating systems and platforms from a controller,
 * which takes the bundle in a one-item list. Each lookup fills its list box only when the call
 * returns Success. The OK state is computed once the text boxes are filled, and again on each
 * Required_TextChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Shows a bundle's properties with its operating systems and platforms. Name and version can
    /// be edited; the caller reads them from BundleName and BundleVersion after OK.
    /// </summary>
    public partial class frmBundleProperties : Form
    {
        /// <summary>
        /// Only read here, as the baseline for EnableDisableOkButton; the dialog never writes the
        /// edits back to it.
        /// </summary>
        private IBundle m_bundle;
        private Form m_parent;

        /// <summary>
        /// Trimmed, so " tools " counts as unchanged from a stored name "Tools" under the
        /// case-insensitive check.
        /// </summary>
        public string BundleName { get { return txtName.Text.Trim(); } }
        public string BundleVersion { get { return txtVersion.Text.Trim(); } }

        public frmBundleProperties(Form parent, ref IBundle bundle)
        {
            InitializeComponent();
            m_parent = parent;
            m_bundle = bundle;
            txtName.Text = bundle.Name;
            txtVersion.Text = bundle.Version;
            txtOS.Text = bundle.OSType;
            txtSize.Text = Utility.ConvertBytesToFileSize(bundle.Size);
            List<IBundle> lstBundles = new List<IBundle>() { bundle };
            IController controller = Utility.CreateController();
            List<IOperatingSystem> lstOperatingSystems = new List<IOperatingSystem>();
            // On any other status the list stays empty and no error is shown.
            if (controller.GetOSesForBundles(lstBundles, ref lstOperatingSystems).Status == eStatus.Success)
            {
                foreach (IOperatingSystem os in lstOperatingSystems)
                {
                    lbOperatingSystems.Items.Add(os.Description);
                }
            }
            List<IPlatform> lstPlatforms = new List<IPlatform>();
            if (controller.GetSystemsForBundles(lstBundles, ref lstPlatforms).Status == eStatus.Success)
            {
                foreach (IPlatform platform in lstPlatforms)
                {
                    // One entry per platform, brand and model joined by a space.
                    lbPlatforms.Items.Add(platform.BrandName + " " + platform.ModelName);
                }
            }
            // Runs after the fields are filled, so unchanged values leave OK disabled unless the
            // bundle's own name or version is blank or has surrounding spaces.
            EnableDisableOkButton();
        }

        private void frmBundleProperties_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
        }

        /// <summary>
        /// OK is enabled only when both fields are non-blank and one of them differs from the
        /// bundle, ignoring case.
        /// </summary>
        private void EnableDisableOkButton()
        {
            btnOk.Enabled = !String.IsNullOrEmpty(BundleName) && !String.IsNullOrEmpty(BundleVersion) &&
                (!BundleName.Equals(m_bundle.Name, StringComparison.OrdinalIgnoreCase) || !BundleVersion.Equals(m_bundle.Version, StringComparison.OrdinalIgnoreCase));
        }

        private void Required_TextChanged(object sender, EventArgs e)
        {
            EnableDisableOkButton();
        }
    }
}
