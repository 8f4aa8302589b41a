using System;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using System.Net;
using DownloadManager;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    class SetProxy : ICommand
    {
        private System.Net.IWebProxy m_webProxy;       

        #region Constructor
        public SetProxy(System.Net.IWebProxy proxy)
        {
            m_webProxy = proxy;
        }
        #endregion
        #region ICommand Members

        /// <summary>
        /// Executes the method. After calling the constructor, this method sets the proxy.
        /// </summary>
        public IStatus Execute()
        {
            // Sets a static proxy, so it applies to every download manager in the process, not
            // just to one command.
            DownloadManager.Proxy.WebProxy = m_webProxy;
            return new CommandStatus(eStatus.Ok);
        }

        #endregion
    }
    class GetProxy : ICommand
    {
        CommandStatus m_result;

        #region Constructor
        public GetProxy(ref IWebProxy proxy)
        {
            // The proxy is read in the constructor, so Execute only reports the status of that
            // earlier read.
            m_result = new CommandStatus(eStatus.Ok, "");
            try
            {
                proxy = DownloadManager.Proxy.WebProxy;                                
            }
            catch (Exception e)
            {
                m_result = new CommandStatus(eStatus.Error, e.Message);
            }
        }
        #endregion
        #region ICommand Members

        /// <summary>
        /// Executes the method. Returns the status of reading the proxy in the constructor.
        /// </summary>
        public IStatus Execute()
        {
            return m_result;
        }

        #endregion
    }
}
