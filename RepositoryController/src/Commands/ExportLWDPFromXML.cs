/*
 * Exports a manifest's software bundles as lightweight deployment folders: each bundle gets a
 * generated install script, an optional readme and its package files, which a download manager
 * then copies or fetches into place. CreateLWDP is the entry point; it calls CreateBaseDirectory,
 * which deserializes the manifest, picks a Linux or Windows download manager, writes the scripts
 * and readmes, queues the files and starts the download. CreateLWDP then polls the manager's
 * counters to report progress and to collect the first failure. GenerateDownloadList fills the
 * shared static hashListOfFiles, which CreateLWDP reads afterwards to map a failed source path
 * back to its destination.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using DownloadManager;
using HtmlAgilityPack;
using Interfaces.Applications.Objects;
using LinuxDownloadManager;
using RepositoryController.Objects;
using RMDataServiceLibrary.CatalogParser;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;
using Utilities;
using Path = System.IO.Path;
using System.Threading;
using System.Xml.Linq;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Every member is static, so the event subscriber and the file dictionary are shared by all
    /// callers of the export.
    /// </summary>
    public class ExportLWDPFromXML
    {
        /// <summary>
        /// Returns false when the network needed for remote files is unavailable.
        /// </summary>
        public delegate bool CheckConnection();

        /// <summary>
        /// Raised at most once per GenerateDownloadList call, before the first remote file is
        /// listed; with no subscriber the check is skipped.
        /// </summary>
        public static event CheckConnection OncheckConnection;

        /// <summary>
        /// Returns true only if the directories were built and every queued download finished
        /// without an error message. rollingText and progress are written through ref for the
        /// caller to show status, and cancellation is checked before setup, after setup and on each
        /// poll. FailedFiles receives the destination path of the failing file, and CertWarnings is
        /// replaced only when the Windows manager reports warnings.
        /// </summary>
        public static bool CreateLWDP(string catalogXML, bool bforceOption, bool bCombineOption, string readmeTxt, Dictionary<Guid, string> fileList, string strTarget,
                                       ref string strError, ref string rollingText, ref int progress, CancellationToken cancelToken, ref bool bhasWarnings,
                                       ref Dictionary<string, string> CertWarnings, ref List<string> FailedFiles)
        {
            bool bRetVal = false;
            // A null target is treated as an empty string so the path concatenations further down
            // do not fail.
            if (strTarget == null)
            {
                strTarget = string.Empty;
            }
            rollingText = "Exporting to Light Weight Deployment Scripts ...";
            progress = 10;

            if (cancelToken.IsCancellationRequested)
            {
                rollingText = "Export operation stopped.";
                return false;
            }

            IDownloadManager dManager = null;
            if (CreateBaseDirectory(strTarget, bforceOption, bCombineOption, catalogXML, readmeTxt, fileList, ref dManager, cancelToken))
            {
                if (cancelToken.IsCancellationRequested)
                {
                    rollingText = "Export operation stopped.";
                    return false;
                }
                bRetVal = true;

                var currentDownloads = dManager.CurrentDownloads;
                // Polls once a second until the manager's completed count reaches its total; if
                // nothing was queued, both counts stay equal and the loop is skipped.
                while (dManager.CurrentDownloads < dManager.TotalDownloads)
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        rollingText = "Export operation stopped.";
                        dManager.CancelDownload();
                        return false;
                    }

                    currentDownloads = dManager.CurrentDownloads;
                    rollingText = String.Format("Downloaded {0} / {1}", currentDownloads, dManager.TotalDownloads);
                    // The first 10 percent is the setup phase and downloads fill the remaining 90;
                    // for example, 3 of 6 files done gives 10 + 0.5 * 90 = 55.
                    progress = 10 + (int)(Convert.ToDouble(dManager.CurrentDownloads) / Convert.ToDouble(dManager.TotalDownloads) * 90);

                    Thread.Sleep(1000);
                    // Any error message ends the wait: the download is cancelled and the export
                    // reports failure.
                    if (!String.IsNullOrEmpty(dManager.GetLastErrorMessage()))
                    {
                        // Only the first failed file is mapped back, by a case-insensitive
                        // comparison of its source path against the assets built in
                        // GenerateDownloadList.
                        string sPath = dManager.FailedFiles.First().ToLower();
                        var fileNeeded = hashListOfFiles.Values.Where(file => file.FullPath.ToLower() == sPath.ToLower());
                        if (fileNeeded.FirstOrDefault() != null)
                        {
                            var strFile = (hashListOfFiles.FirstOrDefault(item => item.Value == fileNeeded.First()).Key as string);
                            FailedFiles.Add(strFile);

                            // For a local source that no longer exists, the error becomes the
                            // standard file-not-found message instead of the manager's message.
                            if (IsLocalPath(fileNeeded.First().FullPath))
                            {
                                if (!File.Exists(fileNeeded.First().FullPath))
                                {
                                    FileNotFoundException ex = new FileNotFoundException();
                                    strError = ex.Message;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(strError))
                        {
                            strError = dManager.GetLastErrorMessage();
                        }
                        dManager.CancelDownload();
                        bRetVal = false;
                        
                        break;
                    }
                    
                }

                // Certificate warnings are read only from the Windows download manager, matched by
                // its exact type.
                if (bRetVal && dManager.GetType() == typeof(DownloadManager.DownloadManager))
                {
                    DownloadManager.DownloadManager DownloadMgr = (DownloadManager.DownloadManager)dManager;
                    if (DownloadMgr.DownloadHasWarnings)
                    {
                        bhasWarnings = true;
                        CertWarnings = DownloadMgr.FileCertWarnings;
                    }   
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns default(T), which is null for the manifest class, when the XML is null or empty;
        /// malformed XML throws from the serializer.
        /// </summary>
        private static T Deserialize<T>(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return default(T);

            var xs = new System.Xml.Serialization.XmlSerializer(typeof(T));
            var settings = new XmlReaderSettings { };
            using (var sr = new StringReader(xml))
            {
                using (var reader = XmlReader.Create(sr, settings))
                {
                    return (T)xs.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Returns false for strings starting with http:, ftp: or either of the two fixed host
        /// prefixes, compared case-insensitively. Anything else must parse as an absolute file URI
        /// to count as local. Relative paths make the Uri constructor throw, which is caught and
        /// gives false.
        /// </summary>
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
        /// Loaded from the database once, when the class is first used, and used to match package
        /// file names to file IDs.
        /// </summary>
        private static List<RMDataServiceLibrary.RMDataStructure.FileCoreModel> fileModels = new ReadDBFiles().ReadAllFiles();
        /// <summary>
        /// Maps destination path to source asset; it is cleared and refilled by every
        /// GenerateDownloadList call with a non-empty list.
        /// </summary>
        private static Dictionary<string, IFileAsset> hashListOfFiles = new Dictionary<string, IFileAsset>();

        /// <summary>
        /// Builds the destination-to-source map for one bundle directory, using the database record
        /// for each ID when one exists and otherwise treating the dictionary value as the source
        /// path. Returns null if the connection check fails, which makes CreateBaseDirectory stop.
        /// </summary>
        private static Dictionary<string, IFileAsset> GenerateDownloadList(string strTarget, Dictionary<Guid, string> UpdateFileList)
        {
            // An empty request leaves the shared dictionary untouched and returns whatever the
            // previous call left in it.
            if (UpdateFileList.Count == 0)
            {
                return hashListOfFiles;
            }
            else
            {
                hashListOfFiles.Clear();
                bool CheckedConnection = false;

                ReadDBFiles readfile = new ReadDBFiles();
                foreach (KeyValuePair<Guid, string> v in UpdateFileList)
                {
                    FileCoreModel fileDownload = readfile.ReadSingleFile(v.Key);
                    if (fileDownload != null)
                    {
                        string strFilePath = String.Empty;
                        // A stored ActualLocation is used only if that file exists on disk;
                        // otherwise the source is BaseLocation joined with the relative Path.
                        if (!string.IsNullOrEmpty(fileDownload.ActualLocation) && File.Exists(fileDownload.ActualLocation))
                        {
                            strFilePath = fileDownload.ActualLocation;
                        }
                        else
                        {
                            strFilePath = fileDownload.BaseLocation + Path.DirectorySeparatorChar + fileDownload.Path;
                        }

                        // The connection is checked only for the first remote source; once it
                        // passes, later remote files skip the check.
                        if (!CheckedConnection)
                        {
                            if (!IsLocalPath(strFilePath))
                            {
                                if (OncheckConnection != null)
                                {
                                    if (!OncheckConnection())
                                    {
                                        return null;
                                    }
                                    CheckedConnection = true;
                                }
                            }
                        }

                        FilePath filePath = new FilePath();
                        // Forward slashes become backslashes, so "share/pkg/a.bin" is stored as
                        // "share\pkg\a.bin".
                        filePath.FullPath = strFilePath.Replace("/", "\\");
                        // The key uses only the file name, so two sources with the same name in
                        // one bundle directory keep the first entry.
                        if (!hashListOfFiles.ContainsKey(strTarget + Path.DirectorySeparatorChar + Path.GetFileName(fileDownload.Path)))
                        {
                            hashListOfFiles.Add(strTarget + Path.DirectorySeparatorChar + Path.GetFileName(fileDownload.Path), filePath);
                        }
                    }
                    else
                    {
                        FilePath file = new FilePath();
                        file.FullPath = v.Value;
                        if (!hashListOfFiles.ContainsKey(strTarget + Path.DirectorySeparatorChar + Path.GetFileName(v.Value)))
                        {
                            hashListOfFiles.Add(strTarget + Path.DirectorySeparatorChar + Path.GetFileName(v.Value), file);
                        }
                    }
                }
            }
            return hashListOfFiles;
        }

        /// <summary>
        /// Does all setup before any download starts: chooses the manager, builds each bundle's
        /// directory contents, and queues the combined file list. The manager is handed back
        /// through dManager so CreateLWDP can poll it. Returns false on cancellation or a failed
        /// connection check, and the manager may already be created by then.
        /// </summary>
        private static bool CreateBaseDirectory(string destinationPath, bool bForceOption, bool bCombinePath, string catalogXML, string ReadMeTxt, Dictionary<Guid, string> dictFiles, ref IDownloadManager dManager, CancellationToken cancellationToken)
        {
            bool bRetVal = true;

            Manifest manifest = Deserialize<Manifest>(catalogXML);

            //Check OS of the selected SoftwareBundle
            bool bLinux = true;
            // The whole export uses the Linux manager unless some bundle's first target OS has
            // code WIN; an empty bundle list leaves it on Linux.
            foreach (ManifestSoftwareBundle selectedBundle in manifest.SoftwareBundle)
            {
                if (selectedBundle.TargetOSes[0].OperatingSystem[0].osCode.ToUpper() == "WIN")
                {
                    bLinux = false;
                    break;
                }
            }

            if (bLinux)
            {
                // The Linux manager takes the same proxy setting as the Windows manager.
                LinuxDownloadManager.Proxy.WebProxy = DownloadManager.Proxy.WebProxy;
                DownloadManager.ProtocolPolicy policy = new DownloadManager.ProtocolPolicy();
                dManager = new LinuxDownloadManager.LinuxDownloadManager(policy);
            }
            else
            {
                DownloadManager.ProtocolPolicy policy = new DownloadManager.ProtocolPolicy();
                dManager = new DownloadManager.DownloadManager(policy);
            }
            var mappingFiles = new Dictionary<IFileAsset, string>();

            // The readme text must be well-formed XML; its Bundle elements hold the readme
            // contents for each bundle.
            XDocument xDoc = XDocument.Parse(ReadMeTxt);

            foreach (ManifestSoftwareBundle bundle in manifest.SoftwareBundle)
            {
                if (cancellationToken.IsCancellationRequested)
                    return false;

                string strDir = destinationPath;
                // Without the combine option, each bundle gets its own subdirectory named after
                // its display name with illegal characters replaced; with it, all bundles share
                // the destination directory.
                if (!bCombinePath)
                {
                    var name = bundle.Name[0].Display[0].Value;

                    // Scrub the illegal characters..
                    name = FileIOOperations.ReplaceIllegalCharactersInFileName(name, "_");

                    strDir = strDir + Path.DirectorySeparatorChar + name;
                }

                // Package paths are compared by file name only: a database entry matches when its
                // file name equals a package path, ignoring case.
                var bundleContentFiles = bundle.Contents[0].Package.Select(element => element.path).ToList();
                var fileMappings = fileModels.Where(fileEntry => bundleContentFiles.Where(file => file.ToLower() == Path.GetFileName(fileEntry.Path).ToLower()).Count() > 0);

                // Only the requested files whose IDs belong to this bundle's matched entries are
                // downloaded into this bundle's directory.
                var fileList = dictFiles.Where(entry => fileMappings.Where(file => file.FileID == entry.Key).Count() > 0);

                Dictionary<string, IFileAsset> hashFilesToDownload = GenerateDownloadList(strDir, fileList.ToDictionary(k => k.Key, v=> v.Value));
                if (hashFilesToDownload == null)
                {
                    return false;
                }
                // mappingFiles is keyed by the asset object, so an asset already queued for an
                // earlier bundle keeps its first destination.
                foreach (KeyValuePair<string, IFileAsset> entry in hashFilesToDownload)
                {
                    if (!mappingFiles.ContainsKey(entry.Value))
                    {
                        mappingFiles.Add(entry.Value, entry.Key);
                    }
                }

                bool bLinuxBundle = false;

                // Each bundle's script type follows its own OS code, even when the download
                // manager was chosen for the whole export.
                if (bundle.TargetOSes[0].OperatingSystem[0].osCode.ToUpper() != "WIN")
                    bLinuxBundle = true;

                WriteComponentApplicationScript(strDir, bundle.Name[0].Display[0].Value, bForceOption, bCombinePath, bundleContentFiles, bLinuxBundle);

                string readMeFile = "ReadMe.html";
                // Separate folders each get ReadMe.html; combined output names it after the
                // bundle, for example "My App" becomes "My_App_ReadMe.html", and either name is
                // made unique if the file exists.
                if (!bCombinePath)
                {
                    readMeFile = GetUniqueFilePath(strDir + Path.DirectorySeparatorChar + readMeFile);
                }
                else
                {
                    var name = bundle.Name[0].Display[0].Value;

                    // Scrub the illegal characters..
                    name = FileIOOperations.ReplaceIllegalCharactersInFileName(name, "_");

			         name = ScrubFileName(name);

                    readMeFile = GetUniqueFilePath(strDir + Path.DirectorySeparatorChar + name + "_ReadMe.html");
                }

                var Bundles = xDoc.Descendants("Bundle");

                // Bundle elements are matched by their Name attribute against the display name,
                // ignoring case, and only the first match's text is written; with no match no
                // readme file is created.
                var BundleReadme =
                                    from a in Bundles
                                    where a.Attribute("Name").Value.ToLower() == bundle.Name[0].Display[0].Value.ToString().ToLower()
                                    select a;
                if (BundleReadme != null)
                {
                    XElement elem = BundleReadme.FirstOrDefault<XElement>();
                    if (elem != null)
                    {
                        using (StreamWriter writer = new StreamWriter(readMeFile))
                            writer.Write(elem.Value);
                    }
                }
            }

            //Now download all the files.
            if (mappingFiles.Count > 0)
            {
                // Downloads start only after every bundle was processed, with the total set before
                // the list so the counters CreateLWDP polls are ready.
                if (bLinux)
                {
                    LinuxDownloadManager.LinuxDownloadManager linuxDM = (LinuxDownloadManager.LinuxDownloadManager)dManager;
                    linuxDM.SetTotalDownloads(mappingFiles.Count);
                    linuxDM.SetListOfDownloadFiles(mappingFiles);
                    linuxDM.DownloadFiles();
                }
                else
                {
                    //no need to check for windows certs in this case so explicitly set it.
                    DownloadManager.DownloadManager windowsDM = (DownloadManager.DownloadManager)dManager;
                    // Certificate checks are turned off for these downloads.
                    windowsDM.DisableFileSecurityWarning = true;
                    windowsDM.SetTotalDownloads(mappingFiles.Count);
                    windowsDM.SetListOfDownloadFiles(mappingFiles);
                    windowsDM.DownloadFiles();
                }
            }

            return bRetVal;
        }

		/// <summary>
		/// Example: "My App 2.0" becomes "My_App_2_0"; the length is unchanged because each
		/// character maps to exactly one output character.
		/// </summary>
		private static string ScrubFileName(string filename)
		{
			// Only letters and digits are kept, everything else is scrubbed

			StringBuilder sb = new StringBuilder();
			foreach (char c in filename.ToCharArray())
			{
				char newChar = c;
				if (!Char.IsLetterOrDigit(c))
					newChar = '_';      // replace with an underscore

				sb.Append(newChar);
			}
			string returnFilename = sb.ToString();
			return returnFilename;
		}

        /// <summary>
        /// Writes one install script for a bundle that runs each package file in order and exits
        /// with 1 if any package reported failure. No file is written when the list is empty, and
        /// the returned status is Successful in every case.
        /// </summary>
        private static IStatus WriteComponentApplicationScript(string strOutputDir, string bundleName, bool bForceOption, bool bCombineOption, List<string> lstFileNames, bool bLinuxBundle)
        {
            var fileInfo = new FileInfo(strOutputDir);
            string outputFullName = fileInfo.FullName;
            // Combined output puts every bundle's script in one directory, so the scrubbed bundle
            // name prefixes the file name, as in "My_App_apply_components.sh".
            if (bCombineOption)
            {
                bundleName = FileIOOperations.ReplaceIllegalCharactersInFileName(bundleName, "_");
                
				bundleName = ScrubFileName(bundleName);

                if (bLinuxBundle)
                {
                    outputFullName = GetUniqueFilePath(outputFullName + Path.DirectorySeparatorChar + bundleName + "_apply_components.sh");
                }
                else
                {
                    outputFullName = GetUniqueFilePath(outputFullName + Path.DirectorySeparatorChar + bundleName + "_apply_components.bat");
                }
            }
            else
            {
                if (bLinuxBundle)
                {
                    outputFullName = fileInfo.FullName + Path.DirectorySeparatorChar + "apply_components.sh";
                }
                else
                {
                    outputFullName = fileInfo.FullName + Path.DirectorySeparatorChar + "apply_components.bat";
                }
            }
            // An existing script is never overwritten; a numbered name is chosen instead.
            outputFullName = GetUniqueFilePath(outputFullName);
            //Ensure output directory exists
            if (!Directory.Exists(Path.GetDirectoryName(outputFullName)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(outputFullName));
            }

            IStatus status = new CommandStatus(eStatus.Successful);
            // Only the package file names are written, so the scripts expect the packages to sit
            // in the same directory when they run.
            if (lstFileNames.Count > 0)
            {
                if (bLinuxBundle)
                {
                    StreamWriter scriptWriter = new StreamWriter(outputFullName);
                    LinuxScriptGenerationSetup(ref scriptWriter);

                    scriptWriter.WriteLine(BaseScriptText());

                    foreach (string filePath in lstFileNames)
                    {
                        // LinuxWriteApplicationScript returns true in every case here, so every
                        // file gets its block.
                        if (!LinuxWriteApplicationScript(filePath, scriptWriter, "./apply_components.log", bForceOption))
                            break;
                    }

                    LinuxScriptGenerationTearDown(ref scriptWriter, "./apply_components.log");

                    scriptWriter.Close();
                }
                else
                {
                    StreamWriter scriptWriter = new StreamWriter(outputFullName);

                    WindowsScriptGenerationSetup(ref scriptWriter);

                    scriptWriter.WriteLine(BaseScriptText());

                    foreach (string filePath in lstFileNames)
                    {
                        WindowsWriteApplicationScript(filePath, scriptWriter, bForceOption);
                    }

                    WindowsScriptGenerationTearDown(ref scriptWriter);
                    scriptWriter.Close();
                }
            }
            else
            {
                status = new CommandStatus(eStatus.Successful);
            }
            return status;
        }

        /// <summary>
        /// The first echoed line of every generated script, written right after the setup lines.
        /// </summary>
        private static string BaseScriptText()
        {
            string strToReturn = "echo Torritix Inc. Auto-Generated Sample Bundle Execution Script";
            return strToReturn;
        }

        // Check for duplicate output file.
        private static string GetUniqueFilePath(string fullPath)
        {
            // Retries with a counter appended to the original base name, for example
            // "out\ReadMe.html", then "out\ReadMe_1.html", then "out\ReadMe_2.html", until no file
            // exists; each collision is logged.
            string dir = Path.GetDirectoryName(fullPath);
            string filename = Path.GetFileNameWithoutExtension(fullPath);
            string ext = Path.GetExtension(fullPath);

            int uniqueNumber = 1;

            while (true)
            {
                if (!File.Exists(fullPath))
                    return fullPath;

                RollingTrace.TraceInformation("File with same name found: " + fullPath);

                fullPath = Path.Combine(dir, string.Concat(new object[] { filename, "_", uniqueNumber, ext }));
                uniqueNumber++;
            }
        }

        /// <summary>
        /// Runs the package silently, adding the force switch when requested, and appends its exit
        /// status to the log. Only an exit code of exactly 1 sets the script's return code to 1;
        /// other non-zero codes leave it unchanged.
        /// </summary>
        private static void WindowsWriteApplicationScript(string strFilename, StreamWriter swApplicationScript, bool bForceOption)
        {
            swApplicationScript.WriteLine("echo Preparing to execute {0}", strFilename);
            swApplicationScript.WriteLine("echo Executing {0} >> {1}", strFilename, WindowsGetLogFileName());
            if (bForceOption)
                swApplicationScript.WriteLine("{0} /s /f /l={1}", strFilename, WindowsGetLogFileName());
            else
                swApplicationScript.WriteLine("{0} /s /l={1}", strFilename, WindowsGetLogFileName());
            // ERRORLEVEL is saved at once because the following commands can change it before it
            // is tested and logged.
            swApplicationScript.WriteLine("SET PREVERRORLEVEL=%ERRORLEVEL%");
            swApplicationScript.WriteLine("if %PREVERRORLEVEL%==1 SET RETCODE=1");
            swApplicationScript.WriteLine(@"echo {0} exited with status %PREVERRORLEVEL% >> {1}", strFilename, WindowsGetLogFileName());
        }

        /// <summary>
        /// popd returns to the directory saved by pushd in the setup, and EXIT /B passes RETCODE to
        /// the caller without closing its command shell.
        /// </summary>
        private static void WindowsScriptGenerationTearDown(ref StreamWriter scriptWriter)
        {
            scriptWriter.WriteLine("popd");
            scriptWriter.WriteLine("echo Please see log, located at " + "\"%~dp0\"\\{0} for details of the script execution", WindowsGetLogFileName());
            scriptWriter.WriteLine("echo script exited with status %RETCODE%");
            scriptWriter.WriteLine(@"EXIT /B %RETCODE%");
        }

        private static string WindowsGetLogFileName()
        {
            return "apply_components.log";
        }

        /// <summary>
        /// Must run before any package line: pushd %~dp0 moves into the script's own folder so the
        /// relative package and log names resolve there, and RETCODE starts at 0.
        /// </summary>
        private static void WindowsScriptGenerationSetup(ref StreamWriter swWriter)
        {
            swWriter.WriteLine("cls");
            swWriter.WriteLine("pushd %~dp0");
            swWriter.WriteLine("@echo off");
            swWriter.WriteLine("SET RETCODE=0");
        }

        /// <summary>
        /// The exit status is the value accumulated by the per-package checks, 0 when none matched.
        /// </summary>
        private static void LinuxScriptGenerationTearDown(ref StreamWriter scriptWriter, string strLogFileName)
        {
            scriptWriter.WriteLine("echo Please see log, located at {0} for details of the script execution", strLogFileName);
            scriptWriter.WriteLine("echo script exited with status $RETURN_STATUS");
            scriptWriter.WriteLine(@"exit $RETURN_STATUS");
        }

        /// <summary>
        /// Setting NewLine first gives every following line Unix line endings, which bash needs to
        /// run the script.
        /// </summary>
        private static void LinuxScriptGenerationSetup(ref StreamWriter swWriter)
        {
            swWriter.NewLine = "\n";
            swWriter.WriteLine("#!/bin/bash");
            swWriter.WriteLine("RETURN_STATUS=0");
        }
        /// <summary>
        /// Runs the package from the current directory with the quiet switch, adding the force
        /// switch when requested, and copies its output to the log through tee.
        /// </summary>
        private static bool LinuxWriteApplicationScript(string FileName, StreamWriter swApplicationScript, string strLogFileName, bool bForceOption)
        {
            bool bRetVal = false;

            swApplicationScript.WriteLine("echo Preparing to execute {0}", FileName);
            swApplicationScript.WriteLine(@"echo Executing {0} | tee -a {1}", FileName, strLogFileName);
            if (bForceOption)
                swApplicationScript.WriteLine("./{0} -q -f | tee -a {1}", FileName, strLogFileName);
            else
                swApplicationScript.WriteLine("./{0} -q | tee -a {1}", FileName, strLogFileName);

            // PIPESTATUS[0] holds the package's own exit code; the pipeline's plain status would
            // be tee's.
            swApplicationScript.WriteLine("DUP_STATUS=${PIPESTATUS[0]}");
            swApplicationScript.WriteLine(@"if [ ${DUP_STATUS} -eq 1 ]; ");
            swApplicationScript.WriteLine(@"then");
            swApplicationScript.WriteLine(@"RETURN_STATUS=1");
            swApplicationScript.WriteLine(@"fi");
            swApplicationScript.WriteLine(@"if [ ${DUP_STATUS} -eq 9 ]; ");
            swApplicationScript.WriteLine(@"then");
            swApplicationScript.WriteLine(@"RETURN_STATUS=1");
            swApplicationScript.WriteLine(@"fi");
            // Exit codes 1, 9 and 127 each mark the whole script as failed, 127 being what bash
            // returns when the command cannot be found; every other code leaves RETURN_STATUS
            // unchanged.
            swApplicationScript.WriteLine(@"if [ ${DUP_STATUS} -eq 127 ]; ");
            swApplicationScript.WriteLine(@"then");
            swApplicationScript.WriteLine(@"RETURN_STATUS=1");
            swApplicationScript.WriteLine(@"fi");
            bRetVal = true;

            return bRetVal;
        }
    }
}
