/*
 * Keeps a local file store of update files in step with the UpdateFile records in the database,
 * naming each stored file by its MD5 hash plus the original extension. CopyFilesToStore selects
 * components and inventory components by repository or by an explicit ID list, matches each to an
 * UpdateFile by hash, downloads the file from its base location, re-checks the hash and records
 * ActualLocation and DownloadDate. CopyFileToStore does the same for one record from a local
 * source file, and VerifyFiles re-checks every record against the disk. The static FileStorePath
 * is shared by all instances and static methods and must be set before any of them reads it.
 * UpdatePath repoints records when the store moves, and GetReferencedFiles lists the recorded
 * files that lie under the current store path; each method opens its own context and saves only
 * its own changes.
 */
using Torritix.LORMETO.UI.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using RMDataServiceLibrary.RMDatabase;
using System.IO;
using Component = RMDataServiceLibrary.RMDatabase.Component;
using RollingLog;
using System.Security.Cryptography;
using System.Threading;
using System.Net.Security;
using DownloadManager;
using ObteRel;
using System.Data;


namespace RMDataServiceLibrary.DataServiceAPI
{
    public class UpdateFileStore
    {
        /// <summary>
        /// Left as Guid.Empty by the parameterless constructor; CopyFilesToStore then selects by
        /// ComponentIds instead of by repository.
        /// </summary>
        private Guid m_repositoryID;
        private List<Guid> componentIds;
        /// <summary>
        /// Static backing field, so a path set once applies to every instance and to the static
        /// helpers below.
        /// </summary>
        private static string _fileStorePath;
        public static string FileStorePath
        {
            get
            {
                // Null and empty are treated alike, so reading the store path before it has been
                // assigned throws instead of building paths relative to the working directory.
                if (string.IsNullOrEmpty(_fileStorePath))
                {
                    throw new ArgumentNullException("_fileStorePath", "Static field _fileStorePath has not been set.");
                }
                return _fileStorePath;                
            }
            set
            {
                _fileStorePath = value;
            }
        }

        /// <summary>
        /// Polled before each file and after every two-second wait during a download; when
        /// cancellation is seen, the changes made so far are saved and the copy returns false.
        /// </summary>
        public CancellationToken CancelToken = new CancellationToken();
        /// <summary>
        /// Reset before each download and set by DownloadComplete; the wait loop in
        /// CopyFilesToStore spins until it turns true.
        /// </summary>
        bool bDownloadComplete = false;

        public UpdateFileStore()
        {
        }

        public UpdateFileStore(Guid repositoryID)
        {
            m_repositoryID = repositoryID;
        }

        public List<Guid> ComponentIds
        {
            get { return componentIds; }
            set { componentIds = value; }
        }


        /// <summary>
        /// Hooked to the downloader's completion event and only raises the flag; success or failure
        /// is read afterwards from the Token that DownloadFileAsync returned.
        /// </summary>
        private void DownloadComplete(DownloadManager.Token dToken)
        {
            bDownloadComplete = true;
        }


