/*
 * Writes small catalog XML files into a per-test temp folder, loads them with the load/save
 * receiver, and runs the controller's save, readme, compare, validate and search commands on the
 * loaded repositories. WriteCatalog always puts one bundle in the catalog that lists every
 * component, so the tests can compare the repository's components and the bundle's components as
 * sorted file names through FileNames. Load fails the test at once if loading fails, so later
 * asserts only see a loaded Repository. The remote-load test serves a catalog from an HttpListener
 * bound to a free loopback port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController;
using RepositoryController.Objects;
using RepositoryController.Receivers;
using Xunit;

namespace RepositoryControllerTests
{
    /// <summary>
    /// The repository jobs as the programs run them: catalogs loaded by the load/save receiver,
    /// then saved, compared and searched through the controller's commands.
    /// </summary>
    public class RepositoryControllerTests : IDisposable
    {
        /// <summary>
        /// The GUID in the folder name keeps concurrent runs apart; xUnit builds a new instance per
        /// test, so each test gets its own folder and controller.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RepositoryControllerTests_" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly IController _controller = RepositoryControllerFactory.CreateController();

        /// <summary>
        /// Deletes recursively, which also removes Saved.xml, ReadMe.html and diff.html written by
        /// the tests.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Writes a catalog whose one Windows bundle holds every component given as
        /// (file, version, md5, device); all run on system 0A1 under Windows.
        /// </summary>
        private string WriteCatalog(string strName, params (string File, string Version, string Md5, string Device)[] components)
        {
            // Each tuple fills one component: Version goes into both vendorVersion and
            // torritixVersion, Md5 into hashMD5 (which the hash compare reads back as MD5Hash),
            // and Device into the one supported device, which the Device search matches.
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
            // One Package per component, naming only the file, while each component's path sits
            // under FOLDER1/; the load test still expects the bundle to list both components by
            // file name.
            string strPackages = string.Concat(components.Select(c => $@"<Package path=""{c.File}""/>"));
            // baseLocation is empty and releaseID is derived from the name, e.g. "RepoA" gives
            // "RepoA-ID".
            string strCatalog = $@"<?xml version=""1.0"" encoding=""utf-8""?>
<Manifest baseLocation="""" dateTime=""2020-01-01T00:00:00"" releaseID=""{strName}-ID"" name=""{strName}"" description=""test catalog"">
<SoftwareBundle bundleID=""B-{strName}"" dateTime=""2020-01-01T00:00:00"" vendorVersion=""1.0"" path=""B-{strName}.xml"">
  <Name><Display lang=""en"">Bundle {strName}</Display></Name>
  <TargetSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""0A1""><Display lang=""en"">R1</Display></Model></Brand></TargetSystems>
  <TargetOSes><OperatingSystem osCode=""WIN"" osVendor=""Microsoft""/></TargetOSes>
  <Contents>{strPackages}</Contents>
</SoftwareBundle>
{strComponents}
</Manifest>";
            // Each catalog gets a subfolder named after it, so a test that writes two catalogs
            // (Old and New) does not overwrite the first; the returned path is what Load later
            // records as Location.
            string strPath = Path.Combine(Directory.CreateDirectory(Path.Combine(_dir, strName)).FullName, "Catalog.xml");
            File.WriteAllText(strPath, strCatalog);
            return strPath;
        }

        /// <summary>
        /// Uses the receiver's message as the assert text, and casts to the concrete Repository to
        /// reach Components, Bundles and ComponentSizeTable.
        /// </summary>
        private static Repository Load(string strPath)
        {
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(strPath, ref repository);
            Assert.True(status.Status == eStatus.Success, status.Message);
            return (Repository)repository;
        }

        /// <summary>
        /// Sorting makes the comparisons independent of the order in which loading yields
        /// components.
        /// </summary>
        private static List<string> FileNames(IEnumerable<IComponent> components)
        {
            return components.Select(c => c.FileName).OrderBy(n => n).ToList();
        }

        [Fact]
        public void LoadReadsBundlesComponentsAndTheirSystems()
        {
            string strPath = WriteCatalog("RepoA", ("x_A01.exe", "1.0", "AAA", "D1"), ("y.exe", "1.0", "BBB", "D2"));

            Repository repository = Load(strPath);

            Assert.Equal("RepoA", repository.Name);
            Assert.Equal(strPath, repository.Location);
            Assert.Equal(new[] { "x_A01.exe", "y.exe" }, FileNames(repository.Components));
            IBundle bundle = Assert.Single(repository.Bundles);
            Assert.Equal("Bundle RepoA", bundle.Name);
            Assert.Equal(new[] { "x_A01.exe", "y.exe" }, FileNames(((Bundle)bundle).Components));
            Component component = (Component)repository.Components.First(c => c.FileName == "x_A01.exe");
            // The platform's BiosID comes from the Model element's systemID, and the OS code from
            // osCode.
            Assert.Equal("0A1", Assert.Single(component.Platforms).BiosID);
            Assert.Equal("W12", Assert.Single(component.OperatingSystems).OSCode);
            // One row per component: two components give two rows.
            Assert.Equal(2, repository.ComponentSizeTable.Rows.Count);
        }

        [Fact]
        public void LoadOfAMissingCatalogFails()
        {
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(Path.Combine(_dir, "missing.xml"), ref repository);

            // A missing file gives Failure, a message naming the file, and a repository left null.
            Assert.Equal(eStatus.Failure, status.Status);
            Assert.Contains("missing.xml", status.Message);
            Assert.Null(repository);
        }

        /// <summary>
        /// The remote catalog is fetched from a local server; the download's signature check stays
        /// in force and, off Windows, refuses the file.
        /// </summary>
        [Fact]
        public void LoadRemoteRepositoryDownloadsTheCatalog()
        {
            // The served response body is an ordinary catalog written by the same helper.
            byte[] catalog = File.ReadAllBytes(WriteCatalog("Remote", ("r.exe", "1.0", "CCC", "D1")));
            // Port 0 lets the OS pick a free port; the probe is stopped straight away so that the
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string strUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var requests = new List<string>();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(strUrl);
                server.Start();
                // Answers every request with the same catalog bytes and records its path;
                // GetContext throws once the using block disposes the listener, which ends the
                // loop.
                new Thread(() =>
                {
                    while (server.IsListening)
                    {
                        HttpListenerContext context;
                        try { context = server.GetContext(); }
                        catch (Exception) { return; }
                        // Locked because the test thread reads the list while this thread adds to
                        // it.
                        lock (requests) { requests.Add(context.Request.Url.AbsolutePath); }
                        context.Response.OutputStream.Write(catalog, 0, catalog.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                IRepository repository = null;
                // The path after the server prefix is the request path asserted below.
                IStatus status = new LoadSaveReceiver().LoadRemoteRepository(strUrl + "repo/catalog.xml", ref repository);

                lock (requests) { Assert.Contains("/repo/catalog.xml", requests); }
                // The request reached the server, yet the load fails with a message that mentions
                // the signature.
                Assert.Equal(eStatus.Failure, status.Status);
                Assert.Contains("signature", status.Message);
            }
        }

        [Fact]
        public void SavedRepositoryLoadsBack()
        {
            string strPath = WriteCatalog("RepoA", ("x_A01.exe", "1.0", "AAA", "D1"), ("y.exe", "1.0", "BBB", "D2"));
            IRepository repository = Load(strPath);
            string strTarget = Path.Combine(Path.GetDirectoryName(strPath), "Saved.xml");

            IDownloadManager downloadManager = null;
            // The test expects no files to be queued for download here, and expects the
            // repository's Location to move to the new path.
            IStatus status = _controller.SaveRepository(strTarget, repository, ref downloadManager);

            Assert.True(status.Status == eStatus.Success, status.Message);
            Assert.Equal(0, downloadManager.TotalDownloads);
            Assert.Equal(strTarget, repository.Location);
            // Loading the saved file again checks the round trip: name, components and bundle
            // contents must all survive.
            Repository saved = Load(strTarget);
            Assert.Equal("RepoA", saved.Name);
            Assert.Equal(new[] { "x_A01.exe", "y.exe" }, FileNames(saved.Components));
            Assert.Equal(new[] { "x_A01.exe", "y.exe" }, FileNames(((Bundle)saved.Bundles.Single()).Components));
        }

        [Fact]
        public void ReadmeOfARepositoryIsWritten()
        {
            string strReadme = Path.Combine(_dir, "ReadMe.html");

            IStatus status = _controller.BRIVOVOReadme(Load(WriteCatalog("RepoA", ("y.exe", "1.0", "BBB", "D2"))), strReadme);

            // This command reports Ok rather than Success.
            Assert.Equal(eStatus.Ok, status.Status);
            Assert.True(File.Exists(strReadme));
        }

        [Fact]
        public void CompareFindsAddedRemovedChangedAndNewerComponentsAndWritesTheReport()
        {
            List<IComponent> baseComponents = Load(WriteCatalog("Old", ("x_A01.exe", "1.0", "AAA", "D1"), ("y.exe", "1.0", "BBB", "D2"))).Components.ToList();
            // Traced: Old has x_A01 (1.0, AAA, D1) and y (1.0, BBB, D2); New has x_A02 (2.0, DDD,
            // D1), y (1.0, EEE, D2) and z (1.0, FFF, D3).
            List<IComponent> newComponents = Load(WriteCatalog("New", ("x_A02.exe", "2.0", "DDD", "D1"), ("y.exe", "1.0", "EEE", "D2"), ("z.exe", "1.0", "FFF", "D3"))).Components.ToList();

            List<IComponent> added = null, removed = null, changed = null;
            Dictionary<IComponent, List<IComponent>> newer = null;
            Assert.Equal(eStatus.Success, _controller.DiffComponentsByAddedAndRemoved(baseComponents, newComponents, ref added, ref removed).Status);
            Assert.Equal(eStatus.Success, _controller.DiffComponentsByHashCode(baseComponents, newComponents, ref changed).Status);
            Assert.Equal(eStatus.Success, _controller.DiffComponentsByVersion(baseComponents, newComponents, ref newer).Status);

            // Added and removed go by file name: x_A02 and z are new, x_A01 is gone; y is in both
            // files, so it is in neither list.
            Assert.Equal(new[] { "x_A02.exe", "z.exe" }, FileNames(added));
            Assert.Equal(new[] { "x_A01.exe" }, FileNames(removed));
            // y keeps its name but its hash changes from BBB to EEE, and the changed list holds
            // the new component.
            Assert.Equal("EEE", Assert.Single(changed).MD5Hash);
            // The expected pairing is x_A02 over x_A01, which share device D1 and rise from
            // version 1.0 to 2.0.
            KeyValuePair<IComponent, List<IComponent>> superseding = Assert.Single(newer);
            Assert.Equal("x_A02.exe", superseding.Key.FileName);
            Assert.Equal("x_A01.exe", Assert.Single(superseding.Value).FileName);

            string strReport = Path.Combine(_dir, "diff.html");
            // The HTML report gets all four result sets; the asserts check that an added file
            // (z.exe) and a removed one (x_A01.exe) appear in it.
            Assert.Equal(eStatus.Success, _controller.OuptutDiffAsHTML("Old", "New", added, removed, changed, newer, strReport).Status);
            string strHtml = File.ReadAllText(strReport);
            Assert.Contains("z.exe", strHtml);
            Assert.Contains("x_A01.exe", strHtml);
        }

        /// <summary>
        /// A component whose type is neither the enterprise Windows nor the Linux package (a BIOS
        /// file) is no Windows/Linux mismatch for the bundle.
        /// </summary>
        [Fact]
        public void ValidationTakesAComponentOfAnotherTypeAsNoWindowsLinuxMismatch()
        {
            string strPath = WriteCatalog("RepoA", ("bios.exe", "1.0", "AAA", "D1"));
            // Rewrites the package type of every component, here just the one, before the catalog
            // is loaded.
            File.WriteAllText(strPath, File.ReadAllText(strPath).Replace("packageType=\"LWXP\"", "packageType=\"BEW\""));
            Repository repository = Load(strPath);

            IBundleValidation validation = null;
            IStatus status = _controller.ValidateComponentsAsBundle(repository.Components.ToList(), repository.Bundles.Single(), ref validation);

            Assert.Equal(eStatus.Success, status.Status);
            // No MIS_MATCHED_WIN_LINUX key may appear, even though the bundle targets Windows.
            Assert.False(validation.ValidationResults.ContainsKey(eValidationState.MIS_MATCHED_WIN_LINUX));
        }

        /// <summary>
        /// The values are written as patterns: "z\.exe driver" matches the display name, "D2|D3"
        /// matches two devices, "2\.0" matches only version 2.0, and an empty DriverPack value
        /// returns all three components.
        /// </summary>
        [Theory]
        [InlineData(eSearchCriteria.FileGUID, "z\\.exe driver", "z.exe")]
        [InlineData(eSearchCriteria.Device, "D2|D3", "y.exe,z.exe")]
        [InlineData(eSearchCriteria.Version, "2\\.0", "x_A02.exe")]
        [InlineData(eSearchCriteria.DriverPack, "", "x_A02.exe,y.exe,z.exe")]
        public void SearchFiltersComponents(eSearchCriteria criterion, string strValue, string strExpected)
        {
            Repository repository = Load(WriteCatalog("New", ("x_A02.exe", "2.0", "DDD", "D1"), ("y.exe", "1.0", "EEE", "D2"), ("z.exe", "1.0", "FFF", "D3")));
            ISearch search = null;
            _controller.CreateSearch(ref search);
            // Only one criterion is set per case.
            search.Criteria[criterion] = strValue;

            List<IComponent> results = new List<IComponent>();
            IStatus status = _controller.SearchRepositoryForComponents(search, repository, ref results);

            Assert.Equal(eStatus.Success, status.Status);
            // Expected names are given in sorted order to match FileNames.
            Assert.Equal(strExpected.Split(','), FileNames(results));
        }
    }
}
