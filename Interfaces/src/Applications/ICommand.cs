/*
 * Execute runs a command's work and reports its outcome as an IStatus.
 */
using Interfaces.Applications.Objects;

namespace Interfaces.Applications
{
    public interface ICommand
    {
        IStatus Execute();
    }
}
