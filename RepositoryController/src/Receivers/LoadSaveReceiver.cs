using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using DownloadManager;
using Interfaces.Applications.Objects;
using ObteRel;
using RMDataServiceLibrary.DataServiceAPI;
using RepositoryController.Objects;
using RollingLog;
using Utilities;
using Utilities.BRIVOVO;
using Writers;

namespace RepositoryController.Receivers
{
    /// <summary>
    /// Loads a catalog (a local .xml or .cab file, or one downloaded from a remote site) with the
    /// sizes of its files into a repository, and saves a repository to a folder: the files it does
    /// not have there yet are downloaded, then the catalog is written beside them.
    /// </summary>
    public class LoadSaveReceiver
    {
        private const string SAVE_REPORT_TITLE = "Repository Saved";

        /// <summary>
        /// Sizes the files of the catalog being loaded; the load progress members read it.
        /// </summary>
        private ComponentSize m_componentSize = new ComponentSize();

        /// <summary>
        /// Downloads the files of the repository being saved, and reports their progress.
        /// </summary>
        private readonly ImportExportReceiver m_downloads = new ImportExportReceiver { ReportTitle = SAVE_REPORT_TITLE };
        private Dictionary<IFileAsset, string> m_dicDownloadFiles = new Dictionary<IFileAsset, string>();
        private Repository m_saveRepository;
        private DataSet m_dsSaveData;
        private string m_strSaveTarget;

        /// <summary>
        /// Null until the save has ended.
        /// </summary>
        private IStatus m_saveStatus;

        /// <summary>
        /// Set once the user cancelled the save's downloads.
        /// </summary>
        private bool m_bCancelled;

        public object Dispatcher;
        public object ParentWindow;

        /// <summary>
        /// When false, the sizes of files on a remote site are not read during a load.
        /// </summary>
        public bool ConnectionAvailable = true;

        /// <summary>
        /// Raised once when a save has ended, with its status.
        /// </summary>
        public event DownloadCompletedDelegate DownloadCompleted;

        public LoadSaveReceiver()
        {
            m_downloads.SetListOfDownloadFiles(m_dicDownloadFiles);
            m_downloads.DownloadCompleted += DownloadsCompleted;
        }

        #region Load

        public bool ShouldCancel
        {
            get { return m_componentSize.ShouldCancel; }
            set { m_componentSize.ShouldCancel = value; }
        }

        public long StepNum
        {
            get { return m_componentSize.StepNum; }
        }

        public long TotalSteps
        {
            get { return m_componentSize.TotalSteps; }
        }

        public string CurrentMessage
        {
            get { return m_componentSize.CurrentMessage; }
        }

        public bool ActivateAction
        {
            get { return m_componentSize.ActivateAction; }
        }

        /// <summary>
        /// Stops reading file sizes; the files not sized yet get none.
        /// </summary>
        public void SkipOperation()
        {
            m_componentSize.SkipOperation();
        }

        public bool ComponentsNotFound()
        {
            return m_componentSize.ComponentsNotFound;
        }

        public IStatus Load(string strCatalogURI, ref IRepository repository)
        {
            return Load(strCatalogURI, null, null, ref repository);
        }

        /// <summary>
        /// Loads a local catalog file (.xml, or .cab holding one) into the repository. Size tables
        /// given are used as they are; otherwise the sizes are read where the files are.
        /// </summary>
        public IStatus Load(string strCatalogURI, DataTable dtBundleSizes, DataTable dtComponentSizes, ref IRepository repository)
        {
            if (!File.Exists(strCatalogURI))
            {
                return new CommandStatus(eStatus.Failure, "Catalog file not found: " + strCatalogURI);
            }
            try
            {
                DataSet dsData = ReadCatalog(strCatalogURI);
                SetRepositoryData(strCatalogURI, dsData, dtBundleSizes, dtComponentSizes, ref repository);
                return new CommandStatus(eStatus.Success);
            }
            catch (Exception e)
            {
                RollingTrace.TraceError("Loading catalog " + strCatalogURI + " failed: " + e.Message);
                return new CommandStatus(eStatus.Failure, e.Message);
            }
        }

