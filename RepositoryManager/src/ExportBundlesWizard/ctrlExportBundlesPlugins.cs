/*
 * Implements a wizard page that checks whether the plugin needed for the chosen export (SUU
 * directory or ISO, or deployment media ISO) is installed and current, and offers a link to
 * download it. On load it starts one background thread that asks the remote server whether an
 * update exists and another that checks the local payload. Both threads report back through the
 * status properties, whose setters rebuild the label, link and icon text and push it to the
 * controls through UpdateUI. The SUU and deployment media flows share one icon field, one wait
 * window and one pair of attach/detach actions for the link click handlers. The wizard's Next
 * button is enabled only once the matching payload is valid.
 */
namespace RepositoryManager.ExportBundlesWizard
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using System.Media;
	using Microsoft.Win32;
	using System.Drawing;
	using System.Linq;

    using Interfaces.Applications.Objects;
	using RepositoryManager.Utilities;
	/// <summary>
	/// Description of ctrlExportBundlesPlugins.
	/// </summary>
	public partial class ctrlExportBundlesPlugins : UserControl
	{
		#region private variables
		
		/// <summary>
		/// Wizard host used to set the page title and to enable or disable Next; it is also cast to
		/// Form so it can own dialogs.
		/// </summary>
		private IWizard _parent;
		private ExportData _exportBundlesData;
        /// <summary>
        /// Link texts built by the Set...PluginUpdateText methods and copied into the two link
        /// labels by UpdateUI; an empty string leaves the link blank.
        /// </summary>
        string _suuUpdateText = string.Empty, _bootableISOUpdateText = string.Empty;
        string _bootableISOIntroText = string.Empty;
        string _suuIntroText = string.Empty;
        /// <summary>
        /// One icon shared by both flows, so whichever Set...PluginUpdateText method ran last
        /// decides the picture shown.
        /// </summary>
        Image _iconStatus;

		private delegate bool ConnectionCheck(ref string errorMessage);
		/// <summary>
		/// Remote update state of a plugin: CheckingState while a check thread runs, Updating while
		/// a download is in progress, and one of NotFound, ShouldUpdate or IsLatest once the check
		/// finishes.
		/// </summary>
		private enum PluginUpdateStates { Unknown, CheckingState, DownloadFailed, Updating, NotFound, ShouldUpdate, IsLatest };
		/// <summary>
		/// Local payload state; it stays Unknown until a validation thread or a finished download
		/// sets it.
		/// </summary>
		private enum PayloadStates { Unknown, InValid, Valid }
		
        /// <summary>
        /// True when the SUU payload was the last one loaded and false after the deployment media
        /// payload; UpdateUI reads it to decide whether to reload the other payload.
        /// </summary>
        bool bSuuState;

		/// <summary>
		/// Written from the background check threads as well as the UI thread, always through the
		/// property so that the text and the UI get refreshed.
		/// </summary>
		private PluginUpdateStates _suuPluginUpdateStatus;
		private PluginUpdateStates _bootableISOPluginUpdateStatus;
		PayloadStates _suuPayloadState;
		PayloadStates _bootableISOPayloadState;

		// Private attributes used to manage the wait window we show when downloading a payload, 
		// since we need it available outside of the constructor code
		private Action _attachUpdateClickHandler;
		/// <summary>
		/// Removes both link click handlers. The attach action calls it first, so the handler count
		/// stays at one however many times attach runs.
		/// </summary>
		private Action _detachUpdateClickHandler;
        /// <summary>
        /// Kept as fields so that the same delegate instances are added and removed; a newly built
        /// delegate would not match in the -= calls.
        /// </summary>
        EventHandler _SUULinkLabelHandler;
        EventHandler _BootableISOLinkLabelHandler;
        /// <summary>
        /// Handler subscribed to the download manager's DownloadCompleted event; it closes the wait
        /// window and sets the final states.
        /// </summary>
        private DownloadCompletedDelegate _requestClose;
        /// <summary>
        /// Modal wait dialog shown during a download; the completion handler closes it through
        /// _windowClose.
        /// </summary>
        private Form _waitWindow;
        private WaitWindowCloseDelegate _windowClose;

		#endregion private variables

		#region constructors

        /// <summary>
        /// The ref parameter lets a null ExportData be replaced by a new one that is written back
        /// to the caller, so the caller and this page share one instance.
        /// </summary>
        public ctrlExportBundlesPlugins(IWizard parent, ref ExportData exportBundlesData)
		{
            // This call is required by the designer.
            InitializeComponent();
            _parent = parent;
			if (exportBundlesData == null)
			{
				exportBundlesData = new ExportData();
			}
			_exportBundlesData = exportBundlesData;
			// The export choices in ExportData are read when the control loads, and that starts
			// the checks.
			this.Load += new System.EventHandler(this.ctrlExportBundlesDestination_Load); 

			// These are the handlers that we need to detach at certain points. 
			// Defining them here so that we have access to the exact method prototype/name....
			// Here, we wrap the detach/attach actions explicitly as handling two handlers at once ! 
			this._detachUpdateClickHandler = () => {
                // These lambdas read the handler fields only when they run, so the fields may be
                // assigned after the lambdas are built.
                this.linkLabelSUUPlugin.Click -= this._SUULinkLabelHandler;
                this.linkLabelBootableISOPlugin.Click -= this._BootableISOLinkLabelHandler;
			};
			this._attachUpdateClickHandler = () => { 
				this._detachUpdateClickHandler();
                this.linkLabelSUUPlugin.Click += this._SUULinkLabelHandler; ;
                this.linkLabelBootableISOPlugin.Click += this._BootableISOLinkLabelHandler; ;
			};

            // The handler fields must be set before the first += below; adding a null delegate
            // would leave the link with no handler.
            _SUULinkLabelHandler = new EventHandler(this.linkLabelSUUPlugin_Click);
            _BootableISOLinkLabelHandler = new EventHandler(this.linkLabelBootableISOPlugin_Click);

            // Done separately from the detach lambda function, so that we don't 
			// accidentally try to attach twice (it can result in flaky behavior)...
			// Eg. when download failed for update
            this.linkLabelSUUPlugin.Click += this._SUULinkLabelHandler;
            this.linkLabelBootableISOPlugin.Click += this._BootableISOLinkLabelHandler;
		}
		
		/// <summary>
		/// On every repaint, shows the link for the selected export type, disables Next and lets
		/// UpdateUI enable it again if the payload is valid.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

            if (_exportBundlesData.ExportToSUUDirectory || _exportBundlesData.ExportToSUUISO)
            {
				linkLabelSUUPlugin.Enabled = true;
				linkLabelSUUPlugin.Visible = true;
                linkLabelBootableISOPlugin.Visible = false;
            }
            // This runs after the SUU block, so when both SUU and ISO exports are selected the
            // deployment media link wins and the SUU link is hidden.
            if (_exportBundlesData.ExportToISO)
            {
                linkLabelBootableISOPlugin.Enabled = true;
                linkLabelBootableISOPlugin.Visible = true;
                linkLabelSUUPlugin.Visible = false;
            }
            _parent.SetTitle("Export Destination");
            // Next is disabled on each paint; the UpdateUI call below turns it back on only when
            // the payload check allows it.
            _parent.EnableNextButton(false);

            UpdateUI();
        }
        /// <summary>
        /// Copies the stored texts and icon into the controls and decides whether Next is enabled.
        /// The setters call it from worker threads, so it marshals to the UI thread when that is
        /// needed.
        /// </summary>
        private void UpdateUI()
        {
            Action updateUIAction = () =>
            {
                linkLabelSUUPlugin.Text = this.SuuUpdateText;
                linkLabelBootableISOPlugin.Text = this.BootableISOUpdateText;
                if (_exportBundlesData.ExportToSUUDirectory || _exportBundlesData.ExportToSUUISO)
                {
                    // LoadSuu sets bSuuState before its status setter calls back into UpdateUI, so
                    // this branch does not run LoadSuu again.
                    if(!bSuuState)
                        LoadSuu();
                    if(SuuPayloadState == PayloadStates.Valid)
                        _parent.EnableNextButton(true);
                    lblIntroduction.Text = SuuIntroText;

                }
                if (_exportBundlesData.ExportToISO)
                {
                    if(bSuuState)
                        LoadBootableISO();
                    // Deployment media export also needs every selected bundle to be non-Windows;
                    // for example, bundles with OSType "Linux" and "Windows" give a count of 1, so
                    // Next stays disabled.
                    if(CheckIfAllLinuxBundles()&&BootableISOPayloadState == PayloadStates.Valid)
                        _parent.EnableNextButton(true);
                    lblIntroduction.Text = BootableIsoIntroText;
                }
                pbStatusIcon.Image = IconStatus;
            };
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.Created && this.InvokeRequired)
            {
                // BeginInvoke queues the update without blocking the worker thread; when the
                // handle is not created yet, the action runs on the current thread.
                this.BeginInvoke(updateUIAction);
            }
            else
            {
                updateUIAction();
            }
        }
		/// <summary>
		/// Starts the checks for each selected export type; if both are selected, the deployment
		/// media load runs second and clears bSuuState.
		/// </summary>
		private void ctrlExportBundlesDestination_Load(object sender, System.EventArgs e) 
		{ 
			if (_exportBundlesData.ExportToSUUDirectory || _exportBundlesData.ExportToSUUISO)
			{
                LoadSuu();
			}
			if (_exportBundlesData.ExportToISO)
			{
                LoadBootableISO();
			}
		}
        /// <summary>
        /// Sets bSuuState first, then starts the update check and payload validation threads, and
        /// shows the initial text straight away.
        /// </summary>
        private void LoadSuu()
        {
            bSuuState = true;
            RunSuuPayloadShouldUpdate();
            RunSuuPayloadValidation(); 
            SetSuuPluginUpdateText();
        }
        private void LoadBootableISO()
        {
            bSuuState = false;
            RunBootableISOPayloadShouldUpdate();
            RunBootableISOPayloadValidation(); 
            SetBootableISOPluginUpdateText();
        }
		/// <summary>
		/// The action depends on the current update state: Unknown or DownloadFailed re-runs the
		/// remote check, ShouldUpdate starts a download, and NotFound or IsLatest only shows a
		/// message. CheckingState and Updating do nothing.
		/// </summary>
		private void linkLabelSUUPlugin_Click(object sender, EventArgs e)
		{
			switch (SuuPluginUpdateStatus)
			{			
				case PluginUpdateStates.Unknown:
				case PluginUpdateStates.DownloadFailed:
					// With no connection, the click does nothing and the state stays as it is, so
					// a later click can retry.
					if (!frmRepositoryManager.IsConnectionAvailable(_parent as System.Windows.Forms.Form, true))
					{
						// not online, maybe a transient connectivity issue ?
						// Not throwing another dialog box, as connection availability api will throw one already.
						return;
					}
					this.RunSuuPayloadShouldUpdate();
					break;
					
				// These message boxes only inform the user; no state changes.
				case PluginUpdateStates.NotFound:
					MessageBox.Show("Could not find SUU Payload Plugin at ftp.torritix.com.", "SUU Payload Plugin Not Found", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					break;
				case PluginUpdateStates.ShouldUpdate:
					UpdateSuuPayload();
					break;
				case PluginUpdateStates.IsLatest:
					MessageBox.Show("The latest SUU Payload Plugin Available at ftp.torritix.com is already installed.", "SUU Payload Plugin", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					break;
                
				default:
					break;
			}
		}
		/// <summary>
		/// Mirrors the SUU click handler, using the deployment media states and payload.
		/// </summary>
		private void linkLabelBootableISOPlugin_Click(object sender, EventArgs e)
		{
			switch (BootableISOPluginUpdateStatus)
			{			
				case PluginUpdateStates.Unknown:
				case PluginUpdateStates.DownloadFailed:
					if (!frmRepositoryManager.IsConnectionAvailable(_parent as System.Windows.Forms.Form, true))
					{
						// not online, maybe a transient connectivity issue ?
						// Not throwing another dialog box, as connection availability api will throw one already.
						return;
					}
					this.RunBootableISOPayloadShouldUpdate();
					break;
					
				case PluginUpdateStates.NotFound:
					MessageBox.Show("Could not find Deployment Media Payload Plugin at ftp.torritix.com.", "Deployment Media Payload Plugin Not Found", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					break;
				case PluginUpdateStates.ShouldUpdate:
					UpdateBootableISOPayload();
					break;
				case PluginUpdateStates.IsLatest:
					MessageBox.Show("The latest Deployment Media Payload Plugin Available at ftp.torritix.com is already installed.", "Deployment Media Payload Plugin", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					break;
				default:
					break;
			}
		}

        #endregion constructors

        #region properties

		/// <summary>
		/// The setter skips unchanged values, so setting the same state twice does not rebuild the
		/// text or call UpdateUI again.
		/// </summary>
		private PluginUpdateStates SuuPluginUpdateStatus
		{
			get
			{
				return _suuPluginUpdateStatus;
			}
			set
			{
				// Both the text and the UI are refreshed on a change, so a background thread only
				// has to assign the property.
				if (_suuPluginUpdateStatus != value)
				{
					_suuPluginUpdateStatus = value;
					SetSuuPluginUpdateText();
					UpdateUI();
				}
			}
		}
		private PluginUpdateStates BootableISOPluginUpdateStatus
		{
			get
			{
				return _bootableISOPluginUpdateStatus;
			}
			set
			{
				if (_bootableISOPluginUpdateStatus != value)
				{
					_bootableISOPluginUpdateStatus = value;
					SetBootableISOPluginUpdateText();
					UpdateUI();
				}
			}
		}
        /// <summary>
        /// The setter rebuilds the SUU text because that text depends on both this value and the
        /// update status.
        /// </summary>
        private PayloadStates SuuPayloadState
        {
            get
            {
                return _suuPayloadState;
            }
            set
            {
                if (value != _suuPayloadState)
                {
                    _suuPayloadState = value;
                    SetSuuPluginUpdateText();
                    UpdateUI();
                }
            }
        }

        private PayloadStates BootableISOPayloadState
        {
            get
            {
                return _bootableISOPayloadState;
            }
            set
            {
                if (value != _bootableISOPayloadState)
                {
                    _bootableISOPayloadState = value;
                    SetBootableISOPluginUpdateText();
                    UpdateUI();
                }
            }
        }

		/// <summary>
		/// Plain holders written only by the Set...PluginUpdateText methods.
		/// </summary>
		private string SuuUpdateText
		{
			get
			{
				return _suuUpdateText;
			}
			set
			{
				_suuUpdateText = value;
			}
		}
		private string BootableISOUpdateText
		{
			get
			{
				return _bootableISOUpdateText;
			}
			set
			{
				_bootableISOUpdateText = value;
			}
		}
        private string BootableIsoIntroText
        {
            get
            {
                return _bootableISOIntroText;
            }
            set
            {
                _bootableISOIntroText = value;
            }
        }
        private string SuuIntroText
        {
            get
            {
                return _suuIntroText;
            }
            set
            {
                _suuIntroText = value;
            }
        }

		/// <summary>
		/// Shared by both flows; UpdateUI copies it into pbStatusIcon.
		/// </summary>
		private System.Drawing.Image IconStatus
		{
			get
			{
				return _iconStatus;
			}
			set
			{
				_iconStatus = value;
			}
		}
		#endregion properties

		#region internal methods

        /// <summary>
        /// Validation runs on its own thread, at the same time as the update check; whichever
        /// finishes last sets the final text, and that text reflects both states because the text
        /// builder reads both.
        /// </summary>
        private void RunSuuPayloadValidation()
        {
            var validationWorker = new Thread(new ThreadStart(ValidateSUUPayload));
            validationWorker.Name = "SUU Payload Validation";
            validationWorker.Start();
        }

        private void RunBootableISOPayloadValidation()
        {
            var validationWorker = new Thread(new ThreadStart(ValidateBootableISOPayload));
            validationWorker.Name = "Deployment Media Payload Validation";
            validationWorker.Start();
        }

		/// <summary>
		/// The status is set to CheckingState on the calling thread before the worker starts, so
		/// the hourglass text shows while the check runs.
		/// </summary>
		private void RunSuuPayloadShouldUpdate()
		{
			this.SuuPluginUpdateStatus = PluginUpdateStates.CheckingState;
			var checkUpdateStatusWorker = new Thread(new ThreadStart(CheckForSuuPayloadUpdate));
			checkUpdateStatusWorker.Name = "SUU Payload Update Status";
			checkUpdateStatusWorker.Start();
		}

		private void RunBootableISOPayloadShouldUpdate()
		{
			this.BootableISOPluginUpdateStatus = PluginUpdateStates.CheckingState;
			var checkUpdateStatusWorker = new Thread(new ThreadStart(CheckForBootableISOPayloadUpdate));
			checkUpdateStatusWorker.Name = "Deployment Media Payload Update Status";
			checkUpdateStatusWorker.Start();
        }

		/// <summary>
		/// Asks for confirmation, then starts the download. On success the method returns while the
		/// modal wait dialog is shown, and the completion handler restores the click handlers.
		/// Otherwise it shows an error, marks DownloadFailed and reattaches the handlers.
		/// </summary>
		private void UpdateSuuPayload()
		{
			string text = "Updating your SUU creation plugin requires a download from ftp.torritix.com that could take several minutes.\n\nDo you wish to continue?";
			DialogResult dr = MessageBox.Show(text, "Update SUU Creation", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
			if (dr == DialogResult.OK)
			{
				string msg = string.Empty;
				msg = "Repository Manager is unable to download the SUU export plugin from ftp.torritix.com at this time.\nPlease try again later.";
				// The default message stays in msg when no connection is available; it is replaced
				// below only when the server gives no payload file name.
				if (frmRepositoryManager.IsConnectionAvailable(_parent as System.Windows.Forms.Form, true))
                {
                    // The handlers are detached before the download so clicks during the update
                    // cannot start a second download.
                    this._detachUpdateClickHandler();
					SuuPluginUpdateStatus = PluginUpdateStates.Updating;
                    string payloadFile = null;
                    payloadFile = SuuCreation.SuuCreator.SUUPayload.GetLatestRemotePayloadFile();
					// An empty or null file name means nothing is available to download, so the
					// download is skipped.
					if (!String.IsNullOrEmpty(payloadFile))
					{
                        IDownloadManager downloadManager = SuuCreation.SuuCreator.SUUPayload.Update();
						SUUPayloadDownloadWorker(downloadManager);
						return;
					}
					msg = "Repository Manager can not connect to ftp.torritix.com at this time.\nPlease try again when an internet connection is available.";
				}
				MessageBox.Show(msg, "Update SUU Creation", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
				SuuPluginUpdateStatus = PluginUpdateStates.DownloadFailed;
				// The attach action detaches first, so it is correct here even on the
				// no-connection path, where detach was never called.
				this._attachUpdateClickHandler();
			}
		}

		private void UpdateBootableISOPayload()
		{
			string text = "Updating your Deployment Media creation plugin requires a download from ftp.torritix.com that could take several minutes.\n\nDo you wish to continue?";
			DialogResult dr = MessageBox.Show(text, "Update Deployment Media Creation", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
			if (dr == DialogResult.OK)
			{
				string msg = string.Empty;
				msg = "Repository Manager is unable to download the Deployment Media export plugin from ftp.torritix.com at this time.\nPlease try again later.";
				if (frmRepositoryManager.IsConnectionAvailable(_parent as System.Windows.Forms.Form, true))
				{
					this._detachUpdateClickHandler();
                    BootableISOPluginUpdateStatus = PluginUpdateStates.Updating;
					string payloadFile = null;
                    payloadFile = LinuxIsoCreation.LinuxIsoCreator.ISOPayload.GetLatestRemotePayloadFile();
					if (!string.IsNullOrEmpty(payloadFile))
					{
                        IDownloadManager downloadManager = LinuxIsoCreation.LinuxIsoCreator.ISOPayload.Update();
						BootableISOPayloadDownloadWorker(downloadManager);
						return;
					}
					msg = "Repository Manager can not connect to ftp.torritix.com at this time.\nPlease try again when an internet connection is available.";
				}
				MessageBox.Show(msg, "Update Deployment Media Creation", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
				BootableISOPluginUpdateStatus = PluginUpdateStates.DownloadFailed;
				this._attachUpdateClickHandler();
			}
		}

        /// <summary>
        /// Maps the update state and payload validity to the link text, intro text and icon. For
        /// example, ShouldUpdate with an InValid payload gives "Click here to install the plugin"
        /// and the error icon, while a Valid payload gives the update link and the warning icon.
        /// </summary>
        private void SetSuuPluginUpdateText()
        {
            string updateText = string.Empty;
            string extraText = string.Empty;
            Image extraInfo = null;
            // Every PluginUpdateStates value has a case, so the three outputs always get a value
            // from one of the branches.
            switch (SuuPluginUpdateStatus)
            {
                case PluginUpdateStates.Unknown:
                case PluginUpdateStates.CheckingState:
                case PluginUpdateStates.DownloadFailed:
                    // A valid local payload changes only the wording; the hourglass icon is the
                    // same while the check is pending.
                    if (this.SuuPayloadState == PayloadStates.Valid)
                    {
                        updateText = "";
                        extraText = @"Required plugin was found. Checking to see if the required plugin is upto date ...";
                        extraInfo = RepositoryManager.Properties.Resources.Hourglass_icon;
                    }
                    else
                    {
                        updateText = "";
                        extraText = "Checking to see if the required plugin is installed...";
                        extraInfo = RepositoryManager.Properties.Resources.Hourglass_icon;
                    }
                    break;

                // Only Updating and the ShouldUpdate cases give the link non-empty text.
                case PluginUpdateStates.Updating:
                    updateText = "Attempting to Update Plugin";
                    extraText = "Please wait while the required plugin is being updated...";
                    extraInfo = RepositoryManager.Properties.Resources.Hourglass_icon;
                    break;

                case PluginUpdateStates.NotFound:
                    if (this.SuuPayloadState == PayloadStates.Valid)
                    {
                        updateText = "";
                        extraText = @"Required plugin was found. However, there is a problem with the network connection, so it is unknown if it is the latest.";
                        extraInfo = RepositoryManager.Properties.Resources.warning_32;
                    }
                    else
                    {
                        updateText = "";
                        extraText = @"Required plugin was not found at ftp.torritix.com.  Please contact Torritix customer service for assistance.";
                        extraInfo = RepositoryManager.Properties.Resources.error_32;
                    }
                    break;

                case PluginUpdateStates.ShouldUpdate:
                    if (this.SuuPayloadState == PayloadStates.Valid)
                    {
                        updateText = @"Click here to update plugin";
                        extraText = "The required plugin was found, but it is out of date. Click 'Next' to proceed, or click link below to update.";
                        extraInfo = RepositoryManager.Properties.Resources.warning_32;
                    }
                    else
                    {
                        updateText = @"Click here to install the plugin";
                        extraText = "The required plugin was not found. ";
                        extraInfo = RepositoryManager.Properties.Resources.error_32;
                    }

                    break;

                // IsLatest shows the same text whatever the payload state is.
                case PluginUpdateStates.IsLatest:
                    updateText = "";
                    extraText = @"The required plugin is up to date. Click 'Next' to proceed.";
                    extraInfo = RepositoryManager.Properties.Resources.info_32;
                    break;
            }
            this.SuuUpdateText = updateText;
            this.SuuIntroText = extraText;
            // This overwrites the icon the deployment media flow may have set, since both flows
            // share IconStatus.
            this.IconStatus = extraInfo;
        }
        /// <summary>
        /// Same mapping as the SUU version, using the deployment media state fields.
        /// </summary>
        private void SetBootableISOPluginUpdateText()
        {
            string updateText = string.Empty;
            string extraText = string.Empty;
            Image extraInfo = null;
            switch (BootableISOPluginUpdateStatus)
            {
                case PluginUpdateStates.Unknown:
                case PluginUpdateStates.CheckingState:
                case PluginUpdateStates.DownloadFailed:
                    if (this.BootableISOPayloadState == PayloadStates.Valid)
                    {
                        updateText = "";
                        extraText = @"Plugin found. Checking to see if the required plugin is upto date ...";
                        extraInfo = RepositoryManager.Properties.Resources.Hourglass_icon;
                    }
                    else
                    {
                        updateText = "";
                        extraText = "Checking to see if the required plugin is installed...";
                        extraInfo = RepositoryManager.Properties.Resources.Hourglass_icon;
                    }
                    break;

                case PluginUpdateStates.Updating:
                    updateText = "Attempting to Update Plugin";
                    extraText = "Please wait while the required plugin is being updated...";
                    extraInfo = RepositoryManager.Properties.Resources.Hourglass_icon;
                    break;

                case PluginUpdateStates.NotFound:
                    if (this.BootableISOPayloadState == PayloadStates.Valid)
                    {
                        updateText = "";
                        extraText = @"Required plugin was found. However, there is a problem with the network connection, so it is unknown if it is the latest.";
                        extraInfo = RepositoryManager.Properties.Resources.warning_32;
                    }
                    else
                    {
                        updateText = "";
                        extraText = @"Required plugin was not found at ftp.torritix.com.  Please contact Torritix customer service for assistance.";
                        extraInfo = RepositoryManager.Properties.Resources.error_32;
                    }
                    break;

                case PluginUpdateStates.ShouldUpdate:
                    if (this.BootableISOPayloadState == PayloadStates.Valid)
                    {
                        updateText = @"Click here to update plugin";
                        extraText = "The required plugin was found, but it is out of date. Click 'Next' to proceed, or click link below to update.";
                        extraInfo = RepositoryManager.Properties.Resources.warning_32;
                    }
                    else
                    {
                        updateText = @"Click here to install the plugin";
                        extraText = "The required plugin was not found. ";
                        extraInfo = RepositoryManager.Properties.Resources.error_32;
                    }
                    break;

                case PluginUpdateStates.IsLatest:
                    updateText = "";
                    extraText = @"The required plugin is up to date. Click 'Next' to proceed.";
                    extraInfo = RepositoryManager.Properties.Resources.info_32;
                    break;
            }
            this.BootableISOUpdateText = updateText;
            this.BootableIsoIntroText = extraText;
            this.IconStatus = extraInfo;
        }

		/// <summary>
		/// Runs on a worker thread. With a connection, it sets IsLatest, NotFound (no remote
		/// payload file name) or ShouldUpdate; with no connection it sets NotFound.
		/// </summary>
		private void CheckForSuuPayloadUpdate()
		{
			// A null owner is passed when the control's window is not created yet, so the
			// connection check does not parent a dialog to a window that does not exist.
			Form activeForm = this.Created ? this._parent as Form : null;
			bool isConnectionAvailable = false;
			try
			{
				isConnectionAvailable = frmRepositoryManager.IsConnectionAvailable(activeForm, true);
			}
			catch (InvalidOperationException)
			{
				// (Control fires an InvalidOperationException if win32 window handle is not created
				//  on shutdown ?)
			}
			// If the check threw, isConnectionAvailable stays false, so the result is NotFound.
			if (isConnectionAvailable)
			{
				if (SuuCreation.SuuCreator.SUUPayload.IsLatest())
				{
					SuuPluginUpdateStatus = PluginUpdateStates.IsLatest;
				}
				else
				{
					// Not being the latest version is treated as ShouldUpdate only when the server
					// names a payload file to download.
					if (string.IsNullOrEmpty(SuuCreation.SuuCreator.SUUPayload.GetLatestRemotePayloadFile()))
					{
						SuuPluginUpdateStatus = PluginUpdateStates.NotFound;
					}
					else
					{
						SuuPluginUpdateStatus = PluginUpdateStates.ShouldUpdate;
					}
				}
			}
			else
				SuuPluginUpdateStatus = PluginUpdateStates.NotFound;
		}
		/// <summary>
		/// Same decision steps as CheckForSuuPayloadUpdate, using the deployment media payload.
		/// </summary>
		private void CheckForBootableISOPayloadUpdate()
		{
			Form activeForm = this.Created ? this._parent as Form : null;
			bool isConnectionAvailable = false;
			try
			{
				isConnectionAvailable = frmRepositoryManager.IsConnectionAvailable(activeForm, true);
			}
			catch (InvalidOperationException)
			{
				// (Control fires an InvalidOperationException if win32 window handle is not created
				//  on shutdown ?)
			}
			if (isConnectionAvailable)
			{
                if (LinuxIsoCreation.LinuxIsoCreator.ISOPayload.IsLatest())
				{
					BootableISOPluginUpdateStatus = PluginUpdateStates.IsLatest;
				}
				else
				{
                    if (string.IsNullOrEmpty(LinuxIsoCreation.LinuxIsoCreator.ISOPayload.GetLatestRemotePayloadFile()))
					{
						BootableISOPluginUpdateStatus = PluginUpdateStates.NotFound;
					}
					else
					{
						BootableISOPluginUpdateStatus = PluginUpdateStates.ShouldUpdate;
					}
				}
			}
			else
				BootableISOPluginUpdateStatus = PluginUpdateStates.NotFound;
		} 

        /// <summary>
        /// Called on a worker thread by RunSuuPayloadValidation and synchronously by the download
        /// completion handler; the setter handles the UI refresh.
        /// </summary>
        private void ValidateSUUPayload()
        {
            if (SuuCreation.SuuCreator.SUUPayload.IsValid())
            {
                SuuPayloadState = PayloadStates.Valid;
            }
            else
            {
                SuuPayloadState = PayloadStates.InValid;
            }
        }

        private void ValidateBootableISOPayload()
        {
            if (LinuxIsoCreation.LinuxIsoCreator.ISOPayload.IsValid())
            {
                BootableISOPayloadState = PayloadStates.Valid;
            }
            else
            {
                BootableISOPayloadState = PayloadStates.InValid;
            }
        }
        
        /// <summary>
        /// The OSType comparison ignores case, so "Windows" and "WINDOWS" both count; an empty
        /// selection returns true.
        /// </summary>
        private bool CheckIfAllLinuxBundles()
        {
            int notLinuxBundle = this._exportBundlesData.SelectedBundles.Count(b => b.OSType.ToLower() == "windows");
            return notLinuxBundle == 0;
        }

        private bool CheckIfAllWindowsBundles()
        {
            int notWindowBundle = this._exportBundlesData.SelectedBundles.Count(b => b.OSType.ToLower() == "linux");
            return notWindowBundle == 0;
        }

		private void Destination_CheckedChanged(object sender, System.EventArgs e)
		{
            bool bEnableNext = true;

            _exportBundlesData.ExportToSUUISO = false;
            _exportBundlesData.ExportToSUUDirectory = false;
            _exportBundlesData.ExportToNew = false;
            _exportBundlesData.ExportToExisting = false;

            if (_exportBundlesData.ExportToRepository && (!_exportBundlesData.ExportToNew && !_exportBundlesData.ExportToExisting))
            {
                bEnableNext = false;
            }

            _parent.EnableNextButton(bEnableNext);
        }

		/// <summary>
		/// Subscribes the completion handler and then blocks in ShowDialog until that handler
		/// closes the wait window.
		/// </summary>
		private void SUUPayloadDownloadWorker(IDownloadManager downloadManager)
		{
			// Pop up a wait window. When we can download in the background, this won't be necessary.
			_waitWindow = new PleaseWait(_parent as Form);
            _windowClose = Utility.CloseWaitWindow;
            _requestClose = SUUPayloadDownloadCompleted;
			// The handler is added before ShowDialog because ShowDialog does not return until the
			// dialog is closed.
			downloadManager.DownloadCompleted += _requestClose;
            // UpdateSuuPayload method will not be available to be invoked after this 'ShowDialog' 
            // but the payload DownloadCompleted event can be raised via this dialog. 
            // Equally this dialog can be closed via the SuuPayloadDownloadCompleted method when 
            // invoked from a DownloadCompleted event.
			_waitWindow.ShowDialog();
		}
	
		private void BootableISOPayloadDownloadWorker(IDownloadManager downloadManager)
		{
			// Pop up a wait window. When we can download in the background, this won't be necessary.
			_waitWindow = new PleaseWait(_parent as Form);
            _windowClose = Utility.CloseWaitWindow;
            _requestClose = BootableISOPayloadDownloadCompleted;
			downloadManager.DownloadCompleted += _requestClose;
			// UpdateBootableISOPayload method will not be available to be invoked after this 'ShowDialog' 
			// but the payload DownloadCompleted event can be raised via this dialog. 
            // Equally this dialog can be closed via the BootableISOPayloadDownloadCompleted method when 
			// invoked from a DownloadCompleted event.
			_waitWindow.ShowDialog();
		}

		/// <summary>
		/// Closes the wait dialog and restores the link handlers on the control's thread. It first
		/// assumes success, then on a failed status shows the message, marks DownloadFailed and
		/// checks the local payload again.
		/// </summary>
		private void SUUPayloadDownloadCompleted(IStatus status)
		{
			if (_waitWindow != null && _windowClose != null)
			{// Close the wait dialog...
				// Invoke runs the close on the control's thread and waits for it to finish before
				// the states change.
				this.Invoke(_windowClose, new object[] { _waitWindow, false });
                this.Invoke(_attachUpdateClickHandler);
				// Success is assumed first; the block below overrides it when the status is not
				// OK.
				SuuPluginUpdateStatus = PluginUpdateStates.IsLatest;
                SuuPayloadState = PayloadStates.Valid;
				if (status.Status != eStatus.OK)
				{
					MessageBox.Show(status.Message, "SUU Plugin download encountered an error.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					SuuPluginUpdateStatus = PluginUpdateStates.DownloadFailed;
                    // A failed download may still leave an earlier valid payload in place, so
                    // validation runs again; Next is disabled only if the payload is not valid.
                    ValidateSUUPayload();
                    if (SuuPayloadState != PayloadStates.Valid)
                        this.Invoke((Action)(() => _parent.EnableNextButton(false)));
				}
				
                SetSuuPluginUpdateText();
			}
		}

		/// <summary>
		/// Mirrors SUUPayloadDownloadCompleted for the deployment media payload.
		/// </summary>
		private void BootableISOPayloadDownloadCompleted(IStatus status)
		{
			if (_waitWindow != null && _windowClose != null)
			{// Close the wait dialog...
				this.Invoke(_windowClose, new object[] { _waitWindow, false });
                this.Invoke(_attachUpdateClickHandler);
				BootableISOPluginUpdateStatus = PluginUpdateStates.IsLatest;
                BootableISOPayloadState = PayloadStates.Valid;
				if (status.Status != eStatus.OK)
				{
					MessageBox.Show(status.Message, "Deployment Media Plugin download encountered an error.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					BootableISOPluginUpdateStatus = PluginUpdateStates.DownloadFailed;
                    ValidateBootableISOPayload();
                    if (BootableISOPayloadState != PayloadStates.Valid)
                        this.Invoke((Action)(() => _parent.EnableNextButton(false)));
				}
                // Rebuilds the texts so that they match the final states.
                SetBootableISOPluginUpdateText();
			}
		}

		#endregion internal methods

	}
}
