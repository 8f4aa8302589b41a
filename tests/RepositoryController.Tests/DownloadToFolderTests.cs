using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController;
using RepositoryController.Receivers;
using Xunit;

namespace RepositoryControllerTests
{
    /// <summary>
    /// Components, Download: the selected components are downloaded into a folder through the
    /// controller, and the download dialog watches the manager the controller hands back.
    /// </summary>
    public class DownloadToFolderTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DownloadToFolderTests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void DownloadToAFolderHandsItsFilesToTheManagerTheDialogWatches()
        {
            // The catalog's files lie beside it.
            string strCatalog = Path.Combine(_dir, "Catalog.xml");
            File.WriteAllText(strCatalog, @"<?xml version=""1.0"" encoding=""utf-8""?>
<Manifest baseLocation="""" dateTime=""2020-01-01T00:00:00"" releaseID=""DL"" name=""Downloads"" description="""">
<SoftwareComponent releaseID=""R1"" path=""a.exe"" hashMD5=""A"" dateTime=""2020-01-01T00:00:00"" vendorVersion=""1.0"" packageType=""LWXP""><Name><Display lang=""en"">A</Display></Name></SoftwareComponent>
<SoftwareComponent releaseID=""R2"" path=""b.exe"" hashMD5=""B"" dateTime=""2020-01-01T00:00:00"" vendorVersion=""1.0"" packageType=""LWXP""><Name><Display lang=""en"">B</Display></Name></SoftwareComponent>
</Manifest>");
            File.WriteAllText(Path.Combine(_dir, "a.exe"), "package a");
            File.WriteAllText(Path.Combine(_dir, "b.exe"), "package b");
            IRepository repository = null;
            Assert.Equal(eStatus.Success, new LoadSaveReceiver().Load(strCatalog, ref repository).Status);
            List<IComponent> lstComponents = ((RepositoryController.Objects.Repository)repository).Components.ToList();
            string strTarget = Path.Combine(_dir, "Downloaded");

            // ctrlComponentsContent1.DownloadComponentsToDisc, whose frmDownload then watches jobID.
            IDownloadManager jobID = null;
            IStatus status = RepositoryControllerFactory.CreateController().SaveComponentsToDisc(strTarget, lstComponents, ref jobID);

            Assert.Equal(eStatus.Success, status.Status);
            Assert.Equal(2, jobID.TotalDownloads);
            Stopwatch watch = Stopwatch.StartNew();
            while (jobID.Errors.Count < 2 && watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                Thread.Sleep(100);
            }
            // Off Windows the signature check refuses every file it copies: each ends as a failure
            // the dialog lists and offers to retry or ignore.
            Assert.Equal(lstComponents.Select(c => c.FullPath).OrderBy(p => p), jobID.Errors.Keys.Select(f => f.FullPath).OrderBy(p => p));
            Assert.All(jobID.Errors.Values, strMessage => Assert.Contains("signature", strMessage));
            Assert.Equal(jobID.Errors.Keys.Select(f => f.FullPath).OrderBy(p => p), jobID.FailedFiles.OrderBy(p => p));
        }
    }
}
