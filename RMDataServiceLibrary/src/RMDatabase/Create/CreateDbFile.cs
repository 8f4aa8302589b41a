namespace RMDataServiceLibrary.RMDatabase.Create
{
    using global::System;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Security.Cryptography;

    using RMDataServiceLibrary.DataServiceAPI;
    using RMDataServiceLibrary.RMDataStructure;

    using RollingLog;

    /// <summary>
    /// Registers an update file in the UpdateFiles table by its MD5 and copies the file into the
    /// file store named by that hash.
    /// </summary>
    public class CreateDbFile
    {
        #region Methods

        /// <summary>
        ///     This method creates a file entry in the database for the RepoID based on the componentCoreModel info. If the file already exists in the database the entry is copied directly into the server.
        /// </summary>
        /// <param name="componentCoreModel">Contains component information.</param>
        /// <param name="repoID">The repository to put the entry in</param>
        /// <param name="filePath">Path of the file to create the entry for.</param>
        /// <returns>Returns true if the entry exists or could be created.</returns>
        /// <remarks>This method is needed because the file information is saved in a different database.</remarks>
        public bool CreateFile(ComponentCoreModel componentCoreModel, Guid repoID, string filePath)
        {
            // Any exception inside the block is logged and returns false instead of being thrown
            // to the caller.
            using (var entity = DatabaseSetup.CreateContext())
            {
                try
                {
                    // Check if the update file entry already exists
                    var updateFile = (from entry in entity.UpdateFiles
                                      where entry.MD5Hash.ToLower() == componentCoreModel.HashMd5.ToLower()
                                      select entry).FirstOrDefault();

                    // An existing entry with the same MD5, in any case, is enough; the file is not
                    // copied again and the cache is not reset.
                    if (updateFile != null)
                    {
                        // Entry already exists
                        return true;
                    }
                    else
                    {
                        // Create database entry for new file
                        var updateFileStore = new UpdateFile();
                        updateFileStore.Id = Guid.NewGuid();
                        updateFileStore.MD5Hash = componentCoreModel.HashMd5;

                        // copy file to file store and recreate sig path
                        if (File.Exists(filePath))
                        {
                            // Create entry for component in the file store with the proper information
                            var fileStore = new UpdateFileStore();
                            var fi = new FileInfo(filePath);
                            bool isFileCopied = false;

                            updateFileStore.ActualLocation = string.Empty;
                            updateFileStore.BaseLocation = fi.DirectoryName;
                            updateFileStore.Path = fi.Name;
                            updateFileStore.DownloadDate = null;
                            updateFileStore.Size = fi.Length;

                            // Store name is the MD5 plus the original extension, e.g.
                            // FileStorePath\ab12....exe for setup.exe.
                            var fileStoreDownloadPath = UpdateFileStore.FileStorePath + Path.DirectorySeparatorChar +
                                                        componentCoreModel.HashMd5 +
                                                        Path.GetExtension(fi.Name);

                            // File with the md5 exists in the store already
                            if (File.Exists(fileStoreDownloadPath) &&
                                GetMD5HashString(fileStoreDownloadPath).ToLower() == componentCoreModel.HashMd5.ToLower())
                            {
                                updateFileStore.ActualLocation = fileStoreDownloadPath;
                                updateFileStore.DownloadDate = DateTime.Now.ToString();
                                isFileCopied = true;
                            }

                            // copy file without md5 to storage
                            if (!isFileCopied)
                            {
                                try
                                {
                                    File.Copy(filePath, fileStoreDownloadPath, true);

                                    // A neighbouring .sign file travels with the update under the
                                    // same store name plus ".sign".
                                    if (File.Exists(filePath + ".sign"))
                                    {
                                        File.Copy(filePath + ".sign", fileStoreDownloadPath + ".sign", true);
                                    }

                                    updateFileStore.ActualLocation = fileStoreDownloadPath;
                                    updateFileStore.DownloadDate = DateTime.Now.ToString();
                                }
                                catch (Exception ex)
                                {
                                    // A failed copy still adds the entry, pointing at the original
                                    // location with an empty ActualLocation and no DownloadDate.
                                    RollingTrace.TraceWarning("Exception copying files to filestore: " + ex.Message);
                                    updateFileStore.ActualLocation = string.Empty;
                                    updateFileStore.BaseLocation = fi.DirectoryName;
                                    updateFileStore.Path = fi.Name;
                                    updateFileStore.DownloadDate = null;
                                }                                
                            }

                            entity.UpdateFiles.AddObject(updateFileStore);
                            entity.SaveChanges();
                            // The cache for this repository is cleared only after a new entry has
                            // been saved.
                            RMDatabaseCache.Instance.ResetCache(repoID);
                        }
                        else
                        {
                            // A missing source file adds nothing and returns false.
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Exception creating UpdateFile entry: " + ex.Message);
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Helper methods

        /// <summary>
        ///     This method computes the MD5 hash of the file passed to it.
        /// </summary>
        /// <param name="file">The pathname of the file to compute the md5 hash for</param>
        /// <returns>Returns a string with MD5 hash of the file.</returns>
        private static String GetMD5HashString(string file)
        {
            // Any read failure returns an empty string, which never equals a non-empty MD5, so the
            // file is then copied.
            try
            {
                using (var fs = new StreamReader(file))
                {
                    var md5 = new MD5CryptoServiceProvider();
                    // Gives upper-case hex without dashes; callers compare it in lower case.
                    string hashValue = BitConverter.ToString(md5.ComputeHash(fs.BaseStream)).Replace("-", "");
                    return hashValue;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
