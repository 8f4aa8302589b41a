using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Utilities;
using Utilities.BRIVOVO;
using System.Xml;
using System.Collections.Generic;
using System.Net;
using ObteRel;
using System.Security.Cryptography.X509Certificates;
using RollingLog;

namespace PluginPayload
{
    /// <summary>
    /// Works with cabinet (.cab) files: finds plugin versions in their headers and file names,
    /// checks signatures, and reads the online catalogue.
    /// </summary>
    public class PluginUtils
    {
        #region Data Members

        bool bDisableFileWarnings = false;

        public bool DisableFileSecurityWarning
        {
            get { return bDisableFileWarnings; }
            set { bDisableFileWarnings = value; }
         }

        public enum RMPLUGIN_TAG
        {
            SUU = 1,
            DDM = 2
        }

        private const string m_strFtpPluginCABPath = "ftp.vendor.example/sysman/LORMETOPluginsVer.cab";

        private const string TORRITIX_INC = "TORRITIX";
        #endregion

        /// <summary>
        /// The field order and sizes follow the on-disk cabinet layout. PtrToStructure fills these
        /// structures straight from file bytes, so fields must not be reordered, added or removed.
        /// </summary>
        public struct CFFILE
        {
            public uint cbFile;
            public uint uoffFolderStart;
            public ushort iFolder;
            public ushort date;
            public ushort time;
            public ushort attribs;
            public string szName;
        }

        /// <summary>
        /// The same fixed part without the name; its marshalled size is used to skip to each file
        /// name.
        /// </summary>
        public struct CFFILEWITHOUTName
        {
            public uint cbFile;
            public uint uoffFolderStart;
            public ushort iFolder;
            public ushort date;
            public ushort time;
            public ushort attribs;
	    }

        public struct CFHEADER
        {
            public uint signature;
            public uint reserved1;
            public uint cbCabinet;
            public uint reserved2;
            public uint coffFiles;
            public uint reserved3;
            public byte versionMinor;
            public byte versionMajor;
            public ushort cFolders;
            public ushort cFiles;
            public ushort flags;
            public ushort setID;
            public ushort iCabinet;
         }

        /// <summary>
        /// Creates a list of online plugin version information by downloading the plugin version cab file
        /// </summary>
        /// <returns>List<OnlinePlugin> containing all plugin information</returns>
        public List<OnlinePlugin> OnlinePluginInfoList()
        {
            // Everything is downloaded and extracted into the temporary directory, which is
            // removed when this using block ends.
            using (TemporaryDirectory brivovoTempDir = new TemporaryDirectory())
            {

                Secure securityManagerForRMReport = new Secure();

                if (bDisableFileWarnings)
                {
                    securityManagerForRMReport.DisableFileSecurityWarning = true;
                }

                DownloadManager.Downloader pluginPayloadDownloader = new DownloadManager.Downloader(securityManagerForRMReport);

                //Define the name of the file and folder that needs to be downloaded.
                String strTemporaryDirectory = brivovoTempDir.TempDirectoryString;
                String fileName = Path.GetFileName(m_strFtpPluginCABPath);
                String pluginDcabPath = strTemporaryDirectory + Path.DirectorySeparatorChar + fileName;

                //Start the download actiivty
                DownloadManager.Token downloadToken = pluginPayloadDownloader.DownloadFile(m_strFtpPluginCABPath, strTemporaryDirectory + Path.DirectorySeparatorChar);
                String strPluginXML = string.Empty;
                //Verify if download and signature verification are fine
                if (downloadToken.Result == DownloadManager.Result.Success)
                {
                    FileInfo file = new FileInfo(pluginDcabPath);
                    

                    if (file.Exists && IsCabinetFile(pluginDcabPath))
                    {
                        // Extract the Cab file.
                        CabUtilities.ExtractCab(pluginDcabPath, brivovoTempDir);

                        // We should have an extracted plugin xml file
                        strPluginXML = String.Format(@"{0}\{1}", brivovoTempDir.TempDirectoryString, "LORMETOPluginsVer.xml");
                        FileInfo fileXML = new FileInfo(strPluginXML);
                        // Falls back to an XML file named after the cab and throws
                        // FileNotFoundException when neither file exists.
                        if (!fileXML.Exists)
                        {
                            // If not, create one name after the cab file and expect it to be this name in order to support
                            // file names that are too long for 8.3 windows convention
                            strPluginXML = String.Format(@"{0}\{1}", brivovoTempDir.TempDirectoryString,
                                            Path.GetFileNameWithoutExtension(file.FullName) + ".xml");

                            fileXML = new FileInfo(strPluginXML);

                            if (!fileXML.Exists)
                            {
                                throw new FileNotFoundException("RM Plugin XML File Not Found In Cab", m_strFtpPluginCABPath);
                            }
                        }
                     }

                    return LoadPluginXmlData(strPluginXML);
                }
            }

            return null;
        }

