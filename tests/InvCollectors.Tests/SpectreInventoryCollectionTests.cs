/*
 * Tests SpectreInventoryCollection against SoapServer. Each test routes requests, by URL path or
 * by text in the request body, to canned SOAP replies, then checks both the collector's results
 * and the raw requests it sent. Every collector is created with CertAccepted set to true before
 * any call. The tests cover per-host inventory collection on success and on fault, session login
 * in two forms, telling the appliance version from a login fault, and building the host list
 * across several consoles.
 */
using System;
using System.Collections;
using System.Security;
using InvCollectors.SpectreInventory;
using InvCollectors.SpectreUpdate;
using Xunit;

namespace InvCollectors.Tests
{
    /// <summary>
    /// The vCenter inventory job (14 SpectreInventoryCollection) against a local HTTPS server
    /// that answers as the appliance does; the clients come from SpectreConfig.
    /// </summary>
    public class SpectreInventoryCollectionTests
    {
        /// <summary>
        /// Its ServiceTag is what the collection test checks. The host-list test reuses this reply
        /// with a NICIPAddress element spliced in after the service tag.
        /// </summary>
        const string Overview =
            "<GetInventoryOverviewResponse xmlns=\"http://pg.torritix.com/spectre/inventoryservice/ws\"><InventoryOverview>" +
            "<ModelName>PowerEdge R720</ModelName><HostName>esx1</HostName><ServiceTag>ABC1234</ServiceTag>" +
            "</InventoryOverview></GetInventoryOverviewResponse>";

        /// <summary>
        /// Holds a single softwareIdentity entry, so SoftwareInventoryList ends up as one array
        /// holding one element.
        /// </summary>
        const string Software =
            "<GetSoftwareInventoryResponse xmlns=\"http://pg.torritix.com/spectre/update/ws\">" +
            "<softwareIdentity><componentID>159</componentID><elementName>BIOS</elementName><versionString>2.5.4</versionString></softwareIdentity>" +
            "</GetSoftwareInventoryResponse>";

        static SecureString Secure(string text)
        {
            SecureString s = new SecureString();
            foreach (char c in text) s.AppendChar(c);
            return s;
        }

        /// <summary>
        /// Wraps a body in a SOAP envelope and pairs it with status 200.
        /// </summary>
        static Tuple<int, string> Ok(string body) => Tuple.Create(200, SoapServer.Envelope(body));

        [Fact]
        public void GetSoftwareInventory_CollectsOverviewAndSoftwareOfEachHost_WithTheSessionHeader()
        {
            using (SoapServer server = new SoapServer((path, body) =>
                path == "/Spectre/InventoryService" ? Ok(Overview) :
                path == "/Spectre/UpdateService" ? Ok(Software) : Tuple.Create(404, "")))
            {
                SpectreInventoryCollection spectre = new SpectreInventoryCollection { CertAccepted = true };

                // Hosts are given as "address,model" strings. Here there is one host, and the call
                // reports true.
                Assert.True(spectre.GetSoftwareInventory(server.Host, "vc.local", Secure("sid-1"), new ArrayList { "10.0.0.5,R720" }));

                Assert.Empty(spectre.HostErrorlist);
                Assert.Equal("ABC1234", ((InventoryOverview)Assert.Single(spectre.HostDetails)).ServiceTag);
                SoftwareIdentity bios = Assert.Single((SoftwareIdentity[])Assert.Single(spectre.SoftwareInventoryList));
                Assert.Equal("2.5.4", bios.versionString);
                Assert.Equal(2, server.Requests.Count);
                // Every request carries the session identification, built from the console address
                // argument and the session id read out of the SecureString.
                Assert.All(server.Requests, r => Assert.Contains(
                    "<Identification type=\"VCenterSessionIdentification\"><VCenterAddress>vc.local</VCenterAddress><SessionId>sid-1</SessionId>", r));
                Assert.Contains("<hostNameOrAddress>10.0.0.5</hostNameOrAddress>", server.Requests[1]);
            }
        }

        [Theory]
        [InlineData("No inventory for host", "No inventory for host")]
        [InlineData(null, "Unknown error. Check logs for more details.")]
        public void GetSoftwareInventory_RecordsAFailedHostWithTheFaultDetails(string details, string recorded)
        {
            // The inventory service answers normally, while every other path gets a 500 fault; a
            // null details value gives a fault with no detail element.
            using (SoapServer server = new SoapServer((path, body) =>
                path == "/Spectre/InventoryService" ? Ok(Overview) : Tuple.Create(500, SoapServer.Fault("Server error", details))))
            {
                SpectreInventoryCollection spectre = new SpectreInventoryCollection { CertAccepted = true };

                // The call still returns true although the host failed; the failure goes into
                // HostErrorlist as an address and message pair.
                Assert.True(spectre.GetSoftwareInventory(server.Host, "vc.local", Secure("sid-1"), new ArrayList { "10.0.0.5,R720" }));

                // When the fault has no detail, the generic text from the second data row is
                // recorded instead.
                Assert.Equal(new[] { "10.0.0.5", recorded }, Assert.Single(spectre.HostErrorlist));
                // HostDetails stays empty, so nothing is kept for a host whose software call
                // failed.
                Assert.Empty(spectre.HostDetails);
                // The failed host still counts as processed: one host gives CurrentSystem 1.
                Assert.Equal(1, spectre.CurrentSystem);
            }
        }

