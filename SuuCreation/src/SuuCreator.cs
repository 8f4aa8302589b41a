using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Interfaces.Applications.Objects;
using Interfaces.Applications;
using System.Xml.Serialization;
using System.Xml;
using Utilities;
using Utilities.BRIVOVO;
using DownloadManager;
using System.Net.NetworkInformation;
using RepositoryController.Objects;
using System.Threading;
using RepositoryController;
using RMDataServiceLibrary.DataServiceAPI;

namespace SuuCreation
{
    public class SuuCreator
    {
        /// <summary>
        /// Base value for steps that create the SUU repository and flattens it to the file system.
        /// </summary>
        private const int CREATE_SUU_REPO_STEPS = 50;
        
        /// <summary>
        /// Base value for the steps to extract the SUU plugin from the providing payload.
        /// </summary>
        private const int EXPAND_SUU_PLUGIN_STEPS = 200;


        private static List<DownloadManager.Token> downloadFiletokenList = new List<Token>();
        private static readonly object downloadTokenLock = new object();
        private static HashSet<DownloadManager.Token> completedBeforeAdd = new HashSet<Token>();
        
        private static int iTotalProgress = CREATE_SUU_REPO_STEPS;       //total progress value to be percentage in customize progress bar
        public delegate bool CheckConnection();
        public static event CheckConnection OncheckConnection;
        private static string strErrorMessage = string.Empty;

        /// <summary>
        /// Gets or sets the SUU payload instance.
        /// </summary>
        public static PluginPayload.IPayload SUUPayload { get; set; }


        static SuuCreator()
        {
            SUUPayload = new PluginPayload.Payload("SUU");
        }

        /// <summary>
        /// Number of components for the given bundles and their corresponding payloads.
        /// </summary>
        /// <param name="bundles">Bundles to count components for.</param>
        /// <returns>Number of components for the given bundles and their corresponding payloads.</returns>
        private static int NumberComponents(List<IBundle> bundles)
        {
            return bundles.ConvertAll(Utilities.TypeConverter.ArbitraryCast<IBundle, Bundle>()).Sum(bundle => bundle.Components.Count);
        }

        /// <summary>
        /// Updates the progress with the given message.
        /// </summary>
        /// <param name="message">Message to be displayed in the custom UI.</param>
        /// <param name="progress">Progress to be updated with given message.</param>
        /// <param name="commandReporter">Advanced command reporter by which to update the message.</param>
        private static void UpdateProgress(string message, Progress progress, IAdvancedCommandReporter commandReporter)
        {
            if (null == commandReporter) return;
            progress.Message = message;

            commandReporter.CurrentProgress = progress;
        }

        /// <summary>
        /// Updates the progress by the given number of steps.
        /// </summary>
        /// <param name="stepNum">Number of steps to increase by.</param>
        /// <param name="progress">Progress to increase.</param>
        /// <param name="commandReporter">Advanced command reporter by which to update.</param>
        private static void UpdateProgress (int stepNum, Progress progress, IAdvancedCommandReporter commandReporter)
        {
            if (null == commandReporter) return;
            progress.Completed += stepNum;

            commandReporter.CurrentProgress = progress;
        }

        /// <summary>
        /// Updates the progress by the given number of steps.
        /// </summary>
        /// <param name="stepNum">Number of steps to increase by.</param>
        /// <param name="total">Total for the progress.</param>
        /// <param name="progress">Progress to increase.</param>
        /// <param name="commandReporter">Advanced command reporter by which to update.</param>
        private static void UpdateProgress(long stepNum, long total, Progress progress, IAdvancedCommandReporter commandReporter)
        {
            if (null == commandReporter) return;
            progress.Completed = stepNum;
            progress.Total = total;

            commandReporter.CurrentProgress = progress;
        }

        /// <summary>
        /// Update the maximum step and progress rate for the given snapshot of the advanced command reporter.
        /// </summary>
        /// <param name="progressRate">Progress rate for the given advanced command reporter.</param>
        /// <param name="stepMax">Max step for the given advanced command reporter.</param>
        /// <param name="commandReporter">Advanced command reporter.</param>
        private static void UpdateInterval(int progressRate, int stepMax, IAdvancedCommandReporter commandReporter)
        {
            if (null == commandReporter) return;
            commandReporter.StepMax = stepMax;
            commandReporter.ProgressRate = progressRate;
        }
           
