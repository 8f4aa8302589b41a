/*
 * Checks for and installs application updates. It detects other running instances through named
 * mutexes, reads the installed version from Windows Installer by upgrade code, and parses a
 * version XML for the supported version, release notes, release date and installer location. That
 * XML comes from a configured path or from a downloaded cab. Results live in static fields, so all
 * instances share them and the properties return whatever the last CheckRmVersionSupported call
 * stored. A small XML settings file records whether the update check should run again. The
 * Singleton class holds the flag that decides which mutexes the instance check opens.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Net;
using System.Xml;
using System.IO;
using System.Net.NetworkInformation;
using ControlLibrary.Controls.Dialog;
using System.Security.Cryptography;
using System.Configuration;
using RepositoryManager.Utilities;
using ObteRel;
using PluginPayload;
using Utilities.BRIVOVO;
using DownloadManager;

namespace RMLibrary
{
    /// <summary>
    /// Every field the properties expose is static, so creating a second installer object does not
    /// reset any result.
    /// </summary>
    public class RepositoryManagerInstaller : IRepositoryManagerInstaller
    {
        /// <summary>
        /// Path of a Payloads folder under the application directory, built once when the object is
        /// created.
        /// </summary>
        string m_strPayloadfolder = RepositoryManager.Utilities.Utility.GetAppDir() + @"\Payloads";
        #region DLLImports

        /// <summary>
        /// Unicode Windows Installer query. On input, len gives the buffer size in characters; the
        /// call writes the requested product property into valueBuf.
        /// </summary>
        [DllImport(@"msi.dll", CharSet = CharSet.Unicode)]
        private static extern Int32 MsiGetProductInfo(string product, string property, [Out] StringBuilder valueBuf, ref Int32 len);

        /// <summary>
        /// Enumerates the product codes that share an upgrade code, one per index, writing the code
        /// into the supplied buffer.
        /// </summary>
        [DllImport(@"msi.dll", CharSet = CharSet.Unicode)]
        private static extern int MsiEnumRelatedProducts(string upgradecode, int dwReserved, int iProductIndex, StringBuilder productIndex);

        #endregion

        #region constantValue
        /// <summary>
        /// Upgrade code passed to MsiEnumRelatedProducts to locate the installed product, whatever
        /// its product code or version.
        /// </summary>
        private const string msiUpgradeCode = "{0B79A01E-260F-4298-B928-80C335EB9BC3}";
        /// <summary>
        /// Value an Application element's first attribute (named Uid) must hold before that
        /// element's Version, ReleaseNotes, FileLocation and ReleaseDate are used.
        /// </summary>
        private const string rmConstantId = "79B7E141-1805-4596-A82B-9F3300E0E2E3";//this is the default constant id of application attribute given in the version file for RepositoryManager
        #endregion

        #region private fields
        /// <summary>
        /// Path handed to the downloader. Its file name part also names the downloaded cab in the
        /// temporary folder.
        /// </summary>
        private const string m_strFtpVersionCabPath = @"ftp.vendor.example/sysman/LORMETOVersion.cab";
        private static string m_releaseNotes = string.Empty;
        /// <summary>
        /// Settings XML under the application directory. It holds /UpdateSettings/CheckUpdate with
        /// a value attribute of True or False.
        /// </summary>
        private static string m_userSettingFileLocation = RepositoryManager.Utilities.Utility.GetAppDir() + @"\Settings\settings.xml";
        /// <summary>
        /// Set only through SupportedVersion and InstalledVersion, so these hold whatever the
        /// caller last assigned.
        /// </summary>
        public static String m_supportedRMVersion;
        public static String m_installedRMVersion;
        public static String m_releaseDate;
        public static Boolean UpdateNeeded;
        /// <summary>
        /// Set by CheckRmVersionSupported from FileLocation, or to a single space when the version
        /// file is not on the server.
        /// </summary>
        public static string m_msiLocation;
        public static long m_msiFileSize = 0;
        /// <summary>
        /// Written by GetCheckSum as a side effect as well as returned.
        /// </summary>
        static string checkSumString = string.Empty;
        #endregion        

        /// <summary>
        /// This method checks if any instance of RM is running before the current is intialized
        /// </summary>
        /// <returns></returns>
        public bool IfAnyRmInstanceRunning()
        {
            // Returns true when another instance holds a relevant named mutex. A new mutex means
            // no one else owns it, so it is released at once and false is returned.
            string mutexName = string.Empty;
            bool createdNew;
            Mutex _appMutex;

            if (Singleton.CalledFromWithIn)
            {
                // Inside the application, the check opens the mutex for the opposite mode. A
                // "client" process looks for a server-mode instance, and any other mode looks for
                // a client-mode one.
                if (RepositoryManager.Utilities.Utility.RMMode.ToLower() == "client")
                {
                    mutexName = "TorritixRepositoryManagerInServerMode";
                }
                else
                {
                    mutexName = "TorritixRepositoryManagerInClientMode";
                }

                // Case of the mode string is ignored through ToLower. createdNew is false when
                // some process already owns a mutex of this name.
                _appMutex = new Mutex(true, mutexName, out createdNew);
                if (createdNew)
                {
                    _appMutex.ReleaseMutex();
                    return false;
                }
            }
            else
            {
                // Outside the application both mode mutexes are tried in turn. False comes back
                // only when neither exists, so either mode running yields true.
                mutexName = "TorritixRepositoryManagerInServerMode";
                _appMutex = new Mutex(true, mutexName, out createdNew);
                if (createdNew)
                {
                    _appMutex.ReleaseMutex();
                    mutexName = "TorritixRepositoryManagerInClientMode";
                    _appMutex = new Mutex(true, mutexName, out createdNew);
                    if (createdNew)
                    {
                        _appMutex.ReleaseMutex();
                        return false;
                    }
                }

            }

            return true;
        }



        /// <summary>
        /// This method updates Right now setting file  with booelan values for re-check of installation on unsuccessful installation. 
        /// </summary>
        public void UpdateUserSettingForUpdate(bool isUpdatedNeeded)
        {
            XmlDocument xmlDoc = new XmlDocument();

            // Convert.ToString on a bool gives "True" or "False", the same form
            // ReadUpdateCheckFromUserSetting parses with Convert.ToBoolean.
            string strCheckUpdate = Convert.ToString(isUpdatedNeeded);
            try
            {
                //Check if file  exists
                if (File.Exists(m_userSettingFileLocation))
                {
                    //Load the settings xml file
                    xmlDoc.Load(m_userSettingFileLocation);

                    // The absolute XPath only matches when the root element is UpdateSettings.
                    XmlNode node = xmlDoc.DocumentElement.SelectSingleNode("/UpdateSettings/CheckUpdate");

                    if (node != null)
                    {
                        // Overwrites the node's first attribute, whatever its name, so the value
                        // attribute is assumed to come first.
                        node.Attributes[0].Value = strCheckUpdate;
                        xmlDoc.Save(m_userSettingFileLocation);
                    }
                    else
                    {
                        // The file exists but has no CheckUpdate node, so one is appended instead
                        // of rewriting the file.
                        CreateCheckUpdateInSettingFile(m_userSettingFileLocation, Convert.ToBoolean(strCheckUpdate));
                    }
                }
                else
                {
                    CreateSettingsFile(Convert.ToBoolean(strCheckUpdate));
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading or saving, such as malformed XML, replaces the whole
                // settings file with a fresh one holding just this value.
                CreateSettingsFile(Convert.ToBoolean(strCheckUpdate));
                RollingLog.RollingTrace.TraceError(ex.ToString());
            }
        }
        /// <summary>
        /// This method populates the Right Now Setting file with the new node - CheckUpdate and new attribute - value
        /// </summary>
        /// <param name="strSettingFile"></param>
        /// <param name="isCheckUpdate"></param>
        private void CreateCheckUpdateInSettingFile(string strSettingFile, Boolean isCheckUpdate)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(strSettingFile);
                // The new node is appended to the first UpdateSettings element. Errors here are
                // shown in a dialog instead of being passed to the caller.
                XmlNodeList checkUpdateNode = xmlDoc.GetElementsByTagName("UpdateSettings");
                XmlElement childNode = xmlDoc.CreateElement("CheckUpdate");
                childNode.SetAttribute("value", isCheckUpdate.ToString());
                checkUpdateNode[0].AppendChild(childNode);
                xmlDoc.Save(strSettingFile);
            }
            catch (System.Exception exi)
            {
                Torritix_MessageBox.Show("Error saving settings: " + exi.Message, "Settings Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// This method checks for the installed version of repository manager using MSI upgrade code
        /// </summary>
        /// <returns></returns>
        public string CheckRmInstalledVersion()
        {
            // Buffer of 20 characters for the version string. MsiGetProductInfo is told this size
            // through length.
            int length = 20;
            StringBuilder sb = new StringBuilder(length);
            StringBuilder m_rmProductGuid;
            m_rmProductGuid = GetProductCodeFromMsiUpgradeCode();
            // No related product was found, so "0" is returned as the installed version.
            if (m_rmProductGuid.Length == 0)
            {
                return string.Format("0");
            }
            else
            {
                int returnVal = MsiGetProductInfo(m_rmProductGuid.ToString(), "VersionString", sb, ref length);
                return (sb.ToString());
            }
        }

        /// <summary>
        /// This method gets the product code of repository manager using the MSI upgrade code 
        /// </summary>
        /// <returns></returns>
        private StringBuilder GetProductCodeFromMsiUpgradeCode()
        {
            // 39 characters fits a braced product code of 38 characters plus the terminator.
            StringBuilder prodCode = new StringBuilder(39);

            int langID = 512;
            StringBuilder langVarName = new StringBuilder(langID);

            int iIndex = 0;
            while (true)
            {
                // Walks indexes 0, 1, 2 and so on. It stops at the first index that fills the
                // buffer, or when the call returns a nonzero status, such as when the list runs
                // out, which leaves the buffer empty.
                int iResult = MsiEnumRelatedProducts(msiUpgradeCode, 0, iIndex, prodCode);

                if (prodCode.Length > 0)
                    break;
                else if (iResult != 0)
                {
                    RollingLog.RollingTrace.TraceError("Error checking for MSI product: " + iResult);
                    break;
                }

                iIndex++;
            }

            return prodCode;
        }

        /// <summary>
        /// This method checks if the version file exists on the server
        /// </summary>
        /// <returns></returns>
        private bool CheckVersionFileExistence()
        {
            try
            {
                // Probes the HTTP form of the version cab location with a HEAD request, using the
                // download manager's proxy and a 3 second timeout.
                var url = "http://ftp.vendor.example/sysman/LORMETOVersion.cab";
                var webRequestObject = System.Net.WebRequest.Create(url);
                webRequestObject.Proxy = DownloadManager.Proxy.WebProxy;
                webRequestObject.Method = "HEAD";
                webRequestObject.Timeout = 3000;
                using (var response = webRequestObject.GetResponse())
                {
                    if (response != null)
                    {
                        string redirectedUrl = response.ResponseUri.ToString();
                        long contentLenght;
                        // Counts as found only if no redirect happened (the final URI equals the
                        // requested one, ignoring case) and the server sent a numeric
                        // Content-Length. A missing file usually makes GetResponse throw, which
                        // ends in the catch and returns false.
                        if (url.ToLower() == redirectedUrl.ToLower() &&
                            long.TryParse(response.Headers.Get("Content-Length"), out contentLenght))
                        {
                            response.Close();
                            return true;
                        }

                    }
                }
                RollingLog.RollingTrace.TraceError("LORMETO Version file not found on server");
                return false;
            }
            catch (Exception e)
            {
                RollingLog.RollingTrace.TraceError("Exception checking for version file: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Download the version cab file and extract the version XML
        /// </summary>
        /// <returns> File path of the version XML</returns>
        private string OnlineVersionFile()
        {
            // Downloads the version cab into a fresh temporary folder. It returns the path of the
            // extracted XML, or an empty string when the download fails.
            TemporaryDirectory tmpDir = new TemporaryDirectory();
            Downloader downloader = new Downloader(new Secure());
            PluginUtils plUtils = new PluginUtils();
            string LORMETO_Folder = tmpDir.TempDirectoryString;
            string localFileName = System.IO.Path.GetFileName(m_strFtpVersionCabPath);
            string downloadedIniFilePath = LORMETO_Folder + System.IO.Path.DirectorySeparatorChar + localFileName;
            Token token = downloader.DownloadFile(m_strFtpVersionCabPath, LORMETO_Folder + System.IO.Path.DirectorySeparatorChar);
            string version_xml_file = string.Empty;
            if (token.Result == Result.Success)
            {
                FileInfo fileInfo = new FileInfo(downloadedIniFilePath);
                // When the downloaded file is missing or is not a cabinet, nothing is extracted,
                // and the empty path goes back to the caller, which treats it as a failure.
                if (fileInfo.Exists && plUtils.IsCabinetFile(downloadedIniFilePath))
                {
                    // extract it with BRIVOVO API
                    CabUtilities.ExtractCab(downloadedIniFilePath, tmpDir);
                    // First looks for the fixed XML name. If that is absent it falls back to the
                    // cab's base name plus .xml, and it throws FileNotFoundException when neither
                    // exists.
                    version_xml_file = string.Format(@"{0}\{1}", tmpDir.TempDirectoryString, "LORMETOVersion.xml");
                    FileInfo lormetoVersionXML = new FileInfo(version_xml_file);
                    if(!lormetoVersionXML.Exists)
                    {
                        version_xml_file = string.Format(@"{0}\{1}", tmpDir.TempDirectoryString, Path.GetFileNameWithoutExtension(fileInfo.FullName) + ".xml");
                        lormetoVersionXML = new FileInfo(version_xml_file);
                        if (!lormetoVersionXML.Exists)
                        {
                            RollingLog.RollingTrace.TraceError("RM version XML File Not Found In Cab");
                            throw new FileNotFoundException("RM version XML File Not Found In Cab", m_strFtpVersionCabPath);
                        }
                    }
                }
                return version_xml_file;
            }
            else
            {
                RollingLog.RollingTrace.TraceError("Failed to download RM version cab file");
                return string.Empty;
            }
        }
        /// <summary>
        /// This method checks for the version of repository manager in the version file in the source. It also reads the version file 
        /// and fetches values for supported version, download URL etc.
        /// </summary>
        /// <returns></returns>
        public string CheckRmVersionSupported(ref string error)
        {
            // Returns the supported version string. It also fills m_releaseNotes, m_msiLocation
            // and m_releaseDate, which the properties expose later.
            string supportedVersion = string.Empty;
            XmlDocument docVersion = new XmlDocument();

            try
            {
                // A local file named by the VersionFileLocation app setting takes priority. The
                // server copy is used only when the setting is empty or that file does not exist.
                string locationRmVersionFile = ConfigurationManager.AppSettings["VersionFileLocation"];
                if (string.IsNullOrEmpty(locationRmVersionFile) || !File.Exists(locationRmVersionFile))
                {
                    if (CheckVersionFileExistence())
                    {
                        locationRmVersionFile = OnlineVersionFile();
                        if (String.IsNullOrEmpty(locationRmVersionFile))
                        {
                            error = "Torritix Repository Manager Update could not complete successfully, please try again later";
                            // A single space, not an empty string, is returned when the download
                            // step fails, and error carries the message.
                            return " ";
                        }
                    }
                    else
                    {
                        // The server has no version file. Empty version, empty error and a
                        // one-space installer location tell the caller there is nothing to update.
                        RepositoryManagerInstaller.m_msiLocation = " ";
                        error = string.Empty;
                        return supportedVersion;
                    }
                }

                if (File.Exists(locationRmVersionFile)) //if the version given is correct
                {
                    docVersion.Load(locationRmVersionFile);
                    var nodeListApp = docVersion.GetElementsByTagName("Application");

                    if (nodeListApp.Count >= 1)
                    {
                        //loop through all application nodes
                        foreach (XmlNode node in nodeListApp)
                        {
                            if (node.ChildNodes.Count > 0)
                            {
                                // Only elements with child nodes are checked, and only their first
                                // attribute. A non-matching element sets error, but the loop
                                // continues, and the first matching element clears it and returns.
                                if (node.Attributes[0].Name == "Uid" && node.Attributes[0].Value == rmConstantId)
                                {
                                    XmlNode nodeApplicationVersion = node.SelectSingleNode("descendant::Version");
                                    XmlNode nodeApplicationReleaseNotes = node.SelectSingleNode("descendant::ReleaseNotes");
                                    XmlNode nodeMsiLocation = node.SelectSingleNode("descendant::FileLocation");
                                    XmlNode nodeReleaseDate = node.SelectSingleNode("descendant::ReleaseDate");

                                    // A matching element missing any of these children makes
                                    // InnerText throw a NullReferenceException, which the catch
                                    // below turns into an error result.
                                    m_releaseNotes = nodeApplicationReleaseNotes.InnerText;
                                    m_msiLocation = nodeMsiLocation.InnerText;
                                    m_releaseDate = nodeReleaseDate.InnerText;

                                    error = string.Empty;
                                    return nodeApplicationVersion.InnerText;
                                }
                                else
                                {
                                    error = "Torritix Repository Manager Update could not complete successfully, please try again later";
                                }
                            }
                        }
                    }
                    else
                    {
                        error = "Torritix Repository Manager Update could not complete successfully, please try again later";
                    }
                }
                else
                {
                    error = "Torritix Repository Manager Update could not complete successfully, please try again later";
                }
            }
            catch (Exception ex)
            {
                // On an exception the returned string carries the inner exception text, or else
                // the message, while error gets the outer message.
                supportedVersion = ex.InnerException != null ? ex.InnerException.ToString() : ex.Message;
                RollingLog.RollingTrace.TraceError(ex.ToString());
                error = ex.Message;
            }         
            return supportedVersion;
        }

        /// <summary>
        /// Hashes the file with SHA-1 and returns it as uppercase hex without separators. For
        /// example, bytes 0xAB 0x01 become "AB-01" from BitConverter and then "AB01".
        /// </summary>
        private string GetCheckSum(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                SHA1 sha = new SHA1CryptoServiceProvider();
                byte[] checkSum = sha.ComputeHash(stream);
                checkSumString = BitConverter.ToString(checkSum).Replace("-", string.Empty);
            }
            return checkSumString;
        }

        /// <summary>
        /// This method returns the release notes parsed from the version file
        /// </summary>
        public string ReadReleaseNotesfromVersionFile
        {
            get { return m_releaseNotes; }
        }


        /// <summary>
        /// This method returns the download URL parsed from the version file
        /// </summary>
        public string MsiLocation
        {
            get { return m_msiLocation; }
        }

        public long MsiSize
        {
            get { return m_msiFileSize; }
        }

        /// <summary>
        /// This method closes a running instance of Repository Manager
        /// </summary>
        /// <param name="ProcessId"></param>
        /// <returns></returns>
        public bool CloseARunningRM(string processId)
        {
            try
            {
                // Kills the given process id first. A non-numeric id makes Convert.ToInt32 throw,
                // which ends the method with false before any other process is touched.
                if (!string.IsNullOrEmpty(processId))
                {
                    Process rmProcess = Process.GetProcessById(Convert.ToInt32(processId));
                    rmProcess.Kill();
                }

                // Then kills every process named RepositoryManager, including the current process
                // when it runs under that name. The first failure stops the loop and returns
                // false.
                Process[] processlist = Process.GetProcessesByName("RepositoryManager");

                foreach (Process process in processlist)
                {
                    process.Kill();
                }
            }
            catch (Exception e)
            {
                RollingLog.RollingTrace.TraceError(e.ToString());
                return false;
            }
            return true;
        }



        /// <summary>
        /// This method shows true or false depending on if the update is  needed based on the comparison between supported version and installed version. 
        /// </summary>
        public bool isUpdateNeeded
        {
            get { return UpdateNeeded; }
            set { UpdateNeeded = value; }
        }

        /// <summary>
        /// This method returns the supported version defined in the version file.
        /// </summary>
        public string SupportedVersion
        {
            get { return m_supportedRMVersion; }
            set { m_supportedRMVersion = value; }
        }


        /// <summary>
        /// This method returns the installed version  of Repository Manager
        /// </summary>
        public string InstalledVersion
        {
            get { return m_installedRMVersion; }
            set { m_installedRMVersion = value; }
        }

        /// <summary>
        /// This method returns the release date of new version of Repository Manager available to be downloaded
        /// </summary>
        public string releaseDate
        {
            get { return m_releaseDate; }
            set { m_releaseDate = value; }
        }

        /// <summary>
        /// This method launches the downloaded new update
        /// </summary>
        /// <param name="msiLocation"></param>
        public void InstallRMUpdate(string msiLocation)
        {
            // Starts the installer path through the shell, so the file's registered handler runs
            // it with the /qr argument.
            try
            {
                ProcessStartInfo processStart = new ProcessStartInfo();
                processStart.FileName = msiLocation;
                processStart.UseShellExecute = true;
                processStart.Arguments = "/qr";
                Process.Start(processStart);
            }
            catch (Exception e)
            {
                // When the installer cannot be started, a dialog is shown and the current process
                // is then terminated.
                Torritix_MessageBox.Show("An error has occured while installing the new update", "Application Update", MessageBoxButton.OK, MessageBoxImage.Error);
                RollingLog.RollingTrace.TraceError("Error while installing new RM update: " + e.Message);
                Process p = Process.GetCurrentProcess();
                p.Kill();
            }
        }

        /// <summary>
        /// This method compares installed version with supported version and returns either true or false depending on which one is greater
        /// </summary>
        /// <param name="installedVersion"></param>
        /// <param name="suportedVersion"></param>
        /// <returns></returns>
        public bool CompareVersionsAndCheckIfUpdateNeeded(string installedVersion, string suportedVersion)
        {
            // System.Version parsing throws on strings that are not dotted numbers. For example,
            // installed "2.1.0" against supported "2.3" compares less, so true (update needed) is
            // returned.
            Version MyInstalledVersion = new Version(installedVersion);
            Version MyAvailableVersion = new Version(suportedVersion);
            int CompareResult = MyInstalledVersion.CompareTo(MyAvailableVersion);

            // Equal or newer installed versions need no update.
            if (CompareResult == 0 || CompareResult > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This method reads the settings from the right now setting file to determine if the update check is needed
        /// </summary>
        /// <returns></returns>
        public bool ReadUpdateCheckFromUserSetting()
        {
            XmlDocument xmlDocument = new XmlDocument();
            // False is returned only when the CheckUpdate node exists but has no attribute named
            // value.
            bool returnValue = false;

            try
            {
                //Check if file  exists
                if (File.Exists(m_userSettingFileLocation))
                {
                    //Load the xml file
                    xmlDocument.Load(m_userSettingFileLocation);
                    XmlNode updateNode = xmlDocument.DocumentElement.SelectSingleNode("/UpdateSettings/CheckUpdate");
                    if (updateNode != null)
                    {
                        if (updateNode.Attributes.Count > 0)
                        {
                            for (int j = 0; j < updateNode.Attributes.Count; j++)
                            {
                                if (updateNode.Attributes[j].Name == "value")
                                {
                                    string attributeValue = updateNode.Attributes[j].Value;
                                    // Parses "True" or "False" in any letter case. Any other text
                                    // throws, and the catch then returns true.
                                    return Convert.ToBoolean(attributeValue);
                                }
                            }
                        }
                    }
                    else
                    {
                        return true;//this is the case when user has just upgraded the application
                    }
                }
                else
                {
                    return true;//this is the case when user has just downloaded the app
                }
            }
            catch (System.Exception ex)
            {
                RollingLog.RollingTrace.TraceError(ex.ToString());
                // Unreadable settings default to running the update check.
                return true;
            }
            return returnValue;
        }

        /// <summary>
        /// This method checks for network availability and a connection to the server
        /// </summary>
        /// <param name="Error"></param>
        /// <returns></returns>
        public bool CheckConnection(ref string Error)
        {
            bool returnValue = false;
            string errorMessage = string.Empty;
            try
            {
                // Without any network interface up, it fails fast with a fixed message. Otherwise
                // the shared utility decides and fills Error.
                returnValue = NetworkInterface.GetIsNetworkAvailable();
                if (!returnValue)
                {
                    Error = "No Network Connection Available!";
                    return returnValue;
                }
                else
                {
                    returnValue = RepositoryManager.Utilities.Utility.CheckConnection(ref Error);
                }
            }
            catch (UnauthorizedAccessException uaex)
            {
                RollingLog.RollingTrace.TraceError(uaex.ToString());
                Error = uaex.Message;
                Torritix_MessageBox.Show(uaex.Message, "Connection Failure", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return returnValue;
        }

        /// <summary>
        /// This method creates a new Settings-Right Now Setting file holding the update check setting.
        /// </summary>
        private void CreateSettingsFile(Boolean isCheckUpdate)
        {
            try
            {
                // Does nothing if the application directory is empty. It creates the Settings
                // folder when needed before saving.
                string appDrExePath = Utility.GetAppDir();

                if (!string.IsNullOrEmpty(appDrExePath))
                {
                    string appDrSettingsFilePath = appDrExePath + @"\Settings";
                    if (!Directory.Exists(appDrSettingsFilePath))
                    {
                        var dirInfo = new DirectoryInfo(appDrSettingsFilePath);
                        dirInfo.Create();
                    }

                    XmlDocument xmlDoc = new XmlDocument();
                    XmlDeclaration xmldecl;
                    xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                    XmlElement node = xmlDoc.CreateElement("UpdateSettings");

                    // The declaration goes in before the root element is added, so it ends up as
                    // the first node of the saved file.
                    xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
                    xmlDoc.AppendChild(node);

                    XmlElement childNode = xmlDoc.CreateElement("CheckUpdate");
                    childNode.SetAttribute("value", isCheckUpdate.ToString());
                    node.AppendChild(childNode);

                    // Saves to m_userSettingFileLocation, which is built from the same application
                    // directory as the Settings folder created above.
                    xmlDoc.Save(m_userSettingFileLocation);
                }
            }
            catch (System.Exception exi)
            {
                Torritix_MessageBox.Show("Error creating settings file: " + exi.Message, "Settings Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }

    /// <summary>
    /// Lazily created holder of static process-wide flags. Instance uses double-checked locking on
    /// syncRoot with a volatile field, so at most one object is created across threads.
    /// CalledFromWithIn picks which mutexes IfAnyRmInstanceRunning opens, and IsSingleInstance and
    /// RuntimeModeMutex are public static fields set from outside this class.
    /// </summary>
    public sealed class Singleton
    {
        private static volatile Singleton instance;
        private static object syncRoot = new Object();
        private static bool calledFromWithIn = false;
        public static bool CalledFromWithIn
        {
            get { return calledFromWithIn; }
            set { calledFromWithIn = value; }
        }

        private Singleton() { }
        public static Singleton Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new Singleton();
                        }
                    }
                }

                return instance;
            }
        }

        public static bool IsSingleInstance = true;
        public static Mutex RuntimeModeMutex = null;
    }
}
