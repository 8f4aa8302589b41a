using System.Collections.Generic;

namespace Interfaces.Applications.Objects
{
    /// <summary>
    /// Raised with the final status once the downloads finish, whether they succeeded or failed.
    /// </summary>
    public delegate void DownloadCompletedDelegate(IStatus status);

    public static class DownloadCompletedDelegateExtensions
    {
        /// <summary>
        /// Raises the event off the caller's thread. BeginInvoke takes a delegate with one target
        /// only, so each subscriber is started on its own; an event with no subscribers is null.
        /// </summary>
        public static void BeginInvokeEach(this DownloadCompletedDelegate downloadCompleted, IStatus status)
        {
            if (downloadCompleted == null)
                return;
            foreach (DownloadCompletedDelegate handler in downloadCompleted.GetInvocationList())
                handler.BeginInvoke(status, null, null);
        }
    }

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
