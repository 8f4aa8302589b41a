/*
 * Names the kinds of catalog comparison; None, being zero, is the default.
 */
namespace Torritix.LORMETO.UI.Forms
{
    internal enum eComparisonOperation
    {
        None,
        CompareNewerVersion,
        CompareChangedFiles,
        CompareAdded,
        CompareRemoved
    }
}
