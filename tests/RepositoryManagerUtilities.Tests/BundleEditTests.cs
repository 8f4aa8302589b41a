using System;
using System.Collections.Generic;
using System.IO;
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
    /// Bundle edits as the bundle view runs them on a catalog loaded into a repository that holds
    /// its own data; each edit marks the repository changed, and the saved catalog shows it.
    /// </summary>
    public class BundleEditTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BundleEditTests_" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string _xdgDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private IRepository _repository;

        private const string Catalog =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<Manifest baseLocation=\"\" dateTime=\"2011-03-04T10:15:00-06:00\" releaseID=\"6f1c2a8e-0d4b-4c1e-9a57-3b2d8e0f4a11\" name=\"Edit Repository\" description=\"\">" +
            "<SoftwareBundle schemaVersion=\"1.0\" releaseID=\"B1\" bundleID=\"B1\" dateTime=\"2011-03-04T10:15:00-06:00\" vendorVersion=\"A01\" path=\"B1.xml\">" +
            "<Name><Display lang=\"en\">Bundle One</Display></Name>" +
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

        public BundleEditTests()
        {
            // Loading a repository writes the recent list under LocalApplicationData.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(_dir, "share")).FullName);
            _repository = Load(Path.Combine(_dir, "Catalog.xml"), Catalog);
            Assert.True(LoadedRepositories.AddRepository(_repository, true));
        }

        public void Dispose()
        {
            string strName = Utility.GetRepositoryName(_repository);
            ChangedRepositories.RemoveRepository(strName);
            LoadedRepositories.RemoveRepository(strName);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _xdgDataHome);
            Directory.Delete(_dir, true);
        }

        private static IRepository Load(string strPath, string strCatalog = null)
        {
            if (strCatalog != null)
            {
                File.WriteAllText(strPath, strCatalog);
            }
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(strPath, ref repository);
            Assert.True(status.Status == eStatus.OK, status.Message);
            return repository;
        }

        /// <summary>The bundle view's list, which it also hands to RepositoryContext.</summary>
        private static List<IBundle> ViewBundles(IRepository repository)
        {
            List<IBundle> lstBundles = new List<IBundle>();
            string strError = "";
            Assert.True(BundleOperations.GetBundlesForRepository(new SearchFilters(), repository, ref lstBundles, ref strError), strError);
            RepositoryContext.Bundles = lstBundles;
            return lstBundles.OrderBy(b => b.Name).ToList();
        }

        /// <summary>Saves as the main window does and loads the saved catalog back.</summary>
        private IRepository SaveAndReload()
        {
            // Saved beside the loaded catalog, in the files' own folder: nothing to download.
            string strTarget = Path.Combine(_dir, "Saved.xml");
            IDownloadManager downloadManager = null;
            IStatus status = Utility.CreateController().SaveRepository(strTarget, _repository, ref downloadManager);
            Assert.True(status.Status == eStatus.Success, status.Message);
            return Load(strTarget);
        }

        [Fact]
        public void CloneThenRemoveOriginal_LeavesTheRenamedCloneAndMarksTheRepositoryChanged()
        {
            List<IBundle> lstBefore = ViewBundles(_repository);
            IBundle original = Assert.Single(lstBefore);
            string strMsg = "";

            // ctrlBundlesContent1.CloneBundles: clone, find the new bundle, give it the dialog's name.
            Assert.True(RepositoryOperations.CloneBundlesInRepository(new List<IBundle> { original }, LoadedRepositories.SelectedRepository, ref strMsg), strMsg);
            ChangedRepositories.AddRepository(LoadedRepositories.SelectedRepository);
            ViewBundles(_repository);
            IBundle clone = Assert.Single(RepositoryContext.GetBundlesNotInList(lstBefore));
            clone.Name = "Bundle Copy";
            clone.Version = "A02";

            // ctrlBundlesContent1.RemoveBundles with the original selected.
            List<IBundle> lstSelected = new List<IBundle> { original };
            Assert.True(RepositoryOperations.RemoveBundlesFromRepository(ref lstSelected, LoadedRepositories.SelectedRepository, ref strMsg), strMsg);
            Assert.Empty(lstSelected);

            Assert.True(ChangedRepositories.IsChangedRepository(_repository));
            IBundle left = Assert.Single(ViewBundles(_repository));
            Assert.Equal(new[] { "Bundle Copy", "A02" }, new[] { left.Name, left.Version });
            IBundle saved = Assert.Single(ViewBundles(SaveAndReload()));
            Assert.Equal(new[] { "Bundle Copy", "A02", clone.ID }, new[] { saved.Name, saved.Version, saved.ID });
            Assert.Equal("nic.exe", Assert.Single(((RepositoryController.Objects.Bundle)saved).Components).FileName);
        }

        [Fact]
        public void NewWindowsBundleBesideAWindowsBundle_AndComponentTakenOutOfTheOld_AreSaved()
        {
            IBundle oldBundle = Assert.Single(ViewBundles(_repository));
            IBundle newBundle = null;
            string strMsg = "";

            // frmExportComponents: a new Windows bundle, named and versioned by the wizard.
            Assert.True(RepositoryOperations.AddNewBundleToRepository(ref newBundle, ref _repository, "Export (Windows)", "1.0", "windows", ref strMsg), strMsg);
            // Remove components from a bundle: the bundle gets a new ID.
            List<IComponent> lstComponents = ((RepositoryController.Objects.Bundle)oldBundle).Components.ToList();
            Assert.True(BundleOperations.RemoveComponentsFromBundles(lstComponents, new List<IBundle> { oldBundle }, ref strMsg), strMsg);
            ChangedRepositories.AddRepository(LoadedRepositories.SelectedRepository);

            Assert.True(ChangedRepositories.IsChangedRepository(_repository));
            Assert.NotEqual("B1", oldBundle.ID);
            List<IBundle> lstSaved = ViewBundles(SaveAndReload());
            Assert.Equal(new[] { "Bundle One", "Export (Windows)" }, lstSaved.Select(b => b.Name));
            Assert.Equal(new[] { oldBundle.ID, newBundle.ID }, lstSaved.Select(b => b.ID));
            Assert.Equal("1.0", lstSaved[1].Version);
            Assert.Equal("WIN", Assert.Single(((RepositoryController.Objects.Bundle)lstSaved[1]).OperatingSystems).OSCode);
            Assert.All(lstSaved, b => Assert.Empty(((RepositoryController.Objects.Bundle)b).Components));
        }
    }
}
