/*
 * Runs single downloads through Downloader, and batches through DownloadManager and
 * LinuxDownloadManager, against a loopback HttpListener serving files from a per-test temp folder
 * and against plain file paths. The constructor creates the served and out folders, starts the
 * listener and its serving thread, and sets a direct proxy. Dispose closes the listener, which
 * ends that thread, and deletes the whole folder. Tests write a file with Serve(name), start a
 * download, then poll with WaitUntil before asserting on tokens, counters, failure lists and the
 * out folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DownloadManager;
using Interfaces.Applications.Objects;
using Xunit;

namespace DownloadManagerTests
{
    /// <summary>
    /// Downloads through Downloader and DownloadManager with the default policy the program uses,
    /// from a folder served on 127.0.0.1 and from file paths.
    /// </summary>
    public class DownloadTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder and no files are
        /// shared between tests.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "DownloadManagerTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _served;
        private readonly string _out;
        private readonly HttpListener _server = new HttpListener();
        private readonly string _baseUrl;

        public DownloadTests()
        {
            _served = Directory.CreateDirectory(Path.Combine(_dir, "served")).FullName;
            _out = Directory.CreateDirectory(Path.Combine(_dir, "out")).FullName;

            // Binding port 0 lets the OS pick a free loopback port. The number is read back and
            // released so the HttpListener can take it, and the prefix ends with the slash
            // HttpListener requires.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _baseUrl = "http://127.0.0.1:" + port + "/";
            _server.Prefixes.Add(_baseUrl);
            _server.Start();
            // A background thread, so a loop still blocked in GetContext does not keep the test
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();

            // Direct connection, set where the program's SetProxy command sets it.
            Proxy.WebProxy = new WebProxy();
        }

        private void Serve()
        {
            while (_server.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once Dispose closes the listener; returning then ends the
                // thread.
                try { ctx = _server.GetContext(); }
                catch (Exception) { return; }
                // The leading slash is trimmed because otherwise Path.Combine treats the request
                // path as rooted and drops the served folder; /pkg.cab maps to served/pkg.cab.
                string path = Path.Combine(_served, ctx.Request.Url.AbsolutePath.TrimStart('/'));
                if (File.Exists(path))
                {
                    byte[] data = File.ReadAllBytes(path);
                    ctx.Response.ContentLength64 = data.Length;
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                }
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _server.Close();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Writes 40000 bytes from a Random seeded with 1, so every served file has the same
        /// content, and returns them for byte-by-byte comparison with the downloaded copy.
        /// </summary>
        private byte[] Serve(string name)
        {
            byte[] data = new byte[40000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(Path.Combine(_served, name), data);
            return data;
        }

        [Fact]
        public void Downloader_HttpSource_CopiesServedFile()
        {
            byte[] data = Serve("pkg.cab");
            string dest = Path.Combine(_out, "pkg.cab");

            Token token = new Downloader().DownloadFile(_baseUrl + "pkg.cab", dest);

            Assert.Equal(Result.Success, token.Result);
            Assert.Equal(data, File.ReadAllBytes(dest));
        }

        [Fact]
        public void Downloader_FilePath_CopiesExistingAndFailsOnMissing()
        {
            byte[] data = Serve("local.cab");
            string dest = Path.Combine(_out, "local.cab");

            // A local path as the source is copied like an HTTP one; a missing path gives Failure
            // and leaves no file at the destination.
            Token token = new Downloader().DownloadFile(Path.Combine(_served, "local.cab"), dest);
            Assert.Equal(Result.Success, token.Result);
            Assert.Equal(data, File.ReadAllBytes(dest));

            string missingDest = Path.Combine(_out, "missing.cab");
            token = new Downloader().DownloadFile(Path.Combine(_served, "missing.cab"), missingDest);
            Assert.Equal(Result.Failure, token.Result);
            Assert.False(File.Exists(missingDest));
        }

        [Fact]
        public void Downloader_AsyncDownload_RaisesCompletionToEachOfTwoHandlers()
        {
            Serve("two.cab");
            var downloader = new Downloader();
            int calls = 0;
            // Two handlers on one event, so the count reaches 2 only if the completion reaches
            // both. Interlocked guards against the handlers running on another thread.
            downloader.FileDownloadCompleted += t => Interlocked.Increment(ref calls);
            downloader.FileDownloadCompleted += t => Interlocked.Increment(ref calls);

            downloader.DownloadFileAsync(Path.Combine(_served, "two.cab"), Path.Combine(_out, "two.cab"));
            WaitUntil(() => calls == 2);

            Assert.Equal(2, calls);
        }

        [Fact]
        public void Downloader_AsyncDownloadWithEmptyDestination_ReportsFailureAndNextDownloadRuns()
        {
            Serve("next.cab");
            var downloader = new Downloader();
            var completed = new List<Token>();
            downloader.FileDownloadCompleted += t => { lock (completed) completed.Add(t); };

            // The empty destination ends with Error rather than an exception, and the download
            // queued after it still ends with Success, so both tokens reach the handler.
            Token empty = downloader.DownloadFileAsync(Path.Combine(_served, "next.cab"), "");
            Token next = downloader.DownloadFileAsync(Path.Combine(_served, "next.cab"), Path.Combine(_out, "next.cab"));
            WaitUntil(() => { lock (completed) return completed.Count == 2; });

            Assert.Equal(2, completed.Count);
            Assert.Equal(Result.Error, empty.Result);
            Assert.Equal(Result.Success, next.Result);
        }

        [Fact]
        public void DownloadManager_FilesThatCannotBeVerified_AreCountedAsFailedAndNotDelivered()
        {
            // DownloadManager checks signatures with ObteRel.Secure. Neither a plain served file
            // nor a missing one may end up at its destination.
            Serve("plain.cab");
            var served = new GenericFileAsset(_baseUrl + "plain.cab");
            var missing = new GenericFileAsset(Path.Combine(_served, "missing.cab"));
            var files = new Dictionary<IFileAsset, string>
            {
                { served, _out + Path.DirectorySeparatorChar },
                { missing, _out + Path.DirectorySeparatorChar },
            };
            var manager = new DownloadManager.DownloadManager(new ProtocolPolicy());
            var statuses = new List<IStatus>();
            manager.DownloadCompleted += s => { lock (statuses) statuses.Add(s); };
            // CurrentDownloads is waited against this total, and it counts failed assets too: here
            // 2, though neither file arrives.
            manager.SetTotalDownloads(files.Count);
            manager.SetListOfDownloadFiles(files);

            manager.DownloadFiles();
            WaitUntil(() => manager.CurrentDownloads == manager.TotalDownloads);

            Assert.Equal(2, manager.CurrentDownloads);
            Assert.True(manager.CheckError);
            Assert.Equal(2, statuses.Count);
            Assert.All(statuses, s => Assert.Equal(eStatus.ERROR, s.Status));
            Assert.Contains(served.FullPath, manager.FailedFiles);
            Assert.Contains(missing.FullPath, manager.FailedFiles);
            // The file the listener did serve is not delivered either; the out folder stays empty.
            Assert.Empty(Directory.GetFiles(_out));
        }

        [Fact]
        public void DownloadManager_AssetFailingInASecondRun_IsCountedAsFailedAgain()
        {
            var missing = new GenericFileAsset(Path.Combine(_served, "missing.cab"));
            var manager = new DownloadManager.DownloadManager(new ProtocolPolicy());
            manager.SetListOfDownloadFiles(new Dictionary<IFileAsset, string> { { missing, _out + Path.DirectorySeparatorChar } });

            manager.DownloadFiles();
            WaitUntil(() => manager.CurrentDownloads == 1);
            // The second run on the same manager keeps counting: CurrentDownloads goes from 1 to 2
            // and FailedFiles lists the path twice, while Errors keeps the asset as a key.
            manager.DownloadFiles();
            WaitUntil(() => manager.CurrentDownloads == 2);

            Assert.Equal(new List<string> { missing.FullPath, missing.FullPath }, manager.FailedFiles);
            Assert.True(manager.Errors.ContainsKey(missing));
        }

        [Fact]
        public void LinuxDownloadManager_RetryOfFailedFile_RunsAgainAndKeepsOneErrorEntry()
        {
            var missing = new GenericFileAsset(Path.Combine(_served, "missing.rpm"));
            var manager = new LinuxDownloadManager.LinuxDownloadManager(new ProtocolPolicy());
            manager.SetTotalDownloads(1);
            manager.SetListOfDownloadFiles(new Dictionary<IFileAsset, string> { { missing, _out + Path.DirectorySeparatorChar } });

            manager.DownloadFiles();
            WaitUntil(() => manager.CurrentDownloads == 1);
            Assert.True(manager.Errors.ContainsKey(missing));

            // Retry raises TotalDownloads from 1 to 2 and runs the asset again. FailedFiles gains
            // a second entry, but Errors, keyed by asset, still holds one.
            manager.Retry(missing);
            WaitUntil(() => manager.CurrentDownloads == 2);

            Assert.Equal(2, manager.TotalDownloads);
            Assert.True(manager.Errors.ContainsKey(missing));
            Assert.Equal(new List<string> { missing.FullPath, missing.FullPath }, manager.FailedFiles);
        }

        /// <summary>
        /// Polls every 100 ms for at most 600 rounds (about a minute) and returns without throwing
        /// on timeout, so a stalled download shows up as a failed assertion afterwards.
        /// </summary>
        private static void WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++)
            {
                Thread.Sleep(100);
            }
        }
    }
}