        /// <summary>
        /// Loads the XML onto a List using XMLDocument
        /// </summary>
        /// <param name="strPluginXML">string containing the name of XML file</param>
        /// <returns>List<OnlinePlugin> the list of Plugin data</returns>
        private List<OnlinePlugin> LoadPluginXmlData(String strPluginXML)
        {
            try
            {
                //create a new xml Document
                XmlDocument docXML = new XmlDocument();
                // A null resolver stops the document from fetching external entities or DTDs.
                docXML.XmlResolver = null;

                //load the file
                docXML.Load(strPluginXML);

                //declare a list of the nodes in the PluginVersion element with type as plugin
                XmlNodeList pluginList = docXML.SelectNodes("RMPlugins/Plugin");

                // Count is never negative, so an empty list returns an empty collection rather
                // than null.
                if (pluginList.Count < 0)
                {
                    return null;
                }

                List<OnlinePlugin> OnlinePlugins = new List<OnlinePlugin>();
                foreach (XmlNode xmlNode in pluginList)
                {
                    OnlinePlugin plugin = new OnlinePlugin();
                    if (xmlNode.Attributes["type"] != null)
                        plugin.Type = xmlNode.Attributes["type"].Value.Trim();

                    if (xmlNode.SelectSingleNode("Version") != null)
                        plugin.Version = xmlNode.SelectSingleNode("Version").InnerText.Trim();

                    if (xmlNode.SelectSingleNode("Description") != null)
                        plugin.Desc = xmlNode.SelectSingleNode("Description").InnerText.Trim();

                    // An unparseable date throws and makes the whole method return null, not just
                    // skip that plugin.
                    if (xmlNode.SelectSingleNode("ReleaseDate") != null)
                        plugin.ReleaseDate = DateTime.Parse(xmlNode.SelectSingleNode("ReleaseDate").InnerText.Trim());

                    if (xmlNode.SelectSingleNode("FileName") != null)
                        plugin.Filename = xmlNode.SelectSingleNode("FileName").InnerText.Trim();

                    OnlinePlugins.Add(plugin);
                }
                return OnlinePlugins;
            }
            catch
            { return null; }
        }

        /// <summary>
        /// Verifies if a file is a Cabinet file by examining the header
        /// </summary>
        /// <param name="strCabFileName">string containing the path of the Cabinet file</param>
        /// <returns>bool based on the verification test</returns>
        public bool IsCabinetFile(String strCabFileName)
        {
            // Removes wildcard and redirection characters before the path is used with the file
            // system.
            strCabFileName = Regex.Replace
                (
                    strCabFileName,
                    "[*?<>|]+",
                    ""
                );

            FileStream fileCab = null;
            try
            {
                if (!File.Exists(strCabFileName))
                {
                    throw new System.ArgumentException("File does not exist.");
                }

                if (Path.GetFileName(strCabFileName) != null && Path.GetFileName(strCabFileName) != String.Empty)
                {
                    fileCab = new FileStream(strCabFileName, FileMode.Open, FileAccess.Read);
                }
                else
                {
                    throw new System.ArgumentException("Cannot open the file.");
                }

                string strMSCFToken = string.Empty;
                byte[] buffer;
                int bytesRead;

                //Read the first chars for the MSCF token.
                bytesRead = 4;
                buffer = new byte[bytesRead];

                // A cabinet starts with a four-byte signature, so files shorter than that are
                // rejected first.
                if (fileCab.Length < bytesRead)
                {
                    throw new System.ArgumentException("It is not a cab file.");
                }

                fileCab.Read(buffer, 0, bytesRead);
                if (buffer[0] == 0x4d && buffer[1] == 0x53 && buffer[2] == 0x43 && buffer[3] == 0x46)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (fileCab != null)
                {
                    fileCab.Close();
                }
            }
        }

