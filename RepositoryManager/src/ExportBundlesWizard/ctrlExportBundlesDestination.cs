/*
 * Lets the user pick one export destination for the selected bundles and writes that choice into
 * the shared ExportData object as boolean flags. On load, OS checks over the selected bundles
 * disable destinations that don't apply. Destination_CheckedChanged is wired to every radio button
 * and is also called on each paint. It rewrites the flags, enables the sub-options of the checked
 * parent option, and tells the wizard whether Next may be pressed.
 */
using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using Interfaces.Applications.Objects;
using System.Linq;

namespace RepositoryManager.ExportBundlesWizard
{
    public partial class ctrlExportBundlesDestination : UserControl
    {
        #region Private Variables

        private IWizard _parent;

        private ExportData _exportBundlesData;

        private string _suuUpdateText = string.Empty;
        private string _bootableISOUpdateText = string.Empty;
        #endregion

        #region Enums

        private enum PayloadStates
        {
            Unknown,
            InValid,
            Valid
        }

        #endregion

        #region [ Plugin State Related Members ]

        private PluginUpdateStates _suuPluginUpdateStatus;
        private PluginUpdateStates _bootableISOPluginUpdateStatus;
        private enum PluginUpdateStates
        {
            Unknown,
            CheckingState,
            DownloadFailed,
            Updating,
            NotFound,
            ShouldUpdate,
            IsLatest
        };

        private PayloadStates _suuPayloadState;
        private PayloadStates _bootableISOPayloadState;

        private Action _attachUpdateClickHandler;
        private Action _detachUpdateClickHandler;
        private EventHandler _SUULinkLabelHandler;
        private EventHandler _BootableISOLinkLabelHandler;

        #endregion  [ Plugin State Related Members ]

        private DownloadCompletedDelegate _requestClose;
        private Form _waitWindow;
        private WaitWindowCloseDelegate _windowClose;


        #region [ Constructor ]


        public ctrlExportBundlesDestination(IWizard parent, ref ExportData exportBundlesData)
        {
            InitializeComponent();
            _parent = parent;
            // exportBundlesData is passed by ref, so a null one is replaced here and the caller
            // receives the same new object that the handlers later write to.
            if (exportBundlesData == null)
                exportBundlesData = new ExportData();
            _exportBundlesData = exportBundlesData;
            Load += new EventHandler(ctrlExportBundlesDestination_Load);
            // Setting Checked raises Destination_CheckedChanged, which InitializeComponent has
            // already wired. That handler calls _parent.EnableNextButton, so _parent must be
            // assigned before this line.
            this.rbtExportToRepository.Checked = true;
        }

        #endregion

        #region [ Events ]

        /// <summary>
        /// On Paint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            _parent.SetTitle("Export Destination");
            // Re-running the handler on every repaint re-applies the flags and the Next-button
            // state, for example when the wizard shows this page again.
            Destination_CheckedChanged(this, EventArgs.Empty);
        }

        private void ctrlExportBundlesDestination_Load(object sender, EventArgs e)
        {
            // Any bundle with a null or empty OSType leaves only the repository destinations. The
            // early return skips the Windows and Linux checks below.
            if (CheckIfOSIndependentBundle())
            {
                this.rbtDriverPack.Enabled = false;
                this.rbtMedia.Enabled = false;
                this.rbtExportSUU.Enabled = false;
                this.rbtExportScripts.Enabled = false;
                MessageBox.Show("OS independent bundles have been selected. Only exporting to a repository option is available.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Example: two bundles with OSType "Linux" give a Windows count of 0, so the driver
            // pack is disabled. An empty selection makes both checks true and disables both
            // options.
            if (CheckIfAllLinuxBundles())
                this.rbtDriverPack.Enabled = false;
            if (CheckIfAllWindowsBundles())
                this.rbtMedia.Enabled = false;
        }

        private bool CheckIfAllLinuxBundles()
        {
            // The comparison ignores case, so "Windows" and "WINDOWS" both count. ToLower is
            // reached only after CheckIfOSIndependentBundle has ruled out null or empty OSType
            // values.
            var count = _exportBundlesData.SelectedBundles
                .Count(b => b.OSType.ToLower() == "windows");
            return count == 0;
        }

        private bool CheckIfAllWindowsBundles()
        {
            var count = _exportBundlesData.SelectedBundles
                .Count(b => b.OSType.ToLower() == "linux");
            return count == 0;
        }

        private bool CheckIfOSIndependentBundle()
        {
            return _exportBundlesData.SelectedBundles
                .Any(b => string.IsNullOrEmpty(b.OSType));
        }

        private delegate bool ConnectionCheck(ref string errorMessage);

        private void Destination_CheckedChanged(object sender, EventArgs e)
        {
            bool valid = true;
            _exportBundlesData.ExportLightWeightDeploy = rbtExportScripts.Checked;
            _exportBundlesData.ExportDriverPack = rbtDriverPack.Checked;
            _exportBundlesData.ExportToISO = rbtMedia.Checked;

            // The SUU flags are cleared first, so they stay false unless the SUU option is
            // checked. If SUU is checked but neither sub-option is, the page is marked invalid.
            _exportBundlesData.ExportToSUUISO = false;
            _exportBundlesData.ExportToSUUDirectory = false;
            if (rbtExportSUU.Checked)
            {
                _exportBundlesData.ExportToSUUISO = this.rbtExportSuuIso.Checked;
                _exportBundlesData.ExportToSUUDirectory = this.rbtExportSuuDirectory.Checked;
                if (!_exportBundlesData.ExportToSUUDirectory && !_exportBundlesData.ExportToSUUISO)
                {
                    valid = false;
                }
            }
            // Sub-options are enabled only while their parent option is checked. The designer
            // starts Directory and Existing checked, so valid normally stays true.
            this.rbtExportSuuDirectory.Enabled = rbtExportSUU.Checked;
            this.rbtExportSuuIso.Enabled = rbtExportSUU.Checked;

            _exportBundlesData.ExportToRepository = rbtExportToRepository.Checked;
            // This follows the same pattern as SUU: the new and existing flags are set only when
            // the repository option is checked.
            _exportBundlesData.ExportToNew = false;
            _exportBundlesData.ExportToExisting = false;
            if (this._exportBundlesData.ExportToRepository)
            {
                this._exportBundlesData.ExportToNew = this.rbtExportToNewRepository.Checked;
                this._exportBundlesData.ExportToExisting = this.rbtExportToExistingRepository.Checked;
                if (!this._exportBundlesData.ExportToNew && !this._exportBundlesData.ExportToExisting)
                {
                    valid = false;
                }
            }
            rbtExportToExistingRepository.Enabled = rbtExportToRepository.Checked;
            rbtExportToNewRepository.Enabled = rbtExportToRepository.Checked;

            // Next is disabled only when a checked parent option has no sub-option checked.
            _parent.EnableNextButton(valid);
        }

        #endregion
    }
}
