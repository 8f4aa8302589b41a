using Interfaces.Applications.Objects;

namespace RepositoryController.Objects
{
    /// <summary>
    /// Statuses that an application can possess during command execution
    /// </summary>
    public class CommandStatus : IStatus
    {
        /// <summary>
        /// Both fields are set only through SetStatus and SetMessage, which stay public so a status
        /// can be updated after construction.
        /// </summary>
        private eStatus m_Status;
        private string m_strMessage;
        public CommandStatus(eStatus status)
        {
            SetStatus(status);
            // An empty message rather than null, so readers of Message can use it without a null
            // check.
            SetMessage("");
        }

        public CommandStatus(eStatus status, string strMessage)
        {
            SetStatus(status);
            SetMessage(strMessage);
        }

        /// <summary>
        /// The status of the command
        /// </summary>
        public eStatus Status { get { return m_Status; } }

        /// <summary>
        /// The status message of the command
        /// </summary>
        public string Message { get { return m_strMessage; } }

        public void SetStatus(eStatus status)
        {
            m_Status = status;
        }

        public void SetMessage(string strMessage)
        {
            m_strMessage = strMessage;
        }
    }
}
