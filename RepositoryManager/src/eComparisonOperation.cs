/*
 * Internal enumeration of four comparison kinds: newer version, changed files, added, removed.
 */
namespace RepositoryManager
{
    internal enum eComparisonOperation
    {
        CompareNewerVersion,
        CompareChangedFiles,
        CompareAdded,
        CompareRemoved
    }
}
