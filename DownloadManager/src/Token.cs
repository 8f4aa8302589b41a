/*
 * Carries one download request's source, destination, protocol policy and sign-file path in, and
 * its Result and Message back out; the download code updates the same instance and returns it.
 */
using System;

namespace DownloadManager
{
    public class Token
    {
        private string m_strMessage;
        private Result m_enumResult;
        private string m_strSourcePath;
        private string m_strDestinationPath;
        private ProtocolPolicy m_objProtocolPolicy;
        private object m_objUserState;
        private string m_strTokenId;
        /// <summary>
        /// Starts empty; when the file proves unsigned and no .sign file sits beside the source, a
        /// non-empty value here is the fallback location fetched instead.
        /// </summary>
        private string m_strSignFilePath = String.Empty;

        public Token()
        {
            m_strMessage = "";
            // A new default token is Queued with empty paths and a policy covering every protocol.
            m_enumResult = Result.Queued;
            m_strDestinationPath = "";
            m_strSourcePath = "";
            m_objProtocolPolicy = new ProtocolPolicy();
            m_objUserState = null;
        }

        public Token(string strMessage, Result result, string strSourceFile, string strDestinationFile,
                     ProtocolPolicy protocolPolicy, object userState)
        {
            m_strMessage = strMessage;
            m_enumResult = result;
            m_strSourcePath = strSourceFile;
            m_strDestinationPath = strDestinationFile;
            m_objUserState = userState;
            // The policy is taken as given, so it may be null, and SignFilePath keeps its empty
            // initial value.
            m_objProtocolPolicy = protocolPolicy;
        }

        public string Message
        {
            get { return m_strMessage; }
            set { m_strMessage = value; }
        }

        public Result Result
        {
            get { return m_enumResult; }
            set { m_enumResult = value; }
        }

        public string SourcePath
        {
            get { return m_strSourcePath; }
            set { m_strSourcePath = value; }
        }

        public String DestinationPath
        {
            get { return m_strDestinationPath; }
            set { m_strDestinationPath = value; }
        }

        public ProtocolPolicy ProtocolPolicy
        {
            get { return m_objProtocolPolicy; }
            set { m_objProtocolPolicy = value; }
        }

        public object UserToken
        {
            get { return m_objUserState; }
            set { m_objUserState = value; }
        }

        /// <summary>
        /// Neither constructor sets TokenId; GetUniqueId supplies a fresh GUID string that callers
        /// can assign to it.
        /// </summary>
        public string TokenId
        {
            get { return m_strTokenId; }
            set { m_strTokenId = value; }
        }

        public static String GetUniqueId()
        {
            return Guid.NewGuid().ToString();
        }

        public String SignFilePath
        {
            get { return m_strSignFilePath; }
            set { m_strSignFilePath = value; }
        }
    }
}