        [Theory]
        [InlineData(false, "<Identification type=\"VCenterSessionIdentification\"><VCenterAddress>VChost</VCenterAddress>")]
        [InlineData(true, "<Identification type=\"TrustedApplicationIdentification\"><ApplicationId>appliance-pw</ApplicationId>")]
        public void GetSessionID_LogsInThroughTheConsoleWithTheIdentificationOfItsVersion(bool oldAppliance, string identification)
        {
            using (SoapServer server = new SoapServer((path, body) => path == "/VCenter/ConsoleSDK"
                ? Ok("<GetSessionIdResponse xmlns=\"http://pg.torritix.com/vcenter/consolesdk/ws\"><sessionId>sess-9</sessionId></GetSessionIdResponse>")
                : Tuple.Create(404, "")))
            {
                SpectreInventoryCollection spectre = new SpectreInventoryCollection { CertAccepted = true };

                // The admin form sends the appliance password as ApplicationId under a
                // trusted-application identification. The plain form sends the literal VChost as
                // the address in its session identification, not the console address passed in.
                // Both forms put the console address, user and password into the login body.
                SecureString sid = oldAppliance
                    ? spectre.GetSessionID_For_Admin(server.Host, "vc.local", "admin", Secure("appliance-pw"), Secure("vc-pw"))
                    : spectre.GetSessionID(server.Host, "vc.local", "admin", Secure("vc-pw"));

                // ConvertToUnsecureString reads the returned SecureString back into a string to
                // compare it.
                Assert.Equal("sess-9", SpectreCustomHeader.ConvertToUnsecureString(sid));
                string request = Assert.Single(server.Requests);
                Assert.Contains(identification, request);
                Assert.Contains("<vCenterIP>vc.local</vCenterIP><UserName>admin</UserName><Password>vc-pw</Password>", request);
            }
        }

        [Theory]
        [InlineData(500, "Access is denied", SpectreInventoryCollection.SpectreSupportVersions.Spectre_IntialVersion_Detected)]
        [InlineData(500, "Invalid vCenter user", SpectreInventoryCollection.SpectreSupportVersions.Spectre_Next_Detected)]
        [InlineData(404, null, SpectreInventoryCollection.SpectreSupportVersions.Unknown)]
        public void CheckSpectreConnection_TellsTheApplianceVersionFromTheLoginFault(int status, string reason, SpectreInventoryCollection.SpectreSupportVersions expected)
        {
            // Every request gets the same status. A null reason gives an HTML page instead of a
            // SOAP fault.
            using (SoapServer server = new SoapServer((path, body) =>
                Tuple.Create(status, reason == null ? "<html>not here</html>" : SoapServer.Fault(reason, null))))
            {
                SpectreInventoryCollection spectre = new SpectreInventoryCollection { CertAccepted = true };

                // The version is told from the fault text: "Access is denied" maps to the initial
                // version, the invalid-user fault to the next one, and a 404 with no SOAP body to
                // Unknown.
                Assert.Equal(expected, spectre.CheckSpectreConnection(server.Host));
            }
        }

        [Fact]
        public void GetHostList_KeepsTheOtherConsolesHosts_WhenOneConsoleHasNoProfiles()
        {
            using (SoapServer server = new SoapServer((path, body) =>
                path == "/VCenter/ConsoleSDK" ? Ok("<FindRegisteredVCentersResponse xmlns=\"http://pg.torritix.com/vcenter/consolesdk/ws\">" +
                    "<VCenter><HostName>vc1</HostName></VCenter><VCenter><HostName>vc2</HostName></VCenter></FindRegisteredVCentersResponse>") :
                path == "/Spectre/ConnectionProfileService" ? Ok("<getConnectionProfilesByConsoleResponse xmlns=\"http://pg.torritix.com/spectre/connectionprofile/ws\"" +
                    (body.Contains(">vc2<") ? "><ProfileEntityMap><consoleEntity><name>10.0.0.5</name></consoleEntity></ProfileEntityMap></getConnectionProfilesByConsoleResponse>" : "/>")) :
                body.Contains("getInventoryCompletedHosts") ? Ok("<getInventoryCompletedHostsResponse xmlns=\"http://pg.torritix.com/spectre/inventoryservice/ws\">" +
                    "<InventoryCompletedMap><hostIpaddress>10.0.0.5</hostIpaddress><inventoryComplete>true</inventoryComplete></InventoryCompletedMap></getInventoryCompletedHostsResponse>") :
                Ok(Overview.Replace("</ServiceTag>", "</ServiceTag><NICIPAddress>10.0.0.5</NICIPAddress>"))))
            {
                SpectreInventoryCollection spectre = new SpectreInventoryCollection { CertAccepted = true };

                // The one entry pairs the address with ModelName from the overview, not with
                // anything from the profile, and vc1 having no profiles does not drop vc2's host.
                Assert.Equal("10.0.0.5,PowerEdge R720", Assert.Single(spectre.GetHostList(server.Host, "vc.local", Secure("sid-1"))));
            }
        }
    }
}
