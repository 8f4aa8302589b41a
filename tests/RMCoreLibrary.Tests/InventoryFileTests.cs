using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using InvConvertors;
using RMCoreLibrary.CreationWizard;
using Xunit;

namespace RMCoreLibrary.Tests
{
    /// <summary>
    /// Jobs 9 and 19 with an inventory file: the inventory step checks the file against the shipped
    /// RMinventory.xsd (as GenericInventoryViewModel does, which looks for it beside the program),
    /// the file is converted with the shipped Ic2Lormeto.xsl (as LoadComplianceRule does, which
    /// looks for it beside its assembly), and the compliance run finds the updates of the
    /// converted inventory in the source catalog. The run is stopped after the matching, before
    /// anything reaches the database.
    /// </summary>
    public class InventoryFileTests : TestCatalogs
    {
        private static readonly string OutputDir = Path.GetDirectoryName(typeof(LoadComplianceRule).Assembly.Location);

        private const string Inventory = @"<?xml version=""1.0"" encoding=""utf-8""?>
<SVMInventory lang=""en"" schemaVersion=""1.0"">
  <System systemID=""0A1"" Model=""PowerEdge R1"" Name=""host1"" DeviceID=""ST1"">
    <Device componentID=""D-a"" display=""a adapter""><Application componentType=""DRVR"" version=""0.5"" display=""a driver"" /></Device>
    <Device componentID=""D-b"" display=""b adapter""><Application componentType=""DRVR"" version=""1.0"" display=""b driver"" /></Device>
    <OperatingSystem osVendor=""Microsoft"" osArch=""x64"" majorVersion=""6"" minorVersion=""2"" />
  </System>
</SVMInventory>";

        /// <summary>The schema's errors and warnings for a file, read as the inventory step reads it.</summary>
        private static List<string> Validate(string path)
        {
            var messages = new List<string>();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas.Add(null, Path.Combine(OutputDir, "RMinventory.xsd"));
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            settings.ValidationEventHandler += (sender, args) => messages.Add(args.Message);
            using (XmlReader reader = XmlReader.Create(new XmlTextReader(path) { XmlResolver = null }, settings))
            {
                while (reader.Read()) { }
            }
            return messages;
        }

        /// <summary>
        /// LoadComplianceRule.ConvertIc2LormetoXml's transform. The rule itself names the stylesheet
        /// by its assembly's code base URI, which Mono reads as a relative path.
        /// </summary>
        private static XDocument Convert(string path)
        {
            XPathDocument inventory;
            using (XmlReader reader = XmlReader.Create(path, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                inventory = new XPathDocument(reader);
            }
            StringWriter stringWriter = new StringWriter();
            XmlWriter writer = XmlWriter.Create(stringWriter, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = true, OmitXmlDeclaration = false });
            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(Path.Combine(OutputDir, "Ic2Lormeto.xsl"));
            writer.WriteStartDocument();
            transform.Transform(inventory, null, writer);
            return XDocument.Parse(stringWriter.ToString());
        }

        private string WriteInventory(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void InventoryFilePassesTheSchemaAndConvertsToTheInventoryTheComplianceRunReads()
        {
            string path = WriteInventory("inventory.xml", Inventory);
            Assert.Empty(Validate(path));

            XDocument converted = Convert(path);

            Assert.True(XNode.DeepEquals(XDocument.Parse(Inventory).Root, converted.Root), converted.ToString());

            InvCompliance.SetUseExistingRepository = true;
            InvCompliance.InputRepository = null;
            InvCompliance.CreateCompliantUpdates(converted, Load(WriteCatalog("source", ("a.exe", "1.0", "AAA", "WIN"), ("b.exe", "1.0", "BBB", "WIN"))), "Inv bundle for", "Inventory", "", false);
            var updates = (ArrayList)typeof(InvCompliance).GetField("compliantUpdates", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            CompliantUpdates update = Assert.Single(updates.Cast<CompliantUpdates>());
            Assert.Equal(new[] { "0A1", "PowerEdge R1", "a.exe" }, new[] { update.sysID, update.model, (string)update.component["FileName"] });
        }

        /// <summary>
        /// The step refuses what the compliance run cannot use: a system without its model, a
        /// device without its installed application.
        /// </summary>
        [Fact]
        public void SchemaRefusesASystemWithoutModelAndADeviceWithoutApplication()
        {
            string path = WriteInventory("incomplete.xml", Inventory.Replace(@" Model=""PowerEdge R1""", "")
                .Replace(@"<Device componentID=""D-b"" display=""b adapter""><Application componentType=""DRVR"" version=""1.0"" display=""b driver"" /></Device>", @"<Device componentID=""D-b"" />"));

            Assert.Equal(2, Validate(path).Count);
        }
    }
}
