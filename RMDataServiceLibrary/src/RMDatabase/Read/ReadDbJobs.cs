/*
 * Reads job data back from the database for callers that already hold a job's Guid. Each public
 * method opens its own context through DatabaseSetup.CreateContext, runs its query filtered by
 * JobId, and copies the rows into strings, dictionaries or JobCoreModel objects before the context
 * is disposed. Nothing is shared between calls. When no row matches, the methods return an empty
 * list, empty dictionary, empty string or default rather than throwing. ReadAllJobs and
 * ReadSingleJob both reuse the private ReadJobs for the job list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    /// <summary>
    /// Holds no state; every read opens and disposes a fresh context, so one instance can be reused
    /// for any number of reads.
    /// </summary>
    public class ReadDbJobs
    {
        /// <summary>
        /// To get all jobs in database job table
        /// Use "where(job => true)" to get entire job table
        /// </summary>
        public List<JobCoreModel> ReadAllJobs()
        {
            // The list is loaded fresh on each call, so later database changes show up on the next
            // call.
            return ReadJobs();
        }

        /// <summary>
        /// Get single job
        /// </summary>
        public JobCoreModel ReadSingleJob(Guid jobID)
        {
            // ReadJobs has already loaded the whole job table into a list, so this JobId filter
            // runs in memory over every job; an unknown ID yields FirstOrDefault's default.
            return
                (from job in ReadJobs()
                 where job.JobId == jobID
                 select job).FirstOrDefault();
        }



        public List<string> ReadJobDBLogs(Guid jobID)
        {
            var logList = new List<string>();

            // The query below is deferred and only runs when the foreach enumerates it, so the
            // loop has to stay inside this using block, before the context is disposed.
            using (var dbjobrep = DatabaseSetup.CreateContext())
            {
                var logQueryresult = from joblog in dbjobrep.JobLogEntries
                                     where joblog.JobId == jobID
                                     orderby joblog.EntryTime
                                     select joblog;
                if (logQueryresult != null)
                {
                    // Numbering starts at 1 and follows the EntryTime order of the query.
                    int count = 1;
                    foreach (var row in logQueryresult)
                    {
                        // The arguments are used out of order, so entry time comes before the
                        // short description. For a first row with ShortDescription "Started" and
                        // LongDescription "copying", the line reads "1. <EntryTime> Started :
                        // copying".
                        var logEntryString = string.Format("{0}. {2} {1} : {3}"
                            , count,
                            row.ShortDescription, row.EntryTime, row.LongDescription
                            );
                        logList.Add(logEntryString);
                        count++;
                    }
                }
            }
            return logList;
        }

        public string ReadJobParams(Guid jobid)
        {
            using (var dbjobrep = DatabaseSetup.CreateContext())
            {
                // Only the first JobInputParam row for the job is read; ReadJobCatalog and
                // ReadJobReadMe run the same query and differ only in the column they return.
                JobInputParam dbResult =
                (from jobresult in dbjobrep.JobInputParams
                 where jobresult.JobId == jobid
                 select jobresult).FirstOrDefault();
                if (dbResult != null)
                    return dbResult.Params;
            }
            // Reached when the job has no JobInputParam row, so callers get an empty string for a
            // missing row.
            return string.Empty;
        }

        public string ReadJobCatalog(Guid jobid)
        {
            using (var dbjobrep = DatabaseSetup.CreateContext())
            {
                JobInputParam dbResult =
                (from jobresult in dbjobrep.JobInputParams
                 where jobresult.JobId == jobid
                 select jobresult).FirstOrDefault();
                if (dbResult != null)
                    return dbResult.Catalog;
            }
            return string.Empty;
        }
        public string ReadJobReadMe(Guid jobid)
        {
            using (var dbjobrep = DatabaseSetup.CreateContext())
            {

                JobInputParam dbResult =
               (from jobresult in dbjobrep.JobInputParams
                where jobresult.JobId == jobid
                select jobresult).FirstOrDefault();

                if (dbResult != null)
                    return dbResult.ReadMe;
            }
            return string.Empty;
        }

        public Dictionary<Guid, string> ReadJobFiles(Guid jobid)
        {
            var joblogList = new Dictionary<Guid, string>();

            using (var dbjobrep = DatabaseSetup.CreateContext())
            {
                var dbResult = from job in dbjobrep.JobFiles
                               where job.JobId == jobid
                               select job;
                if (dbResult != null)
                {
                    foreach (var row in dbResult)
                    {
                        // Maps each file row's UpdateFileId to its Param; Dictionary.Add throws
                        // ArgumentException if two rows share an UpdateFileId.
                        joblogList.Add(row.UpdateFileId, row.Param);
                    }
                }
            }
            return joblogList;
        }

        public List<string> ReadJobTaskResults(Guid jobid)
        {
            var joblogList = new List<string>();

            using (var dbjobrep = DatabaseSetup.CreateContext())
            {
                var dbResult = from job in dbjobrep.JobTaskResults
                               where job.JobId == jobid
                               select job;
                // At most two rows are used. The first becomes
                // "TaskStatus;ShortDescription;LongDescription", the second adds only its
                // LongDescription, and any further rows are ignored. With rows (Done, ok,
                // finished) and (x, y, details), the result is ["Done;ok;finished", "details"].
                if (dbResult.Count() > 0)
                {
                    joblogList.Add(dbResult.First().TaskStatus + ";"
                        + dbResult.First().ShortDescription + ";"
                        + dbResult.First().LongDescription);
                    if (dbResult.Count() > 1)
                    {
                        joblogList.Add(dbResult.ToArray()[1].LongDescription);
                    }
                }
            }
            return joblogList;
        }

        private static List<JobCoreModel> ReadJobs()
        {
            var returnjobs = new List<JobCoreModel>();
            using (var connection = DatabaseSetup.CreateContext())
            {
                // Projects only the listed columns into an anonymous type, so just those fields
                // are selected; where true keeps every row.
                var dbResults =
                    from job in connection.Jobs
                    where true
                    select new
                               {
                                   JobId = job.JobId,
                                   Repository_Id = job.Repository_Id,
                                   JobStatus = job.JobStatus,
                                   JobStatusId = job.JobStatusId,
                                   JobType = job.JobType,
                                   JobTypeId = job.JobTypeId,
                                   Name = job.Name,
                                   StartTime = job.StartTime,
                                   SubmittedTime = job.SubmittedTime,
                                   Summary = job.Summary,
                                   EndTime = job.EndTime
                               };
                // ToList runs the query first, so the ?? defaults are applied in memory. Null
                // columns become Guid.Empty, 0 or DateTime.MinValue, so a job with no StartTime
                // looks the same as one whose StartTime is DateTime.MinValue.
                returnjobs.AddRange(from dbResult in dbResults.ToList()
                                    select new JobCoreModel
                                               {
                                                   JobId = dbResult.JobId,
                                                   Repository_Id = dbResult.Repository_Id ?? default(Guid),
                                                   JobStatus = dbResult.JobStatus,
                                                   JobStatusId = dbResult.JobStatusId ?? default(int),
                                                   JobType = dbResult.JobType,
                                                   JobTypeId = dbResult.JobTypeId ?? default(int),
                                                   Name = dbResult.Name,
                                                   StartTime = dbResult.StartTime ?? default(DateTime),
                                                   SubmittedTime = dbResult.SubmittedTime ?? default(DateTime),
                                                   Summary = dbResult.Summary,
                                                   EndTime = dbResult.EndTime ?? default(DateTime)
                                               });

            }
            return returnjobs;
        }
    }
}
