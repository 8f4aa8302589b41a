/*
 * Holds one job's identity, timing, status and progress for display, copied from a JobCoreModel
 * when it is built. The identifying values are fixed after construction. Status, summary, dates,
 * progress, the stopped flag and the repository name raise change notifications when they are set
 * later. The constructor also reads the job's repository from the database to show its name.
 */
using System;
using Torritix.LORMETO.UI.Core;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// One row of the jobs queue, filled from the job's database record and updated as the job
    /// service reports on it.
    /// </summary>
    public class JobViewModel : WorkspaceViewModel
    {
        private string _status;
        private string _summary;
        private DateTime _startDate;
        private DateTime _endDate;
        /// <summary>
        /// Progress is not taken from the record, so it starts at 0 until it is set.
        /// </summary>
        private int _progress;
        private bool _stopped;
        private string _repositoryName;

        public JobViewModel(JobCoreModel job)
        {
            // A null job throws at once, before any field is filled.
            if (job == null) { throw new ArgumentNullException("job"); }

            // The job id serves both as JobID and as the workspace's InternalId.
            JobID = job.JobId;
            InternalId = job.JobId;
            RepositoryID = job.Repository_Id;
            Name = job.Name;
            DisplayName = job.Name;
            JobType = job.JobType;
            SubmittedDate = job.SubmittedTime;
            _status = job.JobStatus;
            _summary = job.Summary;
            _startDate = job.StartTime;
            _endDate = job.EndTime;
            // Stopped starts true only when the recorded status is exactly "Stopped"; the
            // comparison is case-sensitive.
            _stopped = job.JobStatus == "Stopped";

            // A job with an empty repository id skips the database read and leaves RepositoryName
            // null, while a repository id that is not found gives an empty name instead.
            if (RepositoryID != Guid.Empty)
            {
                // This is a synchronous database read for each job built, so creating many rows
                // costs one query per row.
                RepositoryCoreModel repository = new ReadDbRepository().ReadSingleRepository(RepositoryID);
                _repositoryName = repository != null ? repository.RepoHeader.Name : string.Empty;
            }
        }

        public Guid JobID { get; private set; }
        public Guid RepositoryID { get; private set; }
        public string Name { get; private set; }
        public string JobType { get; private set; }
        public DateTime SubmittedDate { get; private set; }

        public string RepositoryName
        {
            get { return _repositoryName; }
            set { _repositoryName = value; OnPropertyChanged("RepositoryName"); }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged("Status"); }
        }

        public string Summary
        {
            get { return _summary; }
            set { _summary = value; OnPropertyChanged("Summary"); }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; OnPropertyChanged("StartDate"); }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; OnPropertyChanged("EndDate"); }
        }

        public int Progress
        {
            get { return _progress; }
            set { _progress = value; OnPropertyChanged("Progress"); }
        }

        /// <summary>
        /// Set when the user stopped the job, cleared when it is started again.
        /// </summary>
        public bool Stopped
        {
            get { return _stopped; }
            set { _stopped = value; OnPropertyChanged("Stopped"); }
        }
    }
}
