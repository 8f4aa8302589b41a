using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryAPI.Commands;
using RepositoryController.Objects;
using RepositoryController.Receivers;
using RepositoryManager.Utilities;
using Utilities.BRIVOVO;
using Xunit;

namespace RepositoryAPITests
{
    /// <summary>
    /// The advanced commands as the WPF program's dialogs run them: started, polled until done,
    /// then asked for their report; on repositories loaded from small catalogs beside local update
    /// files.
    /// </summary>
    public class RepositoryApiTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RepositoryAPITests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Writes a catalog (and a small file per component) whose components, given as (file,
        /// type code), all run on system 0A1 under Windows; with bBundle one Windows bundle holds
        /// them all.
        /// </summary>
        private string WriteCatalog(string strName, bool bBundle, params (string File, string Type)[] components)
        {
            string strFolder = Directory.CreateDirectory(Path.Combine(_dir, strName)).FullName;
            string strComponents = string.Concat(components.Select(c =>
                $@"<SoftwareComponent releaseID=""R-{c.File}"" path=""{c.File}"" hashMD5=""{c.File}"" dateTime=""2020-01-01T00:00:00"" releaseDate=""January 01, 2020"" vendorVersion=""1.0"" torritixVersion=""1.0"" packageID=""{c.File}"" packageType=""LWXP"">
  <Name><Display lang=""en"">{c.File}</Display></Name>
  <ComponentType value=""{c.Type}""><Display lang=""en"">{(c.Type == "DRVR" ? "Driver" : "Application")}</Display></ComponentType>
  <Category value=""NI""><Display lang=""en"">Network</Display></Category>
  <Criticality value=""1""><Display lang=""en"">Recommended</Display></Criticality>
  <SupportedSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""0A1""><Display lang=""en"">R1</Display></Model></Brand></SupportedSystems>
  <SupportedOperatingSystems><OperatingSystem osCode=""W12"" osVendor=""Microsoft"" osArch=""x64"" majorVersion=""6"" minorVersion=""2""><Display lang=""en"">Windows Server 2012</Display></OperatingSystem></SupportedOperatingSystems>
</SoftwareComponent>"));
            string strBundle = !bBundle ? "" : $@"<SoftwareBundle bundleID=""B-{strName}"" dateTime=""2020-01-01T00:00:00"" vendorVersion=""1.0"" path=""B-{strName}.xml"" bundleType=""BTW32"">
  <Name><Display lang=""en"">Bundle {strName}</Display></Name>
  <TargetSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""0A1""><Display lang=""en"">R1</Display></Model></Brand></TargetSystems>
  <TargetOSes><OperatingSystem osCode=""WIN"" osVendor=""Microsoft""/></TargetOSes>
  <Contents>{string.Concat(components.Select(c => $@"<Package path=""{c.File}""/>"))}</Contents>
</SoftwareBundle>";
            foreach (var c in components)
            {
                File.WriteAllText(Path.Combine(strFolder, c.File), "payload " + c.File);
            }
            // The program's repositories carry GUIDs as IDs; the views are refreshed by them.
            string strPath = Path.Combine(strFolder, "Catalog.xml");
            File.WriteAllText(strPath, $@"<?xml version=""1.0"" encoding=""utf-8""?>
<Manifest baseLocation=""{strFolder}"" dateTime=""2020-01-01T00:00:00"" releaseID=""{Guid.NewGuid()}"" name=""{strName}"" description=""test catalog"">
{strBundle}{strComponents}
</Manifest>");
            return strPath;
        }

        private static Repository Load(string strPath)
        {
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(strPath, ref repository);
            Assert.True(status.Status == eStatus.Success, status.Message);
            return (Repository)repository;
        }

        private static List<string> FileNames(IEnumerable<IComponent> components)
        {
            return components.Select(c => c.FileName).OrderBy(n => n).ToList();
        }

        private static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "the command did not finish");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The component export wizard makes the bundle in the repository, gives it the chosen
        /// systems and OSes, then runs the copy and shows its report; a bundle of another OS keeps
        /// its content and the report names what was refused.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ComponentsCopiedToANewBundle(bool bWindowsBundle)
        {
            Repository repository = Load(WriteCatalog("RepoA", false, ("a.exe", "DRVR"), ("b.exe", "APAC")));
            List<IComponent> components = repository.Components.ToList();
            Bundle newBundle = null;
            repository.CreateNewBundle(bWindowsBundle ? BRIVOVOBundles.WindowsBundle : BRIVOVOBundles.LinuxBundle, "New", "1.0", ref newBundle);
            IController controller = Utility.CreateController();
            if (bWindowsBundle)
            {
                controller.AddOperatingSystemsToBundle(newBundle, ((Component)components[0]).OperatingSystems.ToList());
            }
            controller.AddPlatformsToBundle(newBundle, components[0].Platforms.ToList());

            var command = new AdvancedCompToBundle(components, new List<IBundle> { newBundle });
            Assert.Equal(eStatus.Success, command.Execute().Status);
            IProgress progress = null;
            WaitFor(() => (progress = command.GetProgress()).Completed == progress.Total);
            // The last step is counted before the worker rebuilds the repository's bundles, so
            // their components are read once the worker has ended.
            ((Thread)typeof(AdvancedCompToBundle).GetField("exportThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(command)).Join();
            IReport report = command.GetReport();

            if (bWindowsBundle)
            {
                Assert.Equal(SimpleReport.STATUS_ICON_SUCCESS, report.StatusIcon);
                Assert.Equal(new[] { "a.exe", "b.exe" }, FileNames(newBundle.Components));
            }
            else
            {
                Assert.Equal(SimpleReport.STATUS_ICON_WARNING, report.StatusIcon);
                Assert.Contains("did not copy", report.StatusMessage);
                Assert.Contains("incorrect OS:\na.exe\nb.exe", report.Body);
                Assert.Empty(newBundle.Components);
            }
        }

        /// <summary>
        /// Bundles exported into an existing repository arrive with their components; the
        /// repository is first saved aside so the export can be undone.
        /// </summary>
        [Fact]
        public void BundlesExportedToAnExistingRepository()
        {
            Repository source = Load(WriteCatalog("RepoA", true, ("a.exe", "DRVR"), ("b.exe", "APAC")));
            Repository target = Load(WriteCatalog("RepoB", true, ("c.exe", "DRVR")));
            string strError = null;

            var command = new AdvancedExpBundlestoRepo(new List<IRepository> { target }, source.Bundles.ToList(), ref strError);
            Assert.Equal(eStatus.Success, command.Execute().Status);
            IProgress progress = null;
            WaitFor(() => (progress = command.GetProgress()).Completed == progress.Total && !progress.ThreadAlive);

            // The snapshot is found by the repository's own ID, as other runs may save theirs beside it.
            string[] snapshots = Directory.GetDirectories(Path.Combine(Path.GetTempPath(), "RepositoryManager"))
                .Where(d => File.Exists(Path.Combine(d, "Catalog.xml")) && File.ReadAllText(Path.Combine(d, "Catalog.xml")).Contains(target.ID)).ToArray();
            Array.ForEach(snapshots, d => Directory.Delete(d, true));
            Assert.Equal(eStatus.Success, progress.Status);
            Assert.True(string.IsNullOrEmpty(command.ResultError), command.ResultError);
            Assert.Single(snapshots);
            Assert.Equal(new[] { "Bundle RepoA", "Bundle RepoB" }, target.Bundles.Select(b => b.Name).OrderBy(n => n));
            Assert.Equal(new[] { "a.exe", "b.exe" }, FileNames(((Bundle)target.Bundles.First(b => b.Name == "Bundle RepoA")).Components));
            Assert.True(ChangedRepositories.IsChangedRepository(target));
        }

        /// <summary>
        /// The light-weight pack copies every update file into the folder; off Windows the copy's
        /// signature check refuses each file, and the report lists them as not written.
        /// </summary>
        [Fact]
        public void LightWeightDeploymentPackCopiesEachFileThroughTheSignatureCheck()
        {
            Repository repository = Load(WriteCatalog("RepoA", true, ("a.exe", "DRVR"), ("b.exe", "APAC")));
            string strTarget = Path.Combine(_dir, "lwdp");
            var files = new Dictionary<IFileAsset, string>();
            new ImportExportReceiver().GenerateFlatDirectoryStructureDownloadList(strTarget, repository.Components.ToList(), ref files);

            var command = new AdvancedExportBundleLightDriverPack(strTarget);
            command.SetListOfDownloadFiles(files);
            Assert.Equal(eStatus.Success, command.Execute().Status);
            // Each refused file is counted as finished once, whichever of its events comes first.
            WaitFor(() => !command.loadThread.IsAlive && command.CurrentDownloads == command.TotalDownloads);
            IReport report = command.GetReport();

            Assert.Equal(2, command.Errors.Count);
            Assert.Contains("signature", command.GetLastErrorMessage());
            Assert.Contains(strTarget, report.Body);
            Assert.Contains("0 of 2 files downloaded", report.Body);
            Assert.Contains("A.EXE\nB.EXE", report.Body.Replace("\r", ""));
        }

        /// <summary>
        /// The raw driver pack takes only the driver components of the Windows bundles; off Windows
        /// the signature check refuses the driver file, so the export fails, names it and removes
        /// the folder.
        /// </summary>
        [Fact]
        public void RawDriverPackTakesTheDriversAndFailsCleanlyWhenNoneIsExtracted()
        {
            Repository repository = Load(WriteCatalog("RepoA", true, ("a.exe", "DRVR"), ("b.exe", "APAC")));
            string strTarget = Directory.CreateDirectory(Path.Combine(_dir, "raw")).FullName;

            var command = new AdvancedExportDrivers(repository.Bundles.ToList(), strTarget);
            Assert.Equal(eStatus.Success, command.Execute().Status);
            WaitFor(() => !command.GetProgress().ThreadAlive);
            IReport report = command.GetReport();

            Assert.Equal(SimpleReport.STATUS_ICON_FAILURE, report.StatusIcon);
            Assert.StartsWith("Export Unsuccessful", report.StatusMessage);
            Assert.Equal(new[] { "a.exe" }, FileNames(command.FailedResults));
            Assert.False(Directory.Exists(strTarget));
        }
    }
}
