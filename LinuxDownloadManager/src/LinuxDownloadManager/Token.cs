/*
 * Defines the token that carries one transfer's paths, policy, caller state and result, along with
 * the protocol and result enums and the delegates used to report progress. The manager gets tokens
 * from the Downloader and keys its asset map by them. It reads Result, Message and the paths when
 * a download completes or changes state.
 */
using System;
using System.Timers;
namespace LinuxDownloadManager
{
    #region Enum

    /// <summary>
    /// Enum protocol.
    /// </summary>
	public enum Protocol
	{
		/// <summary>
		/// Enum.GetValues returns these sorted by underlying value, so a default ProtocolPolicy
		/// holds them in this order: UNC_FILE, FTP, HTTP.
		/// </summary>
		UNC_FILE,
		FTP,
		HTTP
	}

    /// <summary>
    /// The manager treats Error and Failure alike as failed downloads, and it reacts to Cancelled
    /// only through the state-changed event.
    /// </summary>
    public enum Result
    {
        Success,

        Failure,

        Error,

        Cancelled,

        /// <summary>
        /// Tokens made by the parameterless constructor start as Queued.
        /// </summary>
        Queued,

        Started
    }
    #endregion

    #region Delegates
    /// <summary>
    /// Signature of the Downloader's completion event that the manager subscribes to.
    /// </summary>
    public delegate void DownloadFileCompletedDelegate(Token token);

    /// <summary>
    /// Signature of the state-change event; the manager acts on it only when the result is
    /// Cancelled.
    /// </summary>
    public delegate void DownloadStateChangedDelegate(Token token);

    /// <summary>
    /// Takes no arguments, so cancellation listeners are not told which download was cancelled.
    /// </summary>
    public delegate void DownloadCancelledDelegate();

    #endregion

    /// <summary>
    /// Mutable record of a single transfer; it defines no equality of its own, so dictionaries
    /// keyed by tokens match by reference.
    /// </summary>
    public class Token
    {
        private string m_strMessage;
        private Result m_enumResult;
        private string m_strSourcePath;
        private string m_strDestinationPath;
        private ProtocolPolicy m_objProtocolPolicy;
        private object m_objUserState;
        private string m_strTokenId;

        public Token()
        {
            m_strMessage = "";
            m_enumResult = LinuxDownloadManager.Result.Queued;
            m_strDestinationPath = "";
            m_strSourcePath = "";
            // Each default token gets its own policy, holding every protocol, the default retry
            // count and the default delay.
            m_objProtocolPolicy = new ProtocolPolicy();
            m_objUserState = null;
        }

        /// <summary>
        /// Token constructor.
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="result"></param>
        /// <param name="strSourceFile"></param>
        /// <param name="strDestinationFile"></param>
        /// <param name="protocolPolicy"></param>
        /// <param name="userState"></param>
        public Token(string strMessage, Result result, string strSourceFile, string strDestinationFile, ProtocolPolicy protocolPolicy, object userState)
        {
            m_strMessage = strMessage;
            m_enumResult = result;
            m_strSourcePath = strSourceFile;
            m_strDestinationPath = strDestinationFile;
            m_objUserState = userState;
            // The policy is stored as given, so a null argument leaves the token without one.
            // TokenId stays null in both constructors until it is set.
            m_objProtocolPolicy = protocolPolicy;
        }

        /// <summary>
        /// Message property
        /// </summary>
        public string Message
        {
            get
            {
                return this.m_strMessage;
            }
            set
            {
                this.m_strMessage = value;
            }
        }

        /// <summary>
        /// Result property
        /// </summary>
        public Result Result
        {
            get
            {
                return m_enumResult;
            }
            set
            {
                this.m_enumResult = value;
            }
        }

        /// <summary>
        /// Source file path property
        /// </summary>
        public string SourcePath
        {
            get
            {
                return this.m_strSourcePath;
            }
            set
            {
                this.m_strSourcePath = value;
            }
        }

        /// <summary>
        /// Destination file path property
        /// </summary>
        public string DestinationPath
        {
            get
            {
                return this.m_strDestinationPath;
            }
            set
            {
                this.m_strDestinationPath = value;
            }
        }

        /// <summary>
        /// Protocol policy property
        /// </summary>
        public ProtocolPolicy ProtocolPolicy
        {
            get
            {
                return this.m_objProtocolPolicy;
            }
            set
            {
                this.m_objProtocolPolicy = value;
            }
        }

        /// <summary>
        /// User toke property
        /// </summary>
        public object UserToken
        {
            get
            {
                return m_objUserState;
            }
            set
            {
                m_objUserState = value;
            }
        }

        /// <summary>
        /// Token Id property
        /// </summary>
        public string TokenId
        { 
            get
            {
                return m_strTokenId;
            }
            set
            {
                m_strTokenId = value;
            }
        }

        /// <summary>
        /// This action returns unique ID.
        /// </summary>
        public static string GetUniqueId()
        {
            // Returns a new GUID string on each call; it does not assign TokenId, which callers
            // set themselves.
            return System.Guid.NewGuid().ToString();
        }
    }
}
