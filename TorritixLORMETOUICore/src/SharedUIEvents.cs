/*
 * Static events carry job progress, job name changes and file completion counts to subscribers,
 * and let one subscriber supply deserialization of refresh data from a stream. Each raise method
 * checks for subscribers first, so calling it with none attached does nothing.
 */
using System;
using System.IO;

namespace Torritix.LORMETO.UI.Core
{
    public sealed class SharedUIEvents
    {
        #region events n delegates

        public delegate void MyJobDelegate(Guid jobId, int progressValue);
        public static event MyJobDelegate OnJobUpdate;

        public delegate void MyJobDelegate2(Guid jobId, string name);
        public static event MyJobDelegate2 OnJobPropUpdate;

        public delegate void MyFileCompleteDelegate(int fileIndex, int totalCount);
        public static event MyFileCompleteDelegate OnFileComplete;

        /// <summary>
        /// Unlike the other events this one returns a value, and with several subscribers the
        /// multicast call returns only the last handler's result.
        /// </summary>
        public delegate object MyRefreshInfoDelegate(MemoryStream memoryStream, Guid repositoryId, string catalogReleaseID);
        public static event MyRefreshInfoDelegate OnDeSerializeRefreshInfo;
        #endregion
        #region callbacks

        public static void UpdateJobStatus(Guid jobid, int progressValue)
        {
            if (OnJobUpdate != null)
                OnJobUpdate(jobid, progressValue);
        }

        public static void UpdateJobProperty(Guid jobid, string repoName)
        {
            if (OnJobPropUpdate != null)
                OnJobPropUpdate(jobid, repoName);
        }

        public static void FileComplete(int fileIndex, int count)
        {
            if (OnFileComplete != null)
                OnFileComplete(fileIndex, count);
        }
        public static object DeSerializeRefreshInfo(MemoryStream mStream, Guid repositoryId, string catalogReleaseID)
        {
            // With no subscriber the caller gets null, so callers must handle a null result.
            if (OnDeSerializeRefreshInfo != null)
                return OnDeSerializeRefreshInfo(mStream, repositoryId, catalogReleaseID);
            else
                return null;
        }
        #endregion
    }
}