        /// <summary>
        /// Downloads the catalog (e.g. "ftp.vendor.example/catalog/Catalog.cab" or an http:// or
        /// ftp:// address) and loads it. Its files stay on the remote site: without a base location
        /// of its own the catalog's folder there is taken.
        /// </summary>
        public IStatus LoadRemoteRepository(string strTarget, ref IRepository repository)
        {
            try
            {
                using (TemporaryDirectory tempDir = new TemporaryDirectory())
                {
                    string strLocalFile = Path.Combine(tempDir.TempDirectoryString, strTarget.Substring(strTarget.LastIndexOfAny(new[] { '/', '\\' }) + 1));
                    Downloader downloader = new Downloader(GetProtocolPolicy(strTarget), new Secure());
                    downloader.ParentWindow = ParentWindow;
                    downloader.ThreadDispatcher = Dispatcher;
                    Token token = downloader.DownloadFile(strTarget, strLocalFile);
                    if (token == null || token.Result != Result.Success || !File.Exists(strLocalFile))
                    {
                        string strReason = token == null ? "invalid path" : token.Message;
                        return new CommandStatus(eStatus.Failure, "Could not download the catalog " + strTarget + ": " + strReason);
                    }

                    DataSet dsData = ReadCatalog(strLocalFile);
                    if (dsData.Tables[BRIVOVOTableRelations.CatalogInfoTableName].Rows[0]["BaseLocation"].ToString().Trim().Length == 0)
                    {
                        BRIVOVOUtilities.SetBaseLocation(GetRemoteFolder(strTarget), dsData);
                    }
                    BRIVOVOUtilities.SetCatalogURI(strTarget, dsData);
                    BRIVOVORepositoryWriter.UpdateBaseLocations(dsData);
                    SetRepositoryData(strLocalFile, dsData, null, null, ref repository);
                }
                return new CommandStatus(eStatus.Success);
            }
            catch (Exception e)
            {
                RollingTrace.TraceError("Loading remote catalog " + strTarget + " failed: " + e.Message);
                return new CommandStatus(eStatus.Failure, e.Message);
            }
        }

        /// <summary>
        /// Reads a catalog file. A .cab is unpacked first; its catalog still names the .cab as its
        /// location, so the files are looked for beside the .cab.
        /// </summary>
        private static DataSet ReadCatalog(string strCatalogFile)
        {
            string strFullPath = Path.GetFullPath(strCatalogFile);
            BRIVOVOCatalogWriter reader = new BRIVOVOCatalogWriter(BRIVOVOTableRelations.BundlesTableName, BRIVOVOTableRelations.FileInfoTableName, null);
            if (!Path.GetExtension(strFullPath).Equals(".cab", StringComparison.OrdinalIgnoreCase))
            {
                return reader.Read(strFullPath);
            }
            using (TemporaryDirectory tempDir = new TemporaryDirectory())
            {
                CabUtilities.ExtractCab(strFullPath, tempDir);
                string strCatalogXml = Directory.GetFiles(tempDir.TempDirectoryString, "*.xml").FirstOrDefault();
                if (strCatalogXml == null)
                {
                    throw new InvalidDataException("No catalog found in " + strFullPath);
                }
                DataSet dsData = reader.Read(strCatalogXml);
                BRIVOVOUtilities.SetCatalogURI(strFullPath, dsData);
                BRIVOVORepositoryWriter.UpdateBaseLocations(dsData);
                return dsData;
            }
        }

