using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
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
    /// command-line help, the repository comparison, the bundle export to an existing repository
    /// and the download dialog, on catalogs held in memory.
    /// </summary>
    public class RepositoryManagerTests : IDisposable
    {
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RepositoryManagerTests_" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly TcpListener m_server = new TcpListener(IPAddress.Loopback, 0);

        public void Dispose()
        {
            m_server.Stop();
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Writes a catalog whose one Windows bundle holds every component given as (file,
        /// version, md5, device); all run on system 0A1 under Windows Server 2012.
        /// </summary>
        private IRepository LoadCatalog(string strName, params (string File, string Version, string Md5, string Device)[] components)
        {
            return LoadCatalog(strName, "", components);
        }

        private IRepository LoadCatalog(string strName, string strBaseLocation, params (string File, string Version, string Md5, string Device)[] components)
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
<Manifest baseLocation=""{strBaseLocation}"" dateTime=""2020-01-01T00:00:00"" releaseID=""{Guid.NewGuid()}"" name=""{strName}"" description=""test catalog"">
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

        /// <summary>
        /// Shows the download dialog over the manager, as the program does once a download has
        /// started. The user looks every 100 ms: a failure prompt is answered with the next of the
        /// given buttons (Abort once they run out), noting the failed files it lists; otherwise the
        /// dialog is handed to look.
        /// </summary>
        private static DialogResult ShowDownloadDialog(IDownloadManager manager, List<string[]> lstPrompts, Action<frmDownload> look, params string[] arrAnswers)
        {
            using (frmDownload form = new frmDownload(manager, eDownloadOptions.Download, null, null))
            using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 })
            {
                Form answered = null;
                user.Tick += (sender, e) =>
                {
                    Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Download Failure" && f != answered);
                    if (prompt == null)
                    {
                        look(form);
                        return;
                    }
                    answered = prompt;
                    lstPrompts.Add(manager.Errors.Keys.Select(file => Path.GetFileName(file.FullPath)).OrderBy(n => n).ToArray());
                    string strAnswer = lstPrompts.Count <= arrAnswers.Length ? arrAnswers[lstPrompts.Count - 1] : "Abort";
                    prompt.Controls.OfType<Button>().Single(b => b.Text == strAnswer).PerformClick();
                };
                user.Start();
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// Starts the local web server and returns its address (127.0.0.1:port): slow.exe comes a
        /// second late, missing.exe is answered 404, any other file at once. A connection that
        /// sends nothing, as a download's FTP attempt waiting for a greeting, is closed.
        /// </summary>
        private string StartServer()
        {
            m_server.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = m_server.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(state => Serve(client));
                }
            }) { IsBackground = true }.Start();
            return "127.0.0.1:" + ((IPEndPoint)m_server.LocalEndpoint).Port;
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 500;
                    StreamReader reader = new StreamReader(stream);
                    string[] request = reader.ReadLine().Split(' ');
                    while (reader.ReadLine().Length > 0)
                    {
                    }
                    string strFile = Path.GetFileName(request[1]);
                    bool bGet = request[0] == "GET";
                    if (strFile == "slow.exe" && bGet)
                    {
                        Thread.Sleep(1000);
                    }
                    byte[] response = Encoding.ASCII.GetBytes(strFile == "missing.exe" ? "HTTP/1.0 404 Not Found\r\nContent-Length: 0\r\n\r\n" : "HTTP/1.0 200 OK\r\nContent-Length: 100\r\n\r\n");
                    stream.Write(response, 0, response.Length);
                    if (strFile != "missing.exe" && bGet)
                    {
                        stream.Write(new byte[100], 0, 100);
                    }
                }
                catch (Exception)
                {
                    // An FTP attempt, which sends nothing, or a download that was cancelled.
                }
            }
        }

        private static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
            {
                Thread.Sleep(100);
            }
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
        /// Repository details: a rename is applied, then the original name is typed back and
        /// applied; the repository carries its original name again.
        /// </summary>
        [Fact]
        public void RepositorySummaryRestoresTheOriginalNameTypedBack()
        {
            IRepository repository = LoadCatalog("Original", ("a.exe", "1.0", "AAA", "D1"));
            // The summary's own refresh counts the bundles of each component in the SQL CE database.
            RepositoryInformation info = new RepositoryInformation();
            typeof(RepositoryInformation).GetField("m_repository", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(info, repository);

            using (frmRepositorySummary form = new frmRepositorySummary(ref info, null))
            {
                MethodInfo apply = typeof(frmRepositorySummary).GetMethod("btnApplyChanges_Click", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (string strName in new[] { "Renamed", "Original" })
                {
                    ((TextBox)Field(form, "txtRepoName")).Text = strName;
                    apply.Invoke(form, new object[] { null, EventArgs.Empty });
                }
            }

            Assert.Equal("Original", repository.Name);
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

        /// <summary>
        /// The deployment pack's download manager (DownloadManager) counts every outcome, failures
        /// included, among its finished downloads. With a file the local server answers 404 for and
        /// one it sends late, the dialog prompts only once both have ended (off Windows the
        /// signature check refuses the late one), awaits both again after Retry, and closes with OK
        /// once they are ignored.
        /// </summary>
        [Fact]
        public void DownloadDialogPromptsOnceEveryFileOfTheDeploymentPackManagerHasEnded()
        {
            string strUrl = "http://" + StartServer() + "/";
            DownloadManager.Proxy.WebProxy = new WebProxy();
            // ExportDeploymentPackForRepository's manager, which frmExportBundles hands the dialog.
            var manager = new DownloadManager.DownloadManager(new DownloadManager.ProtocolPolicy());
            string strPack = Directory.CreateDirectory(Path.Combine(m_dir, "pack")).FullName;
            manager.SetTotalDownloads(2);
            manager.SetListOfDownloadFiles(new Dictionary<IFileAsset, string>
            {
                { new DownloadManager.GenericFileAsset(strUrl + "missing.exe"), Path.Combine(strPack, "missing.exe") },
                { new DownloadManager.GenericFileAsset(strUrl + "slow.exe"), Path.Combine(strPack, "slow.exe") },
            });
            manager.DownloadFiles();
            var lstPrompts = new List<string[]>();

            DialogResult result = ShowDownloadDialog(manager, lstPrompts, form => { }, "Retry", "Ignore");

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(2, lstPrompts.Count);
            Assert.All(lstPrompts, prompt => Assert.Equal(new[] { "missing.exe", "slow.exe" }, prompt));
        }

        /// <summary>
        /// A save's receiver (RepositoryController) counts a failed file only once it is retried or
        /// ignored, but a refused one at once while listing it too. With two files from the local
        /// server, off Windows refused by the signature check, the second sent late, the dialog
        /// prompts once both have ended, awaits both again after Retry, and closes with OK once
        /// they are ignored: the save then writes its catalog.
        /// </summary>
        [Fact]
        public void DownloadDialogPromptsOnceEveryFileOfASaveHasEndedAndIgnoringWritesTheCatalog()
        {
            IRepository repository = LoadCatalog("Source", StartServer() + "/repo", ("a.exe", "1.0", "AAA", "D1"), ("slow.exe", "1.0", "BBB", "D2"));
            string strTarget = Path.Combine(m_dir, "Saved", "catalog.xml");
            // frmRepositoryManager.SaveRepository
            IDownloadManager dm = null;
            Assert.Equal(eStatus.Success, Utility.CreateController().SaveRepository(strTarget, repository, ref dm).Status);
            var lstPrompts = new List<string[]>();

            DialogResult result = ShowDownloadDialog(dm, lstPrompts, form => { }, "Retry", "Ignore");

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(2, lstPrompts.Count);
            Assert.All(lstPrompts, prompt => Assert.Equal(new[] { "a.exe", "slow.exe" }, prompt));
            WaitFor(() => File.Exists(strTarget));
            Assert.True(File.Exists(strTarget));
        }

        /// <summary>
        /// Cancel on the dialog of a save while its second file is still coming: the save ends
        /// cancelled and, once that file has ended too, has written no catalog.
        /// </summary>
        [Fact]
        public void SaveCancelledFromTheDownloadDialogEndsCancelledWithoutItsCatalog()
        {
            IRepository repository = LoadCatalog("Source", StartServer() + "/repo", ("a.exe", "1.0", "AAA", "D1"), ("slow.exe", "1.0", "BBB", "D2"));
            string strTarget = Path.Combine(m_dir, "Saved", "catalog.xml");
            IDownloadManager dm = null;
            Assert.Equal(eStatus.Success, Utility.CreateController().SaveRepository(strTarget, repository, ref dm).Status);
            var lstStatuses = new List<IStatus>();
            dm.DownloadCompleted += status => { lock (lstStatuses) { lstStatuses.Add(status); } };
            var lstPrompts = new List<string[]>();

            DialogResult result = ShowDownloadDialog(dm, lstPrompts, form =>
            {
                if (dm.Errors.Count > 0)
                {
                    ((Button)Field(form, "btnCancel")).PerformClick();
                }
            });
            WaitFor(() => dm.Errors.Count == 2);
            WaitFor(() => { lock (lstStatuses) { return lstStatuses.Count > 0; } });

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Empty(lstPrompts);
            lock (lstStatuses)
            {
                Assert.Equal(eStatus.Cancelled, Assert.Single(lstStatuses).Status);
            }
            Assert.False(File.Exists(strTarget));
        }
    }
}
