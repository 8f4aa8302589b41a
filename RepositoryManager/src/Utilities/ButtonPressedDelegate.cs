/*
 * Delegate type for handlers given a CancelEventArgs, whose Cancel flag they can set.
 */
using System.ComponentModel;

namespace RepositoryManager.Utilities
{
    public delegate void ButtonPressedDelegate(CancelEventArgs e);
}
