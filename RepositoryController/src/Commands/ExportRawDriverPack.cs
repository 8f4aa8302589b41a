using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Utilities;
using Utilities.BRIVOVO;
using System.Threading;
using DownloadManager;
using ObteRel;
using Shell32;
using DriverInstallPack;
using RMDataServiceLibrary.CatalogParser;
using RMDataServiceLibrary.RMDatabase.Read;

namespace RepositoryController.Commands
{
    public class ExportRawDriverPack
    {
        //Define Hack Extraction output folder listing
        private static readonly Dictionary<string, string[]> s_dicOSSourceListingForExtractHack = new Dictionary<string, string[]>();
        private static readonly Dictionary<string, string> s_dicOSDestinationListingForExtractHack = new Dictionary<string, string>();

        private static List<ManifestSoftwareComponent> exportDriverResults = new List<ManifestSoftwareComponent>();

        //hold flag if certificate warnings are hit in BRIVOVO
        static bool bHasFileSecurityWarnings = false;

        #region Event delegate
        public delegate bool CheckConnection();
        public static event CheckConnection OncheckConnection;
        #endregion Event delegate

        #region Private methods

        /// <summary>
        /// Check with the passed in file path is a local file path
        /// </summary>
        /// <param name="strFilePath">File Path</param>
        /// <returns>True/False</returns>
        private static bool IsLocalPath(string strFilePath)
        {
            try
            {
                if (strFilePath.ToLower().StartsWith("ftp.torritix.com")
                    || strFilePath.ToLower().StartsWith("http:")
                    || strFilePath.ToLower().StartsWith("ftp:")
                    || strFilePath.ToLower().StartsWith("downloads.torritix.com"))
                {
                    return false;
                }

                //return is local path
                Uri path = new Uri(strFilePath);
                return path.IsFile;
            }
            catch
            {
                return false;
            }

        }

