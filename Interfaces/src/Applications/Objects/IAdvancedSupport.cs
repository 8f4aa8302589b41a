namespace Interfaces.Applications.Objects
{
    /// <summary>
    /// Shared progress and cancel state; Completed and Total are longs so that byte counts larger
    /// than an int can hold are supported.
    /// </summary>
    public interface IAdvancedSupport
    {
        /// <summary>
        /// Whether processing should be cancelled after encountering a potentially recoverable error.
        /// </summary>
        bool ShouldCancel { get; set; }

        /// <summary>
        /// Amount of work completed so far.
        /// </summary>
        long Completed { get; set; }

        /// <summary>
        /// Integer to compare with the percent box - Example: 'Downloaded 5MB of 25 MB.'
        /// </summary>
        long Total { get; set; }

        /// <summary>
        /// Message in the text box - 'Downloading...', or 'Download interupted by user.'
        /// </summary>
        string Message { get; set; }

    }
}
