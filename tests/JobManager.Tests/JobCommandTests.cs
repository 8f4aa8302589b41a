/*
 * Each test builds a JobWork over files in its own temporary folder, runs it through
 * JobProcessorService.Run, and then checks the returned flag, Error, Outputs and the output folder
 * on disk. The constructor creates the source folder and only names the out folder, so a job that
 * delivers files has to create it. Dispose deletes the whole tree. The last test calls
 * CatalogFiles directly to check how catalog entries are matched to stored file records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using JobManager.JobService;
using RMDataServiceLibrary.RMDataStructure;
using Xunit;

namespace JobManagerTests
{
    /// <summary>
    /// The work of queued jobs as JobProcessorService runs it, from local files to the job's
    /// output folder. The database that records the jobs is not opened.
    /// </summary>
    public class JobCommandTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh GUID-named folder
        /// and tests cannot see each other's files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "JobManagerTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _source;
        private readonly string _out;

        public JobCommandTests()
        {
            _source = Directory.CreateDirectory(Path.Combine(_dir, "source")).FullName;
            _out = Path.Combine(_dir, "out");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Every job starts with Target pointing at _out and gets a new Guid key for each file; a
        /// test that needs a different target overwrites Params["Target"] after this call.
        /// </summary>
        private JobWork Work(JobKind kind, params string[] files)
        {
            var work = new JobWork { Kind = kind };
            work.Params["Target"] = _out;
            foreach (string file in files)
                work.Files.Add(Guid.NewGuid(), file);
            return work;
        }

        /// <summary>
        /// The text "not a signed package" is what makes a file fail the package check in the tests
        /// that use it.
        /// </summary>
        private string Source(string name, string text)
        {
            string path = Path.Combine(_source, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ComponentDownload_UnverifiablePackage_FailsTheJobAndDeliversNothing()
        {
            JobWork work = Work(JobKind.DownloadComponents, Source("COMP_A00.EXE", "not a signed package"));

            Assert.False(JobProcessorService.Run(work));
            Assert.NotEmpty(work.Error);
            Assert.Empty(work.Outputs);
            // A job that fails early may never create _out, so either a missing folder or an empty
            // one counts as nothing delivered.
            Assert.True(!Directory.Exists(_out) || Directory.GetFiles(_out).Length == 0);
        }

        [Fact]
        public void ComponentDownload_MissingFile_FailsWithNothingToDownload()
        {
            // This path is never written, so the job has no existing file to work on and must
            // report exactly this message.
            JobWork work = Work(JobKind.DownloadComponents, Path.Combine(_source, "MISSING_A00.EXE"));

            Assert.False(JobProcessorService.Run(work));
            Assert.Equal("No files to download", work.Error);
        }

        [Fact]
        public void SupportFilesDownload_OtherFilesAreCopiedAndUnpacked_PackagesKeepTheirCheck()
        {
            string zip = Path.Combine(_source, "DRIVERS.zip");
            // The writer is disposed before the archive, which finishes the zip entry before the
            // job reads the file.
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("readme.txt").Open()))
                writer.Write("driver pack");
            JobWork work = Work(JobKind.DownloadSupportFiles, zip);
            // With Unzip set, the zip is copied and also unpacked into a folder named after it
            // without the extension (DRIVERS/readme.txt), while Outputs lists only the copied zip.
            work.Params["Unzip"] = "True";

            Assert.True(JobProcessorService.Run(work), work.Error);
            Assert.True(File.Exists(Path.Combine(_out, "DRIVERS.zip")));
            Assert.Equal("driver pack", File.ReadAllText(Path.Combine(_out, "DRIVERS", "readme.txt")));
            Assert.Equal(Path.Combine(_out, "DRIVERS.zip"), work.Outputs.Values.Single());

            // The same job kind still checks .EXE packages, so this file fails and is not copied
            // into _out.
            JobWork package = Work(JobKind.DownloadSupportFiles, Source("BIOS_A01.EXE", "not a signed package"));
            Assert.False(JobProcessorService.Run(package));
            Assert.False(File.Exists(Path.Combine(_out, "BIOS_A01.EXE")));
        }

        [Fact]
        public void RepositoryExport_WritesTheCatalogOnlyOnceItsFilesAreSaved()
        {
            const string catalog = "<Manifest><SoftwareComponent path=\"FOLDER01/A.EXE\" hashMD5=\"aaa\" /></Manifest>";
            string catalogPath = Path.Combine(_out, "Catalog.xml");
            JobWork work = Work(JobKind.ExportRepository, Source("A.EXE", "not a signed package"));
            work.Params["Target"] = catalogPath;
            work.CatalogXml = catalog;

            // The single file fails its check, so the catalog file must not exist afterwards.
            Assert.False(JobProcessorService.Run(work));
            Assert.False(File.Exists(catalogPath));

            // With no files left to save, the same work succeeds and writes the catalog text
            // unchanged.
            work.Files.Clear();
            Assert.True(JobProcessorService.Run(work), work.Error);
            Assert.Equal(catalog, File.ReadAllText(catalogPath));
        }

        [Fact]
        public void CatalogFiles_TakesTheRepositoryFilesOfTheCatalogsComponents()
        {
            const string catalog =
                "<Manifest baseLocation=\"ftp.example\">" +
                "<SoftwareComponent path=\"FOLDER01/A.EXE\" hashMD5=\"aaa\" />" +
                "<SoftwareComponent path=\"FOLDER02/B.BIN\" hashMD5=\"bbb\" />" +
                "</Manifest>";
            string stored = Source("A.EXE", "stored copy");
            // A record is kept only when both its path and its hash match the catalog, with the
            // hash compared case-insensitively ("AAA" against "aaa"). Record 0 has a stored copy,
            // so its ActualLocation is returned. Record 1's stored file does not exist, so its
            // result falls back to BaseLocation + "/" + Path. Record 2 has the right path but the
            // wrong hash, and record 3's path is not in the catalog.
            var files = new List<FileCoreModel>
            {
                new FileCoreModel { FileID = Guid.NewGuid(), MD5Hash = "AAA", Path = "FOLDER01/A.EXE", BaseLocation = "ftp.example", ActualLocation = stored },
                new FileCoreModel { FileID = Guid.NewGuid(), MD5Hash = "bbb", Path = "FOLDER02/B.BIN", BaseLocation = "ftp.example", ActualLocation = Path.Combine(_source, "gone.bin") },
                new FileCoreModel { FileID = Guid.NewGuid(), MD5Hash = "zzz", Path = "FOLDER01/A.EXE", BaseLocation = "ftp.example" },
                new FileCoreModel { FileID = Guid.NewGuid(), MD5Hash = "ccc", Path = "FOLDER03/C.EXE", BaseLocation = "ftp.example" }
            };

            Dictionary<Guid, string> result = JobProcessorService.CatalogFiles(catalog, files);

            Assert.Equal(2, result.Count);
            Assert.Equal(stored, result[files[0].FileID]);
            Assert.Equal("ftp.example/FOLDER02/B.BIN", result[files[1].FileID]);
        }
    }
}
