/*
 * Builds a repository from a two-component catalog string, imports a zip-packaged executable into
 * it as the component view does, and checks that the edit marks the repository changed and
 * survives a save and reload. The constructor writes the catalog to a per-test temporary
 * directory, loads it and registers it in the static loaded list; Dispose removes it by name from
 * both the changed and loaded lists and restores XDG_DATA_HOME. ViewComponents also replaces
 * RepositoryContext.Components, so every test leaves that shared list set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using Xunit;

// The loaded-repository, selection and changed lists are static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RepositoryManagerUtilities.Tests
{
    /// <summary>
    /// Component edits as the component view runs them on a repository built from a catalog's data
    /// set, without the database; each edit marks the repository changed, and the saved catalog
    /// shows it.
    /// </summary>
    public class ComponentEditTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own directory, which holds the catalog, the data home, the
        /// package folder and the saved catalog; Dispose deletes it recursively.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ComponentEditTests_" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Captured before the constructor overrides the variable so Dispose can put it back; if it
        /// was unset this is null, and setting null removes the variable again.
        /// </summary>
        private readonly string _xdgDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private IRepository _repository;

        // The releaseID is no GUID, as catalogs may have it.
        private static readonly string Catalog =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<Manifest baseLocation=\"\" dateTime=\"2011-03-04T10:15:00-06:00\" releaseID=\"CAT1\" name=\"Component Repository\" description=\"\">" +
            "<SoftwareBundle schemaVersion=\"1.0\" releaseID=\"B1\" bundleID=\"B1\" dateTime=\"2011-03-04T10:15:00-06:00\" vendorVersion=\"A01\" path=\"B1.xml\">" +
            "<Name><Display lang=\"en\">Bundle One</Display></Name>" +
            "<TargetSystems><Brand key=\"3\" prefix=\"OP\"><Display lang=\"en\">OptiPlex</Display>" +
            "<Model systemID=\"05A3\"><Display lang=\"en\">OptiPlex 780</Display></Model></Brand></TargetSystems>" +
            "<TargetOSes><OperatingSystem osCode=\"WIN\" osVendor=\"Microsoft\"><Display lang=\"en\">Microsoft Windows</Display></OperatingSystem></TargetOSes>" +
            "<Contents><Package path=\"nic.exe\" /></Contents>" +
            "</SoftwareBundle>" +
            Component1 + Component1.Replace("C1", "C2").Replace("nic.exe", "tool.exe") +
            "</Manifest>";

        /// <summary>
        /// Used twice in Catalog: the second copy has every "C1" replaced, so its releaseID becomes
        /// C2 and its hash MD5C2, and its path becomes tool.exe. Only nic.exe is listed in the
        /// bundle. Being a const, it is ready before the static Catalog field is built, whatever
        /// the declaration order.
        /// </summary>
        private const string Component1 =
            "<SoftwareComponent schemaVersion=\"1.0\" releaseID=\"C1\" hashMD5=\"MD5C1\" path=\"nic.exe\" dateTime=\"\" releaseDate=\"\" vendorVersion=\"1.0\" packageType=\"LWXP\">" +
            "<Name><Display lang=\"en\">Network Driver</Display></Name>" +
            "<ComponentType value=\"DRVR\"><Display lang=\"en\">Driver</Display></ComponentType>" +
            "<SupportedSystems><Brand key=\"3\" prefix=\"OP\"><Display lang=\"en\">OptiPlex</Display>" +
            "<Model systemID=\"05A3\"><Display lang=\"en\">OptiPlex 780</Display></Model></Brand></SupportedSystems>" +
            "<SupportedOperatingSystems><OperatingSystem osCode=\"W7\" osVendor=\"Microsoft\" osArch=\"x64\" majorVersion=\"6\" minorVersion=\"1\">" +
            "<Display lang=\"en\">Windows 7</Display></OperatingSystem></SupportedOperatingSystems>" +
            "</SoftwareComponent>";

        public ComponentEditTests()
        {
            // Loading a repository writes the recent list under LocalApplicationData.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(_dir, "share")).FullName);
            File.WriteAllText(Path.Combine(_dir, "Catalog.xml"), Catalog);
            _repository = Load(Path.Combine(_dir, "Catalog.xml"));
            // The import later targets LoadedRepositories.SelectedRepository and expects the
            // change to appear on _repository, so this registration must succeed.
            Assert.True(LoadedRepositories.AddRepository(_repository, true));
        }

        public void Dispose()
        {
            // The same name is the key for both static lists, so the next test starts without this
            // repository in either.
            string strName = Utility.GetRepositoryName(_repository);
            ChangedRepositories.RemoveRepository(strName);
            LoadedRepositories.RemoveRepository(strName);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _xdgDataHome);
            Directory.Delete(_dir, true);
        }

        private static IRepository Load(string strPath)
        {
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(strPath, ref repository);
            // Loading is checked against eStatus.OK, while a save is checked against
            // eStatus.Success.
            Assert.True(status.Status == eStatus.OK, status.Message);
            return repository;
        }

        /// <summary>The component view's list, which it also hands to RepositoryContext.</summary>
        private static List<IComponent> ViewComponents(IRepository repository)
        {
            List<IComponent> lstComponents = new List<IComponent>();
            string strError = "";
            // Empty filters return every component; on failure strError becomes the assertion
            // message.
            Assert.True(ComponentOperations.GetComponentsForRepository(new SearchFilters(), repository, ref lstComponents, ref strError), strError);
            RepositoryContext.Components = lstComponents;
            // The sort applies only to the returned copy: RepositoryContext keeps the unsorted
            // list.
            return lstComponents.OrderBy(c => c.FileName).ToList();
        }

        /// <summary>Saves as the main window does, beside the loaded catalog, and loads the saved catalog back.</summary>
        private IRepository SaveAndReload()
        {
            string strTarget = Path.Combine(_dir, "Saved.xml");
            // The save may hand back a download manager; asserting Success and loading the target
            // at once assumes nothing was left to download.
            IDownloadManager downloadManager = null;
            IStatus status = Utility.CreateController().SaveRepository(strTarget, _repository, ref downloadManager);
            Assert.True(status.Status == eStatus.Success, status.Message);
            return Load(strTarget);
        }

        [Fact]
        public void ImportDup_ZipPackagedExe_IsAddedAndSaved()
        {
            string strPackageDir = Directory.CreateDirectory(Path.Combine(_dir, "pkg")).FullName;
            File.WriteAllText(Path.Combine(strPackageDir, "Package.xml"),
                "<SoftwareComponent schemaVersion=\"1.0\" releaseID=\"R1\" vendorVersion=\"2.1\" packageType=\"LWXP\">" +
                "<Name><Display lang=\"en\">Chipset Driver</Display></Name>" +
                "<ComponentType value=\"DRVR\"><Display lang=\"en\">Driver</Display></ComponentType>" +
                "<SupportedOperatingSystems><OperatingSystem osCode=\"W7\" osVendor=\"Microsoft\" osArch=\"x64\">" +
                "<Display lang=\"en\">Windows 7</Display></OperatingSystem></SupportedOperatingSystems>" +
                "</SoftwareComponent>");
            // Beside the catalog, so the save has nothing to download.
            string strDup = Path.Combine(_dir, "Chipset_Driver.exe");
            // The archive holds the folder's contents at its root, so Package.xml sits at the top
            // of the .exe.
            ZipFile.CreateFromDirectory(strPackageDir, strDup);

            // ctrlComponentsContent1.ImportComponents with the file dialog's names.
            IRepository repository = LoadedRepositories.SelectedRepository;
            string strMsg = "";
            // The message must also stay empty on success, so any warning from the import fails
            // the following assertion.
            Assert.True(RepositoryOperations.ImportComponentToRepository(ref repository, new[] { strDup }, ref strMsg), strMsg);
            Assert.Equal("", strMsg);
            // The import call alone does not mark the repository changed; the test adds it here.
            ChangedRepositories.AddRepository(LoadedRepositories.SelectedRepository);

            Assert.True(ChangedRepositories.IsChangedRepository(_repository));
            Assert.Equal(new[] { "Chipset_Driver.exe", "nic.exe", "tool.exe" }, ViewComponents(_repository).Select(c => c.FileName));
            // After sorting, First() is Chipset_Driver.exe; its release ID R1 and version 2.1 come
            // from Package.xml, so they prove that the saved catalog kept the imported package's
            // data.
            IComponent saved = ViewComponents(SaveAndReload()).First();
            Assert.Equal(new[] { "Chipset_Driver.exe", "R1", "2.1" }, new[] { saved.FileName, saved.ReleaseID, saved.Version });
        }
    }
}
