/*
 * Fetches a source over HTTP or HTTPS through DownloadBase's temp-file handling. Copy and
 * CopyAsync both go through CopyHelper, which turns the token's SourcePath into a URL and hands it
 * to ProcessTempFile. The constructor without arguments sets m_iSecurity to an UnSecure object;
 * Cancel only sets m_bCancel.
 */
using System;
using DownloadManager;
using ObteRel;
using Utilities;

namespace LinuxDownloadManager
{
    class HttpCopy : DownloadBase
    {
        public HttpCopy()
        {
            m_iSecurity = new UnSecure();
        }

        public HttpCopy(ISecurity iSecure)
        {
            m_iSecurity = iSecure;
        }

        protected override Token CopyHelper(Token token, bool bAsync)
        {
            return ProcessTempFile(true, token, GetFormattedUrl(token.SourcePath));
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

        protected override string GetFormattedUrl(string strSourceFile)
        {
            if (strSourceFile.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase) == false &&
                strSourceFile.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase) == false)
            {
                strSourceFile = "http://" + strSourceFile;
            }
            strSourceFile = strSourceFile.Replace(@"\", "/");
            return strSourceFile;
        }
    }
}
