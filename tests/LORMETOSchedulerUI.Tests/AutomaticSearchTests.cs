using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using LORMETOSchedulerUI.BackgroundService;
using LORMETOSchedulerUI.Model;
using LORMETOSchedulerUI.ViewModel;
using RepositoryManager.Utilities;
using RMCoreLibrary.NewUpdates.ViewModels;
using RMDataServiceLibrary.CatalogParser;
using Xunit;

namespace LORMETOSchedulerUI.Tests
{
    /// <summary>
    /// The scheduled task's program, run as the task runs it, against the support site served
    /// on 127.0.0.1 through the program's proxy setting.
    /// </summary>
    public class AutomaticSearchTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "autosearch-" + Guid.NewGuid().ToString("N"));
        private readonly SupportSite _site = new SupportSite();

        static AutomaticSearchTests()
        {
            // The program's settings (user.config) of these tests only.
            string settings = Path.Combine(Path.GetTempPath(), "autosearch-settings");
            Directory.CreateDirectory(settings);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", settings);
        }

        public AutomaticSearchTests()
        {
            Directory.CreateDirectory(_root);
            UserConfig.UseProxy = "true";
            UserConfig.ProxyServerURI = _site.ProxyAddress;
        }

        public void Dispose()
        {
            _site.Dispose();
            Directory.Delete(_root, true);
        }

        private string Repo { get { return Path.Combine(_root, "repo"); } }
        private string Packs { get { return Path.Combine(_root, "packs"); } }

        /// <summary>
        /// Saves the configuration as the window does and runs the task's program with the
        /// arguments the window registers.
        /// </summary>
        private int RunTask(ConfigFileModel config)
        {
            LORMETOSchedulerViewModel scheduler = new LORMETOSchedulerViewModel(config) { ConfigFilePath = Path.Combine(_root, "config.xml") };
            scheduler.CreateConfigFile();
            List<string> args = new List<string> { "-c", scheduler.ConfigFilePath, "-s" };
            if (config.CreateLocalRepo)
                args.AddRange(new[] { "-r", Path.Combine(config.CreateLocalRepoPath, "catalog.xml") });
            if (config.CreateLWDP)
                args.AddRange(new[] { "-w", config.CreateLWDPPath });
            return new AutomaticSearch().Run(args.ToArray());
        }

        private ConfigFileModel Models(params string[] ids)
        {
            ConfigFileModel config = new ConfigFileModel { SearchFilters = new SearchOptionsModel { SelectedBrand = "PowerEdge" } };
            foreach (string id in ids)
                config.SearchFilters.SelectedModels.Add(new ModelCollection { ModelID = id, ModelText = id.Substring(3).ToUpper() });
            return config;
        }

        private static string[] Files(string folder)
        {
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f).ToArray();
        }

        private string Pack()
        {
            return Directory.GetDirectories(Packs, "LightScripts_*").Single();
        }

        [Fact]
        public void TwoModelsMakeTheLocalRepositoryAndThePacks()
        {
            ConfigFileModel config = Models("pe-r740", "pe-r640");
            config.CreateRepoInDB = false;
            config.CreateLocalRepo = true;
            config.CreateLocalRepoPath = Repo;
            config.CreateLWDP = true;
            config.CreateLWDPPath = Packs;

            Assert.Equal(0, RunTask(config));

            // The catalog lists the packages found; a file whose details the site does not give
            // (FRMW_CCC03) is not taken as a package.
            Manifest catalog;
            using (FileStream stream = File.OpenRead(Path.Combine(Repo, "catalog.xml")))
                catalog = (Manifest)new XmlSerializer(typeof(Manifest)).Deserialize(stream);
            Assert.Equal(new[] { "BIOS_AAA01_WN64_2.1.EXE", "FRMW_DDD04_WN64_4.0.EXE", "NIC_BBB02_LN64_1.5.BIN" },
                catalog.SoftwareComponent.Select(c => c.path).OrderBy(p => p));
            Assert.Equal("2.1", catalog.SoftwareComponent.Single(c => c.path == "BIOS_AAA01_WN64_2.1.EXE").vendorVersion);

            // Each package was fetched, and refused by the signature check (off Windows); the
            // Linux package's signature file was fetched too and lies where the package goes.
            Assert.Contains("folder01/bios_aaa01_wn64_2.1.exe", _site.Requests);
            Assert.Contains("folder01/nic_bbb02_ln64_1.5.bin.sign", _site.Requests);
            Assert.Equal(new[] { "catalog.xml", "NIC_BBB02_LN64_1.5.BIN.sign" }, Files(Repo));

            // The LWDP utility read each model's list (and used it up) for its packs.
            string pack = Pack();
            Assert.Equal(new[] { "PowerEdge-R640(Windows)", "PowerEdge-R740(Linux)", "PowerEdge-R740(Windows)" },
                Directory.GetDirectories(pack).Select(Path.GetFileName).OrderBy(d => d));
            string r740 = File.ReadAllText(Path.Combine(pack, "PowerEdge-R740(Windows)", "PowerEdge_R740_apply_components.bat"));
            Assert.Contains("BIOS_AAA01_WN64_2.1.EXE /s /f", r740);
            Assert.DoesNotContain("FRMW_CCC03", r740);
            Assert.Contains("./NIC_BBB02_LN64_1.5.BIN -q -f", File.ReadAllText(Path.Combine(pack, "PowerEdge-R740(Linux)", "PowerEdge_R740_apply_components.sh")));
            Assert.Contains("FRMW_DDD04_WN64_4.0.EXE /s /f", File.ReadAllText(Path.Combine(pack, "PowerEdge-R640(Windows)", "PowerEdge_R640_apply_components.bat")));
        }

        [Fact]
        public void AServiceTagMakesThePacksOfItsSystem()
        {
            ConfigFileModel config = new ConfigFileModel { SearchFilters = new SearchOptionsModel { SvcTagSelected = true, ServiceTag = "TAG0001" }, CreateRepoInDB = false };
            config.CreateLWDP = true;
            config.CreateLWDPPath = Packs;

            Assert.Equal(0, RunTask(config));

            // Without a local repository the search's files go to a work folder, gone afterwards.
            Assert.False(Directory.Exists(Path.Combine(Utility.GetAppDir(), AutomaticSearch.WorkFolderName)));
            Assert.Contains("support/downloads/v2/downloadlist/pe-r640", _site.Requests);
            Assert.Contains("FRMW_DDD04_WN64_4.0.EXE /s /f",
                File.ReadAllText(Path.Combine(Pack(), "pe-r640(Windows)", "pe_r640_apply_components.bat")));
        }

        [Fact]
        public void TheFilterFlagsKeepOnlyTheFilesTheyAllow()
        {
            ConfigFileModel config = Models("pe-r740");
            config.SearchFilters.LinOSFilter = true;
            config.CreateRepoInDB = false;
            config.CreateLocalRepo = true;
            config.CreateLocalRepoPath = Repo;

            Assert.Equal(0, RunTask(config));

            List<LatestComponent> list;
            using (FileStream stream = File.OpenRead(Path.Combine(Repo, "pe-r740.xml")))
                list = (List<LatestComponent>)new XmlSerializer(typeof(List<LatestComponent>)).Deserialize(stream);
            LatestComponent nic = Assert.Single(list);
            Assert.Equal("NIC_BBB02_LN64_1.5.BIN", nic.FileName);
            Assert.Equal("LLXP", nic.FileOSType);
            Assert.Equal("Driver", nic.FileType);
            Assert.Equal("http://downloads.torritix.com/FOLDER01/NIC_BBB02_LN64_1.5.BIN.sign", nic.SignFileLink);
        }

        [Fact]
        public void TheWindowsDefaultsImportIntoTheDatabaseOnly()
        {
            // "Import into a repository" only: no paths, so nothing is written beside the
            // configuration; the import goes to the jobs queue, whose database cannot open here.
            ConfigFileModel config = Models("pe-r640");
            Assert.True(config.CreateRepoInDB);

            Assert.Equal(7, RunTask(config));
            Assert.Contains("support/downloads/v2/downloadlist/pe-r640", _site.Requests);
            Assert.Equal(new[] { "config.xml" }, Files(_root));
        }

        [Fact]
        public void AFileWhoseDetailsFailIsNotAPackage()
        {
            // Support Files' Download and Export read the format of every row they are given.
            DownloadManager.Proxy.WebProxy = new System.Net.WebProxy(_site.ProxyAddress);
            SupportFilesSearch search = new SupportFilesSearch();
            search.SelectedModelList.Add(new ModelCollection { ModelID = "pe-r740", ModelText = "R740" });

            List<LatestComponent> found = search.GetDUPsForPlatform("pe-r740", false, CancellationToken.None);

            Assert.Equal(new[] { "BIOS_AAA01_WN64_2.1.EXE:Yes", "FRMW_CCC03_WN64_3.0.EXE:No", "NIC_BBB02_LN64_1.5.BIN:Yes" },
                found.Select(c => c.FileName + ":" + c.FormatType).OrderBy(c => c));
        }
    }
}
