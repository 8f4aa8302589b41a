using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;
using RepositoryManager;
using RepositoryManager.CreateRepositoryWizard;
using RepositoryManager.ExportBundlesWizard;
using RepositoryManager.ExportComponentsWizard;
using RepositoryManager.Utilities;
using Xunit;

// The loaded-repository list and the environment are process-wide, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RepositoryManagerTests
{
    /// <summary>
    /// The bundle wizards of the component and bundle views, on repositories built from a
    /// catalog's data set (the program's load puts them into the SQL CE database, which this host
    /// lacks): import bundles from a source repository, export components into a bundle.
    /// </summary>
    public class BundleWizardTests : IDisposable
    {
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BundleWizardTests_" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string m_xdgDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly List<string> m_lstLoaded = new List<string>();

        public BundleWizardTests()
        {
            // Loading a repository writes the recent list under LocalApplicationData.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(m_dir, "share")).FullName);
        }

        public void Dispose()
        {
            foreach (string strName in m_lstLoaded)
            {
                LoadedRepositories.RemoveRepository(strName);
            }
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_xdgDataHome);
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// A catalog of the given bundles (id, date, system or null, package) and components
        /// (file, package type, OS vendor); every component runs on system 0A1.
        /// </summary>
        private IRepository LoadCatalog(string strName, (string Id, string Date, string System, string Package)[] bundles, params (string File, string Type, string Vendor)[] components)
        {
            string strBundles = string.Concat(bundles.Select(b =>
                $@"<SoftwareBundle bundleID=""{b.Id}"" dateTime=""{b.Date}"" vendorVersion=""1.0"" path=""{b.Id}.xml"">
  <Name><Display lang=""en"">{b.Id} bundle</Display></Name>
  {(b.System == null ? "" : $@"<TargetSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""{b.System}""><Display lang=""en"">R1</Display></Model></Brand></TargetSystems>")}
  <TargetOSes><OperatingSystem osCode=""WIN"" osVendor=""Microsoft""/></TargetOSes>
  <Contents><Package path=""{b.Package}""/></Contents>
</SoftwareBundle>"));
            string strComponents = string.Concat(components.Select(c =>
                $@"<SoftwareComponent releaseID=""R-{c.File}"" path=""{c.File}"" hashMD5=""{c.File}"" dateTime=""2020-01-01T00:00:00"" releaseDate=""January 01, 2020"" vendorVersion=""1.0"" packageID=""{c.File}"" packageType=""{c.Type}"">
  <Name><Display lang=""en"">{c.File} driver</Display></Name>
  <ComponentType value=""DRVR""><Display lang=""en"">Driver</Display></ComponentType>
  <SupportedSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""0A1""><Display lang=""en"">R1</Display></Model></Brand></SupportedSystems>
  <SupportedOperatingSystems><OperatingSystem osCode=""OS1"" osVendor=""{c.Vendor}"" osArch=""x64""><Display lang=""en"">OS 1</Display></OperatingSystem></SupportedOperatingSystems>
</SoftwareComponent>"));
            string strPath = Path.Combine(Directory.CreateDirectory(Path.Combine(m_dir, strName)).FullName, "Catalog.xml");
            File.WriteAllText(strPath, $@"<?xml version=""1.0"" encoding=""utf-8""?>
<Manifest baseLocation="""" dateTime=""2020-01-01T00:00:00"" releaseID=""{Guid.NewGuid()}"" name=""{strName}"" description="""">
{strBundles}
{strComponents}
</Manifest>");
            IRepository repository = null;
            IStatus status = new LoadSaveReceiver().Load(strPath, ref repository);
            Assert.True(status.Status == eStatus.Success, status.Message);
            return repository;
        }

        private static object Field(object target, string strName)
        {
            return target.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static void Paint(Control control)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new PaintEventArgs(graphics, Rectangle.Empty) });
            }
        }

        /// <summary>
        /// Add Bundle on the bundle view: the source page hands on the chosen source repository,
        /// and the bundles page's default option picks the newest bundle of each system and the
        /// custom bundle (one for no system), so Finish can be pressed.
        /// </summary>
        [Fact]
        public void ImportBundlesDefaultOptionSelectsTheLatestAndCustomBundlesOfTheSource()
        {
            IRepository source = LoadCatalog("Source",
                new[] { ("OLD", "2019-01-01T00:00:00", "0A1", "a.exe"), ("NEW", "2020-06-01T00:00:00", "0A1", "a.exe"), ("CUSTOM", "2018-01-01T00:00:00", (string)null, "a.exe") },
                ("a.exe", "LWXP", "Microsoft"));
            IRepository target = LoadCatalog("Target", new[] { ("MINE", "2020-01-01T00:00:00", "0A1", "b.exe") }, ("b.exe", "LWXP", "Microsoft"));
            Assert.True(LoadedRepositories.AddRepository(source, false));
            m_lstLoaded.Add(Utility.GetRepositoryName(source));

            // ctrlBundlesContent1.AddBundles
            ImportData data = new ImportData();
            data.SelectedRepository = target;
            using (frmImportBundles form = new frmImportBundles(null, ref data))
            {
                data.Repository = target;
                form.GetType().GetMethod("frmImportBundles_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                // The sources page, once shown, has taken DirtyFlag; the user browsed to the source.
                data.DirtyFlag = false;
                data.LocalRepository = true;
                data.RepositorySource = source.Location;

                form.GetType().GetMethod("btnNext_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                Control bundlesPage = ((Control)Field(form, "ctrlPanel")).Controls[0];
                Assert.IsType<ctrlSelectBundlesList>(bundlesPage);
                Paint(bundlesPage);

                Assert.Same(source, data.Repository);
                Assert.Equal(new[] { "CUSTOM", "NEW" }, data.SelectedBundles.Select(b => b.ID).OrderBy(id => id));
                Assert.True(((Button)Field(form, "btnNext")).Enabled);
            }
        }

        /// <summary>
        /// The bundles page shown again in manual mode highlights every bundle chosen before and
        /// keeps them all selected.
        /// </summary>
        [Fact]
        public void SelectBundlesPageShownAgainKeepsEveryChosenBundle()
        {
            IRepository source = LoadCatalog("Manual",
                new[] { ("B1", "2019-01-01T00:00:00", "0A1", "a.exe"), ("B2", "2020-01-01T00:00:00", "0A1", "a.exe"), ("B3", "2021-01-01T00:00:00", "0A1", "a.exe") },
                ("a.exe", "LWXP", "Microsoft"));
            ImportData data = new ImportData();
            using (frmImportBundles form = new frmImportBundles(null, ref data))
            using (ctrlSelectBundlesList page = new ctrlSelectBundlesList(ref data, form))
            {
                List<IBundle> chosen = ((RepositoryController.Objects.Repository)source).Bundles.Where(b => b.ID != "B2").ToList<IBundle>();
                data.Repository = source;
                data.MostRecentBundles = false;
                data.SelectedBundles = new List<IBundle>(chosen);
                data.DirtyFlag = true;

                Paint(page);

                Assert.Equal(new[] { "B1", "B3" }, data.SelectedBundles.Select(b => b.ID).OrderBy(id => id));
                Assert.Equal(2, ((ListBox)Field(page, "bundlesListBox")).SelectedItems.Count);
            }
        }

        /// <summary>
        /// Export bundles: SUU chosen first, then, back on the destination page, an existing
        /// repository; after the repository page comes the summary, not the plugins page.
        /// </summary>
        [Fact]
        public void ExportBundlesToARepositoryAfterChoosingSuuSkipsThePluginsPage()
        {
            IRepository source = LoadCatalog("Bundles", new[] { ("B1", "2020-01-01T00:00:00", "0A1", "a.exe") }, ("a.exe", "LWXP", "Microsoft"));
            ExportData data = new ExportData();
            data.Repository = source;
            data.SelectedBundles = ((RepositoryController.Objects.Repository)source).Bundles.ToList();
            using (frmExportBundles form = new frmExportBundles(null, ref data))
            {
                Action<string> click = strMethod => form.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                click("frmCreateRepository_Load");
                click("btnNext_Click");
                data.ExportToRepository = false;
                data.ExportToSUUISO = true;
                click("btnNext_Click");
                click("btnBack_Click");
                data.ExportToSUUISO = false;
                data.ExportToRepository = true;
                data.ExportToExisting = true;
                click("btnNext_Click");
                click("btnNext_Click");

                Assert.IsType<ctrlExportBundlesSummary>(((Control)Field(form, "ctrlPanel")).Controls[0]);
            }
        }

        /// <summary>
        /// The new bundle's operating systems page keeps the systems the user chose when it is
        /// painted again before Next.
        /// </summary>
        [Fact]
        public void BundleOperatingSystemsPageKeepsTheChosenSystemWhenRepainted()
        {
            IRepository repository = LoadCatalog("Systems", new (string, string, string, string)[0], ("w.exe", "LWXP", "Microsoft"));
            ExportData data = new ExportData();
            data.Repository = repository;
            data.SelectedOS = OSType.Windows;
            using (frmExportComponents form = new frmExportComponents(null, ref data))
            using (ctrlBundleOperatingSystems page = new ctrlBundleOperatingSystems(ref data, form))
            {
                Paint(page);
                ((RadioButton)Field(page, "radioButtonSelectOS")).Checked = true;
                ListBox systems = (ListBox)Field(page, "listBoxOperatingSystems");
                systems.SetSelected(0, true);

                Paint(page);

                Assert.Equal(new[] { "OS 1" }, systems.SelectedItems.Cast<ListItem>().Select(item => item.Text.ToString()));
            }
        }

        /// <summary>
        /// Export components to an existing bundle with a Linux package chosen for a Windows
        /// bundle: the export's worker ends, closing the wait window, with the broken rule
        /// reported for the package, and the bundle is left as it was.
        /// </summary>
        [Fact]
        public void ExportComponentsBreakingABundleRuleEndsWithTheRule()
        {
            IRepository repository = LoadCatalog("Export", new[] { ("WINBUNDLE", "2020-01-01T00:00:00", "0A1", "w.exe") },
                ("w.exe", "LWXP", "Microsoft"), ("l.bin", "LLXP", "Red Hat"));
            RepositoryController.Objects.Bundle bundle = (RepositoryController.Objects.Bundle)((RepositoryController.Objects.Repository)repository).Bundles.Single();
            IComponent linuxPackage = ((RepositoryController.Objects.Repository)repository).Components.Single(c => c.FileName == "l.bin");

            // ctrlComponentsContent1's export with l.bin selected, then the wizard's choices.
            ExportData data = new ExportData();
            data.Repository = repository;
            data.SelectedComponents.Add(linuxPackage);
            using (frmExportComponents form = new frmExportComponents(null, ref data))
            {
                data.ExportToExisting = false;
                data.ExportToExistingBundle = true;
                data.SelectedBundles = new List<IBundle> { bundle };
                IntPtr handle = form.Handle;
                PleaseWait waitWindow = new PleaseWait(form);
                form.GetType().GetField("waitWindow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, waitWindow);

                form.GetType().GetMethod("waitWorker_DoWork", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, null });

                Assert.Equal(DialogResult.OK, waitWindow.DialogResult);
                IBundleValidation result = Assert.Single((List<IBundleValidation>)Field(form, "m_lstValidationResults"));
                Assert.Same(linuxPackage, Assert.Single(result.ValidationResults[eValidationState.MIS_MATCHED_WIN_LINUX]));
                Assert.Equal(new[] { "w.exe" }, bundle.Components.Select(c => c.FileName));
            }
        }
    }
}
