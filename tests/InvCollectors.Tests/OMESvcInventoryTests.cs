/*
 * Tests OMESvcInventory.GetInventoryXML against a SoapServer on the loopback address. One test
 * serves a SOAP response that wraps an inventory element at the web-service path and checks the
 * returned element and the single request. A theory answers every request with a fault under
 * status 401 or 500 and checks that the result is null and how the ref flag is left. Each test
 * builds its own server, and disposing it stops the listener.
 */
using System;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using Xunit;

namespace InvCollectors.Tests
{
    /// <summary>
    /// The OME web-service inventory (14 OMESvcInventory) against a local HTTPS server that
    /// answers as the console's IWS service does.
    /// </summary>
    public class OMESvcInventoryTests
    {
        static SecureString Secure(string text)
        {
            SecureString s = new SecureString();
            foreach (char c in text) s.AppendChar(c);
            return s;
        }

        [Fact]
        public void GetInventoryXML_ReturnsTheInventoryOfTheConsolesAnswer()
        {
            // Only the web-service path gets status 200; any other path gets an empty 404, so a
            // call to the wrong address fails the test. The inner SVMInventory declares xmlns="",
            // which puts it in no namespace, so Descendants("System") can find it by its plain
            // name.
            using (SoapServer server = new SoapServer((path, body) => path == "/OMEWebServices/WS.svc" ? Tuple.Create(200, SoapServer.Envelope(
                "<GetSoftwareInventoryResponse xmlns=\"http://tempuri.org/\"><GetSoftwareInventoryResult>" +
                "<SVMInventory xmlns=\"\" lang=\"en\"><System Name=\"srv1\" Model=\"R720\" systemID=\"04CE\" /></SVMInventory>" +
                "</GetSoftwareInventoryResult></GetSoftwareInventoryResponse>")) : Tuple.Create(404, "")))
            {
                bool authenticated = false;

                // The flag starts false, so the True assertion below can only pass if the method
                // set it.
                XElement inventory = new OMESvcInventory().GetInventoryXML(server.Host, "admin", "lab", Secure("pw"), ref authenticated);

                Assert.True(authenticated);
                Assert.Equal("SVMInventory", inventory.Name.LocalName);
                Assert.Equal("srv1", inventory.Descendants("System").Single().Attribute("Name").Value);
                // Each Requests entry is the path, a newline and the body, so the operation name
                // may match either part; Single also proves that only one request was made.
                Assert.Contains("GetSoftwareInventory", Assert.Single(server.Requests));
            }
        }

        /// <summary>
        /// The wizard asks for other credentials only when the console refused them; any other
        /// failure is reported as a connection error.
        /// </summary>
        [Theory]
        [InlineData(401, false)]
        [InlineData(500, true)]
        public void GetInventoryXML_FailsWithAuthenticatedFalseOnlyWhenTheCredentialsAreRefused(int status, bool expected)
        {
            using (SoapServer server = new SoapServer((path, body) => Tuple.Create(status, SoapServer.Fault("Server error", null))))
            {
                // The flag starts opposite to the expected value, so the check passes only if the
                // method wrote it. For 401, expected is false, so the flag starts true and must
                // turn false.
                bool authenticated = !expected;

                Assert.Null(new OMESvcInventory().GetInventoryXML(server.Host, "admin", "lab", Secure("pw"), ref authenticated));
                Assert.Equal(expected, authenticated);
            }
        }
    }
}
