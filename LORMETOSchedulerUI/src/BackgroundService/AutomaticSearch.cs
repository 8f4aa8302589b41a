using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using DownloadManager;
using JobManager.Interfaces;
using JobManager.JobService;
using LORMETOSchedulerUI.Model;
using LORMETOSchedulerUI.ViewModel;
using Mono.Options;
using ObteRel;
using RepositoryManager.Utilities;
using RMCoreLibrary.NewUpdates.ViewModels;
using RMCoreLibrary.RMCore;
using RMDataServiceLibrary.CatalogParser;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;

namespace LORMETOSchedulerUI.BackgroundService
{
    /// <summary>
    /// The work of the scheduled task: reads the configuration the scheduler window wrote, finds
    /// the latest components of its systems on the support site with the search Support Files
    /// uses, and builds what the configuration asks for: the local repository, the database
    /// repository and the light-weight deployment packs. Nothing here needs WPF.
    /// </summary>
    public class AutomaticSearch
    {
        /// <summary>
        /// Where the components go for the packs when no local repository is asked for.
        /// </summary>
        public const string WorkFolderName = "AutomaticSearch";

        private bool _silent;

        /// <summary>
        /// The configuration read by the last Run.
        /// </summary>
        public ConfigFileModel Configuration { get; private set; }

        /// <summary>
        /// Takes the options of the LWDP utility (-c configuration, -r local catalog, -w pack
        /// folder, -l log folder, -s), hands them on to it for the packs, and returns its exit
        /// code; otherwise 0, 2 with no configuration, 5 when the configuration cannot be read, 6
        /// when the Service Tag names no system, 7 when the database import failed.
        /// </summary>
        public int Run(string[] args)
        {
            string configPath = null;
            new OptionSet
            {
                { "c|config=", v => configPath = v },
                { "r|repository=", v => { } },
                { "w|lwdp=", v => { } },
                { "l|log=", v => { } },
                { "s|silent", v => _silent = v != null },
            }.Parse(args);
            if (string.IsNullOrWhiteSpace(configPath))
            {
                Write("No configuration file");
                return 2;
            }

            LORMETOSchedulerViewModel scheduler = new LORMETOSchedulerViewModel(new ConfigFileModel { SearchFilters = new SearchOptionsModel() });
            if (!scheduler.ReadConfigFile(scheduler.ConfigFileModel, configPath))
            {
                Write("Failed reading configuration file: " + scheduler.ReadConfigFileErrorMsg);
                return 5;
            }
            Configuration = scheduler.ConfigFileModel;
            Utility.RMMode = Configuration.ServerMode ? "Server" : "Client";
            SetProxy();

            Dictionary<string, List<LatestComponent>> lists = Search();
            if (lists == null)
            {
                Write("Unable to verify the Service Tag: " + Configuration.SearchFilters.ServiceTag);
                return 6;
            }

            int result = 0;
            string folder = Configuration.CreateLocalRepo ? Configuration.CreateLocalRepoPath
                : Configuration.CreateLWDP ? Path.Combine(Utility.GetAppDir(), WorkFolderName) : null;
            if (folder != null)
            {
                WriteRepository(folder, lists);
            }
            if (Configuration.CreateRepoInDB && !ImportIntoRepository(lists))
            {
                result = 7;
            }
            if (Configuration.CreateLWDP)
            {
                List<string> utilityArgs = new List<string>(args);
                if (!Configuration.CreateLocalRepo)
                {
                    utilityArgs.Add("-r");
                    utilityArgs.Add(Path.Combine(folder, "catalog.xml"));
                }
                string utility = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LORMETOSchedulerViewModel.UtilityFileName);
                int exported = AppDomain.CurrentDomain.ExecuteAssembly(utility, utilityArgs.ToArray());
                if (!Configuration.CreateLocalRepo)
                {
                    Directory.Delete(folder, true);
                }
                if (result == 0)
                {
                    result = exported;
                }
            }
            return result;
        }

        /// <summary>
        /// The proxy of the program's settings, as the program sets it when it starts.
        /// </summary>
        private static void SetProxy()
        {
            if (UserConfig.UseProxy == "true" && !string.IsNullOrEmpty(UserConfig.ProxyServerURI))
            {
                WebProxy proxy = new WebProxy(new Uri(UserConfig.ProxyServerURI));
                WebRequest.DefaultWebProxy = proxy;
                Utility.SetProxy(proxy);
            }
        }

