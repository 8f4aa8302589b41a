using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;
using RepositoryManager;
using RepositoryManager.Utilities;
using Xunit;

namespace RepositoryManagerTests
{
    /// <summary>
    /// The Windows Forms program's jobs that run without WPF and without the SQL CE database:
    /// command-line help, the repository comparison and the bundle export to an existing
    /// repository, on catalogs held in memory.
    /// </summary>
    public class RepositoryManagerTests : IDisposable
    {
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RepositoryManagerTests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Writes a catalog whose one Windows bundle holds every component given as (file,
        /// version, md5, device); all run on system 0A1 under Windows Server 2012.
        /// </summary>
        private IRepository LoadCatalog(string strName, params (string File, string Version, string Md5, string Device)[] components)
        {
            string strComponents = string.Concat(components.Select(c =>
                $@"<SoftwareComponent releaseID=""R-{c.File}"" path=""FOLDER1/{c.File}"" hashMD5=""{c.Md5}"" dateTime=""2020-01-01T00:00:00"" releaseDate=""January 01, 2020"" vendorVersion=""{c.Version}"" torritixVersion=""{c.Version}"" packageID=""{c.File}"" packageType=""LWXP"">
  <Name><Display lang=""en"">{c.File} driver</Display></Name>
  <ComponentType value=""DRVR""><Display lang=""en"">Driver</Display></ComponentType>
  <Category value=""NI""><Display lang=""en"">Network</Display></Category>
  <Criticality value=""1""><Display lang=""en"">Recommended</Display></Criticality>
  <SupportedSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""0A1""><Display lang=""en"">R1</Display></Model></Brand></SupportedSystems>
  <SupportedOperatingSystems><OperatingSystem osCode=""W12"" osVendor=""Microsoft"" osArch=""x64"" majorVersion=""6"" minorVersion=""2""><Display lang=""en"">Windows Server 2012</Display></OperatingSystem></SupportedOperatingSystems>
  <SupportedDevices><Device componentID=""{c.Device}"" embedded=""0""><Display lang=""en"">{c.Device} adapter</Display></Device></SupportedDevices>
</SoftwareComponent>"));
            string strPackages = string.Concat(components.Select(c => $@"<Package path=""{c.File}""/>"));
            string strPath = Path.Combine(Directory.CreateDirectory(Path.Combine(m_dir, strName)).FullName, "Catalog.xml");
            File.WriteAllText(strPath, $@"<?xml version=""1.0"" encoding=""utf-8""?>
<Manifest baseLocation="""" dateTime=""2020-01-01T00:00:00"" releaseID=""{Guid.NewGuid()}"" name=""{strName}"" description=""test catalog"">
<SoftwareBundle bundleID=""B-{strName}"" dateTime=""2020-01-01T00:00:00"" vendorVersion=""1.0"" path=""B-{strName}.xml"">
  <Name><Display lang=""en"">Bundle {strName}</Display></Name>
  <TargetSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""0A1""><Display lang=""en"">R1</Display></Model></Brand></TargetSystems>
  <TargetOSes><OperatingSystem osCode=""WIN"" osVendor=""Microsoft""/></TargetOSes>
  <Contents>{strPackages}</Contents>
</SoftwareBundle>
{strComponents}
</Manifest>");
            // Loaded by the receiver itself: the program's load command first creates the
            // repository in the SQL CE database, which this host lacks.
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(strPath, ref repository);
            Assert.True(status.Status == eStatus.Success, status.Message);
            return repository;
        }

        private static object Field(object target, string strName)
        {
            return target.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        [Fact]
        public void HelpOptionWritesUsageWithoutStartingTheProgram()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                typeof(frmSplashScreen).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-server", "-?" } });
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("Usage: Repository Manager <?> <-server|client> <path>", output.ToString());
            Assert.Contains("Server mode is the default.", output.ToString());
        }

        /// <summary>
        /// The comparison form fills each report tab from the controller's diffs of the two
        /// repositories' components: base-only updates are offered for removal, comparison-only
        /// ones for adding.
        /// </summary>
        [Fact]
        public void RepositoryCompareFillsEachTabFromTheDiffOfTwoCatalogs()
        {
            IRepository baseRepository = LoadCatalog("Old", ("x_A01.exe", "1.0", "AAA", "D1"), ("y.exe", "1.0", "BBB", "D2"), ("w.exe", "1.0", "CCC", "D4"));
            IRepository comparisonRepository = LoadCatalog("New", ("x_A02.exe", "2.0", "DDD", "D1"), ("y.exe", "1.0", "EEE", "D2"), ("z.exe", "1.0", "FFF", "D3"));
            int iAllSections = (int)(eDiffReportOptions.NewerVersions | eDiffReportOptions.ChangedFiles | eDiffReportOptions.AddedUpdates | eDiffReportOptions.RemovedUpdates);

            using (frmRepositoryCompare form = new frmRepositoryCompare(ref baseRepository, ref comparisonRepository, iAllSections, null))
            {
                // The form's own start (InitDataAndControls) first asks the SQL CE database whether
                // the base repository is read-only; the grids are then filled by ProcessDataGrids.
                typeof(frmRepositoryCompare).GetMethod("ProcessDataGrids", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);

                Func<string, string, List<string>> column = (strGrid, strColumn) =>
                    ((DataTable)((DataGridView)Field(form, strGrid)).DataSource).Rows.Cast<DataRow>().Select(r => (string)r[strColumn]).OrderBy(s => s).ToList();
                Assert.Equal(new[] { "x_A01.exe" }, column("dgNewVersions", "Base File Name"));
                Assert.Equal(new[] { "x_A02.exe" }, column("dgNewVersions", "Comparison File Name"));
                Assert.Equal(new[] { "y.exe" }, column("dgChangedFiles", "File Name"));
                Assert.Equal(new[] { "w.exe", "x_A01.exe" }, column("dgUpdatesToRemove", "File Name"));
                Assert.Equal(new[] { "x_A02.exe", "z.exe" }, column("dgUpdatesToAdd", "File Name"));
            }
        }

        /// <summary>
        /// Export to an existing repository adds the selected bundles, with their components, to
        /// every destination the wizard collected.
        /// </summary>
        [Fact]
        public void ExportBundlesAddsTheBundlesToTheChosenRepository()
        {
            IRepository source = LoadCatalog("Source", ("a.exe", "1.0", "AAA", "D1"), ("b.exe", "1.0", "BBB", "D2"));
            IRepository destination = LoadCatalog("Destination", ("c.exe", "1.0", "CCC", "D3"));
            ExportData data = new ExportData();
            data.Repository = source;
            data.SelectedBundles = ((RepositoryController.Objects.Repository)source).Bundles.ToList();
            data.SelectedRepositories = new List<IRepository> { destination };
            string strError = "";

            using (var form = new RepositoryManager.ExportBundlesWizard.frmExportBundles(null, ref data))
            {
                object[] args = { data.SelectedRepositories, data.SelectedBundles, strError };
                bool bExported = (bool)form.GetType().GetMethod("ExportToExistingRepositories", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
                Assert.True(bExported, (string)args[2]);
            }

            RepositoryController.Objects.Repository target = (RepositoryController.Objects.Repository)destination;
            Assert.Contains("Bundle Source", target.Bundles.Select(b => b.Name));
            Assert.Equal(new[] { "a.exe", "b.exe", "c.exe" }, target.Components.Select(c => c.FileName).OrderBy(n => n));
        }
    }
}
