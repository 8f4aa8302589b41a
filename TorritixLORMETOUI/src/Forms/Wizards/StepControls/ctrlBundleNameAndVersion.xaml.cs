/*
 * Step page where the user enters a new bundle's name and version and picks its OS type, writing
 * each change straight into the shared ExportData. Next is enabled through the parent wizard only
 * while both boxes hold non-blank text. Picking an OS type swaps in that type's default name until
 * the user has clicked the name box.
 */
using System.Windows;
using System.Windows.Controls;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlBundleNameAndVersion.xaml
    /// </summary>
    public partial class ctrlBundleNameAndVersion
    {
        #region Member Variables
        private RepositoryManager.Utilities.ExportData m_exportData;

        private IWizard m_parent;
        /// <summary>
        /// Default names per OS type; they are applied only while bNameChanged is false.
        /// </summary>
        private string defaultWindowName = "New Bundle (Windows)";
        private string defaultLinuxName = "New Bundle (Linux)";
        private string defaultAnyName = "New Bundle (Any)";

        private bool m_bShowOSTypes;
        /// <summary>
        /// Set only by a mouse press in the name box, not by typing, and never cleared.
        /// </summary>
        private bool bNameChanged;
        #endregion
        #region Constructor
        public ctrlBundleNameAndVersion(ref RepositoryManager.Utilities.ExportData exportData, IWizard parent, bool showOSTypes)
        {
            InitializeComponent();
            m_exportData = exportData;
            // The export data starts with the Windows default name, and the boxes are then filled
            // from it.
            m_exportData.strBundleName = this.defaultWindowName;
            m_parent = parent;
            if (m_exportData != null)
            {
                txtVersion.Text = m_exportData.strBundleVersion;
                txtName.Text = m_exportData.strBundleName;
            }
            m_bShowOSTypes = showOSTypes;
        }
        #endregion

        #region Event handling

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Name and Version");
            EnableNextButton();
            // Hidden keeps the group's layout space instead of collapsing it.
            grpOSTypes.Visibility = m_bShowOSTypes ? Visibility.Visible : Visibility.Hidden;
        }

        private void txtVersion_TextChanged(object sender, TextChangedEventArgs e)
        {
            m_exportData.strBundleVersion = txtVersion.Text;
            EnableNextButton();
        }

        private void txtName_TextChanged(object sender, TextChangedEventArgs e)
        {
            m_exportData.strBundleName = txtName.Text;
            EnableNextButton();
        }

        /// <summary>
        /// Each radio button click reads which button is checked and stores the matching OS type.
        /// </summary>
        private void RbtClick(object sender, RoutedEventArgs e)
        {
            m_exportData.SelectedOS = this.CurrentSelectedOsType();
        }



        private void txtName_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.bNameChanged = true;
        }
        #endregion

        #region Private Methods

        private void EnableNextButton()
        {
            // Trim makes text that holds only whitespace count as empty.
            if ((!string.IsNullOrEmpty(txtName.Text.Trim())) && (!string.IsNullOrEmpty(txtVersion.Text.Trim())))
                m_parent.EnableNextButton(true);
            else
                m_parent.EnableNextButton(false);
        }

        private RepositoryManager.Utilities.OSType CurrentSelectedOsType()
        {
            // IsChecked is nullable, so comparing with true treats null as unchecked. Linux is
            // tested first, then NoOS, and anything else falls back to Windows. Setting
            // txtName.Text fires txtName_TextChanged, which copies the name into the export data.
            if (true == this.rbtLinux.IsChecked)
            {
                if (!this.bNameChanged)
                {
                    this.txtName.Text = this.defaultLinuxName;
                }
                return RepositoryManager.Utilities.OSType.Linux;
            }
            else if (true == this.rbtNoOS.IsChecked)
            {
                if (!this.bNameChanged)
                {
                    this.txtName.Text = this.defaultAnyName;
                }
                return RepositoryManager.Utilities.OSType.NoOS;
            }
            if (!this.bNameChanged)
            {
                this.txtName.Text = this.defaultWindowName;
            }
            return RepositoryManager.Utilities.OSType.Windows;
        }
        #endregion

    }
}
