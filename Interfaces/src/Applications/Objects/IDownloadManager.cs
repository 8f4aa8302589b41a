using System.Collections.Generic;

namespace Interfaces.Applications.Objects
{
    /// <summary>
    /// Raised with the final status once the downloads finish, whether they succeeded or failed.
    /// </summary>
    public delegate void DownloadCompletedDelegate(IStatus status);

    /// <summary>
    /// Tracks a batch of downloads; a failed asset stays listed in Errors until the caller chooses
    /// Retry or Ignore for it.
    /// </summary>
    public interface IDownloadManager
    {
        void CancelDownload();
        string GetLastErrorMessage();
        event DownloadCompletedDelegate DownloadCompleted;

        int TotalDownloads { get; }
        int CurrentDownloads { get; }
        bool CheckError { get; }
        Dictionary<IFileAsset, string> Errors { get; }

        void Retry(IFileAsset component);
        void Ignore(IFileAsset component);

        List<string> FailedFiles { get; }
    }
}
