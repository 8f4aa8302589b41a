/*
 * Supplies one process-wide web proxy, fetched lazily from the platform default and given the
 * default credentials, unless a caller assigns another through the setter.
 */
using System;
using System.Net;
using System.Configuration;

namespace DownloadManager
{
    public sealed class Proxy
    {
        private static IWebProxy m_webProxy = null;

        public static IWebProxy WebProxy
        {
            get
            {
                //if we don't have the proxy object yet, raise exception
                //this will happen when proxy setting is not configured in
                //IE
                if (m_webProxy == null)
                {
                    try
                    {
                        // Once cached, the getter returns the same instance; if the platform
                        // default is null, nothing is cached, so each later read asks again.
                        m_webProxy = WebRequest.DefaultWebProxy;

                        if (m_webProxy != null)
                        {
                            m_webProxy.Credentials = CredentialCache.DefaultCredentials;
                        }

                        return m_webProxy;
                    }
                    catch (ConfigurationException configEx)
                    {
                        Console.WriteLine(configEx.Message);

                        // A configuration failure is written to the console and rethrown as
                        // ConfigurationErrorsException, so callers see one exception type.
                        throw new ConfigurationErrorsException("You don’t have sufficient privileges to access internet either directly or through a proxy server.");
                    }
                }
                else
                {
                    return m_webProxy;
                }
            }

            set
            {
                m_webProxy = value;
            }
        }
    }
}