        /// <summary>
        /// The latest components the filters let through, by the name of the list the LWDP
        /// utility reads: the model id of each selected model, or the Service Tag for its
        /// system. Null when the Service Tag names no system.
        /// </summary>
        public Dictionary<string, List<LatestComponent>> Search()
        {
            SearchOptionsModel filters = Configuration.SearchFilters;
            SupportFilesSearch search = new SupportFilesSearch();
            Dictionary<string, ModelCollection> models = new Dictionary<string, ModelCollection>();
            if (!string.IsNullOrWhiteSpace(filters.SelectedBrand) && filters.SelectedModels.Count > 0)
            {
                foreach (ModelCollection model in filters.SelectedModels)
                {
                    models[model.ModelID] = model;
                }
            }
            else
            {
                string product = new SearchOptionsViewModel().GetProductIDFromSVCTag(filters.ServiceTag);
                if (string.IsNullOrEmpty(product))
                {
                    return null;
                }
                models[(string.IsNullOrWhiteSpace(filters.SelectedBrand) ? filters.ServiceTag : filters.SelectedBrand).Replace(" ", "_")] = new ModelCollection { ModelID = product, ModelText = product };
            }

            SupportFileFilterRules rules = new SupportFileFilterRules
            {
                WinOSFilter = filters.WinOSFilter,
                Win64OSFilter = filters.Win64OSFilter,
                LinOSFilter = filters.LinOSFilter,
                Lin64OSFilter = filters.Lin64OSFilter,
                BIOSFilter = filters.BIOSFilter,
                FirmwareFilter = filters.FirmwareFilter,
                DriverFilter = filters.DriverFilter,
                UtilFilter = filters.UtilFilter,
                AppFilter = filters.AppFilter,
                UrgentFilter = filters.UrgentFilter,
                RecommendFilter = filters.RecommendFilter,
                OPTFilter = filters.OPTFilter,
                NewFilesFilter = filters.NewFilesFilter,
                MissingFilesFilter = filters.NewRepoFilter
            };
            if (rules.NewFilesFilter || rules.MissingFilesFilter)
            {
                DateTime catalogDate = new DateTime();
                rules.CatalogFileList = CheckConnectionUtility.GetOnlineCatalogFileList(Configuration.ServerMode, ref catalogDate);
                rules.CatalogDate = catalogDate;
            }

            Dictionary<string, List<LatestComponent>> lists = new Dictionary<string, List<LatestComponent>>();
            foreach (KeyValuePair<string, ModelCollection> model in models)
            {
                search.SelectedModelList.Add(model.Value);
            }
            foreach (KeyValuePair<string, ModelCollection> model in models)
            {
                Write("Searching latest updates for: " + model.Value.ModelText);
                lists[model.Key] = search.GetDUPsForPlatform(model.Value.ModelID, false, CancellationToken.None)
                    .Where(rules.IsUpdateVisible).ToList();
                if (search.TimeoutExceeded)
                {
                    Write("The support site did not answer for: " + model.Value.ModelText);
                    search.TimeoutExceeded = false;
                }
            }
            return lists;
        }

        /// <summary>
        /// Writes each list and the repository's catalog into the folder, then downloads each
        /// component there through its signature check, a file the check refuses is left out, and
        /// each Linux package's signature file beside it.
        /// </summary>
        public void WriteRepository(string folder, Dictionary<string, List<LatestComponent>> lists)
        {
            Directory.CreateDirectory(folder);
            XmlSerializer serializer = new XmlSerializer(typeof(List<LatestComponent>));
            foreach (KeyValuePair<string, List<LatestComponent>> list in lists)
            {
                using (StreamWriter writer = new StreamWriter(Path.Combine(folder, list.Key + ".xml")))
                {
                    serializer.Serialize(writer, list.Value);
                }
            }

            List<LatestComponent> components = Distinct(lists);
            Manifest catalog = new Manifest
            {
                baseLocation = string.Empty,
                dateTime = DateTime.Now.ToString("s"),
                name = "Automatic search",
                SoftwareComponent = components.Select(c => new ManifestSoftwareComponent
                {
                    path = c.FileName,
                    hashMD5 = c.MD5Hash,
                    vendorVersion = c.FileVersion,
                    releaseID = c.DriverID,
                    dateTime = c.FileDate.ToString("s"),
                    packageType = c.FileOSType,
                    Name = new[] { new Name { Display = new[] { new Display { lang = "en", Value = c.FileTitle } } } }
                }).ToArray()
            };
            using (StreamWriter writer = new StreamWriter(Path.Combine(folder, "catalog.xml")))
            {
                new XmlSerializer(typeof(Manifest)).Serialize(writer, catalog);
            }

            Secure secure = new Secure { DisableFileSecurityWarning = true };
            foreach (LatestComponent component in components)
            {
                Download(component.FileLink, Path.Combine(folder, component.FileName), secure);
                // A Linux package's signature file goes beside it, under the name the LWDP utility
                // copies; like Support Files' download, it has no signature of its own to check.
                if (!string.IsNullOrEmpty(component.SignFileLink))
                {
                    Download(component.SignFileLink, Path.Combine(folder, component.FileName + ".sign"), new UnSecure());
                }
            }
        }