        /// <summary>
        /// Adds the size tables to the catalog data and puts it into the repository: the catalog
        /// file is merged into the repository's database record and the repository keeps the data
        /// set, as a new empty repository does. A null repository is built from the data set alone.
        /// </summary>
        private void SetRepositoryData(string strCatalogFile, DataSet dsData, DataTable dtBundleSizes, DataTable dtComponentSizes, ref IRepository repository)
        {
            if (dtComponentSizes == null)
            {
                m_componentSize = new ComponentSize(ref dtComponentSizes);
                string strBaseLocation = BRIVOVOUtilities.CalculateRepositoryFilesBasePath(dsData);
                string strProtocol = GetSizeProtocol(strBaseLocation);
                if (strProtocol == "unc" || ConnectionAvailable)
                {
                    m_componentSize.GetComponentSizes(strProtocol, strBaseLocation, dsData.Tables[BRIVOVOTableRelations.FileInfoTableName]);
                }
            }
            dsData.Tables.Add(dtComponentSizes.Copy());
            if (dtBundleSizes == null)
            {
                dtBundleSizes = new BundleSize(dtComponentSizes).GetBundleSizes(dsData.Tables[BRIVOVOTableRelations.BundlesTableName],
                                                                                dsData.Tables[BRIVOVOTableRelations.BundleContentsTableName]);
            }
            dsData.Tables.Add(dtBundleSizes.Copy());

            Repository repo = repository as Repository;
            if (repo == null)
            {
                repository = new Repository(dsData);
                return;
            }
            DataServiceApi dataServiceApi = DataServiceApi.Instance;
            string strFullPath = Path.GetFullPath(strCatalogFile);
            dataServiceApi.MergeCatalog(strFullPath, repo.repositoryApiId, RepoCode.None, false, dataServiceApi.GetSourcePublishDate(strFullPath), CancellationToken.None);
            repo.SetData(dsData);
        }

        /// <summary>
        /// How ComponentSize reads the sizes of files under the base location: "unc" for a local or
        /// network folder, "ftp" for an ftp site, otherwise "http".
        /// </summary>
        private static string GetSizeProtocol(string strBaseLocation)
        {
            if (strBaseLocation.Length == 0 || Path.IsPathRooted(strBaseLocation))
            {
                return "unc";
            }
            return strBaseLocation.StartsWith("ftp", StringComparison.OrdinalIgnoreCase) ? "ftp" : "http";
        }

