using System;
using System.IO;
using System.Linq;
using Interfaces.Applications;
using RepositoryController.Receivers;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMDataModels;
using Xunit;

// The wizard and updater models are process-wide singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RMCoreLibrary.Tests
{
    /// <summary>
    /// A temporary folder with small catalogs written into it, loaded as repositories that hold
    /// their data themselves (no database); the wizard models are reset for each test.
    /// </summary>
    public abstract class TestCatalogs : IDisposable
    {
        protected readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RMCoreLibraryTests_" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Brand of system 0A1 in the catalogs written next.
        /// </summary>
        protected string SystemBrand = "PowerEdge";

        protected TestCatalogs()
        {
            Utility.RMMode = "Server";
            ModelManager.Instance.DisposeCreationWizardModelManager();
            ModelManager.Instance.GetUpdateModelManager().Dispose();
        }

        public virtual void Dispose()
        {
            Utility.RMMode = "Server";
            Directory.Delete(Dir, true);
        }

        /// <summary>
        /// Writes a catalog with one bundle per OS ("WIN" or "LIN") holding the components of that
        /// OS, given as (file, version, md5, os); every component runs on system 0A1 (model R1 of
        /// SystemBrand) and updates the device named by its file name up to the first '_' or '.'.
        /// </summary>
        protected string WriteCatalog(string name, params (string File, string Version, string Md5, string Os)[] components)
        {
            string strComponents = string.Concat(components.Select(c =>
                $@"<SoftwareComponent releaseID=""R-{c.File}"" path=""FOLDER1/{c.File}"" hashMD5=""{c.Md5}"" dateTime=""2020-01-01T00:00:00"" releaseDate=""January 01, 2020"" vendorVersion=""{c.Version}"" torritixVersion=""{c.Version}"" packageID=""{c.File}"" packageType=""{(c.Os == "WIN" ? "LWXP" : "LLXP")}"">
  <Name><Display lang=""en"">{c.File} driver</Display></Name>
  <ComponentType value=""DRVR""><Display lang=""en"">Driver</Display></ComponentType>
  <Category value=""NI""><Display lang=""en"">Network</Display></Category>
  <Criticality value=""1""><Display lang=""en"">Recommended</Display></Criticality>
  <SupportedSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">{SystemBrand}</Display><Model systemID=""0A1""><Display lang=""en"">R1</Display></Model></Brand></SupportedSystems>
  <SupportedOperatingSystems>{(c.Os == "WIN" ? @"<OperatingSystem osCode=""W12"" osVendor=""Microsoft"" osArch=""x64"" majorVersion=""6"" minorVersion=""2""><Display lang=""en"">Windows Server 2012</Display></OperatingSystem>" : @"<OperatingSystem osCode=""RHEL7"" osVendor=""Red Hat"" osArch=""x64"" majorVersion=""7"" minorVersion=""0""><Display lang=""en"">Red Hat Enterprise Linux 7</Display></OperatingSystem>")}</SupportedOperatingSystems>
  <SupportedDevices><Device componentID=""D-{c.File.Split('_', '.')[0]}"" embedded=""0""><Display lang=""en"">{c.File.Split('_', '.')[0]} adapter</Display></Device></SupportedDevices>
</SoftwareComponent>"));
            string strBundles = string.Concat(components.GroupBy(c => c.Os).Select(os =>
                $@"<SoftwareBundle bundleID=""B-{name}-{os.Key}"" dateTime=""2020-01-01T00:00:00"" vendorVersion=""1.0"" path=""B-{name}-{os.Key}.xml"" bundleType=""{(os.Key == "WIN" ? "BTW32" : "BTLX")}"">
  <Name><Display lang=""en"">{name} {os.Key} bundle</Display></Name>
  <TargetSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">{SystemBrand}</Display><Model systemID=""0A1""><Display lang=""en"">R1</Display></Model></Brand></TargetSystems>
  <TargetOSes><OperatingSystem osCode=""{os.Key}"" osVendor=""{(os.Key == "WIN" ? "Microsoft" : "Red Hat")}""/></TargetOSes>
  <Contents>{string.Concat(os.Select(c => $@"<Package path=""{c.File}""/>"))}</Contents>
</SoftwareBundle>"));
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Dir, name)).FullName, "Catalog.xml");
            File.WriteAllText(path, $@"<?xml version=""1.0"" encoding=""utf-8""?>
<Manifest baseLocation="""" dateTime=""2020-01-01T00:00:00"" releaseID=""{Guid.NewGuid()}"" name=""{name}"" description=""test catalog"">
{strBundles}
{strComponents}
</Manifest>");
            return path;
        }

        protected static IRepository Load(string path)
        {
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(path, ref repository);
            Assert.True(status.Status == eStatus.Success, status.Message);
            return repository;
        }
    }
}
