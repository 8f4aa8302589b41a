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
        COMMAND_UNAVAILABLE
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
