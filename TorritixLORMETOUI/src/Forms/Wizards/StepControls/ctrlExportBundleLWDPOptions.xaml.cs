namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    using System.Windows;
    using System.Windows.Controls;
    using RepositoryManager.Utilities;

    /// <summary>
    /// Interaction logic for ctrlExportBundleLWDPOptions.xaml
    /// </summary>
    public partial class ctrlExportBundleLWDPOptions : UserControl
    {
        #region Members

        private IWizard m_parent = null;
        private ExportData m_exportBundlesData = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Parent Wizard Control
        /// </summary>
        /// <param name="parent">Instance of the parent wizard</param>
        /// <param name="exportBundlesData">Export data shared between the wizard steps</param>
        public ctrlExportBundleLWDPOptions(IWizard parent, ref ExportData exportBundlesData)
        {
            this.InitializeComponent();

            if (exportBundlesData == null)
            {
                // Replaces a null argument through the ref parameter so the caller receives the
                // same instance this step writes to.
                exportBundlesData = new ExportData();
            }

            m_exportBundlesData = exportBundlesData;
            this.m_parent = parent;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.m_parent.SetTitle("Select Light Weight Deployment Options");
            // Both options are optional, so Next is always available on this step.
            this.m_parent.EnableNextButton(true);
        }

        /// <summary>
        /// Called when one of the check boxes is clicked
        /// </summary>
        /// <param name="sender">object of the check box that was clicked</param>
        /// <param name="e">event associated with the click</param>
        private void RbtClick(object sender, RoutedEventArgs e)
        {
            // Both flags are read on each click, so either checkbox keeps the export data in step
            // with the two boxes.
            this.m_exportBundlesData.ExportLWDPForce = this.cbForceUpdate.IsChecked ?? false;
            this.m_exportBundlesData.ExportLWDPCombine = this.cbCombineComponents.IsChecked ?? false;
        }
        #endregion
    }
}
