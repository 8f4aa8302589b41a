using System;
using Interfaces.Applications.Objects;

namespace Interfaces.Applications
{
    /// <summary>
    /// Extends ICommand for long-running work that can be cancelled, undone, redirected to an
    /// alternate action and polled for progress and a final report.
    /// </summary>
    public interface IAdvancedCommand : ICommand
    {
        /// <summary>
        /// Called when the user chooses an alternate action to their current action.
        /// </summary>
        /// <returns>IStatus</returns>
        IStatus AlternateAction();

        IStatus Cancel();
        IStatus Undo();
        IProgress GetProgress();
        IReport GetReport();
    }
}
