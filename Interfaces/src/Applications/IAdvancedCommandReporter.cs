using System;
using Interfaces.Applications.Objects;

namespace Interfaces.Applications
{
    /// <summary>
    /// Implemented by the caller and checked by a running command between steps, so a cancel or
    /// alternate action is noticed only when the command next asks.
    /// </summary>
    public interface IAdvancedCommandReporter
    {

        /// <summary>
        /// Returns true if the user has cancelled execution of the current AdvancedCommand.
        /// </summary>
        /// <returns></returns>
        bool ShouldCancel();

        /// <summary>
        /// IProgress object that holds the progress of the AdvanceCommand being executed.
        /// </summary>
        IProgress CurrentProgress { get; set; }

        /// <summary>
        /// Represents how often the Controller Object should update the progress, effectively the number of CommandReporter updts before
        /// reporting progress.
        /// </summary>
        int ProgressRate { get; set; }

        /// <summary>
        /// Sets the maximum number of steps in the command.  For example, each bundle will be considered a single step for the
        /// Export SUU command.  After each step is completed, the prgoress will be updated.
        /// </summary>
        int StepMax { get; set; }

        /// <summary>
        /// Returns true if the user has changed the current AdvancedCommand to an Alternate action.
        /// </summary>
        /// <returns></returns>
        bool ShouldAltAction();
    }
}
