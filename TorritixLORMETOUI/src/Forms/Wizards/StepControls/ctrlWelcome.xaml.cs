/*
 * Shows the welcome page for a wizard that copies components, exports bundles or imports bundles.
 * When loaded, it reads the mode flags from the shared ImportData, sets the heading and the wizard
 * title, and shows the picture for that mode. The parent wizard is reached through IWizard to set
 * the title and enable Next.
 */
using System.Windows;
using System.Windows.Controls;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlWelcome.xaml
    /// </summary>
    public partial class ctrlWelcome : UserControl
    {
        private IWizard m_parent;
        private RepositoryManager.Utilities.ImportData m_data;

        #region Constructors
        /// <summary>
        /// Only the value passed in is kept. Reassigning the caller's variable after construction
        /// is not seen by this control.
        /// </summary>
        public ctrlWelcome(IWizard parent, ref RepositoryManager.Utilities.ImportData repData)
        {
            InitializeComponent();
            m_data = repData;
            m_parent = parent;
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The flags are tested in this order, so if several are set, ExportComponents wins,
            // then ExportBundles, then ImportBundles.
            if (m_data.ExportComponents)
            {
                lblWelcome.Content = "Welcome to the Copy Components Wizard.";
                m_parent.SetTitle("Copy Component(s)");
                pbWelcomeComponent.Visibility = System.Windows.Visibility.Visible;
                pbWelcomeImportBundle.Visibility = System.Windows.Visibility.Hidden;
                pbWelcomeBundle.Visibility = System.Windows.Visibility.Hidden;

            }
            else if (m_data.ExportBundles)
            {
                lblWelcome.Content = "Welcome to the Export Bundles Wizard.";
                m_parent.SetTitle("Export Bundle(s)");
                pbWelcomeComponent.Visibility = System.Windows.Visibility.Hidden;
                pbWelcomeImportBundle.Visibility = System.Windows.Visibility.Hidden;
                pbWelcomeBundle.Visibility = System.Windows.Visibility.Visible;

            }
            else if (m_data.ImportBundles)
            {
                lblWelcome.Content = "Welcome to the Import Bundles Wizard.";
                m_parent.SetTitle("Import Bundle(s)");
                pbWelcomeComponent.Visibility = System.Windows.Visibility.Hidden;
                pbWelcomeBundle.Visibility = System.Windows.Visibility.Hidden;
                pbWelcomeImportBundle.Visibility = System.Windows.Visibility.Visible;

            }
            else
            {
                // With no flag set, the label and title keep their existing values and all
                // pictures are hidden.
                pbWelcomeComponent.Visibility = System.Windows.Visibility.Hidden;
                pbWelcomeBundle.Visibility = System.Windows.Visibility.Hidden;
                pbWelcomeImportBundle.Visibility = System.Windows.Visibility.Hidden;
            }


            // Next is enabled in every mode, since this page asks for no input.
            m_parent.EnableNextButton(true);
        }
    }
}
