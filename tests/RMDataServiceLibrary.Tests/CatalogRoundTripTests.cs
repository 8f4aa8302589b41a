/*
 * Tests that a small catalog, written to a temporary folder as UTF-16, comes back unchanged
 * through the parser's import and export classes. ImportCatalog reads the file either as a
 * Manifest object graph or as a RepositoryCoreModel, and ExportCatalog writes a Manifest back to
 * disk. The tests compare either the two XML trees or a text form of the model that Describe
 * builds without generated ids. Two further tests feed RepositoryTables directly: one calls a
 * non-public system importer through reflection, and the other builds a bundle row with
 * CreateDbBundle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using RMDataServiceLibrary.CatalogParser;
using RMDataServiceLibrary.CatalogParser.Export;
using RMDataServiceLibrary.CatalogParser.Import;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDatabase.Create;
using RMDataServiceLibrary.RMDataStructure;
using Xunit;

namespace RMDataServiceLibrary.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh folder from the
    /// constructor, with the catalog freshly written, and loses the folder in Dispose.
    /// </summary>
    public class CatalogRoundTripTests : IDisposable
    {
        // Written in the order and form XmlSerializer writes, so a read and write must give it back.
        private const string CatalogXml =
@"<?xml version=""1.0"" encoding=""utf-16""?>
<Manifest baseLocation=""downloads.example.test"" dateTime=""2020-03-05T10:00:00+00:00"" releaseID=""R1"" name=""Test catalog"" description=""Tiny catalog"">
  <SoftwareBundle schemaVersion=""1.0"" releaseID=""B1"" bundleID=""B1"" dateTime=""2020-03-05T10:00:00+00:00"" vendorVersion=""A01"" path=""F1/Bundle.xml"">
    <Name><Display lang=""en"">T100 (Windows)</Display></Name>
    <ComponentType value=""SBDL""><Display lang=""en"">System Bundle</Display></ComponentType>
    <Description><Display lang=""en"">Drivers for T100</Display></Description>
    <Category value=""SM""><Display lang=""en"">Systems Management</Display></Category>
    <TargetSystems><Brand key=""1"" prefix=""TX""><Display lang=""en"">Server</Display><Model systemID=""0ABC""><Display lang=""en"">T100</Display></Model></Brand></TargetSystems>
    <TargetOSes><OperatingSystem osCode=""WIN"" osVendor=""Microsoft""><Display lang=""en"">Windows</Display></OperatingSystem></TargetOSes>
    <RevisionHistory><Display lang=""en"">First release</Display></RevisionHistory>
    <ImportantInfo URL=""http://support.example.test/b"" />
    <Contents><Package path=""NIC_1.EXE"" /></Contents>
  </SoftwareBundle>
  <SoftwareComponent schemaVersion=""1.0"" releaseID=""C1"" releaseDate=""2020-03-01"" vendorVersion=""1.2.3"" torritixVersion=""1.2.3"" hashMD5=""0123456789abcdef0123456789abcdef"" path=""F1/NIC_1.EXE"" dateTime=""2020-03-05T10:00:00+00:00"" packageID=""P1"" packageType=""LWXP"">
    <Name><Display lang=""en"">NIC driver</Display></Name>
    <ComponentType value=""DRVR""><Display lang=""en"">Driver</Display></ComponentType>
    <Description><Display lang=""en"">Network driver</Display></Description>
    <LUCategory value=""NI""><Display lang=""en"">Network</Display></LUCategory>
    <Category value=""NI""><Display lang=""en"">Network</Display></Category>
    <SupportedDevices><Device componentID=""101"" embedded=""1""><Display lang=""en"">NIC</Display><Dependency componentType=""FRMW"" componentID=""7"" version=""1.0""><Display lang=""en"">Firmware</Display></Dependency><SubComponent subComponentID=""2"" version=""1.1""><Display lang=""en"">Port</Display></SubComponent><PCIInfo deviceID=""1639"" subDeviceID=""0237"" subVendorID=""1028"" vendorID=""14E4"" /></Device></SupportedDevices>
    <SupportedSystems><Brand key=""1"" prefix=""TX""><Display lang=""en"">Server</Display><Model systemID=""0ABC""><Display lang=""en"">T100</Display></Model></Brand></SupportedSystems>
    <SupportedOperatingSystems><OperatingSystem osCode=""W12"" osVendor=""Microsoft"" osArch=""x64"" majorVersion=""6"" minorVersion=""2"" spMajorVersion=""0"" spMinorVersion=""0""><Display lang=""en"">Windows Server 2012</Display><SupportedLanguages><Language lang=""en"">English</Language></SupportedLanguages></OperatingSystem></SupportedOperatingSystems>
    <ImportantInfo URL=""http://support.example.test/c""><Display lang=""en"">Read me</Display></ImportantInfo>
    <Criticality value=""2""><Display lang=""en"">Urgent</Display></Criticality>
    <Reserved><Data>R-1</Data></Reserved>
  </SoftwareComponent>
</Manifest>";

        /// <summary>
        /// The Guid in "N" form (32 hex digits, no hyphens) keeps each instance's folder apart from
        /// every other instance's.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CatalogRoundTrip" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Tests that need a changed catalog overwrite this same file before they read it.
        /// </summary>
        private readonly string source;

        public CatalogRoundTripTests()
        {
            Directory.CreateDirectory(dir);
            source = Path.Combine(dir, "Catalog.xml");
            // Encoding.Unicode writes UTF-16 with a byte order mark, so the file's bytes agree
            // with the encoding="utf-16" declaration in CatalogXml.
            File.WriteAllText(source, CatalogXml, Encoding.Unicode);
        }

        public void Dispose()
        {
            // The recursive delete also removes Written.xml and Exported.xml, which the tests
            // leave beside the catalog.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CatalogDocumentReadAndWrittenKeepsEveryElement()
        {
            string written = Path.Combine(dir, "Written.xml");
            // The Manifest goes straight from the reader to the writer with no model in between,
            // so this test checks only the serialization mapping.
            new ExportCatalog().WriteManifest(written, new ImportCatalog().ReadManifest(source));

            // XDocument.Load drops whitespace-only text, so indentation does not count, but
            // DeepEquals compares attributes and child elements in order. On failure, the message
            // shows the written file.
            Assert.True(XNode.DeepEquals(XDocument.Load(source).Root, XDocument.Load(written).Root), File.ReadAllText(written));
        }

        [Fact]
        public void ImportedCatalogExportedAndImportedAgainIsUnchanged()
        {
            // Describe turns the model into text, and the assertions below pick fragments out of
            // it. For example, Device componentID 101 with embedded "1" and its PCIInfo gives "Dev
            // 101 True NIC PCI 14E4/1639/1028/0237", with the PCI values in
            // vendor/device/subVendor/subDevice order.
            RepositoryCoreModel first = new ImportCatalog().ReadCatalog(source, DateTime.Now, source);
            string described = Describe(first);
            Assert.Contains("Dev 101 True NIC PCI 14E4/1639/1028/0237 Sub 2 1.1 Port Dep FRMW 7 1.0 Firmware", described);
            Assert.Contains("Sys 1 TX Server 0ABC T100", described);
            // "6.2 0.0" joins majorVersion.minorVersion and then spMajorVersion.spMinorVersion,
            // and the bracket lists each language as its code followed by its name.
            Assert.Contains("Os W12 Microsoft x64 6.2 0.0 Windows Server 2012 [en English]", described);
            Assert.Contains("BundleOs WIN Microsoft Windows", described);
            Assert.Contains("Contains NIC_1.EXE", described);
            Assert.Contains("Urgent", described);

            // The component is taken as read and given the devices, systems and operating systems
            // the export classes build from the model; exporting a whole component reads the database.
            Manifest manifest = new ImportCatalog().ReadManifest(source);
            // The bundles read from the file are replaced by the ones ExportBundle rebuilds from
            // the model, so a loss in that export shows up in the second import.
            manifest.SoftwareBundle = first.Bundles.Select(bundle => new ExportBundle().InputBundle(bundle, first)).ToArray();
            ComponentCoreModel component = first.Components.Single();
            ManifestSoftwareComponent exported = manifest.SoftwareComponent.Single();
            // Each of these three lists is narrowed to the entries whose Id appears in the
            // component's own id list before it is exported.
            exported.SupportedDevices = new ExportDevice(first).InputDevice(first.Devices.Where(dev => component.DeviceIds.Contains(dev.Id)).ToList());
            exported.SupportedSystems = new ExportSystem().InputComponentSystems(first.Systems.Where(sys => component.SystemIds.Contains(sys.Id)).ToList());
            exported.SupportedOperatingSystems = new ExportOperatingSystem().InputOperatingSystem(first.OperatingSystems.Where(os => component.OsIds.Contains(os.Id)).ToList(), first);
            string written = Path.Combine(dir, "Exported.xml");
            new ExportCatalog().WriteManifest(written, manifest);

            // Describe leaves out generated ids, so matching text means the second import rebuilt
            // the same names, versions, links and devices as the first.
            Assert.Equal(described, Describe(new ImportCatalog().ReadCatalog(written, DateTime.Now, written)));
        }

        [Fact]
        public void BrandWithoutDisplayIsReadWithoutBrandName()
        {
            // Replace changes every occurrence, so the brand Display goes from both the bundle's
            // TargetSystems and the component's SupportedSystems.
            File.WriteAllText(source, CatalogXml.Replace(@"<Display lang=""en"">Server</Display>", ""), Encoding.Unicode);

            // string.Join keeps the empty BrandName slot, which leaves two spaces between "TX" and
            // "0ABC".
            Assert.Contains("Sys 1 TX  0ABC T100", Describe(new ImportCatalog().ReadCatalog(source, DateTime.Now, source)));
        }

        /// <summary>
        /// The import into the database tables links a system whose brand and model have no
        /// Display to the component and then finds it again for the bundle.
        /// </summary>
        [Fact]
        public void ImporterLinksASystemWithoutBrandAndModelDisplay()
        {
            // The model's Display "T100" is also removed from both places, so the system has
            // neither a brand name nor a model name.
            File.WriteAllText(source, CatalogXml.Replace(@"<Display lang=""en"">Server</Display>", "")
                .Replace(@"<Display lang=""en"">T100</Display></Model>", "</Model>"), Encoding.Unicode);
            Manifest manifest = new ImportCatalog().ReadManifest(source);
            var tables = new RepositoryTables();
            // The type is looked up by its full name in ImportCatalog's assembly and is built with
            // the tables as its only constructor argument.
            Type importerType = typeof(ImportCatalog).Assembly.GetType("RMDataServiceLibrary.CatalogParser.ImportCatalog.SystemImporter");
            object importer = Activator.CreateInstance(importerType, tables);
            // The component's systems are read first and the bundle's second, so the bundle read
            // must find the system row that the component read added.
            foreach (object systems in new object[] { manifest.SoftwareComponent[0].SupportedSystems, manifest.SoftwareBundle[0].TargetSystems })
            {
                // ReadSystem is chosen by its parameter types: the runtime type of the systems
                // array and a Guid, which is a new value on each call.
                importerType.GetMethod("ReadSystem", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { systems.GetType(), typeof(Guid) }, null)
                    .Invoke(importer, new[] { systems, Guid.NewGuid() });
            }

            // The joined text has no "|", so there is exactly one system row. Its brand name and
            // model name are empty, which gives the double space and the trailing space.
            Assert.Equal("1 TX  0ABC ", string.Join("|", tables.Systems.Select(s => string.Join(" ", s.BrandKey, s.BrandPrefix, s.BrandName, s.ModelId, s.ModelName))));
            // One component link and one bundle link show that both reads reached the same row.
            Assert.Single(tables.ComponentSystem);
            Assert.Single(tables.BundleSystem);
        }

        /// <summary>
        /// A bundle whose category is in neither the tables nor the model is built without one.
        /// </summary>
        [Fact]
        public void BundleWithoutCategoryIsBuiltWithoutOne()
        {
            var tables = new RepositoryTables();
            // Only the bundle's Id is set, and the model holds no categories, so no category can
            // be found anywhere.
            new CreateDbBundle(tables, new RepositoryCoreModel()).CreateBundleRepo(new BundleCoreModel { Id = Guid.NewGuid() }, Guid.NewGuid());

            // Single also checks that exactly one bundle row was added.
            Assert.Null(tables.Bundles.Single().Category_Id);
        }

        /// <summary>
        /// The model as text without its generated ids, one line per bundle and component.
        /// </summary>
        private static string Describe(RepositoryCoreModel repo)
        {
            // The first line holds the header fields, and the lines after it follow the order of
            // repo.Bundles and then repo.Components.
            RepoHeaderCoreModel header = repo.RepoHeader;
            var lines = new List<string> { string.Join("|", header.Name, header.Description, header.BaseLocation, header.ReleaseId, header.CreationDate) };
            foreach (BundleCoreModel b in repo.Bundles)
            {
                // The Category, Type and Systems helpers return an empty string when nothing
                // matches, so a missing link leaves a blank field rather than throwing.
                lines.Add(string.Join("|", b.Name, b.Path, b.ReleaseId, b.VendorVersion, b.Description, b.RevisionHistory, b.ImportantInfo, b.AddedDate,
                    Category(repo, b.CategoryId), Type(repo, b.TypeId), Systems(repo, b.SystemIds),
                    string.Join(",", repo.BundleOs.Where(os => b.SupportedOsIds.Contains(os.Id)).Select(os => "BundleOs " + os.OsCode + " " + os.OsVendor + " " + os.OsName)),
                    string.Join(",", repo.Components.Where(c => b.ComponentIds.Contains(c.Id)).Select(c => "Contains " + c.FileName))));
            }
            // Devices, systems and operating systems are written out by content through the
            // model's sets, so the generated ids never appear in the text.
            foreach (ComponentCoreModel c in repo.Components)
            {
                lines.Add(string.Join("|", c.Name, c.Path, c.FileName, c.ReleasedId, c.VendorVersion, c.TorritixVersion, c.HashMd5, c.PackageId, c.PackageType,
                    c.CreationDate, c.ReleaseDate, c.Criticality, c.ImportantInfo, c.ImportantInfoDisplay, c.Description, string.Join(",", c.ReservedData),
                    Category(repo, c.Category), Type(repo, c.ComponentTypeId), string.Join(",", repo.LuCategories.Where(cat => cat.Id == c.LuCategoryId).Select(cat => cat.Code + " " + cat.Name)),
                    Systems(repo, c.SystemIds),
                    string.Join(",", repo.Devices.Where(d => c.DeviceIds.Contains(d.Id)).Select(d => string.Join(" ", "Dev", d.ComponentId, d.Embedded, d.Name,
                        string.Join(" ", d.PcInfoId.Select(id => repo.PcInfos[id]).Select(p => "PCI " + p.VendorId + "/" + p.DeviceId + "/" + p.SubVendorId + "/" + p.SubDeviceId)),
                        string.Join(" ", repo.SubComponentSet.Where(s => d.SubComponentIds.Contains(s.Id)).Select(s => "Sub " + s.SubComponentId + " " + s.Version + " " + s.Name)),
                        string.Join(" ", repo.DependencySet.Where(dep => d.DependencyIds.Contains(dep.Id)).Select(dep => "Dep " + dep.ComponentType + " " + dep.ComponentId + " " + dep.Version + " " + dep.Name))))),
                    string.Join(",", repo.OperatingSystems.Where(os => c.OsIds.Contains(os.Id)).Select(os => string.Join(" ", "Os", os.OsCode, os.OsVendor, os.OsArchitecture,
                        os.MajorVersion + "." + os.MinorVersion, os.SpMajorVersion + "." + os.SpMinorVersion, os.OsName,
                        "[" + string.Join(",", repo.Languages.Where(l => os.Languages.Contains(l.Id)).Select(l => l.LangCode + " " + l.LanguageName)) + "]")))));
            }
            // Environment.NewLine matches the line breaks in the failure text shown by
            // Assert.Equal.
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Matching by Id means a category missing from the model yields "" instead of an
        /// exception.
        /// </summary>
        private static string Category(RepositoryCoreModel repo, Guid id)
        {
            return string.Join(",", repo.Categories.Where(cat => cat.Id == id).Select(cat => cat.Code + " " + cat.Name));
        }

        private static string Type(RepositoryCoreModel repo, Guid id)
        {
            return string.Join(",", repo.ComponentTypes.Where(t => t.Id == id).Select(t => t.Code + " " + t.Name));
        }

        private static string Systems(RepositoryCoreModel repo, IEnumerable<Guid> ids)
        {
            // Systems come out in the order of repo.Systems, not in the order of the ids, so
            // reordering the ids alone does not change the text.
            return string.Join(",", repo.Systems.Where(s => ids.Contains(s.Id)).Select(s => string.Join(" ", "Sys", s.BrandKey, s.BrandPrefix, s.BrandName, s.SystemId, s.ModelName)));
        }
    }
}
