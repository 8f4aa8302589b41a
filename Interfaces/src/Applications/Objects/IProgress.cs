namespace Interfaces.Applications.Objects
{
    /// <summary>
    /// Interface to hold progress information about a thread object that is resident in the console.
    /// </summary>
    public interface IProgress : IStatus
    {
        /// <summary>
        /// Completed over Total gives the fraction done; for example 5 of 25 is 20 percent. A Total
        /// of 0 must be guarded before dividing.
        /// </summary>
        long Completed { get; }
        long Total { get; }
        bool ActivateAltAction { get; }
        bool ActivateCancel { get; }
        bool ChangeCancelText { get; }
        /// <summary>
        /// While this is true the command is still running, so the other values here can still
        /// change.
        /// </summary>
        bool ThreadAlive { get; }
    }
}
