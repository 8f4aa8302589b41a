using System;
using System.Linq;

namespace Interfaces.Applications.Objects
{
    /// <summary>
    /// Enum to inform to user of the type of response they recieved from the
    /// mothership.
    /// </summary>
    public enum eStatus
    {
        /// <summary>
        /// Only SUCCESS means the operation fully completed; callers that treat any other value as
        /// failure will also treat WARNING as failure.
        /// </summary>
        SUCCESS, 
        ERROR,
        WARNING,
        EXECUTION_EXCEPTION,
        COMMAND_UNAVAILABLE,
        /// <summary>
        /// Cancelled by the user; None is a running command's status before it has a result.
        /// </summary>
        Cancelled,
        None,
        // The names the commands, receivers and callers use for the states above.
        Success = SUCCESS, Successful = SUCCESS, Ok = SUCCESS, OK = SUCCESS, No_Error = SUCCESS, ewsSucceeded = SUCCESS,
        Error = ERROR, Failure = ERROR, FAILURE = ERROR, Failed = ERROR, FAILED = ERROR, ewsDownloadFailed = ERROR,
        InvalidParameter = EXECUTION_EXCEPTION, GeneralInternalFailure = COMMAND_UNAVAILABLE, CANCELLED = Cancelled
    }

    /// <summary>
    /// Result of every controller call; Message carries the detail text for any state that is not
    /// SUCCESS.
    /// </summary>
    public interface IStatus
    {
        eStatus Status { get; }
        string Message { get; }
    }
}
