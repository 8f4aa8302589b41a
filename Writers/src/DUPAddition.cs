/*
 * Turns a package file into DataSet rows describing the files it contains. ReadPackageXml extracts
 * the package into a temporary directory: a .exe is opened through the Windows Shell, and any
 * other file has its embedded .tar.gz cut out and run through gzip and tar. It then finds
 * Package.xml at the top of the extracted folder, stamps it with a hash and the package file name,
 * and wraps its SoftwareComponent in a manifest root. Read hands that rewritten file to the
 * component writer and tags every file row with the package's own directory. Write only throws.
 */
namespace Writers
{
    using Shell32;
    using System;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using Utilities;
    using Utilities.BRIVOVO;
    using System.Collections.Specialized;
    using System.Configuration;
    using ProcessThreads;

    public class DUPAddition : Interfaces.Write_Objects.WriterBase
    {
        public string TempDirLocation;

        #region Read Methods

        public override DataSet Read(string strInputFilePath)
        {
            // The temporary directory exists for the length of this call and is disposed when Read
            // returns, after the DataSet has been built.
            using (Utilities.BRIVOVO.TemporaryDirectory tempDir = new Utilities.BRIVOVO.TemporaryDirectory())
            {
                // Each file row records the directory of the original package as BaseLocation, not
                // the temp folder.
                string directoryPath = Path.GetDirectoryName(Path.GetFullPath(strInputFilePath));

                string strPackageXmlLocation = ReadPackageXml(strInputFilePath, tempDir);

                // null here means extraction failed or no Package.xml was found.
                if (strPackageXmlLocation == null)
                {
                    return null;
                }

                BRIVOVOComponentWriter writer = new BRIVOVOComponentWriter(BRIVOVOTableRelations.FileInfoTableName, null);

                DataSet inputDataSet = writer.Read(strPackageXmlLocation);

                DataTable tableInputFileInfo = inputDataSet.Tables[Utilities.BRIVOVO.BRIVOVOTableRelations.FileInfoTableName];

                // The column is added only when missing; an existing BaseLocation column is reused
                // and overwritten row by row.
                if (!tableInputFileInfo.Columns.Contains("BaseLocation"))
                {
                    tableInputFileInfo.Columns.Add("BaseLocation");
                }

                foreach (DataRow drFileInfo in tableInputFileInfo.Rows)
                {
                    drFileInfo["BaseLocation"] = directoryPath;
                }

                return inputDataSet;
            }
        }

