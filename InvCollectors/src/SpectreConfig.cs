/*
 * Builds WCF SOAP clients for the Spectre console, connection-profile, inventory and update
 * services, and adds a custom SOAP header to every request they send. Each SpectreConfig factory
 * method makes a fresh HTTPS BasicHttpBinding and points the generated client at a fixed path on
 * the given host. It then adds a CustomBehavior that carries either a VCHost and session id or an
 * admin secret. When WCF applies that behavior it installs a CustomMessageInspector, and the
 * inspector's BeforeSendRequest adds a SpectreCustomHeader to each outgoing message. The header
 * writes one of two identification forms, chosen by the old-host flag passed down from the
 * factory.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using InvCollectors.SpectreConnectionProfile;
using InvCollectors.SpectreConsoleSDK;
using InvCollectors.SpectreInventory;
using InvCollectors.SpectreUpdate;
using RollingLog;

namespace InvCollectors
{
    public class SpectreConfig
    {       
        const string ConsoleSDKURI = "VCenter/ConsoleSDK";
        const string ConnectionProfileURI = "Spectre/ConnectionProfileService";
        const string InvServiceProfileURI = "Spectre/InventoryService";
        const string UpdateServiceURI = "Spectre/UpdateService";

        /// <summary>
        /// Returns a new binding on each call, so clients never share binding settings. Transport
        /// security mode requires an https address, which is why every endpoint below is formatted
        /// with that scheme. Send, open and close each time out after one minute, and
        /// ReceiveTimeout is ten minutes. Messages are buffered UTF-8 text, cookies are off and the
        /// default proxy is not used.
        /// </summary>
        private static BasicHttpBinding GetBinding()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.SendTimeout = TimeSpan.FromMinutes(1);
            binding.OpenTimeout = TimeSpan.FromMinutes(1);
            binding.CloseTimeout = TimeSpan.FromMinutes(1);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
            binding.AllowCookies = false;
            binding.BypassProxyOnLocal = true;
            binding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
            binding.MessageEncoding = WSMessageEncoding.Text;
            binding.TextEncoding = System.Text.Encoding.UTF8;
            binding.TransferMode = TransferMode.Buffered;
            binding.UseDefaultWebProxy = false;
            binding.Security.Mode = BasicHttpSecurityMode.Transport;
            return binding;
        }

        /// <summary>
        /// Creates a Client for Spectre Console SDK.
        /// </summary>
        public static ConsoleSDKPortClient CreateConsoleSDKInstance(string spectreHost, string VCHost, System.Security.SecureString sessionid)
        {
            BasicHttpBinding binding = GetBinding();

            string endpointUri = string.Format("https://{0}/{1}", spectreHost, ConsoleSDKURI);
            EndpointAddress endpointAddress = new EndpointAddress(endpointUri);

            ConsoleSDKPortClient client = new ConsoleSDKPortClient(binding, endpointAddress);
            // The behavior keeps the session id as passed. When it is null, as in the login and
            // probe calls, the header writes an empty SessionId element, because
            // ConvertToUnsecureString returns an empty string for null.
            client.Endpoint.Behaviors.Add(new CustomBehavior(VCHost, sessionid));
            return client;
        }

        /// <summary>
        /// Used for hosts identified by a secret rather than a session. spectreHost goes in the
        /// VCHost slot, the session id is null and the old-host flag is true. The header therefore
        /// takes its TrustedApplicationIdentification branch and writes SpechHostPass as
        /// ApplicationId, so the VCHost value goes unused.
        /// </summary>
        public static ConsoleSDKPortClient CreateConsoleSDKInstance_forOldSpectre(string spectreHost, System.Security.SecureString SpechHostPass)
        {
            BasicHttpBinding binding = GetBinding();

            string endpointUri = string.Format("https://{0}/{1}", spectreHost, ConsoleSDKURI);
            EndpointAddress endpointAddress = new EndpointAddress(endpointUri);

            ConsoleSDKPortClient client = new ConsoleSDKPortClient(binding, endpointAddress);
            client.Endpoint.Behaviors.Add(new CustomBehavior(spectreHost, SpechHostPass, null, true));
            return client;
        }

        /// <summary>
        /// Creates a Client for Spectre Connection Profile Service.
        /// </summary>
        public static ConnectionProfilePortClient CreateConnectionProfileInstance(string spectreHost, string VCHost, System.Security.SecureString sessionid)
        {
            // Built the same way as CreateConsoleSDKInstance, differing only in service path and
            // generated client type; the inventory and update factories below follow the same
            // pattern.
            BasicHttpBinding binding = GetBinding();

            string endpointUri = string.Format("https://{0}/{1}", spectreHost, ConnectionProfileURI);
            EndpointAddress endpointAddress = new EndpointAddress(endpointUri);

            ConnectionProfilePortClient client = new ConnectionProfilePortClient(binding, endpointAddress);
            client.Endpoint.Behaviors.Add(new CustomBehavior(VCHost, sessionid));
            return client;
        }

        /// <summary>
        /// Creates a Client for Spectre Inventory Service.
        /// </summary>
        public static InventoryServicePortClient CreateInventoryServiceInstance(string spectreHost, string VCHost, System.Security.SecureString sessionid)
        {
            BasicHttpBinding binding = GetBinding();

            string endpointUri = string.Format("https://{0}/{1}", spectreHost, InvServiceProfileURI);
            EndpointAddress endpointAddress = new EndpointAddress(endpointUri);

            InventoryServicePortClient client = new InventoryServicePortClient(binding, endpointAddress);
            client.Endpoint.Behaviors.Add(new CustomBehavior(VCHost, sessionid));
            return client;
        }

        /// <summary>
        /// Creates a Client for Spectre Update Service.
        /// </summary>
        public static UpdatePortClient CreateUpdateServiceInstance(string spectreHost, string VCHost, System.Security.SecureString sessionid)
        {
            BasicHttpBinding binding = GetBinding();

            string endpointUri = string.Format("https://{0}/{1}", spectreHost, UpdateServiceURI);
            EndpointAddress endpointAddress = new EndpointAddress(endpointUri);

            UpdatePortClient client = new UpdatePortClient(binding, endpointAddress);
            client.Endpoint.Behaviors.Add(new CustomBehavior(VCHost, sessionid));
            return client;
        }
    }

    /// <summary>
    /// SOAP header named SpectreSecurity whose body is written from the fields captured at
    /// construction. Its Name and Namespace return the same strings as CustomHeaderNames, which
    /// AfterReceiveRequest uses to find it on incoming messages.
    /// </summary>
    public class SpectreCustomHeader : MessageHeader
    {
        /// <summary>
        /// Key is set per message from a new GUID by BeforeSendRequest, or from parsed header text
        /// by ReadHeader, but OnWriteHeaderContents never writes it.
        /// </summary>
        private string _key;
        System.Security.SecureString m_sessionID;
        System.Security.SecureString m_adminPassword;
        bool m_bOldSpectreHost;

        public string Key
        {
            get { return _key; }
        }

        string m_VCHost = string.Empty;

        public SpectreCustomHeader(string key, string strVCHost, System.Security.SecureString SpectreAdminPass, System.Security.SecureString sessionID, bool bOldSpectreHost)
        {
            _key = key;
            m_VCHost = strVCHost;
            m_sessionID = sessionID;
            m_bOldSpectreHost = bOldSpectreHost;
            m_adminPassword = SpectreAdminPass;
        }

        public override string Name
        {
            get { return "SpectreSecurity"; }
        }

        public override string Namespace
        {
            get { return "http://pg.torritix.com/spectre/security/ws"; }
        }

        /// <summary>
        /// Writes exactly one Identification element. With the flag false it holds the VCHost, the
        /// session id text, and the fixed EntityType Folder and EntityName group-d1 elements. With
        /// the flag true it holds only ApplicationId, set to the admin secret's text. Each child is
        /// closed before the next begins, and the last WriteEndElement in each branch closes
        /// Identification.
        /// </summary>
        protected override void OnWriteHeaderContents(System.Xml.XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            if (!m_bOldSpectreHost)
            {
                writer.WriteStartElement("Identification");
                writer.WriteAttributeString("type", @"VCenterSessionIdentification");

                writer.WriteStartElement("VCenterAddress");
                writer.WriteString(m_VCHost);
                writer.WriteEndElement();

                writer.WriteStartElement("SessionId");
                writer.WriteString(ConvertToUnsecureString(m_sessionID));
                writer.WriteEndElement();

                writer.WriteStartElement("EntityType");
                writer.WriteString("Folder");
                writer.WriteEndElement();

                writer.WriteStartElement("EntityName");
                writer.WriteString("group-d1");
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
            else
            {
                writer.WriteStartElement("Identification");
                writer.WriteAttributeString("type", @"TrustedApplicationIdentification");
                writer.WriteStartElement("ApplicationId");
                writer.WriteString(ConvertToUnsecureString(m_adminPassword));
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Copies the SecureString into unmanaged memory and builds a managed string from it. The
        /// finally block then zeroes and frees that buffer, even if building the string throws.
        /// Null input yields an empty string, so callers passing no session or password send empty
        /// values instead of failing.
        /// </summary>
        public static string ConvertToUnsecureString(System.Security.SecureString securePassword)
        {
            if (securePassword == null)
                return string.Empty;

            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return System.Runtime.InteropServices.Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        /// <summary>
        /// Searches below the reader's position for an element with the CustomHeaderNames name and
        /// namespace. If one is found, its text becomes the Key of a new header with no host, no
        /// secrets and the flag false; otherwise it returns null.
        /// </summary>
        public static SpectreCustomHeader ReadHeader(System.Xml.XmlDictionaryReader reader)
        {
            if (reader.ReadToDescendant(CustomHeaderNames.CustomHeaderName, CustomHeaderNames.CustomHeaderNamespace))
            {
                var key = reader.ReadElementString();
                return new SpectreCustomHeader(key, string.Empty, null, null, false);
            }
            return null;
        }
    }

    /// <summary>
    /// Name and namespace shared by the header writer and the dispatch-side lookup; KeyName holds
    /// the same string as CustomHeaderName.
    /// </summary>
    public class CustomHeaderNames
    {
      public const string CustomHeaderName = "SpectreSecurity";
      public const string KeyName = "SpectreSecurity";
      public const string CustomHeaderNamespace = "http://pg.torritix.com/spectre/security/ws";
    }

    /// <summary>
    /// Implements both inspector interfaces so one type serves the client and service sides;
    /// CustomBehavior creates a separate instance for each. Settings arrive through write-only
    /// properties and the public SpectreAdminPass field.
    /// </summary>
    public class CustomMessageInspector : IDispatchMessageInspector, IClientMessageInspector
    {
        string m_strVCHost = string.Empty;
        System.Security.SecureString m_sessionid;
        bool m_bOldSpectreHost;
        public System.Security.SecureString SpectreAdminPass;

        public System.Security.SecureString SessionID { set { m_sessionid = value; } }

        public string VCHost { set { m_strVCHost = value; } }

        public bool OldSpectreHost { set { m_bOldSpectreHost = value; } }

        #region IDispatchMessageInspector Members

        /// <summary>
        /// Service side: finds the SpectreSecurity header by name and namespace, parses its key and
        /// stores it under key in the current operation's incoming message properties. A missing
        /// header or unparsed key leaves the properties unchanged. Null is returned as correlation
        /// state, and BeforeSendReply does nothing with it.
        /// </summary>
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            int headerPosition = request.Headers.FindHeader(CustomHeaderNames.CustomHeaderName, CustomHeaderNames.CustomHeaderNamespace);
            if (headerPosition < 0)
                return null;
            var headerReader = request.Headers.GetReaderAtHeader(headerPosition);
            var customHeader = SpectreCustomHeader.ReadHeader(headerReader);
            if (customHeader != null)
                OperationContext.Current.IncomingMessageProperties.Add("key", customHeader.Key);
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {

        }

        #endregion

        #region IClientMessageInspector Members

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {

        }

        /// <summary>
        /// Client side: replaces the request with a copy made from a buffered version, then adds a
        /// new SpectreCustomHeader built from the inspector's settings and a fresh GUID key. Each
        /// outgoing message thus carries its own header instance. Returning null means
        /// AfterReceiveReply receives no correlation state.
        /// </summary>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            MessageBuffer buffer = request.CreateBufferedCopy(Int32.MaxValue);
            request = buffer.CreateMessage();
            request.Headers.Add(new SpectreCustomHeader(Guid.NewGuid().ToString(), m_strVCHost, SpectreAdminPass, m_sessionid, m_bOldSpectreHost));

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Endpoint behavior, also allowed as a class attribute, that carries the identification values
    /// from the SpectreConfig factories to the inspectors.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomBehavior : Attribute, IEndpointBehavior
    {
        string m_strVCHost = string.Empty;
        System.Security.SecureString m_sessionid;
        bool bOldSpectreHost;

        public System.Security.SecureString SessionID { set { m_sessionid = value; } }
        public System.Security.SecureString SpectreAdminPass;

        public string VCHost { set { m_strVCHost = value; } }

        /// <summary>
        /// This two-argument form leaves the old-host flag false and SpectreAdminPass null, so
        /// requests use the session identification branch.
        /// </summary>
        public CustomBehavior(string VCHost, System.Security.SecureString sessionID)
        {
            m_strVCHost = VCHost;
            m_sessionid = sessionID;
        }

        public CustomBehavior(string VCHost, System.Security.SecureString SpectrePass, System.Security.SecureString sessionID, bool bOldSpectre)
        {
            m_strVCHost = VCHost;
            m_sessionid = sessionID;
            SpectreAdminPass = SpectrePass;
            bOldSpectreHost = bOldSpectre;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        { }

        /// <summary>
        /// When WCF applies the behavior to the client runtime, the stored values are copied into a
        /// new inspector. Later changes to this behavior's properties do not reach that inspector.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
        {
            CustomMessageInspector inspector = new CustomMessageInspector();
            inspector.VCHost = m_strVCHost;
            inspector.SessionID = m_sessionid;
            inspector.SpectreAdminPass = SpectreAdminPass;
            inspector.OldSpectreHost = bOldSpectreHost;
            clientRuntime.MessageInspectors.Add(inspector);
        }

        /// <summary>
        /// Service side: adds a new inspector to every endpoint on the same channel dispatcher, not
        /// only the endpoint being configured. SpectreAdminPass is not copied, since
        /// AfterReceiveRequest never reads it.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
        {
            ChannelDispatcher dispatcher = endpointDispatcher.ChannelDispatcher;

            if (dispatcher != null)
            {
                foreach (EndpointDispatcher ed in dispatcher.Endpoints)
                {
                    CustomMessageInspector inspector = new CustomMessageInspector();
                    inspector.VCHost = m_strVCHost;
                    inspector.SessionID = m_sessionid;
                    inspector.OldSpectreHost = bOldSpectreHost;
                    ed.DispatchRuntime.MessageInspectors.Add(inspector);
                }
            }
        }

        public void Validate(ServiceEndpoint endpoint)
        { }
    }
}
