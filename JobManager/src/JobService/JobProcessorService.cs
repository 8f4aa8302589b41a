/*
 * Keeps a persistent, one-at-a-time job queue. Each Submit call writes the job record, its
 * parameters as XML, its files and a log entry to the database before the id joins the in-memory
 * queue. ProcessQueue runs on a single background thread: it dequeues under _sync, and RunJob
 * rebuilds a JobWork from the stored inputs, runs it, and turns the outcome into a final status
 * through SetStatus. StartWorker must run before jobs are processed, and StopService cancels the
 * running job, wakes the worker and detaches the connection-check handlers StartWorker attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Linq;
using Interfaces.Applications.Objects;
using JobManager.Interfaces;
using RMCoreLibrary.NewUpdates.ViewModels;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDatabase.Create;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;
using Torritix.LORMETO.UI.Core;

[assembly: InternalsVisibleTo("JobManager.Tests")]

namespace JobManager.JobService
{
    /// <summary>
    /// The jobs queue. Every submitted job is written to the database with its inputs (catalog,
    /// parameters, read-me and files), so a stopped job can be started again, and is then run on
    /// one background thread, one job at a time. Status, progress text and the result go back to
    /// the database and are announced through SharedUIEvents.
    /// </summary>
    public partial class JobProcessorService
    {
        /// <summary>
        /// Marks jobs submitted in client mode, so client and server jobs sharing the Jobs table
        /// can be told apart at start-up.
        /// </summary>
        private const string ClientPrefix = "CLIENT_";

        /// <summary>
        /// Guards _queue, _runningJobId and _runningCts, which the worker thread and the public
        /// Start, Stop and Delete calls all read and change.
        /// </summary>
        private readonly object _sync = new object();
        private readonly List<Guid> _queue = new List<Guid>();
        /// <summary>
        /// Set by Enqueue and StopService to wake the worker early from its five-second idle wait;
        /// auto-reset, so each Set wakes at most one wait.
        /// </summary>
        private readonly AutoResetEvent _signal = new AutoResetEvent(false);
        private Thread _worker;
        /// <summary>
        /// Volatile so the worker loop sees StopService's write without taking the lock.
        /// </summary>
        private volatile bool _stopping;
        /// <summary>
        /// Set by StartWorker and read by Submit to choose the job type prefix.
        /// </summary>
        private bool _isClientMode;
        private Guid _runningJobId;
        private CancellationTokenSource _runningCts;

        #region Service

        /// <summary>
        /// Starts the worker. Jobs of this mode still queued from the last session are queued
        /// again; jobs that were running when the application closed are marked stopped.
        /// </summary>
        public void StartServices(bool isClientMode)
        {
            // A job belongs to this mode when its type starts with CLIENT_ exactly when
            // isClientMode is true: in client mode "CLIENT_EXPORTSUU" is picked up and "EXPORTSUU"
            // is not. A null type counts as a server job. Ordering by submission time keeps the
            // old FIFO order.
            foreach (JobCoreModel job in new ReadDbJobs().ReadAllJobs()
                .Where(j => (j.JobType ?? string.Empty).StartsWith(ClientPrefix) == isClientMode)
                .OrderBy(j => j.SubmittedTime))
            {
                if (job.JobStatus == JobStatusField.QUEUED.ToString())
                {
                    // Added without the lock because the worker thread is only created afterwards,
                    // by StartWorker.
                    _queue.Add(job.JobId);
                }
                else if (job.JobStatus == JobStatusField.Processing.ToString() || job.JobStatus == JobStatusField.Stopping.ToString())
                {
                    // A job cut off mid-run cannot resume, so it is closed as stopped and the user
                    // can requeue it with StartJob.
                    SetStatus(job.JobId, JobStatusField.Stopped, "Stopped when the application was closed.", 0);
                }
            }

            StartWorker(isClientMode);
        }

        /// <summary>
        /// Starts the worker for the jobs submitted to this service only; the other jobs of the
        /// database are left as they are.
        /// </summary>
        public void StartWorker(bool isClientMode)
        {
            _isClientMode = isClientMode;
            _stopping = false;
            // Each export and creator raises OncheckConnection to ask whether the connection is
            // up, and it is answered by CheckConnection. StopService removes these same handlers.
            RepositoryController.Commands.ExportLWDPFromXML.OncheckConnection += CheckConnection;
            RepositoryController.Commands.ExportRawDriverPack.OncheckConnection += CheckConnection;
            LinuxIsoCreation.LinuxIsoCreator.OncheckConnection += CheckConnection;
            SuuCreation.SuuCreator.OncheckConnection += CheckConnection;

            _worker = new Thread(ProcessQueue) { IsBackground = true, Name = "JobProcessorService" };
            _worker.Start();
        }

        /// <summary>
        /// Stops the worker; a running job is cancelled and left stopped.
        /// </summary>
        public void StopService()
        {
            // Set before cancelling and signalling, so the worker leaves its loop once the current
            // job returns rather than dequeuing another.
            _stopping = true;
            lock (_sync)
            {
                if (_runningCts != null)
                    _runningCts.Cancel();
            }
            // Wakes a worker waiting on an empty queue so it can see _stopping at once instead of
            // after up to five seconds.
            _signal.Set();
            if (_worker != null)
                _worker.Join(TimeSpan.FromSeconds(30));
            RepositoryController.Commands.ExportLWDPFromXML.OncheckConnection -= CheckConnection;
            RepositoryController.Commands.ExportRawDriverPack.OncheckConnection -= CheckConnection;
            LinuxIsoCreation.LinuxIsoCreator.OncheckConnection -= CheckConnection;
            SuuCreation.SuuCreator.OncheckConnection -= CheckConnection;
        }

        /// <summary>
        /// Queues a stopped job again. False when the job is not stopped.
        /// </summary>
        public bool StartJob(Guid jobId)
        {
            JobCoreModel job = new ReadDbJobs().ReadSingleJob(jobId);
            // Only a Stopped job may be requeued; queued, running, failed or completed jobs return
            // false with nothing changed.
            if (job == null || job.JobStatus != JobStatusField.Stopped.ToString())
                return false;

            // The status is set to QUEUED before enqueueing, because RunJob skips any dequeued job
            // whose status is not QUEUED.
            SetStatus(jobId, JobStatusField.QUEUED, "Queued again by the user.", 0);
            Enqueue(jobId);
            return true;
        }

        /// <summary>
        /// Stops the running job, or takes a queued one off the queue. False for any other job.
        /// </summary>
        public bool StopJob(Guid jobId)
        {
            lock (_sync)
            {
                // For the running job only the Stopping status is written here; RunJob writes
                // Stopped after the command returns and it sees the cancelled token.
                if (_runningJobId == jobId && _runningCts != null)
                {
                    SetStatus(jobId, JobStatusField.Stopping, "Stopping...", 0);
                    _runningCts.Cancel();
                    return true;
                }
                // A job that is neither running nor in the queue, such as a finished one, gets
                // false.
                if (!_queue.Remove(jobId))
                    return false;
            }
            SetStatus(jobId, JobStatusField.Stopped, "Stopped by the user.", 0);
            return true;
        }

        /// <summary>
        /// Removes a job that is not running, with its records.
        /// </summary>
        public bool DeleteJob(Guid jobId)
        {
            lock (_sync)
            {
                // A running job cannot be deleted. Removing it from the queue first means the
                // worker cannot pick it up after its records are deleted.
                if (_runningJobId == jobId)
                    return false;
                _queue.Remove(jobId);
            }
            return new DeleteDbJob().DeleteJob(jobId);
        }

        #endregion

        #region Submissions

        /// <summary>
        /// Downloads a plug-in cab (a download path or a local file) into the save folder, or into
        /// the Payloads folder where the exports look for it when no folder is given.
        /// </summary>
        public void DownloadPluginJob(string pluginFile, int pluginId, string saveFolder)
        {
            // A plug-in file has no file record, so it is keyed by a fresh id.
            var files = new Dictionary<Guid, string> { { Guid.NewGuid(), pluginFile } };
            var param = new Dictionary<string, string> { { "Target", saveFolder }, { "PluginId", pluginId.ToString() } };
            Submit(JobKind.DownloadPlugin, "Plug-in Download", Guid.Empty, null, null, param, files);
        }

        public void SubmitExportRepositoryJob(Guid repositoryId, ExportRepositoryJob job, string outputPath, bool flatten, bool generateReport)
        {
            var param = new Dictionary<string, string>
            {
                { "Target", outputPath }, { "Flatten", flatten.ToString() }, { "Report", generateReport.ToString() }
            };
            // Passes the caller's job id, so the recorded job keeps the id the ExportRepositoryJob
            // already carries.
            Submit(JobKind.ExportRepository, "Export Repository", repositoryId, job.CatalogXml, null, param,
                CatalogFiles(job.CatalogXml, new ReadDBFiles().ReadAllFiles(repositoryId)), job.JobID);
        }

        public void SubmitExportSUUJob(Guid repositoryId, List<IBundle> bundles, string catalogXml, string outputFolder, bool exportToIso)
        {
            var param = new Dictionary<string, string> { { "Target", outputFolder }, { "Iso", exportToIso.ToString() } };
            Submit(JobKind.ExportSUU, exportToIso ? "Export to SUU ISO" : "Export to SUU", repositoryId, catalogXml, null, param,
                CatalogFiles(catalogXml, new ReadDBFiles().ReadAllFiles(repositoryId)));
        }

        public void SubmitDDMJob(Guid repositoryId, List<IBundle> bundles, string catalogXml, string readMe, string outputFolder, string scriptLocation, int customScriptOption)
        {
            var param = new Dictionary<string, string>
            {
                { "Target", outputFolder }, { "Script", scriptLocation }, { "ScriptOption", customScriptOption.ToString() }
            };
            Submit(JobKind.ExportBootableIso, "Export to Bootable ISO", repositoryId, catalogXml, readMe, param,
                CatalogFiles(catalogXml, new ReadDBFiles().ReadAllFiles(repositoryId)));
        }

        public void SubmitLWDPJob(Guid repositoryId, List<IBundle> bundles, string catalogXml, string readMe, string outputFolder, bool force, bool combine)
        {
            var param = new Dictionary<string, string>
            {
                { "Target", outputFolder }, { "Force", force.ToString() }, { "Combine", combine.ToString() }
            };
            Submit(JobKind.ExportLWDP, "Export to Light Weight Deployment Scripts", repositoryId, catalogXml, readMe, param,
                CatalogFiles(catalogXml, new ReadDBFiles().ReadAllFiles(repositoryId)));
        }

        public void SubmitRawDriverJob(Guid repositoryId, List<IBundle> bundles, string catalogXml, string outputFolder)
        {
            var param = new Dictionary<string, string> { { "Target", outputFolder } };
            Submit(JobKind.ExportRawDriverPack, "Export to Raw Driver Pack", repositoryId, catalogXml, null, param,
                CatalogFiles(catalogXml, new ReadDBFiles().ReadAllFiles(repositoryId)));
        }

        public void SubmitComponentDownloadJob(Guid repositoryId, List<IComponent> components, string targetFolder)
        {
            var files = new Dictionary<Guid, string>();
            foreach (IComponent component in components)
            {
                // When two components share an id, the first one's path is kept.
                if (!files.ContainsKey(component.ID))
                    files.Add(component.ID, component.FullPath);
            }
            Submit(JobKind.DownloadComponents, "Component Download", repositoryId, null, null,
                new Dictionary<string, string> { { "Target", targetFolder } }, files);
        }

        public void SubmitSupportFilesDownload(List<string> fileLinks, bool unzip, string targetFolder)
        {
            var param = new Dictionary<string, string> { { "Target", targetFolder }, { "Unzip", unzip.ToString() } };
            Submit(JobKind.DownloadSupportFiles, "Support Files Download", Guid.Empty, null, null, param, LinkFiles(fileLinks));
        }

        /// <summary>
        /// Imports the support-site files into the chosen repositories, or into a new one, and
        /// optionally bundles them per system model and replaces older files. Returns the job's id,
        /// or an empty id when the job could not be recorded.
        /// </summary>
        public Guid SubmitSupportFilesExport(List<Guid> repositoryIds, string newRepositoryName, string newRepositoryDescription,
            List<string> fileLinks, Dictionary<string, List<LatestComponent>> modelFiles, bool createNewBundle, bool replaceFiles)
        {
            // Only selected components are written, and a null link, type or OS becomes an empty
            // attribute. For example, a model "R740" with one selected BIOS file gives <Model
            // Name="R740"><File Link=... Type=... OS=.../></Model>.
            var models = new XElement("Models", modelFiles.Select(model => new XElement("Model",
                new XAttribute("Name", model.Key),
                model.Value.Where(c => c.IsSelected).Select(c => new XElement("File",
                    new XAttribute("Link", c.FileLink ?? string.Empty),
                    new XAttribute("Type", c.FileType ?? string.Empty),
                    new XAttribute("OS", c.FileOSType ?? string.Empty))))));
            var param = new Dictionary<string, string>
            {
                { "RepositoryIds", string.Join(";", repositoryIds) },
                { "NewRepositoryName", newRepositoryName },
                { "NewRepositoryDescription", newRepositoryDescription },
                { "CreateNewBundle", createNewBundle.ToString() },
                { "ReplaceFiles", replaceFiles.ToString() },
                { "Models", models.ToString() }
            };
            // The job record names a repository only when there is exactly one; with none or
            // several it is Guid.Empty, and the parameter above holds the list.
            return Submit(JobKind.ExportSupportFiles, "Support Files Export",
                repositoryIds.Count == 1 ? repositoryIds[0] : Guid.Empty, null, null, param, LinkFiles(fileLinks));
        }

        #endregion

        #region Queue

        private Guid Submit(JobKind kind, string name, Guid repositoryId, string catalogXml, string readMe,
            Dictionary<string, string> param, Dictionary<Guid, string> files, Guid jobId = default(Guid))
        {
            // An empty id means the caller has none of its own, so a new one is made.
            if (jobId == Guid.Empty)
                jobId = Guid.NewGuid();

            var job = new JobCoreModel
            {
                JobId = jobId,
                Repository_Id = repositoryId,
                JobStatus = JobStatusField.QUEUED.ToString(),
                JobStatusId = (int)JobStatusField.QUEUED,
                JobType = (_isClientMode ? ClientPrefix : string.Empty) + kind.ToString().ToUpper(),
                JobTypeId = (int)kind,
                Name = name,
                SubmittedTime = DateTime.Now,
                Summary = "Queued"
            };

            var dbJob = new CreateDbJob();
            // If the job record cannot be created, nothing else is written or queued, and the
            // empty id tells the caller.
            if (!dbJob.CreateJob(job))
            {
                RollingTrace.TraceError("The job could not be added to the Jobs Queue: " + name);
                return Guid.Empty;
            }
            // Null catalog and read-me are stored as empty strings, and the parameters as the XML
            // from WriteParams, which RunJob reads back with ReadParams.
            dbJob.CreateJobParams(jobId, catalogXml ?? string.Empty, WriteParams(param), readMe ?? string.Empty);
            if (files.Count > 0)
                dbJob.CreateJobFiles(jobId, files);
            dbJob.CreateJobLogEntry(jobId, "Job submitted.");

            // Progress 0 is announced before the job is queued, so the job can appear in the UI
            // before the worker may start it.
            SharedUIEvents.UpdateJobStatus(jobId, 0);
            Enqueue(jobId);
            return jobId;
        }

        private void Enqueue(Guid jobId)
        {
            lock (_sync)
            {
                // Keeps each id in the queue at most once; the signal is still set either way.
                if (!_queue.Contains(jobId))
                    _queue.Add(jobId);
            }
            _signal.Set();
        }

        private void ProcessQueue()
        {
            while (!_stopping)
            {
                Guid jobId = Guid.Empty;
                lock (_sync)
                {
                    // Jobs are taken first-in, first-out. The running id and its cancellation
                    // source are set under the same lock as the dequeue, so StopJob and DeleteJob
                    // never see a job that is neither queued nor running.
                    if (_queue.Count > 0)
                    {
                        jobId = _queue[0];
                        _queue.RemoveAt(0);
                        _runningJobId = jobId;
                        _runningCts = new CancellationTokenSource();
                    }
                }

                if (jobId == Guid.Empty)
                {
                    // With nothing queued, the worker sleeps until Enqueue or StopService signals
                    // or five seconds pass, then checks _stopping again.
                    _signal.WaitOne(TimeSpan.FromSeconds(5));
                    continue;
                }

                try
                {
                    RunJob(jobId, _runningCts.Token);
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Exception running job " + jobId + ": " + ex.Message);
                    // Any exception from RunJob ends that job as FAILED at 100 percent, and the
                    // loop goes on with the next job.
                    SetStatus(jobId, JobStatusField.FAILED, ex.Message, 100);
                }
                finally
                {
                    lock (_sync)
                    {
                        // Cleared under the lock so that a later StopJob for this id no longer
                        // tries to cancel it, and DeleteJob can now remove it.
                        _runningJobId = Guid.Empty;
                        _runningCts.Dispose();
                        _runningCts = null;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the job's inputs back from the database, runs it and records the outcome. The
        /// progress text and value are written once a second while it runs.
        /// </summary>
        private void RunJob(Guid jobId, CancellationToken token)
        {
            var reader = new ReadDbJobs();
            JobCoreModel job = reader.ReadSingleJob(jobId);
            // A job deleted, stopped or otherwise changed after being queued is skipped without
            // touching its status.
            if (job == null || job.JobStatus != JobStatusField.QUEUED.ToString())
                return;

            var work = new JobWork
            {
                JobId = jobId,
                Kind = (JobKind)job.JobTypeId,
                RepositoryId = job.Repository_Id,
                CatalogXml = reader.ReadJobCatalog(jobId),
                ReadMe = reader.ReadJobReadMe(jobId),
                Params = ReadParams(reader.ReadJobParams(jobId)),
                Files = reader.ReadJobFiles(jobId),
                Token = token
            };

            var dbJob = new CreateDbJob();
            // Only the fields set here are meant to change: status, start time and summary.
            dbJob.UpdateJobStatus(new JobCoreModel
            {
                JobId = jobId,
                JobStatus = JobStatusField.Processing.ToString(),
                JobStatusId = (int)JobStatusField.Processing,
                StartTime = DateTime.Now,
                Summary = "Processing"
            });
            dbJob.CreateJobLogEntry(jobId, "Job started.");
            SharedUIEvents.UpdateJobStatus(jobId, 0);

            string lastText = null;
            // Ticks every second, starting after one second. lastText starts as null, so the first
            // tick writes the summary even while RollingText is still empty; after that, the
            // summary is written only when the text changes, but progress is announced on every
            // tick. Disposing the timer when Run returns ends the updates.
            using (new Timer(o =>
            {
                if (work.RollingText != lastText)
                {
                    lastText = work.RollingText;
                    dbJob.UpdateJobStatus(new JobCoreModel { JobId = jobId, Summary = lastText });
                }
                SharedUIEvents.UpdateJobStatus(jobId, work.Progress);
            }, null, 1000, 1000))
            {
                work.Succeeded = Run(work);
            }

            // Checked before the result, so a cancelled job is recorded as Stopped even when Run
            // returned true.
            if (token.IsCancellationRequested)
            {
                SetStatus(jobId, JobStatusField.Stopped, "Stopped by the user.", 0);
                return;
            }

            if (!work.Succeeded)
            {
                string error = string.IsNullOrEmpty(work.Error) ? "The job failed." : work.Error;
                // A failure stores task result code 1 with the error; a success below stores code
                // 0.
                dbJob.CreateJobTaskResult(jobId, 1, error);
                SetStatus(jobId, JobStatusField.FAILED, error, 100);
                return;
            }

            string summary = string.IsNullOrEmpty(work.Result) ? "Completed successfully." : work.Result;
            dbJob.CreateJobTaskResult(jobId, 0, summary);
            // Any certificate warning holds the job at PENDINGCONFIRMATION instead of COMPLETED;
            // the automatic search counts both as success.
            if (work.CertWarnings.Count > 0)
            {
                // The second task result is the certificate text the job details show. The job's
                // files point at the copies it wrote, which a rejection deletes.
                dbJob.CreateJobTaskResult(jobId, 0, string.Join("\n\n", work.CertWarnings.Values));
                foreach (KeyValuePair<Guid, string> output in work.Outputs)
                    dbJob.UpdateJobFile(jobId, output.Key, output.Value);
                SetStatus(jobId, JobStatusField.PENDINGCONFIRMATION, "Completed with file certificate warnings. Review them in the job details.", 100);
                return;
            }
            SetStatus(jobId, JobStatusField.COMPLETED, summary, 100);
        }

        private static void SetStatus(Guid jobId, JobStatusField status, string summary, int progress)
        {
            var dbJob = new CreateDbJob();
            var job = new JobCoreModel
            {
                JobId = jobId,
                JobStatus = status.ToString(),
                JobStatusId = (int)status,
                Summary = summary
            };
            // QUEUED and Stopping are not end states, so only the others stamp an end time.
            if (status != JobStatusField.QUEUED && status != JobStatusField.Stopping)
                job.EndTime = DateTime.Now;
            dbJob.UpdateJobStatus(job);
            // The summary also becomes the job's log entry, so each status change is logged.
            dbJob.CreateJobLogEntry(jobId, summary);
            SharedUIEvents.UpdateJobStatus(jobId, progress);
        }

        private static bool CheckConnection()
        {
            string message = string.Empty;
            // The message is filled only for the log; callers get just true or false.
            bool connected = RepositoryManager.Utilities.Utility.CheckConnection(ref message);
            if (!connected)
                RollingTrace.TraceError("Job connection check failed: " + message);
            return connected;
        }

        #endregion

        #region Job inputs

        private static string WriteParams(Dictionary<string, string> param)
        {
            // For example, {Target = C:\out, Flatten = True} becomes <Params><Param
            // Name="Target">C:\out</Param><Param Name="Flatten">True</Param></Params>. A null
            // value is written as empty text, so it reads back as an empty string.
            return new XElement("Params", param.Select(p => new XElement("Param", new XAttribute("Name", p.Key), p.Value ?? string.Empty))).ToString();
        }

        private static Dictionary<string, string> ReadParams(string param)
        {
            if (string.IsNullOrEmpty(param))
                return new Dictionary<string, string>();
            // Keys come from the Name attributes WriteParams wrote, which are unique because they
            // came from dictionary keys.
            return XElement.Parse(param).Elements("Param").ToDictionary(p => (string)p.Attribute("Name"), p => p.Value);
        }

        /// <summary>
        /// A download link has no file record, so each gets an id of its own.
        /// </summary>
        private static Dictionary<Guid, string> LinkFiles(IEnumerable<string> links)
        {
            // Duplicate links are dropped first, so ["a", "a", "b"] gives two entries rather than
            // the same link fetched twice under two ids.
            return links.Distinct().ToDictionary(link => Guid.NewGuid(), link => link);
        }

        #endregion
    }
}
