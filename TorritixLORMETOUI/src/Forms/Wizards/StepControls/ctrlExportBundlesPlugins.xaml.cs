#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls {
    
    
    /// <summary>
    /// ctrlExportBundlesPlugins
    /// </summary>
    public partial class ctrlExportBundlesPlugins : System.Windows.Controls.UserControl {

        /// <summary>
        /// These are resource keys for SetResourceReference on pbStatusIcon. An empty key means the
        /// spinner is shown instead.
        /// </summary>
        private const System.String UiImageResourceInfo = "info";
        private const System.String UiImageResourceWarning = "warning";
        private const System.String UiImageResourceError = "error";
        private RepositoryManager.Utilities.ExportData _exportBundlesData;
  	 
        /// <summary>
        /// The parent wizard
        /// </summary>
        private IWizard _parent;
        
        /// <summary>
        /// plugin Update State
        /// </summary>
          private PluginUpdateStates _suuPluginUpdateStatus = PluginUpdateStates.Unknown;
        
        /// <summary>
        /// plugin Update State
        /// </summary>
          private PluginUpdateStates _bootableISOPluginUpdateStatus = PluginUpdateStates.Unknown;
        
        /// <summary>
        /// payload state
        /// </summary>
          private PayloadStates _suuPayloadState = PayloadStates.Unknown;
        
        /// <summary>
        /// payload state
        /// </summary>
          private PayloadStates _bootableISOPayloadState = PayloadStates.Unknown;

        /// <summary>
        /// The window
        /// </summary>
          private System.Windows.Window _window;

        /// <summary>
        /// The state of a payload
        /// </summary>
        private enum PayloadStates
        {
            /// <summary>
            /// not checked yet
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// Not ready to proceed
            /// </summary>
            InValid = 1,
            /// <summary>
            /// ready to proceed
            /// </summary>
            Valid = 2
        } // PayloadStates

        /// <summary>
        /// The state of the Plugin Update
        /// </summary>
        private enum PluginUpdateStates
        {
            /// <summary>
            /// no action taken yet
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// validating payloads
            /// </summary>
            CheckingState = 1,
            /// <summary>
            /// update process failed
            /// </summary>
            DownloadFailed = 2,
            /// <summary>
            /// running update in the background
            /// </summary>
            Updating = 3,
            /// <summary>
            /// not able to detect the version
            /// </summary>
            NotFound = 4,
            /// <summary>
            /// indicated that update is required
            /// </summary>
            ShouldUpdate = 5,
            /// <summary>
            /// no update is required
            /// </summary>
            IsLatest = 6
        } // PluginUpdateStates

        /// <summary>
        /// BootableISO plugin download ? 
        /// </summary>
        public bool InitiateDDMPluginDownload = false;

        /// <summary>
        /// SUU plugin download ? 
        /// </summary>
        public bool InitiateSUUPluginDownload = false;
        /// <summary>
        /// This holds a status icon resource key or an empty string. It is null until a
        /// Set…PluginUpdateText method runs.
        /// </summary>
        private System.String _uiImageResource;

        /// <summary>
        /// SUU plugin text
        /// </summary>
        private string _suuUpdateText = string.Empty;
        /// <summary>
        /// BootableISO plugin text
        /// </summary>
        private string _bootableISOUpdateText = string.Empty;
        /// <summary>
        /// BootableISO plugin message
        /// </summary>
        private string _bootableISOIntroText = string.Empty;
        /// <summary>
        /// SUU plugin message
        /// </summary>
        private string _suuIntroText = string.Empty;

        /// <summary>
        /// String to hold SUU plugin version
        /// </summary>
        private string strSUUPluginVersion = string.Empty;
        /// <summary>
        /// String to hold BootableISO plugin version
        /// </summary>
        private string strISOPluginVersion = string.Empty;

        /// <summary>
        /// String to hold SUU plugin filename
        /// </summary>
        private string strSUUPluginCab = string.Empty;
        /// <summary>
        /// String to hold BootableISO plugin filename
        /// </summary>
        private string strISOPluginCab = string.Empty;

        /// <summary>
        /// list of plugins to be downloaded
        /// </summary>
        public List<string> filelistToDownload = new List<string>();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ctrlExportBundlesPlugins" /> class.
        /// </summary>
        /// <param name="parent">The parent wizard</param>
        public ctrlExportBundlesPlugins(IWizard parent, ref RepositoryManager.Utilities.ExportData exportBundlesData)
        {
            this.InitializeComponent();
            _parent = parent;
            // A null argument is replaced and written back through ref, so the caller and this
            // control share one ExportData object.
            if (exportBundlesData == null) exportBundlesData = new RepositoryManager.Utilities.ExportData();
            _exportBundlesData = exportBundlesData;
        } // ctrlExportBundlesPlugins()

        /// <summary>
        /// Handles the Loaded event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // get the window reference
            if (!(Boolean)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(
                            typeof(System.Windows.DependencyObject)).DefaultValue)
                _window = System.Windows.Window.GetWindow(this);

            _parent.SetTitle("Export Destination");
            // Next starts disabled and only UpdateUi enables it again, once a payload is found
            // valid.
            _parent.EnableNextButton(false);

            // The links stay hidden until a validation result is ShouldUpdate.
            linkLabelSUUPlugin.Visibility = Visibility.Hidden;
            linkLabelBootableISOPlugin.Visibility = Visibility.Hidden;


            // SUU directory and SUU ISO exports share one plugin check. If ISO export is also
            // selected, both validations run at once and both update the same intro label and
            // icon.
            if (_exportBundlesData.ExportToSUUDirectory || _exportBundlesData.ExportToSUUISO)
            {
                // validate payload for SUU
                this.RunSuuPayloadValidation();
            }

            if (_exportBundlesData.ExportToISO)
            {
                // validate payload for BootableISO
                this.RunBootableIsoPayloadValidation();
            }
        } // UserControl_Loaded()

        private void linkLabelBootableISOPlugin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The click acts only in ShouldUpdate, the one state in which UpdateUi shows the link.
            if (BootableIsoPluginUpdateStatus != PluginUpdateStates.ShouldUpdate) return;

            this.UpdateBootableIsoPayload();
        }

        private void linkLabelSUUPlugin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The click acts only in ShouldUpdate, the one state in which UpdateUi shows the link.
            if (SuuPluginUpdateStatus != PluginUpdateStates.ShouldUpdate) return;

            this.UpdateSuuPayload();
        }

        #region "Properties"

        /// <summary>
        /// Gets or sets the plugin update status.
        /// </summary>
        /// <value>The status of the plugin update.</value>
        private PluginUpdateStates SuuPluginUpdateStatus
        {
            get { return _suuPluginUpdateStatus; }
            set { _suuPluginUpdateStatus = value; }
        } // SuuPluginUpdateStatus

        private PluginUpdateStates BootableIsoPluginUpdateStatus
        {
            get { return _bootableISOPluginUpdateStatus; }
            set { _bootableISOPluginUpdateStatus = value; }
        } // BootableIsoPluginUpdateStatus

        /// <summary>
        /// Gets or sets the payload state
        /// </summary>
        /// <value>The SUU payload state.</value>
        private PayloadStates SuuPayloadState
        {
            get { return _suuPayloadState; }
            set { _suuPayloadState = value; }
        }

        /// <summary>
        /// Gets or sets the payload state
        /// </summary>
        /// <value>The BootableISO payload state.</value>
        private PayloadStates BootableIsoPayloadState
        {
            get { return _bootableISOPayloadState; }
            set { _bootableISOPayloadState = value; }
        }

        /// <summary>
        /// Gets or sets the suu  text
        /// </summary>
        /// <value>The SUU text.</value>
        private string SuuUpdateText
        {
            get { return _suuUpdateText; }
            set { _suuUpdateText = value; }
        }
        /// <summary>
        /// Gets or sets the bootableISO  text
        /// </summary>
        /// <value>The BootableISO text.</value>
        private string BootableIsoUpdateText
        {
            get { return _bootableISOUpdateText; }
            set { _bootableISOUpdateText = value; }
        }
        /// <summary>
        /// Gets or sets the bootableISO  text
        /// </summary>
        /// <value>The BootableISO text.</value>
        private string BootableIsoIntroText
        {
            get { return _bootableISOIntroText; }
            set { _bootableISOIntroText = value; }
        } // BootableIsoIntroText

        /// <summary>
        /// Gets or sets the suu  text
        /// </summary>
        /// <value>The SUU text.</value>
        private string SuuIntroText
        {
            get { return _suuIntroText; }
            set { _suuIntroText = value; }
        } // SuuIntroText

        #endregion // "Properties"

        #region "Functions"

        /// <summary>
        /// Updates ui state
        /// </summary>
        private void UpdateUi()
        {
            // Define the task
            System.Action task = new System.Action(() =>
            {
                // This body touches controls, so it runs through the window dispatcher. The
                // validation continuations call UpdateUi from thread pool threads.
                linkLabelSUUPlugin.Content = SuuUpdateText;
                linkLabelBootableISOPlugin.Content = BootableIsoUpdateText;

                // Next is enabled when either selected export has a valid payload. It is never
                // disabled here; only UserControl_Loaded turns it off.
                if (_exportBundlesData.ExportToSUUDirectory || _exportBundlesData.ExportToSUUISO)
                {
                    // enable proceed button for SUU Export
                    if (SuuPayloadState == PayloadStates.Valid)
                    {
                        _parent.EnableNextButton(true);
                    }

                    // if Plugin is out-of-date, enable link for SUU Export
                    if (SuuPluginUpdateStatus == PluginUpdateStates.ShouldUpdate)
                    {
                        linkLabelSUUPlugin.IsEnabled = true;
                        linkLabelSUUPlugin.Visibility = Visibility.Visible;
                        linkLabelBootableISOPlugin.Visibility = Visibility.Hidden;
                    }

                    lblIntroduction.Text = SuuIntroText;
                }

                // This block runs after the SUU block. When both exports are selected, the ISO
                // intro text replaces the SUU text, and a ShouldUpdate here hides the SUU link
                // again.
                if (_exportBundlesData.ExportToISO)
                {
                    // enable proceed button for ISO Export
                    if (BootableIsoPayloadState == PayloadStates.Valid)
                    {
                        _parent.EnableNextButton(true);
                    }

                    // if Plugin is out-of-date, enable link for BootableISO Export
                    if (BootableIsoPluginUpdateStatus == PluginUpdateStates.ShouldUpdate)
                    {
                        linkLabelBootableISOPlugin.IsEnabled = true;
                        linkLabelBootableISOPlugin.Visibility = Visibility.Visible;
                        linkLabelSUUPlugin.Visibility = Visibility.Hidden;
                    }

                    lblIntroduction.Text = BootableIsoIntroText;
                }
                
                // An empty key means no result yet, so the spinner shows. Any other value is a
                // resource key for the status icon. UpdateUi is only called after a
                // Set…PluginUpdateText method has assigned the field, so it is not null here.
                if (_uiImageResource.Length == 0)
                {
                    Spinner.Visibility = Visibility.Visible;
                    pbStatusIcon.Visibility = Visibility.Hidden;
                }
                else
                {
                    Spinner.Visibility = Visibility.Hidden;
                    pbStatusIcon.Visibility = Visibility.Visible;
                    pbStatusIcon.SetResourceReference(System.Windows.Controls.Image.SourceProperty, _uiImageResource);
                }
            });

            // Execute the task on the UI thread
            _window.Dispatcher.Invoke(task);
        } // UpdateUi()

        private void SetSuuPluginUpdateText()
        {
            string strUpdateText = string.Empty;
            string strIntroText = string.Empty;
            // The field is reset to empty so states without an icon show the spinner.
            // SetBootableIsoPluginUpdateText writes the same field, so when both validations run,
            // the continuation that finishes last decides the icon.
            _uiImageResource = "";

            switch (SuuPluginUpdateStatus)
            {
                // These three states share one branch. A valid payload shows the found version
                // with the info icon. Otherwise the checking text stays with an empty key, so the
                // spinner keeps turning.
                case PluginUpdateStates.Unknown:
                case PluginUpdateStates.CheckingState:
                case PluginUpdateStates.DownloadFailed:
                    if (SuuPayloadState == PayloadStates.Valid)
                    {
                        strUpdateText = string.Empty;
                        strIntroText = "Required plugin found.\n\nVersion : " + strSUUPluginVersion + "\n\nClick 'Next' to proceed.";
                        _uiImageResource = UiImageResourceInfo;
                    }
                    else
                    {
                        strUpdateText = string.Empty;
                        strIntroText = "Checking to see if the required plugin is installed...";
                    }

                    break;
                // No icon key is set, so the spinner shows while updating.
                case PluginUpdateStates.Updating:
                    strUpdateText = "Attempting to Update Plugin";
                    strIntroText = "Please wait while the required plugin is being updated...";
                    break;
                // A valid local payload with no known online version gets a warning. A missing one
                // gets an error.
                case PluginUpdateStates.NotFound:
                    if (SuuPayloadState == PayloadStates.Valid)
                    {
                        strUpdateText = string.Empty;
                        strIntroText = "Required plugin was found. However, there is a problem with the network connection, so it is unknown if it is the latest.";
                        _uiImageResource = UiImageResourceWarning;
                    }
                    else
                    {
                        strUpdateText = string.Empty;
                        strIntroText = "Required plugin was not found at ftp.downloads.example.  Please contact Torritix customer service for assistance.";
                        _uiImageResource = UiImageResourceError;
                    }
                    break;
                // Only this state sets link text, and UpdateUi shows the link only in this state.
                case PluginUpdateStates.ShouldUpdate:
                    if (SuuPayloadState == PayloadStates.Valid)
                    {
                        strUpdateText = "Click here to update plugin";
                        strIntroText = "The required plugin was found, but it is out of date. Click 'Next' to proceed, or click link below to update.";
                        _uiImageResource = UiImageResourceWarning;
                    }
                    else
                    {
                        strUpdateText = "Click here to install the plugin";
                        strIntroText = "The required plugin was not found. ";
                        _uiImageResource = UiImageResourceError;
                    }
                    break;
                case PluginUpdateStates.IsLatest:
                    strUpdateText = string.Empty;
                    strIntroText = "The required plugin is up to date. Click 'Next' to proceed.";
                    _uiImageResource = UiImageResourceInfo;

                    break;

            } // switch (PluginUpdateStates)

            SuuUpdateText = strUpdateText;
            SuuIntroText = strIntroText;

        } // SetSuuPluginUpdateText()

        /// <summary>
        /// This mirrors SetSuuPluginUpdateText using the BootableISO state, version and text
        /// fields.
        /// </summary>
        private void SetBootableIsoPluginUpdateText()
        {
            string strUpdateText = string.Empty;
            string strIntroText = string.Empty;
            _uiImageResource = "";

            switch (BootableIsoPluginUpdateStatus)
            {
                case PluginUpdateStates.Unknown:
                case PluginUpdateStates.CheckingState:
                case PluginUpdateStates.DownloadFailed:
                    if (BootableIsoPayloadState == PayloadStates.Valid)
                    {
                        strUpdateText = string.Empty;
                        strIntroText = "Required plugin found.\n\nVersion : " + strISOPluginVersion + "\n\nClick 'Next' to proceed.";
                        _uiImageResource = UiImageResourceInfo;
                    }
                    else
                    {
                        strUpdateText = string.Empty;
                        strIntroText = "Checking to see if the required plugin is installed...";
                    }

                    break;
                case PluginUpdateStates.Updating:
                    strUpdateText = "Attempting to Update Plugin";
                    strIntroText = "Please wait while the required plugin is being updated...";
                    break;
                case PluginUpdateStates.NotFound:
                    if (BootableIsoPayloadState == PayloadStates.Valid)
                    {
                        strUpdateText = string.Empty;
                        strIntroText = "Required plugin was found. However, there is a problem with the network connection, so it is unknown if it is the latest.";
                        _uiImageResource = UiImageResourceWarning;
                    }
                    else
                    {
                        strUpdateText = string.Empty;
                        strIntroText = "Required plugin was not found at ftp.downloads.example.  Please contact Torritix customer service for assistance.";
                        _uiImageResource = UiImageResourceError;
                    }
                    break;
                case PluginUpdateStates.ShouldUpdate:
                    if (BootableIsoPayloadState == PayloadStates.Valid)
                    {
                        strUpdateText = "Click here to update plugin";
                        strIntroText = "The required plugin was found, but it is out of date. Click 'Next' to proceed, or click link below to update.";
                        _uiImageResource = UiImageResourceWarning;
                    }
                    else
                    {
                        strUpdateText = "Click here to install the plugin";
                        strIntroText = "The required plugin was not found. ";
                        _uiImageResource = UiImageResourceError;
                    }
                    break;
                case PluginUpdateStates.IsLatest:
                    strUpdateText = string.Empty;
                    strIntroText = "The required plugin is up to date. Click 'Next' to proceed.";
                    _uiImageResource = UiImageResourceInfo;

                    break;

            } // switch (PluginUpdateStates)

            BootableIsoUpdateText = strUpdateText;
            BootableIsoIntroText = strIntroText;

        } // SetBootableIsoPluginUpdateText()

        /// <summary>
        /// validate payload contents on a background thread
        /// </summary>
        private void RunSuuPayloadValidation()
        {
            System.Action task = new System.Action(() =>
            {
                PluginPayload.PluginUtils pluginutil = new PluginPayload.PluginUtils();
                string latestversion = string.Empty;
                
                string strPayloadFolder = RepositoryManager.Utilities.Utility.GetAppDir() + "\\Payloads";

                if (pluginutil.GetLastestPlugin(strPayloadFolder, PluginPayload.PluginUtils.RMPLUGIN_TAG.SUU, ref strSUUPluginCab, ref latestversion))
                {
                    // The version is updated only on success, and the text built in
                    // SetSuuPluginUpdateText reads it.
                    strSUUPluginVersion = latestversion;
                    SuuPayloadState = PayloadStates.Valid;
                    // A valid local payload leaves the status Unknown, which shows the found
                    // version with the info icon. No online version check happens here.
                    SuuPluginUpdateStatus = PluginUpdateStates.Unknown;
                }
                else
                {
                    SuuPayloadState = PayloadStates.InValid;
                    // A missing payload goes straight to ShouldUpdate, which shows the install
                    // link with the error icon.
                    SuuPluginUpdateStatus = PluginUpdateStates.ShouldUpdate;
                    // This drops any name the failed lookup may have written through ref, so no
                    // earlier cab name is left behind.
                    strSUUPluginCab = string.Empty;
                }
            });

            // The lookup runs on a thread pool thread. The state fields below are written off the
            // UI thread and read later by the continuation.
            Task validationTask = Task.Factory.StartNew(task);

            // With OnlyOnRanToCompletion, a throwing lookup skips the continuation. The text and
            // spinner then stay as they were and Next stays disabled.
            validationTask.ContinueWith(
                    prevTask =>
                    {
                        SetSuuPluginUpdateText();
                        this.UpdateUi();
                    },
                    System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion
                );
        } // RunSuuPayloadValidation()

        private void RunBootableIsoPayloadValidation()
        {
            System.Action task = new System.Action(() =>
            {
                PluginPayload.PluginUtils pluginutil = new PluginPayload.PluginUtils();
                string latestversion = string.Empty;

                string strPayloadFolder = RepositoryManager.Utilities.Utility.GetAppDir() + "\\Payloads";

                // This mirrors the SUU lookup using the DDM tag, filling strISOPluginCab and
                // strISOPluginVersion.
                if (pluginutil.GetLastestPlugin(strPayloadFolder, PluginPayload.PluginUtils.RMPLUGIN_TAG.DDM, ref strISOPluginCab, ref latestversion))
                {
                    strISOPluginVersion = latestversion;
                    BootableIsoPayloadState = PayloadStates.Valid;
                    BootableIsoPluginUpdateStatus = PluginUpdateStates.Unknown;
                }
                else
                {
                    BootableIsoPayloadState = PayloadStates.InValid;
                    BootableIsoPluginUpdateStatus = PluginUpdateStates.ShouldUpdate;
                    strISOPluginCab = string.Empty;
                }
            });

            Task validationTask = Task.Factory.StartNew(task);

            validationTask.ContinueWith(
                    prevTask =>
                    {
                        SetBootableIsoPluginUpdateText();
                        this.UpdateUi();
                    },
                    System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion
                );
        } // RunBootableIsoPayloadValidation()

        private void UpdateSuuPayload()
        {
            PluginPayload.PluginUtils pluginutil = new PluginPayload.PluginUtils();
            string latestversion = string.Empty;
            QuabeDor.Dialogs.NotificationSettings notificationSettings = new QuabeDor.Dialogs.NotificationSettings(string.Empty);


            // The settings object is read for OnlineChecked and Payloadfolder. They choose between
            // an online lookup and a lookup in the configured local folder.
            if (notificationSettings.OnlineChecked)
            {
                // CheckConnection may show dialogs and a credential prompt. Through short-circuit
                // evaluation, the online lookup runs only when it returns true.
                if (CheckConnection() && pluginutil.GetLatestOnlinePlugin(PluginPayload.PluginUtils.RMPLUGIN_TAG.SUU, ref strSUUPluginCab, ref latestversion))
                {
                    // Online results get the host prefix. Local results are added as the lookup
                    // returns them.
                    filelistToDownload.Add("ftp.downloads.example/" + strSUUPluginCab);
                }

            }
            else
            {
                if (pluginutil.GetLastestPlugin(notificationSettings.Payloadfolder, PluginPayload.PluginUtils.RMPLUGIN_TAG.SUU, ref strSUUPluginCab, ref latestversion))
                {
                    filelistToDownload.Add(strSUUPluginCab);
                }

            }

            // Nothing was found by either route. The user is offered the settings dialog, but no
            // new lookup follows.
            if (filelistToDownload.Count == 0)
            {
                MessageBoxResult Result = ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Plug-in file not found in configured location.\nPress \"OK\" to open Plugin update settings.",
                    "Plug-in download error", MessageBoxButton.OKCancel, MessageBoxImage.Hand);

                // if user clicked "OK", open download settings.
                if (MessageBoxResult.OK == Result)
                {
                    ControlLibrary.Controls.Dialog.DialogBox dlg = new ControlLibrary.Controls.Dialog.DialogBox()
                    {
                        Title = "Plug-in Notification Settings",
                        EnableDoNotShowThisAgain = false,
                        IconType = ControlLibrary.Controls.Dialog.IconType.Settings,
                        ResizeMode = System.Windows.ResizeMode.NoResize,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                        WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
                    };

                    QuabeDor.Dialogs.NotificationSettings content = new QuabeDor.Dialogs.NotificationSettings("Change Plug-in Notification Settings");
                    dlg.MainContent = content;
                    dlg.ShowDialog();
                }
            }

            // The flag is set and the window closes whether or not a file was found, so the flag
            // alone does not mean the list holds an entry.
            InitiateSUUPluginDownload = true;
            _window.Close();
        } // UpdateSuuPayload()

        private void UpdateBootableIsoPayload()
        {
            // A fresh list means only this plugin's entry is present. UpdateSuuPayload appends to
            // the existing list.
            filelistToDownload = new List<string>();
            PluginPayload.PluginUtils pluginutil = new PluginPayload.PluginUtils();
            string latestversion = string.Empty;
            QuabeDor.Dialogs.NotificationSettings notificationSettings = new QuabeDor.Dialogs.NotificationSettings(string.Empty);


            if (notificationSettings.OnlineChecked)
            {
                if (CheckConnection() && pluginutil.GetLatestOnlinePlugin(PluginPayload.PluginUtils.RMPLUGIN_TAG.DDM, ref strISOPluginCab, ref latestversion))
                {
                    filelistToDownload.Add("ftp.downloads.example/" + strISOPluginCab);
                }

            }
            else
            {
                if (pluginutil.GetLastestPlugin(notificationSettings.Payloadfolder, PluginPayload.PluginUtils.RMPLUGIN_TAG.DDM, ref strISOPluginCab, ref latestversion))
                {
                    filelistToDownload.Add(strISOPluginCab);
                }

            }

            if (filelistToDownload.Count == 0)
            {
                MessageBoxResult Result = ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Plug-in file not found in configured location.\nPress \"OK\" to open Plugin update settings.",
                    "Plug-in download error", MessageBoxButton.OKCancel, MessageBoxImage.Hand);

                // if user clicked "OK", open download settings.
                if (MessageBoxResult.OK == Result)
                {
                    ControlLibrary.Controls.Dialog.DialogBox dlg = new ControlLibrary.Controls.Dialog.DialogBox()
                    {
                        Title = "Plug-in Notification Settings",
                        EnableDoNotShowThisAgain = false,
                        IconType = ControlLibrary.Controls.Dialog.IconType.Settings,
                        ResizeMode = System.Windows.ResizeMode.NoResize,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                        WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
                    };

                    QuabeDor.Dialogs.NotificationSettings content = new QuabeDor.Dialogs.NotificationSettings("Change Plugin Notification Settings");
                    dlg.MainContent = content;
                    dlg.ShowDialog();
                }
            }

            // The flag is set and the window closes whether or not a file was found, so the flag
            // alone does not mean the list holds an entry.
            InitiateDDMPluginDownload = true;
            _window.Close();
        } // UpdateBootableIsoPayload()

        private static bool CheckConnection()
        {
            try
            {
                // Check for the ability to establish connection with out Host
                // If we have a problem then display the error and return
                string errorMessage = string.Empty;
                Exception authEx = null;
                // False with an UnauthorizedAccessException leads to a proxy credential prompt.
                // Any other failure shows the message and returns false.
                if (!RepositoryManager.Utilities.SharedEvents.IsConnectionAuthorized(ref errorMessage, ref authEx))
                {
                    // Show the reason no connection and what you are trying to do
                    UnauthorizedAccessException ax = new UnauthorizedAccessException();
                    // This compares exact types, so a subclass of UnauthorizedAccessException
                    // takes the other branch.
                    if (authEx.GetType() == ax.GetType())
                    {
                        // Catch the 407 exception just for the sake of the error message
                        ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show(errorMessage + " \nGetting latest plug-in information will require a proxy connection.", "Connection Failure",
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);

                        bool bhasAccess = false;

                        // The credential dialog is shown through the application dispatcher
                        // because this method can be reached off the UI thread. Invoke blocks
                        // until the dialog closes, so bhasAccess is set before it is read.
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            // It is appropriate to Challenge for Credentials
                            QuabeDor.NetworkCredentialsContent ncc = new QuabeDor.NetworkCredentialsContent();
                            ControlLibrary.Controls.Dialog.DialogBox dlg = QuabeDor.NetworkCredentialsContent.HostDialog;
                            dlg.MainContent = ncc;
                            // ShowDialog returns a nullable bool, and only true counts as access
                            // granted.
                            bhasAccess = dlg.ShowDialog() == true;
                        }));

                        // the user did not provide proxy access
                        if (!bhasAccess)
                        {
                            ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Proxy access not available. Please try again later to get latest plug-in details");
                            return false;
                        }
                    }
                    else
                    {
                        // Cannot Get Access Because of the error
                        ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show(errorMessage
                                                + @" Repository Manager was unable to check for latest plug-ins");
                        return false;
                    }
                }
                // This is also reached after credentials are accepted, without checking the
                // connection again.
                return true;
            }
            catch (System.Threading.ThreadAbortException tae)
            {
                // The abort is logged to the console only, with no dialog. The runtime raises
                // ThreadAbortException again at the end of this catch unless the abort is reset.
                System.Console.WriteLine(tae.Message);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception is shown to the user and treated as no connection.
                ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK);
                return false;
            }
        } // CheckConnection()

        #endregion // "Functions"
    } // ctrlExportBundlesPlugins

} // Torritix.LORMETO.UI.Forms.Wizards.StepControls

#pragma warning restore 1591
