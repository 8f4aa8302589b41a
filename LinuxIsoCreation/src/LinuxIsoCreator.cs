/*
 * Builds a bootable Linux ISO image. A plug-in cab that passes a signature check is unpacked into
 * a temporary folder as the image template. Then apply_bundles.sh is installed or joined by a
 * custom script, packages are downloaded into lormeto_files/repository, and genisoimage is run
 * over the folder. One entry path searches a repository through a controller and reports through
 * IAdvancedCommandReporter. The other takes catalog XML and a file list, lays out one folder per
 * bundle with a generated apply_components.sh and readme, and reports through ref parameters and a
 * CancellationToken. Each stage needs the previous one, and every download must finish before the
 * image is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using PluginPayload;
using Utilities.BRIVOVO;
using RepositoryController.Objects;
using RMDataServiceLibrary.CatalogParser;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;
using ProcessThreads;
using RepositoryController;
using RMDataServiceLibrary;
using RMDataServiceLibrary.RMDatabase.Read;
using RepositoryManager.Utilities;
using Utilities;
using ManifestSoftwareBundle = RMDataServiceLibrary.CatalogParser.ManifestSoftwareBundle;

namespace LinuxIsoCreation
{
    /// <summary>
    /// Creation of Linux ISO appliance.
    /// The following tasks are done as part of this process:
    ///    
    /// 1. Extract the folder structure from the signed plug-in
    /// 2. Copy the repository content to the folder structure
    /// 3. Copy the bundle apply script
    /// 4. Create image
    /// </summary>
    public static partial class LinuxIsoCreator {

        /// <summary>
        /// Step budget for the plug-in extraction phase. The reporter-based CreateLinuxISO adds it
        /// to the reporter's total and reports 49, the budget minus one, as the step maximum while
        /// extracting. It credits all 50 steps at once when the cab is unpacked.
        /// </summary>
        private const int EXPAND_DTK_PLUGIN_STEPS = 50;

        #region checkConnection delegate function
        /// <summary>
        /// Signature of the connectivity probe raised through OncheckConnection.
        /// GenerateDownloadList treats a false result as a reason to abandon its whole download
        /// list.
        /// </summary>
        public delegate bool CheckConnection();

        /// <summary>
        /// Raised by GenerateDownloadList at most once per call, just before the first source that
        /// IsLocalPath rejects. With no subscriber the check is skipped and remote paths are used
        /// as they are. With several subscribers, invoking the delegate yields only the last
        /// handler's result.
        /// </summary>
        public static event CheckConnection OncheckConnection;       
        #endregion

        #region helper methods

        /// <summary>
        /// Classifies a download source. The four prefix tests run on the lowercased string, so two
        /// scheme prefixes and two host-name prefixes are rejected in any letter case before any
        /// parsing. Anything else must parse as an absolute Uri with the file scheme. A null, a
        /// relative path or any other string the Uri constructor rejects throws and lands in the
        /// catch, so it also counts as not local, and GenerateDownloadList then runs the connection
        /// check for it.
        /// </summary>
        private static bool IsLocalPath(string strFilePath)
        {
            try
            {
                if (strFilePath.ToLower().StartsWith("ftp.contoso.example") || strFilePath.ToLower().StartsWith("http:") || strFilePath.ToLower().StartsWith("ftp:") || strFilePath.ToLower().StartsWith("downloads.contoso.example"))
                    return false;

                var lFilePath = new Uri(strFilePath);
                return lFilePath.IsFile;
            }
            catch { return false; }
        }
        #endregion

        /// <summary>
        /// Created once in the static constructor with the tag "DTK". Being a settable static, any
        /// assignment replaces it for every caller in the process.
        /// </summary>
        public static IPayload ISOPayload { get; set; }

        /// <summary>
        /// Template folder beside the assembly: the parent of the assembly file's path, followed by
        /// isocreation and isolinux.
        /// </summary>
        public static string DefaultBaseISODirPath { get; private set; }

        /// <summary>
        /// Default apply_bundles.sh inside that template's lormeto_files folder.
        /// ReplaceOrAppendCustomBundleScript builds the same relative path on its own from the
        /// assembly CodeBase, so a change to the folder layout has to be made in both places.
        /// </summary>
        public static string DefaultBundleScriptPath { get; private set; }

        /// <summary>
        /// Runs once, before the class is first used. DirectoryInfo is built on the assembly file
        /// path, so Parent is the folder that holds the assembly. For an assembly in &lt;dir&gt;,
        /// the two paths become &lt;dir&gt;/isocreation/isolinux and
        /// &lt;dir&gt;/isocreation/isolinux/lormeto_files/apply_bundles.sh, using the platform
        /// separator.
        /// </summary>
        static LinuxIsoCreator() {
            ISOPayload = new Payload("DTK");
            var parentDirectory = new DirectoryInfo(Assembly.GetExecutingAssembly().Location);
            
            DefaultBaseISODirPath = parentDirectory.Parent.FullName + Path.DirectorySeparatorChar + "isocreation" + Path.DirectorySeparatorChar + "isolinux";
            DefaultBundleScriptPath = DefaultBaseISODirPath + Path.DirectorySeparatorChar + "lormeto_files" + Path.DirectorySeparatorChar + "apply_bundles.sh";
        }

        /// <summary>
        /// Counts components across the bundles found by the repository search. A null list, left
        /// when search creation fails, gives 0, as does an empty one. Each IBundle is cast to the
        /// concrete Bundle to reach Components, so bundles with 3 and 4 components give 7.
        /// </summary>
        private static int NumberComponents(List<IBundle> bundles) {
            if (bundles == null) { return 0; }
            var repoBundles = bundles.ConvertAll(Utilities.TypeConverter.ArbitraryCast<IBundle, Bundle>());
            var componentCount = repoBundles.Sum(bundle => bundle.Components.Count);
            return componentCount;
        }

        /// <summary>
        /// Creates new ISO appliance that can be burned
        /// using a PC to create files that can then
        /// be used to create a new Linux based ISO.
        /// </summary>
        /// <param name="strTarget">Where to copy the contents of the catalog</param>
        /// <param name="repository">Current repository</param>
        /// <param name="controller">Current controller</param>
        /// <param name="strError">Error if unsuccessful</param>
        /// <param name="commandReporter">Command reporter - for GUI hookup</param>
        /// <returns>True if created, returns false and error if not successful</returns>
        public static bool CreateLinuxISO( string strTarget, 
                                           IRepository repository, 
                                           IController controller, 
                                           ref string strError, 
                                           IAdvancedCommandReporter commandReporter) {
            // Shortest form: no custom script (null with NA), so only the default apply_bundles.sh
            // is installed. The caller's reporter still drives progress and cancellation.
            return CreateLinuxISO(null, 
                                        BRIVOVOUtilities.enumCustomScript.NA, 
                                        strTarget, 
                                        repository, 
                                        controller, 
                                        ref strError, 
                                        commandReporter);
        }

        /// <summary>
        /// Creates the ISO appliance without a command reporter.
        /// </summary>
        public static bool CreateLinuxISO( string strCustomBundleScript, 
                                           BRIVOVOUtilities.enumCustomScript enumCustomBundleScript, 
                                           string strTarget, 
                                           IRepository repository, 
                                           IController controller, 
                                           ref string strError) {
            // Passes a null reporter. Every progress helper then returns early and ShouldCancel is
            // always false, so this call can be neither canceled nor observed.
            return CreateLinuxISO(strCustomBundleScript, enumCustomBundleScript, strTarget, repository, controller, ref strError, null);
        }

        /// <summary>
        /// Repository-based build. The signed plug-in is unpacked into a temporary folder and
        /// apply_bundles.sh is installed. The Enterprise Linux bundles found by the controller are
        /// exported into lormeto_files/repository and awaited, and only then is genisoimage run
        /// over the folder. Cancellation is polled between stages, and a canceled or failed stage
        /// returns false with strError set. The exception is a search or export status other than
        /// Success: Created stays false and strError is left as it was.
        /// </summary>
        public static bool CreateLinuxISO( string strCustomBundleScript, 
                                           BRIVOVOUtilities.enumCustomScript enumCustomBundleScript, 
                                           string strTarget, 
                                           IRepository repository, 
                                           IController controller, 
                                           ref string strError, 
                                           IAdvancedCommandReporter commandReporter) {

            // Set true only after the export succeeds; it gates the ISO step and is the return
            // value.
            bool Created = false;
            // Boot image and boot catalog paths, relative to the template root, handed to
            // genisoimage as its -b and -c arguments. MakeISOAtLocation runs the tool from that
            // root, so both must stay relative.
            const string oldBinPath = @"isolinux/isolinux.bin";
            const string oldCatPath = @"isolinux/boot.catalog";

            // A null target becomes an empty string so the later Equals call cannot throw; empty
            // means the bare file name linuxIso.iso.
            if (strTarget == null)
            {
                strTarget = string.Empty;
            }
            // Without a reporter a new Progress is used, so the totals below can still be
            // computed.
            IProgress initialProgress = commandReporter != null ? commandReporter.CurrentProgress : new Progress();
            // A separate Progress continues from the reporter's counts, with
            // EXPAND_DTK_PLUGIN_STEPS added to the total. A reporter at 10 of 100 gives 10 of 150,
            // and finishing extraction moves it to 60 of 150.
            var progress = new Progress { Total = (initialProgress.Total) + EXPAND_DTK_PLUGIN_STEPS, Completed = (initialProgress.Completed) };

            // The extracted template, the installed scripts and the downloaded packages all live
            // in this temporary folder, scoped to the using block. The ISO must be written before
            // the block ends.
            using (var tempDirObj = new TemporaryDirectory())
            {

                UpdateProgress("Extracting Contoso Bootable ISO plug-in ...", progress, commandReporter);
                // While extracting, the reporter gets a rate of 2 and a step maximum of 49. Both
                // are reset to 0 once the cab is unpacked.
                UpdateInterval(2, (EXPAND_DTK_PLUGIN_STEPS - 1), commandReporter);
                                           
                if (ShouldCancel(commandReporter)) {
                    strError = "Create ISO process canceled.";
                    return false;
                }
                var strTempDirectory = tempDirObj.TempDirectoryString;

                // have to extract the plugin first
                var plugin = new PluginUtils();

                string strSourcePath = string.Empty;
                string strPluginVersion = string.Empty;

                // look for ones from the repository we need to copy
                plugin.GetLastestPlugin( Payload.LocalPayloadRoot,
                                               PluginUtils.RMPLUGIN_TAG.DDM, 
                                               ref strSourcePath, 
                                               ref strPluginVersion);

                // GetLastestPlugin fills strSourcePath with the plug-in it selects for the DDM tag
                // under the payload root. An empty path means none was found, and nothing has been
                // extracted yet.
                if( string.IsNullOrEmpty( strSourcePath ) )
                {
                    strError = @"Plug-in needed for ISO creation is corrupt or missing.";
                    return false;
                }

                // create the folder structure we need to run the ISO
                // copy the ISOLinux bundle - what smbios to run
                string strBaseISODir = CreateBaseFileStructureFromCab( strSourcePath, strTempDirectory);

                // CreateBaseFileStructureFromCab returns null when the plug-in file is missing or
                // fails the signature check, so this is where a rejected plug-in stops the build.
                if( string.IsNullOrEmpty( strBaseISODir ) )
                {
                    strError = @"Create ISO process failed with error.";
                    return false;
                }
                // Extraction is done, so the whole 50-step budget is credited at once.
                UpdateProgress(EXPAND_DTK_PLUGIN_STEPS, progress, commandReporter);
                UpdateInterval(0, 0, commandReporter);

                                           
                if (ShouldCancel(commandReporter)) {
                    strError = "Create ISO process canceled.";
                    return false;
                }

                if( string.IsNullOrEmpty( strBaseISODir ) )
                {
                    strError = "Could not create base directory structure for ISO creation.  Please make sure that the plug-in is present and properly signed by Contoso.";
                    Created = false;
                    return Created;
                }

                // The template is accepted only if its folder actually exists on disk.
                DirectoryInfo baseDir = new DirectoryInfo(strBaseISODir);
                if (!baseDir.Exists)
                {
                    strError = "Could not create base directory structure for ISO creation.  Please make sure that the plug-in is present and properly signed by Contoso.";
                    Created = false;
                    return Created;
                }

                IDownloadManager downloader = null;
                repository.Name = "repository";

                // Download repository to our prebuilt structure
                
                if (ShouldCancel(commandReporter)) {
                    strError = "Create ISO process canceled.";
                    return false;
                }
                                           
                // Packages are downloaded into lormeto_files/repository inside the extracted template,
                // next to apply_bundles.sh, so they end up on the image.
                string strFileDownloadDir = strBaseISODir + Path.DirectorySeparatorChar + "lormeto_files" + Path.DirectorySeparatorChar + "repository";

                // create the correct apply_bundles.sh script
                if (!ReplaceOrAppendCustomBundleScript( strBaseISODir,
                                                   strCustomBundleScript,
                                                   enumCustomBundleScript,
                                                   ref strError )
                    && !string.IsNullOrEmpty(strCustomBundleScript)
                    && !enumCustomBundleScript.Equals(BRIVOVOUtilities.enumCustomScript.NA))
                {
                    // The build stops only when the helper failed and a custom script with a mode
                    // other than NA was requested. The helper reports true only when it placed a
                    // custom script. With none requested, its false result is expected and
                    // ignored, and so is an exception raised while copying the default script.
                    return false;
                }

                // Filled by SearchRepositoryForBundles. It stays null if search creation fails,
                // which NumberComponents maps to 0.
                List<IBundle> createdBundles = null;
                ISearch advSearch = null;
                // The search object comes back through the ref argument; its status must be
                // Success before criteria are set.
                IStatus status = controller.CreateSearch(ref advSearch);
                if (status.Status == eStatus.Success) {
                    Dictionary<eSearchCriteria, string> advancedSearch;
                    advancedSearch = new Dictionary<eSearchCriteria, string>();
                    // A single criterion: the Enterprise Linux key paired with
                    // BRIVOVOComponents.EnterpriseLinux, so only those bundles are exported.
                    advancedSearch.Add(eSearchCriteria.DTK_EnterpriseLinux, BRIVOVOComponents.EnterpriseLinux);
                    advSearch.Criteria = advancedSearch;

                    // Results land in createdBundles through the ref argument. The status is
                    // checked only after the cancellation poll.
                    status = controller.SearchRepositoryForBundles(advSearch,
                                                               repository,
                                                               ref createdBundles);

                    if (ShouldCancel(commandReporter)) {
                        strError = "Create ISO process canceled.";
                        return false;
                    }

                    if (status.Status == eStatus.Success)
                    {
                                               
                        // Export writes into lormeto_files/repository inside the template and
                        // hands back the download manager through ref. The log path is the same
                        // one WriteComponentApplicationScript writes into its scripts.
                        status = controller.ExportDeploymentPackForRepository(strFileDownloadDir,
                                                                              createdBundles,
                                                                              ref downloader,
                                                                              @"/bundleapplicationlogs/apply_components.log");

                                                   
                        if (ShouldCancel(commandReporter)) {
                            strError = "Create ISO process canceled.";
                            return false;
                        }

                        if (status.Status == eStatus.Success)
                        {
                            // Set before waiting, so from here on it also records whether
                            // downloading ended cleanly.
                            Created = true;
                            // lastk remembers the count last credited to progress, so each pass
                            // adds only the downloads finished since.
                            int lastk = downloader.CurrentDownloads;

                            // Polls until the manager reports all files done. Each pass credits
                            // the difference to Completed: a jump from 4 to 7 finished files adds
                            // 3 steps. It then refreshes the message. Sleep(0) only yields the
                            // thread, so the loop re-checks at once. A non-empty last error ends
                            // the loop with Created false.
                            while (downloader.CurrentDownloads < downloader.TotalDownloads)
                            {
                                                           
                                if (ShouldCancel(commandReporter)) {
                                    // A cancel also stops the downloads still running before
                                    // returning.
                                    downloader.CancelDownload();
                                    strError = "Create ISO process canceled.";
                                    return false;
                                }

                                UpdateProgress(downloader.CurrentDownloads - lastk, progress, commandReporter);
                                lastk = downloader.CurrentDownloads;
                                                       
                                UpdateProgress(string.Format("Downloaded {0} / {1}", downloader.CurrentDownloads, downloader.TotalDownloads), progress, commandReporter);
                                Thread.Sleep(0);

                                strError = downloader.GetLastErrorMessage();
                                if (!string.IsNullOrEmpty(strError))
                                {
                                    Created = false;
                                    break;
                                }
                            }

                            // Rechecked after the loop, because the loop can also end when the
                            // counts meet while an error flag or message is set.
                            if (Created && (downloader.CheckError || !string.IsNullOrEmpty(downloader.GetLastErrorMessage())))
                            {
                                strError = downloader.GetLastErrorMessage();
                                Created = false;
                            }
                        }
                    }
                }

                // Counted after the search so it can size the ISO step. With 5 components the step
                // maximum below becomes 4; with none it becomes -1.
                int componentCount = NumberComponents(createdBundles);

                // Create the bootable ISO
                if (Created)
                {
                    // With an empty target the name stays relative. MakeISOAtLocation switches the
                    // current directory to the template root before resolving it, so such a name
                    // resolves inside the temporary folder.
                    string strOutputFileName = "linuxIso.iso";
                    // check for the proper destination
                    if (!strTarget.Equals(string.Empty))
                    {
                        // FullName turns a relative target into an absolute path against the
                        // current directory at this point, before MakeISOAtLocation changes it.
                        // The file goes directly into that folder, whose path MakeISOAtLocation
                        // passes to ConstructNestedFoldersIfNeeded.
                        DirectoryInfo directoryTarget = new DirectoryInfo(strTarget);
                        strOutputFileName = directoryTarget.FullName + Path.DirectorySeparatorChar + "linuxIso.iso";
                    }

                    UpdateProgress("Creating bootable ISO ...", progress, commandReporter);
                    UpdateInterval(3, componentCount-1, commandReporter);
                                               
                    if (ShouldCancel(commandReporter)) {
                        strError = "Create ISO process canceled.";
                        return false;
                    }

                    // The result depends only on genisoimage's exit code. On failure only a
                    // generic message reaches strError, while the tool's error output goes to the
                    // rolling log.
                    Created = MakeISOAtLocation(strBaseISODir,
                                                                    strOutputFileName,
                                                                    oldBinPath,
                                                                    oldCatPath);
                    if (!Created)
                    {
                        strError = @"ISO image creation failed";
                    }
                    // These run whether or not the image was built: the interval is reset and
                    // progress is forced to 100 of 100.
                    UpdateProgress("Bootable ISO completed", progress, commandReporter);
                    UpdateInterval(0, 0, commandReporter);
                    UpdateProgress(100, 100, progress, commandReporter);
                }
            }

            // Reached only when no early return fired. False here means a search, export, download
            // or ISO step did not succeed.
            return Created;
        }

        /// <summary>
        /// All progress helpers do nothing when there is no reporter, so a null commandReporter is
        /// allowed.
        /// </summary>
        private static void UpdateProgress(string message, Progress progress, IAdvancedCommandReporter commandReporter) {
            if(commandReporter == null) { return; }

            // Replaces the message on the shared Progress and republishes the same object to the
            // reporter.
            progress.Message = message;
            commandReporter.CurrentProgress = progress;
        }

        /// <summary>
        /// Adds stepNum to Completed without touching Total, so repeated calls accumulate; a
        /// negative step would move progress back.
        /// </summary>
        private static void UpdateProgress(int stepNum, Progress progress, IAdvancedCommandReporter commandReporter) {
            if(commandReporter == null) { return; }

            progress.Completed = progress.Completed + stepNum;
            commandReporter.CurrentProgress = progress;
        }

        /// <summary>
        /// Sets absolute values rather than adding to them, overwriting the total built up from the
        /// reporter's initial progress.
        /// </summary>
        private static void UpdateProgress(long stepNum, long total, Progress progress, IAdvancedCommandReporter commandReporter) {
            if(commandReporter == null) { return; }

            progress.Completed = stepNum;
            progress.Total = total;
            commandReporter.CurrentProgress = progress;
        }

        /// <summary>
        /// Passes the rate and step maximum straight to the reporter; callers pass 0, 0 to end an
        /// interval.
        /// </summary>
        private static void UpdateInterval(int progressRate, int stepMax, IAdvancedCommandReporter commandReporter) {
            if(commandReporter == null) { return; }

            commandReporter.StepMax = stepMax;
            commandReporter.ProgressRate = progressRate;
        }

        /// <summary>
        /// False without a reporter, so callers that pass none never stop early.
        /// </summary>
        private static bool ShouldCancel(IAdvancedCommandReporter commandReporter) {
            return commandReporter != null && commandReporter.ShouldCancel();
        }

        /// <summary>
        /// Call to create the ISO appliance.
        /// </summary>
        /// <param name="strCustomBundleScript"></param>
        /// <param name="catalogXML"></param>
        /// <param name="readmeTxt"></param>
        /// <param name="enumCustomBundleScript"></param>
        /// <param name="fileList"></param>
        /// <param name="strTarget"></param>
        /// <param name="strError"></param>
        /// <param name="rollingText"></param>
        /// <param name="progress"></param>
        /// <param name="cancelToken">Thread cancellation token</param>
        /// <returns></returns>
        public static bool CreateLinuxISO( string strCustomBundleScript, 
                                           string catalogXML,
                                           string readmeTxt,
                                           BRIVOVOUtilities.enumCustomScript enumCustomBundleScript,
                                           Dictionary<Guid, string> fileList, 
                                           string strTarget, 
                                           ref string strError, 
                                           ref string rollingText, 
                                           ref int progress,
                                           CancellationToken cancelToken) {
            // Gates the ISO step and is the return value. It is true only after CreateISODirectory
            // succeeds and every download finishes without error.
            bool Created = false;
            const string oldBinPath = @"isolinux/isolinux.bin";
            const string oldCatPath = @"isolinux/boot.catalog";

            // Null becomes empty so the later Equals check works; empty means the bare name
            // linuxIso.iso.
            if( strTarget == null )
            {
                strTarget = string.Empty;
            }

            using (var tempDirObj = new TemporaryDirectory())
            {
                // rollingText and progress are ref parameters, so each assignment writes straight
                // to the caller's variables when it runs, not at return. progress uses a 0 to 100
                // scale: 10 here, 10 to 90 while downloading, and 90 at the ISO step.
                rollingText = "Extracting Contoso Bootable ISO plug-in ...";
                progress = 10;
                // A cancel returns false with only rollingText changed; strError is left as it
                // was.
                if (cancelToken.IsCancellationRequested) {
                    rollingText = "Create Bootable ISO stopped.";
                    return false;
                }

                var strTempDirectory = tempDirObj.TempDirectoryString;

                // have to extract the plugin first
                var plugin = new PluginUtils();

                string strSourcePath = string.Empty;
                string strPluginVersion = string.Empty;

                // look for ones from the repository we need to copy
                string localPluginStore = Utility.GetAppDir() + System.IO.Path.DirectorySeparatorChar + "Payloads";

                // Unlike the repository-based overload, this one looks up the plug-in in the
                // Payloads folder under the application directory, not under
                // Payload.LocalPayloadRoot.
                plugin.GetLastestPlugin( localPluginStore,
                                               PluginUtils.RMPLUGIN_TAG.DDM,
                                               ref strSourcePath,
                                               ref strPluginVersion );

                // An empty path means no DDM-tagged plug-in was found; nothing has been extracted
                // yet.
                if( string.IsNullOrEmpty( strSourcePath ) )
                {
                    strError = @"Plug-in needed for ISO creation is corrupt or missing.";
                    return false;
                }

                // create the folder structure we need to run the ISO
                // copy the ISOLinux bundle - what smbios to run
                string strBaseISODir = CreateBaseFileStructureFromCab( strSourcePath, strTempDirectory);

                // Null means the plug-in file was missing or failed the signature check, so no
                // template was unpacked.
                if( string.IsNullOrEmpty( strBaseISODir ) )
                {
                    strError = @"Create ISO process failed with error.";
                    return false;
                }

                if (cancelToken.IsCancellationRequested) {
                    rollingText = "Create Bootable ISO stopped.";
                    return false;
                }

                if( string.IsNullOrEmpty( strBaseISODir ) )
                {
                    strError = "Could not create base directory structure for ISO creation.  Please make sure that the plug-in is present and properly signed by Contoso.";
                    Created = false;
                    return Created;
                }

                // The template folder must exist on disk before anything is laid out inside it.
                DirectoryInfo baseDir = new DirectoryInfo(strBaseISODir);
                if( !baseDir.Exists)
                {
                    strError = "Could not create base directory structure for ISO creation.  Please make sure that the plug-in is present and properly signed by Contoso.";
                    Created = false;
                    return Created;
                }

                // Assigned by CreateISODirectory through its out parameter, which sets it even
                // when that call returns false.
                IDownloadManager downloader = null;
                if (cancelToken.IsCancellationRequested) {
                    rollingText = "Create Bootable ISO stopped.";
                    return false;
                }

                // Same destination as in the repository-based overload, but here each bundle gets
                // its own subfolder below it.
                string strFileDownloadDir = strBaseISODir + Path.DirectorySeparatorChar + @"lormeto_files" + Path.DirectorySeparatorChar + "repository";

                // create the correct apply_bundles.sh script
                if (!ReplaceOrAppendCustomBundleScript( strBaseISODir,
                                                   strCustomBundleScript,
                                                   enumCustomBundleScript,
                                                   ref strError )
                    && !string.IsNullOrEmpty(strCustomBundleScript)
                    && !enumCustomBundleScript.Equals(BRIVOVOUtilities.enumCustomScript.NA))
                {
                    // Stops only when a custom script was requested and could not be placed.
                    // Without one, the helper's false result is expected and ignored.
                    return false;
                }

                // Download repository to our prebuilt structure

                if (CreateISODirectory(strFileDownloadDir,
                                       readmeTxt,
                                       catalogXML,
                                       fileList,
                                       out downloader,
                                       cancelToken)) {

                    // Reached only when CreateISODirectory succeeded. When it returns false, on a
                    // cancel or a failed connection check, this block is skipped and Created stays
                    // false. The method then returns false with strError unchanged.
                    if (cancelToken.IsCancellationRequested) {
                        rollingText = "Create Bootable ISO stopped.";
                        return false;
                    }

                    Created = true;
                    int lastk = downloader.CurrentDownloads;

                    // Checked before waiting. A zero total means no entry of fileList matched a
                    // package of any bundle: CreateISODirectory then never starts a download, and
                    // the loop below would end at once with nothing to put on the image.
                    if (downloader.CheckError || downloader.TotalDownloads == 0) {
                        downloader.CancelDownload();
                        rollingText = "Error downloading files";

                        // The manager's own message is preferred; the fixed text covers the case
                        // of zero files.
                        if (!string.IsNullOrEmpty(downloader.GetLastErrorMessage())) {
                            strError = downloader.GetLastErrorMessage();
                        }
                        else {
                            strError = "No files available for download.";
                        }

                        return false;
                    }

                    //wait until downloads are finished or there is an error.
                    while (downloader.CurrentDownloads < downloader.TotalDownloads) {

                        // Polled once a second. Cancel and error both stop the remaining downloads
                        // before returning.
                        if (cancelToken.IsCancellationRequested) {
                            rollingText = "Create Bootable ISO stopped.";
                            downloader.CancelDownload();
                            return false;
                        }

                        // Any error ends the whole build. The failed files' names, without
                        // folders, are listed comma-separated after a line break, such as a.bin,
                        // b.bin. Without such a list, the manager's last message is used.
                        if (downloader.CheckError) {
                            downloader.CancelDownload();
                            rollingText = "Error downloading some files";

                            if (downloader.FailedFiles.Count > 0) {
                                strError = "Failed downloading files: \n" + string.Join(", ", downloader.FailedFiles.Select(file => Path.GetFileName(file)));
                            }
                            else {
                                strError = downloader.GetLastErrorMessage();
                            }

                            return false;
                        }

                        lastk = downloader.CurrentDownloads;
                        rollingText = String.Format("Downloaded {0} / {1}", downloader.CurrentDownloads, downloader.TotalDownloads);
                        // Maps the download fraction onto 10 to 90: 3 of 12 files gives 10 + 0.25
                        // × 80 = 30. TotalDownloads cannot be zero here, as that case returned
                        // above.
                        progress = 10 + (int)(Convert.ToDouble(downloader.CurrentDownloads) / Convert.ToDouble(downloader.TotalDownloads) * 80);
                        // Waits a second between polls instead of yielding as the repository-based
                        // overload does.
                        Thread.Sleep(1000);
                    }

                    // The loop also ends when the counts meet, so an error raised by the last file
                    // is caught here.
                    if (downloader.CheckError) {
                        rollingText = "Error downloading some files";

                        if (downloader.FailedFiles.Count > 0) {
                            strError = "Failed downloading files: \n" + string.Join(", ", downloader.FailedFiles.Select(file => Path.GetFileName(file)));
                        }
                        else {
                            strError = downloader.GetLastErrorMessage();
                        }

                        return false;
                    }
                }

                // Create the bootable ISO
                if(Created)
                {
                    // As in the other overload, an empty target leaves a relative name. It
                    // resolves against the template root once MakeISOAtLocation changes the
                    // current directory.
                    string strOutputFileName = "linuxIso.iso";
                    // check for the proper destination
                    if( !strTarget.Equals( string.Empty))
                    {
                        DirectoryInfo directoryTarget = new DirectoryInfo(strTarget);
                        strOutputFileName = directoryTarget.FullName + Path.DirectorySeparatorChar + "linuxIso.iso";
                    }

                    rollingText = "Creating bootable ISO ...";
                    // The last progress value this method sets; it is not raised to 100 after the
                    // image is built.
                    progress = 90;

                    if (cancelToken.IsCancellationRequested) {
                        rollingText = "Create Bootable ISO stopped.";
                        return false;
                    }

                    // The result depends only on genisoimage's exit code. The tool's error output
                    // goes to the rolling log, not to strError.
                    Created = MakeISOAtLocation(strBaseISODir,
                                                                    strOutputFileName,
                                                                    oldBinPath,
                                                                    oldCatPath);
                    if( !Created)
                    {
                        strError = @"ISO image creation failed";
                    }
                    rollingText = "Bootable ISO completed";
                }
            }

            return Created;

        }

        /// <summary>
        /// Null or empty XML gives default(T), null for a class such as Manifest, without touching
        /// the serializer. Otherwise the whole string is read through an XmlReader with default
        /// settings and cast to T. Malformed XML or a root element that does not match T makes
        /// XmlSerializer throw, and nothing here catches it.
        /// </summary>
        private static T Deserialize<T>(string xml) {
            if (string.IsNullOrEmpty(xml)) { return default(T); }
            var serializer = new XmlSerializer(typeof(T));
            var settings = new XmlReaderSettings();

            using (var textReader = new StringReader(xml)) {
                using (var xmlReader = XmlReader.Create(textReader, settings)) {
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
        }

        /// <summary>
        /// Maps each file id to a download. The key is the destination path, strTarget plus the
        /// file's name; the value is a FilePath naming the source. A file known to the database
        /// uses its ActualLocation when that file exists on disk, otherwise BaseLocation joined
        /// with its Path. An unknown id falls back to the path stored in the list. Returns null
        /// only when the connection check fails. An empty list returns an empty map without reading
        /// the database.
        /// </summary>
        private static Dictionary<string, IFileAsset> GenerateDownloadList(
                                                         string strTarget,
                                                         Dictionary<Guid, string> UpdateFileList,
                                                         CancellationToken cancelToken,
                                                         List<FileCoreModel> fileModels) {
            var dict = new Dictionary<string, IFileAsset>();

            if (UpdateFileList.Count == 0) { return dict; }

            // Ensures OncheckConnection fires at most once per call, however many remote sources
            // follow.
            bool alreadyConnected = false;
            var rdf = new ReadDBFiles();

            foreach (var entry in UpdateFileList) {
                // A null result means the id is not in the file table; the else branch handles
                // that case.
                var fAsset = rdf.ReadSingleFile(entry.Key);
                if (fAsset != null) {
                    string fPath = string.Empty;
                    if (!string.IsNullOrEmpty(fAsset.ActualLocation) && File.Exists(fAsset.ActualLocation))
                    {
                        fPath = fAsset.ActualLocation;
                    }
                    else
                    {
                        // Example with the Windows separator: BaseLocation D:\store and Path
                        // pkgs/a.bin give D:\store\pkgs/a.bin. The slash replacement below turns
                        // this into D:\store\pkgs\a.bin.
                        fPath = fAsset.BaseLocation + Path.DirectorySeparatorChar + fAsset.Path;
                    }

                    // Only a path that IsLocalPath rejects triggers the check. A false answer
                    // abandons the whole list, which CreateISODirectory turns into a false return.
                    if (!alreadyConnected && !IsLocalPath(fPath) && OncheckConnection != null) {
                        var res = OncheckConnection();
                        if (!res) { return null; }
                        else { alreadyConnected = true; }
                    }

                    var fp = new FilePath();
                    // Forward slashes in the source path become backslashes on every platform.
                    fp.FullPath = fPath.Replace("/", "\\");
                    // The destination keeps only the file name, so two assets with the same name
                    // in different folders map to one target. The first wins and later ones are
                    // dropped.
                    var targetName = strTarget + Path.DirectorySeparatorChar + Path.GetFileName(fAsset.Path);
                    if (!dict.ContainsKey(targetName))
                        dict.Add(targetName, fp);
                }
                else {
                    var fPath = new FilePath();
                    // Ids missing from the table use the list's own value unchanged as the source
                    // path and take their target name from it.
                    fPath.FullPath = entry.Value;
                    var targetName = strTarget + Path.DirectorySeparatorChar + Path.GetFileName(entry.Value);
                    if (!dict.ContainsKey(targetName))
                        dict.Add(targetName, fPath);
                }
            }
            return dict;
        }

        /// <summary>
        /// Lays out one folder per bundle of the catalog under strTarget, each with the bundle's
        /// apply script and readme, and starts downloading the bundle's files into it.
        /// </summary>
        /// <param name="strTarget">Folder that receives the bundle folders</param>
        /// <param name="readmeTxt">Readme XML, one Bundle element with a Name attribute per bundle</param>
        /// <param name="catalogXML">Catalog holding the bundles to lay out</param>
        /// <param name="fileList">Files of the bundles, keyed by their guid</param>
        /// <param name="downloader">Download manager running the downloads</param>
        /// <param name="cancelToken">Thread cancellation token</param>
        /// <returns>False when canceled or when the connection check fails</returns>
        private static bool CreateISODirectory(string strTarget,
                                               string readmeTxt,
                                               string catalogXML,
                                               Dictionary<Guid, string> fileList,
                                               out IDownloadManager downloader,
                                               CancellationToken cancelToken) {
            // The manager is created and assigned to the out parameter before any other work, so
            // the caller receives it even when this returns false.
            var linuxDownloader = new LinuxDownloadManager.LinuxDownloadManager(new DownloadManager.ProtocolPolicy());
            downloader = linuxDownloader;

            // The catalog must deserialize to a non-null Manifest with SoftwareBundle entries for
            // the loop below to run.
            var manifest = Deserialize<Manifest>(catalogXML);
            // The whole file table is read once and reused for every bundle's name lookups.
            var fileModels = new ReadDBFiles().ReadAllFiles();
            // No readme text means no ReadMe.html is written. Non-empty text must be well-formed
            // XML, or Parse throws.
            XDocument readme = string.IsNullOrEmpty(readmeTxt) ? null : XDocument.Parse(readmeTxt);
            // Collects the downloads of every bundle as source asset to destination path, the
            // reverse of GenerateDownloadList's map. An asset already present keeps its first
            // destination.
            var mappingFiles = new Dictionary<IFileAsset, string>();

            foreach (ManifestSoftwareBundle bundle in manifest.SoftwareBundle) {
                // Cancellation is checked once per bundle, before any of its files are handled.
                if (cancelToken.IsCancellationRequested) { return false; }

                // The bundle's name comes from the first Name's first Display entry. The same
                // name, with illegal file-name characters replaced by underscores, names its
                // folder.
                string bundleName = bundle.Name[0].Display[0].Value;
                string strDir = strTarget + Path.DirectorySeparatorChar + FileIOOperations.ReplaceIllegalCharactersInFileName(bundleName, "_");
                // Keeps only the file names of the first Contents entry's packages: a package path
                // of drivers/x.bin yields x.bin.
                List<string> packages = bundle.Contents[0].Package.Select(package => Path.GetFileName(package.path)).ToList();

                // A file belongs to the bundle when its name, from the file table or else from the
                // list, is one of the bundle's packages.
                var bundleFiles = fileList.Where(entry => packages.Contains(
                                                    Path.GetFileName(fileModels.Where(file => file.FileID == entry.Key).Select(file => file.Path).FirstOrDefault() ?? entry.Value),
                                                    StringComparer.OrdinalIgnoreCase))
                                          .ToDictionary(entry => entry.Key, entry => entry.Value);
                // Called with the matched subset only, so files that match no bundle package are
                // never downloaded. A null result means the connection check failed, which ends
                // the whole layout.
                var downloads = GenerateDownloadList(strDir, bundleFiles, cancelToken, fileModels);
                if (downloads == null) { return false; }
                foreach (var entry in downloads) {
                    if (!mappingFiles.ContainsKey(entry.Value)) { mappingFiles.Add(entry.Value, entry.Key); }
                }

                // Written before the readme because it creates the bundle folder, which
                // File.WriteAllText needs. The script lists every package of the bundle, whether
                // or not a file was matched for it.
                WriteComponentApplicationScript(strDir, bundleName, packages);

                // The readme is the first Bundle element anywhere in the document whose Name
                // attribute equals the bundle name, ignoring case. A missing attribute casts to
                // null and never matches. Its Value, the concatenated text of the element and its
                // descendants, is written as ReadMe.html.
                XElement bundleReadme = readme == null ? null : readme.Descendants("Bundle").FirstOrDefault(
                    element => string.Equals((string)element.Attribute("Name"), bundleName, StringComparison.OrdinalIgnoreCase));
                if (bundleReadme != null) {
                    File.WriteAllText(strDir + Path.DirectorySeparatorChar + "ReadMe.html", bundleReadme.Value);
                }
            }

            // The total is set even when it is zero, which the caller treats as an error.
            // Downloading starts only when there is something to fetch; the caller then polls the
            // manager's counts.
            linuxDownloader.SetTotalDownloads(mappingFiles.Count);
            if (mappingFiles.Count > 0) {
                linuxDownloader.SetListOfDownloadFiles(mappingFiles);
                linuxDownloader.DownloadFiles();
            }
            return true;
        }

        /// <summary>
        /// Utility function to pair the file extracted from the bundle with the bundle's name as described in the Catalog XML
        /// </summary>
        /// <param name="strOutputDir">Directory to save the file to</param>
        /// <param name="bundleName">Name of the bundle in catalog.xml(PackageID attribute on the manifest tag)</param>
        /// <param name="lstFileNames">List of extracted files</param>
        /// <returns></returns>
        public static IStatus WriteComponentApplicationScript( string strOutputDir, 
                                                               string bundleName, 
                                                               List<string> lstFileNames) {
            // FileInfo is used only for FullName, which turns a relative folder into an absolute
            // one.
            var di = new FileInfo(strOutputDir);
            var strOutputFile = di.FullName + Path.DirectorySeparatorChar + "apply_components.sh";
            // An existing apply_components.sh is never overwritten; a second script in the same
            // folder becomes apply_components_1.sh.
            strOutputFile = GetUniqueFilePath(strOutputFile);
            // The folder is created even for an empty list, so callers can write other files into
            // it afterwards.
            if (!Directory.Exists(Path.GetDirectoryName(strOutputFile))) {
                Directory.CreateDirectory(Path.GetDirectoryName(strOutputFile));
            }


            // Success on every path in this method; a write failure surfaces as an exception
            // instead.
            IStatus oStatus = new CommandStatus(eStatus.Success);

            if (lstFileNames.Count > 0)
            {
                // Script layout: bash header, banner, a version line such as v3.1.2, one block per
                // file, and the exit footer.
                StreamWriter swAppScript = new StreamWriter(strOutputFile);
                LinuxScriptGenerationSetup(ref swAppScript);

                swAppScript.WriteLine(BaseScriptText());
                swAppScript.WriteLine(String.Format("echo Created by Contoso Repository Manager {0}", LORMETOVersion()));

                // loop through and add the Bundles
                foreach (string s in lstFileNames)
                {
                    // LinuxWriteApplicationScript returns true every time, so every file gets a
                    // block; a false return would drop the rest.
                    if (!LinuxWriteApplicationScript(s, swAppScript, @"/bundleapplicationlogs/apply_components.log"))
                        break;
                }

                LinuxScriptGenerationTearDown(ref swAppScript, @"/bundleapplicationlogs/apply_components.log");

                // Close flushes the buffered script text to the file and releases it.
                swAppScript.Close();
            }
            else
            {
                oStatus = new CommandStatus(eStatus.Success);
            }

            return oStatus;

        }

        /// <summary>
        /// Banner line that each generated script echoes first.
        /// </summary>
        private static string BaseScriptText()
        {
            return "echo Contoso Inc. Auto-Generated Sample Bundle Execution Script";
        }

        private static string LORMETOVersion()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;

            string strVersion = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);

            return "v" + strVersion;
        }

        /// <summary>
        /// Utility function modifying a file name with a counter if a file with the same name exists in a given path
        /// </summary>
        /// <param name="fullPath">The path to be searched in</param>
        /// <returns></returns>
        private static string GetUniqueFilePath(string fullPath) {
            // Suffixes are tried from 1 upward on the original base name. For a.sh, with a.sh and
            // a_1.sh present, the result is a_2.sh. Each collision is traced.
            string dir = Path.GetDirectoryName(fullPath);
            string filename = Path.GetFileNameWithoutExtension(fullPath);
            string extension = Path.GetExtension(fullPath);
            int counter = 1;

            while (File.Exists(fullPath)) {
                RollingTrace.TraceInformation("File with same name found: " + fullPath);
                fullPath = Path.Combine(dir, filename + "_" + counter + extension);
                ++counter;
            }

            return fullPath;
        }
        /// <summary>
        /// Footer that echoes the log path and final status, then exits with RETURN_STATUS. Whoever
        /// runs the script sees status 1 if any package failed.
        /// </summary>
        private static void LinuxScriptGenerationTearDown(ref StreamWriter scriptWriter, string strLogFileName)
        {
            scriptWriter.WriteLine("echo Please see log, located at {0} for details of the script execution", 
                @strLogFileName);
            scriptWriter.WriteLine("echo script exited with status $RETURN_STATUS");
            scriptWriter.WriteLine("exit $RETURN_STATUS");
        }

        /// <summary>
        /// Scripting function
        /// </summary>
        /// <param name="swWriter"></param>
        private static void LinuxScriptGenerationSetup(ref StreamWriter swWriter)
        {
            // Forces Unix line endings on every platform, because a carriage return at the end of
            // each line would break the script under bash. RETURN_STATUS starts at 0 and is raised
            // by each package block.
            swWriter.NewLine = "\n";
            swWriter.WriteLine("#!/bin/bash");
            swWriter.WriteLine("RETURN_STATUS=0");
        }

        /// <summary>
        /// Writes the script lines that run a single
        /// extracted file and check its exit status.
        /// </summary>
        /// <param name="FileName">Name of the file to be run</param>
        /// <param name="swApplicationScript">Streamwriter to write</param>
        /// <param name="strLogFileName">Current logfile</param>
        /// <returns>Bool - true if okay, false if error</returns>
        private static bool LinuxWriteApplicationScript(string FileName, StreamWriter swApplicationScript,
                                                   string strLogFileName)
        {
            // Each package runs from the script's current folder with -q. Its output is both shown
            // and appended to the log through tee.
            swApplicationScript.WriteLine("echo Preparing to execute {0}", FileName);
            swApplicationScript.WriteLine("echo Executing {0} | tee -a {1}", FileName, strLogFileName);
            swApplicationScript.WriteLine("./{0} -q | tee -a {1}", FileName, strLogFileName);
            // PIPESTATUS[0] holds the exit code of the package rather than of tee. PIPESTATUS is a
            // bash array, so the generated script's shebang names bash.
            swApplicationScript.WriteLine("DUP_STATUS=${PIPESTATUS[0]}");
            // Exit statuses 1, 9 and 127 set RETURN_STATUS to 1. Any other status, 0 included,
            // leaves it as it was, so one failure marks the whole script. These lines are written
            // without format arguments, so their ${...} text goes out unchanged; adding an
            // argument would make WriteLine parse the braces as format items.
            swApplicationScript.WriteLine("if [ ${DUP_STATUS} -eq 1 ]; ");
            swApplicationScript.WriteLine("then");
            swApplicationScript.WriteLine("RETURN_STATUS=1");
            swApplicationScript.WriteLine("fi");
            swApplicationScript.WriteLine("if [ ${DUP_STATUS} -eq 9 ]; ");
            swApplicationScript.WriteLine("then");
            swApplicationScript.WriteLine("RETURN_STATUS=1");
            swApplicationScript.WriteLine("fi");
            swApplicationScript.WriteLine("if [ ${DUP_STATUS} -eq 127 ]; "); //Unknown executable...
            swApplicationScript.WriteLine("then");
            swApplicationScript.WriteLine("RETURN_STATUS=1");
            swApplicationScript.WriteLine("fi");

            return true;
        }

        /// <summary>
        /// Function to create a complete folder structure
        /// from the signed content cab
        /// </summary>
        /// <param name="strDirectorySource">Directory that contains the DTK CAB file</param>
        /// <param name="strDirectoryDestination">Folder to create all the needed folders and move the files into</param>
        /// <returns></returns>
        private static string CreateBaseFileStructureFromCab(string strDirectorySource, string strDirectoryDestination)
        {
            // The destination folder is created first, so it exists even when the plug-in is
            // rejected.
            DirectoryInfo dirDest = new DirectoryInfo(strDirectoryDestination);

            if (!Directory.Exists(dirDest.FullName))
            {
                Directory.CreateDirectory(dirDest.FullName);
            }

            // The source is a file path, the plug-in cab found by GetLastestPlugin. It must exist
            // as a file and pass PluginUtils' signature check before it is unpacked into the
            // destination.
            DirectoryInfo dirSourceBase = new DirectoryInfo(strDirectorySource);

            // check that the source exists
            PluginUtils plugin = new PluginUtils();
            if (File.Exists(dirSourceBase.FullName) && plugin.IsDigitallySigned(dirSourceBase.FullName))
            {
                CabUtilities.ExtractCab(dirSourceBase.FullName, strDirectoryDestination);
            }
            else
            {
                // Null tells both CreateLinuxISO callers to stop with an error.
                strDirectoryDestination = null;
            }

                        
            return strDirectoryDestination;
        }

        /// <summary>
        /// Copies the default bundle apply script into the ISO folder
        /// and replaces it with the custom script or adds the custom
        /// script next to it.
        /// </summary>
        /// <param name="strISODir">Directory that contains the contents of the ISO to create</param>
        /// <param name="strCustomBundleScript">Custom bundle apply script</param>
        /// <param name="enumCustomBundleScript">Custom bundle Script type</param>
        /// <param name="strError">Text containing the error</param>
        /// <returns>Was the file replaced</returns>
        private static bool ReplaceOrAppendCustomBundleScript( string strISODir,
                                                               string strCustomBundleScript,
                                                               BRIVOVOUtilities.enumCustomScript enumCustomBundleScript,
                                                               ref string strError)
        {
            // True only when a custom script was copied; copying just the default leaves it false.
            bool Replaced = false;
            try
            {
                const string destinationScriptFileName = "apply_bundles.sh";

                string strLormetoFilesDir = Path.Combine(strISODir, "lormeto_files");

                // Locates the installed template through the assembly CodeBase. The URI path is
                // unescaped, so characters encoded as %20 and the like become literal before the
                // folder is taken.
                string thisAssemblyCodeBase = Assembly.GetExecutingAssembly().CodeBase;

                UriBuilder u = new UriBuilder(thisAssemblyCodeBase);

                string rootDir = Path.GetDirectoryName(Uri.UnescapeDataString(u.Path));
                string strSourceBundleApplyScript = Path.Combine(rootDir, "isocreation");
                strSourceBundleApplyScript = Path.Combine(strSourceBundleApplyScript, "isolinux");
                strSourceBundleApplyScript = Path.Combine(strSourceBundleApplyScript, "lormeto_files");
                strSourceBundleApplyScript = Path.Combine(strSourceBundleApplyScript, destinationScriptFileName);
                // The default script from the installed template overwrites the one unpacked from
                // the plug-in. If the installed copy is missing, the unpacked one stays.
                if (File.Exists(strSourceBundleApplyScript))
                {
                    string strDestinationBundleApplyScript = Path.Combine(strLormetoFilesDir, destinationScriptFileName);
                    // Attributes are reset to Normal and the file deleted first, so a read-only
                    // copy from the cab does not block the copy.
                    if (File.Exists(strDestinationBundleApplyScript))
                    {
                        File.SetAttributes(strDestinationBundleApplyScript, FileAttributes.Normal);
                        File.Delete(strDestinationBundleApplyScript);
                    }
                    File.Copy(strSourceBundleApplyScript, strDestinationBundleApplyScript, overwrite: true);
                }

                if (!string.IsNullOrEmpty(strCustomBundleScript)
                    && !string.IsNullOrEmpty(strISODir)
                    && !(enumCustomBundleScript.Equals(BRIVOVOUtilities.enumCustomScript.NA)))
                {
                    // Find the apply script in the destination directory
                    string[] Files = Directory.GetFiles(strLormetoFilesDir, "*.sh");

                    string strApplyScript = null;

                    foreach (string file in Files)
                    {
                        if (Path.GetFileName(file).Trim().Equals(destinationScriptFileName))
                        {
                            strApplyScript = file;
                            break;
                        }
                    }

                    // Replace overwrites apply_bundles.sh with the custom script, clearing
                    // read-only first. If no apply_bundles.sh was found, strApplyScript is null
                    // and the File calls throw, which the catch turns into an error message.
                    if (enumCustomBundleScript.Equals(BRIVOVOUtilities.enumCustomScript.Replace))
                    {
                        // Remove read only if needed
                        File.SetAttributes(strApplyScript, File.GetAttributes(strApplyScript) & ~FileAttributes.ReadOnly);
                        File.Copy(strCustomBundleScript, strApplyScript,true);
                        Replaced = true;
                    }

                    // Copy ad return parameter specified
                    else if (enumCustomBundleScript.Equals(BRIVOVOUtilities.enumCustomScript.Parameter))
                    {
                        // Parameter keeps apply_bundles.sh and adds the custom script beside it
                        // under its own file name, overwriting an earlier copy of that name.
                        File.Copy(strCustomBundleScript, strLormetoFilesDir + Path.DirectorySeparatorChar + Path.GetFileName(strCustomBundleScript), true);
                        Replaced = true;
                    }
                }
            }
            catch (Exception e)
            {
                // An IO error, a missing custom file or an unreadable folder all end up here as
                // this message with a false result.
                strError = "Error while inserting custom bundle script, Error : " + e.Message;
                Replaced = false;
            }

            return Replaced;
        }

        /// <summary>
        /// Copies all files from the base template into a new
        /// temporary directory.
        /// </summary>
        /// <param name="strBaseISODir">Directory that contains all the needed folders and files</param>
        /// <returns></returns>
        private static string CreateBaseIsoFileStructure(string strBaseISODir)
        {
            // The new temporary folder is emptied by deleting and recreating it, then the whole
            // template tree is copied in. A missing template gives null.
            TemporaryDirectory tempDir = new TemporaryDirectory();
            string strTempDirectory = tempDir.TempDirectoryString;

            string strBaseStructure = strBaseISODir;

            DirectoryInfo dirTempBase = new DirectoryInfo(strTempDirectory);

            if (Directory.Exists(dirTempBase.FullName))
            {
                Directory.Delete(dirTempBase.FullName, true);
                Directory.CreateDirectory(dirTempBase.FullName);
            }

            if (Directory.Exists( strBaseStructure ))
            {
                FileIOOperations.CopyDirectory(strBaseStructure, strTempDirectory);
            }
            else
            {
                // nothing to base our work off of
                strTempDirectory = null;
            }

            return strTempDirectory;
        }

                         
        /// <summary>
        /// Call to create the .iso from the created ISOLinux files
        /// </summary>
        /// <param name="strISODir"></param>
        /// <param name="strOutputFileName"></param>
        /// <returns>Was the ISO created?</returns>
        private static bool MakeISOAtLocation(string strISODir, string strOutputFileName, string strBinPath, string strCatalogPath)
        {
            // Setup the path of the genisoimage executable
            var parentDirectory = new DirectoryInfo(Assembly.GetExecutingAssembly().Location);
            // genisoimage is expected in the folder that holds this assembly.
            string ExecFileName = parentDirectory.Parent.FullName;


            // Save the current directory
            string origDir = System.IO.Directory.GetCurrentDirectory();

            // Set it to the working directory
            System.IO.Directory.SetCurrentDirectory(strISODir);


            // Determine whether the destiniation exists or not
            DirectoryInfo fInfo = new DirectoryInfo(strOutputFileName);
            // The output file's parent folder is created before the tool runs; DirectoryInfo is
            // used only to reach Parent. A relative output name resolves against the template
            // root, as the current directory has just changed.
            FileIOOperations.ConstructNestedFoldersIfNeeded(fInfo.Parent.FullName);

            // Call the process with our params
            ProcessRunner PR = new ProcessRunner();

            string exe = ExecFileName + Path.DirectorySeparatorChar + "genisoimage";
            // Example: for output /out/linuxIso.iso the arguments are -r -b
            // "isolinux/isolinux.bin" -c "isolinux/boot.catalog" -o "/out/linuxIso.iso"
            // -relaxed-filenames -no-emul-boot -boot-info-table . Double quotes inside the output
            // name are backslash-escaped; the boot paths are inserted as they are.
            string args = "-r -b " + "\"" + strBinPath +  "\" " +  "-c " + "\"" + strCatalogPath  +  "\" " + 
                          "-o " + "\"" + strOutputFileName.Replace("\"", "\\\"") + "\" " + 
                          "-relaxed-filenames " + 
                          "-no-emul-boot " +
                          "-boot-info-table " + 
                          ".";
            short timeOut = 0;
            string error = "";
            string sysOut = "";
            // Starts at 1, so a run that never writes the code counts as a failure.
            int exitCode = 1;

            try
            {
                // The working directory is the template root, so the final "." and the relative -b
                // and -c paths resolve there. The current directory is process-wide: other threads
                // see the change until the finally restores it, which happens even if RunProcess
                // throws.
                PR.RunProcess(exe, args, timeOut, ref sysOut, ref error, ref exitCode);
            }
            finally
            {
                // Set it to the previous directory
                System.IO.Directory.SetCurrentDirectory(origDir);
            }

            // The tool's stderr is logged on failure.
            if (exitCode != 0) //0 is the linux equivalent of exitCode 0
            {
                // Only the error output is logged; the standard output captured in sysOut is
                // discarded.
                RollingTrace.TraceError("ISO image creation failed with error: \n" + error);
            }

            // Success depends only on the exit code.
            bool blComplete = (exitCode == 0);    //0 is the linux equivalent of exitCode 0

            return blComplete;
        }

        /// <summary>
        /// Creates the start of the script needed to apply bundles
        /// to our SKU.
        /// </summary>
        /// <param name="scriptWriter"></param>
        /// <param name="firstSysID"></param>
        /// <param name="firstBundleFolder"></param>
        /// <returns></returns>
        private static bool InitiateSystemIDScript(ref StreamWriter scriptWriter, string firstSysID, string firstBundleFolder)
        {
            // check to make sure we opened it
            if (scriptWriter != null)
            {
                // Starts a /bin/sh script that reads the system id from the syscfg tool and opens
                // an if-chain on it. ${TMPSTRING##*=} keeps what follows the last '=', so output
                // of the form key=value leaves value. The if is left open: AppendSystemID adds
                // elif branches, and the caller must write the closing fi. A null writer writes
                // nothing and returns false.
                scriptWriter.NewLine = "\n";
                scriptWriter.WriteLine("#!/bin/sh");
                scriptWriter.WriteLine("MATCHEDBUNDLE=\"\"");
                scriptWriter.WriteLine("TMPSTRING=$(/opt/contoso/toolkit/bin/syscfg --sysid)");
                scriptWriter.WriteLine("SYSID=${TMPSTRING##*=}");
                scriptWriter.WriteLine(String.Format("if [ \"$SYSID\" == \"{0}\" ]", firstSysID));
                scriptWriter.WriteLine("then");
                scriptWriter.WriteLine(String.Format("MATCHEDBUNDLE=\"{0}\"", firstBundleFolder));
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Appends the new system id to the apply script
        /// </summary>
        /// <param name="scriptWriter"></param>
        /// <param name="sysID"></param>
        /// <param name="bundleFolder"></param>
        /// <returns></returns>
        private static bool AppendSystemID(ref StreamWriter scriptWriter, string sysID, string bundleFolder)
        {
            // check to make sure we have a IO stream to write to
            if (scriptWriter != null)
            {
                // Adds one elif branch to the open chain. The order of calls sets the matching
                // order, and the first id that matches wins.
                scriptWriter.WriteLine(String.Format("elif [ \"$SYSID\" == \"{0}\" ]", sysID));
                scriptWriter.WriteLine("then");
                scriptWriter.WriteLine(String.Format("MATCHEDBUNDLE=\"{0}\"", bundleFolder));
                return true;
            }

            return false;
        }
    }
}
