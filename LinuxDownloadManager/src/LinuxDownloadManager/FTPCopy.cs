/*
 * Copies a token's source over FTP by turning the path into an ftp URL and handing it, with true
 * as the first argument, to the shared ProcessTempFile. Copy and CopyAsync both go through
 * CopyHelper.
 */
using System;
using DownloadManager;
using ObteRel;
using Utilities;

namespace LinuxDownloadManager
{
    class FtpCopy : DownloadBase
    {
        public FtpCopy()
        {
            m_iSecurity = new UnSecure();
        }

        public FtpCopy(ISecurity iSecure)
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
            if (strSourceFile.StartsWith("ftp://", StringComparison.CurrentCultureIgnoreCase) == false)
            {
                strSourceFile = "ftp://" + strSourceFile;
            }
            strSourceFile = strSourceFile.Replace(@"\", "/");
            return strSourceFile;
        }
    }
}
