/*
 * Collects host details and software inventory from a Spectre server through the SOAP clients
 * built by SpectreConfig, and asks the user whether to trust an HTTPS certificate that fails
 * validation. CheckSpectreConnection classifies the server, and the GetSessionID methods return a
 * session as a SecureString. GetHostList returns host,model strings that GetSoftwareInventory
 * splits to query each host, filling HostDetails, SoftwareInventoryList and HostErrorlist. Each
 * network method attaches ValidateRemoteCertificate to the process-wide ServicePointManager
 * callback for its duration and removes it in finally. Certificate decisions live in static
 * fields, so every instance shares them.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using RollingLog;
using System.Net;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Net.Security;
using InvCollectors.SpectreConsoleSDK;
using InvCollectors.SpectreConnectionProfile;
using InvCollectors.SpectreUpdate;
using InvCollectors.SpectreInventory;

namespace InvCollectors
{
    public class SpectreInventoryCollection
    {
        /// <summary>
        /// Static certificate state read by ValidateRemoteCertificate. The CertAccepted setter
        /// forces acceptance of any certificate. mbCertNotAccepted suppresses further prompts after
        /// a rejection, and mstrAcceptedCertHash remembers the certificate most recently accepted.
        /// </summary>
        static bool mbWebSiteCertAccepted;
        static bool mbCertNotAccepted;
        static string mstrAcceptedCertHash;
        /// <summary>
        /// Within this class these lists are filled only through the Host and HostSoftwareInventory
        /// setters, which GetSoftwareInventory always sets together. Entry i of HostDetails
        /// therefore belongs with entry i of SoftwareInventoryList. Neither list is cleared here,
        /// so repeated runs append.
        /// </summary>
        ArrayList HostInfo = new ArrayList();
        ArrayList SoftwareInventory = new ArrayList();
        /// <summary>
        /// Each entry is a two-element array holding the host string and an error text.
        /// </summary>
        public List<String[]> HostErrorlist = new List<String[]>();

        /// <summary>
        /// Result of CheckSpectreConnection. Unknown is returned when the probe fails with a
        /// non-SOAP-fault exception, or returns without any fault.
        /// </summary>
        public enum SpectreSupportVersions
        {
            SpectreNotDetected = 0,
            Spectre_IntialVersion_Detected,
            Spectre_Next_Detected,
            Unknown,
        }

        /// <summary>
        /// Progress counters set by GetSoftwareInventory. TotalSystems is the list size, and
        /// CurrentSystem counts hosts processed, including those whose errors were caught per host.
        /// </summary>
        public int CurrentSystem;
        public int TotalSystems;

        #region Propeties
        /// <summary>
        /// Write-only: each assignment appends to HostInfo instead of replacing a value;
        /// HostSoftwareInventory below works the same way.
        /// </summary>
        public InvCollectors.SpectreInventory.InventoryOverview Host
        {
            set
            {
                HostInfo.Add(value);
            }
        }

        public bool CertAccepted
        {
            set
            {
                mbWebSiteCertAccepted = value;
            }
        }

        public InvCollectors.SpectreUpdate.SoftwareIdentity[] HostSoftwareInventory
        {
            set
            {
                SoftwareInventory.Add(value);
            }
        }

        public ArrayList HostDetails
        {
            get
            {
                return HostInfo;
            }
        }

        public ArrayList SoftwareInventoryList
        {
            get
            {
                return SoftwareInventory;
            }
        }
        #endregion Propeties

        /// <summary>
        /// Get Sessionid for the user
        /// </summary>
        /// <returns>SessionID</returns>
        public System.Security.SecureString GetSessionID(string strSpectreHost, string strVCHost, string strUserName, System.Security.SecureString password)
        {
            // Logs in through a console client built with the literal host text VChost and no
            // session, so the request header carries an empty SessionId. The returned session
            // string is copied char by char into a SecureString. On a SpectreFault the warning is
            // logged and an empty SecureString is returned. Other exceptions propagate after
            // finally removes the certificate callback.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
            // Clears any earlier rejection so a certificate problem prompts the user again for
            // this login.
            mbCertNotAccepted = false;
            System.Security.SecureString secString = new System.Security.SecureString();
            try
            {
                ConsoleSDKPortClient objLoginClient = SpectreConfig.CreateConsoleSDKInstance(strSpectreHost, "VChost", null);
                string sessionid = string.Empty;
                sessionid = objLoginClient.GetSessionId(strVCHost, strUserName, SpectreCustomHeader.ConvertToUnsecureString(password), 30); //30 here means sessionid is valid for 30min
                foreach (char c in sessionid)
                {
                    secString.AppendChar(c);
                }
            }
            catch (System.ServiceModel.FaultException<InvCollectors.SpectreConsoleSDK.SpectreFault> ex)
            {
                RollingTrace.TraceWarning("Exception for host: " + strSpectreHost + " " + ex.Detail.details);
            }
            finally
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback -= ValidateRemoteCertificate;
            }
            return secString;
        }

        /// <summary>
        /// Get Sessionid for the user to Detect spectre version 1
        /// </summary>
        /// <returns>SessionID</returns>
        public System.Security.SecureString GetSessionID_For_Admin(string strSpectreHost, string strVCHost, string strUserName, System.Security.SecureString SpecHostPass, System.Security.SecureString VCHostPass)
        {
            // Same flow as GetSessionID, except the client identifies itself with SpecHostPass in
            // a trusted-application header, and VCHostPass is sent as the login password.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
            mbCertNotAccepted = false;
            System.Security.SecureString secString = new System.Security.SecureString();
            try
            {
                ConsoleSDKPortClient objLoginClient = SpectreConfig.CreateConsoleSDKInstance_forOldSpectre(strSpectreHost, SpecHostPass);
                string sessionid = string.Empty;
                sessionid = objLoginClient.GetSessionId(strVCHost, strUserName, SpectreCustomHeader.ConvertToUnsecureString(VCHostPass), 30); //30 here means sessionid is valid for 30min
                foreach (char c in sessionid)
                {
                    secString.AppendChar(c);
                }
            }
            catch (System.ServiceModel.FaultException<InvCollectors.SpectreConsoleSDK.SpectreFault> ex)
            {
                RollingTrace.TraceWarning("Exception for host: " + strSpectreHost + " " + ex.Detail.details);
            }
            finally
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback -= ValidateRemoteCertificate;
            }
            return secString;
        }


        /// <summary>
        /// Probes the server by requesting a session with dummy names and a null password, then
        /// classifies the resulting SOAP fault. A message containing access is denied, compared in
        /// lower case, means Spectre_IntialVersion_Detected. Any other non-empty message means
        /// Spectre_Next_Detected, and an empty message means SpectreNotDetected. This method does
        /// not reset mbCertNotAccepted, so after an earlier rejection an invalid certificate is
        /// refused without a prompt, ending in Unknown.
        /// </summary>
        public SpectreSupportVersions CheckSpectreConnection(string strSpectreHost)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
            try
            {
                ConsoleSDKPortClient objLoginClient = SpectreConfig.CreateConsoleSDKInstance(strSpectreHost, "VChost", null);
                objLoginClient.GetSessionId("temp", "temp", null, 30); //30 here means sessionid is valid for 30min
            }
            catch (FaultException ex1)
            {
                //This is the way to discover spectre V1 app
                String error = ex1.Message;
                RollingTrace.TraceWarning("Exception for host " + strSpectreHost + " : " + error);
                if (!string.IsNullOrEmpty(error))
                {
                    if (error.ToLower().Contains("access is denied"))
                    {
                        return SpectreSupportVersions.Spectre_IntialVersion_Detected;
                    }
                    return SpectreSupportVersions.Spectre_Next_Detected;
                }
                else if (string.IsNullOrEmpty(error))
                {
                    return SpectreSupportVersions.SpectreNotDetected;
                }
            }
            catch (Exception ex)
            {
                RollingTrace.TraceWarning("Exception for host " + strSpectreHost + " : " + ex.Message);
            }
            finally
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback -= ValidateRemoteCertificate;
            }
            return SpectreSupportVersions.Unknown;
        }

        /// <summary>
        /// Walks from registered consoles to inventoried hosts. Each console from
        /// FindRegisteredVCenters is asked for its connection profiles, and each profile's console
        /// entity name is collected. Each name is then checked with getInventoryCompletedHosts. Any
        /// exception ends the walk, is logged, and the entries gathered so far are returned.
        /// </summary>
        public ArrayList GetHostList(string strSpectreHost, string strVCHost, System.Security.SecureString sessionID)
        {
            ArrayList HostDetailsList = new ArrayList();
            try
            {
                mbCertNotAccepted = false;
                System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
                ConsoleSDKPortClient objConsoleClient = SpectreConfig.CreateConsoleSDKInstance(strSpectreHost, strVCHost, sessionID);
                InvCollectors.SpectreConsoleSDK.VCenter[] VCenterData = objConsoleClient.FindRegisteredVCenters();
                ArrayList CollectorEntityNames = new ArrayList();
                foreach (var VCenter in VCenterData)
                {
                    ConnectionProfilePortClient objConnectClient = SpectreConfig.CreateConnectionProfileInstance(strSpectreHost, strVCHost, sessionID);
                    InvCollectors.SpectreConnectionProfile.ProfileEntityMap[] ConnectionProfile = objConnectClient.getConnectionProfilesByConsole(VCenter.HostName);
                    if (ConnectionProfile != null)
                    {
                        foreach (var VMHost in ConnectionProfile)
                        {
                            CollectorEntityNames.Add(VMHost.consoleEntity.name);
                        }
                    }
                    else
                    {
                        continue;//no profiles for this console, check the next one
                    }
                }
                foreach (string EntityName in CollectorEntityNames)
                {
                    // A fresh client is made per entity name. The request array holds only that
                    // one name, so only the first response entry is examined. GetInventoryOverview
                    // is called only when that entry matches the name and reports
                    // inventoryComplete.
                    InventoryServicePortClient objinvClient = SpectreConfig.CreateInventoryServiceInstance(strSpectreHost, strVCHost, sessionID);
                    string[] arrayEntityName = new string[1];
                    arrayEntityName[0] = EntityName;
                    InvCollectors.SpectreInventory.getInventoryCompletedHostsResponseInventoryCompletedMap[] InventoryCompletedHosts
                        = objinvClient.getInventoryCompletedHosts(arrayEntityName);
                    if (InventoryCompletedHosts.First().hostIpaddress == arrayEntityName[0] && InventoryCompletedHosts.First().inventoryComplete)
                    {
                        InvCollectors.SpectreInventory.InventoryOverview invOverView = objinvClient.GetInventoryOverview(InventoryCompletedHosts.First().hostIpaddress);
                        // GetSoftwareInventory takes the text before the first comma as the host.
                        // A host with NICIPAddress h1 and ModelName M2 is listed as h1,M2 and
                        // later queried as h1.
                        string HostDetails = invOverView.NICIPAddress + "," + invOverView.ModelName;
                        HostDetailsList.Add(HostDetails);
                    }
                }
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Exception getting host list: " + ex.Message);
            }
            finally
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback -= ValidateRemoteCertificate;
            }
            return HostDetailsList;
        }

        /// <summary>
        /// Get Software inventory list
        /// </summary>
        /// <returns>whether the inventory collection completed</returns>
        public bool GetSoftwareInventory(string spectreHost, string VCHost, System.Security.SecureString sessionID, ArrayList HostList)
        {
            // Resets only the error list at the start of each run; HostInfo and SoftwareInventory
            // keep entries from earlier runs.
            HostErrorlist.Clear();
            System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
            try
            {
                CurrentSystem = 0;
                TotalSystems = HostList.Count;
                // A host is stored only when both its overview and its software list are non-null;
                // a null result skips it without an error entry. A fault or other exception adds
                // an error entry, and the loop moves on to the next host.
                foreach (var tuple in HostList)
                {
                    InventoryServicePortClient objInvClient = SpectreConfig.CreateInventoryServiceInstance(spectreHost, VCHost, sessionID);
                    // The cast sits outside the per-host try. A non-string entry therefore throws
                    // into the outer catch, which logs it and returns false, with earlier hosts
                    // already stored.
                    String hostValue = (String)tuple;
                    String strHost = hostValue.Split(',')[0];
                    try
                    {
                        InvCollectors.SpectreInventory.InventoryOverview invOverView = objInvClient.GetInventoryOverview(strHost);
                        if (invOverView != null)
                        {
                            UpdatePortClient objUpDateClient = SpectreConfig.CreateUpdateServiceInstance(spectreHost, VCHost, sessionID);
                            InvCollectors.SpectreUpdate.SoftwareIdentity[] swcollection = objUpDateClient.GetSoftwareInventory(strHost);
                            if (swcollection != null)
                            {
                                Host = invOverView;
                                HostSoftwareInventory = swcollection;
                            }
                        }
                    }
                    catch (System.ServiceModel.FaultException<InvCollectors.SpectreUpdate.SpectreFault> exw)
                    {
                        // SpectreFault details are recorded as given; other exceptions get a
                        // generic message, and their real text goes only to the log.
                        RollingTrace.TraceWarning("Exception for host: " + strHost + " " + exw.Detail.details);
                        HostErrorlist.Add(new String[] { strHost, exw.Detail.details });
                    }
                    catch (Exception exw)
                    {
                        RollingTrace.TraceWarning("Exception for host: " + strHost + " " + exw.Message);
                        HostErrorlist.Add(new String[] { strHost, "Unknown error. Check logs for more details." });
                    }
                    CurrentSystem++;
                }
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Exception getting software inventory: " + ex.Message);
                return false;
            }
            finally
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback -= ValidateRemoteCertificate;
            }
            // true means the loop finished, even when HostErrorlist holds failures.
            return true;
        }

        /// <summary>
        /// Validates certificate for communication
        /// </summary>
        internal static bool ValidateRemoteCertificate(Object sender, X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors policyErrors)
        {
            // Checks run in order: no SSL policy errors, the global CertAccepted override, or a
            // case-insensitive hash match with the last accepted certificate each accept at once.
            // Otherwise, if no rejection is on record, the user sees a warning dialog. If a
            // rejection is on record, the certificate is refused without a prompt.
            if (policyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;

            if (mbWebSiteCertAccepted)
                return true;

            //if user already accepted this cert, don't display again.
            if (cert != null && mstrAcceptedCertHash != null &&
                string.Equals(cert.GetCertHashString(), mstrAcceptedCertHash, StringComparison.OrdinalIgnoreCase))
                return true;

            //If certificate already rejected once don't show again
            if (!mbCertNotAccepted)
            {
                // A dialog result of true accepts and stores this certificate's hash, replacing
                // any earlier one. False or no result records a rejection that lasts until a login
                // or GetHostList resets mbCertNotAccepted. An exception while building or showing
                // the dialog refuses the certificate and leaves the stored state unchanged.
                try
                {
                    // Create the message box
                    FileSecurity.WebSecurityWarningMessage box = new FileSecurity.WebSecurityWarningMessage();
                    // Set the dialog message
                    box.StatusIcon = box.STATUS_ICON_WARNING;
                    if (cert != null)
                    {
                        // Subject and Issuer are split on commas and reduced to their CN and O
                        // values for display. For issuer CN=Root, O=Org the parts are CN=Root and
                        // O=Org with a leading space, giving Root, a CRLF, then Org. A later CN
                        // part replaces the text built so far, while an O part appends to it.
                        string[] components1 = cert.Subject.Split(',');
                        string[] components2 = cert.Issuer.Split(',');
                        String strIssuer = string.Empty;
                        String strSubject = string.Empty;
                        foreach (string value in components2)
                        {
                            if (value.ToUpper().Contains("CN="))
                            {
                                strIssuer = value.Substring(value.IndexOf("CN=") + 3) + "\r\n";
                            }
                            if (value.ToUpper().Contains("O="))
                            {
                                strIssuer += value.Substring(value.IndexOf("O=") + 2);
                            }
                        }
                        foreach (string value in components1)
                        {
                            if (value.ToUpper().Contains("CN="))
                            {
                                strSubject = value.Substring(value.IndexOf("CN=") + 3) + "\r\n";
                            }
                            if (value.ToUpper().Contains("O="))
                            {
                                strSubject += value.Substring(value.IndexOf("O=") + 2);
                            }
                        }
                        box.IssuedBy = strIssuer;
                        box.IssuedTo = strSubject;
                        box.SiteCertificate = cert;
                    }
                    // Show the message box
                    var result = box.ShowDialog();
                    bool accepted = result.HasValue && result.Value;
                    if (!accepted)
                    {
                        mbCertNotAccepted = true;
                    }
                    else if (cert != null)
                    {
                        mstrAcceptedCertHash = cert.GetCertHashString();
                    }
                    return accepted;
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceWarning("Exception showing web certificate warning: " + ex.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

    }
}
