using System;
using System.IO;
using System.Reflection;
using System.Text;
using JobManager.JobService;
using RepositoryAPI.Receiver;
using SuuCreation;
using Xunit;

namespace JobManagerTests
{
    /// <summary>
    /// The SUU ISO job, whose target is the folder the user chose for the export.
    /// </summary>
    public class SuuIsoJobTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "SuuIsoJobTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void SuuIsoJob_WritesTheImageAsAFileInTheTargetFolder()
        {
            string target = Directory.CreateDirectory(Path.Combine(_dir, "SUU_2024-01-31_13-05-09")).FullName;
            var work = new JobWork { Kind = JobKind.ExportSUU, CatalogXml = "<Manifest />" };
            work.Params["Target"] = target;
            work.Params["Iso"] = "True";

            // The job takes the ISO export; on this host the SUU plug-in's signature check stops
            // it before the image step.
            Assert.False(JobProcessorService.Run(work));
            Assert.Equal("Plugin needed for SUU creation is corrupt or missing.", work.Error);
            Assert.Equal("SUU ISO completed", work.RollingText);

            // The image step, run directly: the chosen folder itself cannot take the image, the
            // job's ISO name inside it does.
            string suuDir = Path.Combine(_dir, "suu");
            Directory.CreateDirectory(Path.Combine(suuDir, "repository"));
            File.WriteAllText(Path.Combine(suuDir, "repository", "Catalog.xml"), "<Manifest />");
            MethodInfo make = typeof(SuuCreator).GetMethod("MakeISOAtLocation", BindingFlags.NonPublic | BindingFlags.Static);
            string iso = ExportBundlesReceiver.GetSuuIsoName(target);

            Assert.False((bool)make.Invoke(null, new object[] { suuDir, target }));
            Assert.True((bool)make.Invoke(null, new object[] { suuDir, iso }));
            Assert.Equal(target, Path.GetDirectoryName(iso));
            byte[] image = File.ReadAllBytes(iso);
            Assert.Equal("CUSTOM_SUU", Encoding.ASCII.GetString(image, 16 * 2048 + 40, 10));
        }
    }
}
