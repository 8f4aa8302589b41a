/*
 * Runs each please-wait view model as the dialog runs it, but without a window, and checks what
 * the report dialog reads afterwards. Repositories come from small catalogs that WriteCatalog puts
 * in a per-test temp folder and that Load reads back through LoadSaveReceiver. RunUntilClosed is
 * shared by all but the last test: it subscribes to RequestClose, calls Execute, then pumps the
 * dispatcher until the close request arrives or 30 seconds pass. Dispose clears the static
 * LoadedRepositories.SelectedRepository, which the import test sets, and then deletes the folder.
 * The tests cover a save, a save to a blocked path, exporting bundles into another repository,
 * importing packages, a compare finished by another thread, and the save loop run when the main
 * window closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using QuabeDor.Dialogs;
using QuabeDor.ViewModel;
using RepositoryController;
using RepositoryController.Objects;
using RepositoryController.Receivers;
using RepositoryManager.Utilities;
using Xunit;

namespace QuabeDor.Tests
{
    /// <summary>
    /// The please-wait view models' work as PleaseWaitDialog runs it, without the window: Execute,
    /// then the dispatcher's ticks until the view model asks to close. The repositories are loaded
    /// from small catalogs written here (no database).
    /// </summary>
    public class PleaseWaitViewModelTests : IDisposable
    {
        /// <summary>
        /// The field initializer creates the folder as each test's instance is built; FullName
        /// gives its absolute path.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "QuabeDorTests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            // SelectedRepository is static, so it is reset here so that no later test sees this
            // test's repository.
            LoadedRepositories.SelectedRepository = null;
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Writes a catalog with one bundle of the given component files, the files beside it.
        /// </summary>
        private string WriteCatalog(string strName, params string[] files)
        {
            // Every component's attributes come from its file name: "a.exe" gives releaseID
            // "R-a.exe", path and packageID "a.exe", and display name "a.exe driver".
            string strComponents = string.Concat(files.Select(f =>
                $@"<SoftwareComponent releaseID=""R-{f}"" path=""{f}"" hashMD5=""{f}MD5"" dateTime=""2020-01-01T00:00:00"" releaseDate=""January 01, 2020"" vendorVersion=""1.0"" torritixVersion=""1.0"" packageID=""{f}"" packageType=""LWXP"">
  <Name><Display lang=""en"">{f} driver</Display></Name>
  <ComponentType value=""DRVR""><Display lang=""en"">Driver</Display></ComponentType>
  <Category value=""NI""><Display lang=""en"">Network</Display></Category>
  <SupportedSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""0A1""><Display lang=""en"">R1</Display></Model></Brand></SupportedSystems>
  <SupportedOperatingSystems><OperatingSystem osCode=""W12"" osVendor=""Microsoft"" osArch=""x64"" majorVersion=""6"" minorVersion=""2""><Display lang=""en"">Windows Server 2012</Display></OperatingSystem></SupportedOperatingSystems>
</SoftwareComponent>"));
            // The bundle's Contents list one Package per file, naming it by the same path as the
            // component.
            string strPackages = string.Concat(files.Select(f => $@"<Package path=""{f}""/>"));
            string strDir = Directory.CreateDirectory(Path.Combine(_dir, strName)).FullName;
            foreach (string f in files)
            {
                // A real file is written for each component, next to the catalog, with its own
                // name in the text.
                File.WriteAllText(Path.Combine(strDir, f), "payload " + f);
            }
            string strPath = Path.Combine(strDir, "Catalog.xml");
            // Each call puts a fresh GUID in the manifest's releaseID. The bundle is named "Bundle
            // " plus the catalog name, which the export test expects.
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
            return strPath;
        }

        private static Repository Load(string strPath)
        {
            IRepository repository = null;
            // A failed load stops the test, with the receiver's message as the assertion text.
            IStatus status = new LoadSaveReceiver().Load(strPath, ref repository);
            Assert.True(status.Status == eStatus.Success, status.Message);
            return (Repository)repository;
        }

        private static void RunUntilClosed(PleaseWaitViewModelBase viewModel)
        {
            // RequestClose may come from a worker thread; a timer on this thread notices it.
            bool bClosed = false;
            // The handler may run on a worker thread; the flag it sets is read by the timer's Tick
            // on this thread.
            viewModel.RequestClose += (s, e) => bClosed = true;
            DispatcherFrame frame = new DispatcherFrame();
            DateTime timeout = DateTime.Now.AddSeconds(30);
            DispatcherTimer watch = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
            // Setting Continue to false makes PushFrame return once the current tick is done.
            watch.Tick += (s, e) => frame.Continue = !bClosed && DateTime.Now < timeout;
            watch.Start();
            viewModel.Execute();
            // The call blocks here, running the dispatcher loop, until the frame stops.
            Dispatcher.PushFrame(frame);
            watch.Stop();
            // If the 30 seconds ran out instead, the flag is still false and the test fails with
            // this message.
            Assert.True(bClosed, "the view model did not ask to close");
        }

        [Fact]
        public void SaveWritesTheCatalogAndCompletes()
        {
            Repository repository = Load(WriteCatalog("RepoA", "a.exe", "b.exe"));
            string strTarget = Path.Combine(_dir, "RepoA", "Saved.xml");
            IDownloadManager downloadManager = null;
            // The download manager goes in by ref and starts out null.
            SavePleaseWaitViewModel viewModel = new SavePleaseWaitViewModel(strTarget, repository, ref downloadManager);

            RunUntilClosed(viewModel);

            Assert.True(viewModel.IsComplete);
            // The saved catalog is loaded again, and its file names are sorted because the
            // assertion does not depend on their order.
            Assert.Equal(new[] { "a.exe", "b.exe" }, Load(strTarget).Components.Select(c => c.FileName).OrderBy(n => n));
            // Read in the order the report dialog reads them: the report is fetched by the first.
            Assert.Equal("Repository saved to " + strTarget, viewModel.ReportBody);
            Assert.Equal("Save completed successfully", viewModel.StatusMessage);
        }

        [Fact]
        public void SaveToAnUnusableFolderClosesIncompleteWithAFailureReport()
        {
            Repository repository = Load(WriteCatalog("RepoA", "a.exe"));
            // A plain file named "file" sits where the target path needs a folder, so
            // _dir/file/sub can never be created.
            File.WriteAllText(Path.Combine(_dir, "file"), "");
            IDownloadManager downloadManager = null;
            SavePleaseWaitViewModel viewModel = new SavePleaseWaitViewModel(Path.Combine(_dir, "file", "sub", "Saved.xml"), repository, ref downloadManager);

            RunUntilClosed(viewModel);

            Assert.False(viewModel.IsComplete);
            // The failure report names the blocking path.
            Assert.Contains(Path.Combine(_dir, "file"), viewModel.ReportBody);
            Assert.Equal("Failed to save the repository", viewModel.StatusMessage);
        }

        [Fact]
        public void ExportAddsTheBundlesToTheExistingRepository()
        {
            Repository source = Load(WriteCatalog("RepoA", "a.exe"));
            Repository target = Load(WriteCatalog("RepoB", "b.exe"));
            string strError = "";
            // The targets come as a list; here there is one target, and any error comes back
            // through the ref string.
            ExpBundletoRepPleaseWaitViewModel viewModel = new ExpBundletoRepPleaseWaitViewModel(new List<IRepository> { target }, source.Bundles.ToList(), ref strError);

            RunUntilClosed(viewModel);
            // The export first keeps a copy of the target under %TEMP%\RepositoryManager; only
            // this test's copy is removed.
            foreach (string strCopy in Directory.GetDirectories(Path.Combine(Path.GetTempPath(), "RepositoryManager")))
            {
                // A copy is recognized by its Catalog.xml containing the target's ID; any other
                // folder under RepositoryManager is left alone.
                string strCatalog = Path.Combine(strCopy, "Catalog.xml");
                if (File.Exists(strCatalog) && File.ReadAllText(strCatalog).Contains(target.ID))
                {
                    Directory.Delete(strCopy, true);
                }
            }

            Assert.True(viewModel.IsComplete);
            Assert.True(string.IsNullOrEmpty(viewModel.ResultError), viewModel.ResultError);
            // The target now holds the source's bundle beside its own; the names are sorted
            // because their order is not checked.
            Assert.Equal(new[] { "Bundle RepoA", "Bundle RepoB" }, target.Bundles.Select(b => b.Name).OrderBy(n => n));
            Assert.Contains("a.exe", target.Components.Select(c => c.FileName));
        }

        /// <summary>
        /// A package (a zip named .exe holding Package.xml) goes into the selected repository; a
        /// missing file is reported as failed, and the report then warns.
        /// </summary>
        [Fact]
        public void AddComponentsImportsPackagesAndReportsTheFailedOnes()
        {
            Repository repository = Load(WriteCatalog("RepoA", "a.exe"));
            // The import puts packages into the static selected repository, which Dispose clears.
            LoadedRepositories.SelectedRepository = repository;
            string strPackageDir = Directory.CreateDirectory(Path.Combine(_dir, "pkg")).FullName;
            // The package manifest is minimal: a name, a type and one supported operating system.
            File.WriteAllText(Path.Combine(strPackageDir, "Package.xml"),
                "<SoftwareComponent schemaVersion=\"1.0\" releaseID=\"R1\" vendorVersion=\"2.1\" packageType=\"LWXP\">" +
                "<Name><Display lang=\"en\">Network Driver</Display></Name>" +
                "<ComponentType value=\"DRVR\"><Display lang=\"en\">Driver</Display></ComponentType>" +
                "<SupportedOperatingSystems><OperatingSystem osCode=\"W7\" osVendor=\"Microsoft\" osArch=\"x64\">" +
                "<Display lang=\"en\">Windows 7</Display></OperatingSystem></SupportedOperatingSystems>" +
                "</SoftwareComponent>");
            string strDup = Path.Combine(_dir, "Network_Driver.exe");
            // CreateFromDirectory puts Package.xml at the root of the zip. The .exe name is the
            // one that appears in the repository and in the report.
            ZipFile.CreateFromDirectory(strPackageDir, strDup);
            // The second path names a file that does not exist, so exactly one of the two imports
            // fails.
            AddComponentPleaseWaitViewModel viewModel = new AddComponentPleaseWaitViewModel(new[] { strDup, Path.Combine(_dir, "missing.exe") });

            RunUntilClosed(viewModel);

            Assert.True(viewModel.IsComplete);
            Assert.Contains("Network_Driver.exe", repository.Components.Select(c => c.FileName));
            Assert.Equal("Some DUP File(s) failed to import", viewModel.StatusMessage);
            Assert.Equal(SimpleReport.STATUS_ICON_WARNING, viewModel.StatusIcon);
            // The report is a count line ("1 of 2"), then the successful files, then the failed
            // ones. The sections are separated by blank lines, and each file name ends with a
            // newline.
            Assert.Equal("1 of 2 DUPs imported\n\nDUP File(s) imported successfully:\nNetwork_Driver.exe\n\nDUP File(s) failed to import:\nmissing.exe\n", viewModel.ReportBody);
        }

        /// <summary>
        /// The compare runs on the caller's thread, as the compare forms run it; the view model
        /// polls its progress and closes once it is done.
        /// </summary>
        [Fact]
        public void CompareClosesWhenTheCompareThreadIsDone()
        {
            Repository baseRepository = Load(WriteCatalog("RepoA", "a.exe"));
            Repository compareRepository = Load(WriteCatalog("RepoB", "a.exe", "b.exe"));
            // Completed starts at 0 of 1, so the progress stays at 0% until the thread replaces
            // this value.
            Progress current = new Progress { Status = eStatus.Success, Total = 1, Message = "Comparing..." };
            List<IComponent> lstAdded = new List<IComponent>();
            // The thread runs the diff and then swaps in a report of 1 of 1 done, carrying the
            // diff's own status.
            Thread compare = new Thread(() =>
            {
                IController controller = RepositoryControllerFactory.CreateController();
                List<IComponent> lstRemoved = new List<IComponent>();
                IStatus status = controller.DiffComponentsByAddedAndRemoved(baseRepository.Components.ToList(), compareRepository.Components.ToList(), ref lstAdded, ref lstRemoved);
                current = new Progress { Status = status.Status, Completed = 1, Total = 1, Message = "Compared" };
            });
            // The lambda captures the variable current, not its value, so each poll sees the
            // thread's later replacement. The thread is passed in so the view model can tell when
            // it has finished.
            CompareRepoPleaseWaitViewModel viewModel = new CompareRepoPleaseWaitViewModel("Compare", (ref Progress progress) => progress = current, "Comparing repositories...", false, compare);
            // The thread is started only after the view model is built, and before the dispatcher
            // loop begins.
            compare.Start();

            RunUntilClosed(viewModel);

            Assert.True(viewModel.IsComplete);
            // One of one completed gives 100.
            Assert.Equal(100, viewModel.ProgressValue);
            Assert.Equal("Compared", viewModel.RollingMessage);
        }

        /// <summary>
        /// Closing the main window saves the changed repositories left checked, in order, and
        /// stops at the first save that fails.
        /// </summary>
        [Fact]
        public void ClosingSavesTheCheckedRepositoriesUntilASaveFails()
        {
            // There are four repositories with one component each. The closing view model lists
            // them in this order with Save checked.
            List<IRepository> repositories = new[] { "RepoA", "RepoB", "RepoC", "RepoD" }.Select(n => (IRepository)Load(WriteCatalog(n, "a.exe"))).ToList();
            ClosingNotificationsViewModel viewModel = new ClosingNotificationsViewModel(repositories);
            // RepoB is unchecked, so the loop must skip it.
            viewModel.Repositories[1].Save = false;
            List<string> saved = new List<string>();
            // The stub records each save and reports failure only for RepoC.
            viewModel.RequestSaveRepositoryFunc = (strPath, repository) =>
            {
                saved.Add(repository.Name);
                return repository.Name != "RepoC";
            };

            // RepoA is saved, RepoB is skipped, and RepoC fails, so RepoD is never tried and the
            // method returns false.
            Assert.False(viewModel.SaveRepositories());
            Assert.Equal(new[] { "RepoA", "RepoC" }, saved);
        }
    }
}
