/*
 * Wizard step where a radio button choice decides whether bundles are imported. It only writes
 * that choice into the shared import data, and it always enables Next.
 */
using System.Windows;
using System.Windows.Controls;
using RM = Torritix.LORMETO.UI.Forms.Wizards;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlImportBundlesOptions.xaml
    /// </summary>
    public partial class ctrlImportBundlesOptions : UserControl
    {
        private IWizard m_parent = null;
        private ImportData m_data = null;
        
        public ctrlImportBundlesOptions(IWizard parent, ref ImportData data)
        {
            InitializeComponent();
            m_data = data;
            m_parent = parent;
        }

        private void RbtClick(object sender, RoutedEventArgs e)
        {
            // A click while the import-bundles button is unchecked sets ImportBundles to false.
            m_data.ImportBundles = rbtImportBundles.IsChecked == true;
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Import Options");
            m_parent.EnableNextButton(true);
        }
    }
}
