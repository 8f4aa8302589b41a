/*
 * Lets the user choose where the selected bundles are exported, and writes each radio-button
 * choice into the shared ExportData. Next is enabled only when every chosen option that has
 * sub-options also has one of them picked. On load, the export kinds that do not fit the OS types
 * of the selected bundles are disabled.
 */
namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using RepositoryManager.Utilities;

    /// <summary>
    /// Interaction logic for ctrlExportBundlesDestination.xaml
    /// </summary>
    public partial class ctrlExportBundlesDestination : UserControl
    {
        #region Members

        private enum PayloadStates
        {
            Unknown,
            InValid,
            Valid
        }

        private enum PluginUpdateStates
        {
            Unknown,
            CheckingState,
            DownloadFailed,
            Updating,
            NotFound,
            ShouldUpdate,
            IsLatest
        }

        private IWizard _parent = null;
        private ExportData _exportBundlesData = null;
        private string _suuUpdateText = string.Empty;
        private string _bootableISOUpdateText = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Parent Wizard Control
        /// </summary>
        /// <param name="parent">Instance of the parent wizard</param>
        /// <param name="exportBundlesData">Export data shared between the wizard steps</param>
        public ctrlExportBundlesDestination(IWizard parent, ref ExportData exportBundlesData)
        {
            this.InitializeComponent();

            _parent = parent;

            // Because the parameter is ref, the caller's variable also receives the new object.
            if (exportBundlesData == null)
            {
                exportBundlesData = new ExportData();
            }

            _exportBundlesData = exportBundlesData;

            // options
            rbtExportToRepository.IsChecked = true;
        }

        #endregion

        #region Events/Delegates

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this._parent.SetTitle("Export Destination");
            this._parent.EnableNextButton(true);

            // All returns true for an empty SelectedBundles, so with no bundles all four options
            // are disabled as well.
            if (CheckIfAllAnyOsBundle())
            {
                this.rbtDriverPack.IsEnabled = false;
                this.rbtMedia.IsEnabled = false;
                this.rbtExportSUU.IsEnabled = false;
                this.rbtExportScripts.IsEnabled = false;
            }
            else
            {
                // Example: bundles with OSType "Windows" and "Any". Here CheckIfAllLinuxBundles is
                // false and CheckIfAllWindowsBundles is true, so media is disabled.
                // CheckIfOnlyWinAndAnyOsBundle is also true, and CheckIfOnlyLinAndAnyOsBundle is
                // false, so the driver pack stays enabled.
                if (CheckIfAllLinuxBundles())
                {
                    this.rbtDriverPack.IsEnabled = false;
                }

                if (CheckIfAllWindowsBundles())
                {
                    this.rbtMedia.IsEnabled = false;
                }

                if (CheckIfOnlyWinAndAnyOsBundle())
                {
                    this.rbtMedia.IsEnabled = false;
                }

                if (CheckIfOnlyLinAndAnyOsBundle())
                {
                    this.rbtDriverPack.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Called when one of the radio buttons are clicked
        /// </summary>
        /// <param name="sender">object of the radio button that was clicked</param>
        /// <param name="e">event associated with the click</param>
        private void RbtClick(object sender, RoutedEventArgs e)
        {
            // Becomes false when a parent option is checked but none of its sub-options are; the
            // result drives the Next button.
            bool complete = true;

            this._exportBundlesData.ExportLightWeightDeploy = this.rbtExportScripts.IsChecked ?? false;
            this._exportBundlesData.ExportDriverPack = this.rbtDriverPack.IsChecked ?? false;
            this._exportBundlesData.ExportToISO = this.rbtMedia.IsChecked ?? false;

            // The SUU flags are reset first, so they are true only while the SUU option itself is
            // checked.
            this._exportBundlesData.ExportToSUUISO = false;
            this._exportBundlesData.ExportToSUUDirectory = false;

            if (this.rbtExportSUU.IsChecked ?? false)
            {
                this._exportBundlesData.ExportToSUUISO = this.rbtExportSuuIso.IsChecked ?? false;
                this._exportBundlesData.ExportToSUUDirectory = this.rbtExportSuuDirectory.IsChecked ?? false;

                if ((!this._exportBundlesData.ExportToSUUDirectory) && (!this._exportBundlesData.ExportToSUUISO))
                {
                    complete = false;
                }
            }

            // The sub-options are enabled only while SUU is checked. Their checked state is kept,
            // but the flags above ignore it once SUU is unchecked.
            this.rbtExportSuuDirectory.IsEnabled = this.rbtExportSUU.IsChecked ?? false;
            this.rbtExportSuuIso.IsEnabled = this.rbtExportSUU.IsChecked ?? false;

            this._exportBundlesData.ExportToRepository = this.rbtExportToRepository.IsChecked ?? false;

            // Works the same way as the SUU pair: the new and existing flags count only when
            // export to repository is checked, and one of them is needed for Next.
            this._exportBundlesData.ExportToNew = false;
            this._exportBundlesData.ExportToExisting = false;

            if (this._exportBundlesData.ExportToRepository)
            {
                this._exportBundlesData.ExportToNew = this.rbtExportToNewRepository.IsChecked ?? false;
                this._exportBundlesData.ExportToExisting = this.rbtExportToExistingRepository.IsChecked ?? false;

                if ((!this._exportBundlesData.ExportToNew) && (!this._exportBundlesData.ExportToExisting))
                {
                    complete = false;
                }
            }

            this.rbtExportToExistingRepository.IsEnabled = this.rbtExportToRepository.IsChecked ?? false;
            this.rbtExportToNewRepository.IsEnabled = this.rbtExportToRepository.IsChecked ?? false;  

            this._parent.EnableNextButton(complete);
        }

        /// <summary>
        /// Despite its name, this returns true whenever no bundle's OSType is "windows" (compared
        /// case-insensitively), which includes bundles marked "any".
        /// </summary>
        private bool CheckIfAllLinuxBundles()
        {
            int count = this._exportBundlesData.SelectedBundles.Count(b => b.OSType.ToLower() == "windows");
            return (count == 0);
        }

        /// <summary>
        /// Returns true when no bundle is "linux". This is the same test as
        /// CheckIfOnlyWinAndAnyOsBundle.
        /// </summary>
        private bool CheckIfAllWindowsBundles()
        {
            int count = this._exportBundlesData.SelectedBundles.Count(b => b.OSType.ToLower() == "linux");
            return (count == 0);
        }

        private bool CheckIfAllAnyOsBundle()
        {
            return this._exportBundlesData.SelectedBundles.All(b => b.OSType.ToLower() == "any");            
        }

        private bool CheckIfOnlyWinAndAnyOsBundle()
        {
            return !this._exportBundlesData.SelectedBundles.Any(b => b.OSType.ToLower() == "linux");
        }

        /// <summary>
        /// Gives the same result as CheckIfAllLinuxBundles: true when no bundle's OSType is
        /// "windows".
        /// </summary>
        private bool CheckIfOnlyLinAndAnyOsBundle()
        {
            return !this._exportBundlesData.SelectedBundles.Any(b => b.OSType.ToLower() == "windows");
        }

        #endregion
    }
}