        /// <summary>
        /// Returns the newest plugin version among signed cabinets in strFolder. Versions read from
        /// the header win over versions taken from file names. The ref arguments stay unchanged
        /// when false is returned.
        /// </summary>
        public bool GetLastestPlugin(string strFolder, RMPLUGIN_TAG ePluginTag, ref string strCabFile, ref string strVer)
        {
            bool bRes = false;
            string strLatestCab = string.Empty;
            string strLatestVer = string.Empty;
            string strLongFilenameCab = string.Empty;  // for win7, fileset can be retrived by reading cab filename
            string strLongFilenameVer = string.Empty;
            try
            {
                string[] astrCabFile = Directory.GetFiles(Regex.Replace (strFolder, "[*?<>|]+",""), "*.cab");
                string strPayloadFileSet = string.Empty;
                foreach (string cab in astrCabFile)
                {
                    // check integrity of cab file
                    if (IsCabinetFile(cab) && IsDigitallySigned(cab))
                    {
                        strPayloadFileSet = GetPluginVerInCabFile(cab, ePluginTag);
                        if (strPayloadFileSet != string.Empty)
                        {
                            // Versions are compared part by part, numerically where both parts
                            // are numbers.
                            if (CompareVersions(strPayloadFileSet, strLatestVer) > 0)
                            {
                                // update latest plugin
                                strLatestVer = strPayloadFileSet;
                                strLatestCab = cab;
                            }
                        }
                        else
                        {
                            // If the cab ID is zero, win7 OS packages the payload fileset name into cab filename with unified naming convention e.g. SUU_3.4.cab. So try to extract plugin ver from cab filename.
                            string strFilter = string.Empty;
                            switch (ePluginTag)
                            {
                                case RMPLUGIN_TAG.SUU:
                                    strFilter = "SUU_";
                                    break;
                                case RMPLUGIN_TAG.DDM:
                                    strFilter = "DTK_";
                                    break;
                            }
                            string strFilename = Path.GetFileNameWithoutExtension(cab);
                            // Substring(4) assumes a four-character filter, which holds for "SUU_"
                            // and "DTK_".
                            if (strFilename.ToUpper().StartsWith(strFilter) &&
                                (CompareVersions(strFilename.Substring(4, strFilename.Length - 4), strLongFilenameVer) > 0))
                            {
                                // update latest plugin
                                strLongFilenameCab = cab;
                                strLongFilenameVer = strFilename.Substring(4);
                            }
                        }
                    }
                }

                if (strLatestVer != string.Empty)
                {
                    strCabFile = strLatestCab;
                    strVer = strLatestVer;
                    bRes = true;
                }
                else if (strLongFilenameVer != string.Empty)
                {
                    strCabFile = strLongFilenameCab;
                    strVer = strLongFilenameVer;
                    bRes = true;
                }
            }
            catch (Exception)
            {
                bRes = false;
            }

            return bRes;
        }

        private static int CompareVersions(string a, string b)
        {
            string[] pa = a.Split('.');
            string[] pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                string sa = i < pa.Length ? pa[i] : string.Empty;
                string sb = i < pb.Length ? pb[i] : string.Empty;
                long na, nb;
                int c = (long.TryParse(sa, out na) && long.TryParse(sb, out nb)) ? na.CompareTo(nb) : string.Compare(sa, sb, true);
                if (c != 0)
                    return c;
            }
            return 0;
        }