        /// <summary>
        /// Determines whether the given advanced command reporter wants to cancel.
        /// </summary>
        /// <param name="commandReporter">Advanced command reporter.</param>
        /// <returns>true if the give advanced command reporter wants to cancel.</returns>
        private static bool ShouldCancel(IAdvancedCommandReporter commandReporter)
        {
            return null != commandReporter && commandReporter.ShouldCancel();
        }

        /// <summary>
        /// Create SUU directory based on given update files
        /// </summary>
        /// <param name="strTarget">The directory location</param>
        /// <param name="lstBundles">List of bundles for a given CatalogPC</param>
        /// <param name="controller">The repository controller object</param>
        /// <param name="strError">A string containing the error message if operation failed</param>
        /// <param name="commandReporter">The command reporter</param>
        /// <returns>True if operation succeeded</returns>
        public static bool CreateSUUDirectory(String strTarget, List<IBundle> lstBundles, IController controller, ref String strError, RepositoryController.Objects.Progress progress, IAdvancedCommandReporter commandReporter)
        {
            bool bStatus = false;
            long longSteps = CREATE_SUU_REPO_STEPS + EXPAND_SUU_PLUGIN_STEPS + NumberComponents(lstBundles);
            if (null == progress)
            {
                progress = new Progress{ Completed = 0, Total = 0 };
            }
            UpdateProgress(0, longSteps + progress.Total, progress, commandReporter);

            Dictionary<IBundle, IBundleValidation> dicValidationResults = null;

            IRepository repoSUU = null;
            UpdateProgress("Creating SUU repository", progress, commandReporter);
            IStatus iStatus = controller.CreateSUURepository(lstBundles, ref repoSUU, ref dicValidationResults);
            if (ShouldCancel(commandReporter))
            {
                strError = "Create SUU process canceled.";
                return false;
            }
            UpdateProgress(CREATE_SUU_REPO_STEPS, progress, commandReporter);
            if (iStatus.Status == eStatus.Success)
            {
                if (AreAllBundlesValidForSUUExport(dicValidationResults))
                {
                    PluginPayload.PluginUtils objPluginUtils = new PluginPayload.PluginUtils();

                    string cabFile = string.Empty, sequence = string.Empty;
                    objPluginUtils.GetLastestPlugin(PluginPayload.Payload.LocalPayloadRoot, PluginPayload.PluginUtils.RMPLUGIN_TAG.SUU, ref cabFile, ref sequence);
                    if (string.IsNullOrEmpty(cabFile))
                    {
                        strError = "Plugin needed for SUU creation is corrupt or missing.";
						return false;
                    }

                    if (ShouldCancel(commandReporter))
                    {
                        strError = "Create SUU process canceled.";
                        return false;
                    }
                    UpdateProgress("Extracting SUU plugin", progress, commandReporter);
                    UpdateInterval(2, EXPAND_SUU_PLUGIN_STEPS - 1, commandReporter);
                    string filePath = CreateBaseFileStructureFromCab(cabFile, strTarget);
                    if (string.IsNullOrEmpty(filePath))
                    {
                        strError = "Create SUU process failed with error.";
                        return false;
                    }
                    if (ShouldCancel(commandReporter))
                    {
                        strError = "Create SUU process canceled.";
                        return false;
                    }
                    UpdateProgress(EXPAND_SUU_PLUGIN_STEPS, progress, commandReporter);
                    UpdateInterval(0, 0, commandReporter);
                    if (String.IsNullOrEmpty(filePath))
                    {
                        return false;
                    }

                    IDownloadManager downloadManager = null;
                    String strFilename = filePath + Path.DirectorySeparatorChar + "repository" + Path.DirectorySeparatorChar + "Catalog.xml";
                    iStatus = controller.SaveAsFlattenedRepository(strFilename, repoSUU, ref downloadManager);
                    if (iStatus.Status == eStatus.Success)
                    {
                        bStatus = HaveAllRepoContentsDownloadedSuccessfully(ref strError, downloadManager, progress, commandReporter);
                    }
                }
                else
                {
                    strError = "One or more bundles is not suitable for SUU export";
                    bStatus = false;
                }

            }

            UpdateProgress("Downloading SUU bundles completed", progress, commandReporter);
            UpdateProgress(longSteps, progress.Total, progress, commandReporter);
            return bStatus;
        }

