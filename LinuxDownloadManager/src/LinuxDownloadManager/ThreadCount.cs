namespace LinuxDownloadManager
{
    /// <summary>
    /// Thread count class object.
    /// </summary>
    public class ThreadCount
    {
        /// <summary>
        /// Integer count.
        /// </summary>
        public int Count;
    }
}
