/*
 * Finds the newest payload cabinet named prefix_N.cab in a remote listing and in a local folder,
 * comparing N as a number. Update downloads the newest remote file into LocalPayloadRoot. After a
 * successful download, HandlePayloadDownloaded deletes every other local file of that pattern. The
 * static roots are read only in Init, so set them before constructing an instance. IsValid and
 * IsLatest also require the newest local file to pass PluginUtils.IsDigitallySigned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DownloadManager;
using Interfaces.Applications.Objects;
using System.Text.RegularExpressions;

namespace PluginPayload
{
    public class Payload : IPayload
    {
        #region Data Members

        #endregion

        #region Construction

        public Payload(String strPayloadPrefix)
        {
            Init(strPayloadPrefix, null);
        }

        /// <summary>
        /// Passing null falls back to an FTP listing of DefaultRemotePayloadRoot, the same as the
        /// one-argument constructor.
        /// </summary>
        public Payload(String strPayloadPrefix, IFileListingProvider remoteFileListing)
        {
            Init(strPayloadPrefix, remoteFileListing);
        }
        #endregion

        #region Data Members

        private PluginUtils m_putils = new PluginUtils();

        private const string m_strFtpPluginCABPath = "LORMETOPluginsVer.cab";

        private String m_strPayloadPrefix;
        private DownloadManager.DownloadManager m_PayloadFilesDownloadManager;

        private readonly Object m_ContentListingDownloadLock = new Object();

        #endregion
        #region static members

        /// <summary>
        /// Changing these later affects only instances created afterwards.
        /// </summary>
        static Payload()
        {
            LocalPayloadRoot = "";
            DefaultRemotePayloadRoot = "ftp.vendor.example";
        }

        #endregion

        #region Properties

        public static String LocalPayloadRoot { get; set; }

        public static String DefaultRemotePayloadRoot { get; set; }

        private IFileListingProvider RemoteFileListing { get; set; }

        private IFileListingProvider LocalFileListing { get; set; }
        #endregion

        #region Initialization Methods

        private void Init(String strPayloadPrefix, IFileListingProvider remoteFileListing)
        {
            if (String.IsNullOrEmpty(strPayloadPrefix))
            {
                throw new ArgumentOutOfRangeException("strPayloadPrefix");
            }

            // The underscore is added once here, so the filename pattern and the version offset
            // both include it; prefix "SUU" matches "SUU_12.cab", and version digits start at
            // index 4.
            m_strPayloadPrefix = strPayloadPrefix + "_";
            
            m_PayloadFilesDownloadManager = new DownloadManager.DownloadManager(new DownloadManager.ProtocolPolicy());
            
            if (remoteFileListing == null)
            {
                remoteFileListing = new FTPFileListingProvider(DefaultRemotePayloadRoot);
            }

            RemoteFileListing = remoteFileListing;
            LocalFileListing = new LocalFileListingProvider(LocalPayloadRoot);
        }
        #endregion

        #region Interface: IPayload

        public IDownloadManager Update()
        {
            Dictionary<IFileAsset, String> dictFilesToBeDownloaded = CreateDownloadDictionaryForUpdate();
            if (dictFilesToBeDownloaded != null)
            {
                m_PayloadFilesDownloadManager.DownloadCompleted += new DownloadCompletedDelegate(HandlePayloadDownloaded);
                m_PayloadFilesDownloadManager.SetTotalDownloads(dictFilesToBeDownloaded.Count);
                m_PayloadFilesDownloadManager.SetListOfDownloadFiles(dictFilesToBeDownloaded);
                m_PayloadFilesDownloadManager.DownloadFiles();
                
                // The null below means no matching remote file, which includes a remote listing
                // that failed and returned null.
                return m_PayloadFilesDownloadManager;
            }
            
            return null;
        }
        /// <summary>
        /// Handles the event when the Payload was downloaded.
        /// </summary>
        private void HandlePayloadDownloaded(IStatus status)
        {
            // Only a successful download triggers cleanup; the downloaded files are spared by
            // their file names, and all other prefix_N.cab files in the local folder are deleted.
            if (status.Status == eStatus.Success)
            {
                Dictionary<IFileAsset, String> dictFilesDownloaded = m_PayloadFilesDownloadManager.GetListOfDownloadFiles();
                List<String> lstFilenamesExcluded = new List<String>();
                foreach (String strPath in dictFilesDownloaded.Values)
                {
                    lstFilenamesExcluded.Add(Path.GetFileName(strPath));
                }

                DeleteObsoletePayloads(lstFilenamesExcluded);                
            }        
        }

        private void DeleteObsoletePayloads(ICollection<String> colExceptions)
        {
            ICollection<String> lstAllFilenames = LocalFileListing.GetFileListing();
            foreach (String strFilePath in lstAllFilenames)
            {
                String strFilename = Path.GetFileName(strFilePath);
                try
                {
                    if (IsRelevantPayloadFilename(strFilename))
                    {
                        // Exceptions are matched by bare file name with case-sensitive equality; a
                        // null collection deletes every matching file.
                        if (colExceptions == null || !colExceptions.Contains(strFilename))
                        {
                            File.Delete(strFilePath);
                        }
                    }
                }
                catch (Exception)
                {
                    // File::Delete() might throw exceptions, to prevent the feature from breaking because of these no specific
                    // Exception catch block is implemented here.
                }
            }
        }

        /// <summary>
        /// Checks whether the "Torritix Software" pertnains to the payload is valid or not.
        /// </summary>
        public bool IsValid()
        {
            // Only the newest local file is checked; older local payloads are not examined.
            String strPayloadFilename = GetLatestLocalPayloadFile();

            if (String.IsNullOrEmpty(strPayloadFilename))
            {
                return false;
            }

            //To fix BRIVOVO Activator adware detection problem. The payload cab file must be digitally signed
            //by Torritix
            PluginUtils putils = new PluginUtils();
            if (!putils.IsDigitallySigned(strPayloadFilename))
                return false;

            return true;
        }

        public String GetLatestRemotePayloadFile()
        {
            return SelectLatestPayloadFile(RemoteFileListing.GetFileListing());
        }

        public String GetLatestLocalPayloadFile()
        {
            return SelectLatestPayloadFile(LocalFileListing.GetFileListing());
        }

        private String SelectLatestPayloadFile(ICollection<String> lstFilenames)
        {
            String strLatestFilename = null;
            // Starting at -1 lets any parsed version, including 0, win the first comparison; a
            // number too large for Int32 parses to -1 and is never chosen.
            Int32 nCurrentLatestVersion = -1;

            if (lstFilenames != null)
            {
                foreach (String strFilename in lstFilenames)
                {
                    String strName = Path.GetFileName(strFilename);

                    if (IsRelevantPayloadFilename(strName))
                    {
                        int nVersion = ExtractPayloadVersionString(strName);
                        // Strict comparison keeps the first file seen on a tie, so with
                        // "SUU_7.cab" and "SUU_007.cab" (both 7) the listing order decides.
                        if (nCurrentLatestVersion < nVersion)
                        {
                            nCurrentLatestVersion = nVersion;
                            // The whole listing entry is kept, so remote results keep their
                            // "host/dir/" prefix for the download source.
                            strLatestFilename = strFilename;
                        }
                    }
                }
            }

            return strLatestFilename;
        }

        private bool IsRelevantPayloadFilename(String strFilename)
        {
            strFilename = Path.GetFileName(strFilename);
            // The prefix is inserted unescaped, so regex metacharacters in it act as pattern
            // syntax; matching is case-sensitive except for the extension, so "SUU_12.CAB" matches
            // but "suu_12.cab" does not.
            Regex regexToPayloadFormat = new Regex("^" + m_strPayloadPrefix + "[0-9]+\\.[Cc][Aa][Bb]$");
            if (regexToPayloadFormat.IsMatch(strFilename))
            {
                return true;
            }

            return false;
        }

        private Int32 ExtractPayloadVersionString(String strFilename)
        {
            Int32 nVersion = -1;

            // Relies on IsRelevantPayloadFilename having passed; "SUU_0012.cab" gives start 4,
            // length 8 - 4 = 4, text "0012", version 12.
            int nIndex = m_strPayloadPrefix.Length;
            int nLength = strFilename.IndexOf(".cab", StringComparison.CurrentCultureIgnoreCase) - nIndex;
            String strTemp = strFilename.Substring(nIndex, nLength);

            try
            {
                nVersion = Int32.Parse(strTemp);
            }
            catch (ArgumentNullException)
            {
                nVersion = -1;
            }
            catch (FormatException)
            {
                nVersion = -1;
            }
            catch (OverflowException)
            {
                nVersion = -1;
            }

            return nVersion;
        }

        public bool IsLatest()
        {
            // File names, not paths or parsed versions, are compared below.
            String strLocalFilename = GetLatestLocalPayloadFile();
            if (!String.IsNullOrEmpty(strLocalFilename))
            {
                strLocalFilename = Path.GetFileName(strLocalFilename);
            }

            String strRemoteFilename = GetLatestRemotePayloadFile();
            if (!String.IsNullOrEmpty(strRemoteFilename))
            {
                strRemoteFilename = Path.GetFileName(strRemoteFilename);
            }

            if (IsValid())
            {
                // True when the local payload is valid and either no remote file was found (for
                // example, the FTP listing failed) or both newest names are identical; "SUU_7.cab"
                // against "SUU_007.cab" gives false.
                if (String.IsNullOrEmpty(strRemoteFilename) || strLocalFilename == strRemoteFilename)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// Creates the Download Dictionary for Update.
        /// </summary>
        /// <returns>Returns Null if transfer request couldn't be generated.</returns>
        private Dictionary<IFileAsset, String> CreateDownloadDictionaryForUpdate()
        {
            Dictionary<IFileAsset, String> dictFilesToBeDownloaded = null;

            IFileAsset sourceFileAsset = MakeSourceFileAsset();
            if (sourceFileAsset != null)
            {
                dictFilesToBeDownloaded = new Dictionary<IFileAsset, String>();

                // The dictionary holds a single entry: the newest remote file mapped to its local
                // destination.
                String destination = MakeDestinationPath(sourceFileAsset.FullPath);
                dictFilesToBeDownloaded.Add(sourceFileAsset, destination);
            }

            return dictFilesToBeDownloaded;
        }

        /// <summary>
        /// Make IFileAsset with proper source.
        /// </summary>
        /// <returns>IFileAsset contains full source path.</returns>
        private IFileAsset MakeSourceFileAsset()
        {
            String source = GetLatestRemotePayloadFile();

            IFileAsset fileAssetInfo = null;
            if (!String.IsNullOrEmpty(source))
            {
                fileAssetInfo = new GenericFileAsset(source);

            }

            return fileAssetInfo;
        }

        /// <summary>
        /// Generates the destination path for the specific source file depending upon the LocalPayloadRoot.
        /// </summary>
        /// <returns>Returns Destination path in combination with LocalPayloadRoot.</returns>
        private String MakeDestinationPath(String strSourceFile)
        {
            // With root "C:\p" the result is "C:\p\SUU_12.cab"; an empty root returns the bare
            // file name, which resolves against the current directory.
            StringBuilder destinationPath = new StringBuilder(LocalPayloadRoot);
            if (!String.IsNullOrEmpty(LocalPayloadRoot))
            {
                destinationPath.Append(Path.DirectorySeparatorChar);
            }

            destinationPath.Append(Path.GetFileName(strSourceFile));

            return destinationPath.ToString();
        }


        #endregion
    }
}