        /// <summary>
        /// Create SUU directory based on given update files, without a command reporter.
        /// </summary>
        public static bool CreateSUUDirectory(String strTarget, List<IBundle> lstBundles, IController controller, ref String strError)
        {
            return CreateSUUDirectory(strTarget, lstBundles, controller, ref strError, null, null);
        }

        ///<summary>
        ///</summary>
        ///<param name="strTarget">- On Call, this is the directory where ISO will become output</param>
        ///<param name="catalogXML">- The filtered update file with the source uri and SUU's local path as destination</param>
        ///<param name="fileList">- dictionary of guid (if supported by update data source) or "guid" (manufactured guid of the file path) is key & local source path is value</param>
        ///<param name="rollingText">- GUI text based on current operation</param>
        ///<param name="progress">- Integer value between 1 to maxProgress</param>
        ///<param name="strError">- error message</param>
        ///<param name="bHasWarnings">- Flag for warnings</param>
        ///<param name="cancelToken">- cancellation token from UI is used to cancel the process</param>
        ///<returns>- Boolean (true for success, false for failure)</returns>
        public static bool CreateSUUDirectory(String strTarget, String catalogXML, Dictionary<Guid, string> fileList, ref string rollingText, ref int progress, ref String strError, ref bool bHasWarnings, CancellationToken cancelToken, ref Dictionary<string, string> dictFileWarnings)
        {
            rollingText = "Preparing for SUU export...";
            progress = 1;
            strErrorMessage = string.Empty;

            if (cancelToken.IsCancellationRequested)
            {
                rollingText = "Create SUU process canceled.";
                return false;
            }


            PluginPayload.PluginUtils objPluginUtils = new PluginPayload.PluginUtils();

            string cabFile = string.Empty, sequence = string.Empty;
            string payloadDir = RepositoryManager.Utilities.Utility.GetAppDir() + Path.DirectorySeparatorChar + "Payloads";
            objPluginUtils.GetLastestPlugin(payloadDir, PluginPayload.PluginUtils.RMPLUGIN_TAG.SUU, ref cabFile, ref sequence);
            if (string.IsNullOrEmpty(cabFile))
            {
                strError = "Plugin needed for SUU creation is corrupt or missing.";
                return false;
            }

            if (cancelToken.IsCancellationRequested)
            {
                rollingText = "Create SUU process canceled.";
                return false;
            }

            rollingText = "Extracting SUU plugin";
            progress = 10;
            string filePath = CreateBaseFileStructureFromCab(cabFile, strTarget);
            if (string.IsNullOrEmpty(filePath))
            {
                strError = "Create SUU process failed with error.";
                return false;
            }

            if (cancelToken.IsCancellationRequested)
            {
                rollingText = "Create SUU process canceled.";
                return false;
            }

            if (String.IsNullOrEmpty(filePath))
            {
                return false;
            }

            rollingText = "Downloading files...";
            progress = CREATE_SUU_REPO_STEPS;


            // target directory 
            String strDir = filePath + Path.DirectorySeparatorChar + "repository\\";

            var fileSecurity = new ObteRel.Secure();
            fileSecurity.DisableFileSecurityWarning = true;
            var downloader = new DownloadManager.Downloader(fileSecurity);
            downloader.FileDownloadCompleted += new DownloadFileCompletedDelegate(DownloadComplete);

            if (DownloadFiles(strDir, fileList, cancelToken, downloader, ref downloadFiletokenList))
            {
                int totalDownloadCounts = downloadFiletokenList.Count;
                int downLoadCount = 0;

                while (downloadFiletokenList.Count != 0)
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        downloader.Cancel();
                        rollingText = "Create SUU process canceled.";
                        return false;
                    }
                    else if (!string.IsNullOrEmpty(strErrorMessage))
                    {
                        downloader.Cancel();
                        rollingText = "Error downloading some files";
                        strError = "Error downloading some files: \n" + strErrorMessage;
                        return false;
                    }
                    else if (downLoadCount != totalDownloadCounts - downloadFiletokenList.Count)
                    {
                        downLoadCount = totalDownloadCounts - downloadFiletokenList.Count;
                        progress = CREATE_SUU_REPO_STEPS + (int)(Convert.ToDouble(downLoadCount) / Convert.ToDouble(totalDownloadCounts) * iTotalProgress);
                        rollingText = string.Format("Downloading {0}/{1}: {2}", downLoadCount + 1, totalDownloadCounts, downloader.CurrentFileName);
                    }
                    Thread.Sleep(1000);
                }
                if (!string.IsNullOrEmpty(strErrorMessage))
                {
                    downloader.Cancel();
                    rollingText = "Error downloading some files";
                    strError = "Error downloading some files: \n" + strErrorMessage;
                    return false;
                }

            }
            else
            {
                rollingText = "Failed SUU Export process";            
                return false;
            }