        /// <summary>
        /// Returns false when there are no IDs, when nothing matches, on cancellation or when the
        /// store folder cannot be created, and true otherwise. A file that fails to download or
        /// verify does not stop the run; its record is saved with an empty ActualLocation instead.
        /// </summary>
        public bool CopyFilesToStore()
        {
            using (RM15DatabaseEntities dbContext = DatabaseSetup.CreateContext())
            {
                ObteRel.Secure torritixSecure = new ObteRel.Secure();
                torritixSecure.DisableFileSecurityWarning = true; //So that, we are not prompted during install or while changing the filestore location for copying older revisions over.

                // One-based progress index that runs across both loops. With 3 components and 2
                // inventory components, total is 5, FileComplete is called with 1 to 5 before the
                // items and once more with 6 after the loops.
                int count = 1;
                //Setup Downloader from DownloadManager.
                Downloader downloader = new DownloadManager.Downloader(torritixSecure);
                downloader.FileDownloadCompleted += new DownloadFileCompletedDelegate(DownloadComplete);
                List<Component> components;
                List<InventoryComponent> invComponents;

                // A repository ID takes precedence; the ComponentIds list is consulted only when
                // no repository was given.
                if (m_repositoryID == Guid.Empty)
                {
                    if (componentIds == null || componentIds.Count == 0)
                    {
                        return false;
                    }
                    // Contains on the ID list becomes an IN filter in the query, so only the
                    // listed components are loaded.
                    components =  dbContext.Components.Where(component => componentIds.Contains(component.Id)).ToList();
                    invComponents =  dbContext.InventoryComponents.Where(component => componentIds.Contains(component.Id)).ToList();
                }
                else
                {
                    components = dbContext.Components.Where(component => component.Repository_Id == m_repositoryID).ToList();
                    invComponents = dbContext.InventoryComponents.Where(component => component.Repository_Id == m_repositoryID).ToList();
                }
                if (components.Count == 0 && invComponents.Count == 0)
                {
                    return false;
                }

                // Sum of both lists; used as the denominator for every progress report.
                int total = invComponents.Count + components.Count;

                foreach (Component component in components)
                {
                    if (CancelToken.IsCancellationRequested)
                    {
                        dbContext.SaveChanges();
                        return false;
                    }
                    SharedUIEvents.FileComplete(count++, total);
                    // Hashes are compared case-insensitively. A component with no matching
                    // UpdateFile is skipped without a log entry, but its progress step has already
                    // been reported.
                    UpdateFile file = dbContext.UpdateFiles.FirstOrDefault(updateFile => updateFile.MD5Hash.ToLower() == component.HashMD5.ToLower());
                    if (file != null)
                    {
                        // The store folder is created on first use. If that fails, progress is
                        // reported as total + 1 so the UI sees the end, and the method returns
                        // without saving.
                        if (!Directory.Exists(FileStorePath))
                        {
                            try
                            {
                                Directory.CreateDirectory(FileStorePath);
                            }
                            catch (Exception ex)
                            {
                                RollingTrace.TraceError("Exception creating directory in file store: " + ex.Message);
                                SharedUIEvents.FileComplete(total + 1, total);
                                return false;
                            }
                        }
                        // The stored name is the record's hash plus the component's extension,
                        // e.g. hash AB01 and path bin\x.dll give AB01.dll inside the store folder.
                        string destFileLocation = Path.Combine(FileStorePath, file.MD5Hash + Path.GetExtension(component.Path));
                        // A file already at the target that verifies is only recorded and skipped;
                        // one that fails the check is copied to a .tmp file and the download then
                        // goes to the same target name.
                        if (File.Exists(destFileLocation))
                        {
                            if (!VerifyMD5Hash(file, destFileLocation))
                            {
                                RollingTrace.TraceWarning("Warning: mismatch in MD5hash for file: " + component.Path);
                                try
                                {
                                    File.Copy(destFileLocation, destFileLocation + ".tmp");
                                }
                                catch (Exception ex)
                                {
                                    RollingTrace.TraceWarning("Exception renaming file: " + ex.Message);
                                }
                            }
                            else
                            {
                                RollingTrace.TraceInformation("File already found to be in file store. So skipping file:" + component.Path);
                                //Update filestore path
                                file.ActualLocation = destFileLocation;
                                continue;
                            }
                        }

                        // Source is the record's base location joined with the component path,
                        // with backslashes turned to forward slashes: \\srv\share plus bin\x.dll
                        // becomes //srv/share/bin/x.dll.
                        String sourcePath = Path.Combine(file.BaseLocation, component.Path).Replace("\\", "/");

                        // Cleared before starting so a completion flag left by the previous file
                        // cannot end this wait early.
                        bDownloadComplete = false;
                        Token token = downloader.DownloadFileAsync(sourcePath, destFileLocation);
                        // Blocks the calling thread, checking every two seconds, until the
                        // completion callback fires or cancellation is requested.
                        while (bDownloadComplete == false)
                        {
                            Thread.Sleep(2000);
                            if (CancelToken.IsCancellationRequested)
                            {
                                dbContext.SaveChanges();
                                return false;
                            }
                        }
                        if (token.Result == DownloadManager.Result.Success)
                        {
                            RollingTrace.TraceInformation(string.Format("Successfully copied file({0}) to file store({1})", sourcePath, destFileLocation));
                            file.ActualLocation = destFileLocation;
                            // The download time is stored as text in the current culture's date
                            // format.
                            file.DownloadDate = DateTime.Now.ToString();

                            //Verify
                            if (!VerifyMD5Hash(file, destFileLocation))
                            {
                                RollingTrace.TraceError("Mismatch of MD5hash for actual file: " + sourcePath);
                                // A downloaded file whose hash does not match is left on disk but
                                // unrecorded, so later runs treat the record as not stored.
                                file.ActualLocation = string.Empty;
                            }
                        }
                        else
                        {
                            RollingTrace.TraceError("Error copying file from source location to local filestore: " + component.Path);
                            RollingTrace.TraceError("Detailed error: " + token.Message);
                            file.ActualLocation = string.Empty;
                        }
                    }
                }

                // Same steps as the component loop, applied to inventory components; the progress
                // count carries on from where that loop stopped.
                foreach (InventoryComponent invComponent in invComponents)
                {
                    if (CancelToken.IsCancellationRequested)
                    {
                        dbContext.SaveChanges();
                        return false;
                    }
                    SharedUIEvents.FileComplete(count++, total);
                    UpdateFile file = dbContext.UpdateFiles.FirstOrDefault(updateFile => updateFile.MD5Hash.ToLower() == invComponent.HashMD5.ToLower());
                    if (file != null)
                    {
                        if (!Directory.Exists(FileStorePath))
                        {
                            try
                            {
                                Directory.CreateDirectory(FileStorePath);
                            }
                            catch (Exception ex)
                            {
                                RollingTrace.TraceError("Exception creating directory in file store: " + ex.Message);
                                SharedUIEvents.FileComplete(total + 1, total);
                                return false;
                            }
                        }
                        string destFileLocation = Path.Combine(FileStorePath, file.MD5Hash + Path.GetExtension(invComponent.Path));
                        if (File.Exists(destFileLocation))
                        {
                            if (!VerifyMD5Hash(file, destFileLocation))
                            {
                                RollingTrace.TraceWarning("Warning: mismatch in MD5hash for file: " + invComponent.Path);
                                try
                                {
                                    File.Copy(destFileLocation, destFileLocation + ".tmp");
                                }
                                catch (Exception ex)
                                {
                                    RollingTrace.TraceWarning("Exception renaming file: " + ex.Message);
                                }
                            }
                            else
                            {
                                RollingTrace.TraceInformation("File already found to be in file store. So skipping file:" + invComponent.Path);
                                //Update filestore path
                                file.ActualLocation = destFileLocation;
                                continue;
                            }
                        }

                        String sourcePath = Path.Combine(file.BaseLocation, invComponent.Path).Replace("\\","/");

                        bDownloadComplete = false;
                        Token token = downloader.DownloadFileAsync(sourcePath, destFileLocation);
                        while (bDownloadComplete == false)
                        {
                            Thread.Sleep(2000);
                            if (CancelToken.IsCancellationRequested)
                            {
                                dbContext.SaveChanges();
                                return false;
                            }                            
                        }
                        if (token.Result == DownloadManager.Result.Success)
                        {
                            RollingTrace.TraceInformation(string.Format("Sucessfully copied file({0}) to file store({1})",sourcePath,destFileLocation));
                            file.ActualLocation = destFileLocation;
                            file.DownloadDate = DateTime.Now.ToString();

                            //Verify
                            if (!VerifyMD5Hash(file, destFileLocation))
                            {
                                RollingTrace.TraceError("Mismatch of MD5hash for actual file: " + sourcePath);
                                file.ActualLocation = string.Empty;
                            }
                        }
                        else
                        {
                            RollingTrace.TraceError("Error copying file from source location to local filestore: " + invComponent.Path);
                            RollingTrace.TraceError("Detailed error: " + token.Message);
                            file.ActualLocation = string.Empty;
                        }
                    }
                }

                // After both loops count is total + 1, which reports completion to the UI.
                SharedUIEvents.FileComplete(count++, total);
                // All ActualLocation and DownloadDate changes from both loops are written in this
                // single save.
                dbContext.SaveChanges();

                return true;
            }
        }