        public static bool ExportDriversExec(string catalogXML, string strOutTarget, Dictionary<Guid,
            string> fileDetails, ref List<string> lstResults, ref string rollingText, ref int progress, 
            ref bool bHasFileWarnings, ref Dictionary<string, string> CertWarnings, CancellationToken cancelToken)
        {
            //return true if files are copied else false
            if (string.IsNullOrEmpty(strOutTarget) || string.IsNullOrEmpty(catalogXML) || fileDetails.Count == 0)
                return false;

            exportDriverResults.Clear();
            bool bShowFTPLimitWarning = false;
            rollingText = "Initializing...";

            bHasFileSecurityWarnings = false;

            //Initialize dictionary
            InitializeOSHackDictionaries();

            //Deserialize the catalog xml
            Manifest manifest = Deserialize<Manifest>(catalogXML);
            if (cancelToken.IsCancellationRequested)
            {
                rollingText = "Export operation stopped.";
                return false;
            }

            //Check driver counts
            int nDoneComponents = 0;
            int nTotalComponents = 0;
            List<string> lstDrivers = manifest.SoftwareComponent
                    .Where(component => component.ComponentType.First().value.ToUpper() == "DRVR")
                    .Select(component => Path.GetFileName(component.path).ToUpper())
                    .ToList();

            //Count the total number of components
            foreach (ManifestSoftwareBundle bundle in manifest.SoftwareBundle)
            {
                foreach (ManifestSoftwareBundleContentsPackage bundleFile in bundle.Contents.First().Package)
                {
                    if (lstDrivers.Contains(Path.GetFileName(bundleFile.path).ToUpper()))
                        nTotalComponents++;
                }
            }

            Dictionary<string, string> downloadLocationDictionary = GenerateDownloadList(fileDetails);
            
            //Loop through each bundle - Each bundle is a driver pack/bundle
            foreach (ManifestSoftwareBundle bundle in manifest.SoftwareBundle)
            {
                var bundleOS = bundle.TargetOSes.First().OperatingSystem.First().osCode.ToUpper();

                //Check the OS Code if Windows
                if (bundleOS == "WIN" || bundleOS == "WINDOWS")
                {
                    //Get the pack display value
                    string packDisplay = bundle.Name.First().Display.First().Value;
                    packDisplay = FileIOOperations.ReplaceIllegalCharactersInFileName(packDisplay, "_");
                    //create folder name
                    string folderPath = strOutTarget + Path.DirectorySeparatorChar + packDisplay;

                    //Support DriverInstall.exe for each pack
                    string batFileFullName = DriverInstall.MakeBatchFileURI(DriverInstall.GetBatchFileContainingFolder(folderPath));
                    if (File.Exists(batFileFullName))
                    {
                        File.SetAttributes(batFileFullName, FileAttributes.Normal);
                        File.Delete(batFileFullName);
                    }


                    if (cancelToken.IsCancellationRequested)
                    {
                        rollingText = "Export operation stopped.";
                        return false;
                    }
                    List<string> lstBundleComponents = bundle.Contents.First().Package.Select(element => element.path).ToList();
                    // Ignore BRIVOVO CAB/CBG and other non-driver items from exporting 
                    if (lstBundleComponents != null && lstBundleComponents.Count > 0)
                    {
                        IEnumerable<ManifestSoftwareComponent> lstWinComponents = manifest.SoftwareComponent.Where(component => lstBundleComponents.Where(file => file.ToLower() == Path.GetFileName(component.path).ToLower()).Count() > 0);
                        if (lstWinComponents != null)
                        {
                            //Loop through each component - Each component is a driver
                            foreach (ManifestSoftwareComponent component in lstWinComponents)
                            {
                                string strPackageType = component.packageType.Trim().ToUpper();
                                //Only export WIN32A architectures
                                if (component.ComponentType.First().value.ToUpper() == "DRVR" && strPackageType.Equals(BRIVOVOComponents.EnterpriseWindows))
                                {
                                    //Check with component path is local file path
                                    string strComponentFullPath = downloadLocationDictionary[Path.GetFileName(component.path).ToUpper()];
                                    if (!bShowFTPLimitWarning)
                                    {
                                        if (!IsLocalPath(strComponentFullPath))
                                        {
                                            if (OncheckConnection != null)
                                            {
                                                if (!OncheckConnection())
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    bShowFTPLimitWarning = true;
                                                }
                                            }
                                        }
                                    }
                                    //Update the rolling text
                                    rollingText = string.Format("Processing driver: {0} / {1}", nDoneComponents, nTotalComponents);
                                    progress = (int)(Convert.ToDouble(nDoneComponents) / Convert.ToDouble(nTotalComponents) * 100);
                                    ExtractComponentContents(folderPath, strComponentFullPath, component, ref CertWarnings);
                                    nDoneComponents++;
                                }
                                if (cancelToken.IsCancellationRequested)
                                {
                                    rollingText = "Export operation stopped.";
                                    return false;
                                }
                            }
                        }

                        //Append batch closing
                        if (File.Exists(batFileFullName))
                        {
                            StreamWriter batFile = File.AppendText(batFileFullName);
                            batFile.WriteLine("cd /D \"%OLDDIR%\"");
                            batFile.WriteLine("ENDLOCAL");
                            batFile.WriteLine("echo Please see the log at \"%windir%\"\\DPINST.LOG for driver application details");
                            batFile.WriteLine("pause");
                            batFile.Close();
                        }

                    }
                    if (cancelToken.IsCancellationRequested)
                    {
                        rollingText = "Export operation stopped.";
                        return false;
                    }

                }
                if (cancelToken.IsCancellationRequested)
                {
                    rollingText = "Export operation stopped.";
                    return false;
                }
            }

            TemporaryDirectory.ClearTempDirectories();
            lstResults = exportDriverResults.Select(component => Path.GetFileName(component.path)).ToList();
            bHasFileWarnings = bHasFileSecurityWarnings;
            
            return true;
        }

