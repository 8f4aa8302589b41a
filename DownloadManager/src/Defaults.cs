/*
 * Holds the default download settings: connection limit, chunk size, retry count and retry delay,
 * all public and changeable at run time.
 */
namespace DownloadManager
{
    public class Defaults
    {


        #region "Constants"

        public static int DEFAULT_MAX_CONNECTIONS = 1;
        public static int DEFAULT_CHUNK_SIZE = 16;
        public static int DEFAULT_RETRY_COUNT = 5;
        public static int DEFAULT_RETRY_DELAY = 5;

        #endregion

    }
}