        /// <summary>
        /// Copies one local file into the store for the record with the given ID. Returns false
        /// only when the record is missing or the store folder cannot be created; a failed copy
        /// still returns true but saves an empty ActualLocation.
        /// </summary>
        public bool CopyFileToStore(Guid fileID, string strFileLocation)
        {
            using (RM15DatabaseEntities dbContext = DatabaseSetup.CreateContext())
            {
                UpdateFile file = dbContext.UpdateFiles.FirstOrDefault(updateFile => updateFile.Id == fileID);
                if (file == null)
                {
                    RollingTrace.TraceWarning("File ID not found in UpdateFiles table");
                    return false;
                }

                if (!Directory.Exists(FileStorePath))
                {
                    try
                    {
                        Directory.CreateDirectory(FileStorePath);
                    }
                    catch (Exception ex)
                    {
                        RollingTrace.TraceError("Exception creating directory in file store: " + ex.Message);                        
                        return false;
                    }
                }
                // The extension is taken from the source file, so the stored name is the record's
                // hash plus that extension.
                string destFileLocation = Path.Combine(FileStorePath, file.MD5Hash + Path.GetExtension(strFileLocation)); 
                if (File.Exists(destFileLocation))
                {
                    // Unlike CopyFilesToStore, a mismatching file is moved to .tmp rather than
                    // copied, which frees the target name for the copy below.
                    if (!VerifyMD5Hash(file, destFileLocation))
                    {
                        RollingTrace.TraceWarning("Warning: mismatch in MD5hash for file: " + Path.GetFileName(file.Path));
                        try
                        {
                            File.Move(destFileLocation, destFileLocation + ".tmp");
                            file.DownloadDate = DateTime.Now.ToString();
                        }
                        catch(Exception ex)
                        {
                            RollingTrace.TraceWarning("Exception renaming file: " + ex.Message);
                        }
                    }
                    else
                    {
                        RollingTrace.TraceInformation("File already found to be in file store. So skipping file:" + Path.GetFileName(file.Path));
                        // Compared ignoring case so the record is rewritten and saved only when
                        // the path actually differs.
                        if (file.ActualLocation.ToLower() != destFileLocation.ToLower())
                        {
                            //Update filestore path
                            file.ActualLocation = destFileLocation;
                            file.DownloadDate = DateTime.Now.ToString();
                            dbContext.SaveChanges();
                        }
                        return true;
                    }
                }
                try
                {
                    File.Copy(strFileLocation, destFileLocation);
                    if (File.Exists(strFileLocation + ".sign")) //SPECIAL CASE - To handle self signed dlls and apps which have an attached signature file
                    { 
                        // The signature file is stored under the new hash-based name with .sign
                        // appended, so it stays next to its file.
                        File.Copy(strFileLocation + ".sign", destFileLocation + ".sign"); 
                    }
                    file.ActualLocation = destFileLocation;
                    file.DownloadDate = DateTime.Now.ToString();

                }
                catch
                {
                    // Any exception from either copy lands here, and the record is saved as not
                    // stored.
                    RollingTrace.TraceError("Error copying file from source location to local filestore: " + Path.GetFileName(file.Path));
                    file.ActualLocation = string.Empty;
                }

                dbContext.SaveChanges();
            }
            return true;
        }


