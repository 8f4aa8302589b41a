using System;

using ObteRel;

namespace DownloadManager
{
    /// <summary>
    /// Copies from an FTP source through the shared ProcessTempFile path with the remote flag on.
    /// Unlike FileCopy, the source is not checked for existence first.
    /// </summary>
    internal class FtpCopy : DownloadBase
    {
        public FtpCopy()
        {
            m_iSecurity = new UnSecure();
        }

        public FtpCopy(ISecurity iSecure)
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
            // The source path is rewritten into an ftp URL before processing. The token's
            // SourcePath itself is left unchanged.
            return ProcessTempFile(true, token, GetFormattedUrl(token.SourcePath));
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
            m_bCancel = true;
        }

        /// <summary>
        /// Method for formating URL in a proper format,so as to validate it through UrlUtility Class
        /// Used in case of FTP Copy operation
        /// </summary>
        /// <param name="strSourceFile"></param>
        /// <returns></returns>
        protected override string GetFormattedUrl(string strSourceFile)
        {
            if (strSourceFile.StartsWith("ftp://", StringComparison.CurrentCultureIgnoreCase) == false)
            {
                strSourceFile = "ftp://" + strSourceFile;
            }

            strSourceFile = strSourceFile.Replace("\\", "/");

            return strSourceFile;
        }
    }
}