        /// <summary>
        /// Gets the file set ID for the cabinet file
        /// </summary>
        /// <param name="strCabFileName">string containing the path of the Cabinet file</param>
        /// <returns>long containing the fileset id</returns>
        public static UInt16 GetCabFileSetID(string strCabFileName)
        {
            // Returns 0 when the file is missing, too short or unreadable, so 0 is also what
            // callers see on failure.
            FileStream fileCab = null;

            if (!File.Exists(strCabFileName))
            {
                return 0;
            }

            if (Path.GetFileName(strCabFileName) != null && Path.GetFileName(strCabFileName) != String.Empty)
            {
                fileCab = new FileStream(strCabFileName, FileMode.Open, FileAccess.Read);
            }
            else
            {
                return 0;
            }

            try
            {
                CFHEADER header = new CFHEADER();
                Int32 cHeader = Marshal.SizeOf(header);
                byte[] bBuffer = new byte[cHeader];

                if (fileCab.Length < cHeader)
                {
                    throw new System.ArgumentException("Not a valid cabinet file.");
                }

                //Read the header from the file.
                fileCab.Read(bBuffer, 0, cHeader);

                // The buffer is pinned so its address stays fixed while the header is copied out.
                GCHandle gch = GCHandle.Alloc(bBuffer, GCHandleType.Pinned);
                header = (CFHEADER)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(CFHEADER));
                gch.Free();

                return header.setID;


            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
             if (fileCab != null)
                    fileCab.Close();
            }
        }

        /// <summary>
        /// Gets the LORMETO Type version number for the cabinet file
        /// </summary>
        /// <param name="strCabFileName">string containing the path of the Cabinet file</param>
        /// <returns>string containing the LORMETO Type version number</returns>
        public static string GetPluginVerInCabFile(string strCabFileName, RMPLUGIN_TAG ePluginTag)
        {
            String tag = string.Empty;

            switch (ePluginTag)
            {
                case RMPLUGIN_TAG.SUU:
                    tag = "SUU_";
                    break;

                case RMPLUGIN_TAG.DDM:
                    tag = "DTK_";
                    break;
            }

            FileStream fileCab = null;
            String strPluginVersion = string.Empty;

            strCabFileName = Regex.Replace
                (
                    strCabFileName,
                    "[*?<>|]+",
                    ""
                );

            if (!File.Exists(strCabFileName))
            {
                throw new System.ArgumentException("File does not exist.");
            }

            if (Path.GetFileName(strCabFileName) != null && Path.GetFileName(strCabFileName) != String.Empty)
            {
                fileCab = new FileStream(strCabFileName, FileMode.Open, FileAccess.Read);
            }
            else
            {
                throw new System.ArgumentException("Cannot open cabinet file.");
            }

            try
            {
                CFHEADER pCabHeader = new CFHEADER();
                CFFILEWITHOUTName pCabFileName = new CFFILEWITHOUTName();
       
                Int32 Cheader = Marshal.SizeOf(pCabHeader);
                byte[] Buffer = new byte[Cheader];

                if (fileCab.Length < Cheader)
                {
                    throw new System.ArgumentException("Not a valid cabinet file.");
                }

                //Read the header from the file.
                fileCab.Read(Buffer, 0, Cheader);
                GCHandle gch = GCHandle.Alloc(Buffer, GCHandleType.Pinned);
                pCabHeader = (CFHEADER)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(CFHEADER));
                gch.Free();

                // coffFiles is the offset of the first file entry, counted from the start of the
                // cabinet.
                fileCab.Position = pCabHeader.coffFiles;

                //Build CFFileName.
                char[] arrCh = new char[1];
                for (int index = 0; index < pCabHeader.cFiles; index++)
                {
                    fileCab.Position = fileCab.Position + Marshal.SizeOf(pCabFileName);

                    //CFFileName is a null-terminated ANSI string (raw bytes)
                    UInt16 insByte = (UInt16)fileCab.ReadByte();
                    int nCount = 0;
                    // Stops at 256 bytes or at -1 from end of file, which the cast turns into
                    // 65535 and keeps the loop going until the limit.
                    while (insByte != 0 && nCount < 256) //Maximum Filename is 255 Bytes long, so if more no null terminator, break the loop.
                    {
                        //Resize the Array.
                        Array.Resize(ref arrCh, nCount + 1);

                        arrCh[nCount] = (char)insByte;
                        nCount++;

                        insByte = (UInt16)fileCab.ReadByte();
                    }

                    string strFilename = new string(arrCh);

                    //Detect plugin version in cab file name
                    if(strFilename.ToUpper().EndsWith(".LORMETO") && 
                        strFilename.Substring(0, 4).ToUpper() == tag.ToUpper().ToUpper())
                    {
                        strFilename = Path.GetFileNameWithoutExtension(strFilename);
                        strPluginVersion = strFilename.Substring(4, strFilename.Length-4);
                    }
                }
              }
            catch (Exception)
            {
                return strPluginVersion;
            }
            finally
            {
                if (fileCab != null)
                    fileCab.Close();
            }
            
            return strPluginVersion;
}

        /// <summary>
        /// Gets the file size of the cabinet file on the server
        /// </summary>
        /// <param name="strURL">string containing the URL of the file on the server</param>
        public long GetFileSize(string strURL)
        {
            WebResponse webRes = null;
            try
            {
                long nContentLength = 0;

                //the files and folders need to be lower case to refer to them
                strURL = strURL.ToLower().Replace("ftp.vendor.example", "downloads.vendor.example");

                //Start a web request to the CAB file url
                WebRequest webReq = WebRequest.Create(strURL);
                webReq.Proxy = DownloadManager.Proxy.WebProxy;
                webReq.Method = "HEAD";
                webReq.Timeout = 2000;

                //Get the response from the web server
                webRes = webReq.GetResponse();
                String responseUri = webRes.ResponseUri.ToString();
                // A redirect or an HTML response gives 0, so 0 stands for unknown size as well as
                // failure.
                if (strURL.ToLower() == responseUri.ToLower() && !webRes.ContentType.StartsWith(@"text/html"))
                {
                    if (long.TryParse(webRes.Headers.Get(@"Content-Length"), out nContentLength))
                    {
                        webRes.Close();
                        return nContentLength;
                    }
                }

                webRes.Close();
                return 0;
            }
            catch
            {
                if (webRes != null) webRes.Close();
                return 0;
            }
        }

        /// <summary>
        /// Validates the signature of the file with regards to Torritix
        /// </summary>
        /// <param name="strfilename">string containing the name of the file locally</param>
        /// <returns>bool the verification result</returns>
        public bool IsDigitallySigned(string strfilename)
        {
            try
            {
                if(string.IsNullOrEmpty(strfilename))
                    return false;

                Secure MeerLoWrapper = new Secure();

                bool toStopVerification = false;
                bool bRetResult = false;

                // VerifyWindowsFile must succeed and leave both flags false; then the signer
                // certificate's publisher name must start with "TORRITIX", ignoring case.
                if (!MeerLoWrapper.VerifyWindowsFile(strfilename, ref toStopVerification, ref bRetResult))
                {
                    RollingTrace.TraceInformation(string.Format("Failed to verify Torritix signtaure for: {0}", strfilename));
                    return false;
                }

                X509Certificate2 certToVerify = new X509Certificate2(X509Certificate.CreateFromSignedFile(strfilename));
                WindowsCA rootVerification = new WindowsCA();

                if (!toStopVerification
                    && !bRetResult
                    && rootVerification.GetPublisherName(certToVerify).ToUpper().StartsWith(TORRITIX_INC))
                {
                    return true;
                }
                else
                {
                    RollingTrace.TraceInformation(string.Format("Failed to verify root trust for plugin file: {0}", strfilename));
                    return false;
                }
            }
            catch (Exception e)
            {
                RollingTrace.TraceError(string.Format("Signature verification failed for plugin file {0} with error : {1}", strfilename, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Gets the version for the latest available plugin on the server
        /// </summary>
        /// <param name="ePluginTag">RMPLUGIN_TAG for the tagname to search for </param>
        /// <returns>true if a matching plugin was found, with strCab and strVer set</returns>
        public bool GetLatestOnlinePlugin(RMPLUGIN_TAG ePluginTag, ref string strCab, ref string strVer)
        {
            List<OnlinePlugin> PluginList = OnlinePluginInfoList();
            if (PluginList != null)
            {
                // Returns the first catalogue entry of the requested type, not the highest
                // version. An entry with no type attribute throws a NullReferenceException.
                foreach (OnlinePlugin plugin in PluginList)
                {
                    if (ePluginTag == RMPLUGIN_TAG.SUU)
                    {
                        if (plugin.Type.ToUpper() == @"SUU")
                        {
                            //Substitute forwardslash for backwardslash to make it FTP compatible
                            strCab = plugin.Filename.Replace('\\','/');
                            strVer = plugin.Version;
                            return true;
                        }
                    }
                    else if (ePluginTag == RMPLUGIN_TAG.DDM)
                    {
                        if(plugin.Type.ToUpper() == @"DDM" ||
                            plugin.Type.ToUpper() == @"DTK")
                        {
                            //Substitute forwardslash for backwardslash to make it FTP compatible
                            strCab = plugin.Filename.Replace('\\', '/');
                            strVer = plugin.Version;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