        public string ReadPackageXml(string strInputFilePath, TemporaryDirectory tempDir)
        {
            // An empty path or a missing temp directory yields null before anything touches the
            // disk.
            if (strInputFilePath.Length == 0 || tempDir == null)
            {
                return null;
            }
            else
            {
                if (File.Exists(strInputFilePath))
                {

                    // handle unsigned dup

                    string resultFilePath = strInputFilePath;

                    // get destination : directory & file

                    string destFileName, destFileExt;

                    string directoryPath = Path.GetDirectoryName(Path.GetFullPath(strInputFilePath));

                    // destFileExt gets the file name with its extension and destFileName the name
                    // without it; for Pkg.exe they are Pkg.exe and Pkg.
                    destFileExt = Path.GetFileName(resultFilePath);
                    destFileName = Path.GetFileNameWithoutExtension(resultFilePath);

                    string tempPath = tempDir.TempDirectoryString;

                    string tempExtractPath = tempPath + Path.DirectorySeparatorChar + destFileName;
                    DirectoryInfo path = new DirectoryInfo(tempExtractPath);

                    // Extraction goes into a subfolder named after the package, and any leftover
                    // folder from an earlier run is deleted first so Package.xml cannot come from
                    // stale content.
                    if (Directory.Exists(path.FullName))
                    {
                        Directory.Delete(path.FullName, true);
                    }

                    Directory.CreateDirectory(path.FullName);

                    // The extension alone picks the method and is compared case-insensitively:
                    // .exe or .EXE takes the Shell path, anything else takes the gzip and tar
                    // path.
                    if (Path.GetExtension(resultFilePath).Equals(".EXE", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // ExtractWindowsDup receives the temp root and copies into <temp>/<name>
                        // itself, which is the folder created above.
                        int returnCode = ExtractWindowsDup(directoryPath + Path.DirectorySeparatorChar + destFileExt, tempPath);

                        if (returnCode != 0)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        int returnCode = ExtractLinuxDup(strInputFilePath, tempExtractPath);

                        if (returnCode != 0)
                        {
                            return null;
                        }
                    }

                    // Package.xml is looked for only at the top of the extraction folder; the
                    // result is the path of the rewritten file, or null.
                    string encodedXmlDup = CheckPackageXMLAndAddPath(tempExtractPath, resultFilePath, destFileExt);

                    return encodedXmlDup;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Copies the .exe under a .zip name so the Shell can open it as a folder, then copies its
        /// items into a subfolder named after the package. Returns 0 once the items are there, or 1
        /// if they do not all appear within ten minutes.
        /// </summary>
        public static int ExtractWindowsDup(string strDupFileName, string strTempDirPath)
        {
            string tempFileName = Path.GetFileNameWithoutExtension(strDupFileName);
            // For Pkg.exe the copy is named Pkg.zip and its items go into a Pkg folder beside it;
            // File.Copy throws if that .zip already exists.
            string tempFileExt = Path.ChangeExtension(tempFileName, ".zip");

            string tempPath = strTempDirPath + Path.DirectorySeparatorChar + tempFileExt;
            File.Copy(strDupFileName, tempPath);

            string destPath = strTempDirPath + Path.DirectorySeparatorChar + tempFileName;

            ShellClass sc = new ShellClass();
            // Opening the .zip copy as a Shell namespace lets CopyHere unpack its items into the
            // folder that ReadPackageXml created.
            Folder sourceFolder = sc.NameSpace(tempPath);
            Folder destFolder = sc.NameSpace(destPath);

            FolderItems sourceFolderFileCollection = sourceFolder.Items();
            destFolder.CopyHere(sourceFolderFileCollection, 20);

            // CopyHere can return before the shell has copied the items, so wait until every
            // top-level item is in the (freshly created) destination; a copy that never
            // completes counts as a failed extraction.
            return SpinWait.SpinUntil(() => Directory.GetFileSystemEntries(destPath).Length >= sourceFolderFileCollection.Count, TimeSpan.FromMinutes(10)) ? 0 : 1;
        }

        public static int ExtractLinuxDup(string strInputFile, string strTempExtractFolder)
        {
            short errCode = 0;
            string stdout = "";
            string stderr = "";
            int exitCode = 0;

            ProcessRunner prun = new ProcessRunner();

            // gzip and tar are run from the folder that holds this assembly.
            string owningDir = new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName;
            string gzip = owningDir + "\\gzip";
            string tar = owningDir + "\\tar";

            // tar gets the extraction folder in /cygdrive form (see TarPathModification), while
            // gzip gets an ordinary Windows path.
            string tarTempExtractFolder = TarPathModification(strTempExtractFolder);

            string strFileName = Path.GetFileNameWithoutExtension(strInputFile);

            string gzOutputFile = strTempExtractFolder + Path.DirectorySeparatorChar + strFileName + ".tar.gz";
            // gzip -d turns <name>.tar.gz into <name>.tar in the same folder, which is the file
            // tar is then told to unpack; for pkg.bin the files are pkg.tar.gz and then pkg.tar.
            string tarInputFile = tarTempExtractFolder + Path.AltDirectorySeparatorChar + strFileName + ".tar";

            BinaryFileModificationToTarGz(strInputFile, gzOutputFile);

            string strProgram = gzip;
            string strArgs = " -d " + '\"' + gzOutputFile + '\"';

            prun.RunProcess(strProgram, strArgs, errCode, ref stdout, ref stderr, ref exitCode);
            // A non-zero gzip exit code is logged with its stderr and returned as it is; callers
            // treat any non-zero value as failure.
            if (exitCode != 0)
            {
                // We've failed to run the Different Dup
                RollingLog.RollingTrace.TraceError("Error extracting Linux DUP (Possible DUP format error) \nDetail Error: " + stderr);
                return exitCode;
            }

            string strCurrentWorkingDirectory = Directory.GetCurrentDirectory();
            // tar extracts into the current directory, so the working directory is switched to the
            // extraction folder and switched back after tar succeeds.
            Directory.SetCurrentDirectory(strTempExtractFolder);

            strProgram = tar;
            strArgs = " -xf " + '\"' + tarInputFile + '\"';

            prun.RunProcess(strProgram, strArgs, errCode, ref stdout, ref stderr, ref exitCode);

            if (exitCode != 0)
            {
                // We've failed to run the Different Dup
                RollingLog.RollingTrace.TraceError("Error extracting Linux DUP (Possible missing files) \nDetail Error: " + stderr);
                return exitCode;
            }

            Directory.SetCurrentDirectory(strCurrentWorkingDirectory);

            return exitCode;
        }

        public static string TarPathModification(string strOldPath)
        {
            string strRoot = Path.GetPathRoot(strOldPath);
            string strRelPath = Path.GetFullPath(strOldPath);

            string newPath = null;
            // For C:\temp\x, the root C:\ gives the drive letter C and is replaced by
            // /cygdrive/C/, and the backslashes then become slashes, giving /cygdrive/C/temp/x.
            newPath = strRoot.Replace(":\\", "");
            newPath = strRelPath.Replace(strRoot, "/cygdrive/" + newPath + "/");

            newPath = newPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            return newPath;
        }

        public static void BinaryFileModificationToTarGz(string strInputFile, string strOutputFile)
        {
            #region Write .tar.gz file from .exe file

            // seeking position for start of .tar.gz

            string strSeekingHexaValue = "#####Startofarchive#####";
            // The archive data is located by scanning the input for this marker text, and the data
            // starts just after the marker's second occurrence.
            int iSeekingHexaStringLength = strSeekingHexaValue.Length;

            int iMaxDataLength = 5 * 1024 * 1024; // 5MB

            // Read the default DUP Read chunk size from config service; Acceptable size 2MB to 50MB
            NameValueCollection brivovoAppSettings = ConfigurationManager.AppSettings;
            if (brivovoAppSettings["DupReadChunkSize"] != null && !string.IsNullOrEmpty(brivovoAppSettings["DupReadChunkSize"]))
            {
                try
                {
                    int expectedMaxDataLength;
                    // An out-of-range or non-numeric setting, such as 1048576 or abc, keeps the 5
                    // MB default.
                    if (Int32.TryParse(brivovoAppSettings["DupReadChunkSize"], out expectedMaxDataLength))
                    {
                        // 2MB (2 * 1024 * 1024) - 2097152
                        // 50MB (50 * 1024 * 1024) - 52428800

                        if (expectedMaxDataLength >= 2097152 && expectedMaxDataLength <= 52428800)
                        {
                            iMaxDataLength = expectedMaxDataLength;
                        }
                    }
                }
                catch (Exception ex)
                {
                    RollingLog.RollingTrace.TraceWarning("Exception reading DUP Read chunk size " + ex.Message);
                }
            }

            using (BinaryReader br = new BinaryReader(File.Open(strInputFile, FileMode.Open, FileAccess.Read)))
            {
                // The output is created or truncated, and bytes are written to it only after the
                // archive start has been found; if two markers never appear, the file stays empty.
                using (BinaryWriter bw = new BinaryWriter(File.Open(strOutputFile, FileMode.Create)))
                {
                    bool bIsCurrentPositionChanged = false;
                    string strTotalHexaValues = string.Empty;
                    int len = 0;
                    do
                    {
                        byte[] buf;
                        using (MemoryStream ms = new MemoryStream(iMaxDataLength))
                        {
                            // GetBuffer exposes the stream's buffer, sized to the requested
                            // capacity, so each read fills up to iMaxDataLength bytes.
                            buf = ms.GetBuffer();
                            len = br.Read(buf, 0, iMaxDataLength);
                            if (!bIsCurrentPositionChanged)
                            {
                                // Until the start is found, every chunk is decoded as UTF-8 and
                                // appended, so a marker split across two chunks is still matched.
                                strTotalHexaValues += Encoding.UTF8.GetString(buf);

                                // Occurrences are counted by removing the marker and dividing the
                                // lost length by its length: 1000 characters shrinking to 952,
                                // with the 24-character marker, gives (1000 - 952) / 24 = 2.
                                if (((strTotalHexaValues.Length - strTotalHexaValues.Replace(strSeekingHexaValue, "").Length) / iSeekingHexaStringLength) == 2)
                                {
                                    bIsCurrentPositionChanged = true;

                                    int iTarGzStartPosition = strTotalHexaValues.LastIndexOf(strSeekingHexaValue) + iSeekingHexaStringLength;

                                    // The reader jumps to two bytes past the end of the second
                                    // marker, as counted in the decoded text.
                                    br.BaseStream.Position = iTarGzStartPosition + 2;

                                    // continue inside a do-while still evaluates len > 0, so
                                    // reading resumes at the new position without writing this
                                    // chunk.
                                    continue;
                                }
                            }

                            if (bIsCurrentPositionChanged && len > 0)
                            {
                                // From here on each chunk is copied byte for byte, up to the
                                // number of bytes actually read; the loop ends when Read returns 0
                                // at the end of the file.
                                bw.Write(buf, 0, len);
                            }
                        }
                    } while (len > 0);

                }
            }

            #endregion
        }

        #endregion

        #region Write Methods

        public override void Write(string strTarget)
        {
            // Writing is not supported, and every call throws.
            throw new System.Exception("Method not implemented");
        }

        #endregion
       
        #region Misc Methods

        public static string CheckPackageXMLAndAddPath(string strTempDirPath, string strDupPath, string strDestFileName)
        {
            string path = strTempDirPath;

            DirectoryInfo dirInfo = new DirectoryInfo(path);
            // A missing extraction folder, or a Package.xml absent from its top level, is logged
            // and yields null.
            if (!dirInfo.Exists)
            {
                RollingLog.RollingTrace.TraceError(path + " doest not Exist.");
                return null;
            }

            FileInfo[] fi = dirInfo.GetFiles("Package.xml", SearchOption.TopDirectoryOnly);
            if (fi.Length == 0)
            {
                RollingLog.RollingTrace.TraceError(string.Format("Package.xml file does not exist in {0}", path));
                return null;
            }

            string packageXmlPath = strTempDirPath + Path.DirectorySeparatorChar + "Package.xml";

            string encodedXml = CreateNewXmlFile(packageXmlPath, strDupPath, strDestFileName);

            return encodedXml;
        }

        public static string CreateNewXmlFile(string strXmlPath, string strDupPath, string strDestFileName)
        {
            XmlDocument originalDocument;

            // The file is opened for reading with ReadWrite sharing and closed right after
            // loading, so it can be truncated and rewritten below.
            FileStream fs = new FileStream(strXmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            originalDocument = new XmlDocument();
            originalDocument.XmlResolver = null;
            originalDocument.Load(fs);
            fs.Close();

            XmlAttribute attribute = originalDocument.CreateAttribute("hashMD5");
            // hashMD5 takes the string that Md5Hash.GetMD5HashString returns for the original
            // package path, and path takes the package's file name; both are set on the root
            // element.
            attribute.Value = Md5Hash.GetMD5HashString(strDupPath);
            originalDocument.DocumentElement.SetAttributeNode(attribute);

            attribute = originalDocument.CreateAttribute("path");
            attribute.Value = strDestFileName;
            originalDocument.DocumentElement.SetAttributeNode(attribute);

            // The stamped original is saved in place first; the manifest saved below then
            // overwrites the same file.
            fs = new FileStream(strXmlPath, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
            originalDocument.Save(fs);
            fs.Close();

            XmlDocument document = XmlUtilites.GenerateEmptyUTF16XmlDocument();
            XmlNode rootNode = BRIVOVOUtilities.CreateBRIVOVODocumentRootNode(document);
            document.AppendChild(rootNode);

            // The attributes were set before this import, so the deep copy of the
            // SoftwareComponent root carries them into the manifest.
            XmlNode softwareComponentNode = originalDocument.SelectSingleNode("SoftwareComponent");

            XmlNode nodeToAdd = document.ImportNode(softwareComponentNode, true);

            rootNode.AppendChild(nodeToAdd);

            // The returned path now holds the manifest form, which is what the component writer in
            // Read loads.
            document.Save(strXmlPath);

            return strXmlPath;
        }

        #endregion  
    }
}
