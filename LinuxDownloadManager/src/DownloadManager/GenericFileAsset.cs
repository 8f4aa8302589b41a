/*
 * Wraps a file path as an IFileAsset; the path is fixed once the constructor sets it.
 */
using Interfaces.Applications.Objects;


namespace DownloadManager
{
    public class GenericFileAsset : IFileAsset
    {
        public GenericFileAsset(string strFullPath)
        {
            FullPath = strFullPath;
        }

        public string FullPath
        { get; private set; }
    }
} // end namespace DownloadManager
