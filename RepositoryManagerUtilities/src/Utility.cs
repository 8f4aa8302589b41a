/*
 * Static helpers shared across the program. They keep on/off flags as marker files in a per-user
 * application folder and check the network and proxy against the remote catalog host.
 * Mode-dependent properties send each read and write to either the client or the server fields of
 * UserConfig, chosen by RMMode. The rest are repository, sorting and formatting helpers. Most
 * repository work goes through a controller obtained from CreateController on each call. RMMode is
 * shared state: changing it switches which settings, catalog file, source repository and help page
 * the other members use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController;
using RepositoryController.Objects;
using RollingLog;
using RepositoryManager.Utilities.Filters;
using RepositoryManager.Utilities;
using System.Drawing;
using System.Globalization;
using System.Linq;
using RMDataServiceLibrary.RMDatabase.Read;

namespace RepositoryManager.Utilities
{
    public static class Utility
    {
        #region Constants

        /// <summary>
        /// Host name used to build the remote catalog paths. FileExists also uses it to decide that
        /// a path must be probed over the network rather than on disk.
        /// </summary>
        public const string FTP_TORRITIX_COM = "ftp.torritix.com";
        /// <summary>
        /// Null until RemoteRepositoryPath is assigned. Assigning null again brings back the path
        /// derived from the current mode.
        /// </summary>
        private static string m_strRemoteRepositoryPath;
        public static string RemoteRepositoryPath
        {
            get
            {
                // A path set by the program is returned as set. Otherwise:
                // The catalog file name follows the current mode: client mode reads catalogPC.cab
                // and server mode reads catalog.cab. CheckFTPRepository matches on this path, so
                // it gives a different answer after RMMode changes.
                return m_strRemoteRepositoryPath ?? String.Format("{0}/catalog/{1}.cab", FTP_TORRITIX_COM, IsClientMode ? "catalogPC" : "catalog");
            }
            set { m_strRemoteRepositoryPath = value; }
        }

        /// <summary>
        /// Unlike RemoteRepositoryPath, this catalog path is the same in client and server mode and
        /// cannot be overridden.
        /// </summary>
        public static string RemotePEDriverPackCatalog
        {
            get
            {
                return String.Format("{0}/catalog/PEDriverPackCatalog.cab", FTP_TORRITIX_COM);
            }
        }
        #endregion Constants

        /// <summary>
        /// IsClientMode compares this to "client" ignoring case. Any other value, including this
        /// default, counts as server mode.
        /// </summary>
        public static string RMMode = "Server";
        public static bool IsFilterCall = false;

        #region FTPFilesDownLoad
        /// <summary>
        /// The flag is simply whether AutoFtp.tmp exists in the folder from GetAppDir, so it lasts
        /// across runs. The file's content is never read.
        /// </summary>
        public static bool CheckAutoFtp()
        {
            string strAppDirPath = GetAppDir();
            string strFilePath = strAppDirPath + "\\AutoFtp.tmp";
            if (File.Exists(strFilePath))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Turns the flag on by creating an empty marker file and off by deleting it. Each branch
        /// checks for the file first, so repeating a call with the same value changes nothing.
        /// </summary>
        public static void SetAutoFtp(bool bAutoFtp)
        {
            string strAppDirPath = GetAppDir();
            string strFilePath = strAppDirPath + "\\AutoFtp.tmp";
            if (bAutoFtp)
            {
                if (!File.Exists(strFilePath))
                {
                    FileStream fs = new FileStream(strFilePath, FileMode.CreateNew, FileAccess.Write);
                    fs.Close();
                }
            }
            else
            {
                if (File.Exists(strFilePath))
                {
                    File.Delete(strFilePath);
                }
            }
        }
        #endregion FTPFilesDownLoad

        /// <summary>
        /// Held only in memory, so CheckDefaultRepository returns false until setDefaultCatalogPath
        /// has stored a non-empty path.
        /// </summary>
        private static string strDefaultCatalogPath
        { get; set; }

        public static void setDefaultCatalogPath(string DefaultCatalogPath)
        {
            strDefaultCatalogPath = DefaultCatalogPath;
        }
        public static string getDefaultCatalogPath()
        {
            return strDefaultCatalogPath;
        }

        /// <summary>
        /// Tries the HTTP URL first and the FTP URL second, and returns true as soon as one opens;
        /// strError receives the text of the last failure. When both fail and that text contains
        /// one of the codes 407, 401, 403, 530 or 550, an UnauthorizedAccessException carrying it
        /// is thrown instead of returning false.
        /// </summary>
        public static bool CheckConnection(ref string strError)
        {
            // Without any usable network interface, the method returns false here with a fixed
            // message and makes no request.
            bool isConnectionAvailable = NetworkInterface.GetIsNetworkAvailable();

            if (!isConnectionAvailable)
            {
                strError = "No Network Connection Available!";
                return isConnectionAvailable;
            }
            Stream inStream = null;
            
            WebClient webClient = new WebClient();
            // The proxy comes from the controller. If the controller cannot supply one, GetProxy
            // writes its message into strError and the client is given a null proxy.
            webClient.Proxy = GetProxy(ref strError);
            string[] checkURLs = new string[]{"http://ftp.torritix.com/catalog/catalog.cab", "ftp://ftp.torritix.com/catalog/catalog.cab"};

            for(int i = 0 ; i < checkURLs.Length ; i++)
            {
                string strURLToCheck = checkURLs[i];                
                try
                {
                    
                    try
                    {
                        // Opening the stream is enough to prove the URL is reachable. The return
                        // still runs the finally block below, which closes the stream, so nothing
                        // is read from it.
                        inStream = webClient.OpenRead(strURLToCheck);
                        return true;
                    }
                    catch(WebException we)
                    {
                        // A message such as "The remote server returned an error: (401)
                        // Unauthorized." splits at the colon, and " (401) Unauthorized." becomes
                        // the detail. Only the second piece is kept, so any text after a further
                        // colon is dropped.
                        string[] messageParts = we.Message.Split(new char[]{':'});
                        string detailedResponse = "";
                    string errorMessage = "";
                    if (messageParts.Length > 1)
                    {
                        detailedResponse = messageParts[1];
                    }
                        // Each recognised code builds a message naming the host to authenticate
                        // against: the proxy host for 407, and the host from the failed response's
                        // ResponseUri for 401, 403 and 530. A fixed fallback detail is used when
                        // the message had no colon part, and any other failure keeps the raw
                        // message.
                        if (we.Message.Contains("407"))
                        {
                            if (detailedResponse == "")
                            {
                                detailedResponse = "(407) Proxy Authentication";
                            }
                            errorMessage = String.Format("The proxy server at ({0}) requires authentication: {1}", webClient.Proxy.GetProxy(new Uri(strURLToCheck)).Host, detailedResponse);
                        }                        
                        else if (we.Message.Contains("401"))
                        {
                            if (detailedResponse == "")
                            {
                                detailedResponse = "(401) Unauthorized";
                            }
                            errorMessage = String.Format("The remote server ({0}) requires authentication: {1}", we.Response.ResponseUri.Host, detailedResponse);
                        }
                        else if (we.Message.Contains("403"))
                        {
                            if (detailedResponse == "")
                            {
                                detailedResponse = "(403) Unauthorized";
                            }
                            errorMessage = String.Format("The remote server ({0}) requires authentication: {1}", we.Response.ResponseUri.Host, detailedResponse);
                        }
                        else if (we.Message.Contains("530"))
                        {
                            if (detailedResponse == "")
                            {
                                detailedResponse = "(530) Not logged in";
                            }
                            errorMessage = String.Format("The remote server ({0}) requires authentication: {1}", we.Response.ResponseUri.Host, detailedResponse);
                        }
                        else
                        {
                            errorMessage = we.Message;
                        }
                        strError = errorMessage;
                        // Moves on to the next URL; only the error from the last attempt survives
                        // in strError.
                        continue;
                    }
                    catch (Exception ex)
                    {
                        strError = ex.Message;
                        continue;
                    }
                }
                finally
                {
                    // inStream is assigned only by a successful OpenRead, which then returns, so
                    // this closes that stream. Errors while closing are ignored.
                    if (inStream != null)
                    {
                        try
                        {
                            inStream.Close();
                        }
                        catch (Exception) { }
                    }
                }
            }

            // 550 has no branch in the catch above, so a 550 failure reaches this check carrying
            // the raw exception message.
            if(strError.Contains("407") || strError.Contains("401") || strError.Contains("403") || strError.Contains("530") || strError.Contains("550"))
            {
                //Throw the exception so that calling function can prompt for user - id password
                throw new UnauthorizedAccessException(strError);
            }
            // Reached when both URLs failed with errors that carry none of the codes above.
            return false;
        }

        /// <summary>
        /// Returns the controller's proxy when its status is OK. Otherwise it copies the status
        /// message into strError and returns null; strError is left untouched on success.
        /// </summary>
        public static IWebProxy GetProxy(ref string strError)
        {
            IController controller = CreateController();
            IWebProxy proxy = null;

            IStatus status = controller.GetProxy(ref proxy);
            if (status.Status == eStatus.OK)
            {
                return proxy;
            }
            strError = status.Message;
            return null;
        }

        /// <summary>
        /// Hands the proxy to a new controller, and does nothing when CreateController returns
        /// null.
        /// </summary>
        public static void SetProxy(IWebProxy proxy)
        {
            IController controller = CreateController();
            if(controller != null)
                controller.SetProxy(proxy);            
        }

        /// <summary>
        /// Same marker-file scheme as CheckAutoFtp, using DoNotShow.tmp.
        /// </summary>
        public static bool CheckDoNotShow()
        {
            string strAppDirPath = GetAppDir();
            string strFilePath = strAppDirPath + "\\DoNotShow.tmp";
            if (File.Exists(strFilePath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors SetAutoFtp for DoNotShow.tmp: creating the empty file sets the flag and deleting
        /// it clears the flag.
        /// </summary>
        public static void SetDoNotShow(bool bDoNotShow)
        {
            string strAppDirPath = GetAppDir();
            string strFilePath = strAppDirPath + "\\DoNotShow.tmp";
            if (bDoNotShow)
            {
                if (!File.Exists(strFilePath))
                {
                    FileStream fs = new FileStream(strFilePath, FileMode.CreateNew, FileAccess.Write);
                    fs.Close();
                }
            }
            else
            {
                if (File.Exists(strFilePath))
                {
                    File.Delete(strFilePath);
                }
            }
        }

        /// <summary>
        /// Folder computed by the last GetAppDir call. It is rewritten on every call and read only
        /// inside that method.
        /// </summary>
        private static string AppDirPath
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether RM is in client mode
        /// </summary>
        /// <returns></returns>
        public static bool IsInitClientMode()
        {
            // Reads the persisted start-up mode. This is separate from the in-memory RMMode that
            // IsClientMode and the mode-dependent settings consult, and nothing in this class
            // copies one into the other.
            string filePath = string.Format("{0}{1}ClientMode.tmp", GetAppDir(), Path.DirectorySeparatorChar);
            return File.Exists(filePath);
        }

        /// <summary>
        /// Sets a flag determintg whether RM is in client mode or not.
        /// </summary>
        /// <param name="bClientMode"></param>
        public static void SetInitClientMode(bool bClientMode)
        {
            // File errors while creating or deleting the marker are caught and ignored, leaving
            // the flag as it was.
            string filePath = string.Format("{0}{1}ClientMode.tmp", GetAppDir(), Path.DirectorySeparatorChar);

            bool exists = File.Exists(filePath);
            if (bClientMode)
            {
                if (exists)
                {
                    // Already RM is initialized in client mode
                    return;
                }

                // Set client mode
                try { File.Create(filePath).Close(); }
                catch (Exception) { }
            }
            else
            {
                // Set server mode
                if (exists)
                {
                    try { File.Delete(filePath); }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Prefers a RepositoryManager folder under the user's local application data and creates
        /// it if needed. If that fails, or local application data does not exist, it falls back to
        /// a relative RepositoryManager folder resolved against the current working directory. It
        /// returns an empty string when even that fails. Callers append file names to the result,
        /// which has no trailing separator.
        /// </summary>
        public static string GetAppDir()
        {
            DirectoryInfo localApplicationDataDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            if (localApplicationDataDir.Exists)
            {
                AppDirPath = localApplicationDataDir.FullName + "\\RepositoryManager";
                if (Directory.Exists(AppDirPath))
                {
                    return AppDirPath;
                }
                else
                {
                    try
                    {
                        Directory.CreateDirectory(AppDirPath);
                        return AppDirPath;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            Directory.CreateDirectory("RepositoryManager");
                            return "RepositoryManager";
                        }
                        catch (Exception)
                        {
                            return "";
                        }
                    }
                }
            }
            else
            {
                try
                {
                    Directory.CreateDirectory("RepositoryManager");
                    return "RepositoryManager";
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Determines whether the RM is in Client Mode or not
        /// </summary>
        public static bool IsClientMode
        {
            get
            {
                // Only "client" in some letter case, such as "Client" or "CLIENT", yields true. A
                // null RMMode compares below any string, so it counts as server mode.
                return (string.Compare(RMMode, "client", StringComparison.InvariantCultureIgnoreCase) == 0) ? true : false;
            }
        }

        /// <summary>
        /// Determines whether we have a default repository for a given mode
        /// </summary>
        public static bool IsDefaultRepositorySet
        {
            get
            {
                // Uses Length, so the current mode's stored path must be non-null; an empty string
                // means no default is set. The compare and source checks below follow the same
                // pattern.
                return IsClientMode ? UserConfig.ClientDefaultRepoPath.Length > 0 : UserConfig.ServerDefaultRepoPath.Length > 0;
            }
        }

        /// <summary>
        /// The path to the default repository for a given mode
        /// </summary>
        public static string DefaultRepositoryPath
        {
            get
            {
                // The getter and setter both consult IsClientMode at the moment of the call. A
                // value written in one mode is therefore not seen after RMMode switches to the
                // other.
                return IsClientMode ? UserConfig.ClientDefaultRepoPath : UserConfig.ServerDefaultRepoPath;
            }
            set
            {
                if (IsClientMode)
                    UserConfig.ClientDefaultRepoPath = value;
                else
                    UserConfig.ServerDefaultRepoPath = value;
            }
        }

        /// <summary>
        /// The name to use for the default repository for a given mode
        /// </summary>
        public static string DefaultRepositoryName
        {
            get
            {
                // Like the path, the name is stored separately for each mode.
                return IsClientMode ? UserConfig.ClientDefaultRepoName : UserConfig.ServerDefaultRepoName;
            }
            set
            {
                if (IsClientMode)
                    UserConfig.ClientDefaultRepoName = value;
                else
                    UserConfig.ServerDefaultRepoName = value;
            }
        }

        /// <summary>
        /// Determines whether we have a default repository for comparison set for a given mode
        /// </summary>
        public static bool IsCompareRepositorySet
        {
            get
            {
                return IsClientMode ? UserConfig.ClientCompareRepoPath.Length > 0 : UserConfig.ServerCompareRepoPath.Length > 0;
            }
        }

        /// <summary>
        /// The path to the default comparison repository for a given mode
        /// </summary>
        public static string CompareRepositoryPath
        {
            get
            {
                if (IsClientMode)
                    return UserConfig.ClientCompareRepoPath;

                return UserConfig.ServerCompareRepoPath;
            }
            set
            {
                if (IsClientMode)
                    UserConfig.ClientCompareRepoPath = value;
                else
                    UserConfig.ServerCompareRepoPath = value;
            }
        }

        /// <summary>
        /// The name to use for the default comparison repository for a given mode
        /// </summary>
        public static string CompareRepositoryName
        {
            get
            {
                if (IsClientMode)
                    return UserConfig.ClientCompareRepoName;

                return UserConfig.ServerCompareRepoName;
            }

            set
            {
                if (IsClientMode)
                    UserConfig.ClientCompareRepoName = value;
                else
                    UserConfig.ServerCompareRepoName = value;
            }
        }

        /// <summary>
        /// Determines whether we have a default source repository set for a given mode
        /// </summary>
        public static bool IsSourceRepositorySet
        {
            get
            {
                return IsClientMode ? UserConfig.ClientSourceRepoPath.Length > 0 : UserConfig.ServerSourceRepoPath.Length > 0;
            }
        }

        /// <summary>
        /// The path for the source repository for a given mode
        /// </summary>
        public static string SourceRepositoryPath
        {
            get
            {
                return IsClientMode ? UserConfig.ClientSourceRepoPath : UserConfig.ServerSourceRepoPath;
            }

            set
            {
                if (IsClientMode)
                    UserConfig.ClientSourceRepoPath = value;
                else
                    UserConfig.ServerSourceRepoPath = value;
            }
        }

        /// <summary>
        /// Setting that determines whether to check the source repository for updates for a given mode.
        /// </summary>
        public static string IsAutoCheckSourceRepo
        {
            get
            {
                // Returns the current mode's stored string setting as is, without parsing it.
                return IsClientMode ? UserConfig.AutoCheckClientSourceRepo : UserConfig.AutoCheckServerSourceRepo;
            }

            set
            {
                if (IsClientMode)
                    UserConfig.AutoCheckClientSourceRepo = value;
                else
                    UserConfig.AutoCheckServerSourceRepo = value;
            }
        }

        /// <summary>
        /// Determines whether the client mode should show the welcome screen or not
        /// </summary>
        public static bool ShowWelcome
        {
            get
            {
                // Stored separately for each mode, so client and server keep their own welcome
                // choice.
                return IsClientMode ? UserConfig.ClientShowWelcome : UserConfig.ServerShowWelcome;
            }
            set
            {
                if (IsClientMode)
                    UserConfig.ClientShowWelcome = value;
                else
                    UserConfig.ServerShowWelcome = value;
            }
        }

        /// <summary>
        /// Determines whether the client mode welcome message is to be expanded or not
        /// </summary>
        public static bool WelcomeExpanded
        {
            get
            {
                return IsClientMode ? UserConfig.ClientWelcomeExpanded : UserConfig.ServerWelcomeExpanded;
            }
            set
            {
                if (IsClientMode)
                    UserConfig.ClientWelcomeExpanded = value;
                else
                    UserConfig.ServerWelcomeExpanded = value;
            }
        }

        /// <summary>
        /// Each mode's help page sits under a Help folder next to the executing assembly. The mode
        /// is tested with ToUpper against "CLIENT" instead of through IsClientMode.
        /// </summary>
        public static string GetHelpFileName()
        {
            string strAssemblyPath = Assembly.GetExecutingAssembly().Location;
            strAssemblyPath = Path.GetDirectoryName(strAssemblyPath);

            string strHelpFilePath = string.Empty;
            if (RMMode.ToUpper() == "CLIENT")
            {
                strHelpFilePath = Path.Combine(strAssemblyPath, @"Help\HtmlHelp\ClientMode\index.html");
            }
            else {
                strHelpFilePath = Path.Combine(strAssemblyPath, @"Help\HtmlHelp\ServerMode\index.html");
            }
            return strHelpFilePath;
        }
        public static string GetNewBundleName()
        {
            return "New Bundle";
        }

        /// <summary>
        /// Returns the current local time as a tick count, so the default version is a long run of
        /// digits that grows with the clock.
        /// </summary>
        public static string GetNewBundleVersion()
        {
            return DateTime.Now.Ticks.ToString();
        }

        public static bool FileExists(string strPath)
        {
            if (strPath.Contains(FTP_TORRITIX_COM))
            {
                WebClient webClient = new WebClient();
                WebProxy proxy = new WebProxy();
                proxy.UseDefaultCredentials = true;
                webClient.Proxy = proxy;
                try
                {
                    Stream s = webClient.OpenRead(strPath);
                    if (s != null)
                    {
                        s.Close();
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    webClient.Dispose();
                }
            }
            else
            {
                return File.Exists(strPath.Replace("file://", ""));
            }
        }

        /// <summary>
        /// Ensures a Searches subfolder exists under GetAppDir and returns its path. It returns an
        /// empty string without touching the disk when GetAppDir returned empty.
        /// </summary>
        private static string CreateSearchDir()
        {
            string strAppDir = GetAppDir();
            if (!string.IsNullOrEmpty(strAppDir))
            {
                string strSearchDir = strAppDir + "\\Searches";
                DirectoryInfo dirInfo = new DirectoryInfo(strSearchDir);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                    return strSearchDir;
                }
                else
                {
                    return strSearchDir;
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// A null repository gives an empty string; otherwise it returns Name, or Location when
        /// Name is null or empty.
        /// </summary>
        public static string GetRepositoryName(IRepository repository)
        {
            if (repository != null)
            {
                if (!string.IsNullOrEmpty(repository.Name))
                {
                    return repository.Name;
                }
                else
                {
                    return repository.Location;
                }
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Unlike GetRepositoryName, this expects a non-null repository and shortens long locations
        /// for display. A location longer than 72 characters becomes its first 21 characters, the
        /// separator, then its last 21. A 100-character path keeps characters 0-20 and 79-99,
        /// giving a 47-character title.
        /// </summary>
        public static string GetRepositoryTitle(IRepository repository)
        {
            if (!string.IsNullOrEmpty(repository.Name))
            {
                return repository.Name;
            }
            else
            {
                string strPath = repository.Location;
                string strTitle = string.Empty;
                if (strPath.Length > TOOLBARTITLEMAXLENGTH)
                {
                    string strPrefix = strPath.Substring(0, TOOLBARTITLEPREFIXLENGTH);
                    string strPostfix = strPath.Substring(strPath.Length - TOOLBARTITLEPOSTFIXLENGTH, TOOLBARTITLEPOSTFIXLENGTH);
                    strTitle = String.Format(CultureInfo.CurrentUICulture, "{0}{1}{2}", strPrefix, TOOLBARTITLESEPARATOR, strPostfix);
                }
                else
                {
                    strTitle = strPath;
                }
                return strTitle;
            }
        }


        /// <summary>
        /// Prefix, separator and postfix together come to 47 characters, below the 72 limit, so a
        /// shortened title is always shorter than the path it replaces.
        /// </summary>
        private const int TOOLBARTITLEMAXLENGTH = 72;
        private const int TOOLBARTITLEPREFIXLENGTH = 21;
        private const int TOOLBARTITLEPOSTFIXLENGTH = 21;
        private const string TOOLBARTITLESEPARATOR = "<...>";

        /// <summary>
        /// Collects the driver components of the given bundles, asks the controller to export the
        /// bundles' drivers into the folder, then compares counts. lstComponentsFailed is replaced
        /// with a new list first, so earlier contents never survive. Equal counts return true. No
        /// completed components returns false with every wanted component marked failed. A partial
        /// result returns true with a warning, and the failed components are those that Contains
        /// does not find in the completed list.
        /// </summary>
        public static bool ExtractDrivers(string strFolderPath, List<IBundle> lstBundles, ref List<IComponent> lstComponentsFailed, ref string strMessage)
        {
            lstComponentsFailed = new List<IComponent>();
            List<IComponent> lstCompletedComponents = new List<IComponent>();
            List<IComponent> lstComponentsToExport = new List<IComponent>();
            IController controller = Utility.CreateController();
            SearchFilters filters = new SearchFilters();

            //Only driver components are to be exported
            ReleaseType releaseFilter = new ReleaseType(true, false, false, false, false);
            filters.AddFilter(releaseFilter);
            //Get all driver components for these bundles
            if (!ComponentOperations.GetComponentsForBundles(filters, lstBundles, ref lstComponentsToExport, ref strMessage))
                return false;

            // With nothing to export, the controller is never asked to export.
            if (lstComponentsToExport.Count == 0)
            {
                strMessage = "Export Unsuccessful - No drivers with INF/SYS files found in the selected bundle(s)...";
                return false;
            }

            //Extract drivers
            controller.ExportDrivers(strFolderPath, lstBundles, ref lstCompletedComponents);

            // Success is judged by count alone: any completed list as long as the wanted list
            // counts as full success.
            if (lstComponentsToExport.Count == lstCompletedComponents.Count)
            {
                //All bundles extracted successfully.
                strMessage = "Drivers extracted successfully...";
                return true;
            }
            if (lstCompletedComponents.Count == 0)
            {
                strMessage = "Export Unsuccessful - No drivers with INF/SYS files found in the selected bundle(s)...";
                lstComponentsFailed.AddRange(lstComponentsToExport);
                return false;
            }
            //If few components have been extracted successfully then calculate failed components
            strMessage = "Drivers extracted successfully with warnings...";
            foreach (IComponent component in lstComponentsToExport)
            {
                //Add components to failed list that have not been extracted successfully.
                if (!lstCompletedComponents.Contains(component))
                    lstComponentsFailed.Add(component);
            }
            return true;
        }

        /// <summary>
        /// Sets DialogResult before closing, so code that showed the form with ShowDialog sees OK
        /// when the condition held and Cancel otherwise.
        /// </summary>
        public static void CloseWaitWindow(Form form, bool bClosingCondition)
        {
            if (bClosingCondition) form.DialogResult = System.Windows.Forms.DialogResult.OK;
            else form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            form.Close();
        }

        /// <summary>
        /// Routes to the controller's local or remote loader. On a non-OK status, the status
        /// message goes to strError and false is returned; repository then holds whatever the
        /// loader left in it.
        /// </summary>
        public static bool LoadRepository(string strRepositoryPath, bool bRemoteRepository, ref IRepository repository, ref string strError)
        {
            IController controller = CreateController();
            IStatus status = null;
            if (!bRemoteRepository)
            {
                status = controller.LoadRepository(strRepositoryPath, ref repository);
            }
            else
            {
                status = controller.LoadRemoteRepository(strRepositoryPath, ref repository);
            }
            if (status.Status != eStatus.OK)
            {
                strError = status.Message;
                return false;
            }
            return true;
        }

        public static IController CreateController()
        {
            //Controller is created from RepositoryController assembly only
            IController controller = RepositoryControllerFactory.CreateController();
            return controller;

        }

        /// <summary>
        /// Removes every repeated copy of strCompactValue from the end, then from the start.
        /// "--a--" with "-" becomes "a", and "abab x ab" with "ab" becomes " x ". Null or empty
        /// input is returned as is.
        /// </summary>
        public static string CompactString(string strInput, string strCompactValue)
        {
            if (!string.IsNullOrEmpty(strInput))
            {
                while (strInput.EndsWith(strCompactValue))
                {
                    strInput = strInput.Remove(strInput.Length - strCompactValue.Length);
                }
                while (strInput.StartsWith(strCompactValue))
                {
                    strInput = strInput.Remove(0, strCompactValue.Length);
                }
            }
            return strInput;
        }

        /// <summary>show a child window in the middle of its parent window </summary>
        /// <param name="parent">the parent window</param>
        /// <param name="child">the child window</param>
        public static void SetChildWindowPosition(Form parent, Form child)
        {
            // With either form missing the call does nothing. Otherwise the child's top-left
            // corner is placed so both centres coincide, using integer halves. A parent at
            // (100,50) sized 800x600 and a child sized 200x100 put the child at (400,300); a child
            // larger than its parent lands above or left of the parent's corner.
            if (parent == null || child == null) return;
            int x, y;

            // set position
            Point parentLocation = parent.Location;

            // window width & height
            x = parentLocation.X + parent.Size.Width / 2 - child.Size.Width / 2;
            y = parent.Location.Y + parent.Size.Height / 2 - child.Size.Height / 2;
            child.Location = new System.Drawing.Point(x, y);


        }

        /// <summary>
        /// A repository is read-only exactly when it is the current mode's source repository. The
        /// Guid constructor throws if the ID is not in a GUID format.
        /// </summary>
        public static bool CheckRepoTreatedAsReadOnly(IRepository repository)
        {
            bool status = CheckRepoThreatedAsSourceRepo(new Guid(repository.ID));

            return (status);
        }

        /// <summary>
        /// This method is used to Check whether a repository is treated as 'Source Repository' or not
        /// </summary>
        /// <param name="repoId"></param>
        /// <returns></returns>
        public static bool CheckRepoThreatedAsSourceRepo(Guid repoId)
        {
            // Compares the ID with the source repository recorded in the database for the current
            // mode, so the answer changes with RMMode.
            bool status = false;
            ReadDbRepository readDbRepository = new ReadDbRepository();

            if (repoId == readDbRepository.ReadSouceRepository(Utility.IsClientMode))
            {
                status = true;
            }
            return status;
        }

        /// <summary>
        /// Check whether the repository is FTP
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        public static bool CheckFTPRepository(IRepository repository)
        {
            // Matches on substring, so any location containing the mode's remote catalog path
            // counts as FTP. With the default path, a location pointing at the other mode's
            // catalog does not.
            return repository != null ? repository.Location.Contains(Utility.RemoteRepositoryPath) : false;
        }

        public static bool CheckDefaultRepository(IRepository repository)
        { 
            // Compares case-insensitively through ToUpper against the in-memory path from
            // setDefaultCatalogPath. With no stored path the answer is false and repository is
            // never read.
            string defaultRepoPath = getDefaultCatalogPath();
            if (String.IsNullOrEmpty(defaultRepoPath))
                return false;
            else
            {
                return repository.Location.ToUpper().Equals(getDefaultCatalogPath().ToUpper()) ? true : false;
            }
        }

        /// <summary>
        /// Always adds the operating-system filter. A platform filter of model names is added only
        /// when bAllSystems is false, so brand names play no part and lstPlatforms is not read when
        /// all systems are wanted.
        /// </summary>
        public static SearchFilters CreateSearchFilterForOSAndSystems(OperatingSystemFilter operatingSystemFilter, bool bAllSystems, List<IPlatform> lstPlatforms)
        {
            SearchFilters filter = new SearchFilters();

            OperatingSystems osFilter = null;
            SupportedPlatforms spFilter = null;

            osFilter = new OperatingSystems(operatingSystemFilter, null);
            filter.AddFilter(osFilter);

            if (!bAllSystems)
            {
                List<string> lstModelNames = new List<string>();
                foreach (IPlatform platform in lstPlatforms)
                {
                    lstModelNames.Add(platform.ModelName);
                }
                spFilter = new SupportedPlatforms(false, true, lstModelNames);
                filter.AddFilter(spFilter);
            }
            return filter;
        }

        /// <summary>
        /// Sorts in place with two passes of exchange sorting. The first orders platforms by brand
        /// and model joined as one string. The second swaps entries of the same brand whose model
        /// numbers both parse and are out of numeric order. For brand X with models "9" and "10",
        /// the first pass puts X10 before X9 because '1' sorts before '9', and the second swaps
        /// them since 10 &gt; 9.
        /// </summary>
        public static void SortList(ref List<IPlatform> lstPlatforms)
        {
            for (int i = 0; i < lstPlatforms.Count; i++)
            {
                for (int j = i; j < lstPlatforms.Count; j++)
                {
                    String fString = lstPlatforms[i].BrandName + lstPlatforms[i].ModelName;
                    String cString = lstPlatforms[j].BrandName + lstPlatforms[j].ModelName;
                    if (fString.CompareTo(cString) > 0)
                    {
                        IPlatform platform = lstPlatforms[i];
                        lstPlatforms[i] = lstPlatforms[j];
                        lstPlatforms[j] = platform;
                    }
                }
            }

            //Order by brand and model number
            for (int i=0; i < lstPlatforms.Count; i++)
            {
                for (int j=i; j < lstPlatforms.Count; j++)
                {
                    String brand1 = lstPlatforms[i].BrandName;
                    String brand2 = lstPlatforms[j].BrandName;

                    // Platforms whose model has no leading number keep the string order from the
                    // first pass.
                    if (brand1 == brand2)
                    {
                        int model1 = 0;
                        int model2 = 0;
                        if (GetModelNumber(lstPlatforms[i].ModelName, ref model1) &&
                            GetModelNumber(lstPlatforms[j].ModelName, ref model2) &&
                            model1 > model2)
                        {
                            IPlatform platform = lstPlatforms[i];
                            lstPlatforms[i] = lstPlatforms[j];
                            lstPlatforms[j] = platform;
                        }
                    }
                }
            }
        }

        //parse to extract number
        public static bool GetModelNumber(String strModel, ref int iModel)
        {
            // Reads the leading decimal digits of the model. "470" parses directly. "12a"
            // accumulates 1, then 12, stops at 'a' and returns true with 12. "a12" stops at index
            // 0 and returns false with 0. An empty string returns true with 0.
            iModel = 0;

            if (int.TryParse(strModel, out iModel))
                return true;

            for (int j = 0; j < strModel.Length; j++)
            {
                if (Char.IsDigit(strModel[j]))
                {
                    int newDigit = strModel[j] - '0';
                    iModel *= 10;
                    iModel += newDigit;
                }
                else
                {
                    return (j > 0);
                }
            }
            return true;
        }
  
        #region add Sort Method
        /// <summary>
        /// Each overload replaces the caller's list with a new list built by OrderBy, so other
        /// references to the old list keep the old order. OrderBy is stable, so items with equal
        /// keys keep their relative order.
        /// </summary>
        public static void SortList(ref List<IOperatingSystem> lstOses)
        {
            // sort on description rather than name
            lstOses = lstOses.OrderBy((IOperatingSystem os) => os.Description).ToList(); 
        }
        public static void SortList(ref List<IDevice> lstDevices)
        {
            lstDevices = lstDevices.OrderBy((IDevice d) => d.Name).ToList();
        }
        public static void SortList(ref List<IBundle> lstBundles)
        {
            lstBundles = lstBundles.OrderBy((IBundle d) => d.Name ).ToList();
        }
        #endregion

        /// <summary>
        /// Splits on spaces and equals signs and rejoins the pieces with colons, so "A=1 B=2"
        /// becomes "A:1:B:2". Consecutive separators leave empty pieces, so "A = 1" gives "A:::1".
        /// </summary>
        public static string GetFormattedPCIInfo(string strPCIInfo)
        {
            string[] parts = strPCIInfo.Split(new char[] { ' ', '=' });
            string strPart = "";
            for (int i = 0; i < parts.Length; i++)
            {
                if (i == 0)
                {
                    strPart = parts[i];
                }
                else
                {
                    strPart = strPart + ":" + parts[i];
                }
            }
            return strPart;
        }

        /// <summary>
        /// Launches the help file
        /// </summary>
        public static void LaunchHelp()
        {
            // A failure to open the help page is only logged, so the caller sees no exception.
            try
            {
                Process.Start(GetHelpFileName());
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Launching help fails: " + ex.Message);
            }           
        }

        /// <summary>
        /// Provides a list of the operating systems for the repo based on the given filter.
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="filter"></param>
        /// <param name="lstOSes"></param>
        /// <returns></returns>
        public static bool GetOSesForRepository(Repository repo, OperatingSystems filter, ref List<IOperatingSystem> lstOSes)
        {
            // Starts as accept-all, so a filter value outside the three cases keeps every
            // operating system. Vendor matching is a lower-cased substring test for "microsoft".
            Predicate<IOperatingSystem> filterPredicate = os => true;
            // Microsoft    = 1
            // Non-Micro    = 2
            // Both         = 3
            switch (filter.OSFilter)
            {
                case OperatingSystemFilter.Microsoft:
                    filterPredicate = os => os.Vendor.ToLower().Contains("microsoft");
                    break;
                case OperatingSystemFilter.NonMicrosoft:
                    filterPredicate =delegate(IOperatingSystem os)
                    {
                        return !os.Vendor.ToLower().Contains("microsoft");
                    };
                    break;
                case OperatingSystemFilter.All:
                    filterPredicate = delegate(IOperatingSystem os)
                    {
                        return true;
                    };
                    break;
            }

            Predicate<IOperatingSystem> filterPath = filterPredicate;

            // filter only chooses the predicate. The result is a new list, and the method returns
            // true in every case.
            lstOSes = repo.OperatingSystems.Where(os => filterPath(os)).ToList();

            return true;
        }

        #region Render Preview

        /// <summary>
        /// Name and version are assigned before the ID update, so they stay changed even when
        /// UpdateBundleID fails and false is returned.
        /// </summary>
        public static bool UpdateBundleInformation(string strBundleName, string strBundleVersion, string strBundleID, ref IBundle bundle)
        {
            bool status = true;
            bundle.Name = strBundleName;
            bundle.Version = strBundleVersion;
            if (!UpdateBundleID(strBundleID, ref bundle))
            {
                status = false;
            }                 
            return status;
        }

        /// <summary>
        /// Delegates to a new controller that receives the bundle by reference; only an OK status
        /// counts as success.
        /// </summary>
        public static bool UpdateBundleID(string strBundleID, ref IBundle bundle)
        {
            IController ctl = CreateController();

            IStatus stat = ctl.UpdateBundleID(strBundleID, ref bundle);         
            if (stat.Status.Equals(eStatus.OK))
            {
                return true;
            }
             return false;                
        }
        #endregion

        #region Convert file units to be shown in PackageDetails Packages
        /// <summary>
        /// Picks the largest binary unit the size reaches and shows two decimals with the current
        /// culture's decimal mark: 1536 gives 1.50 KB and 1048576 gives 1.00 MB. The unit checks
        /// come first, so the special negative codes are only reached below 1024. -1 and -2 show
        /// Unknown, -3 and below show Updating..., and 0 to 1023 show a plain byte count.
        /// </summary>
        public static string ConvertBytesToFileSize(long source)
        {
            double size = Convert.ToDouble(source);
            if (size >= Math.Pow(1024, 3))
            {
                double ConvertedSize = Math.Round((size / Math.Pow(1024, 3)), 2);
                return ConvertedSize.ToString("F2") + " GB";
            }
            else if (size >= Math.Pow(1024, 2))
            {
                double ConvertedSize = Math.Round((size / Math.Pow(1024, 2)), 2);
                return ConvertedSize.ToString("F2") + " MB";
            }
            else if (size >= Math.Pow(1024, 1))
            {
                return Math.Round((size / Math.Pow(1024, 1)), 2).ToString("F2") + " KB";
            }
            else if (size == -1 || size == -2)
            {
                return "Unknown";
            }
            else if (size <= -3)
            {
                return "Updating...";
            }
            else
            {
                return (size.ToString() + " Bytes").Replace(",",".");
            }
        }
        #endregion

    }
}
