/*
 * These tests start the utility executable under mono as a child process, passing it a catalog, an
 * output folder and a configuration file, and then check its exit code, its output and the packs
 * it writes. The constructor gives each test a repo folder holding an empty catalog, and Dispose
 * deletes the root. The configuration is saved through the scheduler view model's
 * CreateConfigFile, so the utility reads the same format the scheduler window writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LORMETOSchedulerUI.Model;
using LORMETOSchedulerUI.ViewModel;
using RMCoreLibrary.NewUpdates.ViewModels;
using Xunit;

namespace LORMETOLwdpUtility.Tests
{
    /// <summary>
    /// Runs LORMETOLwdpUtility.exe as its users do, under Mono, on a small local repository.
    /// </summary>
    public class LwdpUtilityTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "lwdp-" + Guid.NewGuid().ToString("N"));

        public LwdpUtilityTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "repo"));
            File.WriteAllText(Path.Combine(_root, "repo", "catalog.xml"), "<Manifest />");
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Returns the exit code and gives back all of standard output followed by all of standard
        /// error, not interleaved. Both streams are read to the end before WaitForExit.
        /// </summary>
        private static int Run(string args, out string output)
        {
            // The executable must be copied beside the test assembly.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LORMETOLwdpUtility.exe");
            // Only the executable path is quoted so that spaces in it survive; the caller's
            // arguments are appended as given.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // The utility builds its output folder with a backslash.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(info))
            {
                output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void ExportsTheSchedulersConfigurationAsWindowsAndLinuxPacks()
        {
            string repo = Path.Combine(_root, "repo");
            // The repo holds an EXE, a BIN and the BIN's .sign file. The model list names only the
            // first two, yet the .sign file still goes into the Linux pack next to its BIN.
            File.WriteAllText(Path.Combine(repo, "BIOS_A01.EXE"), "windows dup");
            File.WriteAllText(Path.Combine(repo, "BIOS_A01.BIN"), "linux dup");
            File.WriteAllText(Path.Combine(repo, "BIOS_A01.BIN.sign"), "signature");
            File.WriteAllText(Path.Combine(repo, "pe-r740.xml"),
                "<ArrayOfLatestComponent>" +
                "<LatestComponent><FileName>BIOS_A01.EXE</FileName><FileOSType>LWXP</FileOSType><FileDate>2020-01-01T00:00:00</FileDate></LatestComponent>" +
                "<LatestComponent><FileName>BIOS_A01.BIN</FileName><FileOSType>LLXP</FileOSType><FileDate>2020-01-01T00:00:00</FileDate></LatestComponent>" +
                "</ArrayOfLatestComponent>");

            // The scheduler window writes the configuration the scheduled utility reads.
            ConfigFileModel config = new ConfigFileModel { SearchFilters = new SearchOptionsModel { SelectedBrand = "PowerEdge" } };
            // ModelID matches the list file pe-r740.xml in the repo. The selected brand and
            // ModelText produce the folder names <brand>-R740(Windows)/(Linux) and the
            // <brand>_R740 script names checked below.
            config.SearchFilters.SelectedModels.Add(new ModelCollection { ModelID = "pe-r740", ModelText = "R740" });
            config.CreateLWDP = true;
            LORMETOSchedulerViewModel scheduler = new LORMETOSchedulerViewModel(config) { ConfigFilePath = Path.Combine(_root, "config.xml") };
            // Writes the configuration to ConfigFilePath; the utility gets that path through -c.
            scheduler.CreateConfigFile();

            string output;
            // -r is the catalog inside the repo, -w the folder where the packs are written, and -c
            // the saved configuration.
            int code = Run(string.Format("-r \"{0}\" -w \"{1}\" -c \"{2}\"", Path.Combine(repo, "catalog.xml"), Path.Combine(_root, "out"), scheduler.ConfigFilePath), out output);

            Assert.True(code == 0, output);
            // Exactly one LightScripts_* folder must be created; Single throws on zero or on more
            // than one.
            string pack = Directory.GetDirectories(Path.Combine(_root, "out"), "LightScripts_*").Single();
            // File names are sorted so the comparison does not depend on the order in which the
            // directory lists them.
            Assert.Equal(new[] { "BIOS_A01.EXE", "PowerEdge_R740_apply_components.bat" },
                Directory.GetFiles(Path.Combine(pack, "PowerEdge-R740(Windows)")).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal(new[] { "BIOS_A01.BIN", "BIOS_A01.BIN.sign", "PowerEdge_R740_apply_components.sh" },
                Directory.GetFiles(Path.Combine(pack, "PowerEdge-R740(Linux)")).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Contains("./BIOS_A01.BIN -q -f", File.ReadAllText(Path.Combine(pack, "PowerEdge-R740(Linux)", "PowerEdge_R740_apply_components.sh")));
            // The model's update list is used up by the export.
            Assert.False(File.Exists(Path.Combine(repo, "pe-r740.xml")));
        }

        [Fact]
        public void TheLinuxPacksScriptRunsUnderTheShellItNames()
        {
            string repo = Path.Combine(_root, "repo");
            File.WriteAllText(Path.Combine(repo, "NIC_B01.BIN"), "linux dup");
            File.WriteAllText(Path.Combine(repo, "pe-r740.xml"),
                "<ArrayOfLatestComponent><LatestComponent><FileName>NIC_B01.BIN</FileName><FileOSType>LLXP</FileOSType><FileDate>2020-01-01T00:00:00</FileDate></LatestComponent></ArrayOfLatestComponent>");
            ConfigFileModel config = new ConfigFileModel { SearchFilters = new SearchOptionsModel { SelectedBrand = "PowerEdge" }, CreateLWDP = true };
            config.SearchFilters.SelectedModels.Add(new ModelCollection { ModelID = "pe-r740", ModelText = "R740" });
            LORMETOSchedulerViewModel scheduler = new LORMETOSchedulerViewModel(config) { ConfigFilePath = Path.Combine(_root, "config.xml") };
            scheduler.CreateConfigFile();
            string output;
            Assert.True(Run(string.Format("-r \"{0}\" -w \"{1}\" -c \"{2}\"", Path.Combine(repo, "catalog.xml"), Path.Combine(_root, "out"), scheduler.ConfigFilePath), out output) == 0, output);
            string folder = Path.Combine(Directory.GetDirectories(Path.Combine(_root, "out"), "LightScripts_*").Single(), "PowerEdge-R740(Linux)");

            // The package is not executable here, an error the script records without failing.
            string script = Path.Combine(folder, "PowerEdge_R740_apply_components.sh");
            // The script's first line is a "#!" line. Substring(2) takes the rest of that line as
            // the program to start, and the program runs the script inside the pack folder, so the
            // shell the script names is the one used.
            ProcessStartInfo info = new ProcessStartInfo(File.ReadLines(script).First().Substring(2), "\"" + script + "\"") { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true };
            using (Process shell = Process.Start(info))
            {
                string errors = shell.StandardError.ReadToEnd();
                shell.WaitForExit();
                Assert.True(shell.ExitCode == 0, errors);
            }
        }

        /// <summary>
        /// -h exits with 0 and prints usage. A missing catalog exits with 3. A readable catalog
        /// with an unreadable configuration exits with 5.
        /// </summary>
        [Theory]
        [InlineData("-h", 0, "--repository=PATH")]
        [InlineData("-r \"{0}/repo/missing.xml\" -w \"{0}/out\" -c \"{0}/config.xml\"", 3, "missing.xml does not exist")]
        [InlineData("-r \"{0}/repo/catalog.xml\" -w \"{0}/out\" -c \"{0}/config.xml\"", 5, "Failed reading configuration file")]
        public void ReportsHelpAndErrorsThroughItsExitCodes(string args, int expectedCode, string expectedOutput)
        {
            // All three cases get the same unreadable configuration; only the last one is expected
            // to fail on reading it.
            File.WriteAllText(Path.Combine(_root, "config.xml"), "not a configuration");

            string output;
            // {0} becomes the test's root folder; the -h case has no placeholder and passes
            // through unchanged.
            int code = Run(string.Format(args, _root), out output);

            Assert.True(code == expectedCode, output);
            Assert.Contains(expectedOutput, output);
        }
    }
}
