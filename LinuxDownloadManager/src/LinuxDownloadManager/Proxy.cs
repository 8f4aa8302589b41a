/*
 * Supplies one process-wide web proxy. Unless a caller sets one first, it is taken lazily from the
 * system default on the first read and given the process's default credentials.
 */
using System.Net;
using System.Configuration;

namespace LinuxDownloadManager
{
    public sealed class Proxy
    {
        /// <summary>
        /// Proxy class variable.
        /// </summary>
        private static IWebProxy m_webProxy;
        
        /// <summary>
        /// Web proxy property
        /// </summary>
        public static IWebProxy WebProxy
        {
            get
            {
                // If the system has no default proxy, the field stays null and later reads query
                // it again.
                if (m_webProxy == null)
                {
                    try
                    {
                        m_webProxy = WebRequest.DefaultWebProxy;
                        if (m_webProxy != null)
                        {
                            m_webProxy.Credentials = CredentialCache.DefaultCredentials;
                        }
                        return m_webProxy;
                    }
                    catch (ConfigurationException ex)
                    {
                        // A configuration failure is rethrown as ConfigurationErrorsException,
                        // with a privileges message put in front of the original text.
                        throw (new ConfigurationErrorsException("You don’t have sufficient privileges to access internet either directly or through a proxy server. " + ex.Message));
                    }
                }

                return m_webProxy;
            }

            set
            {
                // Setting null makes the next read reload the system default.
                m_webProxy = value;
            }
        }
    }
}
