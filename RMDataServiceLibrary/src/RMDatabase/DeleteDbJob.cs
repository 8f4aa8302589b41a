/*
 * Deletes a job and its file, task result, log entry and input parameter rows in one database
 * context, sending all removals together through one SaveChanges call. DeleteJob forwards to the
 * private helper, which returns true when the job existed and false when no job has that id.
 */
#region NameSpaces to use
using System;
using System.Linq;
using RMDataServiceLibrary.DataServiceAPI;
#endregion
namespace RMDataServiceLibrary.RMDatabase
{
    public class DeleteDbJob
    {
        #region Implementation of Methods

        /// <summary>
        /// Delete Methods
        /// </summary>
        /// <returns></returns>

        public bool DeleteJob(Guid jobID)
        {
            return DeleteJobInDB(jobID);
        }

        #endregion Implementation of Methods

        #region Helper Methods
        private bool DeleteJobInDB(Guid JobID)
        {
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {

                // FirstOrDefault yields null when no job has this id, so nothing is marked and the
                // method falls through to return false.
                var jobFound = context.Jobs.Where(job => job.JobId == JobID).FirstOrDefault();
                if (jobFound != null)
                {
                    // These DeleteObject calls only mark rows in the context; none reaches the
                    // database until SaveChanges.
                    context.Jobs.DeleteObject(jobFound);
                    foreach (JobFile file in context.JobFiles.Where(job => job.JobId == JobID))
                    {
                        context.JobFiles.DeleteObject(file);
                    }
                    foreach (JobTaskResult results in context.JobTaskResults.Where(job => job.JobId == JobID))
                    {
                        context.JobTaskResults.DeleteObject(results);
                    }
                    foreach (JobLogEntry entry in context.JobLogEntries.Where(job => job.JobId == JobID))
                    {
                        context.JobLogEntries.DeleteObject(entry);
                    }
                    foreach (JobInputParam param in context.JobInputParams.Where(job => job.JobId == JobID))
                    {
                        context.JobInputParams.DeleteObject(param);
                    }
                    // An exception here propagates to the caller instead of returning false.
                    context.SaveChanges();
                    return true;
                }
            }
            return false;
        }
        #endregion

    }
}
