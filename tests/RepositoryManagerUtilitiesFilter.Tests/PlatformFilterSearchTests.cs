/*
 * Builds a two-model catalog from XML fragments, loads it, and runs the platform filter the way
 * the filter pane does. Systems, Bundle and Component each render one element for a model name.
 * Model R1 gets bundle B-R1 and package a.exe; R2 gets B-R2 and b.exe. Selecting only the R2
 * platform narrows both the bundle search and the component search to R2's entries. A filter built
 * with every platform selected returns both bundles. Dispose removes the folder made by the field
 * initializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using Xunit;

namespace RepositoryManagerUtilitiesFilter.Tests
{
    /// <summary>
    /// The filter pane's Search: the platforms selected in the brand tree become the platform
    /// criterion (Utility.CreateSearchFilterForOSAndSystems), and the repository's bundles and
    /// components are searched with it as the data store searches them.
    /// </summary>
    public class PlatformFilterSearchTests : IDisposable
    {
        /// <summary>
        /// CreateDirectory returns the DirectoryInfo, so the folder exists before the test body
        /// runs without needing a constructor; FullName gives the absolute path.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "PlatformFilter_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static string Systems(string model)
        {
            // systemID is the model prefixed with "0", so "R1" gives "0R1". The model's display
            // text is the model name itself, which is what the ModelName comparison in the test
            // matches.
            return $@"<Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""0{model}""><Display lang=""en"">{model}</Display></Model></Brand>";
        }

        private static string Bundle(string model, string file)
        {
            // Doubled quotes inside a verbatim interpolated string stand for one quote character.
            // The bundle's single package path is the same file name its component uses.
            return $@"<SoftwareBundle bundleID=""B-{model}"" dateTime=""2020-01-01T00:00:00"" vendorVersion=""1.0"" path=""B-{model}.xml"">
  <Name><Display lang=""en"">Bundle {model}</Display></Name>
  <TargetSystems>{Systems(model)}</TargetSystems>
  <TargetOSes><OperatingSystem osCode=""WIN"" osVendor=""Microsoft""/></TargetOSes>
  <Contents><Package path=""{file}""/></Contents>
</SoftwareBundle>";
        }

        private static string Component(string model, string file)
        {
            // Every attribute that must differ per package is derived from the file name; for
            // example, "a.exe" gives releaseID "R-a.exe" and hashMD5 "a.exeMD5".
            return $@"<SoftwareComponent releaseID=""R-{file}"" path=""{file}"" hashMD5=""{file}MD5"" dateTime=""2020-01-01T00:00:00"" releaseDate=""January 01, 2020"" vendorVersion=""1.0"" torritixVersion=""1.0"" packageID=""{file}"" packageType=""LWXP"">
  <Name><Display lang=""en"">{file} driver</Display></Name>
  <ComponentType value=""DRVR""><Display lang=""en"">Driver</Display></ComponentType>
  <SupportedSystems>{Systems(model)}</SupportedSystems>
  <SupportedOperatingSystems><OperatingSystem osCode=""W12"" osVendor=""Microsoft"" osArch=""x64"" majorVersion=""6"" minorVersion=""2""><Display lang=""en"">Windows Server 2012</Display></OperatingSystem></SupportedOperatingSystems>
</SoftwareComponent>";
        }

        [Fact]
        public void PlatformSelectionNarrowsTheBundlesAndComponentsFound()
        {
            string strCatalog = Path.Combine(_dir, "Catalog.xml");
            // baseLocation is empty, and a fresh Guid as releaseID gives each run its own catalog
            // ID.
            File.WriteAllText(strCatalog, $@"<?xml version=""1.0"" encoding=""utf-8""?>
<Manifest baseLocation="""" dateTime=""2020-01-01T00:00:00"" releaseID=""{Guid.NewGuid()}"" name=""Lab"" description=""test catalog"">
{Bundle("R1", "a.exe")}
{Bundle("R2", "b.exe")}
{Component("R1", "a.exe")}
{Component("R2", "b.exe")}
</Manifest>");
            // The package files are written beside Catalog.xml.
            File.WriteAllText(Path.Combine(_dir, "a.exe"), "a");
            File.WriteAllText(Path.Combine(_dir, "b.exe"), "b");
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(strCatalog, ref repository);
            Assert.True(status.Status == eStatus.Success, status.Message);
            string strError = "";
            List<IPlatform> platforms = new List<IPlatform>();
            // Lists the repository's platforms; the R2 entry is picked from this list by model
            // name.
            Assert.True(RepositoryOperations.GetSytemsForRepository(repository, ref platforms, ref strError), strError);
            List<IPlatform> selection = platforms.Where(p => p.ModelName == "R2").ToList();

            // With All as the OS mode and false as the second argument, only the selected
            // platforms form a criterion.
            SearchFilters filters = Utility.CreateSearchFilterForOSAndSystems(OperatingSystemFilter.All, false, selection);
            List<IBundle> bundles = null;
            Assert.True(BundleOperations.GetBundlesForRepository(filters, repository, ref bundles, ref strError), strError);
            List<IComponent> components = new List<IComponent>();
            Assert.True(ComponentOperations.GetComponents(filters, repository, null, ref components, false, ref strError), strError);

            // The OS mode All contributes no text, so the filter's string is just the anchored
            // model name.
            Assert.Equal("^R2$", filters.ToString());
            Assert.Equal(new[] { "Bundle R2" }, bundles.Select(b => b.Name));
            Assert.Equal(new[] { "b.exe" }, components.Select(c => c.FileName));

            // With every platform selected there is no platform criterion.
            SearchFilters all = Utility.CreateSearchFilterForOSAndSystems(OperatingSystemFilter.All, true, null);
            // The list from the previous search is passed in again. Getting back two names rather
            // than three shows the list is refilled, not appended to.
            Assert.True(BundleOperations.GetBundlesForRepository(all, repository, ref bundles, ref strError), strError);
            // Sorted because the search's result order is not asserted.
            Assert.Equal(new[] { "Bundle R1", "Bundle R2" }, bundles.Select(b => b.Name).OrderBy(n => n));
        }
    }
}
