using System.IO;
using ObteRel;

namespace DownloadManager
{
    /// <summary>
    /// Copies a local or UNC file through the shared ProcessTempFile path with the remote flag off.
    /// Security defaults to UnSecure unless an ISecurity is supplied.
    /// </summary>
    internal class FileCopy : DownloadBase
    {
        public FileCopy(Downloader parent)
        {
            // The parent argument is not stored, so this constructor differs from the other only
            // in using UnSecure.
            m_iSecurity = new UnSecure();
        }

        public FileCopy(ISecurity iSecure)
        {
            m_iSecurity = iSecure;
        }

        /// <summary>
        /// Method which decides on which thread/synchronus or Async nature the
        /// calling thread works on
        /// </summary>
        /// <param name="token">Token object containing input source and destination path
        /// for downloading and output as return value in terms of Success or Failure</param>
        /// <param name="bAsync">Boolean value indicating whether to do Async or Systemic Copy</param>
        /// <returns>Returns updated Token object indicating Success or Failure of copy operation</returns>
        protected override Token CopyHelper(Token token, bool bAsync)
        {
            //Create a FileInfo object from the FilePath mentioned for downloading
            FileInfo file = new FileInfo(token.SourcePath);

            //If file does not exists, exit the operation and return the error messages
            if (!file.Exists)
            {
                // A missing source is reported on the token instead of thrown, so callers must
                // check Result and Message.
                token.Message = string.Format("Downloader is not able to find the mentioned file: {0}",
                                              token.SourcePath);
                token.Result = Result.Failure;

                return token;
            }

            // The source path is passed as given, with no URL formatting, and the remote flag is
            // false. Both Copy and CopyAsync arrive here.
            return ProcessTempFile(false, token, token.SourcePath);
        }

        /// <summary>
        /// Method for Synchronus Copy Operation
        /// Please note that the .NET API, which provides synchronus copy seems to fail 
        /// and t causes hung for files around 200MB, however it works for 500MB files
        /// Observed only in a Laptop configuration				
        /// </summary>
        /// <param name="token">Token object containing input source and destination path
        /// for downloading and output as return value in terms of Success or Failure</param>
        /// <returns>Returns updated Token object indicating Success or Failure of copy operation</returns>
        public override Token Copy(Token token)
        {
            return CopyHelper(token, false);
        }

        /// <summary>
        /// Method for Asynchronous Copy Operation
        /// Currently Unsupported			
        /// </summary>
        /// <param name="token">Token object containing input source and destination path
        /// for downloading and output as return value in terms of Success or Failure</param>
        /// <returns>Returns updated Token object indicating Success or Failure of Async start operation</returns>
        public override Token CopyAsync(Token token)
        {
            return CopyHelper(token, true);
        }

        /// <summary>
        /// Method for cancelling a Synchronus or Asynchronus copy operation
        /// </summary>
        public override void Cancel()
        {
            // This only sets the shared flag; nothing in this class stops a copy that is already
            // running.
            m_bCancel = true;
        }

        /// <summary>
        /// Method for formating URL in a proper format,so as to validate it through UrlUtility Class
        /// Currently not used in File Copy operation
        /// </summary>
        /// <param name="strUrl"></param>
        /// <returns></returns>
        protected override string GetFormattedUrl(string strUrl)
        {
            // Local paths are returned unchanged, so backslashes and UNC prefixes are kept.
            return strUrl;
        }
    }
}