            //All contents are downloading sucessfully here !

            RMDataServiceLibrary.CatalogParser.Manifest mf = Deserialize<RMDataServiceLibrary.CatalogParser.Manifest>(catalogXML);
            XmlSerializer xml_ser = new XmlSerializer(typeof(RMDataServiceLibrary.CatalogParser.Manifest));
            using (TextWriter tw = new StreamWriter(strDir + "Catalog.xml", false, Encoding.Unicode))
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                xml_ser.Serialize(tw, mf, ns);
            }

            ExportCatalogController.PostProcessXmlOutput(strDir + "Catalog.xml");

            XmlSerializer mySerializer = new XmlSerializer(typeof(RMDataServiceLibrary.CatalogParser.ManifestSoftwareBundle));

            foreach (RMDataServiceLibrary.CatalogParser.ManifestSoftwareBundle mfSoftwareBundle in mf.SoftwareBundle)
            {
                string strBundleFile = ResolvePathInDirectory(strDir, mfSoftwareBundle.path);
                if (strBundleFile == null)
                {
                    downloader.FileDownloadCompleted -= new DownloadFileCompletedDelegate(DownloadComplete);
                    rollingText = "Failed SUU Export process";
                    strError = "Invalid bundle path in catalog: " + mfSoftwareBundle.path;
                    return false;
                }

                using (TextWriter tw = new StreamWriter(strBundleFile, false, Encoding.Unicode))
                {
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    ns.Add("", "");
                    mySerializer.Serialize(tw, mfSoftwareBundle, ns);
                }
            }

            rollingText = "SUU Directory export completed";
            downloader.FileDownloadCompleted -= new DownloadFileCompletedDelegate(DownloadComplete);
            bHasWarnings = fileSecurity.HasWarnings;
            dictFileWarnings = fileSecurity.FileCertificateInfo;
            return true;
        }


        /// <summary>
        /// Resolves a relative path against the given directory.
        /// </summary>
        /// <returns>The full path, or null if it lies outside the directory</returns>
        private static string ResolvePathInDirectory(string baseDir, string relativePath)
        {
            string fullBase = Path.GetFullPath(baseDir);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullBase += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(baseDir + relativePath);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        private static T Deserialize<T>(string xml)        {
            if (String.IsNullOrEmpty(xml))
                return default(T);

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlReaderSettings settings = new XmlReaderSettings();

            using (StringReader textReader = new StringReader(xml))
            using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
            {
                return (T)serializer.Deserialize(xmlReader);
            }
        }

        /// <summary>
        /// Determines if the file needs CAB certificate file checked or not 
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns>True if filename(can be URL) refers to a local file</returns>
        private static bool IsLocalPath(string strFilePath)
        {
            try
            {
                if (strFilePath.ToLower().StartsWith("ftp.torritix.com") ||
                    strFilePath.ToLower().StartsWith("http:") ||
                    strFilePath.ToLower().StartsWith("ftp:") ||
                    strFilePath.ToLower().StartsWith("downloads.torritix.com"))
                {
                    return false;
                }
                
                Uri uri = new Uri(strFilePath);
                return uri.IsFile;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves the source location of each given update file and starts downloading them to the target directory.
        /// </summary>
        /// <param name="strTarget">Target directory for the downloaded files</param>
        /// <param name="UpdateFileList">Files to download, keyed by their guid</param>
        /// <param name="cancelToken">Cancellation token used to stop queuing downloads</param>
        /// <param name="downloader">Downloader that performs the downloads</param>
        /// <param name="tokenList">Receives the tokens of the started downloads</param>
        /// <returns>True if the operation succeeds</returns>
        private static bool DownloadFiles(String strTarget, Dictionary<Guid, string> UpdateFileList, CancellationToken cancelToken, DownloadManager.Downloader downloader, ref List<DownloadManager.Token> tokenList)
        {
            if (UpdateFileList.Count == 0)
            {
                return false;
            }

            bool warningNotified = false;

            //In this case, the 'Key' is a guid which can be used to find the remote file
            RMDataServiceLibrary.RMDatabase.Read.ReadDBFiles readDBFiles = new RMDataServiceLibrary.RMDatabase.Read.ReadDBFiles();
            Dictionary<string, string> files = new Dictionary<string, string>();

            foreach (KeyValuePair<Guid, string> entry in UpdateFileList)
            {
                RMDataServiceLibrary.RMDataStructure.FileCoreModel file = readDBFiles.ReadSingleFile(entry.Key);

                if (file != null)
                {
                    string strLocation = "";
                    if (!string.IsNullOrEmpty(file.ActualLocation) && File.Exists(file.ActualLocation))
                        strLocation = file.ActualLocation;
                    else
                       strLocation = file.BaseLocation + Path.DirectorySeparatorChar + file.Path;

                    if (!warningNotified && !IsLocalPath(strLocation))
                    {
                        if (OncheckConnection != null)
                        {
                            if (!OncheckConnection())
                                return false;

                            warningNotified = true;
                        }
                        
                    }

                    string strFileName = Path.GetDirectoryName(strTarget) + Path.DirectorySeparatorChar + Path.GetFileName(file.Path);
                    if (!files.ContainsKey(strFileName))
                    {
                        strLocation = strLocation.Replace("/", "\\");
                        files.Add(strFileName, strLocation);
                    }

                    
                }
                else
                {
                    string fileName = Path.GetDirectoryName(strTarget) + Path.DirectorySeparatorChar + Path.GetFileName(entry.Value);
                    if (!files.ContainsKey(fileName))            
                    {
                        string replacedFile = entry.Value.Replace("/", "\\");
                        files.Add(fileName, replacedFile);
                    }
                }
            }


            foreach (var updateFile in files)
            {
                if (cancelToken.IsCancellationRequested)
                {
                    break;
                }

                string fileName = Path.GetFileName(updateFile.Value);
                string strOutputFilename = null;
                if (fileName != null)
                {
                    fileName = fileName.Replace("/", "\\");
                    strOutputFilename = updateFile.Key;
                }
                
                string strSourcepath = updateFile.Value;
                strSourcepath = strSourcepath.Replace("/", "\\");

                lock (downloadTokenLock)
                {
                    DownloadManager.Token token = downloader.DownloadFileAsync(strSourcepath, strOutputFilename);
                    if (!completedBeforeAdd.Remove(token))
                        tokenList.Add(token);
                }

            }
            return true;
        }

        private static void DownloadComplete(Token dToken)
        {
            if (dToken.Result == DownloadManager.Result.Failure ||
                dToken.Result == DownloadManager.Result.Error)
            {
                strErrorMessage = Path.GetFileName(dToken.SourcePath);
            }
            lock (downloadTokenLock)
            {
                if (!downloadFiletokenList.Remove(dToken))
                    completedBeforeAdd.Add(dToken);
            }
        }

        /// <summary>
        /// Waits and checks on the download manager monitoring its downloads until the
        /// number of downloads for the repository are completed.
        /// </summary>
        /// <param name="strError">Containts the error result from the download manager</param>
        /// <param name="downloadManager">The current instance of the repository's download manager</param>
        /// <returns>True if all repository downloads were downloaded without error</returns>
        private static bool HaveAllRepoContentsDownloadedSuccessfully(ref string strError, IDownloadManager downloadManager, RepositoryController.Objects.Progress progress, IAdvancedCommandReporter commandReporter)
        {
            bool allDownloadsAreSuccessful = true;
            int oldCurrentCount = downloadManager.CurrentDownloads;
            while (downloadManager.CurrentDownloads < downloadManager.TotalDownloads)
            {
                if (ShouldCancel(commandReporter))
                {
                    downloadManager.CancelDownload();
                    strError = "Create SUU process canceled.";
                    return false;
                }

                UpdateProgress(downloadManager.CurrentDownloads - oldCurrentCount, progress, commandReporter);
                
                oldCurrentCount = downloadManager.CurrentDownloads;
                UpdateProgress(string.Format("Downloaded {0} / {1}", downloadManager.CurrentDownloads, downloadManager.TotalDownloads), progress, commandReporter);
                Thread.Sleep(0);
                strError = downloadManager.GetLastErrorMessage();
                if (!string.IsNullOrEmpty(strError))
                {
                    downloadManager.CancelDownload();
                    allDownloadsAreSuccessful = false;
                    break;
                }



            }
            return allDownloadsAreSuccessful;
        }

        /// <summary>
        /// Determines that all the bundles in the bundle collection of a
        /// directory repository are valid to export
        /// </summary>
        /// <param name="dicValidationResults"></param>
        /// <returns>True if all the bundles are valid for export</returns>
        private static bool AreAllBundlesValidForSUUExport(Dictionary<IBundle, IBundleValidation> dicValidationResults)
        {
            bool bIsValid = true;
            foreach (IBundleValidation bundleValidationObj in dicValidationResults.Values)
            {
                if (!bundleValidationObj.BundleIsValid)
                {
                    bIsValid = false;
                }
            }

            return bIsValid;
        }

        private static string CreateBaseFileStructureFromCab(string strDirectorySource, string strDirectoryDestination)
        {
            DirectoryInfo dirDestination = new DirectoryInfo(strDirectoryDestination);
            if (!Directory.Exists(dirDestination.FullName))
            {
                Directory.CreateDirectory(dirDestination.FullName);
            }

            DirectoryInfo dirSource = new DirectoryInfo(strDirectorySource);

            PluginPayload.PluginUtils objPluginUtils = new PluginPayload.PluginUtils();

            if (File.Exists(dirSource.FullName) && objPluginUtils.IsDigitallySigned(dirSource.FullName) == true)
                Utilities.BRIVOVO.CabUtilities.ExtractCab(dirSource.FullName, strDirectoryDestination);
            else
            {
                strDirectoryDestination = null;
                
            }
            return strDirectoryDestination;
        }



        /// <summary>
        /// From the appliction interface given this checks what bundles exist on the system
        /// and creates directory system with it
        /// </summary>
        /// <param name="strTarget">The path to the PC</param>
        /// <param name="repository">The repository to grab bundles from</param>
        /// <param name="controller">The application controller object</param>
        /// <param name="strError">A string to contain the error message if operation failes</param>
        /// <param name="commandReporter">An IAdavnceCommandReporter passed from GUI to report back current status of operation</param>
        /// <returns>True if operation succeeds, otherwise false</returns>
        public static bool CreateSUUDirectory(String strTarget, IRepository repository, IController controller, ref String strError,  IAdvancedCommandReporter commandReporter)
        {
            ISearch search = null;
            IStatus iStatus = controller.CreateSearch(ref search);
            List<IBundle> bundles = null;
            if (iStatus.Status == eStatus.Success)
            {
                iStatus = controller.SearchRepositoryForBundles(search, repository, ref bundles);
            }

            if (iStatus.Status == eStatus.Success)
            {
                return CreateSUUDirectory(strTarget, bundles, controller, ref strError, null, commandReporter);
            }
            else
            {
                strError = iStatus.Message;
                return false;
            }

        }

        /// <summary>
        /// Create an SUUISO based on the installed bundle parameters given
        /// </summary>
        /// <param name="strTarget">The path to the PC</param>
        /// <param name="repository">The repository to grab bundles from</param>
        /// <param name="controller">The application controller object</param>
        /// <param name="strError">A string to contain the error message if operation failes</param>
        /// <param name="commandReporter">An IAdavnceCommandReporter passed from GUI to report back current status of operation</param>
        /// <returns>True if operation succeeds, otherwise false</returns>
        public static bool CreateSUUISO(String strTarget, IRepository repository, IController controller, ref String strError, IAdvancedCommandReporter commandReporter)
        {
            ISearch search = null;
            IStatus iStatus = controller.CreateSearch(ref search);
            List<IBundle> bundles = null;
            if (iStatus.Status == eStatus.Success)
            {
                iStatus = controller.SearchRepositoryForBundles(search, repository, ref bundles);
            }

            if (iStatus.Status == eStatus.Success)
            {
                return CreateSUUISO(strTarget, bundles, controller, ref strError, commandReporter);
            }
            else
            {
                strError = iStatus.Message;
                return false;
            }
        }

      


        /// <summary>
        /// Create an SUU ISO from the given bundles, without a command reporter.
        /// </summary>
        public static bool CreateSUUISO(String strTarget, List<IBundle> lstBundles, IController controller, ref String strError)
        {
            return CreateSUUISO(strTarget, lstBundles, controller, ref strError, null);
        }

        public static bool CreateSUUISO(String strTarget, List<IBundle> lstBundles, IController controller, ref String strError, IAdvancedCommandReporter commandReporter)
        {
            Progress progress = new Progress{ Completed = 0, Total = 1 };
            TemporaryDirectory tempDir = new TemporaryDirectory();
            String strTempDir = tempDir.TempDirectoryString;
            int intNumberComponents = NumberComponents(lstBundles);
            UpdateProgress(0, intNumberComponents, progress, commandReporter);

            bool bStatus = CreateSUUDirectory(strTempDir, lstBundles, controller, ref strError, progress, commandReporter);
            if (bStatus)
            {
                UpdateProgress("Creating SUU ISO ...", progress, commandReporter);
                UpdateInterval (3, intNumberComponents - 1, commandReporter);
                bStatus = MakeISOAtLocation(strTempDir, strTarget);
            }
            UpdateProgress("SUU ISO completed", progress, commandReporter);
            UpdateInterval(0, 0, commandReporter);
            UpdateProgress(100, 100, progress, commandReporter);

            tempDir.Dispose();
            return bStatus;
        }

        /// <summary>
        /// Creates an SUU ISO that contains the catalog given by inXMLFile and the resPath containing the
        /// custom support for that catalog.  The ISO will be created at the path given by strTarget
        /// </summary>
        /// <param name="strTarget"></param>
        /// <param name="catalogXML"></param>
        /// <param name="fileList"></param>
        /// <param name="rollingText"></param>
        /// <param name="progress"></param>
        /// <param name="strError"></param>
        /// <param name="bHasWarnings"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        public static bool CreateSUUISO(String strTarget, String catalogXML, Dictionary<Guid, string> fileList, ref string rollingText, ref int progress, ref String strError, ref bool bHasWarnings, CancellationToken cancelToken, ref Dictionary<string, string> dictWarnings)
        {
            using (TemporaryDirectory tempDir = new TemporaryDirectory())
            {
                String tempDirectory = tempDir.TempDirectoryString;

                iTotalProgress = (int)(Convert.ToDouble(80) / 2.0);
                bool bStatus = CreateSUUDirectory(tempDirectory, catalogXML, fileList, ref rollingText, ref progress, ref strError, ref bHasWarnings, cancelToken, ref dictWarnings);

                if (bStatus)
                {
                    string strTempDir = tempDirectory;
                    rollingText = "Creating SUU ISO ...";
                    bStatus = MakeISOAtLocation(strTempDir, strTarget);
                }

                rollingText = "SUU ISO completed";
                return bStatus;
            }
        }

        /// <summary>
        /// Creates the ISO image from the given directory using the genisoimage tool
        /// </summary>
        /// <param name="strISODir">The directory holding the SUU contents</param>
        /// <param name="strOutputFileName">The user's target file for the iso</param>
        /// <returns>True if operation succeeds,otherwise false</returns>
        private static bool MakeISOAtLocation(String strISODir, String strOutputFileName)
        {

            String strExeDir = new DirectoryInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).Parent.FullName;
            String originalDirectory = System.IO.Directory.GetCurrentDirectory();
            // Make sure the directories exist
            DirectoryInfo dirOutputFileName = new DirectoryInfo(strOutputFileName);
            FileIOOperations.ConstructNestedFoldersIfNeeded(dirOutputFileName.Parent.FullName);            
            Directory.SetCurrentDirectory(strISODir);
            try
            {
                // Use the genisoimage approach
                ProcessThreads.ProcessRunner runner = new ProcessThreads.ProcessRunner();
                String toolFile = strExeDir + Path.DirectorySeparatorChar + "genisoimage";                
                String argString = @"-J -R -V CUSTOM_SUU -joliet-long -o """ + dirOutputFileName.FullName + @""" """ + strISODir + @"""";          
                short timeOut = 0;
                String outResult = "";
                String errorResult = "";
                int exitCode = 1;
                runner.RunProcess(toolFile, argString, timeOut, ref outResult, ref errorResult, ref exitCode);                
                return exitCode == 0;
            }
            finally
            {
                Directory.SetCurrentDirectory(originalDirectory);
            }            
        }

    }

}
