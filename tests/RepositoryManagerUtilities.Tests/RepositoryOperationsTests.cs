/*
 * Loads a small catalog from a temporary folder through the load receiver and checks what the
 * utilities layer does with the result: the static changed-repository list, the OS listing, the
 * bundle grid's data set and the persisted user settings. Each test gets a fresh instance, so the
 * constructor redirects XDG_DATA_HOME to a per-instance folder before any settings are touched.
 * Dispose restores the variable, clears the static remote catalog path and deletes the folder. The
 * catalog text is a format string whose only placeholder is the base location, filled with that
 * same folder where the tests write package files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using Xunit;

namespace RepositoryManagerUtilities.Tests
{
    /// <summary>
    /// The program's load creates the repository in the SQL CE database, so these tests load the
    /// catalog into a repository that holds its own data: the changed-repository list and the
    /// user settings.
    /// </summary>
    public class RepositoryOperationsTests : IDisposable
    {
        /// <summary>
        /// Unique per instance: the "N" format gives 32 hex digits with no hyphens, so separate
        /// runs do not share a folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "RMUtilitiesTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor changes it. It may be null when unset, and restoring null in
        /// Dispose removes the variable again.
        /// </summary>
        private readonly string _xdgDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        /// <summary>
        /// {0} is the only brace pair, so string.Format changes nothing else. The bundle's single
        /// package path matches the component's path, and the component's date fields are empty.
        /// </summary>
        private const string Catalog =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<Manifest baseLocation=\"{0}\" dateTime=\"2011-03-04T10:15:00-06:00\" releaseID=\"CAT1\" name=\"Small Repository\" description=\"\">" +
            "<SoftwareBundle schemaVersion=\"1.0\" releaseID=\"B1\" bundleID=\"B1\" dateTime=\"2011-03-04T10:15:00-06:00\" vendorVersion=\"A01\" path=\"B1.xml\">" +
            "<Name><Display lang=\"en\">Bundle One</Display></Name>" +
            "<ComponentType value=\"SBDL\"><Display lang=\"en\">System Bundle</Display></ComponentType>" +
            "<TargetSystems><Brand key=\"3\" prefix=\"OP\"><Display lang=\"en\">OptiPlex</Display>" +
            "<Model systemID=\"05A3\"><Display lang=\"en\">OptiPlex 780</Display></Model></Brand></TargetSystems>" +
            "<TargetOSes><OperatingSystem osCode=\"WIN\" osVendor=\"Microsoft\"><Display lang=\"en\">Microsoft Windows</Display></OperatingSystem></TargetOSes>" +
            "<Contents><Package path=\"nic.exe\" /></Contents>" +
            "</SoftwareBundle>" +
            "<SoftwareComponent schemaVersion=\"1.0\" releaseID=\"C1\" hashMD5=\"MD5C1\" path=\"nic.exe\" dateTime=\"\" releaseDate=\"\" vendorVersion=\"1.0\" packageType=\"LWXP\">" +
            "<Name><Display lang=\"en\">Network Driver</Display></Name>" +
            "<ComponentType value=\"DRVR\"><Display lang=\"en\">Driver</Display></ComponentType>" +
            "<SupportedSystems><Brand key=\"3\" prefix=\"OP\"><Display lang=\"en\">OptiPlex</Display>" +
            "<Model systemID=\"05A3\"><Display lang=\"en\">OptiPlex 780</Display></Model></Brand></SupportedSystems>" +
            "<SupportedOperatingSystems><OperatingSystem osCode=\"W7\" osVendor=\"Microsoft\" osArch=\"x64\" majorVersion=\"6\" minorVersion=\"1\">" +
            "<Display lang=\"en\">Windows 7</Display></OperatingSystem></SupportedOperatingSystems>" +
            "</SoftwareComponent>" +
            "</Manifest>";

        public RepositoryOperationsTests()
        {
            // The app folder (recent list, user.config) lives under LocalApplicationData.
            Directory.CreateDirectory(Path.Combine(_dir, "share"));
            // On Unix, .NET resolves LocalApplicationData from XDG_DATA_HOME, so this keeps the
            // recent list and user.config inside the temporary folder. It must be set before any
            // setting is read.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_dir, "share"));
        }

        public void Dispose()
        {
            // Restored ahead of the delete, so a delete that throws still leaves the environment
            // as it was.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _xdgDataHome);
            // RemoteRepositoryPath is static and outlives the instance; resetting it keeps the
            // fallback set in the settings test from reaching other tests.
            Utility.RemoteRepositoryPath = null;
            // true deletes recursively, including the settings files written under share.
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void LoadedRepository_MarkedChanged_IsPendingUntilClosedByItsLoadedName()
        {
            string catalogPath = Path.Combine(_dir, "Catalog.xml");
            File.WriteAllText(catalogPath, string.Format(Catalog, _dir));
            // Writes the package named in the bundle's contents into the base-location folder.
            File.WriteAllText(Path.Combine(_dir, "nic.exe"), "driver");
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(catalogPath, ref repository);
            Assert.True(status.Status == eStatus.OK, status.Message);
            // LoadedRepositories is static state; AddRepository reports success with true.
            Assert.True(LoadedRepositories.AddRepository(repository, true));
            // Captured right after adding, while the new repository is the selection; both
            // removals below use this name.
            string strName = LoadedRepositories.SelectedRepositoryName;

            List<IBundle> lstBundles = new List<IBundle>();
            string strError = "";
            // An empty SearchFilters carries no criteria, so every bundle comes back; this catalog
            // has exactly one.
            Assert.True(BundleOperations.GetBundlesForRepository(new SearchFilters(), repository, ref lstBundles, ref strError), strError);
            Assert.Equal("Bundle One", Assert.Single(lstBundles).Name);
            // Loading alone does not mark a repository as changed.
            Assert.True(ChangedRepositories.IsEmpty());

            // An edit view marks the repository after each change.
            ChangedRepositories.AddRepository(LoadedRepositories.SelectedRepository);
            ChangedRepositories.AddRepository(repository);
            // Exactly one loaded repository counts as changed and it is this object, although it
            // was marked twice, once through the selection and once directly.
            Assert.Same(repository, Assert.Single(LoadedRepositories.Repositories.Values, r => ChangedRepositories.IsChangedRepository(r)));

            // Closing without saving clears the mark by the loaded name: one removal is enough.
            ChangedRepositories.RemoveRepository(strName);
            // Removed from the changed list first, then from the loaded list, both by the captured
            // name.
            LoadedRepositories.RemoveRepository(strName);
            // After one removal the object is unmarked and the list is empty, even though it was
            // added twice.
            Assert.False(ChangedRepositories.IsChangedRepository(repository));
            Assert.True(ChangedRepositories.IsEmpty());
        }

        [Fact]
        public void OperatingSystems_AllFilter_ListsEveryOperatingSystemOfTheRepository()
        {
            string catalogPath = Path.Combine(_dir, "Catalog.xml");
            File.WriteAllText(catalogPath, string.Format(Catalog, _dir));
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(catalogPath, ref repository);
            Assert.True(status.Status == eStatus.OK, status.Message);

            List<IOperatingSystem> lstOSes = null;
            // The utility takes the concrete Repository type, hence the cast. All with an empty
            // code list applies no OS restriction, and the null list is filled through ref.
            Assert.True(Utility.GetOSesForRepository((RepositoryController.Objects.Repository)repository, new OperatingSystems(OperatingSystemFilter.All, new List<string>()), ref lstOSes));
            Assert.NotEmpty(lstOSes);
            // Equal counts show that no OS was dropped or duplicated.
            Assert.Equal(((RepositoryController.Objects.Repository)repository).OperatingSystems.Count, lstOSes.Count);
        }

        [Fact]
        public void BundleGrid_BundleWithoutDate_IsListedWithAnEmptyDate()
        {
            string catalogPath = Path.Combine(_dir, "Catalog.xml");
            // The search text matches only the bundle's dateTime, because the manifest's dateTime
            // is followed by releaseID instead. The bundle ends up with an empty date while the
            // manifest keeps its own.
            File.WriteAllText(catalogPath, string.Format(Catalog, _dir).Replace("dateTime=\"2011-03-04T10:15:00-06:00\" vendorVersion", "dateTime=\"\" vendorVersion"));
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(catalogPath, ref repository);
            Assert.True(status.Status == eStatus.OK, status.Message);

            List<IBundle> lstBundles = null;
            string strError = "";
            // Returns the grid's data set and also fills the bundle list through ref.
            DataSet dsBundles = BundleOperations.GetBundlesData(new SearchFilters(), repository, ref lstBundles, ref strError);
            // An empty date is stored as DBNull in the Date column, not as an empty string or a
            // default date.
            Assert.Equal(DBNull.Value, Assert.Single(dsBundles.Tables[0].Rows.Cast<DataRow>())["Date"]);
        }

        [Fact]
        public void UserConfig_SettingsWritten_ReadBackFromUserConfigFile()
        {
            // The WinForms program sets the remote catalog; an unset source path falls back to it.
            Utility.RemoteRepositoryPath = "ftp.vendor.example/catalog/Catalog.cab";
            // Nothing has been written to the settings yet, so the getter returns the remote path.
            Assert.Equal("ftp.vendor.example/catalog/Catalog.cab", UserConfig.ServerSourceRepoPath);

            // Written with surrounding spaces and mixed case.
            UserConfig.ServerSourceRepoPath = " /Repos/Main/Catalog.XML ";
            UserConfig.UseProxy = "True";
            UserConfig.ProxyServerURI = "HTTP://Proxy.Example:8080";

            // Read back trimmed and lowercased, so " /Repos/Main/Catalog.XML " becomes
            // "/repos/main/catalog.xml". The proxy flag and proxy address below follow the same
            // rule.
            Assert.Equal("/repos/main/catalog.xml", UserConfig.ServerSourceRepoPath);
            Assert.Equal("true", UserConfig.UseProxy);
            Assert.Equal("http://proxy.example:8080", UserConfig.ProxyServerURI);
            // The client path was never set, so it still falls back to the remote path.
            Assert.Equal("ftp.vendor.example/catalog/Catalog.cab", UserConfig.ClientSourceRepoPath);
            // Checks that the value reached the settings file on disk, not only an in-memory copy.
            Assert.Contains("http://proxy.example:8080", File.ReadAllText(Utility.GetAppDir() + "\\Settings\\user.config"));
        }
    }
}
