using System;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Xml;
using System.Xml.Linq;
using InvCollectors.OMEWebServices;
using RollingLog;

namespace InvCollectors
{
    /// <summary>
    /// Collects the inventory of an OpenManage Essentials console through its web service (IWS),
    /// with the current Windows account or the one given.
    /// </summary>
    public class OMESvcInventory
    {
        const string OMEServiceURI = "OMEWebServices/WS.svc";

        /// <summary>
        /// The console's inventory with the current user's Windows credentials.
        /// </summary>
        public XElement GetInventoryXML(string strHost, ref bool bAuthenticated)
        {
            return GetInventoryXML(strHost, CredentialCache.DefaultNetworkCredentials, ref bAuthenticated);
        }

        /// <summary>
        /// The console's inventory with the given Windows account.
        /// </summary>
        public XElement GetInventoryXML(string strHost, string strUserName, string strDomain, SecureString password, ref bool bAuthenticated)
        {
            return GetInventoryXML(strHost, new NetworkCredential(strUserName, password, strDomain), ref bAuthenticated);
        }

        /// <summary>
        /// Asks the console for its software inventory and returns the SVMInventory element of the
        /// answer, or null on failure. bAuthenticated is false only when the console refused the
        /// credentials.
        /// </summary>
        private XElement GetInventoryXML(string strHost, NetworkCredential credential, ref bool bAuthenticated)
        {
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
            binding.SendTimeout = TimeSpan.FromMinutes(10);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
            binding.UseDefaultWebProxy = false;

            EndpointAddress endpointAddress = new EndpointAddress(string.Format("https://{0}/{1}", strHost, OMEServiceURI));
            ChannelFactory<IWS> factory = new ChannelFactory<IWS>(binding, endpointAddress);
            factory.Credentials.Windows.ClientCredential = credential;
            factory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
            // Mono's WCF takes HTTP Windows credentials from UserName only.
            factory.Credentials.UserName.UserName = credential.UserName;
            factory.Credentials.UserName.Password = credential.Password;

            ServicePointManager.ServerCertificateValidationCallback += SpectreInventoryCollection.ValidateRemoteCertificate;
            try
            {
                XElement answer = factory.CreateChannel().GetSoftwareInventory(Guid.NewGuid());
                bAuthenticated = true;
                XElement inventory = (answer == null) ? null : answer.DescendantsAndSelf("SVMInventory").FirstOrDefault();
                if (inventory == null)
                    RollingTrace.TraceError("No inventory in the answer of OME host " + strHost);
                return inventory;
            }
            catch (Exception ex) when (ex is MessageSecurityException || ex is SecurityNegotiationException || ex is SecurityAccessDeniedException ||
                                       (ex as WebException)?.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
            {
                bAuthenticated = false;
                RollingTrace.TraceError("OME host " + strHost + " refused the credentials: " + ex.Message);
            }
            catch (Exception ex)
            {
                bAuthenticated = true;
                RollingTrace.TraceError("Exception getting inventory from OME host " + strHost + ": " + ex.Message);
            }
            finally
            {
                factory.Abort();
                ServicePointManager.ServerCertificateValidationCallback -= SpectreInventoryCollection.ValidateRemoteCertificate;
            }
            return null;
        }
    }
}
