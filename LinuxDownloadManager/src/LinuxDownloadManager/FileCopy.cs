/*
 * Copies a file named by a token's source path through the DownloadBase machinery, failing the
 * token first when the source file does not exist.
 */
using System.IO;
using DownloadManager;
using ObteRel;

namespace LinuxDownloadManager
{
    class FileCopy : DownloadBase
    {
        public FileCopy(Downloader parent)
        {
            m_iSecurity = new UnSecure();
        }

        public FileCopy(ISecurity iSecure)
        {
            m_iSecurity = iSecure;
        }
        protected override Token CopyHelper(Token token, bool bAsync)
        {
            FileInfo mFileInfo = new FileInfo(token.SourcePath);
            // A missing source returns the token at once with Result.Failure and a message naming
            // the path, so ProcessTempFile is never reached.
            if (mFileInfo.Exists == false)
            {
                token.Message = string.Format("Downloader is not able to find the mentioned file: {0}", token.SourcePath);
                token.Result = Result.Failure;
                return token;
            }

            return ProcessTempFile(false, token, token.SourcePath);
        }

        public override Token Copy(Token token)
        {
            return CopyHelper(token, false);
        }

        public override Token CopyAsync(Token token)
        {
            return CopyHelper(token, true);
        }

        public override void Cancel()
        {
            m_bCancel = true;
        }

        /// <summary>
        /// Local paths need no URL formatting, so the input is returned as is.
        /// </summary>
        protected override string GetFormattedUrl(string strUrl)
        {
            return strUrl;
        }
    }
}
