/*
 * Imports a single component from a package file into a repository, downloads file assets flat
 * into one target folder while reporting progress and a final report, writes batch or shell
 * scripts that run exported components, and unpacks Windows driver components into
 * per-operating-system driver install packs. For downloads, a list-building step maps each asset
 * to a local path and records sizes, then an export call creates a Downloader, hooks its events
 * and queues every file. The two event handlers update shared counters under lock(this) and raise
 * DownloadCompleted once the finished count reaches the number of queued files. Failed assets wait
 * in the error map until Retry or Ignore resolves them. Script export drives a
 * WriteComponentApplicationScript command through setup, header, per-component and teardown steps
 * supplied by the Windows and Linux methods, and driver export loads static operating-system
 * lookup tables before any path lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities;
using System.Data;
using Utilities.BRIVOVO;
using DownloadManager;
using Writers;

using Shell32;
using ObteRel;
using RollingLog;
using DriverInstallPack;
using System.Xml.Linq;

namespace RepositoryController.Receivers
{
    /// <summary>
    /// Receiver for importing components and exporting files, scripts and drivers. It downloads
    /// the exported files itself, so it is the download manager its callers watch.
    /// </summary>
    public class ImportExportReceiver : IDownloadManager
    {
        /// <summary>
        /// Holds the same list object the caller of ExportDriversExec passed by ref, so components
        /// appended during extraction show up in the caller's list.
        /// </summary>
        private List<IComponent> exportDriverResults;
        private int totalSteps;
        private int stepNum;
        private string currentMessage = string.Empty;
        private string rollingMessage = string.Empty;

        /// <summary>
        /// Created anew by each export run; while it is null, GetCurrentDownloadMessage reports
        /// that sizes are still being gathered and CancelDownload does nothing.
        /// </summary>
        private DownloadManager.Downloader m_downloader = null;
        /// <summary>
        /// A value of 1 means the total has not been computed yet. The list builder adds each
        /// positive size onto it, so assets of 100 and 200 bytes leave 301, which TotalDownloadSize
        /// then returns as is.
        /// </summary>
        private long totalDownloadSize = 1;
        /// <summary>
        /// Last non-zero byte count read from the downloader; shown as progress and in the report's
        /// total.
        /// </summary>
        private long currentDownloadSize;
        /// <summary>
        /// Assets whose download failed and that have not been retried or ignored; keyed by asset,
        /// so one asset holds one message.
        /// </summary>
        private readonly Dictionary<IFileAsset, String> m_dicErrors = new Dictionary<IFileAsset, string>();
        /// <summary>
        /// Maps each download token back to its asset so the event handlers, which only receive the
        /// token, can record errors per asset.
        /// </summary>
        private readonly Dictionary<DownloadManager.Token, IFileAsset> m_dicComponentTokens = new Dictionary<DownloadManager.Token, IFileAsset>();
        /// <summary>
        /// Asset to local destination path for the current run; its Count is what TotalDownloads
        /// returns.
        /// </summary>
        private Dictionary<IFileAsset, String> m_hashListOfFiles = null;
        private int m_iTotalDownloads = 0;
        /// <summary>
        /// Count of files that reached an end state: a success, a cancellation or an Ignore each
        /// add one, a failure does not.
        /// </summary>
        private int m_iCurrentDownloads = 0;
        /// <summary>
        /// Reflects the latest finished file only, because a later success clears it; Errors keeps
        /// the per-asset failures.
        /// </summary>
        private bool m_bError = false;
        private String m_strErrorMsg;
        /// <summary>
        /// Number of assets looked at, including ones skipped for having no size; used as the "of N
        /// files" figure in the report.
        /// </summary>
        private int m_totalfiles = 0;
        /// <summary>
        /// Set when the list builder produces an empty map, making progress requests report "No
        /// files to download".
        /// </summary>
        private bool m_bEmptyFiles = false;
        /// <summary>
        /// Once a cancellation arrives, progress messages stop naming the current file.
        /// </summary>
        private bool m_bFileCancelled = false;
        /// <summary>
        /// Size per file name for every asset, zero for those whose size could not be found; a
        /// later asset with the same name overwrites the earlier size.
        /// </summary>
        private Dictionary<string, long> m_sizes = new Dictionary<string, long>();
        /// <summary>
        /// Lower-cased file names of successful downloads; the report compares queued names against
        /// it.
        /// </summary>
        private List<string> m_filesDownloaded = new List<string>();
        /// <summary>
        /// Optional size table supplied through SizeTable; when present it is consulted before any
        /// file system or network lookup.
        /// </summary>
        private System.Data.DataTable m_dtComponentSizes = null;
        /// <summary>
        /// File names of assets whose size was zero or unknown; they are never queued and are
        /// listed as failed in the report.
        /// </summary>
        private List<string> m_missingFiles = new List<string>();
        /// <summary>
        /// When left empty the report uses a default title.
        /// </summary>
        public string ReportTitle = String.Empty;
        private String m_DownloadPath;
        /// <summary>
        /// Passed to every Downloader this class creates, including the one-off downloader used for
        /// driver extraction.
        /// </summary>
        public object ParentWindow;

        /// <summary>
        /// Only has an effect on sizes looked up after it is set. GetFileAssetSize reads it by the
        /// columns "filename" and "bytes", while GetComponentSizes reads columns 0 and 1 by
        /// position; both cast the size to long, so the size column has to hold Int64 values.
        /// </summary>
        public DataTable SizeTable
        {
            set { m_dtComponentSizes = value; }
        }


        /// <summary>
        /// Reads the package with DUPAddition, adds a size table for its files, builds a temporary
        /// Repository from the result and requires it to hold exactly one component, which
        /// RepositoryActionReceiver then adds to the target repository. The repository parameter is
        /// passed by ref but is not reassigned here.
        /// </summary>
        public IStatus ImportComponentExec( string m_strInputFile, ref IRepository m_repository)
	    {
            DUPAddition addition = new DUPAddition();

            // A null data set skips everything below and ends in the final failure status.
            DataSet dsRepository = ((Interfaces.Write_Objects.WriterBase)addition).Read(m_strInputFile);
            if (dsRepository != null)
            {

                // get component sizes for components
                ComponentSize compSize = new ComponentSize();
                DataTable dt_ComponentSizes = null;
                // Sizes are taken for the rows of the package's file-info table, located from the
                // input file's location, and the table is added under the name ComponentSizes
                // before the Repository is built from the set.
                dt_ComponentSizes = compSize.GetComponentSizesfromUNC(m_strInputFile, dsRepository.Tables[BRIVOVOTableRelations.FileInfoTableName]);
                dt_ComponentSizes.TableName = "ComponentSizes";
                dsRepository.Tables.Add(dt_ComponentSizes);


                Repository importComponentRepository = new Repository(dsRepository);
                ICollection<IComponent> lstComponents = importComponentRepository.Components;

                // Also taken when the package holds no component at all, so zero components return
                // the same message.
                if (lstComponents.Count != 1)
                {
                    return new CommandStatus(eStatus.Failure, "More than one component found");
                }

                RepositoryActionReceiver repositoryActionReceiver = new RepositoryActionReceiver();

                // ICollection has no indexer, so ElementAt picks the single component.
                IStatus addStatus = repositoryActionReceiver.AddComponentToRepositoryExec(lstComponents.ElementAt(0), m_repository);

                // Any status other than Success becomes a failure carrying a fixed message; the
                // inner status message is not passed on.
                if (addStatus.Status == eStatus.Success)
                {
                    return new CommandStatus(eStatus.Success);
                }
                else
                {
                    return new CommandStatus(eStatus.Failure, "The adding new component to repository failed");
                }
            }
            return new CommandStatus(eStatus.Failure, "The DUP file could not be added to the repository");
	    }

        /// <summary>
        /// Raised with the final status once every queued file is finished, and with a Cancelled
        /// status when Ignore clears the last pending error.
        /// </summary>
        public event DownloadCompletedDelegate DownloadCompleted;

        /// <summary>
        /// Builds the download list from the given assets under the target directory and starts the
        /// transfers; the returned Success means the files were queued, not that they arrived.
        /// </summary>
        public IStatus ExportFileAssetsToDiscExec(String strTargetDir, ICollection<IFileAsset> lstFileAssets, DownloadManager.DownloadManager downloadManager)
        {
            return ExportFileAssetsToDiscImpl(strTargetDir, lstFileAssets, downloadManager);
        }

        /// <summary>
        /// Expects the download map to be filled already, through SetListOfDownloadFiles or an
        /// earlier list-building call; a null map throws on the Count check.
        /// </summary>
        public IStatus ExportFileAssetsToDiscExec(String strTarget)
        {
            m_DownloadPath = strTarget;
            return ExportFileAssetsToDiscImpl();
        }

        /// <summary>
        /// Returns a new DownloadManager built with a null ProtocolPolicy.
        /// </summary>
        internal IDownloadManager CreateDownloadManager(string strTargetDir, ICollection<IFileAsset> lstFileAssets)
        {
            ProtocolPolicy downloadPolicy = null;
            DownloadManager.DownloadManager downloadManager = new DownloadManager.DownloadManager(downloadPolicy);
            return downloadManager;
        }

        /// <summary>
        /// Creates the target directory when missing, rebuilds the download map from the given
        /// assets and, when any file has a size, starts the downloads. It returns Success even for
        /// an empty list; that case shows up through m_bEmptyFiles in progress messages.
        /// </summary>
        private IStatus ExportFileAssetsToDiscImpl(String m_strTarget, ICollection<IFileAsset> m_lstFileAssets, IDownloadManager downloadManager)
        {
            String strTargetDir = m_strTarget;
            m_DownloadPath = m_strTarget;
            if (!Directory.Exists(strTargetDir))
            {
                Directory.CreateDirectory(strTargetDir);
            }

            // A fresh map per call keeps earlier runs out of this one, but the missing-file list,
            // the size dictionary, the running total size and the file count are not reset and
            // keep accumulating across calls on one instance.
            m_hashListOfFiles = new Dictionary<IFileAsset, string>();
            GenerateFlatDirectoryStructureDownloadList(strTargetDir, m_lstFileAssets, ref m_hashListOfFiles);

            if (m_hashListOfFiles.Count > 0)
            {
                ProtocolPolicy properties = new ProtocolPolicy();
                // A new downloader per run means the handlers below are bound to this run's
                // transfers.
                m_downloader = new Downloader(properties, new Secure());
                // Both handlers are attached before DownloadFiles queues anything, so no
                // completion or cancellation event is raised before a handler is attached.
                m_downloader.FileDownloadCompleted += m_downloadManager_FileDownloadCompleted;
                m_downloader.DownloadStateChangedEvent += m_downloadManager_DownloadCancelled;

                m_downloader.ParentWindow = ParentWindow;

                // Stored for reference only; TotalDownloads reads the map count, not this value.
                SetTotalDownloads(m_hashListOfFiles.Count);
                SetListOfDownloadFiles(m_hashListOfFiles);
                DownloadFiles();
            }

            return new CommandStatus(eStatus.Success);
        }


        /// <summary>
        /// Same start-up as the other overload, but it returns Failure when the prepared map is
        /// empty and resets m_totalfiles to the number of queued files.
        /// </summary>
        private IStatus ExportFileAssetsToDiscImpl()
        {
            if (m_hashListOfFiles.Count > 0)
            {
                ProtocolPolicy properties = new ProtocolPolicy();
                m_downloader = new Downloader(properties, new Secure());
                m_downloader.FileDownloadCompleted += m_downloadManager_FileDownloadCompleted;
                m_downloader.DownloadStateChangedEvent += m_downloadManager_DownloadCancelled;

                m_downloader.ParentWindow = ParentWindow;

                SetTotalDownloads(m_hashListOfFiles.Count);
                // Overwrites the count the list builder accumulated: with four assets of which one
                // had no size, the report's "of N" becomes 3 instead of 4 on this path.
                m_totalfiles = m_hashListOfFiles.Count;
                SetListOfDownloadFiles(m_hashListOfFiles);
                DownloadFiles();
            }
            else
            {
                IStatus s = new CommandStatus(eStatus.Failure, "No files to download");
                return s;
            }

            return new CommandStatus(eStatus.Success);
        }

        /// <summary>
        /// Casts each component to IFileAsset and forwards to the list builder below.
        /// </summary>
        public void GenerateFlatDirectoryStructureDownloadList(string strTarget, List<IComponent> lstComponents, ref Dictionary<IFileAsset, String> hashLstFiles)
        {
            ICollection<IFileAsset> lstFileAssets = lstComponents.ConvertAll<IFileAsset>(TypeConverter.ArbitraryCast<IComponent, IFileAsset>());
            GenerateFlatDirectoryStructureDownloadList(strTarget, lstFileAssets, ref hashLstFiles);
        }

        /// <summary>
        /// Casts each inventory component to IFileAsset and forwards to the list builder below.
        /// </summary>
        public void GenerateFlatDirectoryStructureDownloadList(string strTarget, List<IInventoryComponent> lstComponents, ref Dictionary<IFileAsset, String> hashLstFiles)
        {
            ICollection<IFileAsset> lstFileAssets = lstComponents.ConvertAll<IFileAsset>(TypeConverter.ArbitraryCast<IInventoryComponent, IFileAsset>());
            GenerateFlatDirectoryStructureDownloadList(strTarget, lstFileAssets, ref hashLstFiles);
        }

        /// <summary>
        /// Every asset goes into one flat folder under its bare file name. Only assets with a
        /// positive size are queued; an asset is skipped when it is already a key or when another
        /// asset already claims the same local path, so for a/x.exe and b/x.exe only the first is
        /// queued as Target\x.exe while both sizes still add to the total.
        /// </summary>
        public void GenerateFlatDirectoryStructureDownloadList(string strTarget, ICollection<IFileAsset> lstFileAssets, ref Dictionary<IFileAsset, String> hashLstFiles)
        {
            foreach (IFileAsset fileAsset in lstFileAssets)
            {
                string fileName = Path.GetFileName(fileAsset.FullPath);
                // Joined with a backslash regardless of the platform's separator.
                string strLocalFileName = String.Format("{0}\\{1}", strTarget, fileName);
                // May go over the network for paths containing "ftp.", so building the list can be
                // slow for remote assets.
                long fileSize = GetFileAssetSize(fileAsset.FullPath);
                if (fileSize > 0)
                {
                    if (!hashLstFiles.ContainsKey(fileAsset) && !hashLstFiles.ContainsValue(strLocalFileName))
                    {
                        hashLstFiles.Add(fileAsset, strLocalFileName);
                    }
                    // Added even when the asset was skipped as a duplicate above.
                    totalDownloadSize += fileSize;
                }
                else
                {
                    // A zero size covers both a missing local file and a remote size that could
                    // not be read.
                    m_missingFiles.Add(Path.GetFileName(fileAsset.FullPath));
                }
                m_sizes[fileName] = fileSize;
                // Counts every asset seen, including skipped duplicates and missing files.
                m_totalfiles++;
            }

            // Checks the whole map, which may also hold entries the caller put in before the call.
            if (hashLstFiles.Count == 0)
            {
                m_bEmptyFiles = true;
            }
        }



#region Retry, Ignore and Report handling

        /// <summary>
        /// Handles the downloader's state change event but acts only on Cancelled results: it
        /// removes the destination files, records the error, counts the file as finished and raises
        /// completion when that was the last one. Runs under the same lock as the completion
        /// handler so counters are updated one event at a time.
        /// </summary>
        void m_downloadManager_DownloadCancelled(Token token)
        {
            lock (this)
            {
                if (token.Result == Result.Cancelled)
                {
                    try
                    {
                        // Passes every destination path of the run, including files that already
                        // finished.
                        Writers.BRIVOVORepositoryWriter.DeleteFiles(m_hashListOfFiles.Values);
                        m_bError = true;
                        m_strErrorMsg = token.Message;
                        if (m_dicComponentTokens.ContainsKey(token))
                        {

                            IFileAsset component = m_dicComponentTokens[token];
                            // The completion handler may have entered this asset's error first.
                            m_dicErrors[component] = token.Message;
                        }

                        // Unlike a failure, a cancellation counts toward the finished total, so a
                        // cancelled run can still reach completion.
                        this.SetCurrentDownloads(this.CurrentDownloads + 1);
                        m_bFileCancelled = true;
                        if (this.CurrentDownloads == this.TotalDownloads)
                        {
                            // A Cancelled result is neither Error nor Failure, so GetTokenStatus
                            // falls through to checking whether the destination file exists.
                            IStatus s = GetTokenStatus(token);

                            // notify the gui that the downloads are complete
                            DownloadCompleted.BeginInvokeEach(s); // put this on its own thread
                        }
                    }
                    catch (Exception ext)
                    {
                        // The exception is logged and not rethrown; any steps after the one that
                        // threw are skipped for this event.
                        RollingTrace.TraceError("Cancelling download files fails: " + ext.Message);
                    }
                }
            }
        }

        /// <summary>
        /// A failure records the error against its asset but does not advance the finished count,
        /// so that asset stays pending until a retried download succeeds or Ignore counts it. A
        /// success advances the count, clears the last-error state and remembers the file name for
        /// the report.
        /// </summary>
        void m_downloadManager_FileDownloadCompleted(Token token)
        {
            lock (this)
            {
                // Combines the token's result with a check that the destination file exists.
                IStatus s = GetTokenStatus(token);

                RollingTrace.TraceInformation(s.Status + " : " + s.Message);

                if (s.Status == eStatus.Failure)
                {
                    m_bError = true;
                    m_strErrorMsg = token.Message;

                    if (m_dicComponentTokens.ContainsKey(token))
                    {

                        IFileAsset component = m_dicComponentTokens[token];
                        // Keeps the first message for an asset; the cancellation handler, by
                        // contrast, overwrites it.
                        if (!m_dicErrors.ContainsKey(component))
                        {
                            m_dicErrors.Add(component, token.Message);
                        }
                    }
                }
                else
                {
                    this.SetCurrentDownloads(this.CurrentDownloads + 1);
                    m_bError = false;
                    m_strErrorMsg = "";
                    // Lower-cased so the report can match it against lower-cased queued names.
                    m_filesDownloaded.Add(Path.GetFileName(token.SourcePath).ToLower());
                }

                // With an empty map, DownloadFiles calls this with a blank token while both counts
                // are 0, so completion is raised at once with the status computed for that token.
                if (this.CurrentDownloads == this.TotalDownloads)
                {
                    // notify the gui that the downloads are complete
                    DownloadCompleted.BeginInvokeEach(s); // put this on its own thread
                   
                }
            }
        }


        // 
        // Check the download token status to see if there were any errors
        // 
        public IStatus GetTokenStatus(Token token)
        {
            // Error and Failure results fail with the token's message; any other result succeeds
            // only if the destination file exists, so a transfer reported as done with no file on
            // disk becomes "Error, file not found."
            IStatus s;

            if (token.Result == Result.Error || token.Result == Result.Failure)
            {
                s = new CommandStatus(eStatus.Failure, token.Message);
            }
            else
            {
                if (!File.Exists(token.DestinationPath))
                {
                    s = new CommandStatus(eStatus.Failure, "Error, file not found.");
                }
                else
                {
                    s = new CommandStatus(eStatus.Success, token.Message);
                }
            }

            return s;

        }

        
        public void SetTotalDownloads(int iFilesCount)
        {
            m_iTotalDownloads = iFilesCount;
        }
        // Set Current Downloads
        public void SetCurrentDownloads(int iFilesCount)
        {
            m_iCurrentDownloads = iFilesCount;
        }
        // Set Error Flag
        public void SetError(bool bError)
        {
            m_bError = bError;
        }
        // Set Error Message
        public void SetErrorMessage(string strError)
        {
            m_strErrorMsg = strError;

        }
        /// <summary>
        /// Stores the caller's dictionary object itself, so later changes made through either
        /// reference are shared.
        /// </summary>
        public void SetListOfDownloadFiles(Dictionary<IFileAsset, String> hashListOfDownloadFiles)
        {
            m_hashListOfFiles = hashListOfDownloadFiles;
        }

        /// <summary>
        /// The cancellation comes back through the state change handler, which then cleans up and
        /// counts the file.
        /// </summary>
        public void CancelDownload()
        {
            if (m_downloader != null)
            {
                m_downloader.Cancel();
            }
        }


        /// <summary>
        /// Checks run in order: an empty list reports failure, a missing downloader reports that
        /// sizes are being gathered, otherwise byte progress is returned. The message keeps its {0}
        /// and {1} placeholders unformatted; the first variant also names the file in transfer.
        /// </summary>
        public IProgress GetCurrentDownloadMessage()
        {
            if (m_bEmptyFiles)
            {
                IStatus s =new CommandStatus(eStatus.Failure, "No files to download");
                return new Progress(s);
            }

            if (m_downloader == null)
            {
                IStatus s = new CommandStatus(eStatus.Success, "Getting total download size...");
                return new Progress(s);
            }

            // Keeps the last known value when the downloader reports 0, so displayed progress does
            // not drop back.
            if (m_downloader.TotalBytesDownloaded != 0)
            {
                currentDownloadSize = m_downloader.TotalBytesDownloaded;
            }

            Progress p;
            if (m_bFileCancelled == false)
            {
                p = new Progress()
                {
                    Completed = currentDownloadSize,
                    Total = this.TotalDownloadSize,
                    Message = "Downloading... {0} / {1}\n" + m_downloader.CurrentFileName
                };
            }
            else
            {
                p = new Progress()
                {
                    Completed = currentDownloadSize,
                    Total = this.TotalDownloadSize,
                    Message = "Downloading... {0} / {1}"
                };
            }

            return p;
        }

        /// <summary>
        /// Reads the map count under the lock shared with the event handlers.
        /// </summary>
        public int TotalDownloads
        {
            get
            {
            lock (this)
                {
                return m_hashListOfFiles.Count;
                }
            }
        }

        // Get Current Downloads
        public int CurrentDownloads
        {
            get
            {
                lock (this)
                {
                    return m_iCurrentDownloads;
                }
            }
        }

        /// <summary>
        /// Sums sizes of the queued files only. Each file name is looked up first in the size
        /// table, then, if missing there, in m_sizes; only when m_sizes is empty is the file itself
        /// measured. Duplicate names in the table's first column make ToDictionary throw.
        /// </summary>
        private long GetComponentSizes()
        {
            long totalDownloadSize = 0;
            Dictionary<string, long> dicTotalSize = null;

            if ((m_dtComponentSizes != null))
            {
                dicTotalSize = m_dtComponentSizes.Rows.Cast<DataRow>().ToDictionary(dataRow => dataRow[0].ToString(),
                                                                               dataRow => (long)dataRow[1]);

            }

            foreach (IFileAsset downloadFile in m_hashListOfFiles.Keys)
            {
                string filename = Path.GetFileName(downloadFile.FullPath);
                if ((!String.IsNullOrEmpty(filename)))
                {
                    long fileSize = 0;
                    // Looks the table up by the file name exactly as returned from the path.
                    if ((dicTotalSize == null || !dicTotalSize.TryGetValue(filename, out fileSize)))
                    {
                        if (m_sizes.Count == 0)
                        {
                            fileSize = GetFileAssetSize(downloadFile.FullPath);
                        }
                        else
                        {
                            // A name absent from m_sizes leaves fileSize at 0, because TryGetValue
                            // sets the default on a miss.
                            m_sizes.TryGetValue(filename, out fileSize);
                        }
                    }
                    totalDownloadSize += fileSize;


                }
            }
            return totalDownloadSize;

        }

        /// <summary>
        /// Computes the sum only while the field still holds 1. When only SetListOfDownloadFiles
        /// was used, files of 100 and 200 bytes give 300 here; when the list builder already ran,
        /// the stored 301 is returned unchanged.
        /// </summary>
        private long TotalDownloadSize
        {
            get
            {
                if (totalDownloadSize == 1)
                {
                    totalDownloadSize = this.GetComponentSizes();
                }

                return totalDownloadSize;
            }
        }

        public string CurrentMessage
        {
            get
            {
                return currentMessage;
            }
        }

        public int TotalSteps
        {
            get
            {
                return totalSteps;
            }
        }

        public int StepNum
        {
            get
            {
                return stepNum;
            }
        }

        // Check if there are any download errors
        public bool CheckError
        {
            get
            {
                return m_bError;
            }
        }

        // Get Last Error Message
        public string GetLastErrorMessage()
        {
            return m_strErrorMsg;
        }
        /// <summary>
        /// Returns the live dictionary, which the event handlers, Retry and Ignore keep changing.
        /// </summary>
        public Dictionary<IFileAsset, string> Errors
        {
            get
            {
                return m_dicErrors;
            }
        }

        /// <summary>
        /// The source paths of the files whose download failed and that are not retried or
        /// ignored yet.
        /// </summary>
        public List<string> FailedFiles
        {
            get
            {
                lock (this)
                {
                    return m_dicErrors.Keys.Select(file => file.FullPath).ToList();
                }
            }
        }

        // Download the components in the list
        public void DownloadFiles()
        {
            if (m_hashListOfFiles.Count == 0)
            {
                Token token = new Token();
                this.m_downloadManager_FileDownloadCompleted(token);
            }

            foreach (KeyValuePair<IFileAsset, string> entry in m_hashListOfFiles)
            {
                string filename = Path.GetFileName(entry.Key.FullPath);
                string strLocalFileName = null;
                // List-builder values already end with the file name and pass through unchanged; a
                // value naming only a folder, such as D:\out for x.exe, becomes D:\out\x.exe.
                if (filename != null)
                {
                    // Forward slashes become backslashes so the suffix comparison below matches a
                    // value built with backslashes.
                    filename = filename.Replace("/", "\\");
                    strLocalFileName = entry.Value;
                    if (!strLocalFileName.ToLower().EndsWith(filename.ToLower()))
                    strLocalFileName = strLocalFileName + Path.DirectorySeparatorChar + filename;
                }

                // apply modification
                string strDownloadFileName = entry.Key.FullPath;
                // The source path handed to the downloader uses backslashes throughout.
                strDownloadFileName = strDownloadFileName.Replace("/", "\\");

                Token tok = m_downloader.DownloadFileAsync(strDownloadFileName, strLocalFileName);
                m_dicComponentTokens.Add(tok, entry.Key);
            }            
        }



        // Ignore
        public void Ignore(IFileAsset component)
        {
            lock (this)
            {
                if (m_dicErrors.ContainsKey(component))
                {
                    m_dicErrors.Remove(component);
                }
                if (m_dicErrors.Count == 0)
                {
                    IStatus ignoreStatus = new CommandStatus(eStatus.Cancelled);
                    DownloadCompleted.BeginInvokeEach(ignoreStatus);
                }
                this.SetCurrentDownloads(this.CurrentDownloads + 1);
            }
        }

        /// <summary>
        /// Requeues the asset to the same local path used the first time and clears its error
        /// entry. The finished count is not changed here; a successful completion of the new token
        /// advances it. An asset not in the download map throws KeyNotFoundException.
        /// </summary>
        public void Retry(IFileAsset component)
        {
            lock (this)
            {
                // remove component from error list
                // retry
                String strDownloadFileName = component.FullPath;
                strDownloadFileName = strDownloadFileName.Replace("/", "\\");
                String strLocalFileName = m_hashListOfFiles[component];

                Token tok = m_downloader.DownloadFileAsync(strDownloadFileName, strLocalFileName);
                m_dicComponentTokens.Add(tok, component);
                m_dicErrors.Remove(component);
            }
        }


        // Show Results
        public IReport GetSaveReport()
        {
            String missingFiles = String.Empty;
            foreach (KeyValuePair<IFileAsset, String> entry in m_hashListOfFiles)
            {
                string filename = Path.GetFileName(entry.Key.FullPath).ToLower();
                if (!(m_filesDownloaded.Contains(filename)))
                {
                    if (missingFiles == String.Empty)
                    {
                        missingFiles = "\n\nFiles failed to download: ";
                    }
                    missingFiles = missingFiles + "\n" + filename.ToUpper();
                }
            }

            foreach (String filename in m_missingFiles)
            {
                if (missingFiles == String.Empty)
                {
                    missingFiles = "\n\nFiles failed to download: ";
                }
                missingFiles = missingFiles + "\n" + filename.ToUpper();
            }

            IReport simpleReport = new SimpleReport()
            {
                 Title = String.IsNullOrEmpty(ReportTitle) ? "Components Downloaded" : ReportTitle,
                 Body = String.Format("Components downloaded to {0}\nTotal downloaded : {1}\n{2} of {3} files downloaded", m_DownloadPath, CommandUtilities.ConvertBytesToFileSize(currentDownloadSize), m_filesDownloaded.Count, m_totalfiles) + missingFiles
            };
            // Zero bytes or zero finished files is a failure even when some files are listed as
            // missing.
            if (currentDownloadSize == 0 || m_filesDownloaded.Count == 0)
            {
                simpleReport.StatusIcon = SimpleReport.STATUS_ICON_FAILURE;
                simpleReport.StatusMessage = "Failed to download all files";
            }
            else if (missingFiles.Count() > 0)
            {
                simpleReport.StatusIcon = SimpleReport.STATUS_ICON_WARNING;
                simpleReport.StatusMessage = "Some files were not downloaded";
            }
            else
            {
                simpleReport.StatusIcon = SimpleReport.STATUS_ICON_SUCCESS;
                simpleReport.StatusMessage = "Download completed successfully";
            }
            return simpleReport;
        }
#endregion

        private long GetFileAssetSize(string strfilepath)
        {
            if (m_dtComponentSizes != null)
            {
                string fileName = Path.GetFileName(strfilepath).ToLower();
                // Single quotes are doubled so the name stays one string literal inside the
                // DataTable.Select filter expression.
                DataRow[] Rows = m_dtComponentSizes.Select("filename='" + fileName.Replace("'", "''") + "'");
                if ((Rows.Length > 0 && (long)Rows[0]["bytes"] > 0))
                {
                    return (long)(Rows[0]["bytes"]);
                }
            }
            if (strfilepath.IndexOf("ftp.") >= 0)
            {
                ComponentSize CompSize = new ComponentSize();
                return CompSize.GetFileSize("http://" + strfilepath);
            }
            else
            {
                FileInfo fileInfo = new FileInfo(strfilepath);
                if (fileInfo.Exists)
                {
                    return fileInfo.Length;
                }
            }
            return 0;
        }
        /// <summary>
        /// Filters the components through the command, and when any remain writes one script: setup
        /// lines, a header, one block per component, then teardown. Writing stops at the first
        /// component whose status is not Success, teardown is still written, and that status is
        /// returned. When nothing qualifies no file is created and Success is returned.
        /// </summary>
        public IStatus WriteComponentApplicationScriptExec(String strOutputDir, List<IComponent> lstComponents, global::RepositoryController.Commands.WriteComponentApplicationScript writeComponentApplicationScript)
        {
            // The output path goes through FileInfo only to obtain its full, absolute form.
            FileInfo output = new FileInfo(strOutputDir);
            List<IComponent> lstComponentsToWrite = lstComponents; 

            String appScriptName = output.FullName + Path.DirectorySeparatorChar + writeComponentApplicationScript.GetScriptFileName();
            // Keeps an existing script from being overwritten.
            appScriptName = GetUniqueFilePath(appScriptName);

            IStatus status = new CommandStatus(eStatus.Success);

            //If no components are found to process, the CommandStatus will be successful without writing a script 
            List<IComponent> lstPreprocessedComponents = null;

            lstPreprocessedComponents = GetComponentsToProcess(lstComponentsToWrite, writeComponentApplicationScript);

            if (lstPreprocessedComponents.Count > 0)
            {
                //Get a new writer for the file
                StreamWriter swApplicationScriptWriter = new StreamWriter(appScriptName);

                //Allow arbitrary setup tasks
                writeComponentApplicationScript.ScriptGenerationSetup(ref swApplicationScriptWriter);

                //Write header text
                swApplicationScriptWriter.WriteLine(BaseScriptText());

                //Write each component
                foreach (IComponent component in lstPreprocessedComponents)
                {
                    status = writeComponentApplicationScript.WriteApplicationScript(component, swApplicationScriptWriter);

                    //Don't continue attempting to write scripts if the last one failed.
                    if (status.Status != eStatus.Success)
                    {
                        break;
                    }
                }

                writeComponentApplicationScript.ScriptGenerationTearDown(ref swApplicationScriptWriter);

                swApplicationScriptWriter.Close();
            }
            else
            {
                status = new CommandStatus(eStatus.Success);
            }

            return status;
        }

        /// <summary>
        /// Adds a counter before the extension until the name is free: with apply.bat and
        /// apply_1.bat present the result is apply_2.bat. The counter always applies to the
        /// original name, so suffixes do not stack.
        /// </summary>
        private string GetUniqueFilePath(string fullPath)
        {
            string directoryName = Path.GetDirectoryName(fullPath);
            string fileName = Path.GetFileNameWithoutExtension(fullPath);
            string extension = Path.GetExtension(fullPath);
            
            int i = 1;
            while (File.Exists(fullPath))
            {
                RollingTrace.TraceInformation("File with same name found: " + fullPath);
                fullPath = Path.Combine(directoryName, fileName + "_" + i + extension);
                i++;
            }
            return fullPath;
        }


        /// <summary>
        /// Keeps the input order and only the components the command accepts.
        /// </summary>
        private List<IComponent> GetComponentsToProcess(List<IComponent> lstComponents, global::RepositoryController.Commands.WriteComponentApplicationScript writeComponentApplicationScript)
        {
            List<IComponent> lstPreprocessedComponents = new List<IComponent>();

            foreach (IComponent component in lstComponents)
            {
                if (writeComponentApplicationScript.ComponentShouldBeProcessed(component))
                {
                    lstPreprocessedComponents.Add(component);
                }
            }

            return lstPreprocessedComponents;
        }

        /// <summary>
        /// Fixed header written once per script, after the setup lines.
        /// </summary>
        private static string BaseScriptText()
        {
            return "echo Torritix Inc. Auto-Generated Sample Bundle Execution Script";

        }

        /// <summary>
        /// Writes lines only for components of the EnterpriseWindows file type and returns Success
        /// for every component. Each block logs the start, runs the file with the /s and /l options
        /// plus /f when ForceOption is set, and stores the exit code.
        /// </summary>
        protected internal IStatus WindowsWriteApplicationScript(IComponent component, StreamWriter swApplicationScript)
        {
            string strFileTypeCode = ((Component)component).FileTypeCode;

            IStatus status = new CommandStatus(eStatus.Success);

            if (strFileTypeCode.Equals(BRIVOVOComponents.EnterpriseWindows))
            {
                swApplicationScript.WriteLine("echo Preparing to execute {0}", component.FileName);
                swApplicationScript.WriteLine("echo Executing {0} >> {1}", component.FileName, WindowsGetLogFileName());
                swApplicationScript.WriteLine( (ExportLWDPOptionDataModel.INSTANCE.ForceOption) ? "{0} /s /f /l={1}" : "{0} /s /l={1}", component.FileName, WindowsGetLogFileName());
                swApplicationScript.WriteLine("SET PREVERRORLEVEL=%ERRORLEVEL%");
                //Stash RETCODE in variable BEFORE updating the file with the results of the execution so we can correctly indicate that the replacement program didn't proceed correctly
                swApplicationScript.WriteLine("if %PREVERRORLEVEL%==1 SET RETCODE=1");
                // Uses the saved code, since the ERRORLEVEL value itself may change once the lines
                // after the run execute.
                swApplicationScript.WriteLine("echo {0} exited with status %PREVERRORLEVEL% >> {1}", component.FileName, WindowsGetLogFileName());


            }

            return status;

        }

        /// <summary>
        /// Accepts only components whose file type code is EnterpriseWindows.
        /// </summary>
        protected internal bool WindowsComponentShouldBeProcessed(IComponent component)
        {
            bool blnComponentShouldBeProcessed = false;

            string strFileTypeCode = ((Component)component).FileTypeCode;
            if (strFileTypeCode.Equals(BRIVOVOComponents.EnterpriseWindows))
            {
                blnComponentShouldBeProcessed = true;
            }

            return blnComponentShouldBeProcessed;
        }

        /// <summary>
        /// popd pairs with the pushd written by setup, and EXIT /B hands RETCODE back to whatever
        /// called the script.
        /// </summary>
        protected internal void WindowsScriptGenerationTearDown(ref StreamWriter scriptWriter)
        {
            scriptWriter.WriteLine("popd");
            scriptWriter.WriteLine("echo Please see log, located at \"%~dp0\"\\{0} for details of the script execution", WindowsGetLogFileName());
            scriptWriter.WriteLine("echo script exited with status %RETCODE%");
            scriptWriter.WriteLine("EXIT /B %RETCODE%");
        }

        /// <summary>
        /// The script and log names share the current bundle name as a prefix, taken from the
        /// shared ExportLWDPOptionDataModel instance at the time of the call.
        /// </summary>
        protected internal String WindowsGetScriptFileName()
        {
            return ExportLWDPOptionDataModel.INSTANCE.CurrentBundleName + "apply_components.bat";
        }
        protected internal String WindowsGetLogFileName()
        {
            return ExportLWDPOptionDataModel.INSTANCE.CurrentBundleName + "apply_components.log";
        }

        /// <summary>
        /// pushd %~dp0 moves into the script's own folder, so the bare component names written
        /// later resolve there.
        /// </summary>
        protected internal void WindowsScriptGenerationSetup(ref StreamWriter swWriter)
        {
            swWriter.WriteLine("cls");
            swWriter.WriteLine("pushd %~dp0");
            swWriter.WriteLine("@echo off");
            swWriter.WriteLine("SET RETCODE=0");
        }


        /// <summary>
        /// Unlike the Windows variant it does not check the file type, so it relies on
        /// LinuxComponentShouldBeProcessed for filtering. Output is piped through tee into the log,
        /// and PIPESTATUS[0] captures the component's exit code rather than tee's. Exit codes 1, 9
        /// and 127 set RETURN_STATUS to 1; other codes leave it unchanged.
        /// </summary>
        protected internal IStatus LinuxWriteApplicationScript(IComponent component, StreamWriter swApplicationScript, string strLogFileName)
        {
            IStatus status = new CommandStatus(eStatus.Success);

            swApplicationScript.WriteLine("echo Preparing to execute {0}", component.FileName);
                swApplicationScript.WriteLine("echo Executing {0} | tee -a {1}", component.FileName, strLogFileName);
            // Runs the file from the current working directory; -f is added when ForceOption is
            // set.
            swApplicationScript.WriteLine((ExportLWDPOptionDataModel.INSTANCE.ForceOption) ? "./{0} -q -f | tee -a {1}" : "./{0} -q | tee -a {1}", component.FileName, strLogFileName);
                swApplicationScript.WriteLine("DUP_STATUS=${PIPESTATUS[0]}");

                //Record partial failure if the script failed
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

            return status;

        }

        /// <summary>
        /// Accepts only components whose file type code is EnterpriseLinux.
        /// </summary>
        protected internal bool LinuxComponentShouldBeProcessed(IComponent component)
        {
            bool blnComponentShouldBeProcessed = false;

            string strFileTypeCode = ((Component)component).FileTypeCode;
            if (strFileTypeCode.Equals(BRIVOVOComponents.EnterpriseLinux))
            {
                blnComponentShouldBeProcessed = true;
            }

            return blnComponentShouldBeProcessed;
        }

        protected internal String LinuxGetScriptFileName()
        {
            return ExportLWDPOptionDataModel.INSTANCE.CurrentBundleName + "apply_components.sh";
        }

        /// <summary>
        /// The log path comes from the caller, so it matches whatever was passed to the
        /// per-component writer.
        /// </summary>
        protected internal void LinuxScriptGenerationTearDown(ref StreamWriter scriptWriter, string strLogFileName)
        {
            scriptWriter.WriteLine("echo Please see log, located at {0} for details of the script execution", strLogFileName);
            scriptWriter.WriteLine("echo script exited with status $RETURN_STATUS");
            scriptWriter.WriteLine("exit $RETURN_STATUS");
        }


        protected internal void LinuxScriptGenerationSetup(ref StreamWriter swWriter)
        {
            // Set before any line is written so the whole script uses LF line endings, including
            // the shebang line.
            swWriter.NewLine = "\n";
            swWriter.WriteLine("#!/bin/bash");
            swWriter.WriteLine("RETURN_STATUS=0");
        }

        /// <summary>
        /// Static and shared by every instance; keyed by "architecture_version" and holding the
        /// folder names to read drivers from for that OS.
        /// </summary>
        private static readonly Dictionary<string, string[]> s_dicOSSourceListingForExtractHack = new Dictionary<string, string[]>();
        /// <summary>
        /// Static; maps the same keys to the folder name drivers are written under.
        /// </summary>
        private static readonly Dictionary<string, string> s_dicOSDestinationListingForExtractHack = new Dictionary<string, string>();

        /// <summary>
        /// Clears both tables first, so repeated calls do not throw on duplicate keys. x86_5.0 and
        /// x86_5.1 get destination names only, so source lookups return null for them, and both
        /// share one destination name; x64_6.1 lists two source folders.
        /// </summary>
        public static void InitializeOSHackDictionaries()
        {
            s_dicOSSourceListingForExtractHack.Clear();
            s_dicOSDestinationListingForExtractHack.Clear();

            string strX86_50OS = "x86_5.0";
            string strX86_50OSFriendly = "Windows Server 2000(32 bit)";
            s_dicOSDestinationListingForExtractHack.Add(strX86_50OS, strX86_50OSFriendly);

            string strX86_51OS = "x86_5.1";
            string strX86_51OSFriendly = "Windows Server 2000(32 bit)";
            s_dicOSDestinationListingForExtractHack.Add(strX86_51OS, strX86_51OSFriendly);

            string strX86_52OS = "x86_5.2";
            string[] strArrX86_52OSSource = new String[] { "win200332" };
            string strX86_52OSFriendly = "Windows Server 2003(32 bit)";
            s_dicOSSourceListingForExtractHack.Add(strX86_52OS, strArrX86_52OSSource);
            s_dicOSDestinationListingForExtractHack.Add(strX86_52OS, strX86_52OSFriendly);

            string strX64_52OS = "x64_5.2";
            string[] strArrX64_52OSSource = new String[] { "win200364" };
            string strX64_52OSFriendly = "Windows Server 2003(64 bit)";
            s_dicOSSourceListingForExtractHack.Add(strX64_52OS, strArrX64_52OSSource);
            s_dicOSDestinationListingForExtractHack.Add(strX64_52OS, strX64_52OSFriendly);

            string strX86_60OS = "x86_6.0";
            string[] strArrX86_60OSSource = new String[] { "win200832" };
            string strX86_60OSFriendly = "Windows Server 2008(32 bit)";
            s_dicOSSourceListingForExtractHack.Add(strX86_60OS, strArrX86_60OSSource);
            s_dicOSDestinationListingForExtractHack.Add(strX86_60OS, strX86_60OSFriendly);

            string strX64_60OS = "x64_6.0";
            string[] strArrX64_60OSSource = new String[] { "win200864" };
            string strX64_60OSFriendly = "Windows Server 2008(64 bit)";
            s_dicOSSourceListingForExtractHack.Add(strX64_60OS, strArrX64_60OSSource);
            s_dicOSDestinationListingForExtractHack.Add(strX64_60OS, strX64_60OSFriendly);

            string strX64_61OS = "x64_6.1";
            string[] strArrX64_61OSSource = new String[] { "win764", "win200864" };
            string strX64_61OSFriendly = "Windows Server 2008 R2(64 bit)";
            s_dicOSSourceListingForExtractHack.Add(strX64_61OS, strArrX64_61OSSource);
            s_dicOSDestinationListingForExtractHack.Add(strX64_61OS, strX64_61OSFriendly);
        }


        /// <summary>
        /// Fails at once on an empty target, loads the OS tables and keeps the caller's result
        /// list. Only Windows bundles are processed: their old batch file is removed, their
        /// components are searched, and Windows driver components are extracted into the bundle's
        /// folder. Cancellation is checked before and after each bundle and after each component,
        /// and a cancel returns without clearing temporary directories.
        /// </summary>
        public IStatus ExportDriversExec(string m_strOutTarget, List<IBundle> m_lstBundles, ref List<IComponent> lstResults, IAdvancedCommandReporter commandReporter)
        {
            if ((String.IsNullOrEmpty(m_strOutTarget)))
            {
                return new CommandStatus(eStatus.Failure, "Export to Raw Drivers operation failed to create output directory");
            }
            //Initialize the dictionaries for OS Magic
            InitializeOSHackDictionaries();
            this.exportDriverResults = lstResults;

            if ((commandReporter != null) && commandReporter.ShouldCancel())
            {
                return new CommandStatus(eStatus.Cancelled, "Export Drivers has been cancelled");
            }

            Progress progress = new Progress();

            // Each bundle gets 100 progress units: three bundles give a total of 300, and the
            // message shows "Bundle 0 / 3" while Completed is 1.
            progress.Total = m_lstBundles.Count * 100;
            progress.Completed = 0;
            progress.Message = "Initializing ...";

            if (commandReporter != null)
            {
                commandReporter.CurrentProgress = progress;
            }

            this.stepNum = 0;

            progress.Completed = 1;
            int bundleComponentSum = 0;

            //Loop Through All Bundles
            foreach (IBundle bundle in m_lstBundles)
            {
                // Integer division of Completed by 100: after the first bundle Completed is 99, so
                // the second bundle still shows "Bundle 0 / 3" and the third shows "Bundle 1 / 3".
                progress.Message = string.Format("Bundle {0} / {1}", (int)(progress.Completed / 100), (int)(progress.Total / 100));


                if (commandReporter != null)
                {
                    commandReporter.CurrentProgress = progress;
                }

                if (bundle.OSType == BRIVOVOBundles.WindowsBundle)
                {

                    //Compose the Bundle Folder's Full Path
                    String strBundleName = bundle.Name;
                    strBundleName = FileIOOperations.ReplaceIllegalCharactersInFileName(strBundleName, "_");
                    String strBundleFolderFullPath = m_strOutTarget + Path.DirectorySeparatorChar + strBundleName;

                    //Prepare the batch file for writing by deleting it if it already exists
                    string strExistingBatchFileInFolder = DriverInstall.MakeBatchFileURI(DriverInstall.GetBatchFileContainingFolder(strBundleFolderFullPath));
                    // Read-only attributes are cleared first because File.Delete throws on a
                    // read-only file; removing the file makes this bundle's batch file hold only
                    // entries written during this run.
                    if (File.Exists(strExistingBatchFileInFolder))
                    {
                        File.SetAttributes(strExistingBatchFileInFolder, FileAttributes.Normal);
                        File.Delete(strExistingBatchFileInFolder);
                    }
                    
                    List<IBundle> lstInputBundle = new List<IBundle> ();
                    lstInputBundle.Add(bundle);

                    IStatus searchBundlesStatus = null;
                    
                    //Search the bundle's components
                    List<IComponent> lstFoundComponents = new List<IComponent>();
                    SearchReceiver searchReceiver = new SearchReceiver();
                    // Searches only this one bundle, with null as the first argument.
                    searchBundlesStatus = searchReceiver.SearchBundlesForComponentsExec(null, lstInputBundle, ref lstFoundComponents);
                    
                    //We're not done yet, so make sure the user hasn't clicked cancel
                    if ((commandReporter != null) && commandReporter.ShouldCancel())
                    {
                        return new CommandStatus(eStatus.Cancelled, "Export Drivers has been cancelled");
                    }

                    // A failed search, a null list or no components skips extraction and the batch
                    // footer for this bundle.
                    if (lstFoundComponents != null && (searchBundlesStatus.Status == eStatus.Success && lstFoundComponents.Count > 0))
                    {
                        foreach (IComponent foundComponent in lstFoundComponents)
                        {
                        
                            Component castedComponent = (Component) foundComponent;
                            //We have found a component we can import, so do it!
                            string strComponentFileTypeCode = castedComponent.FileTypeCode.Trim();

                            // Only components of update type "Driver" with the EnterpriseWindows
                            // file type are extracted; every other component just advances
                            // progress.
                            if (foundComponent.UpdateType.Equals("Driver") && (strComponentFileTypeCode.Equals(BRIVOVOComponents.EnterpriseWindows)))
                            {
                    
                                //Actually Extract the component info after we've found the bundle this iteration is working on
                            ExtractComponentContents(strBundleFolderFullPath, castedComponent);
                        }
                        
                            //Update progress as you import more components
                        progress.Completed += 1;

                            if (commandReporter != null)
                            {
                                commandReporter.CurrentProgress = progress;
                            }

                            //We're not done yet, so make sure the user hasn't clicked cancel
                            if ((commandReporter != null) && commandReporter.ShouldCancel())
                            {
                                return new CommandStatus(eStatus.Cancelled, "Export Drivers has been cancelled");
                            }
                        }

                        //Disable Folders and Write the Batch File
                        if (File.Exists(strExistingBatchFileInFolder))
                        {
                            //Moved here to support the existence of a batch file
                            StreamWriter writer = File.AppendText(strExistingBatchFileInFolder);
                            writer.WriteLine("cd /D \"%OLDDIR%\"");
                            writer.WriteLine("ENDLOCAL");
                            writer.WriteLine("echo Please see the log at \"%windir%\"\\DPINST.LOG for driver application details");
                            writer.WriteLine("pause");
                            writer.Close();
                        }
                    }


                    //We're not done yet, so make sure the user hasn't clicked cancel
                    if ((commandReporter != null) && commandReporter.ShouldCancel())
                    {
                        return new CommandStatus(eStatus.Cancelled, "Export Drivers has been cancelled");
                    }

                }

                // (To Cancel)
                if ((commandReporter != null) && commandReporter.ShouldCancel())
                {
                    return new CommandStatus(eStatus.Cancelled, "Export Drivers has been cancelled");
                }

                bundleComponentSum++;
                // Replaces the per-component increments with a fixed 99 units per finished bundle;
                // the last step sets Completed to Total.
                progress.Completed = (int)(bundleComponentSum * 99);

            }

            //Show 100% complete
            progress.Completed = progress.Total;
            if (commandReporter != null)
            {
                commandReporter.CurrentProgress = progress;
            }
            // Reached only when no cancellation returned earlier.
            TemporaryDirectory.ClearTempDirectories();

            return new CommandStatus(eStatus.Success);
        }

        /// <summary>
        /// Builds the lookup key from trimmed fields: architecture "x64" and version "6.1" give
        /// "x64_6.1".
        /// </summary>
        string MakeHackDictionaryKey(IOperatingSystem componentOS)
        {
            string componentArchitecture = componentOS.Architecture.Trim();
            string componentVersion = componentOS.Version.Trim();
            string componentOSKey = componentArchitecture + "_" + componentVersion;
            return componentOSKey;
        }

        /// <summary>
        /// Returns null for keys not in the table, since TryGetValue sets the default on a miss.
        /// </summary>
        private string[] GetOSSpecificSourcePath(IOperatingSystem componentOS)
        {
            string strUniqueKey = MakeHackDictionaryKey(componentOS);
            string[] strOutputOSSourcePath = null;
            s_dicOSSourceListingForExtractHack.TryGetValue(strUniqueKey, out strOutputOSSourcePath);
            return strOutputOSSourcePath;
        }

        /// <summary>
        /// Falls back to the trimmed OS description when the key is unknown or maps to an empty
        /// name; "x86_5.1" gives "Windows Server 2000(32 bit)".
        /// </summary>
        private string GetOSSpecificDestinationPath(IOperatingSystem componentOS)
        {
            string strOutputOSDestinationPath = null;
            string strUniqueKey = MakeHackDictionaryKey(componentOS);
            s_dicOSDestinationListingForExtractHack.TryGetValue(strUniqueKey, out strOutputOSDestinationPath);

            if ((String.IsNullOrEmpty(strOutputOSDestinationPath)))
            {
                strOutputOSDestinationPath = componentOS.Description.Trim();
            }

            return strOutputOSDestinationPath;
        }


        /// <summary>
        /// Downloads a driver component, unpacks it and writes its drivers to a driver install pack per operating system.
        /// </summary>
        /// <param name="castedComponent"></param>
        private void ExtractComponentContents(string strBundleFolderFullPath, Component castedComponent)
        {
            string strError = null;

            // Destination names handled for this component, so OS entries that share a destination
            // name are written once; a name is added only when Write returns a non-empty string.
            List<string> lstWrittenDriverOSs = new List<string>();

            //Craft a unique Temporary ZIP string
            string strComponentNameNoExtension = Path.GetFileNameWithoutExtension(castedComponent.FullPath);

            // A component path ending in drv.exe gives "drv" here and "drv.zip" below.
            String strComponentNameAsZip = Path.ChangeExtension(strComponentNameNoExtension, ".zip");
            //Get the Temp Directory
            using (TemporaryDirectory tempTempDir = new TemporaryDirectory())
            {
                string strTempDirectory = tempTempDir.TempDirectoryString;
                // Inside the temporary directory: a folder named after the component and a zip
                // path next to it.
                string strTemporaryComponentDirectory = strTempDirectory + Path.DirectorySeparatorChar + strComponentNameNoExtension;
                string strTemporaryComponentLocation = strTempDirectory + Path.DirectorySeparatorChar + strComponentNameAsZip;

                // Create new Temprary Directory in case if already exists
                DirectoryInfo tempComponentDir = new DirectoryInfo(strTemporaryComponentDirectory);
                // Tries to start from an empty component folder; any exception is ignored and the
                // method continues.
                try
                {
                    if (Directory.Exists(tempComponentDir.FullName))
                    {
                        Directory.Delete(tempComponentDir.FullName, true);
                    }

                    Directory.CreateDirectory(tempComponentDir.FullName);
                }
                catch (Exception) {
                }

                // If the Component doesn't exist in the Temporary Component Directory
                if (!File.Exists(strTemporaryComponentDirectory))
                {
                    // Download the File
                    var tok = new Downloader(new Secure())
                    {
                        ParentWindow = ParentWindow
                    }.DownloadFile(castedComponent.FullPath,
                                   strTemporaryComponentDirectory);
                    if (tok.Result != Result.Success)
                    {
                        return;
                    }
                    // Rename the file to a zip extension
                    File.Move(strTemporaryComponentDirectory 
                              + Path.DirectorySeparatorChar 
                              + Path.GetFileName (castedComponent.FullPath),
                              strTemporaryComponentLocation);
                }

                // Remove a leftover temporary extraction directory
                String oldOutFileDirectory = (Path.GetTempPath() + "Temporary Directory 1 for " + strComponentNameAsZip);
                if (Directory.Exists(oldOutFileDirectory))
                {
                    FileIOOperations.DeleteDirectory(oldOutFileDirectory);
                }

                #region Unzip
                // The Shell object exposes the archive and the target folder as namespaces so
                // CopyHere can copy the archive's items out.
                Shell32.IShellDispatch4 dispatcher = new Shell32.Shell();

                // Load the tarbal
                Shell32.Folder tarball = dispatcher.NameSpace(strTemporaryComponentLocation);

                // Delete the existing extracted tarbal
                if (Directory.Exists(tempComponentDir.FullName))
                {
                    FileIOOperations.DeleteDirectory(tempComponentDir.FullName);
                    Directory.CreateDirectory(tempComponentDir.FullName);
                }
                Shell32.Folder tarballuntar = dispatcher.NameSpace(tempComponentDir.FullName);

                // Unzip the tarbal, and take the contents of the unwrapped pack
                Shell32.FolderItems untaredtarball = tarball.Items();
                tarballuntar.CopyHere (untaredtarball, 0x14);
                if (Directory.Exists(oldOutFileDirectory))
                {
                    FileIOOperations.DeleteDirectory(oldOutFileDirectory);
                }
                #endregion

                // For each operating system the component lists, looks up the source folder names,
                // which may be null, and the destination name, then writes a driver install pack
                // into the bundle folder.
                foreach (IOperatingSystem osElement in castedComponent.OperatingSystems)
                {
                    string[] strOutputOSSourcePath = this.GetOSSpecificSourcePath(osElement);
                    string strOutputOSDestinationPath = this.GetOSSpecificDestinationPath(osElement);

                    // Skips destination names already written for this component.
                    if (!lstWrittenDriverOSs.Contains (strOutputOSDestinationPath))
                    {
                    // Write the component to a driver install pack
                    // Depending on OS include types the sourcefile path changes
                    var di = new DriverInstall(tempComponentDir.FullName, strOutputOSSourcePath, strOutputOSDestinationPath);
                    strError = di.Write(strBundleFolderFullPath);

                    if (!(string.IsNullOrEmpty(strError)))
                    {
                        lstWrittenDriverOSs.Add(strOutputOSDestinationPath);
                            // Adds the component to the caller's result list once, however many OS
                            // entries it has.
                            if (!exportDriverResults.Contains(castedComponent))
                            {
                    exportDriverResults.Add(castedComponent);
                        }
                    }
                    }
                }
            }
        }


        /*
         * Returns a valid, nonexistent subdirectory by appending an incremented integer to the directory string
         * (default for this operation is to return the current working directory if the current working directory is empty)
         */

        public static string GenerateOutputDirectory(string strOutTarget)
        {
            // Returns the target itself when it does not exist or exists without subdirectories;
            // files inside do not count. Otherwise it tries target_1, target_2 and so on: with
            // "out" holding subfolders and no "out_1" present, the result is "out_1".
            int i = 0;
            string currentWorkingDir = strOutTarget;

            while (Directory.Exists(currentWorkingDir))
            {
                if (Directory.GetDirectories(currentWorkingDir).Count().Equals(0))
                { return currentWorkingDir; }

                i++;
                currentWorkingDir = strOutTarget + "_" + i.ToString();
            }

            return currentWorkingDir;
        }
    }
}
