/*
 * Tests FileIOOperations.CopyDirectory on a temporary tree: the constructor builds
 * src/win7/nic.inf and an empty out folder, each test copies src into out, and Dispose removes the
 * tree.
 */
using System;
using System.IO;
using Utilities;
using Xunit;

namespace RepositoryManagerUtilities.Tests
{
    /// <summary>
    /// Job "export raw driver pack": the driver package's folder is copied into the pack's
    /// output folder by FileIOOperations.CopyDirectory.
    /// </summary>
    public class DriverPackCopyTests : IDisposable
    {
        /// <summary>
        /// A new GUID suffix gives each test its own folder, because xUnit creates a fresh instance
        /// for every test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "DriverPackCopyTests_" + Guid.NewGuid().ToString("N"));

        public DriverPackCopyTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "src", "win7"));
            Directory.CreateDirectory(Path.Combine(_dir, "out"));
            File.WriteAllText(Path.Combine(_dir, "src", "win7", "nic.inf"), "nic");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void CopyDirectory_SourceWithTrailingSeparator_KeepsTheRelativePaths()
        {
            // The source path ends in a separator, yet nic.inf must still land at
            // out/win7/nic.inf.
            FileIOOperations.CopyDirectory(Path.Combine(_dir, "src") + Path.DirectorySeparatorChar, Path.Combine(_dir, "out"));

            Assert.Equal("nic", File.ReadAllText(Path.Combine(_dir, "out", "win7", "nic.inf")));
        }

        [Fact]
        public void CopyDirectory_FileThatCannotBeCopied_ReportsTheFailure()
        {
            // An existing out/win7/nic.inf makes the copy collide; with false as the third
            // argument, the test expects an IOException.
            Directory.CreateDirectory(Path.Combine(_dir, "out", "win7"));
            File.WriteAllText(Path.Combine(_dir, "out", "win7", "nic.inf"), "old");

            Assert.ThrowsAny<IOException>(() => FileIOOperations.CopyDirectory(Path.Combine(_dir, "src"), Path.Combine(_dir, "out"), false));
        }
    }
}
