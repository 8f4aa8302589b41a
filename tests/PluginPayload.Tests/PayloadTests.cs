/*
 * Tests how Payload picks the newest .cab of its prefix, both from a remote listing and from the
 * local payload folder, and how Update handles a package that fails the signature check. Every
 * test builds a fresh temp tree with a "remote" folder, which LocalFileListingProvider reads, and
 * a "Payloads" folder. The constructor assigns the Payloads folder to the static
 * Payload.LocalPayloadRoot before any Payload is created.
 */
using System;
using System.IO;
using System.Threading;
using Interfaces.Applications.Objects;
using PluginPayload;
using Xunit;

namespace PluginPayload.Tests
{
    /// <summary>
    /// Plug-in payloads listed from local folders: the remote listing through a
    /// LocalFileListingProvider, the local one through Payload.LocalPayloadRoot.
    /// </summary>
    public class PayloadTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "PluginPayloadTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _remote;
        private readonly string _local;

        public PayloadTests()
        {
            _remote = Directory.CreateDirectory(Path.Combine(_dir, "remote")).FullName;
            _local = Directory.CreateDirectory(Path.Combine(_dir, "Payloads")).FullName;
            // LocalPayloadRoot is static, so every Payload built afterwards reads the local
            // listing from this folder.
            Payload.LocalPayloadRoot = _local;
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static void Touch(string folder, params string[] names)
        {
            foreach (string name in names)
            {
                File.WriteAllText(Path.Combine(folder, name), name);
            }
        }

        [Fact]
        public void Payload_PicksHighestNumberedCabOfItsPrefix()
        {
            // Of these names, only SUU_3 and SUU_12 have the prefix, an underscore, a number and
            // .cab. SUU_x has no number, SUU_20 is a .txt, and XSUU_50 has a longer prefix. The
            // expected 12 also shows the numbers are compared as numbers, since as text "3" would
            // sort above "12".
            Touch(_remote, "SUU_3.cab", "SUU_12.cab", "SUU_x.cab", "SUU_20.txt", "XSUU_50.cab", "DTK_99.cab");
            // Locally the uppercase .CAB still counts, and 10 beats 2.
            Touch(_local, "SUU_2.CAB", "SUU_10.cab");

            var payload = new Payload("SUU", new LocalFileListingProvider(_remote));

            Assert.Equal(Path.Combine(_remote, "SUU_12.cab"), payload.GetLatestRemotePayloadFile());
            Assert.Equal(Path.Combine(_local, "SUU_10.cab"), payload.GetLatestLocalPayloadFile());

            var none = new Payload("ISO", new LocalFileListingProvider(_remote));
            // No ISO_*.cab exists in the listing, so the lookup yields null and Update returns no
            // download manager.
            Assert.Null(none.GetLatestRemotePayloadFile());
            Assert.Null(none.Update());
        }

        [Fact]
        public void Update_UnverifiedPackage_IsNotInstalledAndOldOneKept()
        {
            // The download goes through DownloadManager, which checks signatures; a plain file
            // fails the check, so the old package must stay and the new one must not appear.
            Touch(_remote, "SUU_2.cab");
            Touch(_local, "SUU_1.cab");

            // Update returns while the download runs. The loop polls every 100 ms, up to 600 times
            // (about 60 seconds), until CurrentDownloads reaches TotalDownloads.
            IDownloadManager manager = new Payload("SUU", new LocalFileListingProvider(_remote)).Update();
            for (int i = 0; i < 600 && manager.CurrentDownloads < manager.TotalDownloads; i++)
            {
                Thread.Sleep(100);
            }

            // One download was attempted and counted as finished, with CheckError set because the
            // plain file fails the signature check.
            Assert.Equal(1, manager.CurrentDownloads);
            Assert.True(manager.CheckError);
            Assert.False(File.Exists(Path.Combine(_local, "SUU_2.cab")));
            // The older package is still in place after the rejected update.
            Assert.True(File.Exists(Path.Combine(_local, "SUU_1.cab")));
        }
    }
}