        private static Dictionary<string, string> GenerateDownloadList(Dictionary<Guid, string> UpdateFileList)
        {
            Dictionary<string, string> pathDictionary = new Dictionary<string, string>();
            
            if (UpdateFileList.Count == 0)
                return pathDictionary;

            ReadDBFiles readDBFiles = new ReadDBFiles();
            foreach (KeyValuePair<Guid, string> file in UpdateFileList)
            {
                RMDataServiceLibrary.RMDataStructure.FileCoreModel fileModel = readDBFiles.ReadSingleFile(file.Key);
                if (fileModel != null)
                {
                    //Create full path
                    string fileFullPath = string.Empty;
                    if (!string.IsNullOrEmpty(fileModel.ActualLocation) && File.Exists(fileModel.ActualLocation))
                    {
                        fileFullPath = fileModel.ActualLocation;
                    }
                    else
                    {
                        fileFullPath = fileModel.BaseLocation + Path.DirectorySeparatorChar + fileModel.Path;
                    }

                    //Get the file name
                    string fileName = Path.GetFileName(fileModel.Path).ToUpper();
                    if (!pathDictionary.ContainsKey(fileName))
                    {
                        fileFullPath = fileFullPath.Replace(@"/", @"\");
                        pathDictionary.Add(fileName, fileFullPath);
                    }
                }
                else //Some files that are present in Package Entry tables are not present in Files table
                {
                    //Try use the full path to get the file name
                    string fileName = Path.GetFileName(file.Value).ToUpper();
                    if (!pathDictionary.ContainsKey(fileName))
                    {
                        string fileFullPath = file.Value.Replace(@"/", @"\");
                        pathDictionary.Add(fileName, fileFullPath);
                    }
                }
            }

            return pathDictionary;

        }
        /// <summary>
        /// Deserialize without the FILE keyword in the output xml
        /// </summary>
        /// <typeparam name="T">Generic parameter</typeparam>
        /// <param name="xml">Input xml</param>
        /// <returns>Generic</returns>
        private static T Deserialize<T>(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return default(T);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlReaderSettings settings = new XmlReaderSettings();

            //htmlStringReader is an object of StringReader
            using (StringReader stringReader = new StringReader(xml))
            using (XmlReader htmlXmlReader = XmlReader.Create(stringReader, settings))
            {
                //Return the de-serialized object
                return (T)serializer.Deserialize(htmlXmlReader);
            }
        }

        /// <summary>
        /// Create the dictionary key from Machine cpu, major and minor version
        /// </summary>
        /// <param name="componentOS">ManifestSoftwareComponentSupportedOperatingSystems object</param>
        /// <returns>String Key eg "x86_5.2"</returns>
        private static string MakeHackDictionaryKey(ManifestSoftwareComponentSupportedOperatingSystems componentOS)
        {
            string strCPU = componentOS.OperatingSystem.First().osArch;
            if (string.IsNullOrEmpty(strCPU))
            {
                strCPU = @"x86";
            }

            string strVersionKey = componentOS.OperatingSystem.First().majorVersion.Trim() + "." + componentOS.OperatingSystem.First().minorVersion.Trim();
            string strKey = strCPU + "_" + strVersionKey;

            return strKey;
        }

        /// <summary>
        /// Get Operating System Source path for Extract operation
        /// </summary>
        /// <param name="componentOS">ManifestSoftwareComponentSupportedOperatingSystems object</param>
        /// <returns>String[] if OS is found else NULL</returns>
        private static string[] GetOSSpecificSourcePath(ManifestSoftwareComponentSupportedOperatingSystems componentOS)
        {
            string strKey = MakeHackDictionaryKey(componentOS);
            string[] arrPath = null;
            s_dicOSSourceListingForExtractHack.TryGetValue(strKey, out arrPath);
            return arrPath;
        }

        /// <summary>
        /// Get Operating System Destination path for Extract operation
        /// </summary>
        /// <param name="componentOS">ManifestSoftwareComponentSupportedOperatingSystems object</param>
        /// <returns>String value if OS is found else return the Full OS Value</returns>
        private static string GetOSSpecificDestinationPath(ManifestSoftwareComponentSupportedOperatingSystems componentOS)
        {
            string strDestinationFolder = null;

            //Get operating system key
            string strKey = MakeHackDictionaryKey(componentOS);
            s_dicOSDestinationListingForExtractHack.TryGetValue(strKey, out strDestinationFolder);

            if (string.IsNullOrEmpty(strDestinationFolder))
            {
                strDestinationFolder = componentOS.OperatingSystem.First().Display.First().Value.Trim();
            }
            return strDestinationFolder;
        }

        /// <summary>
        /// Initialize the dictionaries with Operating System Specific information needed for hack
        /// This is done intentionally because in future the export functionality may undergo changes
        /// </summary>
        public static void InitializeOSHackDictionaries()
        {
            s_dicOSSourceListingForExtractHack.Clear();
            s_dicOSDestinationListingForExtractHack.Clear();

            //Fill the source dic
            var strKey200032 = "x86_5.0";
            s_dicOSDestinationListingForExtractHack.Add(strKey200032, @"Windows Server 2000(32 bit)");
            var strKey200132 = "x86_5.1";
            s_dicOSDestinationListingForExtractHack.Add(strKey200132, @"Windows Server 2000(32 bit)");

            var strKey200332 = "x86_5.2";
            string[] path200332 = { "win200332" };
            s_dicOSSourceListingForExtractHack.Add(strKey200332, path200332);
            s_dicOSDestinationListingForExtractHack.Add(strKey200332, @"Windows Server 2003(32 bit)");
            var strKey200364 = "x64_5.2";
            string[] path200364 = { "win200364" };
            s_dicOSSourceListingForExtractHack.Add(strKey200364, path200364);
            s_dicOSDestinationListingForExtractHack.Add(strKey200364, @"Windows Server 2003(64 bit)");

            var strKey200832 = "x86_6.0";
            string[] path200832 = { "win200832" };
            s_dicOSSourceListingForExtractHack.Add(strKey200832, path200832);
            s_dicOSDestinationListingForExtractHack.Add(strKey200832, @"Windows Server 2008(32 bit)");

            var strKey200864 = "x64_6.0";
            string[] path200864 = { "win200864" };
            s_dicOSSourceListingForExtractHack.Add(strKey200864, path200864);
            s_dicOSDestinationListingForExtractHack.Add(strKey200864, @"Windows Server 2008(64 bit)");

            var strKey200864R2 = "x64_6.1";
            string[] path200864R2 = { "win764", "win200864" };
            s_dicOSSourceListingForExtractHack.Add(strKey200864R2, path200864R2);
            s_dicOSDestinationListingForExtractHack.Add(strKey200864R2, @"Windows Server 2008 R2(64 bit)");

            var strKey201264 = "x64_6.2";
            string[] path201264 = { "win864", "win201264" };
            s_dicOSSourceListingForExtractHack.Add(strKey201264, path201264);
            s_dicOSDestinationListingForExtractHack.Add(strKey201264, @"Windows Server 2012 (64 bit)");
        }
        
        /// <summary>
        /// Copy component contents
        /// This method extracts the contents of the driver cab/cbg files, creates destination
        /// folders and copies the files to them.
        /// This methods contains the hacks done for some OSes
        /// 1. If the destination folder is not present, it is created
        /// 2. If the component is the same as one of OSes which have different driver folder listing, then all drivers are also copied
        /// </summary>
        /// <param name="strBundleFolderFullPath">Destination folder where the driver folders have to be created</param>
        /// <param name="componentPath">The URL path of component</param>
        /// <param name="component">The Manifest Component element from the pack xml</param>
        private static void ExtractComponentContents(string strBundleFolderFullPath, string componentPath, ManifestSoftwareComponent component, ref Dictionary<string, string> CertWarnings)
        {
            string strDestinationFolder = null;

            IList<string> lstAlreadyCopiedFolders = new List<string>();

            //Create a temporary directory
            string strTempDirectory = Path.GetFileNameWithoutExtension(componentPath);
            string strCompressedFileName = Path.ChangeExtension(strTempDirectory, ".zip");

            using (TemporaryDirectory temporaryDirectory = new TemporaryDirectory())
            {
                string strCreatedTempDirectoryName = temporaryDirectory.TempDirectoryString;
                string strFullTempDirectoryPath = strCreatedTempDirectoryName + Path.DirectorySeparatorChar + strTempDirectory + Path.DirectorySeparatorChar;
                string strFullTempDirectoryPathWithFileName = strCreatedTempDirectoryName +
                                                              Path.DirectorySeparatorChar + strCompressedFileName;

                DirectoryInfo directory = new DirectoryInfo(strFullTempDirectoryPath);

                //Remove directory if it exists
                try
                {
                    if (Directory.Exists(directory.FullName))
                        Directory.Delete(directory.FullName, true);

                    //Create a directory
                    Directory.CreateDirectory(directory.FullName);
                }
                catch (Exception)
                {
                }

                if (!File.Exists(strFullTempDirectoryPath))
                {
                    //download the component
                    Secure security = new Secure();
                    security.DisableFileSecurityWarning = true;
                    Downloader downloader = new Downloader(security);
                    Token token = downloader.DownloadFile(componentPath, strFullTempDirectoryPath);
                    if (token.Result != Result.Success)
                        return;

                    //Move file to temporary directory
                    File.Move(strFullTempDirectoryPath + Path.DirectorySeparatorChar + Path.GetFileName(componentPath), strFullTempDirectoryPathWithFileName);

                    if (security.HasWarnings)
                    {
                        bHasFileSecurityWarnings = true;
                        if (!CertWarnings.ContainsKey(security.FileCertificateInfo.Keys.First()))
                        {
                            CertWarnings.Add(security.FileCertificateInfo.Keys.First(), security.FileCertificateInfo.Values.First());
                        }
                    }
                }
                string strFullDirectoryPath = Path.GetTempPath() + "Temporary Directory 1 for " + strCompressedFileName;

                //Check whether 5.2 hack exists, delete it if exists - 5.2 has same driver listing as 5.0
                if (Directory.Exists(strFullDirectoryPath))
                {
                    FileIOOperations.DeleteDirectory(strFullDirectoryPath);
                }

                //Use the shell to extract the file as it can handle overriding, System.IO cant
                ShellClass objShell = new ShellClass();
                Folder objFolderIn = objShell.NameSpace(strFullTempDirectoryPathWithFileName);

                //To implement refresh on each run
                //In some instances, the process doesnt override the existing files. So, to avoid that, the current target is deleted and a new
                //folder created so as to get fresh contents        
                if (Directory.Exists(strFullTempDirectoryPath))
                {
                    FileIOOperations.DeleteDirectory(strFullTempDirectoryPath);
                    Directory.CreateDirectory(strFullTempDirectoryPath);
                }

                Folder objFolderOut = objShell.NameSpace(strFullTempDirectoryPath);

                //Get all the items in the zip folder
                FolderItems objItemsIn = objFolderIn.Items();

                //The first parameter gives the source="Items in the zip folder like FILE1, FILE2 etc..", the second parameter a constant for overwriting - http://msdn.microsoft.com/en-us/library/bb787870(v=VS.85).aspx
                objFolderOut.CopyHere(objItemsIn, 20);

                //delete the strFullDirectoryPath
                if (Directory.Exists(strFullDirectoryPath))
                {
                    FileIOOperations.DeleteDirectory(strFullDirectoryPath);
                }

                //start the 5.2 hack : if component is the same as one of OSes which have different driver folder listing, then all drivers will also be copied
                //Prepare input dictionary
                string[] arrSourcePath;
                string strDestinatioPath;


                //Check other OSes that should get all drivers
                foreach (ManifestSoftwareComponentSupportedOperatingSystems componentOS in component.SupportedOperatingSystems)
                {

                    arrSourcePath = GetOSSpecificSourcePath(componentOS);
                    //Check OS
                    strDestinatioPath = GetOSSpecificDestinationPath(componentOS);
                    //Check if it has been previously copied to destination
                    if (lstAlreadyCopiedFolders.Contains(strDestinatioPath))
                        continue;

                    //Copy the relevant driver contents to $OutputDir/OS Specific folders
                    DriverInstall driver = new DriverInstall(strFullTempDirectoryPath, arrSourcePath, strDestinatioPath);
                    strDestinationFolder = driver.Write(strBundleFolderFullPath);

                    //Check for null as in cases where there are empty folders which are not supported, write returns null
                    if (!string.IsNullOrEmpty(strDestinationFolder))
                    {
                        lstAlreadyCopiedFolders.Add(strDestinatioPath);
                        if (!exportDriverResults.Contains(component))
                            exportDriverResults.Add(component);
                    }

                }
            }
        }
        #endregion Private methods
    }
}
