/*
 * Writes job records and their related rows (log entries, input parameters, file links and task
 * results) to the database. Each method opens its own context from DatabaseSetup.CreateContext and
 * saves before it returns. Most methods catch exceptions, trace them through RollingTrace and
 * report failure as false, so callers see only a bool. The log-entry and task-result methods look
 * the job up first and copy its Name into ShortDescription, so the job must already be stored by
 * CreateJob before they can succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RollingLog;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    public class CreateDbJob
    {
        /// <summary>
        /// This is the TaskStatus value a result row holds while its outcome is still open;
        /// CreateJobTaskResult overwrites only rows that hold this value.
        /// </summary>
        private const int UnknownTaskStatus = 6;

        public bool CreateJob(RMDataStructure.JobCoreModel jobCoreModel)
        {
            using (var db = DatabaseSetup.CreateContext())
            {
                try
                {
                    var job = new Job();
                    job.JobId = jobCoreModel.JobId;
                    job.Repository_Id = jobCoreModel.Repository_Id;
                    job.JobStatus = jobCoreModel.JobStatus;
                    job.JobStatusId = jobCoreModel.JobStatusId;
                    job.JobType = jobCoreModel.JobType;
                    job.JobTypeId = jobCoreModel.JobTypeId;
                    job.Name = jobCoreModel.Name;
                    // Start and end times begin empty, and UpdateJobStatus fills them later when
                    // the model supplies non-default values.
                    job.StartTime = null;
                    job.SubmittedTime = jobCoreModel.SubmittedTime;
                    job.Summary = jobCoreModel.Summary;
                    job.EndTime = null;
                    db.Jobs.AddObject(job);
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Exception writing job to DB: " + ex.Message);
                   
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends a log line to an existing job and returns true only when the job was found and
        /// the entry was saved.
        /// </summary>
        public bool CreateJobLogEntry(Guid jobID, string logMessage)
        {
            using (var db = DatabaseSetup.CreateContext())
            {
                try
                {
                    // When no job matches, nothing is written and the method falls through to
                    // return false, the same value an exception gives.
                    var job = db.Jobs.Where(job1 => job1.JobId == jobID).FirstOrDefault();
                    if (job != null)
                    {
                        var jobLogEntry = new JobLogEntry();
                        jobLogEntry.EntryTime = DateTime.Now;
                        jobLogEntry.Id = Guid.NewGuid();
                        jobLogEntry.JobId = jobID;
                        jobLogEntry.ShortDescription = job.Name;
                        jobLogEntry.LongDescription = logMessage;
                        db.JobLogEntries.AddObject(jobLogEntry);
                        db.SaveChanges();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Exception writing job log entry to DB: " + ex.Message);   
                }
            }
            return false;
        }

        /// <summary>
        /// Adds one JobInputParam row with a fresh Id; unlike the log and result methods, it does
        /// not look the job up first.
        /// </summary>
        public bool CreateJobParams(Guid jobID, string CatalogXMLData, string strParams, string ReadMeText)
        {
            using (var db = DatabaseSetup.CreateContext())
            {
                try
                {
                    var jobInputParam = new JobInputParam();
                    jobInputParam.Id = Guid.NewGuid();
                    jobInputParam.JobId = jobID;
                    jobInputParam.Catalog = CatalogXMLData;
                    jobInputParam.Params = strParams;
                    jobInputParam.ReadMe = ReadMeText;
                    db.JobInputParams.AddObject(jobInputParam);
                    db.SaveChanges();
                    return true;
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Exception writing job param entry to DB: " + ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Each pair becomes one JobFile row, with the key as UpdateFileId and the value as Param.
        /// SaveChanges runs per row, so if one row fails, the earlier rows stay stored while the
        /// method still returns false. An empty dictionary writes nothing and returns true.
        /// </summary>
        public bool CreateJobFiles(Guid jobID, Dictionary<Guid, string> dictIDs)
        {
            using (var db = DatabaseSetup.CreateContext())
            {
                try
                {
                    foreach (KeyValuePair<Guid, string> keyValuePair in dictIDs)
                    {
                        var JobFile = new JobFile();
                        JobFile.Id = Guid.NewGuid();
                        JobFile.JobId = jobID;
                        JobFile.UpdateFileId = keyValuePair.Key;
                        JobFile.Param = keyValuePair.Value;
                        db.JobFiles.AddObject(JobFile);
                        db.SaveChanges();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Exception writing job file entry to DB: " + ex.Message);
                }
            }
            return false;
        } 

        public bool CreateJobTaskResult(Guid jobID, int result, string description)
        {
            using (var db = DatabaseSetup.CreateContext())
            {
                try
                {
                    var job = db.Jobs.Where(job1 => job1.JobId == jobID).FirstOrDefault();
                    if (job != null)
                    {
                        // Only the first result row found for the job is examined. If its
                        // TaskStatus is 6, it is updated in place; otherwise, or if there is no
                        // row, a new row is added, so a job can collect several results. Example:
                        // when the first row has status 6, a call with result 0 updates that row;
                        // a later call finds status 0 and adds a new row.
                        var jobTaskResult = db.JobTaskResults.Where(job1 => job1.JobId == jobID).FirstOrDefault();
                        if (jobTaskResult != null)
                        {
                            if (jobTaskResult.TaskStatus == UnknownTaskStatus)
                            {
                                jobTaskResult.TaskStatus = result;
                                jobTaskResult.ShortDescription = job.Name;
                                jobTaskResult.LongDescription = description;
                                db.SaveChanges();
                                return true;
                            }
                        }
                        jobTaskResult = new JobTaskResult();
                        jobTaskResult.Id = Guid.NewGuid();
                        jobTaskResult.JobId = jobID;
                        jobTaskResult.TaskStatus = result;
                        jobTaskResult.ShortDescription = job.Name;
                        jobTaskResult.LongDescription = description;
                        db.JobTaskResults.AddObject(jobTaskResult);
                        db.SaveChanges();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Exception writing job task result entry to DB: " + ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// This method has no try/catch, so database errors reach the caller; false means only that
        /// no job has the given JobId.
        /// </summary>
        public bool UpdateJobStatus(RMDataStructure.JobCoreModel jobCoreModel)
        {
            using (var db = DatabaseSetup.CreateContext())
            {
                var job = db.Jobs.Where(job1 => job1.JobId == jobCoreModel.JobId).FirstOrDefault();

                if(job == null)
                {
                    return false;
                }

                // Fields are overwritten only when the model supplies them: an empty status or
                // summary, or default(DateTime) times, leave the stored values alone. JobStatusId
                // changes only together with JobStatus.
                if (!string.IsNullOrEmpty(jobCoreModel.JobStatus))
                {
                    job.JobStatus = jobCoreModel.JobStatus;
                    job.JobStatusId = jobCoreModel.JobStatusId;
                }
                if (jobCoreModel.StartTime != default(DateTime))
                {
                    job.StartTime = jobCoreModel.StartTime;
                }
                if (jobCoreModel.EndTime != default(DateTime))
                {
                    job.EndTime = jobCoreModel.EndTime;
                }
                if (!string.IsNullOrEmpty(jobCoreModel.Summary))
                {
                    job.Summary = jobCoreModel.Summary;
                }
                db.SaveChanges();
            }
            return true;
        }

        public bool UpdateJobFile(Guid jobid, Guid updateid, string param)
        {
            try
            {
                // An empty Guid is rejected before any context is opened.
                if(updateid == default(Guid))
                {
                  return false;
                }

                using (var db = DatabaseSetup.CreateContext())
                {
                    // The row must match both the job and the update file id, and Param is the
                    // only column changed.
                    var jobfile = db.JobFiles.Where(job =>
                                                    job.JobId == jobid &&
                                                    job.UpdateFileId == updateid).FirstOrDefault();

                  if (jobfile == null)
                  {
                      return false;
                  }

                  jobfile.Param = param;
                  db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Error updating job status: " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