        /// <summary>
        /// An http:// or ftp:// address is fetched only with that protocol; any other target with
        /// each protocol in turn.
        /// </summary>
        private static ProtocolPolicy GetProtocolPolicy(string strTarget)
        {
            if (strTarget.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                return new ProtocolPolicy(Protocol.HTTP, Defaults.DEFAULT_RETRY_COUNT);
            }
            if (strTarget.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
            {
                return new ProtocolPolicy(Protocol.FTP, Defaults.DEFAULT_RETRY_COUNT);
            }
            return new ProtocolPolicy();
        }

        /// <summary>
        /// The folder of a remote file without its scheme, as catalogs give base locations, e.g.
        /// "http://host:81/repo/catalog.xml" gives "host:81/repo".
        /// </summary>
        private static string GetRemoteFolder(string strTarget)
        {
            string strFolder = strTarget.Substring(0, Math.Max(0, strTarget.LastIndexOfAny(new[] { '/', '\\' })));
            int iScheme = strFolder.IndexOf("://", StringComparison.Ordinal);
            return iScheme < 0 ? strFolder : strFolder.Substring(iScheme + 3);
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves the repository as the catalog file strTarget: the files not yet in that folder
        /// are downloaded into it (flattened: all directly into it), then the catalog and bundle
        /// files are written and the repository takes the saved data. Returns once the downloads
        /// have started; DownloadCompleted tells when the save has ended.
        /// </summary>
        public IStatus Save(string strTarget, IRepository repository, bool bFlattenFileStructure)
        {
            try
            {
                m_saveRepository = (Repository)repository;
                m_dsSaveData = m_saveRepository.GetDataSetCopy();
                if (m_dsSaveData == null)
                {
                    return EndSave(new CommandStatus(eStatus.Failure, "The repository holds no catalog data to save."));
                }
                m_strSaveTarget = Path.GetFullPath(strTarget);
                string strTargetDir = Path.GetDirectoryName(m_strSaveTarget);
                Directory.CreateDirectory(strTargetDir);

                BRIVOVORepositoryWriter writer = new BRIVOVORepositoryWriter(m_dsSaveData);
                foreach (KeyValuePair<DataRow, string> pair in writer.GenerateDownloadList(m_strSaveTarget, m_dsSaveData))
                {
                    string strDestination = bFlattenFileStructure
                        ? Path.Combine(strTargetDir, pair.Key["FileName"].ToString().Trim())
                        : pair.Value.Replace('\\', Path.DirectorySeparatorChar);
                    m_dicDownloadFiles[new GenericFileAsset(BRIVOVOUtilities.ComputeFullFilePathForComponentRow(pair.Key))] = strDestination;
                }
                if (bFlattenFileStructure)
                {
                    foreach (DataRow drFile in m_dsSaveData.Tables[BRIVOVOTableRelations.FileInfoTableName].Rows)
                    {
                        drFile["SubFileLibDir"] = "";
                    }
                }
                BRIVOVOUtilities.SetBaseLocation("", m_dsSaveData);
                BRIVOVOUtilities.SetCatalogURI(m_strSaveTarget, m_dsSaveData);
                BRIVOVORepositoryWriter.UpdateBaseLocations(m_dsSaveData);

                if (m_dicDownloadFiles.Count == 0)
                {
                    return WriteCatalog();
                }
                m_downloads.SizeTable = m_dsSaveData.Tables["ComponentSizes"];
                m_downloads.ParentWindow = ParentWindow;
                return m_downloads.ExportFileAssetsToDiscExec(strTargetDir);
            }
            catch (Exception e)
            {
                RollingTrace.TraceError("Saving repository to " + strTarget + " failed: " + e.Message);
                return EndSave(new CommandStatus(eStatus.Failure, e.Message));
            }
        }

        /// <summary>
        /// The catalog is written once every file is downloaded, or the files that failed are
        /// ignored (Cancelled), unless the user cancelled the save.
        /// </summary>
        private void DownloadsCompleted(IStatus status)
        {
            if (m_bCancelled)
            {
                return;
            }
            if (status.Status == eStatus.Success || status.Status == eStatus.Cancelled)
            {
                WriteCatalog();
            }
            else
            {
                EndSave(status);
            }
        }

        private IStatus WriteCatalog()
        {
            BRIVOVORepositoryWriter writer = new BRIVOVORepositoryWriter(m_dsSaveData);
            if (!writer.WriteCatalogXml(m_strSaveTarget) || !writer.WriteBundleXml(m_strSaveTarget))
            {
                return EndSave(new CommandStatus(eStatus.Failure, "Could not write the catalog " + m_strSaveTarget));
            }
            m_saveRepository.SetData(m_dsSaveData);
            return EndSave(new CommandStatus(eStatus.Success));
        }

        private IStatus EndSave(IStatus status)
        {
            m_saveStatus = status;
            if (DownloadCompleted != null)
            {
                DownloadCompleted(status);
            }
            return status;
        }

        /// <summary>
        /// The save's progress: a failure it ended with, the download progress in bytes, or, with
        /// nothing to download, 1 of 1 once the catalog is written.
        /// </summary>
        public IProgress GetCurrentDownloadMessage()
        {
            if (m_saveStatus != null && m_saveStatus.Status != eStatus.Success)
            {
                return new Progress(m_saveStatus);
            }
            if (m_dicDownloadFiles.Count > 0)
            {
                return m_downloads.GetCurrentDownloadMessage();
            }
            if (m_saveStatus != null)
            {
                return new Progress { Completed = 1, Total = 1, Message = "Saved {0} / {1}" };
            }
            return new Progress { Message = "Preparing to save..." };
        }

        public IReport GetSaveReport()
        {
            if (m_dicDownloadFiles.Count > 0)
            {
                return m_downloads.GetSaveReport();
            }
            bool bSaved = m_saveStatus != null && m_saveStatus.Status == eStatus.Success;
            return new SimpleReport
            {
                Title = SAVE_REPORT_TITLE,
                Body = bSaved ? "Repository saved to " + m_strSaveTarget : (m_saveStatus == null ? "" : m_saveStatus.Message),
                StatusIcon = bSaved ? SimpleReport.STATUS_ICON_SUCCESS : SimpleReport.STATUS_ICON_FAILURE,
                StatusMessage = bSaved ? "Save completed successfully" : "Failed to save the repository"
            };
        }

        /// <summary>
        /// The folder for a repository under strTargetDirectory, named after its catalog.
        /// </summary>
        public static string GenerateRepositoryDirectory(string strTargetDirectory, DataSet dsRepository)
        {
            DataTable dtCatalog = dsRepository.Tables[BRIVOVOTableRelations.CatalogInfoTableName];
            string strName = dtCatalog != null && dtCatalog.Rows.Count > 0 ? dtCatalog.Rows[0]["name"].ToString() : "";
            string strDirectory = Path.Combine(strTargetDirectory, FileIOOperations.ReplaceIllegalCharactersInFileName(strName.Length > 0 ? strName : "Repository", "_"));
            Directory.CreateDirectory(strDirectory);
            return strDirectory;
        }

        public static Dictionary<string, string> ComponentToFullPathDictionary(Dictionary<IComponent, string> dicInput)
        {
            Dictionary<string, string> dicResult = new Dictionary<string, string>();
            foreach (KeyValuePair<IComponent, string> pair in dicInput)
            {
                dicResult[pair.Key.FullPath] = pair.Value;
            }
            return dicResult;
        }

        #endregion

        #region Download manager

        public IStatus GetTokenStatus(Token token)
        {
            return m_downloads.GetTokenStatus(token);
        }

        public void SetTotalDownloads(int iFilesCount)
        {
            m_downloads.SetTotalDownloads(iFilesCount);
        }

        public void SetCurrentDownloads(int iFilesCount)
        {
            m_downloads.SetCurrentDownloads(iFilesCount);
        }

        public void SetError(bool bError)
        {
            m_downloads.SetError(bError);
        }

        public void SetErrorMessage(string strError)
        {
            m_downloads.SetErrorMessage(strError);
        }

        /// <summary>
        /// Source path to destination path of each file to download.
        /// </summary>
        public void SetListOfDownloadFiles(Dictionary<string, string> hashListOfDownloadFiles)
        {
            m_dicDownloadFiles = hashListOfDownloadFiles.ToDictionary(pair => (IFileAsset)new GenericFileAsset(pair.Key), pair => pair.Value);
            m_downloads.SetListOfDownloadFiles(m_dicDownloadFiles);
        }

        /// <summary>
        /// Stops the downloads; the save ends cancelled, without its catalog.
        /// </summary>
        public void CancelDownload()
        {
            m_bCancelled = true;
            m_downloads.CancelDownload();
            EndSave(new CommandStatus(eStatus.Cancelled, "The save was cancelled."));
        }

        public int TotalDownloads
        {
            get { return m_downloads.TotalDownloads; }
        }

        public int CurrentDownloads
        {
            get { return m_downloads.CurrentDownloads; }
        }

        public bool CheckError
        {
            get { return m_downloads.CheckError; }
        }

        public string GetLastErrorMessage()
        {
            return m_downloads.GetLastErrorMessage();
        }

        public Dictionary<IFileAsset, string> Errors
        {
            get { return m_downloads.Errors; }
        }

        public void DownloadFiles()
        {
            m_downloads.DownloadFiles();
        }

        /// <summary>
        /// Downloads again the listed file with the given source path.
        /// </summary>
        public void Retry(string strFullPath)
        {
            IFileAsset asset = m_dicDownloadFiles.Keys.FirstOrDefault(file => file.FullPath == strFullPath);
            if (asset != null)
            {
                m_downloads.Retry(asset);
            }
        }

        /// <summary>
        /// Leaves out the listed file with the given source path, whose download failed.
        /// </summary>
        public void Ignore(string strFullPath)
        {
            IFileAsset asset = m_dicDownloadFiles.Keys.FirstOrDefault(file => file.FullPath == strFullPath);
            if (asset != null)
            {
                m_downloads.Ignore(asset);
            }
        }

        #endregion
    }
}
