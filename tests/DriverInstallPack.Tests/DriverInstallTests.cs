using System;
using System.IO;
using System.Linq;
using DriverInstallPack;
using Xunit;

namespace DriverInstallPack.Tests
{
    public class DriverInstallTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "DriverInstallTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void Write_PutsEachOsDriversUnderTheirFolderWithTheInstallScriptAndDPInst()
        {
            // An unpacked driver package as the raw driver pack export hands it on: its folder,
            // with a trailing separator, holding a PayLoad folder of OS-specific driver folders.
            string package = Path.Combine(m_dir, "NIC_DRVR_A00") + Path.DirectorySeparatorChar;
            foreach (string os in new[] { "win200332", "win200364" })
            {
                Directory.CreateDirectory(Path.Combine(package, "PayLoad", os));
                File.WriteAllText(Path.Combine(package, "PayLoad", os, "nic.inf"), os);
            }
            string bundleFolder = Path.Combine(m_dir, "out", "Pack");

            // One write per supported OS, as ExportRawDriverPack does for the package.
            string x86 = new DriverInstall(package, new[] { "win200332" }, "Windows Server 2003(32 bit)").Write(bundleFolder);
            string x64 = new DriverInstall(package, new[] { "win200364" }, "Windows Server 2003(64 bit)").Write(bundleFolder);

            string rawDrivers = Path.Combine(bundleFolder, "RawDrivers");
            Assert.Equal("Windows Server 2003(32 bit)" + Path.DirectorySeparatorChar, x86);
            Assert.Equal("win200332", File.ReadAllText(Path.Combine(rawDrivers, "Drivers", "Windows Server 2003(32 bit)", "nic.inf")));
            Assert.Equal("win200364", File.ReadAllText(Path.Combine(rawDrivers, "Drivers", "Windows Server 2003(64 bit)", "nic.inf")));
            Assert.NotNull(x64);

            foreach (string[] dpinst in new[] { new[] { "32Bit", "x86" }, new[] { "64Bit", "x64" } })
            {
                string copy = Path.Combine(rawDrivers, "DPInst", dpinst[0], "DPInst.exe");
                Assert.Contains("DPInst.exe (" + dpinst[1] + ")", File.ReadAllText(copy));
            }

            // The script's header, written once, moves into the DPInst folder that the DPInst
            // lines run from; each OS folder gets its own DPInst line.
            string[] script = File.ReadAllLines(Path.Combine(rawDrivers, "TorritixDrvrInstall.bat"));
            Assert.Equal(1, script.Count(line => line.Contains("\"%~dp0DPInst\\32Bit\"")));
            Assert.Equal(new[]
                {
                    "start /w .\\DPInst /PATH \"..\\..\\Drivers\\" + x86 + "\" /q",
                    "start /w .\\DPInst /PATH \"..\\..\\Drivers\\" + x64 + "\" /q"
                },
                script.Where(line => line.StartsWith("start ")));
        }
    }
}
