/*
 * Copies the update-file rows tied to a component by hash. It inserts a duplicate of each matched
 * file under a new Guid and records the old-to-new Id pairs in fileDict. CopySingleFile runs the
 * copy and reports the new Id when exactly one file was involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RMDataServiceLibrary.RMDatabase.Copy
{
    public class CopyDbFile
    {
        /// <summary>
        /// Maps each matched file's Id to its copy's Id; it is rebuilt on every CopyFile call.
        /// </summary>
        private Dictionary<Guid, Guid> fileDict;
        private List<UpdateFile> fileList;
        private bool makeUniqueReleaseId = false;

        /// <summary>
        /// Returns the copy's Id only when exactly one file matched. Zero or several matches give
        /// Guid.Empty.
        /// </summary>
        public Guid CopySingleFile(Guid currentCompID, Guid nextCompID)
        {
            this.CopyFile(currentCompID, nextCompID);
            if (fileDict.Count != 1)
                return Guid.Empty;
            return fileDict.First().Value;
        }

        public bool CopyAllFiles(Guid currentRepoId, Guid nextRepoId)
        {
            return true;
        }

        public bool MakeUniqueReleaseId
        {
            get
            {
                return this.makeUniqueReleaseId;
            }

            set
            {
                this.makeUniqueReleaseId = value;
            }
        }

        private bool CopyFile(Guid currentCompID, Guid nextCompID)
        {
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                // This is an inner join: a file is paired with each component whose HashMD5 equals
                // the file's MD5Hash.
                var fileLeftJoin = from file in context.UpdateFiles
                        join component in context.Components
                        on file.MD5Hash equals component.HashMD5
                        select new { file = file, component = component };
                
                // Keeps only the files whose hash matches the component currentCompID.
                var query =
                    from files in fileLeftJoin
                    where files.component.Id == currentCompID
                    select files.file;

                fileList =  query.ToList();

                fileDict = fileList.ToDictionary(b => b.Id, b => Guid.NewGuid());

                // The copies keep MD5Hash, so later joins on the hash pair them with the same
                // components as their sources.
                List<UpdateFile> nextfileList = fileList.Select(file => new UpdateFile()
                {
                    Id = fileDict[file.Id],
                    MD5Hash = file.MD5Hash,
                    BaseLocation = file.BaseLocation,
                    Path = file.Path,
                    ActualLocation = file.ActualLocation,
                    Size = file.Size,
                    DownloadDate = file.DownloadDate
                }).ToList();

                // If no file was found, nothing is inserted and the method returns false.
                if (nextfileList.Count == 0)
                    return false;

                foreach (UpdateFile file in nextfileList)
                    context.UpdateFiles.AddObject(file);

                context.SaveChanges();

                return true;
            }
        }
    }
}
