using System;
using Torritix.LORMETO.UI.Core;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// What the job details dialog shows: the report, the log and, for a job that waits for
    /// confirmation, the file certificate warnings.
    /// </summary>
    public class JobDetailsViewModel : ViewModelBase
    {
        private string _reportText = string.Empty;
        private string _jobLog = string.Empty;
        private bool _enableConfirmation;

        public Guid Job_ID { get; set; }
        public string JobName { get; set; }
        public string RepositoryName { get; set; }
        public string StatusText { get; set; }
        public string CertText { get; set; }

        public string ReportText
        {
            get { return _reportText; }
            set { _reportText = value; OnPropertyChanged("ReportText"); }
        }

        public string JobLog
        {
            get { return _jobLog; }
            set { _jobLog = value; OnPropertyChanged("JobLog"); }
        }

        public bool EnableConfirmation
        {
            get { return _enableConfirmation; }
            set { _enableConfirmation = value; OnPropertyChanged("EnableConfirmation"); }
        }
    }
}
