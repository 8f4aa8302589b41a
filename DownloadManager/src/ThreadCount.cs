/*
 * Holds a mutable integer count that can be shared by reference.
 */
namespace DownloadManager
{
    public class ThreadCount
    {
        public int Count;
    }
}