        private void Download(string link, string file, ISecurity security)
        {
            Write("Downloading: " + link);
            Token token = new Downloader(security).DownloadFile(link, file);
            if (token == null || token.Result != Result.Success)
            {
                Write("Not downloaded: " + (token == null ? link : token.Message));
            }
        }

        /// <summary>
        /// Imports the update packages into the chosen repository, or into a new one named with
        /// the configuration's prefix, through the jobs queue's Support Files export, and waits
        /// for that job. False when the job could not run or failed.
        /// </summary>
        public bool ImportIntoRepository(Dictionary<string, List<LatestComponent>> lists)
        {
            List<string> links = new List<string>();
            foreach (LatestComponent component in Distinct(lists).Where(c => string.Equals(c.FormatType, "yes", StringComparison.OrdinalIgnoreCase)))
            {
                links.Add(component.FileLink);
                if (!string.IsNullOrEmpty(component.SignFileLink))
                {
                    links.Add(component.SignFileLink);
                }
            }
            Dictionary<string, List<LatestComponent>> modelFiles = new Dictionary<string, List<LatestComponent>>();
            foreach (LatestComponent component in lists.Values.SelectMany(list => list))
            {
                component.IsSelected = true;
                if (!modelFiles.ContainsKey(component.ModelName ?? string.Empty))
                {
                    modelFiles[component.ModelName ?? string.Empty] = new List<LatestComponent>();
                }
                modelFiles[component.ModelName ?? string.Empty].Add(component);
            }
            List<Guid> repositories = new List<Guid>();
            string name = string.Empty;
            if (Configuration.importExistingRepoID != Guid.Empty)
            {
                repositories.Add(Configuration.importExistingRepoID);
            }
            else
            {
                name = Configuration.CreateRepoInDBPrefix + "-" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            }

            JobProcessorService jobs = new JobProcessorService();
            bool started = false;
            try
            {
                // Only this job runs here: the jobs queue of a running program keeps its own.
                jobs.StartWorker(!Configuration.ServerMode);
                started = true;

                Guid jobId = jobs.SubmitSupportFilesExport(repositories, name, "Updates found by the automatic search on " + DateTime.Now,
                    links, modelFiles, false, false);
                if (jobId == Guid.Empty)
                {
                    Write("The import could not be added to the Jobs Queue.");
                    return false;
                }

                Write("Importing the updates into the repository...");
                JobCoreModel job;
                while ((job = new ReadDbJobs().ReadSingleJob(jobId)) != null
                    && (job.JobStatus == JobStatusField.QUEUED.ToString() || job.JobStatus == JobStatusField.Processing.ToString()
                        || job.JobStatus == JobStatusField.Stopping.ToString()))
                {
                    Thread.Sleep(1000);
                }
                Write("Import: " + (job == null ? "the job is gone" : job.Summary));
                return job != null && (job.JobStatus == JobStatusField.COMPLETED.ToString() || job.JobStatus == JobStatusField.PENDINGCONFIRMATION.ToString());
            }
            catch (Exception e)
            {
                Write("Importing the updates into the repository failed: " + (e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message));
                return false;
            }
            finally
            {
                if (started)
                {
                    jobs.StopService();
                }
            }
        }

        /// <summary>
        /// Each file once, whichever list it was found in.
        /// </summary>
        private static List<LatestComponent> Distinct(Dictionary<string, List<LatestComponent>> lists)
        {
            return lists.Values.SelectMany(list => list).GroupBy(c => c.FileName).Select(g => g.First()).ToList();
        }

        private void Write(string message)
        {
            if (!_silent)
            {
                Console.WriteLine(message);
            }
            RollingTrace.TraceInformation("Automatic search: " + message);
        }
    }
}
