/*
 * A WPF user control that lists plug-in updates in a grid bound to m_dtPluginInfo and lets the
 * user pick which to fetch. On Download it fills the file list, the id map and the total size that
 * its public members expose. The update source comes from stored notification settings, either the
 * vendor FTP site or a local payload folder, and m_bCheckOnline records which one is in use. When
 * no rows are passed in, GetPluginVersions runs on a separate STA thread while a modal please-wait
 * dialog shares pwViewModel with it for progress, and cancelling that dialog aborts the thread and
 * empties the table. Selection is held both in each row's Selected column and in
 * m_selectedupdates, a list of UpdateId strings that the checkbox handlers keep in step, with
 * m_bDoCheck stopping the select-all handlers from rewriting rows when the code itself sets
 * chkAll.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using ControlLibrary.Controls.Dialog;
using QuabeDor.Dialogs;
using PluginPayload;
using RepositoryManager.Utilities;
using Utilities.BRIVOVO;

namespace QuabeDor.PluginDialogs
{
    

    /// <summary>
    /// Interaction logic for UpdatePlugin.xaml
    /// </summary>
    public partial class UpdatePlugin : System.Windows.Controls.UserControl
    {
        #region constants

        /// <summary>
        /// Serves both as the source location stored in m_strupdatelocation for online mode and as
        /// the text shown in txtlocation; btnSettingsClick compares against that text to decide
        /// whether to fetch again.
        /// </summary>
        private const string OnlineFtpTorritixSite = "ftp.vendor.example";

        #endregion

        #region Private Variables

        /// <summary>
        /// Grid source. Its columns are added in the constructor, and its rows come from
        /// GetPluginVersions or from the table passed in. UpdateId holds the string id that links a
        /// row to m_selectedupdates and to the download map.
        /// </summary>
        public DataTable m_dtPluginInfo = new DataTable();
        /// <summary>
        /// UpdateId strings of the rows chosen for download. The checkbox handlers keep it in step
        /// with the Selected column, and btnDownload_Click walks it in list order.
        /// </summary>
        List<string> m_selectedupdates = new List<string>();
        /// <summary>
        /// True when the source is the FTP site. GetUpdateLocation and btnSettingsClick set it;
        /// GetPluginVersions and btnDownload_Click read it to choose between the network path and
        /// the file-system path.
        /// </summary>
        private bool m_bCheckOnline = false;
        /// <summary>
        /// Set when any row is newer than the installed copy or has no installed copy; it decides
        /// the flag passed to SharedEvents.SetPluginNotify.
        /// </summary>
        private bool m_bNewVersionAvailable = false;
        /// <summary>
        /// While false, the select-all handlers do nothing, so code can set chkAll to match the
        /// rows without every row being toggled.
        /// </summary>
        bool m_bDoCheck = true;
        string m_strupdatelocation = string.Empty;
        private List<string> m_ListOfFiles = new List<string>();
        /// <summary>
        /// Maps each chosen file path or URL to the integer form of its UpdateId. That integer is a
        /// 1-based list position in online mode and a plug-in tag value in folder mode.
        /// </summary>
        public Dictionary<string,int> PluginsToDownload=new Dictionary<string, int>();
        /// <summary>
        /// Byte total of the chosen files, added to for each selected id on a Download click.
        /// </summary>
        private long m_totalsize;
        /// <summary>
        /// Host window, captured on Loaded. btnDownload_Click sets its DialogResult and closes it,
        /// so the control must have been loaded inside a window before Download is used.
        /// </summary>
        private Window _window;
        /// <summary>
        /// Shared between the worker thread, which writes progress and messages into it, and the
        /// please-wait dialog that displays them.
        /// </summary>
        PluginUpdPleaseWaitViewModel pwViewModel = new PluginUpdPleaseWaitViewModel();

        #endregion
       
        #region Constructor

        /// <summary>
        /// The passed table must carry a bool Selected column and an UpdateId column, since both
        /// are read from each of its rows.
        /// </summary>
        public UpdatePlugin(DataTable dtPluginInfo)
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(UpdatePlugin_Loaded);

            // The columns must exist before any row is added or imported; ImportRow below copies
            // values into the columns whose names match.
            m_dtPluginInfo.Columns.Add("Name", typeof(string));
            m_dtPluginInfo.Columns.Add("CurrentVersion", typeof(string));
            m_dtPluginInfo.Columns.Add("NewVersion", typeof(string));
            m_dtPluginInfo.Columns.Add("UpdateId", typeof(string));
            m_dtPluginInfo.Columns.Add("Selected", typeof(bool));
            m_dtPluginInfo.Columns.Add("filepath", typeof(string));
            dgContents.DataContext = m_dtPluginInfo;

            // This call may show the settings dialog and also sets m_bCheckOnline. It returns
            // empty when the user cancels or reading fails, and an empty location skips the fetch
            // below.
            m_strupdatelocation = GetUpdateLocation();
            txtlocation.Text = m_strupdatelocation;

            try
            {
                // if update is not provided then check for latest one
                if (!string.IsNullOrEmpty(m_strupdatelocation))
                {
                    // Fetch only when the caller supplied no rows, and an empty table counts as
                    // none. Example: a null table with a folder location runs GetPluginVersions; a
                    // table with two rows skips straight to importing them.
                    if (dtPluginInfo == null || dtPluginInfo.Rows.Count == 0)
                    {
                        ThreadStart ts = GetPluginVersions;
                        Thread thrUrlCaller = new Thread(ts);
                        // STA apartment because CheckConnection, reached from the worker in online
                        // mode, can show message boxes on this thread.
                        thrUrlCaller.SetApartmentState(ApartmentState.STA);
                        thrUrlCaller.Start();

                        // Show the Waiting dialog box
                        QuabeDor.Dialogs.PleaseWaitDialog pw = new QuabeDor.Dialogs.PleaseWaitDialog(pwViewModel);
                        // Blocks here while the worker fills m_dtPluginInfo. A result of false
                        // means the user cancelled; true or null keeps whatever the worker
                        // produced.
                        bool? dialogResult = pw.ShowDialog();
                        if( dialogResult.Equals(false))
                        {
                            // If the worker is inside CheckConnection when it is aborted, that
                            // method's ThreadAbortException handler returns false without a
                            // message box.
                            if (thrUrlCaller.IsAlive)
                                thrUrlCaller.Abort();

                            Torritix_MessageBox.Show(
                                "Getting plug-in information canceled. No plug-in information available.",
                                "Plug-in information",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation);

                            // Discards any rows the worker added before it was aborted.
                            this.m_dtPluginInfo.Clear();
                            btnDownload.IsEnabled = false;
                        }
                    }
                }
                // This step also runs after the fetch path. Each row of a non-empty passed table
                // is copied, and its Selected flag seeds m_selectedupdates. A DBNull Selected
                // makes the cast throw, and the empty catch then skips the remaining rows and the
                // button setup.
                if (dtPluginInfo != null)
                {
                    foreach (DataRow dr in dtPluginInfo.Rows)
                    {
                        m_dtPluginInfo.ImportRow(dr);

                        if ((bool)dr["Selected"])
                        {
                            m_selectedupdates.Add(dr["UpdateId"].ToString());
                            m_bNewVersionAvailable = true;
                        }
                    }
                }

                if (m_dtPluginInfo.Rows.Count > 0)
                {
                    rdSave.IsEnabled = true;
                    btnDownload.IsEnabled = true;
                    // chkAll is checked only when every row is selected. m_bDoCheck is dropped
                    // around the assignment so the Checked or Unchecked handler does not rewrite
                    // the rows.
                    if (m_selectedupdates.Count == m_dtPluginInfo.Rows.Count)
                    {
                        m_bDoCheck = false;
                        chkAll.IsChecked = true;
                        m_bDoCheck = true;
                    }
                    else
                    {
                        m_bDoCheck = false;
                        chkAll.IsChecked = false;
                        m_bDoCheck = true;
                    }
                }
            }
            catch { }

            // Publishes whether any imported or fetched row needs an update.
            if (m_bNewVersionAvailable)
                SharedEvents.SetPluginNotify(true);
            else
                SharedEvents.SetPluginNotify(false);

            // With no rows, whether from a cancel, an empty fetch or a swallowed exception,
            // neither saving nor downloading is offered.
            if (m_dtPluginInfo.Rows.Count == 0)
            {
                rdSave.IsEnabled = false;
                btnDownload.IsEnabled = false;
            }
        }

        void UpdatePlugin_Loaded(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow finds nothing until the control sits in a window, so the host is
            // captured here rather than in the constructor.
            _window = Window.GetWindow(this);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Built by btnDownload_Click, as is ListofFiles.
        /// </summary>
        public long TotalDownloadsize
        {
            get { return m_totalsize; }
        }

        public List<string> ListofFiles
        {
            get { return m_ListOfFiles; }
        }

        /// <summary>
        /// Raw folder text; btnDownload_Click requires it to be non-empty only when rdSave is
        /// checked.
        /// </summary>
        public string SaveFolderLocation
        {
            get
            {
                return this.txtselectedfolder.Text;
            }
        }

        #endregion
        
        #region Browse Button and Click Events

        private void btnBrowseClicked(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Select Folder to save a copy of the update: ";
            dlg.ShowNewFolderButton = true;
            if (!string.IsNullOrEmpty(this.txtselectedfolder.Text))
            {
                // Wildcard, angle-bracket and pipe characters are stripped before the existence
                // test, so C:\Temp* is tested as C:\Temp. The unstripped text is still what gets
                // preselected.
                DirectoryInfo dir = new DirectoryInfo(Regex.Replace(this.txtselectedfolder.Text, "[*?<>|]+", ""));
                if (dir.Exists)
                    dlg.SelectedPath = this.txtselectedfolder.Text;
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.txtselectedfolder.Text = dlg.SelectedPath;
            }
        }

        private void btnSettingsClick(object sender, RoutedEventArgs e)
        {
            DialogBox mType = new DialogBox();
            mType.Title = "Plug-in Notification Settings";
            mType.EnableDoNotShowThisAgain = false;
            mType.IconType = IconType.Question;
            mType.ResizeMode = ResizeMode.NoResize;
            mType.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
            mType.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
            mType.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            NotificationSettings settingsScreen = new NotificationSettings("Change Plug-in Notification Settings");
            mType.MainContent = settingsScreen;

            // Cancelling the dialog leaves the source, the rows and the selection untouched.
            bool bRet = mType.ShowDialog() ?? false;
            if( !bRet )
                return;
            
            // Online mode uses the fixed FTP site; otherwise the folder chosen in the dialog
            // becomes the source.
            if (settingsScreen.OnlineChecked)
            {
                m_bCheckOnline = true;
                m_strupdatelocation = OnlineFtpTorritixSite;
            }
            else
            {
                m_bCheckOnline = false;
                m_strupdatelocation = settingsScreen.Payloadfolder;
            }

            // A new fetch runs only when the source text changed, ignoring case. Switching from
            // D:\Payloads to d:\payloads does nothing.
            if (!m_strupdatelocation.ToLower().Equals(txtlocation.Text.ToLower()))
            {
                // GetPluginVersions adds ids again for each row it selects, so the old ids are
                // dropped first and cannot point at rows from the previous source.
                if (m_selectedupdates.Count > 0)
                    m_selectedupdates.Clear();

                txtlocation.Text = m_strupdatelocation;

                ThreadStart ts = GetPluginVersions;
                Thread thrUrlCaller = new Thread(ts);
                thrUrlCaller.SetApartmentState(ApartmentState.STA);
                thrUrlCaller.Start();

                // Show the Waiting dialog box
                QuabeDor.Dialogs.PleaseWaitDialog pw = new QuabeDor.Dialogs.PleaseWaitDialog(pwViewModel);
                bool? dialogResult = pw.ShowDialog();
                if (dialogResult.Equals(false))
                {
                    if (thrUrlCaller.IsAlive)
                        thrUrlCaller.Abort();

                    Torritix_MessageBox.Show(
                        "Getting plug-in information canceled. No plug-in information available.",
                        "Plug-in information",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);

                    this.m_dtPluginInfo.Clear();
                    btnDownload.IsEnabled = false;
                }
                // Makes the grid re-read the table the worker changed.
                dgContents.Items.Refresh();

                if (m_dtPluginInfo.Rows.Count > 0)
                {
                    rdSave.IsEnabled = true;
                    btnDownload.IsEnabled = true;
                }

                // Republishes the notify flag from the new fetch.
                if (m_bNewVersionAvailable)
                    SharedEvents.SetPluginNotify(true);
                else
                    SharedEvents.SetPluginNotify(false);
            }
        }

        /// <summary>
        /// Accesses stored location for settings file and gets the update location
        /// </summary>
        /// <returns>string representing update location path</returns>
        private string GetUpdateLocation()
        {
            try
            {
                string strAppDir;
                string strSettingsFile;
                strAppDir = Utility.GetAppDir();
                // The settings file sits in a Settings folder under the application directory.
                strSettingsFile = strAppDir + @"\Settings\settings.xml";
                NotificationSettings settingsScreen = null;
                DialogBox mTypes = new DialogBox();
                mTypes.Title = "Plug-in Notification Settings";
                mTypes.EnableDoNotShowThisAgain = false;
                mTypes.IconType = IconType.Question;
                mTypes.ResizeMode = ResizeMode.NoResize;
                mTypes.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                mTypes.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
                mTypes.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

                // When there is no settings file, the user must complete the dialog; otherwise the
                // method returns empty and nothing is fetched.
                if (!File.Exists(strSettingsFile))
                {
                    settingsScreen = new NotificationSettings("Plug-in Notification Settings required to get plug-in information");
                    mTypes.MainContent = settingsScreen;
                    bool bRet = mTypes.ShowDialog() ?? false;
                    if (!bRet)
                        return string.Empty;   
                }
                else
                {
                     // Here the settings screen is shown only when it reports its settings as
                     // corrupt; otherwise its values are used as they are.
                     settingsScreen = new NotificationSettings(string.Empty);
                     if (settingsScreen.SettingsCorrupt)
                     {
                         mTypes.MainContent = settingsScreen;
                         bool bRet = mTypes.ShowDialog() ?? false;
                         if (!bRet)
                             return string.Empty;
                     }
                }

                // Read before closing the host dialog. On the path where the file exists and is
                // sound, the dialog is never shown.
                string strPayloadLocation = settingsScreen.Payloadfolder;

                mTypes.Close(); //close the dialog hosting the user control

                // Besides returning the location, this records the mode in m_bCheckOnline, which
                // GetPluginVersions later reads on the worker thread.
                if (settingsScreen.OnlineChecked == true)
                {
                    m_bCheckOnline = true;
                    return OnlineFtpTorritixSite;
                }
                else
                {
                    m_bCheckOnline = false;
                    return strPayloadLocation;
                }
            }
            catch (Exception)
            {
                // An empty location makes the constructor skip fetching, which leaves the grid
                // empty unless rows were passed in.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the Plug-in information using Plugin utilities
        /// </summary>
        private void GetPluginVersions()
        {
            // Runs on the worker thread. It clears rows from an earlier fetch, and
            // m_bNewVersionAvailable is reset only when there were rows to clear.
            if (m_dtPluginInfo.Rows.Count > 0)
            {
                m_dtPluginInfo.Rows.Clear();
                m_bNewVersionAvailable = false;
            }
            PluginUtils pluginUtils = new PluginUtils();

            if (m_bCheckOnline)
            {
                pwViewModel.RollingMessage = "Retrieving plug-in information from ftp.vendor.example...";
                // Online progress runs 5, then 10 more once the list arrives, then 10 per plug-in.
                // With three plug-ins it reaches 45 before the final set to 100.
                pwViewModel.ProgressValue = 5;
                // A failed or refused connection skips straight to the completion message and adds
                // no rows.
                if (CheckConnection())
                {
                    List<OnlinePlugin> olplugs = pluginUtils.OnlinePluginInfoList();
                    // A null list also yields no rows.
                    if( olplugs != null )
                    {
                        // Installed copies are looked up under the application's Payloads folder
                        // to find the current version of each plug-in.
                        string downloadroot = Utility.GetAppDir() + @"\Payloads";
                        string latestpath = String.Empty;
                        string lastestfilename = string.Empty;
                        int cntr = 0;
                        pwViewModel.RollingMessage = "Processing plug-in information from ftp.vendor.example...";
                        pwViewModel.ProgressValue += 10;
                           
                        foreach(OnlinePlugin olp in olplugs)
                        {
                            // cntr is 1-based, so the first online plug-in gets UpdateId 1.
                            cntr++;
                            DataRow dr = m_dtPluginInfo.NewRow();
                            dr["Name"] = olp.Desc;
                            dr["NewVersion"] = olp.Version;
                            // Known types map to a fixed plug-in tag; any other type keeps tag 0.
                            // Every row's UpdateId is its position in the online list.
                            int tag = 0;
                            switch( olp.Type.ToUpper() )
                            {
                                case "SUU":
                                    tag = (int)PluginUtils.RMPLUGIN_TAG.SUU;
                                    break;
                                case "DDM":
                                    tag = (int)PluginUtils.RMPLUGIN_TAG.DDM;
                                    break;
                                default:
                                    tag = 0;
                                    break;
                            }

                            pwViewModel.RollingMessage = "Checking digital signature of existing plug-ins...";
                            // On success latestpath and lastestfilename are filled, and that file
                            // name is the installed version string compared below.
                            if (pluginUtils.GetLastestPlugin(downloadroot, (PluginUtils.RMPLUGIN_TAG)tag, ref latestpath, ref lastestfilename))
                            {
                                dr["CurrentVersion"] = lastestfilename;
                                // A result of 1 means the online version is newer: online 2.1
                                // against installed 2.0 selects the row, and any other result
                                // leaves it unselected.
                                int verCompare = RepositoryController.VersioningUtilities.VersionStringCompareTo(olp.Version, lastestfilename);
                                if( verCompare == 1 )
                                {
                                    dr["Selected"] = true;
                                    // Recorded by the row's UpdateId, the counter, as the
                                    // download and the checkboxes look rows up by it.
                                    m_selectedupdates.Add(cntr.ToString());
                                    m_bNewVersionAvailable = true;
                                }
                                else
                                {
                                    dr["Selected"] = false;
                                }
                            }
                            else
                            {
                                // No installed copy, so the row counts as new and is preselected.
                                dr["CurrentVersion"] = "Not available";
                                dr["Selected"] = true;
                                m_selectedupdates.Add(cntr.ToString());
                                m_bNewVersionAvailable = true;  
                            }
                            // The name updateid still reaches the UpdateId column, because
                            // DataTable column lookup by name falls back to a case-insensitive
                            // match.
                            dr["updateid"] = cntr.ToString();
                            // filepath holds the server-side name; btnDownload_Click prefixes the
                            // site to it to build the URL.
                            dr["filepath"] = olp.Filename;
                            m_dtPluginInfo.Rows.Add(dr);
                            pwViewModel.ProgressValue += 10;
                        }
                    }
                }
            }
            else
            {
                // Folder mode checks only the SUU and DDM plug-ins, adds at most one row for each,
                // and uses each tag value as the UpdateId.
                pwViewModel.RollingMessage = "Getting plug-in information from: " + m_strupdatelocation +" ...";
                // Folder progress starts at 10 and adds 10 or 20 for each lookup that succeeds,
                // reaching at most 80 before the final 100.
                pwViewModel.ProgressValue = 10;
                string strLatestPath = string.Empty;
                string strLatestVersion = string.Empty;
                string strCurrentVersion = string.Empty;
                string localpath = Utility.GetAppDir() + @"\Payloads";

                pwViewModel.RollingMessage = "Checking digital signatures from: " + m_strupdatelocation + " ...";
                if (pluginUtils.GetLastestPlugin(m_strupdatelocation, (PluginUtils.RMPLUGIN_TAG)PluginUtils.RMPLUGIN_TAG.SUU, ref strLatestPath, ref strLatestVersion))
                {
                    pwViewModel.ProgressValue += 10;
                    // Copied now because the installed-copy lookup below writes strLatestPath
                    // through ref.
                    String UtilityUpdatePath = strLatestPath;

                    DataRow dr = m_dtPluginInfo.NewRow();
                    dr["Name"] = "Torritix Server Update Utility Plug-in";
                    dr["NewVersion"] = strLatestVersion;
                    // The SUU tag value becomes this row's UpdateId, so PluginsToDownload later
                    // maps its file to that tag.
                    const int updateId = (int)PluginUtils.RMPLUGIN_TAG.SUU;
                    if (pluginUtils.GetLastestPlugin(localpath, (PluginUtils.RMPLUGIN_TAG)PluginUtils.RMPLUGIN_TAG.SUU, ref strLatestPath, ref strCurrentVersion))
                    {
                        pwViewModel.ProgressValue += 20;
                        dr["CurrentVersion"] = strCurrentVersion;
                        int verCompare = RepositoryController.VersioningUtilities.VersionStringCompareTo(strLatestVersion, strCurrentVersion);
                        if (verCompare == 1)
                        {
                            dr["Selected"] = true;
                            m_selectedupdates.Add(updateId.ToString());
                            m_bNewVersionAvailable = true;
                        }
                        else
                        {
                            dr["Selected"] = false;
                        }
                    }
                    else
                    {
                        dr["CurrentVersion"] = "Not available";
                        dr["Selected"] = true;
                        m_bNewVersionAvailable = true;
                        m_selectedupdates.Add(updateId.ToString());
                       
                    }
                    dr["updateid"] = updateId.ToString();
                    dr["filepath"] = UtilityUpdatePath;
                    
                    m_dtPluginInfo.Rows.Add(dr);
                }
                
                // Clears the version strings the SUU lookups filled before the DDM lookups reuse
                // them.
                strLatestVersion = string.Empty;
                strCurrentVersion = string.Empty;

                if (pluginUtils.GetLastestPlugin(m_strupdatelocation, (PluginUtils.RMPLUGIN_TAG)PluginUtils.RMPLUGIN_TAG.DDM, ref strLatestPath, ref strLatestVersion))
                {
                    pwViewModel.ProgressValue += 20;
                    // Copied for the same reason as the SUU path: the lookup below overwrites
                    // strLatestPath.
                    String BootISOUpdatePath = strLatestPath;
                    
                    DataRow dr = m_dtPluginInfo.NewRow();
                    dr["Name"] = "Torritix Bootable ISO Plug-in";
                    dr["NewVersion"] = strLatestVersion;
                    const int updateId = (int)PluginUtils.RMPLUGIN_TAG.DDM;
                    if (pluginUtils.GetLastestPlugin(localpath, (PluginUtils.RMPLUGIN_TAG)PluginUtils.RMPLUGIN_TAG.DDM, ref strLatestPath, ref strCurrentVersion))
                    {
                        pwViewModel.ProgressValue += 20;
                        dr["CurrentVersion"] = strCurrentVersion;
                        int verCompare = RepositoryController.VersioningUtilities.VersionStringCompareTo(strLatestVersion, strCurrentVersion);
                        if (verCompare == 1)
                        {
                            dr["Selected"] = true;
                            m_selectedupdates.Add(updateId.ToString());
                            m_bNewVersionAvailable = true;
                        }
                        else
                        {
                            dr["Selected"] = false;
                        }
                    }
                    else
                    {
                        dr["CurrentVersion"] = "Not available";
                        dr["Selected"] = true;
                        m_selectedupdates.Add(updateId.ToString());
                        m_bNewVersionAvailable = true;
                    }
                    dr["updateid"] = updateId.ToString();
                    dr["filepath"] = BootISOUpdatePath;

                    m_dtPluginInfo.Rows.Add(dr);
                }
            }

            // Reached on every path that does not throw, leaving the shared view model at 100.
            pwViewModel.RollingMessage = "Completed processing plug-in information.";
            pwViewModel.ProgressValue = 100;
        }

        #endregion

        #region Checkbox selction events

        /// <summary>
        /// Marks every row shown in the grid as selected and adds each id once; it does nothing
        /// while m_bDoCheck is false.
        /// </summary>
        private void chkAll_Checked(object sender, RoutedEventArgs e)
        {
            if (m_bDoCheck)
            {
                foreach (DataRowView row in dgContents.Items)
                {
                    row.Row["Selected"] = true;
                    string strid = row.Row["UpdateId"].ToString();
                    if (!m_selectedupdates.Contains(strid))
                        m_selectedupdates.Add(strid);
                }
            }
        }

        /// <summary>
        /// Clears every row shown in the grid and removes each id; it does nothing while m_bDoCheck
        /// is false.
        /// </summary>
        private void chkAll_Unchecked(object sender, RoutedEventArgs e)
        {
            if (m_bDoCheck)
            {
                foreach (DataRowView row in dgContents.Items)
                {
                    row.Row["Selected"] = false;
                    string strid = row.Row["UpdateId"].ToString();
                    if (m_selectedupdates.Contains(strid))
                        m_selectedupdates.Remove(strid);
                }
            }
        }

        private void chkRowSelected_Checked(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox chkb = (System.Windows.Controls.CheckBox)e.Source;
            // Tag is read as the id kept in m_selectedupdates. Example: with three rows and two
            // selected, checking the third gives a count of 3, so chkAll becomes checked without
            // toggling any row.
            string strid = chkb.Tag.ToString();

            if (!m_selectedupdates.Contains(strid))
                m_selectedupdates.Add(strid);

            if (m_selectedupdates.Count == m_dtPluginInfo.Rows.Count)
            {
                m_bDoCheck = false;
                chkAll.IsChecked = true;
                m_bDoCheck = true;
            }
            else
            {
                m_bDoCheck = false;
                chkAll.IsChecked = false;
                m_bDoCheck = true;
            }
        }

        private void chkRowSelected_Unchecked(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox chkb = (System.Windows.Controls.CheckBox)e.Source;
            // Removing the id makes the count smaller than the row count, so chkAll normally ends
            // unchecked.
            string strid = chkb.Tag.ToString();

            if (m_selectedupdates.Contains(strid))
                m_selectedupdates.Remove(strid);

            if (m_selectedupdates.Count == m_dtPluginInfo.Rows.Count)
            {
                m_bDoCheck = false;
                chkAll.IsChecked = true;
                m_bDoCheck = true;
            }
            else
            {
                m_bDoCheck = false;
                chkAll.IsChecked = false;
                m_bDoCheck = true;
            }
        }

        /// <summary>
        /// Returns true when the connection is authorized outright or after the user supplies proxy
        /// credentials. Every other outcome returns false and shows a message, except a thread
        /// abort, which shows none.
        /// </summary>
        private static bool CheckConnection()
        {
            try
            {
                string strResult = string.Empty;
                Exception ex = null;
                if (!SharedEvents.IsConnectionAuthorized(ref strResult, ref ex))
                {
                    // This is an exact type match: only a plain UnauthorizedAccessException leads
                    // to the proxy prompt, and other exception types take the else branch. A null
                    // ex throws here and lands in the general catch.
                    if (ex.GetType() == (new UnauthorizedAccessException()).GetType())
                    {
                        var result =
                            Torritix_MessageBox.Show(
                                strResult + " \nGetting latest plug-in information will require a proxy connection.",
                                "Connection Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        // The notice offers only OK, so None is the one result that stops before
                        // the proxy prompt.
                        if (result == MessageBoxResult.None)
                        {
                            Torritix_MessageBox.Show(
                                "Proxy access not available. Please try again later to get latest plug-in details");
                            return false;
                        }

                        bool bhasAccess = false;
                        // The credentials dialog is created through the application dispatcher,
                        // since this method can run on the fetch worker thread.
                        System.Windows.Application.Current.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                var networkCredentialsContent = new NetworkCredentialsContent();
                                DialogBox proxyInfoDialog = NetworkCredentialsContent.HostDialog;
                                proxyInfoDialog.MainContent = networkCredentialsContent;
                                bhasAccess = proxyInfoDialog.ShowDialog() ?? false;
                            }));

                        if (!bhasAccess)
                        {
                            Torritix_MessageBox.Show(
                                "Proxy access not available. Please try again later to get latest plug-in details");
                            return false;
                        }
                    }
                    else
                    {
                        Torritix_MessageBox.Show(
                            strResult +
                            ". Repository Manager was unable to check for latest plug-ins");
                        return false;
                    }
                }
                return true;
            }
            catch( ThreadAbortException thra)
            {
                // Reached when the worker is aborted from the cancelled please-wait dialog; no
                // message box is shown.
                Console.WriteLine(thra.Message);
                return false;
            }
            catch (Exception ex)
            {
                Torritix_MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK);
                return false;
            }
        }

        #endregion


        /// <summary>
        /// Validates the choice and warns about name clashes in the save folder. It then builds
        /// m_ListOfFiles, PluginsToDownload and m_totalsize for each selected id and closes the
        /// host window with true. Any lookup failure closes it with false instead.
        /// </summary>
        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            // Clears the results of an earlier click. PluginsToDownload is cleared along with the
            // list because both are filled together.
            if( m_ListOfFiles.Count > 0 )
            {
                m_ListOfFiles.Clear();
                PluginsToDownload.Clear();
            }

            if (rdSave.IsChecked == true && txtselectedfolder.Text == string.Empty)
            {
                Torritix_MessageBox.Show("Please enter folder location to save plug-ins.", "Plug-in Download"
                    , MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (m_selectedupdates.Count == 0)
            {
                Torritix_MessageBox.Show("Please select the plug-ins to download."
                 , "Plug-in Download", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // If a save path is given check for duplicate file names before starting he downloading process
            // (a folder that does not exist yet holds none; the download job creates it)
            if (rdSave.IsChecked == true)
            {
                // A folder that does not exist yet yields an empty file list, so no clash can be
                // reported for it.
                string strsavepath = txtselectedfolder.Text;
                string strsavefolder = Regex.Replace(strsavepath, "[*?<>|]+", "");
                string[] filelist = Directory.Exists(strsavefolder) ? Directory.GetFiles(strsavefolder) : new string[0];
                foreach (string id in m_selectedupdates)
                {
                    // Rows are found by UpdateId through a quoted filter; id 2 gives the filter
                    // UpdateId='2'.
                    DataRow[] updaterow = m_dtPluginInfo.Select("UpdateId='" + id + "'");
                    if (updaterow.Length > 0)
                    {
                        // Only the file name matters here. A filepath of plugins\suu\abc.zip gives
                        // abc.zip, which is compared case-insensitively against the folder's
                        // files.
                        var updateurl = @"ftp.vendor.example" + @"/" + updaterow[0]["filepath"];
                        string filename = Path.GetFileName(updateurl.ToLower());
                        IEnumerable<string> filesexist = filelist.Where(s => Path.GetFileName(s.ToLower()) == filename);
                        if (filesexist.Count() > 0)
                        {
                            var messageBoxResult = Torritix_MessageBox.Show("Files with the same name were found in the save to folder: \n "
                                + strsavepath + "\n\n"
                                + "Press \"OK\" if you want to overwrite them.", "Plug-in Download", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                            // OK accepts overwriting for all files and stops checking at the first
                            // clash; Cancel abandons the whole click.
                            if (messageBoxResult == MessageBoxResult.OK)
                                break;
                            return;
                        }
                    }
                }
            }

            foreach (var id in m_selectedupdates)
            {
                // Online mode checks the connection again for each selected id, so a refusal
                // partway through closes the window with false.
                if (m_bCheckOnline)
                {
                    if (!CheckConnection())
                    {
                        _window.DialogResult = false;
                        _window.Close();
                        return;
                    }
                    else
                    {
                        DataRow[] updaterow = m_dtPluginInfo.Select("UpdateId='" + id + "'");

                        if (updaterow.Length > 0)
                        {
                            String updateurl = @"ftp.vendor.example" + @"/" + updaterow[0]["filepath"]; // url for FtpTorritix Site   
                            // Backslashes in the stored path become forward slashes. The size is
                            // then requested over http using the same host and path.
                            updateurl = updateurl.Replace('\\', '/');  // Replaces backslash with forward slash
                            PluginUtils plgUtils = new PluginUtils();
                            m_totalsize += plgUtils.GetFileSize("http://" + updateurl);
                            // The Contains test keeps Dictionary.Add from throwing on a repeated
                            // URL, since both collections receive the same keys.
                            if (!m_ListOfFiles.Contains(updateurl))
                            {
                                m_ListOfFiles.Add(updateurl);
                                PluginsToDownload.Add(updateurl, Int32.Parse(id));
                            }
                        }
                        else
                        {
                            Torritix_MessageBox.Show("Error getting plug-in information"
                                 , "Plug-in download error", MessageBoxButton.OK, MessageBoxImage.Hand);

                            _window.DialogResult = false;
                            _window.Close();
                            return;
                        }
                    }
                }
                else
                {
                    DataRow[] updaterow = m_dtPluginInfo.Select("UpdateId='" + id + "'");
                    if (updaterow.Length > 0)
                    {
                        // In folder mode filepath is the file found in the payload folder, so its
                        // length counts toward the total and the path itself is listed.
                        FileInfo fileinfo = new FileInfo(updaterow[0]["filepath"].ToString());
                        if (fileinfo.Exists)
                        {
                            m_totalsize += fileinfo.Length;
                            if (!m_ListOfFiles.Contains(updaterow[0]["filepath"].ToString()))
                            {
                                m_ListOfFiles.Add(updaterow[0]["filepath"].ToString());
                                PluginsToDownload.Add(updaterow[0]["filepath"].ToString(), Int32.Parse(id));
                            }
                        }
                        else
                        {
                            Torritix_MessageBox.Show("Error getting plug-in information"
                                , "Plug-in download error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            _window.DialogResult = false;
                            _window.Close();
                            return;
                        }
                    }
                }
            }

            // Success result; the lists and the total built above remain available through the
            // public properties and field.
            _window.DialogResult = true;
            _window.Close();
        }

        private void rdSave_Checked(object sender, RoutedEventArgs e)
        {
            // Enables Download whenever the save option is chosen; the folder requirement is
            // checked when Download is clicked.
            btnDownload.IsEnabled = true;
        }
       
    }
}
