/*
 * Names three ways an operation can end; Completed, being zero, is the default.
 */
namespace Torritix.LORMETO.UI.Helpers
{
    public enum PopResult
    {
        Completed,
        Canceled,
        Faulted
    }
}
