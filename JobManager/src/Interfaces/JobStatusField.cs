namespace JobManager.Interfaces
{
    /// <summary>
    /// Status of a queued job. The name is stored as the job's status text and the value as its
    /// status id, so the names are the texts the job views compare with.
    /// </summary>
    public enum JobStatusField
    {
        QUEUED,
        Processing,
        Stopping,
        Stopped,
        COMPLETED,
        FAILED,
        /// <summary>
        /// Finished with file certificate warnings the user has to accept or reject.
        /// </summary>
        PENDINGCONFIRMATION,
        /// <summary>
        /// Set from the job details after the certificate warnings were accepted.
        /// </summary>
        Success,
        /// <summary>
        /// Set from the job details after the certificate warnings were rejected.
        /// </summary>
        Failed
    }
}
