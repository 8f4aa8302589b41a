/*
 * Holds one full path as an IFileAsset; only the constructor sets it.
 */
using Interfaces.Applications.Objects;

namespace DownloadManager
{
    public class GenericFileAsset : IFileAsset
    {
        public GenericFileAsset(string strFullPath)
        {
            this.FullPath = strFullPath;
        }

        public string FullPath
        {
            get;
            private set;
        }
    }
}
