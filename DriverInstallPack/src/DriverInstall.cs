/*
 * Prepares a folder from which driver packages can be installed in bulk. Write passes the archive
 * path and OS-specific folder names kept from the constructor to an extraction step under
 * <target>\RawDrivers\Drivers. If the extracted package holds any .inf file, Write calls
 * DirCreation, which copies the 32- and 64-bit DPInst.exe and creates the batch file. Write then
 * appends a DPInst command for that package, so repeated calls add one entry each to the same
 * batch. Failures are logged and returned as null.
 */
using System;
using System.IO;
using System.Reflection;

namespace DriverInstallPack
{
    public class DriverInstall
    {
        private string[] m_strArrOSSpecificSourceFolder;

        private string m_strFullPath;

        private string m_strOSSpecificDestinationFolder;

        /// <summary>
        /// Stores the arguments unchanged for the extraction call in Write; nothing is validated
        /// here.
        /// </summary>
        public DriverInstall(string strFullPath,
                             string[] strArrOSSpecificSourceFolder,
                             string strOSSpecificDestinationFolder)
        {
            m_strFullPath = strFullPath;
            m_strOSSpecificDestinationFolder = strOSSpecificDestinationFolder;
            m_strArrOSSpecificSourceFolder = strArrOSSpecificSourceFolder;
        }

        /// <summary>
        /// Returns the batch file path, or null after logging if any step throws, for example when
        /// a source DPInst.exe is missing. The copies overwrite existing files on every call, while
        /// the batch header is written only once.
        /// </summary>
        public static string DirCreation(string strOutTarget)
        {
            try {
                string driverFolderBase = strOutTarget + Path.DirectorySeparatorChar + "DPInst";
                string driverFolderx86 = driverFolderBase + Path.DirectorySeparatorChar + "32Bit";
                string driverFolderx64 = driverFolderBase + Path.DirectorySeparatorChar + "64Bit";

                // The source executables are looked up beside the running assembly, not in the
                // working directory.
                string utilFolderBase = new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName;
                string dpinstx86_path = utilFolderBase + Path.DirectorySeparatorChar + @"DPInst\x86\DPInst.exe";
                string dpinstx64_path = utilFolderBase + Path.DirectorySeparatorChar + @"DPInst\x64\DPInst.exe"; ;

                string dpinst = "DPInst.exe";
                string dpinstx86 = Path.Combine(driverFolderx86, dpinst);
                string dpinstx64 = Path.Combine(driverFolderx64, dpinst);

                Utilities.FileIOOperations.ConstructNestedFoldersIfNeeded(driverFolderx86);
                Utilities.FileIOOperations.ConstructNestedFoldersIfNeeded(driverFolderx64);

                File.Copy(dpinstx86_path, dpinstx86, true);
                File.Copy(dpinstx64_path, dpinstx64, true);

                Assembly assembly = Assembly.GetExecutingAssembly();

                // A missing embedded resource gives a null stream, so the reader constructor
                // throws and the catch returns null.
                StreamReader sr = new StreamReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".TorritixDrvrInstall.bat"));

                string strBatchHeader = sr.ReadToEnd();
                string strBatchURI = MakeBatchFileURI(strOutTarget);
                // An existing batch file is left untouched so that entries appended by earlier
                // Write calls survive.
                if (!File.Exists(strBatchURI)) {
                    StreamWriter batchWriter = new StreamWriter(strBatchURI);
                    batchWriter.Write(strBatchHeader);
                    batchWriter.WriteLine();
                    batchWriter.Close();
                }

                return strBatchURI;
            }
            catch (Exception e) {
                RollingLog.RollingTrace.TraceError("Error creating directory: " + e.Message);
                return null;
            }
        }

        public static string MakeBatchFileURI(string strOutTarget)
        {
            return strOutTarget + Path.DirectorySeparatorChar + "TorritixDrvrInstall.bat";
        }

        /// <summary>
        /// For a target of C:\out this yields C:\out\RawDrivers, which holds the batch file and the
        /// DPInst and Drivers folders.
        /// </summary>
        public static string GetBatchFileContainingFolder(string strOutTarget)
        {
            return strOutTarget + Path.DirectorySeparatorChar + "RawDrivers";
        }

        /// <summary>
        /// Returns the extracted package folder name, or null on an empty target, failed
        /// extraction, DirCreation failure or any exception; a null target throws on Length and
        /// also ends in null.
        /// </summary>
        public string Write(string strOutTarget)
        {
            try {
                if (strOutTarget.Length == 0) {
                    return null;
                }

                string strBatchFileCommandLine = "";

                string strBatchContaningURI = GetBatchFileContainingFolder(strOutTarget);

                string strSourceDriverBase = strBatchContaningURI + Path.DirectorySeparatorChar + "Drivers";
                string driverPackageFolder = DriverExtraction.Extract.DriverPackExtraction(m_strFullPath,
                                                                                           strSourceDriverBase,
                                                                                           m_strArrOSSpecificSourceFolder,
                                                                                           m_strOSSpecificDestinationFolder);
                if (driverPackageFolder != null) {
                    string driverPackageFolderLongStr = strSourceDriverBase + Path.DirectorySeparatorChar + driverPackageFolder;
                    DirectoryInfo driverPackageDirectoryInfo = new DirectoryInfo(driverPackageFolderLongStr);
                    FileInfo[] InfFilesArray = driverPackageDirectoryInfo.GetFiles("*.inf", SearchOption.AllDirectories);
                    // A package without .inf files is still returned, but it gets no batch entry
                    // and DirCreation is not run.
                    if (InfFilesArray.Length > 0) {
                        string strBatchURI = DirCreation(strBatchContaningURI);
                        if (strBatchURI == null) {
                            return null;
                        }
                        // The relative path assumes the command runs in RawDrivers\DPInst\32Bit or
                        // 64Bit, where .\DPInst is the copied executable; ..\..\Drivers\<package>
                        // then reaches the extracted folder.
                        string dpInstPathArg = "..\\..\\" + "Drivers\\" + driverPackageFolder;
                        strBatchFileCommandLine = "start /w .\\DPInst /PATH \"" + dpInstPathArg + "\" /q";
                        StreamWriter batchWriter = File.AppendText(strBatchURI);
                        batchWriter.WriteLine("echo applying {0}", driverPackageFolder);
                        batchWriter.WriteLine(strBatchFileCommandLine);
                        batchWriter.Close();
                    }
                    return driverPackageFolder;
                }
                else {
                    return null;
                }
            }
            catch (Exception e) {
                RollingLog.RollingTrace.TraceError("Error writing output: " + e.Message);
                return null;
            }
        }
    }
}
