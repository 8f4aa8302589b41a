/*
 * Backs a job list screen. The constructor fills an observable collection of job view models from
 * the database, keeping only client job types in client mode and only non-client types otherwise,
 * and builds a sorted collection view on the UI scheduler. Static shared UI events then add or
 * refresh jobs as their status or repository changes. Each collection or selection change
 * re-raises the change notices for the counts and commands, so bindings fetch new command objects
 * and re-evaluate whether they can run. Loading and status updates lock the same collection, and
 * OnDispose detaches every handler the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Torritix.LORMETO.UI.Core;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using ControlLibrary.Controls.Dialog;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDatabase.Create;
using Torritix.LORMETO.UI.View;
using System.Windows;
using RMDataServiceLibrary.RMDataStructure;
using JobManager.Interfaces;

namespace Torritix.LORMETO.UI.ViewModel
{
    public class AllJobsViewModel : WorkspaceViewModel
    {
        public AllJobsViewModel()
        {
            Jobs = new ObservableCollection<JobViewModel>();
            // The handler is attached before LoadData runs, so every job added during loading also
            // gets its PropertyChanged subscription.
            Jobs.CollectionChanged += OnCollectionChanged;
            RegisterSharedEvents();

            // The default view is created through the UI scheduler so that the view and its sort
            // are set up on the UI thread rather than on whichever thread runs the constructor.
            Task.Factory.StartNew(() =>
            {
                //creating a filter to read only interested Job objects
                AllJobsView = CollectionViewSource.GetDefaultView(Jobs);
                // Newest jobs appear first; the sort names the property as a string, so renaming
                // SubmittedDate on JobViewModel silently leaves the list unsorted.
                AllJobsView.SortDescriptions.Add(new SortDescription("SubmittedDate", ListSortDirection.Descending));
                AllJobsView.Filter = item =>
                    {
                        return true;
                    };
            }, System.Threading.CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler);

            LoadData();
        }

        private void OnJobViewModelPropertyChanged(
           object sender, PropertyChangedEventArgs e)
        {
            // Only selection and deletion changes matter here, because the command CanExecute
            // checks and AllSelected depend on them; other property changes are ignored.
            if (e.PropertyName == "IsSelected" || e.PropertyName == "IsDeleted")
            {
                RaisePropertyChanges();
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Subscriptions are kept in step with membership: added jobs are hooked and removed
            // jobs unhooked, so a removed view model no longer triggers refreshes.
            if (e.NewItems != null && e.NewItems.Count != 0)
                foreach (JobViewModel viewModel in e.NewItems)
                    viewModel.PropertyChanged += OnJobViewModelPropertyChanged;

            if (e.OldItems != null && e.OldItems.Count != 0)
                foreach (JobViewModel viewModel in e.OldItems)
                    viewModel.PropertyChanged -= OnJobViewModelPropertyChanged;

            RaisePropertyChanges();
        }
    
        /// <summary>
        /// Each command getter returns a new RelayCommand, so raising a change for a command name
        /// makes bound controls fetch a fresh command and query its CanExecute again; the counts
        /// and flags are computed on read and need the same notice.
        /// </summary>
        private void RaisePropertyChanges()
        {
            //raise property chnaged events for controls update
            OnPropertyChanged("StopJobCommand");
            OnPropertyChanged("StartJobCommand");
            OnPropertyChanged("DeleteJobCommand");
            OnPropertyChanged("JobDetailsCommand");
            OnPropertyChanged("QueuedJobCount");
            OnPropertyChanged("CompletedJobCount");
            OnPropertyChanged("ConfirmationJobCount");
            OnPropertyChanged("IsPendingJobAvailable");
            OnPropertyChanged("AllSelected");
            OnPropertyChanged("IsEmpty");
        }

        public ObservableCollection<JobViewModel> Jobs { get; private set; }
        public ICollectionView AllJobsView { get; private set; }

        public JobViewModel SelectedJob { get; set; }

        public int QueuedJobCount
        {
            get
            {
                // Status is kept as a string, so each count compares against the enum member's
                // name, for example "QUEUED".
                return Jobs.Count(j => j.Status == JobStatusField.QUEUED.ToString());
            }
        }

        public int CompletedJobCount
        {
            get
            {
                // Failed jobs count as completed here, so three COMPLETED jobs and one FAILED job
                // give a count of 4.
                return Jobs.Count(j => j.Status == JobStatusField.COMPLETED.ToString()
                                    || j.Status == JobStatusField.FAILED.ToString());
            }
        }

        public int ConfirmationJobCount
        {
            get
            {
                return Jobs.Count(j => j.Status == JobStatusField.PENDINGCONFIRMATION.ToString());
            }
        }

        public bool IsPendingJobAvailable
        {
            get
            {
                return ConfirmationJobCount > 0;
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Returns false when Jobs is null, so an unset collection is not shown as empty.
                return (Jobs != null && Jobs.Count == 0);
            }
        }
        /// <summary>
        /// This routine loads all the Job from the database and prepare the One to One model
        /// </summary>
        private void LoadData()
        {
            // Shares its lock with the status-update handler, so a job arriving through a shared
            // event cannot be added between the duplicate check and the Add below.
            lock (Jobs)
            {
                ReadDbJobs dbJobReader = new ReadDbJobs();
                List<JobCoreModel> allJobs = dbJobReader.ReadAllJobs();
                foreach (JobCoreModel dbjob in allJobs)
                {
                    //prepare Job Model including Dependency Object and link 
                    JobViewModel jobObj = new JobViewModel(dbjob);

                    //Demoting Jobs which are related to ClientMode or Server Mode
                    if (RepositoryManager.Utilities.Utility.RMMode.ToLower() == "client")
                    {
                        // The match ignores case, so a type such as "ClientSync" counts as a
                        // client job; in client mode only these are shown, and the else branch
                        // shows only the rest.
                        if (dbjob.JobType.ToUpper().StartsWith("CLIENT"))
                        {
                            //bind Job Model with Collection for UI update
                            JobViewModel Job = Jobs.Where(job => job.JobID == dbjob.JobId).FirstOrDefault();
                            // Skips a job already in the list, for example one added by a status
                            // event before loading reached it, so each JobID appears once.
                            if (Job == null)
                            {
                                Jobs.Add(jobObj);
                            }
                        }
                    }
                    else
                    {
                        if (!dbjob.JobType.ToUpper().StartsWith("CLIENT"))
                        {
                            //bind Job Model with Collection for UI update
                            JobViewModel Job = Jobs.Where(job => job.JobID == dbjob.JobId).FirstOrDefault();
                            if (Job == null)
                            {
                                Jobs.Add(jobObj);
                            }
                        }
                    }
                }
                //Fire the event to update the comutting selected state in ones of Job model gets loaded into the collection
                OnPropertyChanged("AllSelected");
            }
        }
        /// <summary>
        /// This routine registers for all the Single Firing Events that happen in the UI to refresh various Job
        /// </summary>
        private void RegisterSharedEvents()
        {
            // Refresh the UI when a job status changed at DB layer
            SharedUIEvents.OnJobUpdate += new SharedUIEvents.MyJobDelegate(
                SharedEvents_JobStatusUpdate);
            // Refresh the UI when a job status changed at DB layer
            SharedUIEvents.OnJobPropUpdate += new SharedUIEvents.MyJobDelegate2(
                SharedEvents_JobPropUpdate);
        }
        /// <summary>
        /// This routine removes the Single Firing Events that happen in the UI to refresh various Job
        /// </summary>
        private void UnRegisterSharedEvents()
        {
            // Refresh the UI when a job status changed at DB layer
            SharedUIEvents.OnJobUpdate -= new SharedUIEvents.MyJobDelegate(
                SharedEvents_JobStatusUpdate);
            // Refresh the UI when a job status changed at DB layer
            SharedUIEvents.OnJobPropUpdate -= new SharedUIEvents.MyJobDelegate2(
                SharedEvents_JobPropUpdate);
        }
        /// <summary>
        /// This routine refresh the UI when a job status changed at DB layer
        /// </summary>
        private void SharedEvents_JobStatusUpdate(System.Guid jobid, int progressValue)
        {
            // The database read runs on the thread that raised the event; only the collection
            // change is moved to the UI scheduler below.
            ReadDbJobs rjob = new ReadDbJobs();
            JobCoreModel newjob = rjob.ReadSingleJob(jobid);
            if (newjob != null)
            {
                Task.Factory.StartNew(() =>
                {
                    lock (Jobs)
                    {
                        JobViewModel jobObj = Jobs.Where(job => job.JobID == jobid).FirstOrDefault();
                        // A job not yet in the list is added whole; its Add raises
                        // CollectionChanged, which already calls RaisePropertyChanges, so only the
                        // update branch calls it directly.
                        if (jobObj == null)
                        {
                            var viewmodel = new JobViewModel(newjob);
                            Jobs.Add(viewmodel);
                        }
                        else
                        {
                            jobObj.Summary = newjob.Summary;
                            jobObj.StartDate = newjob.StartTime;
                            jobObj.EndDate = newjob.EndTime;
                            jobObj.Status = newjob.JobStatus;
                            // A stopped job has its progress reset to 0 whatever value the event
                            // carried; every other status takes progressValue as given.
                            if(newjob.JobStatus == "Stopped")
                            {
                                jobObj.Progress = 0;
                            }
                            else
                            {
                                jobObj.Progress = progressValue;
                            }
                            RaisePropertyChanges();
                        }
                    }
                }, System.Threading.CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler);
            }
        }
        /// <summary>
        /// This routine set the Repository Name to UI where ever Job is linked to Repository
        /// </summary>
        private void SharedEvents_JobPropUpdate(System.Guid jobid, string repoName)
        {
            ReadDbJobs rjob = new ReadDbJobs();
            JobCoreModel newjob = rjob.ReadSingleJob(jobid);
            if (newjob != null)
            {
                // The job is read from the database only to confirm that it still exists; the
                // repository name itself comes from the event argument.
                JobViewModel jobObj = Jobs.Where(job => job.JobID == jobid).FirstOrDefault();
                if (jobObj != null)
                {
                    jobObj.RepositoryName = repoName;
                }
            }
        }

        /// <summary>
        /// The shared events are static, so without this removal they would keep this view model
        /// alive and keep calling its handlers after disposal; removing a new delegate works
        /// because delegates with the same target and method compare equal.
        /// </summary>
        protected override void OnDispose()
        {
            Jobs.CollectionChanged -= OnCollectionChanged;
            UnRegisterSharedEvents();
        }

        #region User Interactions
        /// <summary>
        /// This command delete the Selected Job if permition granted by User
        /// </summary>
        public ICommand DeleteJobCommand
        {
            get
            {
                // CanExecute is true when at least one job is selected and not already deleted.
                return new RelayCommand(
                param =>
                {
                    if ((Torritix_MessageBox.Show("Are you sure you want to permanently remove the selected Job(s)?",
                        "Remove Jobs", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK))
                    {
                        // The selection is copied to a list before the dialog opens, so the
                        // deletion works on a fixed set even if selections change meanwhile.
                        List<JobViewModel> selectedJobs = Jobs.Where(r => r.IsSelected && !r.IsDeleted).ToList();
                        DeleteJobsViewModel deleteVm = new DeleteJobsViewModel(selectedJobs,Jobs);
                        deleteVm.IsCancelable = false;
                        ProgressDialog dialogBox = new ProgressDialog();

                        // The handler is declared as null first so that its own body can refer to
                        // it and unsubscribe itself when the delete view model asks to close.
                        EventHandler handler = null;

                        handler = delegate
                        {
                            deleteVm.RequestClose -= handler;
                            dialogBox.Close();
                        };

                        deleteVm.RequestClose += handler;
                        dialogBox.DataContext = deleteVm;
                        // ShowDialog blocks until the handler closes the dialog, so the result
                        // checks below see the finished deletion.
                        dialogBox.ShowDialog();

                        // A failure takes precedence: the warning about jobs skipped in Processing
                        // or Stopping state is shown only when every attempted deletion succeeded.
                        if (!deleteVm.AllDeleted)
                            Torritix_MessageBox.Show("Some jobs failed to remove.\nRefer to logs for more details",
                            "Remove Jobs", MessageBoxButton.OK, MessageBoxImage.Warning);
                        else if (deleteVm.JobDeletionWarnings)
                        {
                            Torritix_MessageBox.Show("Some jobs were not removed.\nReason: Jobs were either in Processing or Stopping state",
                            "Remove Jobs", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        RaisePropertyChanges();
                    }
                }
                , param => Jobs.Where(r => r.IsSelected && !r.IsDeleted).Count() > 0);
            }
        }

        /// <summary>
        /// This command stops the Selected Job which is already stated for processing
        /// </summary>
        public ICommand StopJobCommand
        {
            get
            {
                return new RelayCommand(
                param =>
                {

                    // Acts on the first selected, not-deleted job; CanExecute already requires
                    // exactly one selected job whose status is "Processing", checked here again
                    // because Execute can be called directly.
                    JobViewModel selectedJob = Jobs.Where(r => r.IsSelected && !r.IsDeleted).FirstOrDefault();
                    if (selectedJob != null)
                    {
                        if (selectedJob.Status != "Processing")
                        {
                            Torritix_MessageBox.Show("Only jobs that are being processed can be stopped.",
                            "Job Stop Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                        // The job service returns false when the stop fails, which is reported to
                        // the user.
                        if (!ApplicationLoader.JobService.StopJob(selectedJob.JobID))
                        {
                            Torritix_MessageBox.Show("Error stopping job",
                            "Job Stop Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }

                        selectedJob.Stopped = true;
                    }

                },
                param => Jobs.Where(r => r.IsSelected).Count() == 1 && Jobs.Where(r => r.IsSelected).FirstOrDefault().Status == "Processing");
            }
        }

        /// <summary>
        /// This command start the Job which are yet to proceed
        /// </summary>
        public ICommand StartJobCommand
        {
            get
            {
                return new RelayCommand(
                param =>
                {
                    // Like the stop command, this acts on the first selected, not-deleted job and
                    // is enabled only when exactly one job is selected and its status is
                    // "Stopped".
                    JobViewModel selectedJob = Jobs.Where(r => r.IsSelected && !r.IsDeleted).FirstOrDefault();
                    if (selectedJob != null)
                    {
                        if (selectedJob.Status != "Stopped")
                        {
                            Torritix_MessageBox.Show("Only jobs that are stopped can be started.",
                            "Job Start Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                        // Stopped is cleared before the service call, so the flag is already false
                        // when StartJob runs.
                        selectedJob.Stopped = false;
                        if (!ApplicationLoader.JobService.StartJob(selectedJob.JobID))
                        {
                            Torritix_MessageBox.Show("Error starting job",
                            "Job Start Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }

                },
                param => Jobs.Where(r => r.IsSelected).Count() == 1 && Jobs.Where(r => r.IsSelected).FirstOrDefault().Status == "Stopped");
            }
        }

        /// <summary>
        /// This command gives the Details for a Particular Job
        /// </summary>
        public ICommand JobDetailsCommand
        {
            get
            {
                return new RelayCommand(
                param =>
                {
                    // CanExecute counts selected jobs including deleted ones, so this lookup can
                    // still come back empty and is checked before use.
                    JobViewModel selectedJob = Jobs.Where(r => r.IsSelected && !r.IsDeleted).FirstOrDefault();
                    if (selectedJob != null)
                        JobDetails(selectedJob);
                },
                param => Jobs.Where(r => r.IsSelected).Count() == 1);
            }
        }
        /// <summary>
        /// This routine prepares details window to get the information about the Job if user triggers the Double Click
        /// </summary>
        public void ShowJobDetailDblClick()
        {
            // Uses the bound SelectedJob rather than the IsSelected flags the commands use, so a
            // double click opens the row under the cursor.
            if (SelectedJob != null)
                JobDetails(SelectedJob);
            
        }

        private void JobDetails(JobViewModel jobForDetails)
        {
            ReadDbJobs rjob = new ReadDbJobs();
            List<string> jobLogs = rjob.ReadJobDBLogs(jobForDetails.JobID);
            List<string> jobResult = rjob.ReadJobTaskResults(jobForDetails.JobID);

            ReadDbRepository rrepository = new ReadDbRepository();
            RepositoryCoreModel repository = rrepository.ReadSingleRepository(jobForDetails.RepositoryID);
            // A missing repository gives an empty name, which also selects the report format
            // without a Repository line below.
            string repositoryName = repository != null ? repository.RepoHeader.Name : string.Empty;

             DialogBox dialogBox = new DialogBox();
             dialogBox.Title = "Job Execution Details";
             dialogBox.EnableDoNotShowThisAgain = false;
             dialogBox.IconType = IconType.Information;
             dialogBox.ResizeMode = ResizeMode.NoResize;
             dialogBox.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
             dialogBox.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
             JobDetails detailsView = new JobDetails();
             detailsView.JobDetailsVM.Job_ID = jobForDetails.JobID;
             detailsView.JobDetailsVM.JobName = jobForDetails.Name;
             detailsView.JobDetailsVM.RepositoryName = repositoryName;
             detailsView.JobDetailsVM.StatusText = jobForDetails.Status;

            if (string.IsNullOrEmpty(repositoryName))
             {
                detailsView.JobDetailsVM.ReportText = 
                    string.Format("Job Name: {0}\nJob Status: {1}\n\nJob Result: \n", jobForDetails.Name, jobForDetails.Status);
            }
             else
             {
                detailsView.JobDetailsVM.ReportText =
                    string.Format("Job Name: {0}\nRepository: {1}\nJob Status: {2}\n\nJob Result: \n", jobForDetails.Name, repositoryName, jobForDetails.Status);
             }
             if (jobResult != null && jobResult.Count > 0)
             {
                // Only the third semicolon-separated field of the first result is appended; for
                // "a;b;Done" the report gains "Done", and a result with fewer than three fields
                // adds nothing.
                detailsView.JobDetailsVM.ReportText += jobResult[0].Split(';').Count() < 3 ? string.Empty :
                    jobResult[0].Split(';')[2];

                 if (jobResult.Count > 1)
                 {
                     // A second result line, when present, is shown as the certificate text.
                     detailsView.JobDetailsVM.CertText = jobResult[1];
                 }

                // Confirmation is enabled only for jobs waiting for confirmation, and only when
                // results exist; with no results EnableConfirmation is left at its default.
                if (jobForDetails.Status == JobStatusField.PENDINGCONFIRMATION.ToString())
                {
                    detailsView.JobDetailsVM.EnableConfirmation = true;
                }
                else
                {
                    detailsView.JobDetailsVM.EnableConfirmation = false;
                }
             }
                 
             // Each log entry ends with a newline, so two entries "x" and "y" give "x\ny\n".
             string jobLog = string.Empty;
             foreach (var log in jobLogs)
             {
                jobLog += log + "\n";
             }

             detailsView.JobDetailsVM.JobLog = jobLog;
             dialogBox.MainContent = detailsView;
             dialogBox.ShowDialog();

             // Only a dialog that was not cancelled writes back, using the status text and status
             // chosen in the details view.
             if (!detailsView.Cancelled)
             {
               UpdateJobStatus(jobForDetails.JobID, detailsView.StatusText,
                                detailsView.Status);
             }
        }

        /// <summary>
        /// This routine updates the Job Status in database and raise the event for UI update
        /// </summary>
        private void UpdateJobStatus(System.Guid JobID, string statusText, JobStatusField jobStatusField)
        {
            //create dummy job core model
            CreateDbJob cJob = new CreateDbJob();
            // The model carries only the id, summary and status fields; the database update is
            // given just these values.
            JobCoreModel job = new JobCoreModel();
            job.JobId = JobID;
            job.Summary = statusText;
            // The status name, for example "PENDINGCONFIRMATION", matches the ToString comparisons
            // used by the counts, so the new status is counted correctly.
            job.JobStatus = Enum.GetName(typeof(JobStatusField), jobStatusField);
            job.JobStatusId = (int)jobStatusField;
            // The database is updated before the shared signal, so a listener that re-reads the
            // job, as SharedEvents_JobStatusUpdate does, sees the new status.
            cJob.UpdateJobStatus(job);

            //send the signal
            SharedUIEvents.UpdateJobStatus(JobID, 100);
            // The status text is also written to the job's log, so it appears in the log list the
            // next time the details window is opened.
            cJob.CreateJobLogEntry(JobID, statusText);
        }

        public bool AllSelected
        {
            get
            {
                // Reads through the collection view rather than Jobs, so selection state is judged
                // over the items the view exposes; an empty view reports false rather than the
                // true that All gives for no items.
                var jobRecords = AllJobsView.OfType<JobViewModel>().ToList();
                if (jobRecords.Count > 0)
                {
                    return jobRecords.All(r => r.IsSelected);
                }
                return false;
            }
            set
            {
                // Sets each job in the view; each IsSelected change a job reports reaches
                // OnJobViewModelPropertyChanged, which re-raises the command and count notices.
                var jobRecords = AllJobsView.OfType<JobViewModel>().ToList();
                foreach (var item in jobRecords)
                {
                    item.IsSelected = value;
                }
                OnPropertyChanged("AllSelected");
            }
        }
        #endregion
    }
}
