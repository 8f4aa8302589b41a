using System;

namespace DownloadManager
{

    /// <summary>
    /// Variable that specifies the Download Result - Enumeration
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Success is the first member and so the default value; a Result that was never set reads
        /// as Success, not Queued.
        /// </summary>
        Success,
        Failure,
        Error,
        Cancelled,
        Queued,
        Started
    }

    /// <summary>
    /// Variable that specifies the Download protocols - Enumeration
    /// </summary>
    public enum Protocol
    {
        /// <summary>
        /// These name the transports that the copy classes handle, such as UNC_FILE for FileCopy
        /// and FTP for FtpCopy.
        /// </summary>
        UNC_FILE,
        FTP,
        HTTP
    }

    /// <summary>
    /// Delegate for Download State Changed Event
    /// </summary>
    /// <param name="token">Token containing details of Source, Destination and mode of download operation</param>
    public delegate void DownloadStateChangedDelegate(Token token);

    /// <summary>
    /// Delgate for Download File Completed Event
    /// </summary>
    /// <param name="token">Token containing details of Source, Destination and mode of download operation</param>
    public delegate void DownloadFileCompletedDelegate(Token token);

    /// <summary>
    /// Delegate for Download Cancelled Event
    /// </summary>
    public delegate void DownloadCancelledDelegate();
}