        /// <summary>
        /// Re-checks every UpdateFile record against the disk and saves only if at least one record
        /// changed. A failure on one record is logged and the loop moves on.
        /// </summary>
        public void VerifyFiles()
        {
            using (RM15DatabaseEntities dbContext = DatabaseSetup.CreateContext())
            {
                bool fDBChanged = false;
                foreach (UpdateFile file in dbContext.UpdateFiles)
                {
                    try
                    {
                        // With no recorded location the file is looked for at its source: base
                        // location C:\src and path x.dll give C:\src\x.dll.
                        string filePath = file.ActualLocation == string.Empty ? file.BaseLocation + Path.DirectorySeparatorChar + file.Path : file.ActualLocation;
                        if (File.Exists(filePath))
                        {
                            // A file whose hash no longer matches loses its location and date, and
                            // its size is reset to DupSizer.UNKNOWN.
                            if (!VerifyMD5Hash(file, filePath))
                            {
                                file.ActualLocation = string.Empty;
                                file.DownloadDate = string.Empty;
                                file.Size = DupSizer.UNKNOWN;
                                fDBChanged = true;
                            }
                            else if (string.IsNullOrEmpty(file.ActualLocation) == true)
                            {
                                // The file verifies but no location was recorded, so the source
                                // path is adopted and the real size is read from disk.
                                file.ActualLocation = filePath;
                                file.DownloadDate = string.Empty;
                                FileInfo info = new FileInfo(filePath);
                                file.Size = info.Length;
                                fDBChanged = true;
                            }
                        }
                        else if (!string.IsNullOrEmpty(file.ActualLocation))
                        {
                            // The recorded file has disappeared, so its location and date are
                            // cleared and its size is left as it was.
                            file.ActualLocation = string.Empty;
                            file.DownloadDate = string.Empty;
                            fDBChanged = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        RollingTrace.TraceError("Exception during verification of files in repository: " + ex.Message);
                    }
                }
                // Saving is skipped when nothing changed.
                if (fDBChanged == true)
                {
                    dbContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// BitConverter gives uppercase hex pairs joined by dashes, e.g. bytes AB 01 give AB-01, so
        /// after the dashes are removed an upper-cased stored hash compares directly. An unreadable
        /// file yields an empty string and does not match.
        /// </summary>
        public bool VerifyMD5Hash(UpdateFile fileEntry, string strFilePath)
        {
            if (fileEntry.MD5Hash.ToUpper() == GetMD5HashString(strFilePath))
            {
                return true;
            }
            return false;
        }

        private static string GetMD5HashString(string file)
        {
            try
            {
                // The reader is used only to open the file; the hash is computed over the raw
                // bytes of its base stream, not over decoded text.
                using (var strm = new StreamReader(file))
                using (var md5 = new MD5CryptoServiceProvider())
                {
                    return BitConverter.ToString(md5.ComputeHash(strm.BaseStream)).Replace("-", "");
                }
            }
            catch
            {
                // Any error while opening or reading returns an empty string, which VerifyMD5Hash
                // treats as a mismatch.
                return string.Empty;
            }
        }

        /// <summary>
        /// Deletes each listed path that exists, together with its .sign companion. The first
        /// exception stops the loop and returns false, leaving any later paths undeleted; database
        /// records are not changed.
        /// </summary>
        public bool DeleteUpdateFiles(List<string> updateFilePaths)
        {
            using (RM15DatabaseEntities dbContext = DatabaseSetup.CreateContext())
            {
                try
                {

                    foreach (string file in updateFilePaths)
                    {
                        if (File.Exists(file) == true)
                        {
                            File.Delete(file);
                            if (File.Exists(file + ".sign"))
                            {
                                File.Delete(file + ".sign");
                            }
                            RollingTrace.TraceInformation("File deleted from file store: " + file);   
                        }
                    }
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Error deleting component: " + ex.Message);
                    return false;
                }
            }
            return true;
        }

        public static void UpdatePath(string newLocation)
        {
            // Read before the context is opened, so an unset store path throws before any record
            // is touched.
            string existingPath = FileStorePath;
            using (RM15DatabaseEntities dbContext = DatabaseSetup.CreateContext())
            {
                List<UpdateFile> files = dbContext.UpdateFiles.Where(f => !string.IsNullOrEmpty(f.ActualLocation)).ToList();
                foreach (UpdateFile file in files)
                {
                    FileInfo fileInfo = new FileInfo(file.ActualLocation);
                    // Only records whose file sits directly in the old store folder are moved,
                    // compared without case; files in subfolders or elsewhere keep their paths.
                    if (String.Compare(fileInfo.DirectoryName, existingPath, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        // Only the path string is rewritten, the files themselves are not moved:
                        // D:\Store and AB01.dll give D:\Store\AB01.dll.
                        file.ActualLocation = string.Format("{0}\\{1}", newLocation, fileInfo.Name);
                    }
                }
                dbContext.SaveChanges();
            }
            // Set only after the records are saved, so an exception during the save leaves the old
            // path in place.
            FileStorePath = newLocation;
        }

        /// <summary>
        /// Collects every recorded ActualLocation from the database and then drops those not under
        /// the current store path.
        /// </summary>
        public static List<string> GetReferencedFiles()
        {
            List<string> refFiles = new List<string>();
            using (RM15DatabaseEntities dbContext = DatabaseSetup.CreateContext())
            {
                var files = dbContext.UpdateFiles.Where(f => !string.IsNullOrEmpty(f.ActualLocation)).Select(_ => _.ActualLocation);
                refFiles.AddRange(files);
                // Filtering happens in memory after loading, by a case-insensitive prefix match on
                // the store path.
                refFiles.RemoveAll(a => !a.StartsWith(FileStorePath, StringComparison.CurrentCultureIgnoreCase));
            }
            return refFiles;
        }
    }
}
