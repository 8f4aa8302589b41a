#region NameSpaces to Use
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDataStructure;
using System.IO;
#endregion

namespace RMDataServiceLibrary.RMDatabase.Read
{
    /// <summary>
    /// Reads stored update file records and maps them to FileCoreModel objects; a missing or empty
    /// download date becomes default(DateTime).
    /// </summary>
    public class ReadDBFiles
    {
        /// <summary>
        /// Reads all the processed files from the database.
        /// </summary>
        /// <returns>Returns a List of FileCoreModel objects containing the retrieved data.</returns>
        public List<RMDataStructure.FileCoreModel> ReadAllFiles()
        {
            return ReadFiles();
        }
        /// <summary>
        /// Reads all the processed files from the database.
        /// </summary>
        /// <returns>Returns a List of FileCoreModel objects containing the retrieved data.</returns>
        public List<RMDataStructure.FileCoreModel> ReadAllFiles(Guid RepositoryID)
        {
            // Limits results to update files that match components or Windows inventory components
            // of the given repository.
            return ReadRepoFiles(RepositoryID);
        }

        /// <summary>
        /// Reads a single processed file from the database.
        /// </summary>
        /// <param name="fileid">The file ID of the processed file to be retrieved.</param>
        /// <returns>Returns an object containing the requested file data.</returns>
        public RMDataStructure.FileCoreModel ReadSingleFile(Guid fileid)
        {
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                // An empty or null DownloadDate maps to default(DateTime); any other text goes
                // through DateTime.Parse, which throws on a value it cannot read.
                var updateFile = context.UpdateFiles.FirstOrDefault(file => file.Id == fileid);

                if(updateFile != null)
                {
                    return new RMDataStructure.FileCoreModel()
                    {
                        ActualLocation = updateFile.ActualLocation, 
                        BaseLocation = updateFile.BaseLocation, 
                        DownloadDate = !string.IsNullOrEmpty(updateFile.DownloadDate) ? DateTime.Parse(updateFile.DownloadDate) : default(DateTime), 
                        FileID = updateFile.Id, 
                        MD5Hash = updateFile.MD5Hash, 
                        Path = updateFile.Path,
                        Size = updateFile.Size
                    };
                }

                // Returns null, not an empty model, when no file has the given id.
                return null;
            }
        }

        #region Helpers
        /// <summary>
        /// Get file data from the database based on the file ID of files that will be treated as updates.
        /// </summary>
        /// <returns>Returns a list of FileCoreModel objects containing the found data.</returns>
        private static List<RMDataStructure.FileCoreModel> ReadFiles()
        {
            List<RMDataStructure.FileCoreModel> returnList = new List<RMDataStructure.FileCoreModel>();

            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                // The join on MD5 hash runs in the database, so one update file yields one row per
                // component with the same hash, and the path is taken from the component, not the
                // file.
                var join = (from component in context.Components
                           join updateFile in context.UpdateFiles
                           on component.HashMD5 equals updateFile.MD5Hash
                           select new 
                           {
                               ActualLocation = updateFile.ActualLocation,
                               BaseLocation = updateFile.BaseLocation,
                               DownloadDate = updateFile.DownloadDate,
                               Id = updateFile.Id,
                               MD5Hash = updateFile.MD5Hash,
                               Path = component.Path,
                               Size = updateFile.Size
                           });

                // The rows are materialized first, because DateTime.Parse cannot be translated
                // into a database query.
                returnList.AddRange(join.ToList().Select(dbResult => new RMDataStructure.FileCoreModel()
                                                                         {
                                                                             FileID = dbResult.Id,
                                                                             ActualLocation = dbResult.ActualLocation,
                                                                             BaseLocation = dbResult.BaseLocation,
                                                                             DownloadDate = !string.IsNullOrEmpty(dbResult.DownloadDate) ? DateTime.Parse(dbResult.DownloadDate) : default(DateTime),
                                                                             MD5Hash = dbResult.MD5Hash,
                                                                             Path = dbResult.Path,
                                                                             Size = dbResult.Size
                                                                         }));
            }

            return returnList;
        }

        /// <summary>
        /// Get the repository file data from the database based on the file ID of files that will be treated as updates.
        /// </summary>
        /// <returns>Returns a list of FileCoreModel objects containing the found data.</returns>
        private static List<RMDataStructure.FileCoreModel> ReadRepoFiles(Guid repoid)

        {
            List<RMDataStructure.FileCoreModel> returnList = new List<RMDataStructure.FileCoreModel>();

            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                // select all the update files
                var UpdateFiles = context.UpdateFiles.Select(f => f).ToList();

                // select all the components in the selected repository
                var Components = context.Components.Where(c => c.Repository_Id == repoid).ToList();

                // Create a list of everything that matches the criteria
                var MatchingFiles = (from file in UpdateFiles
                                     from component in Components
                                     where (
                                        string.Equals(file.MD5Hash, component.HashMD5, StringComparison.CurrentCultureIgnoreCase)
                                        &&
                                        string.Equals(Path.GetFileName(file.Path), Path.GetFileName(component.Path), StringComparison.CurrentCultureIgnoreCase)
                                        )
                                     select new { ActualLocation = file.ActualLocation, BaseLocation = file.BaseLocation, DownloadDate = file.DownloadDate, Id = file.Id, MD5Hash = file.MD5Hash, Path = component.Path, Size = file.Size });

                // Get the update files matching the Windows inventory components of the repository
                var matchingInventoryFiles = (from file in UpdateFiles
                                              join invcomp in context.InventoryComponents
                                              on repoid equals invcomp.Repository_Id
                                              where ((file.MD5Hash == invcomp.HashMD5) &&
                                              invcomp.OsCode.ToUpper() == "WIN")
                                              select new { ActualLocation = file.ActualLocation, BaseLocation = file.BaseLocation, DownloadDate = file.DownloadDate, Id = file.Id, MD5Hash = file.MD5Hash, Path = invcomp.Path, Size = file.Size });

                // Combine the two joins into a list of RMDataStructure.FileCoreModel objects
                var returnResults = MatchingFiles.ToList();

                // Add additional entities from the inventory file joins
                if (matchingInventoryFiles.Count() > 0)
                {
                    // A file that matches both a component and an inventory component appears
                    // twice, once for each path.
                    returnResults.AddRange(matchingInventoryFiles.ToList());
                }

                // Create the return value
                returnList.AddRange(returnResults.Select(dbResult => new RMDataStructure.FileCoreModel()
                                                             {
                                                                 FileID = dbResult.Id,
                                                                 ActualLocation = dbResult.ActualLocation,
                                                                 BaseLocation = dbResult.BaseLocation,
                                                                 DownloadDate = !string.IsNullOrEmpty(dbResult.DownloadDate) ? DateTime.Parse(dbResult.DownloadDate) : default(DateTime),
                                                                 MD5Hash = dbResult.MD5Hash,
                                                                 Path = dbResult.Path,
                                                                 Size = dbResult.Size
                                                             }));
            }

            return returnList;
        }
        #endregion Helpers

    }
}
