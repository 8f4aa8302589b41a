using Interfaces.Applications.Objects;

namespace RepositoryController.Objects
{
    /// <summary>
    /// Progress of a running command: Success with step counts and a message while it runs, or the
    /// failed status it ended with.
    /// </summary>
    public class Progress : IProgress
    {
        public Progress()
        {
            Status = eStatus.Success;
            Message = string.Empty;
            ActivateCancel = true;
        }

        /// <summary>
        /// Carries the status and message of a finished command, with no steps.
        /// </summary>
        public Progress(IStatus status) : this()
        {
            Status = status.Status;
            Message = status.Message;
        }

        public eStatus Status { get; set; }
        public string Message { get; set; }
        public long Completed { get; set; }
        public long Total { get; set; }
        public bool ActivateAltAction { get; set; }
        public bool ActivateCancel { get; set; }
        public bool ChangeCancelText { get; set; }
        public bool ThreadAlive { get; set; }
    }
}
