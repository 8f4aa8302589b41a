/*
 * Exports a repository as LWDP packages. It reads per-model component lists from XML files in a
 * repository folder and splits the components by OS type code. It then creates a timestamped
 * package folder with a subfolder per platform and OS, copies each package file into it, and
 * writes a batch or bash script that runs every package silently and collects exit codes. Logging
 * is static and shared by every method: ValidateLogLocation must run first to open a new log in a
 * directory and/or an existing log file for append, writeToLog writes to whichever is open, and
 * closeLog closes both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LORMETOSchedulerUI.Model;
using LORMETOSchedulerUI.ViewModel;
using RepositoryController.Objects;
using RMCoreLibrary.NewUpdates.ViewModels;
using Utilities;
using Interfaces.Applications.Objects;

namespace LORMETOLwdpUtility
{
    class Utility
    {
        /// <summary>
        /// Appended to the constructor's path whenever that path is not an existing file.
        /// </summary>
        private const string logFilename = "LORMETOLwdpUtility.log";
        /// <summary>
        /// Set only by the constructor; writeToLog and closeLog use it to decide whether the log
        /// stream is in use.
        /// </summary>
        private static bool isLog = false;
        /// <summary>
        /// Set only when ValidateLogLocation opens an existing file; gates writes to and closing of
        /// logFile.
        /// </summary>
        private static bool isLogFile = false;
        /// <summary>
        /// When true, writeToConsole prints nothing; writes to either log are unaffected.
        /// </summary>
        public static bool isSilent = false;
        public static StreamWriter log;
        public static StreamWriter logFile;
        /// <summary>
        /// Constructed only for its side effect: it opens the static log stream, so every later
        /// writeToLog call in the process writes there.
        /// </summary>
        public Utility(string path)
        {
            String logPath;
            //check to see if we are pointing to a file, or pointing to a directory      
            if (!File.Exists(path))
                logPath = path + "\\" + logFilename;
            else
                logPath = path;
            // Append mode keeps entries from earlier runs and creates the file if absent.
            log = new StreamWriter(@logPath, true);
            // Set before the writeToLog call below so that the first message already reaches the
            // new file.
            isLog = true;
            writeToConsole("Creating log in this location: " + logPath);
            writeToLog("Creating log in this location: " + logPath);
        }

        /// <summary>
        /// Creates the directory if it is missing, so the check itself has a side effect. It then
        /// reads the directory ACL and returns true only if some rule allows Write and no rule
        /// denies it. Rules are checked for every identity, not just the current user. Any
        /// exception yields false.
        /// </summary>
        public static bool ValidateDirWritePermission(String path)
        {
            var hasWriteAccess = false;
            var deny = false;

            try
            {
                if(!Directory.Exists(path))
                {
                    Directory.CreateDirectory( path );
                }
                var accessControlList = Directory.GetAccessControl(path);

                if (accessControlList == null)
                    return false;
                // The two true arguments include both explicit and inherited rules; identities
                // come back as SIDs.
                var accessRules = accessControlList.GetAccessRules(true, true, typeof(System.Security.Principal.SecurityIdentifier));
                if (accessRules == null)
                    return false;

                // A rule counts only if it contains every bit of FileSystemRights.Write.
                // FullControl qualifies, but a rule granting only part of Write, such as WriteData
                // alone, does not.
                foreach (System.Security.AccessControl.FileSystemAccessRule rule in accessRules)
                {
                    //If the rule is for write, proceed
                    if ((System.Security.AccessControl.FileSystemRights.Write & rule.FileSystemRights) == System.Security.AccessControl.FileSystemRights.Write)
                    {
                        if (rule.AccessControlType == System.Security.AccessControl.AccessControlType.Allow)
                            hasWriteAccess = true;
                        else if (rule.AccessControlType == System.Security.AccessControl.AccessControlType.Deny)
                            //Deny usually overrides any Allow
                            deny = true;
                    }
                }
                // Example: an Allow Write rule for one group plus a Deny Write rule for another
                // group gives false, because any deny wins here regardless of whose it is.
                return hasWriteAccess && !deny;
            }
            catch (Exception)
            {
                //Unauthorized access exception
                //Non Windows OS
                return false;
            }
        }

        //Check to see if path is null, white space or empty
        public static bool isNullWhiteSpaceEmpty(String path)
        {
            // True for null, "" and whitespace-only strings such as "   ".
            return (String.IsNullOrWhiteSpace(path) || path == String.Empty);
        }
        //write message to console
        public static void writeToConsole(string msg)
        {
            if (!isSilent)
            {
                Console.Out.WriteLine("{0}", msg);
            }

        }

        //write message log file
        public static void writeToLog(string msg)
        {
            // Local time in the current culture's short date and time formats, so entries carry no
            // seconds.
            DateTime localDate = DateTime.Now;

            String output = String.Format("[{0} {1}]: ", localDate.ToShortDateString(), localDate.ToShortTimeString());
            // The two sinks are independent, so one message can land in both; only the existing
            // log file gets the extra prefix.
            if (isLog)
            {
                log.WriteLine(output + msg);
            }
            if (isLogFile)
            {
                logFile.WriteLine(output + "Export Repository as LWDP Utility: " + msg);
            }
        }

        //close log file
        public static void closeLog(int returnCode, string msg)
        {
            // Written before the streams close so the return code reaches both logs. The flags
            // stay true afterwards, so writeToLog must not be called after this.
            writeToLog("Return Code: " + returnCode + ": " + msg);
            if (isLog && log != null)
                log.Close();
            if (isLogFile && logFile != null)
                logFile.Close();
        }

        //validate log and log file location
        public static void ValidateLogLocation(LwdpProgramArguments parser)
        {
            // Log asks for a new log created in a directory, and LogFile asks to append to an
            // existing file; the two requests are handled independently.
            if ((parser.Log))
            {
                /*if no log file location is entered in,
                turn off log and do not log anything*/
                if ((isNullWhiteSpaceEmpty(parser.LogFileLocation)))
                {
                    writeToConsole("Log location was not provided. The log file will not be created.");
                }
                else if (!ValidateDirWritePermission(parser.LogFileLocation))
                {
                    //If you don't have Write Permission, you cannot create a file since there's no way to create a file without a Directory
                    writeToConsole("You do not have sufficient administrative rights to the log to this location: " 
                        + parser.LogFileLocation + "The log file will not be created.");
                    // Clearing the flag tells the caller that no log was created; the
                    // empty-location branch leaves the flag as it is.
                    parser.Log = false;
                }
                else
                {
                    //a proper log file path is given, log gets created
                    Utility createLog = new Utility(parser.LogFileLocation);
                }
            }

            // Unlike the Log branch, this one requires the file to exist already.
            if ((parser.LogFile))
            {
                // If no log file path is given, then there is nothing to write to
                if ((isNullWhiteSpaceEmpty(parser.FileLocation)))
                {
                    //writing to log is on but no log file path is given
                    writeToConsole("Log file location was not provided. Log messages will not be saved.");
                }
                else if ((!File.Exists(parser.FileLocation)))
                {
                    //print to console a file with that location doesn't exist
                    writeToConsole(parser.FileLocation + "does not exist.");
                    // Returns without clearing LogFile. isLogFile stays false, so writeToLog still
                    // skips this sink.
                    return;
                }
                else if (!ValidateFileWritePermission(parser.FileLocation))
                {
                    //If you don't have Write Permission, you cannot create a file since there's no way to create a file without a Directory
                    writeToConsole("You do not have sufficient administrative rights to the log to this location: " 
                        + parser.FileLocation + "The log file will not be created.");
                    // Turns off the LogFile request so the caller knows nothing will be appended.
                    parser.LogFile = false;
                }
                //if it get to here, then we found a good log file we can write to!
                else
                {
                    isLogFile = true;
                    // Append mode keeps the file's existing content.
                    logFile = new StreamWriter(parser.FileLocation, true);
                    writeToConsole("Writing to existing log file: " + parser.FileLocation);
                    writeToLog("Writing to existing log file: " + parser.FileLocation);
                }
            }
        }

        /// <summary>
        /// Same ACL test as ValidateDirWritePermission, but on an existing file and without
        /// creating anything; a missing file makes GetAccessControl throw, which returns false.
        /// </summary>
        public static bool ValidateFileWritePermission(string path)
        {
            var hasWriteAccess = false;
            var deny = false;

            try
            {
                var fileSecurity = File.GetAccessControl(path);
                if (fileSecurity == null)
                    return false;

                var accessRules = fileSecurity.GetAccessRules(true, true, typeof(System.Security.Principal.SecurityIdentifier));
                if (accessRules == null)
                    return false;

                foreach (System.Security.AccessControl.FileSystemAccessRule rule in accessRules)
                {
                    //If the rule is for write, proceed
                    if ((System.Security.AccessControl.FileSystemRights.Write & rule.FileSystemRights) == System.Security.AccessControl.FileSystemRights.Write)
                    {
                        if (rule.AccessControlType == System.Security.AccessControl.AccessControlType.Allow)
                            hasWriteAccess = true;
                        else if (rule.AccessControlType == System.Security.AccessControl.AccessControlType.Deny)
                            //Deny usually overrides any Allow
                            deny = true;
                    }
                }
                return hasWriteAccess && !deny;
            }
            catch (Exception)
            {
                //Unauthorized access exception
                //Non Windows OS
                return false;
            }
        }



        /// <summary>
        /// strOutputDir is a directory; the script is written inside it. With the combine option
        /// the name comes from the bundle name, for example "XPS 13-Tower" scrubs to
        /// "XPS_13_Tower_apply_components.bat"; without it the name is a fixed apply_components
        /// name. Both branches return SUCCESS, and an empty file list writes no script.
        /// </summary>
        private static IStatus WriteComponentApplicationScript(string strOutputDir, string bundleName, bool bForceOption, bool bCombineOption, 
            List<string> lstFileNames, bool bLinuxBundle)
        {
            FileInfo scriptFile = new FileInfo(strOutputDir);
            string strFilePath = scriptFile.FullName;

            if (bCombineOption)
            {
                bundleName = Utilities.FileIOOperations.ReplaceIllegalCharactersInFileName(bundleName, "_");
                // ScrubFileName runs after the library replacement, so only letters and digits
                // survive in the name.
                bundleName = ScrubFileName(bundleName);
                if (bLinuxBundle)
                {
                    strFilePath = GetUniqueFilePath(strFilePath + Path.DirectorySeparatorChar + bundleName + "_apply_components.sh");
                }
                else
                {
                    strFilePath = GetUniqueFilePath(strFilePath + Path.DirectorySeparatorChar + bundleName + "_apply_components.bat");
                }
            }
            else
            {
                if (bLinuxBundle)
                {
                    strFilePath = scriptFile.FullName + Path.DirectorySeparatorChar + "apply_components.sh";
                }
                else
                {
                    strFilePath = scriptFile.FullName + Path.DirectorySeparatorChar + "apply_components.bat";
                }
            }
            // If the name is taken, a counter is appended: an existing "apply_components.bat"
            // leads to "apply_components_1.bat".
            strFilePath = GetUniqueFilePath(strFilePath);
            // Guarantees the target folder exists even if the caller did not create it.
            if (!Directory.Exists(Path.GetDirectoryName(strFilePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strFilePath));
            }

            IStatus result = new CommandStatus(Interfaces.Applications.Objects.eStatus.SUCCESS);
            // An empty list skips script creation entirely; only the folder check above has run.
            if (lstFileNames.Count > 0)
            {
                if (bLinuxBundle)
                {
                    StreamWriter linuxScriptWriter = new StreamWriter(strFilePath);
                    // Setup must come first because it switches NewLine to "\n"; lines written
                    // earlier would end in CRLF.
                    LinuxScriptGenerationSetup(ref linuxScriptWriter);
                    linuxScriptWriter.WriteLine(BaseScriptText());
                    foreach (string strFileName in lstFileNames)
                    {
                        // LinuxWriteApplicationScript always returns true, so every file gets its
                        // block.
                        if (!LinuxWriteApplicationScript(strFileName, linuxScriptWriter, "./apply_components.log", bForceOption))
                        {
                            break;
                        }
                    }
                    // Teardown lines must be written before Close, which flushes and releases the
                    // file.
                    LinuxScriptGenerationTearDown(ref linuxScriptWriter, "./apply_components.log");
                    linuxScriptWriter.Close();
                }
                else
                {
                    StreamWriter windowsScriptWriter = new StreamWriter(strFilePath);
                    WindowsScriptGenerationSetup(ref windowsScriptWriter);
                    windowsScriptWriter.WriteLine(BaseScriptText());
                    foreach (string strFileName in lstFileNames)
                    {
                        // Packages run in list order, each with its own exit-code check.
                        WindowsWriteApplicationScript(strFileName, windowsScriptWriter, bForceOption);
                    }
                    WindowsScriptGenerationTearDown(ref windowsScriptWriter);
                    windowsScriptWriter.Close();
                }
            }   
            else
            {
                result = new CommandStatus(Interfaces.Applications.Objects.eStatus.SUCCESS);
            }
            return result;
        }
        /// <summary>
        /// Emitted as the first echo after setup in both script types.
        /// </summary>
        private static string BaseScriptText()
        {
            return "echo Torritix Inc. Auto-Generated Sample Bundle Execution Script";
        }
        /// <summary>
        /// Replaces every character that is not a letter or digit with '_' while keeping the
        /// length. Char.IsLetterOrDigit accepts Unicode letters, so "Café 7.0" becomes "Café_7_0".
        /// </summary>
        private static string ScrubFileName(string filename)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (char c in filename)
            {
                char kar = c;
                if (!Char.IsLetterOrDigit(c))
                {
                    kar = '_';
                }
                sb.Append(kar);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The emitted batch lines run the package with /s, plus /f when forced, logging through
        /// /l= to apply_components.log, which is relative to the folder pushd entered. An exit code
        /// of exactly 1 sets RETCODE to 1; other nonzero codes leave it unchanged.
        /// </summary>
        private static void WindowsWriteApplicationScript(string strFilename, StreamWriter swApplicationScript, bool bForceOption)
        {
            swApplicationScript.WriteLine("echo Preparing to execute {0}", strFilename);
            swApplicationScript.WriteLine("echo Executing {0} >> {1}", strFilename, WindowsGetLogFileName());
            // Example with the force option: "pkg.exe /s /f /l=apply_components.log".
            swApplicationScript.WriteLine(bForceOption ? "{0} /s /f /l={1}" : "{0} /s /l={1}", strFilename, WindowsGetLogFileName());
            // ERRORLEVEL is saved first because the following if and echo lines could change it
            // before it is logged.
            swApplicationScript.WriteLine("SET PREVERRORLEVEL=%ERRORLEVEL%");
            swApplicationScript.WriteLine("if %PREVERRORLEVEL%==1 SET RETCODE=1");
            swApplicationScript.WriteLine("echo {0} exited with status %PREVERRORLEVEL% >> {1}", strFilename, WindowsGetLogFileName());
        }
        /// <summary>
        /// popd undoes the pushd from setup, and the exit code of the script is the accumulated
        /// RETCODE, either 0 or 1.
        /// </summary>
        private static void WindowsScriptGenerationTearDown(ref StreamWriter scriptWriter)
        {
            scriptWriter.WriteLine("popd");
            // %~dp0 expands to the script's own folder, where the log was written.
            scriptWriter.WriteLine("echo Please see log, located at \"%~dp0\"\\{0} for details of the script execution", 
                WindowsGetLogFileName());
            scriptWriter.WriteLine("echo script exited with status %RETCODE%");
            scriptWriter.WriteLine("EXIT /B %RETCODE%");
        }
        private static string WindowsGetLogFileName()
        {
            return "apply_components.log";
        }
        private static void WindowsScriptGenerationSetup(ref StreamWriter swWriter)
        {
            swWriter.WriteLine("cls");
            swWriter.WriteLine("pushd %~dp0");
            swWriter.WriteLine("@echo off");
            swWriter.WriteLine("SET RETCODE=0");
        }
        /// <summary>
        /// The exit status is RETURN_STATUS, which is either 0 or 1.
        /// </summary>
        private static void LinuxScriptGenerationTearDown(ref StreamWriter scriptWriter, string strLogFileName)
        {
            scriptWriter.WriteLine("echo Please see log, located at {0} for details of the script execution", strLogFileName);
            scriptWriter.WriteLine("echo script exited with status $RETURN_STATUS");
            scriptWriter.WriteLine("exit $RETURN_STATUS");
        }
        /// <summary>
        /// Bash treats a trailing carriage return as part of a command, so Unix line endings are
        /// forced before the shebang is written.
        /// </summary>
        private static void LinuxScriptGenerationSetup(ref StreamWriter swWriter)
        {
            swWriter.NewLine = "\n";
            swWriter.WriteLine("#!/bin/bash");
            swWriter.WriteLine("RETURN_STATUS=0");
        }
        /// <summary>
        /// Packages run as ./name with -q, plus -f when forced, and output is appended to the log
        /// through tee. Unlike the batch script, there is no change to the script's folder, so ./
        /// and the log path resolve against the caller's working directory.
        /// </summary>
        private static bool LinuxWriteApplicationScript(string FileName, StreamWriter swApplicationScript, string strLogFileName, bool bForceOption)
        {
            swApplicationScript.WriteLine("echo Preparing to execute {0}", FileName);
            swApplicationScript.WriteLine("echo Executing {0} | tee -a {1}", FileName, strLogFileName);
            swApplicationScript.WriteLine(bForceOption ? "./{0} -q -f | tee -a {1}" : "./{0} -q | tee -a {1}", FileName, strLogFileName);
            // PIPESTATUS[0] holds the exit code of the package itself rather than of tee, which
            // always succeeds. PIPESTATUS is a bash array, so the script's shebang names bash.
            swApplicationScript.WriteLine("DUP_STATUS=${PIPESTATUS[0]}");

            // Exit codes 1, 9 and 127 each set RETURN_STATUS to 1; 127 is bash's code for a
            // command that cannot be found. Any other code leaves the status unchanged.
            swApplicationScript.WriteLine("if [ ${DUP_STATUS} -eq 1 ]; ");
            swApplicationScript.WriteLine("then");
            swApplicationScript.WriteLine("RETURN_STATUS=1");
            swApplicationScript.WriteLine("fi");

            swApplicationScript.WriteLine("if [ ${DUP_STATUS} -eq 9 ]; ");
            swApplicationScript.WriteLine("then");
            swApplicationScript.WriteLine("RETURN_STATUS=1");
            swApplicationScript.WriteLine("fi");

            swApplicationScript.WriteLine("if [ ${DUP_STATUS} -eq 127 ]; ");
            swApplicationScript.WriteLine("then");
            swApplicationScript.WriteLine("RETURN_STATUS=1");
            swApplicationScript.WriteLine("fi");


            // Always true; the caller's break never triggers.
            return true;
        }

        /// <summary>
        /// Returns the first path that does not exist. The suffix is built from the original name
        /// each time, so if "dir\b.sh" and "dir\b_1.sh" exist the result is "dir\b_2.sh", not
        /// "b_1_1.sh". The loop relies on some suffix eventually being free.
        /// </summary>
        private static string GetUniqueFilePath(string fullPath)
        {
            string folder = Path.GetDirectoryName(fullPath);

            string filename = Path.GetFileNameWithoutExtension(fullPath);

            string extension = Path.GetExtension(fullPath);

            int i = 1;
            while (true)
            {
                // if file doesn't exist return path
                if (!File.Exists(fullPath))
                    return fullPath;

                //If the file exists, iterate a counter until we find a unique name 
                fullPath = Path.Combine(folder, filename + "_" + i + extension);
                i++;
            }
        }

        internal static void exportLWDP(ConfigFileModel configFile, String lwdpPath, String repoPath)
        {
            try
            {
                //use today's time stamp to create a new folder for the repository
                DateTime localDate = DateTime.Now;
                // Folder name pattern is LightScripts_Year-Month-Day_Hour-Minute-Second with no
                // zero padding, so month 3 gives "3" rather than "03". Two runs in the same second
                // share a folder, and CreateDirectory accepts an existing one.
                String packagePath = lwdpPath + "\\LightScripts_" + localDate.Year + "-"
                    + localDate.Month + "-" + localDate.Day + "_" + localDate.Hour
                    + "-" + localDate.Minute + "-" + localDate.Second;
                Directory.CreateDirectory(packagePath);

                writeToConsole("Created a LWDP directory in this location: " + packagePath);
                writeToLog("Created a LWDP directory in this location: " + packagePath);

                // The base name is the service tag unless a brand is selected, in which case the
                // brand replaces it; spaces then become underscores.
                String filename = configFile.SearchFilters.ServiceTag;
                if (!isNullWhiteSpaceEmpty(configFile.SearchFilters.SelectedBrand))
                {
                    filename = configFile.SearchFilters.SelectedBrand;
                }
                filename = filename.Replace(" ", "_");
                // if model list is not empty
                if (!isNullWhiteSpaceEmpty(configFile.SearchFilters.SelectedBrand) && configFile.SearchFilters.SelectedModels.Count > 0)
                {
                    // With a brand and selected models, each model is read from its own ModelID
                    // XML, and its output folders are named brand-ModelText.
                    foreach (ModelCollection model in configFile.SearchFilters.SelectedModels)
                    {
                        Directory.CreateDirectory(packagePath);

                        // deserializeXML deletes the XML after reading it, so an export consumes
                        // its input lists.
                        List<LatestComponent> listOfUpdates = deserializeXML(repoPath, model.ModelID);

                        //get Windows Applications
                        IEnumerable<String> updatesListWindows = listOfUpdates.Where(u => u.FileOSType == "LWXP").Select(u => u.FileName);
                        //get Linux Applications
                        IEnumerable<String> updatesListLinux = listOfUpdates.Where(u => u.FileOSType == "LLXP").Select(u => u.FileName);

                        // The two name lists are derived from listOfUpdates with the same OS codes
                        // that createLWDP uses to choose which files to copy.
                        createLWDP(listOfUpdates, updatesListWindows.ToList(),
                            updatesListLinux.ToList(), repoPath, model.ModelText, filename, packagePath);
                    }
                }
                else
                {
                    Directory.CreateDirectory(packagePath);
                    // Otherwise a single XML named after the service tag or brand is read.
                    List<LatestComponent> listOfUpdates = deserializeXML(repoPath, filename);

                    //get Windows Applications
                    IEnumerable<String> updatesListWindows = listOfUpdates.Where(u => u.FileOSType == "LWXP").Select(u => u.FileName);
                    //get Linux Applications
                    IEnumerable<String> updatesListLinux = listOfUpdates.Where(u => u.FileOSType == "LLXP").Select(u => u.FileName);

                    //Get Platform ID if it is not there
                    SearchOptionsViewModel searchOptions = new SearchOptionsViewModel();
                    // Folder and script names use the value returned by GetProductIDFromSVCTag,
                    // not the tag itself, and are called with an empty title.
                    filename = searchOptions.GetProductIDFromSVCTag(filename);
                    createLWDP(listOfUpdates, updatesListWindows.ToList(),
                        updatesListLinux.ToList(), repoPath, String.Empty, filename, packagePath);
                }
            }
            catch (Exception e)
            {
                // Callers receive only the message text; the original exception type and stack are
                // not carried over.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Reads repoPath\modelName.xml as a list of LatestComponent, then closes and deletes the
        /// file. Any failure, whether a missing file, bad XML or a failed delete, is rethrown with
        /// the file path in the message.
        /// </summary>
        private static List<LatestComponent> deserializeXML(string repoPath, String modelName)
        {
            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(List<LatestComponent>));
                String latestComponentsPath = Path.Combine(repoPath, modelName + ".xml");
                FileStream currentlistOfComponents = new FileStream(latestComponentsPath, FileMode.Open);
                List<LatestComponent> listOfUpdates = deserializer.Deserialize(currentlistOfComponents) as List<LatestComponent>;
                currentlistOfComponents.Close();
                //Remove the created xml files
                File.Delete(latestComponentsPath);
                return listOfUpdates;
            }
            catch (Exception e)
            {
                throw new Exception("Error reading platform list: " +
                    Path.Combine(repoPath, modelName + ".xml. Error message: " + e.Message));
            }
        }

        /// <summary>
        /// Appends the title to the platform name, for example "Brand-Model", and builds folders
        /// "Brand-Model(Windows)" and "Brand-Model(Linux)". For each OS that has files it writes
        /// the script first and then copies the packages, with both the force and combine options
        /// set to true.
        /// </summary>
        private static void createLWDP(List<LatestComponent> updates, List<String> updatesListWindows, List<String> updatesListLinux,
            string repoPath, String title, string platform, String path)
        {
            //if title is not null and not empty, then add it
            if (!isNullWhiteSpaceEmpty(title))
            {
                platform = platform + "-" + title;
            }

            // if there are Windows DUPs in list
            if (updatesListWindows.Count > 0)
            {
                // Title is empty in the service-tag path, so the message ends right after the
                // colon.
                writeToConsole("Creating script for Windows DUPs for: " + title);
                writeToLog("Creating script for Windows DUPs for: " + title);
                String platformLocation = Path.Combine(path, platform + @"(Windows)");
                Directory.CreateDirectory(platformLocation);

                //create new script
                WriteComponentApplicationScript(platformLocation, platform, true, true, updatesListWindows, false);

                //copy all of the Windows DUPs into the new platform package folder
                IEnumerable<LatestComponent> windowsDups = updates.Where(u => u.FileOSType == "LWXP");
                // Copies by the LWXP code from the full update list, matching the names the script
                // was written with.
                copyDups(windowsDups.ToList(), repoPath, platformLocation);
            }

            // if there are Linux DUPs in list
            if (updatesListLinux.Count > 0)
            {
                writeToConsole("Creating script for Linux DUPs for: " + title);
                writeToLog("Creating script for Linux DUPs for: " + title);
                // Separate folder so the Linux script and packages never mix with the Windows
                // ones.
                String platformLocation = Path.Combine(path, platform + @"(Linux)");
                Directory.CreateDirectory(platformLocation);

                //create new script
                WriteComponentApplicationScript(platformLocation, platform, true, true, updatesListLinux, true);

                //copy all of the Linux DUPs into the new platform package folder
                IEnumerable<LatestComponent> linuxDups = updates.Where(u => u.FileOSType == "LLXP");
                // copyDups also brings each Linux file's .sign companion.
                copyDups(linuxDups.ToList(), repoPath, platformLocation);
            }
        }

        //copy DUPs from location to location
        private static void copyDups(List<LatestComponent> updates, string repoPath, String path)
        {
            // Each file has its own try block, so a failed copy is logged and the loop continues.
            // File.Copy without overwrite throws when the destination exists, which also lands in
            // the catch.
            foreach (LatestComponent u in updates)
            {
                String filename = Path.Combine(repoPath, u.FileName);
                String newFilename = Path.Combine(path, u.FileName);
                try
                {
                    writeToConsole("Copying: " + filename + "...");
                    writeToLog("Copying: " + filename + "...");

                    File.Copy(filename, newFilename);

                    // The .sign copy runs only after the main copy succeeds; if the main copy
                    // throws, the signature is skipped too.
                    if (u.FileOSType == "LLXP")
                    {
                        //make sure (.sign) files are included
                        String filenameSign = Path.Combine(repoPath, u.FileName + ".sign");
                        String newFilenameSign = Path.Combine(path, u.FileName + ".sign");
                        writeToConsole("Copying: " + filenameSign + "...");
                        // The console shows the source .sign path while the log records the
                        // destination path.
                        writeToLog("Copying: " + newFilenameSign + "...");
                        File.Copy(filenameSign, newFilenameSign);
                    }
                }
                catch (Exception)
                {
                    writeToConsole("Error copying: " + filename);
                    writeToLog("Error copying: " + filename);
                }
            }
        }
    }
}
