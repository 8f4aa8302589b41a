/*
 * Carries out a queued job according to its kind. Run dispatches to an export or download routine
 * and passes the shared JobWork along. Each routine fills its Error, RollingText, Progress,
 * CertWarnings, Outputs and Result, and polls its Token for cancellation. The download routines
 * copy each entry of work.Files (file id to source path) into a folder and record the file id with
 * its destination in Outputs. ExportRepository and ExportSupportFiles repeat that loop and then
 * write a catalog or import packages into repositories. Certificate warnings collected by a Secure
 * check are copied into CertWarnings once all files are downloaded. CatalogFiles picks the
 * repository files a catalog names by matching MD5 hash and file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using DownloadManager;
using Interfaces.Applications.Objects;
using LinuxIsoCreation;
using ObteRel;
using RepositoryAPI.Receiver;
using RepositoryController;
using RepositoryController.Commands;
using RMDataServiceLibrary.CatalogParser;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;
using SuuCreation;
using Utilities.BRIVOVO;
using RMUtility = RepositoryManager.Utilities.Utility;

namespace JobManager.JobService
{
    /// <summary>
    /// The work of each kind of job, done by the command that does it.
    /// </summary>
    public partial class JobProcessorService
    {
        /// <summary>
        /// Runs the job's command; false when it failed or was stopped.
        /// </summary>
        internal static bool Run(JobWork work)
        {
            // Target is read once; the job's command uses it, and after the command returns it
            // tells Run where to search for outputs.
            string target = work.Param("Target");
            bool done;
            switch (work.Kind)
            {
                case JobKind.ExportLWDP:
                    var failedFiles = new List<string>();
                    // CreateLWDP fills failedFiles with the names it could not export; they are
                    // appended to Error whether or not the export as a whole returned true.
                    done = ExportLWDPFromXML.CreateLWDP(work.CatalogXml, work.Flag("Force"), work.Flag("Combine"), work.ReadMe, work.Files, target,
                        ref work.Error, ref work.RollingText, ref work.Progress, work.Token, ref work.HasWarnings, ref work.CertWarnings, ref failedFiles);
                    if (failedFiles.Count > 0)
                        work.Error += "\nFiles not exported: " + string.Join(", ", failedFiles);
                    break;
                case JobKind.ExportSUU:
                    // The Iso flag selects an ISO image named from the target by GetSuuIsoName;
                    // otherwise the SUU is written as a folder at the target.
                    done = work.Flag("Iso")
                        ? SuuCreator.CreateSUUISO(ExportBundlesReceiver.GetSuuIsoName(target), work.CatalogXml, work.Files, ref work.RollingText, ref work.Progress, ref work.Error, ref work.HasWarnings, work.Token, ref work.CertWarnings)
                        : SuuCreator.CreateSUUDirectory(target, work.CatalogXml, work.Files, ref work.RollingText, ref work.Progress, ref work.Error, ref work.HasWarnings, work.Token, ref work.CertWarnings);
                    break;
                case JobKind.ExportBootableIso:
                    // ScriptOption is parsed as an integer and cast to the enum; a value that is
                    // not an integer makes int.Parse throw out of Run.
                    done = LinuxIsoCreator.CreateLinuxISO(work.Param("Script"), work.CatalogXml, work.ReadMe,
                        (BRIVOVOUtilities.enumCustomScript)int.Parse(work.Param("ScriptOption")), work.Files, target,
                        ref work.Error, ref work.RollingText, ref work.Progress, work.Token);
                    break;
                case JobKind.ExportRawDriverPack:
                    var drivers = new List<string>();
                    done = ExportRawDriverPack.ExportDriversExec(work.CatalogXml, target, work.Files, ref drivers,
                        ref work.RollingText, ref work.Progress, ref work.HasWarnings, ref work.CertWarnings, work.Token);
                    // Result counts the drivers the call listed, whether or not it succeeded.
                    work.Result = string.Format("{0} driver(s) exported.", drivers.Count);
                    break;
                case JobKind.ExportRepository:
                    done = ExportRepository(work, target);
                    break;
                case JobKind.DownloadComponents:
                    done = DownloadComponents(work, target);
                    break;
                case JobKind.DownloadPlugin:
                    // One Secure check, with its warning prompt turned off, serves every plugin
                    // file; an empty target falls back to a Payloads folder under the application
                    // directory.
                    var secure = new Secure { DisableFileSecurityWarning = true };
                    done = DownloadFiles(work, string.IsNullOrEmpty(target) ? Path.Combine(RMUtility.GetAppDir(), "Payloads") : target, name => secure, secure);
                    break;
                case JobKind.DownloadSupportFiles:
                    done = DownloadSupportFiles(work, target);
                    break;
                case JobKind.ExportSupportFiles:
                    done = ExportSupportFiles(work);
                    break;
                // An unknown kind returns straight away with Error set and skips the output search
                // below.
                default:
                    work.Error = "Unknown job type.";
                    return false;
            }

            // Only when there are certificate warnings and the routine recorded no outputs, as
            // with the commands that do not fill Outputs; a target that is not an existing folder
            // is treated as a file path and its folder is searched.
            if (done && work.CertWarnings.Count > 0 && work.Outputs.Count == 0)
                FindOutputs(work, Directory.Exists(target) ? target : Path.GetDirectoryName(target));
            // A cancelled job counts as not done even when its command returned true.
            return done && !work.Token.IsCancellationRequested;
        }

        /// <summary>
        /// The repository's update files the catalog's components use, matched by MD5 hash and
        /// file name: file id to where the file is (its stored copy when there is one).
        /// </summary>
        internal static Dictionary<Guid, string> CatalogFiles(string catalogXml, IEnumerable<FileCoreModel> repositoryFiles)
        {
            // Null or empty catalog XML gives no manifest, and then an empty map.
            var files = new Dictionary<Guid, string>();
            Manifest manifest = ReadManifest(catalogXml);
            if (manifest == null)
                return files;

            // Keys ignore case; for example, a component with hash ab12 and path x/y/File.exe
            // gives ab12|File.exe, which also matches a repository file with hash AB12 and path
            // File.EXE.
            var wanted = new HashSet<string>(
                (manifest.SoftwareComponent ?? new ManifestSoftwareComponent[0]).Select(c => Key(c.hashMD5, c.path)),
                StringComparer.OrdinalIgnoreCase);
            foreach (FileCoreModel file in repositoryFiles)
            {
                // When the same file id appears more than once, the first location found is kept.
                if (files.ContainsKey(file.FileID) || !wanted.Contains(Key(file.MD5Hash, file.Path)))
                    continue;
                // The stored copy is used only if its path is set and the file exists on disk;
                // otherwise the base location and the relative path are joined with a slash.
                files.Add(file.FileID, !string.IsNullOrEmpty(file.ActualLocation) && File.Exists(file.ActualLocation)
                    ? file.ActualLocation
                    : file.BaseLocation + "/" + file.Path);
            }
            return files;
        }

        private static string Key(string md5, string path)
        {
            // A null hash or null path counts as empty, so a component with neither matches a file
            // with neither under the key "|".
            return (md5 ?? string.Empty) + "|" + FileName(path);
        }

        private static string FileName(string path)
        {
            // Both separators are split on, so Windows paths and URLs give the same last segment;
            // a path that ends in a separator gives an empty name.
            return (path ?? string.Empty).Split('/', '\\').Last();
        }

        private static Manifest ReadManifest(string catalogXml)
        {
            if (string.IsNullOrEmpty(catalogXml))
                return null;
            // Catalog XML that does not fit Manifest makes Deserialize throw
            // InvalidOperationException, which is not caught here.
            using (var reader = new StringReader(catalogXml))
                return (Manifest)new XmlSerializer(typeof(Manifest)).Deserialize(reader);
        }

        /// <summary>
        /// Copies each file into the folder, under its own name, each with the security check
        /// the given function picks for its name.
        /// </summary>
        private static bool DownloadFiles(JobWork work, string folder, Func<string, ISecurity> security, Secure certificates)
        {
            // CreateDirectory does nothing when the folder already exists; destinations use only
            // the file name, so two sources with the same name get the same destination.
            Directory.CreateDirectory(folder);
            int count = 0;
            foreach (KeyValuePair<Guid, string> file in work.Files)
            {
                if (work.Token.IsCancellationRequested)
                    return false;

                string name = FileName(file.Value);
                string destination = Path.Combine(folder, name);
                // The count shown is 1-based and counts the file now being downloaded.
                work.RollingText = string.Format("Downloading {0} / {1}: {2}", count + 1, work.Files.Count, name);
                // The security function chooses the check for each file; a null token is treated
                // as a path that could not be used, and the first failure ends the job.
                Token token = new Downloader(security(name)).DownloadFile(file.Value, destination);
                if (token == null || token.Result != Result.Success)
                {
                    work.Error = token == null ? "Invalid file path: " + file.Value : token.Message;
                    return false;
                }
                work.Outputs[file.Key] = destination;
                // Integer percent, for example 3 of 4 files gives 75; Files.Count is not zero
                // inside the loop.
                work.Progress = ++count * 100 / work.Files.Count;
            }

            // Only warnings gathered by the certificates object reach CertWarnings, so files
            // checked by any other ISecurity contribute none.
            if (certificates.HasWarnings)
            {
                foreach (KeyValuePair<string, string> warning in certificates.FileCertificateInfo)
                    work.CertWarnings[warning.Key] = warning.Value;
            }
            work.Result = string.Format("{0} file(s) downloaded to {1}", count, folder);
            return true;
        }

        /// <summary>
        /// Update packages keep their signature check; other support files, which the user agreed
        /// to take unsigned, are copied as they are and unpacked when asked.
        /// </summary>
        internal static bool DownloadSupportFiles(JobWork work, string folder)
        {
            // secure both checks the packages and collects their warnings for DownloadFiles to
            // copy.
            var secure = new Secure { DisableFileSecurityWarning = true };
            if (!DownloadFiles(work, folder, name => IsPackage(name) ? (ISecurity)secure : new UnSecure(), secure))
                return false;

            if (work.Flag("Unzip"))
            {
                // ToList takes a snapshot of the zip outputs; each one is extracted to a folder
                // beside it named after the zip, and any earlier folder with that name is deleted
                // first because ExtractToDirectory throws when a file already exists.
                foreach (string file in work.Outputs.Values.Where(f => f.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    string unzipped = Path.Combine(folder, Path.GetFileNameWithoutExtension(file));
                    if (Directory.Exists(unzipped))
                        Directory.Delete(unzipped, true);
                    ZipFile.ExtractToDirectory(file, unzipped);
                }
            }
            return true;
        }

        private static bool IsPackage(string fileName)
        {
            // A name with no extension gives an empty string; lower-casing makes the comparison
            // ignore case.
            string extension = Path.GetExtension(fileName).ToLower();
            return extension == ".exe" || extension == ".bin";
        }

        /// <summary>
        /// Runs the component download command and waits for it; a file that fails stops the job.
        /// </summary>
        internal static bool DownloadComponents(JobWork work, string folder)
        {
            // manager is passed by ref for the command to use and is not read here afterward.
            IDownloadManager manager = null;
            // The file ids are dropped here; Outputs is rebuilt from the file names once the
            // downloads finish.
            List<IFileAsset> assets = work.Files.Values.Select(path => (IFileAsset)new GenericFileAsset(path)).ToList();
            var command = new AdvancedComponentDownload(folder, assets, ref manager, null);
            // Execute starts loading on the command's loadThread; the loop below checks on it
            // every 500 ms until it succeeds, fails or is cancelled.
            command.Execute();

            while (true)
            {
                if (work.Token.IsCancellationRequested)
                {
                    command.Cancel();
                    return false;
                }
                // Totals and errors are read only once loadThread has finished; until then each
                // pass just sleeps, and afterward progress is updated on each pass until
                // CurrentDownloads reaches TotalDownloads.
                if (!command.loadThread.IsAlive)
                {
                    // A total of zero after loading means nothing was queued, and the command's
                    // progress message becomes the error.
                    if (command.TotalDownloads == 0)
                    {
                        work.Error = command.GetProgress().Message;
                        return false;
                    }
                    // The first reported error cancels the remaining downloads; each distinct
                    // message appears once in Error.
                    if (command.Errors.Count > 0)
                    {
                        command.CancelDownload();
                        work.Error = string.Join("\n", command.Errors.Values.Distinct());
                        return false;
                    }
                    if (command.CurrentDownloads >= command.TotalDownloads)
                        break;
                    // For example, 3 of 8 done gives 37.
                    work.Progress = command.CurrentDownloads * 100 / command.TotalDownloads;
                    work.RollingText = string.Format("Downloaded {0} / {1}", command.CurrentDownloads, command.TotalDownloads);
                }
                Thread.Sleep(500);
            }

            foreach (KeyValuePair<Guid, string> file in work.Files)
                work.Outputs[file.Key] = Path.Combine(folder, FileName(file.Value));
            work.Result = string.Format("{0} file(s) downloaded to {1}", command.TotalDownloads, folder);
            return true;
        }

        /// <summary>
        /// Saves the full repository: every file the catalog lists, under its catalog path (or
        /// flat), then the catalog itself (as a cab when the path asks for one) and its report.
        /// </summary>
        private static bool ExportRepository(JobWork work, string catalogPath)
        {
            // Files are saved beside the catalog, so the catalog's folder is the root of the
            // repository.
            string folder = Path.GetDirectoryName(catalogPath);
            Manifest manifest = ReadManifest(work.CatalogXml);
            // Maps each file name to the first catalog path with that name, ignoring case; for
            // example, a/B.exe and c/b.exe both fall under B.exe and map to a/B.exe.
            var paths = (manifest.SoftwareComponent ?? new ManifestSoftwareComponent[0]).Select(c => c.path)
                .GroupBy(FileName, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

            var secure = new Secure { DisableFileSecurityWarning = true };
            int count = 0;
            foreach (KeyValuePair<Guid, string> file in work.Files)
            {
                if (work.Token.IsCancellationRequested)
                    return false;

                string name = FileName(file.Value);
                // With Flatten set, or when the catalog does not list the name, the file goes
                // directly in the folder; otherwise it goes under its catalog path, with
                // backslashes changed to slashes.
                string relative = work.Flag("Flatten") || !paths.ContainsKey(name) ? name : paths[name].Replace('\\', '/');
                string destination = Path.Combine(folder, relative);
                // Creates any subfolders that the catalog path needs.
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                work.RollingText = string.Format("Downloading {0} / {1}: {2}", count + 1, work.Files.Count, name);
                Token token = new Downloader(secure).DownloadFile(file.Value, destination);
                if (token == null || token.Result != Result.Success)
                {
                    work.Error = token == null ? "Invalid file path: " + file.Value : token.Message;
                    return false;
                }
                work.Outputs[file.Key] = destination;
                // Downloads cover 0 to 95 percent and writing the catalog takes the rest; for
                // example, 2 of 4 files gives 47.
                work.Progress = ++count * 95 / Math.Max(1, work.Files.Count);
            }
            if (secure.HasWarnings)
            {
                foreach (KeyValuePair<string, string> warning in secure.FileCertificateInfo)
                    work.CertWarnings[warning.Key] = warning.Value;
            }

            work.RollingText = "Writing catalog";
            using (var temp = new TemporaryDirectory())
            {
                // For a .cab target the XML is written into the temporary folder, named after the
                // catalog with .xml, and then packed into the cab at catalogPath; otherwise the
                // XML is written straight to catalogPath.
                bool cab = Path.GetExtension(catalogPath).Equals(".cab", StringComparison.OrdinalIgnoreCase);
                string xmlPath = cab ? Path.Combine(temp.TempDirectoryString, Path.GetFileNameWithoutExtension(catalogPath) + ".xml") : catalogPath;
                // Encoding.Unicode writes UTF-16 with a byte order mark.
                File.WriteAllText(xmlPath, work.CatalogXml, Encoding.Unicode);
                // A report that could not be written is only traced, and the job still succeeds.
                if (work.Flag("Report") && !ExportCatalogController.GenerateReportFromXML(xmlPath, catalogPath))
                    RollingTrace.TraceWarning("The repository report was not written for " + catalogPath);
                if (cab)
                    CabUtilities.CreateCab(catalogPath, temp);
            }
            work.Progress = 100;
            work.Result = string.Format("Repository saved to {0} with {1} file(s).", catalogPath, count);
            return true;
        }

        /// <summary>
        /// Imports the downloaded update packages into each chosen repository (a new one when none
        /// was chosen), bundles them per system model and operating system when asked, and lets
        /// a newer package take the place of older versions of the same component.
        /// </summary>
        private static bool ExportSupportFiles(JobWork work)
        {
            var api = DataServiceApi.Instance;
            using (var temp = new TemporaryDirectory())
            {
                var secure = new Secure { DisableFileSecurityWarning = true };
                // Files are first downloaded into a temporary folder that is deleted when the
                // using block ends, so Outputs is cleared because none of those paths will outlast
                // the job.
                if (!DownloadFiles(work, temp.TempDirectoryString, name => IsPackage(name) ? (ISecurity)secure : new UnSecure(), secure))
                    return false;
                work.Outputs.Clear();

                // RepositoryIds is a semicolon-separated list of GUIDs with empty entries skipped;
                // an entry that is not a GUID makes Guid.Parse throw.
                List<Guid> repositories = work.Param("RepositoryIds").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList();
                if (repositories.Count == 0)
                {
                    // When no repository was chosen, a new one is created, marked Client when the
                    // application runs in client mode.
                    Guid created = api.CreateRepository(work.Param("NewRepositoryName"), RMUtility.IsClientMode ? RepoCode.Client : RepoCode.None);
                    api.UpdateRepositoryDescription(created, work.Param("NewRepositoryDescription"));
                    repositories.Add(created);
                }

                // Maps each source path to its downloaded copy in the temporary folder.
                var links = work.Files.ToDictionary(f => f.Value, f => Path.Combine(temp.TempDirectoryString, FileName(f.Value)));
                int imported = 0;
                foreach (Guid repositoryId in repositories)
                {
                    if (work.Token.IsCancellationRequested)
                        return false;
                    work.RollingText = "Importing files into the repository...";
                    // Components are listed before anything is imported, so ReplaceOlder only
                    // replaces components that were already in the repository before this job.
                    List<ComponentApiData> existing = api.GetComponents(repositoryId);
                    var components = new Dictionary<string, Guid>();
                    // Only .exe and .bin packages are imported; any other support file is
                    // downloaded but not added.
                    foreach (KeyValuePair<string, string> link in links.Where(l => IsPackage(l.Value)))
                    {
                        Guid componentId = api.AddExtComponent(link.Value, repositoryId);
                        // An empty id means the import failed; the file is traced, skipped and not
                        // counted.
                        if (componentId == Guid.Empty)
                        {
                            RollingTrace.TraceWarning("Support file not imported: " + link.Key);
                            continue;
                        }
                        components[link.Key] = componentId;
                        // The count adds up across repositories, so 3 packages imported into 2
                        // repositories gives 6.
                        imported++;
                        if (work.Flag("ReplaceFiles"))
                            ReplaceOlder(api, repositoryId, componentId, existing);
                    }

                    // components is keyed by source path, which is what the Link attributes in
                    // Models are matched against.
                    if (work.Flag("CreateNewBundle"))
                        CreateModelBundles(api, repositoryId, XElement.Parse(work.Param("Models")), components);
                }
                work.Result = string.Format("{0} file(s) exported to {1} repositories.", imported, repositories.Count);
                return true;
            }
        }

        private static void ReplaceOlder(DataServiceApi api, Guid repositoryId, Guid componentId, List<ComponentApiData> existing)
        {
            ComponentApiData added = api.GetComponent(repositoryId, componentId);
            // Only components with the same name and a different id whose version the new one
            // exceeds, where the comparison returns 1, are replaced; equal or newer versions stay.
            foreach (ComponentApiData old in existing.Where(c => c.Name == added.Name && c.Id != componentId
                && VersioningUtilities.VersionStringCompareTo(added.VendorVersion, c.VendorVersion) == 1))
            {
                // The new component is added to each bundle the old one belonged to before the old
                // one is deleted, so those bundles keep a version of the component.
                foreach (Guid bundleId in old.BundleIds ?? new List<Guid>())
                    api.AddComponent2Bundle(repositoryId, bundleId, componentId);
                api.DeleteComponent(old.Id, repositoryId, false);
            }
        }

        private static void CreateModelBundles(DataServiceApi api, Guid repositoryId, XElement models, Dictionary<string, Guid> components)
        {
            // Models holds Model elements with a Name attribute, and File children with OS and
            // Link attributes.
            foreach (XElement model in models.Elements("Model"))
            {
                // Each model gets at most two bundles: files marked LWXP go into a Windows bundle
                // and files marked LLXP into a Linux bundle.
                foreach (var os in new[] { new { Code = "LWXP", Os = "WIN", Vendor = "Microsoft", Name = "Windows" }, new { Code = "LLXP", Os = "LIN", Vendor = "Red Hat", Name = "Linux" } })
                {
                    // Files whose Link was not imported are left out, and a component listed more
                    // than once is added only once.
                    List<Guid> ids = model.Elements("File")
                        .Where(f => (string)f.Attribute("OS") == os.Code && components.ContainsKey((string)f.Attribute("Link")))
                        .Select(f => components[(string)f.Attribute("Link")]).Distinct().ToList();
                    // No bundle is created for a platform that has no imported files.
                    if (ids.Count == 0)
                        continue;

                    Guid bundleId = api.CreateBlankBundle(repositoryId);
                    // The bundle name is the model name followed by the platform, for example
                    // ModelA (Windows).
                    api.UpdateBundleName(bundleId, string.Format("{0} ({1})", (string)model.Attribute("Name"), os.Name));
                    // The version is the current local date in year.month.day form.
                    api.UpdateBundleVersion(bundleId, DateTime.Now.ToString("yyyy.MM.dd"));
                    api.AddGenericBundleOs2Bundle(bundleId, os.Os, os.Vendor);
                    foreach (Guid id in ids)
                        api.AddComponent2Bundle(repositoryId, bundleId, id);
                }
            }
        }

        /// <summary>
        /// Points each job file at the copy of it the job wrote in the output folder.
        /// </summary>
        private static void FindOutputs(JobWork work, string folder)
        {
            // A null or missing folder leaves Outputs unchanged.
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return;
            // Every file under the folder, subfolders included, grouped by file name ignoring
            // case.
            ILookup<string, string> written = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .ToLookup(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<Guid, string> file in work.Files)
            {
                // When several written files share a name, the first one in the enumeration is
                // used; a job file with no copy gets no output.
                string copy = written[FileName(file.Value)].FirstOrDefault();
                if (copy != null)
                    work.Outputs[file.Key] = copy;
            }
        }
    }
}
