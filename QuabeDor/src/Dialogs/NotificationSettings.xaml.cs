/*
 * Edits plugin update settings kept in a settings.xml file inside a Settings folder under the
 * application directory. The constructor loads that file into the radio buttons and folder box,
 * flags a file it cannot parse as corrupt, and then copies the control states into the public
 * fields. Pressing OK checks that a folder is given when folder mode is chosen and reads the
 * stored CheckUpdate value. It then deletes the file, writes a fresh one from the controls,
 * refreshes the public fields and closes the host window with DialogResult true. The host window
 * is found in the Loaded handler, which OK depends on.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using RollingLog;
using RepositoryManager.Utilities;

using ControlLibrary.Controls.Dialog;

namespace QuabeDor.Dialogs
{
    public partial class NotificationSettings : UserControl, IDisposable
    {
        /// <summary>
        /// These four fields are overwritten from the controls by SetReadableInfo, at the end of
        /// the constructor and after a save.
        /// </summary>
        public bool OnlineChecked = false;
        public bool AutoDetectChecked = false;
        public bool NotifyChecked = false;
        public bool SettingsCorrupt = false;
        public string Payloadfolder = string.Empty;
        /// <summary>
        /// Filled from the old file's CheckUpdate element before it is deleted, so a rewrite keeps
        /// that value; it stays false when no file existed.
        /// </summary>
        public bool toCheckUpdate = false; 
        /// <summary>
        /// Set only in the Loaded handler; OK needs it to set DialogResult and close.
        /// </summary>
        private Window _window;
        /// <summary>
        /// Holds either an exception message or the fixed text for a file without an UpdateMode
        /// element; the constructor compares against that text.
        /// </summary>
        public string settingError = string.Empty;

        public NotificationSettings(string strReason)
        {
            InitializeComponent();

            // The host Window cannot be found until the control is loaded into it.
            Loaded += NotificationSettings_Loaded;

            string RootFolder = NotificationSettings.CreateSettingDir();
            string settingsPath = RootFolder + "\\settings.xml";
            if (File.Exists(settingsPath))
            {
                // Any exception while reading, including a missing UpdateLocation element or
                // attribute, lands here as corrupt.
                if (!this.LoadSettingsXml(settingsPath, ref settingError))
                {
                    SettingsCorrupt = true;
                    txtSettingsReason.Text = "Saved settings corrupt. Confirm new settings.";
                    RollingTrace.TraceError("Plugin settings file corrupt");
                }
                else if (settingError == "File Exist but with no settings except update settings") 
                {
                    // A file that parsed but had no UpdateMode element gets this message instead
                    // of the corrupt one.
                    txtSettingsReason.Text = "Creating new Plugin Notification Settings";
                }

            }
            else
            {
                RollingTrace.TraceWarning("Plugin settings file missing. Need to create one!");
            }
            
            /*Fill the reason on why settings have to be resetted*/
            if (!string.IsNullOrEmpty(strReason))
            {
                // A caller-supplied reason replaces either message set above.
                RollingTrace.TraceInformation("Plugin notification settings changed: " + strReason);
                txtSettingsReason.Text = strReason;
            }

            // Runs last so the fields reflect whatever the file set on the radio buttons, or the
            // control defaults when no file was read.
            SetReadableInfo();
        }

        public void Dispose()
        {
            // Only unhooks the Loaded handler; nothing else is released.
            Loaded -= NotificationSettings_Loaded;			
        }

        void NotificationSettings_Loaded(object sender, EventArgs e)
        {
            _window = Window.GetWindow(this);
        }

        //Set user selected values into boolean variables
        private void SetReadableInfo()
        {
            OnlineChecked = (bool)rdonline.IsChecked;
            AutoDetectChecked = (bool)rdauto.IsChecked;
            NotifyChecked = (bool)rdnotify.IsChecked;
            Payloadfolder = txtselectedfolder.Text;
        }

        private void btnOKclicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Folder mode with an empty path stops here without touching the file.
                if (rdfolder.IsChecked.Equals(true) && string.IsNullOrEmpty(txtselectedfolder.Text))
                {
                    Torritix_MessageBox.Show("Please enter folder location containing plugins.", "Plugin Update Settings",
                                      MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                string settingsFolder = NotificationSettings.CreateSettingDir();
                string SettingsFile = settingsFolder + "\\settings.xml";

                /*This variable is used to check if update has to be checked on application start
                 * If any changes are made in setting not through application control then value is reset*/

                if (File.Exists(SettingsFile))
                {
                    // Must run before the delete, or the CheckUpdate value would be lost from the
                    // rewritten file.
                    GetCheckUpdateValue(SettingsFile);
                    File.Delete(SettingsFile);
                }
                // If saving throws, the exception reaches the catch below, so a second message is
                // shown and the window stays open.
                SaveSettingFile(SettingsFile);

                SetReadableInfo();

                _window.DialogResult = true;
                _window.Close();
            }
            catch (Exception exp)
            {
                RollingTrace.TraceError("Settings could not be saved. Error: " + exp.Message);
                Torritix_MessageBox.Show("Settings could not be saved. Error: " + exp.Message);
            }
        }

        /*Get the value of CheckUpdate element so that it does not reset on any change*/
        private void GetCheckUpdateValue(string strSettingFile)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            xmldoc.XmlResolver = null;
            xmldoc.Load(strSettingFile);
            XmlNode updateNode = xmldoc.SelectSingleNode("/UpdateSettings/CheckUpdate");
            if (updateNode != null && updateNode.Attributes.Count > 0)
            {
                for (int i = 0; i < updateNode.Attributes.Count; i++)
                {
                    if (updateNode.Attributes[i].Name == "value")
                    {
                        string checkUpdate = updateNode.Attributes[i].Value;
                        // The value is written by bool.ToString as "True" or "False", which
                        // Convert.ToBoolean reads back; other text throws and is caught by the OK
                        // handler.
                        toCheckUpdate = Convert.ToBoolean(checkUpdate);
                    }
                }
            }

        }

        private void btnBrowseClicked(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.Description = "Select Folder for updates";
            dlg.ShowNewFolderButton = true;
            if (!string.IsNullOrEmpty(txtselectedfolder.Text))
            {
                // The characters * ? < > | are stripped only for the existence check; the dialog
                // is still given the unstripped text.
                DirectoryInfo defaultsourcedirectoryInfo = new DirectoryInfo(System.Text.RegularExpressions.Regex.Replace(txtselectedfolder.Text.Trim(), @"[*?<>|]+", ""));
                if (defaultsourcedirectoryInfo.Exists)
                {
                    dlg.SelectedPath = txtselectedfolder.Text;
                }
            }
            System.Windows.Forms.DialogResult result = dlg.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                txtselectedfolder.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Creates the folder when it is missing and returns its path either way; an empty
        /// application directory yields an empty string.
        /// </summary>
        private static string CreateSettingDir() //first check if directory exists else create new one
        {
            string RootFolder = Utility.GetAppDir();

            if (!string.IsNullOrEmpty(RootFolder))
            {
                string settingsFolder = RootFolder + "\\Settings";
                DirectoryInfo dirInfo = new DirectoryInfo(settingsFolder);

                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                    return settingsFolder;
                }
                else
                {
                    return settingsFolder;
                }
            }
            else
            {
                return "";
            }
        }

        private bool LoadSettingsXml(string strSettingfile, ref string Error)
        {
            bool bSuccess;
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(strSettingfile);
                XmlNode updateNode = xmldoc.SelectSingleNode("/UpdateSettings/UpdateMode");
                if (updateNode != null)
                {
                    // Matching ignores case, and any unknown mode falls back to auto.
                    switch (updateNode.Attributes["value"].Value.ToLower())
                    {
                        case "auto":
                            rdauto.IsChecked = true;
                            break;
                        case "notify":
                            rdnotify.IsChecked = true;
                            break;
                        case "manual":
                            rdmanual.IsChecked = true;
                            break;
                        default:
                            rdauto.IsChecked = true;
                            break;
                    }
                 
                    // UpdateLocation is read only when UpdateMode exists; if it or its mode
                    // attribute is absent, the lookup throws and the file counts as corrupt.
                    XmlNode locationNode = xmldoc.SelectSingleNode("/UpdateSettings/UpdateLocation");
                    switch (locationNode.Attributes["mode"].Value.ToLower())
                    {
                        case "online":
                            rdonline.IsChecked = true;
                            OnlineChecked = true;
                            break;
                        case "folder":
                            rdfolder.IsChecked = true;
                            // The path is lowercased before display; a folder that no longer
                            // exists empties the box while folder mode stays selected.
                            string strxmlfolder = locationNode.Attributes["location"].Value.ToLower();
                            DirectoryInfo folderinfo = new DirectoryInfo(strxmlfolder);
                            if (!string.IsNullOrEmpty(strxmlfolder) && folderinfo.Exists)
                            {
                                txtselectedfolder.Text = strxmlfolder;
                            }
                            else
                            {
                                txtselectedfolder.Text = String.Empty;
                            }
                            break;
                        default:
                            // Only the online case sets OnlineChecked here; SetReadableInfo later
                            // overwrites it anyway.
                            rdonline.IsChecked = true;
                            break;
                    }
                }
                else
                {
                    // Still counted as success, so the constructor tells this case apart only by
                    // the text.
                    Error = "File Exist but with no settings except update settings";
                }

                bSuccess = true;
            }
            catch (Exception exp)
            {
                Error = exp.Message;
                bSuccess = false;
            }
            return bSuccess;
        }

        private void SaveSettingFile(string strSettingFile)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                XmlDeclaration xmlDecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);

                XmlElement Update = xmldoc.CreateElement("UpdateSettings");
                xmldoc.InsertBefore(xmlDecl, xmldoc.DocumentElement);
                xmldoc.AppendChild(Update);

                XmlElement UpdateMode = xmldoc.CreateElement("UpdateMode");
                // One value attribute is written for whichever mode button is checked.
                if (rdauto.IsChecked.Equals(true))
                {
                    UpdateMode.SetAttribute("value", "auto");
                }
                if (rdnotify.IsChecked.Equals(true))
                {
                    UpdateMode.SetAttribute("value", "notify");
                }
                if (rdmanual.IsChecked.Equals(true))
                {
                    UpdateMode.SetAttribute("value", "manual");
                }
                Update.AppendChild(UpdateMode);

                XmlElement UpdateLocation = xmldoc.CreateElement("UpdateLocation");

                if (rdonline.IsChecked.Equals(true))
                {
                    UpdateLocation.SetAttribute("mode", "online");
                    // Online mode stores a fixed host as the location.
                    UpdateLocation.SetAttribute("location", "ftp.vendor.example");
                }

				XmlElement checkUpdateNotification = xmldoc.CreateElement("CheckUpdate");
				// Written even when no old file existed, then as "False".
				checkUpdateNotification.SetAttribute("value", toCheckUpdate.ToString());

                if (rdfolder.IsChecked.Equals(true))
                {
                    UpdateLocation.SetAttribute("mode", "folder");
                    UpdateLocation.SetAttribute("location", txtselectedfolder.Text);
                }

                Update.AppendChild(checkUpdateNotification);
                // Elements are saved in the order UpdateMode, CheckUpdate, UpdateLocation; the
                // loader finds them by path, not by position.
                Update.AppendChild(UpdateLocation);


                xmldoc.Save(strSettingFile);


            }
            catch (Exception exp)
            {

                Torritix_MessageBox.Show("Error saving settings: " + exp.Message, "Settings Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // Rethrows after the message so the OK handler skips closing the window.
                throw;

            }

        }


        /// <summary>
        /// Writes auto mode with the fixed online host and sets the matching fields; unlike
        /// SaveSettingFile, it writes no CheckUpdate element and does not rethrow after showing an
        /// error.
        /// </summary>
        private void CreateDefaultSettingFile(string strsettingsfile)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                XmlDeclaration xmlDecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);

                XmlElement Update = xmldoc.CreateElement("UpdateSettings");
                xmldoc.InsertBefore(xmlDecl, xmldoc.DocumentElement);
                xmldoc.AppendChild(Update);

                XmlElement UpdateMode = xmldoc.CreateElement("UpdateMode");
                UpdateMode.SetAttribute("value", "auto");
                AutoDetectChecked = true;
                Update.AppendChild(UpdateMode);

                XmlElement UpdateLocation = xmldoc.CreateElement("UpdateLocation");
                UpdateLocation.SetAttribute("mode", "online");
                UpdateLocation.SetAttribute("location", "ftp.vendor.example");
                Update.AppendChild(UpdateLocation);
                OnlineChecked = true;

                xmldoc.Save(strsettingsfile);

            }
            catch (Exception exp)
            {

                Torritix_MessageBox.Show("Error creating settings: " + exp.Message, "Settings Error", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }

    }
}
