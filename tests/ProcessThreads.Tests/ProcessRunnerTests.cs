using System;
using System.ComponentModel;
using System.IO;
using ProcessThreads;
using Utilities.BRIVOVO;
using Xunit;

namespace ProcessThreads.Tests
{
    public class ProcessRunnerTests
    {
        [Fact]
        public void RunProcess_ReturnsExitCodeAndBothStreams()
        {
            // Each stream is larger than a pipe buffer, so a runner that reads them one after the
            // other would stall.
            string stdOut = "", stdErr = "";
            int exitCode = 0;
            new ProcessRunner().RunProcess("/bin/sh", "-c \"head -c 80000 /dev/zero | tr -c x o; head -c 80000 /dev/zero | tr -c x e >&2; exit 3\"", 0,
                ref stdOut, ref stdErr, ref exitCode);

            Assert.Equal(3, exitCode);
            Assert.Equal(new string('o', 80000), stdOut);
            Assert.Equal(new string('e', 80000), stdErr);
        }

        [Fact]
        public void RunProcess_MissingProgram_Throws()
        {
            // LinuxSigVerifier counts on the throw to report a failed verification.
            string stdOut = "", stdErr = "";
            int exitCode = 0;
            Assert.ThrowsAny<Win32Exception>(() => new ProcessRunner().RunProcess("GPG\\no-such-tool", "", 0,
                ref stdOut, ref stdErr, ref exitCode));
        }

        [Fact]
        public void ExtractCab_KeepsStoredFolders()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string dest = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string origDir = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(dest);
            try
            {
                // cabarc is run from BRIVOVO\CabUtilities under the working folder.
                Directory.SetCurrentDirectory(baseDir);
                CabUtilities.ExtractCab(Path.Combine(baseDir, "sample.cab"), dest);

                Assert.Equal("hello\n", File.ReadAllText(Path.Combine(dest, "sub", "hello.txt")));
            }
            finally
            {
                Directory.SetCurrentDirectory(origDir);
                Directory.Delete(dest, true);
            }
        }
    }
}
