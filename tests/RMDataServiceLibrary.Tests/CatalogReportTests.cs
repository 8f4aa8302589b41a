/*
 * Tests the catalog report path: a small manifest is built from the Bundle and Component
 * fragments, read by ImportCatalog, rewritten by ExportCatalog and then turned into HTML whose
 * headings and table rows are checked. A second test calls the post-processing step directly on a
 * hand-written catalog. Each test gets its own temp folder, created when the field is initialized
 * and deleted recursively in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using RMDataServiceLibrary.CatalogParser.Export;
using RMDataServiceLibrary.CatalogParser.Import;
using RMDataServiceLibrary.DataServiceAPI;
using Xunit;

namespace RMDataServiceLibrary.Tests
{
    /// <summary>
    /// The report a saved repository gets beside its catalog: the catalog is written by the export
    /// writer, then ExportCatalogController's report step transforms it with Catalog2Html.xsl.
    /// </summary>
    public class CatalogReportTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes into a fresh folder named
        /// with a dash-free GUID.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CatalogReport" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static string Component(string path, string name, string version)
        {
            // Only path, name and version vary; the fixed releaseDate 2020-03-01 and the Driver
            // and Network displays reappear in every expected report row.
            return $@"<SoftwareComponent releaseID=""R-{name}"" releaseDate=""2020-03-01"" vendorVersion=""{version}"" hashMD5=""0123456789abcdef0123456789abcdef"" path=""{path}"" dateTime=""2020-03-05T10:00:00+00:00"" packageType=""LWXP"">
    <Name><Display lang=""en"">{name}</Display></Name>
    <ComponentType value=""DRVR""><Display lang=""en"">Driver</Display></ComponentType>
    <Category value=""NI""><Display lang=""en"">Network</Display></Category>
  </SoftwareComponent>";
        }

        private static string Bundle(string id, string name, params string[] packages)
        {
            // The fixed vendorVersion A01 is why each expected heading ends in "(A01)"; packages
            // are given by file name alone.
            return $@"<SoftwareBundle bundleID=""{id}"" dateTime=""2020-03-05T10:00:00+00:00"" vendorVersion=""A01"" path=""{id}.xml"">
    <Name><Display lang=""en"">{name}</Display></Name>
    <Contents>{string.Concat(packages.Select(p => $@"<Package path=""{p}"" />"))}</Contents>
  </SoftwareBundle>";
        }

        [Fact]
        public void ReportOfAWrittenCatalogListsEachBundleWithItsComponents()
        {
            string source = Path.Combine(dir, "Source.xml");
            // Written with Encoding.Unicode so the bytes match the utf-16 declaration.
            File.WriteAllText(source, $@"<?xml version=""1.0"" encoding=""utf-16""?>
<Manifest baseLocation=""downloads.example.test"" dateTime=""2020-03-05T10:00:00+00:00"" releaseID=""R1"" name=""Lab servers"" description=""Tiny catalog"">
  {Bundle("B1", "T100 (Windows)", "NIC_1.EXE", "RAID_2.EXE")}
  {Bundle("B2", "T200 (Windows)", "BIOS_3.EXE")}
  {Component("F1/NIC_1.EXE", "NIC driver", "1.2.3")}
  {Component("F2/RAID_2.EXE", "RAID driver", "4.5")}
  {Component("BIOS_3.EXE", "BIOS", "2.0.1")}
</Manifest>", Encoding.Unicode);
            string catalog = Path.Combine(dir, "Catalog.xml");
            // Import then export, so the report reads the catalog as the export writer produces
            // it.
            new ExportCatalog().WriteManifest(catalog, new ImportCatalog().ReadManifest(source));

            // The report is expected beside the catalog as Report_Catalog.html.
            Assert.True(ExportCatalogController.GenerateReportFromXML(catalog, Path.Combine(dir, "Repository.cab")));

            XElement html = XElement.Load(Path.Combine(dir, "Report_Catalog.html"));
            Assert.Contains("Lab servers", (string)html.Element("head").Element("title"));
            XElement body = html.Element("body");
            // One h2 per bundle, in manifest order.
            Assert.Equal(new[] { "T100 (Windows) (A01)", "T200 (Windows) (A01)" }, body.Elements("h2").Select(h => h.Value));
            // The first row of each table is skipped as its header; the other rows become their
            // cells joined by "|".
            string[][] tables = body.Elements("table")
                .Select(t => t.Elements("tr").Skip(1).Select(tr => string.Join("|", tr.Elements("td").Select(td => td.Value))).ToArray()).ToArray();
            // F1/NIC_1.EXE shows as NIC_1.EXE, so a component matches its package by file name,
            // and the last column drops the folder.
            Assert.Equal(new[]
            {
                new[] { "NIC driver|1.2.3|Driver|Network|2020-03-01|NIC_1.EXE", "RAID driver|4.5|Driver|Network|2020-03-01|RAID_2.EXE" },
                new[] { "BIOS|2.0.1|Driver|Network|2020-03-01|BIOS_3.EXE" },
            }, tables);
        }

        /// <summary>
        /// Post-processing wraps display texts in CDATA and keeps a Display written with open and
        /// close tags but no text.
        /// </summary>
        [Fact]
        public void PostProcessingKeepsADisplayWithoutText()
        {
            string catalog = Path.Combine(dir, "Catalog.xml");
            // Display elements come in the order Name, ComponentType, Category, so the emptied
            // Category display is the third.
            File.WriteAllText(catalog, $@"<Manifest>{Component("NIC_1.EXE", "NIC driver", "1.2.3").Replace(@"<Display lang=""en"">Network</Display>", @"<Display lang=""en""></Display>")}</Manifest>");

            ExportCatalogController.PostProcessXmlOutput(catalog);

            XElement[] displays = XElement.Load(catalog).Descendants("Display").ToArray();
            Assert.Equal(new[] { "NIC driver", "Driver", "" }, displays.Select(d => d.Value));
            Assert.IsType<XCData>(displays[0].FirstNode);
            // The empty display stays without any child node, not even an empty CDATA.
            Assert.Null(displays[2].FirstNode);
        }
    }
}
