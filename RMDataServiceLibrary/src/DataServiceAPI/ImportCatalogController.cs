/*
 * Imports a catalog as a new database repository, from a local path or by downloading it. After
 * the load it stores optional refresh info, starts DupSizer file processing, renames older source
 * repositories when the import is a read-only source, and can copy files to the file store.
 * MergeCatalog reads a catalog into an existing repository id instead. For downloads,
 * GetLocalCatalogFile checks the size with a HEAD request through GetFileSize, downloads into a
 * temporary directory, and uses ExtractCabFile to find the catalog xml. Callers set CancelToken
 * and CopyToFileStore before importing, read progress through messageString, and can await
 * ProcessFileTask.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using ObteRel;
using Torritix.LORMETO.UI.Core;
using DownloadManager;
using RMDataServiceLibrary.CatalogParser;
using RMDataServiceLibrary.CatalogParser.Import;
using RMDataServiceLibrary.CatalogParser.ImportCatalog;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDatabase.Create;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;
using Utilities;
using Utilities.BRIVOVO;

namespace RMDataServiceLibrary.DataServiceAPI
{
	internal class ImportCatalogController
	{
		/// <summary>
		/// Name of the refresh file that LoadRepositoryRefreshInfo looks for in the same directory
		/// as the catalog.
		/// </summary>
		private const string REFRESHFILE = "Refreshinfo.bin";

		/// <summary>
		/// Replaced on each AltMainCatalogImporter call and given to both CatalogImporter and
		/// LoadContext as the same instance.
		/// </summary>
		private RepositoryTables repositoryTables;

		public ImportCatalogController()
		{
			// Defaults to construction time; both import methods take their publish date as a
			// parameter instead.
			SourcePublishDate = DateTime.Now;
			messageString = new MessageString();
		}

		public bool CopyToFileStore { get; set; }

		public DateTime SourcePublishDate { get; set; }

		/// <summary>
		/// Returns the new repository id, or Guid.Empty when the catalog cannot be read or holds no
		/// repository. After cancellation it still returns the id, with later stages skipped.
		/// </summary>
		public Guid AltMainCatalogImporter(string catalogPath, DateTime? sourcePublishDate, RepoCode repoCode, Func<string, bool> checkNetworkConnection)
		{
			repositoryTables = new RepositoryTables();
			var catalogImporter = new CatalogImporter(repositoryTables);

			var url = "";
			try
			{
				// A string that parses as an absolute URI, such as a drive path, is used as a
				// local file. Any other string throws UriFormatException and is downloaded
				// instead.
				url = new Uri(catalogPath).LocalPath;
			}
			catch (UriFormatException)
			{
				url = GetLocalCatalogFile(catalogPath);
			}

			messageString.Message = "Reading catalog...";
			RepositoryTables newRepositoryTables = catalogImporter.ReadCatalog(url, sourcePublishDate, catalogPath);
			if (newRepositoryTables == null)
			{
				return Guid.Empty;
			}
			if ((newRepositoryTables.Repositories != null) && (newRepositoryTables.Repositories.Count > 0))
			{
				// Only the first repository gets the requested code. When both Source and Readonly
				// are set, it is first stored with a dated source name and without those two bits;
				// for example Source|Readonly|X is stored as X. The block at 153 restores the full
				// code after the older sources are renamed.
				newRepositoryTables.Repositories[0].RepoCode = (int)repoCode;
				if (((repoCode & RepoCode.Source) == RepoCode.Source) && ((repoCode & RepoCode.Readonly) == RepoCode.Readonly))
				{
					newRepositoryTables.Repositories[0].Name = DatabaseSetup.SourceCatalogName(repoCode, newRepositoryTables.Repositories[0].ModifiedDate);
					newRepositoryTables.Repositories[0].RepoCode = (int)(repoCode & ~RepoCode.Source & ~RepoCode.Readonly);
				}
			}
			else
			{
				return Guid.Empty;
			}
			messageString.Message = "Preparing data for database...";
			// The id is taken before loading so that the refresh info, DupSizer and the file store
			// can all refer to this repository.
			Guid guidNewRepository = newRepositoryTables.Repositories[0].Id;
			using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
			{
				try
				{
					// Load the new repository tables into the database
					var loadContextController = new LoadContext(messageString, repositoryTables, rm15DatabaseEntities) {CancelToken = CancelToken};
					loadContextController.BeginLoading(false);
				}
				catch (Exception ex)
				{
					RollingTrace.TraceError("Error in loading new repository: " + ex);
					// Rethrowing means the refresh info, file processing and renaming are all
					// skipped when the load fails.
					throw;
				}
			}

			// The result is ignored, so a missing or unreadable refresh file does not stop the
			// import.
			LoadRepositoryRefreshInfo(catalogPath, guidNewRepository);
			if (CancelToken.IsCancellationRequested)
			{
				return guidNewRepository;
			}

			ProcessFileTask = DupSizer.StartProcessing(guidNewRepository, checkNetworkConnection, CopyToFileStore);
			if (CancelToken.IsCancellationRequested)
			{
				// Stops the processing that was just started so that a cancelled import leaves no
				// background work for this repository.
				DupSizer.StopProcessing(guidNewRepository);
				return guidNewRepository;
			}

			// Runs only for read-only source imports. Every older source repository is given an
			// archive name, and then the new one takes the current source name.
			if (((repoCode & RepoCode.Source) == RepoCode.Source) && ((repoCode & RepoCode.Readonly) == RepoCode.Readonly))
			{
				var readDbRepository = new ReadDbRepository();
				var repositories = readDbRepository.ReadRepositories(repoCode);
				var updateDbRepository = new UpdateDbRepository();
				if ((repositories != null) && (repositories.Count > 0))
				{
					messageString.Message = "Archiving old source repository...";
					// name the old source catalogs
					foreach (var repositoryCoreModel in repositories)
					{
						// Clears the Source and Readonly bits on the old repository, the same way
						// the new one was staged at 116.
						repositoryCoreModel.RepoHeader.RepoCode = (int) (repoCode & ~RepoCode.Source & ~RepoCode.Readonly);
						var newName = DatabaseSetup.SourceCatalogName(repoCode, repositoryCoreModel.RepoHeader.ModifiedDate, true);
						// count the matching names
						var newNameCount = 0;
						var matchingNameCount = 0;
						using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
						{
							// Opens a new context and reads every repository name each time
							// through the loop.
							var repoNames = rm15DatabaseEntities.Repositories.Select(repo => repo.Name).ToList();
							foreach (var repoName in repoNames)
							{
								if (repoName.Contains(newName))
								{
									matchingNameCount++;
									var extensionIndex = repoName.IndexOf(" -");
									if (extensionIndex > 0)
									{
										var extensionValue = repoName.Substring(extensionIndex + 2);
										if (extensionValue != null)
										{
											var extensionNumber = 0;
											try
											{
												extensionNumber = int.Parse(extensionValue);
											}
											catch (Exception)
											{
												// A suffix that is not a number counts as -1, so it
												// still counts as a match but never raises the
												// highest suffix.
												extensionNumber = -1;
											}
											if (extensionNumber > newNameCount)
												newNameCount = extensionNumber;
										}
									}
								}
							}
						}
						newNameCount ++;
						if (matchingNameCount > 0)
						{
							newName = newName + " -" + newNameCount;
						}
						repositoryCoreModel.RepoHeader.Name = newName;
						updateDbRepository.UpdateRepository(repositoryCoreModel.RepoHeader);
					}
				}
				var newRepositoryCoreModel = readDbRepository.ReadSingleRepository(guidNewRepository);
				// With no date argument, the new repository gets the current source name and its
				// full code back.
				newRepositoryCoreModel.RepoHeader.Name = DatabaseSetup.SourceCatalogName(repoCode);
				newRepositoryCoreModel.RepoHeader.RepoCode = (int)repoCode;
				updateDbRepository.UpdateRepository(newRepositoryCoreModel.RepoHeader);
			}

			if (CopyToFileStore)
			{
				// The file store copy runs last and uses the same CancelToken as the earlier
				// stages.
				var updateFileStore = new UpdateFileStore(guidNewRepository) {CancelToken = CancelToken};
				updateFileStore.CopyFilesToStore();
			}

			return guidNewRepository;
		}

		/// <summary>
		/// Writes the catalog's contents into an existing repository by giving the read model the
		/// target id. It returns silently if the catalog cannot be read, and otherwise restarts
		/// DupSizer processing for that repository without a network check.
		/// </summary>
		public void MergeCatalog(string catalogPath, DateTime sourcePublishDate, Guid repositoryToMergeIntoId)
		{
			var importCatalog = new ImportCatalog();
			var url = "";
			try
			{
				url = new Uri(catalogPath).LocalPath;
			}
			catch (UriFormatException)
			{
				url = GetLocalCatalogFile(catalogPath);
			}
			var newRepositoryCoreModel = importCatalog.ReadCatalog(url, sourcePublishDate, catalogPath);
			if (newRepositoryCoreModel == null)
			{
				return;
			}
			newRepositoryCoreModel.RepoHeader.Id = repositoryToMergeIntoId;

			var createDbRepository = new CreateDbRepository(newRepositoryCoreModel, true) {CancelToken = CancelToken};
			createDbRepository.CreateRepository();

			DupSizer.StopProcessing(repositoryToMergeIntoId);
			ProcessFileTask = DupSizer.StartProcessing(repositoryToMergeIntoId, null, CopyToFileStore);
		}

		/// <summary>
		/// Created in the constructor; listeners attach to its OnNewMessage to receive the progress
		/// text.
		/// </summary>
		public MessageString messageString;
		public Task ProcessFileTask;
		/// <summary>
		/// A default CancellationToken can never be cancelled, so callers must assign their own
		/// token to allow cancelling.
		/// </summary>
		public CancellationToken CancelToken = new CancellationToken();

		/// <summary>
		/// Returns the path of the downloaded catalog file, or an empty string when the size check
		/// fails or the download does not succeed.
		/// </summary>
		private string GetLocalCatalogFile(string catalogPath)
		{
			// Download manager for downloading catalog
			var downloader = new Downloader(new Secure());

			object uiSynchronizationContext = null;
			downloader.ThreadDispatcher = uiSynchronizationContext;

			Token token = null;

			var strSourceFile = catalogPath;

			var fileName = "";
			var index = catalogPath.LastIndexOfAny(new[] { '\\', '/' });
			// The file name is the text after the last slash or backslash; a path ending in a
			// slash leaves it empty.
			if ((index >= 0) && (index != catalogPath.Length - 1))
			{
				fileName = catalogPath.Substring(index + 1);
			}
			using (var tempDir = new TemporaryDirectory())
			{
				var strDestinationFile = tempDir.TempDirectoryString;
				var destnFile = strDestinationFile + Path.DirectorySeparatorChar + fileName;

				// get the size of the file before actually downloading
				var fileSize = GetFileSize("http://" + strSourceFile);
				if (fileSize == 0)
					return string.Empty;

				// The download runs on DataServiceApi.UiScheduler when one is set, otherwise on
				// the default scheduler, and Wait blocks the calling thread until it finishes.
				var uiScheduler = (DataServiceApi.UiScheduler != null)
					? DataServiceApi.UiScheduler
					: TaskScheduler.Default;
				var dlTask = Task.Factory.StartNew(
					() => { token = downloader.DownloadFile(strSourceFile, strDestinationFile + Path.DirectorySeparatorChar); },
					CancellationToken.None,
					TaskCreationOptions.None,
					uiScheduler
					);

				dlTask.Wait();
				if (!dlTask.IsCompleted)
				{
					return string.Empty;
				}

				var destnFilePath = string.Empty;
				if (token.Result == Result.Success)
				{
					// ExtractCabFile writes its result into a temporary directory of its own,
					// separate from tempDir, which this using block disposes on return.
					destnFilePath = ExtractCabFile(destnFile);
				}
				return destnFilePath;
			}
		}

		/// <summary>
		/// A non-cab file that exists is copied to its own temporary directory and that path is
		/// returned; a cab must contain Catalog.xml or an xml named after the cab, or this throws.
		/// </summary>
		private string ExtractCabFile(string cabPath)
		{
			string resultPath = null;

			var cabFi = new FileInfo(cabPath);
			TemporaryDirectory extractedDirectory = null;
			if (cabFi.Exists)
			{
				// Lower-casing the extension makes ".CAB" count as a cab file.
				if (cabFi.Extension.ToLower() == ".cab")
				{
					extractedDirectory = new TemporaryDirectory();
					CabUtilities.ExtractCab(cabPath, extractedDirectory);

					var catalogXmlPath = string.Format("{0}\\{1}", extractedDirectory.TempDirectoryString, "Catalog.xml");
					var catalogXmlFi = new FileInfo(catalogXmlPath);
					if (!catalogXmlFi.Exists)
					{
						// Fallback name taken from the cab; for example "Parts.cab" is searched
						// for "Parts.xml".
						catalogXmlPath = string.Format("{0}\\{1}", extractedDirectory.TempDirectoryString,
							Path.GetFileNameWithoutExtension(cabFi.FullName) + ".xml");
						catalogXmlFi = new FileInfo(catalogXmlPath);
						if (!catalogXmlFi.Exists)
						{
							throw (new FileNotFoundException("Catalog File Not Found In Cab", cabPath));
						}
					}
					resultPath = catalogXmlPath;
				}
				else
				{
					extractedDirectory = new TemporaryDirectory();
					resultPath = Path.Combine(extractedDirectory.TempDirectoryString, cabFi.Name);
					File.Copy(cabPath, resultPath);
				}
			}
			else
			{
				throw new FileNotFoundException("File not found", cabPath);
			}
			return resultPath;
		}

		/// <summary>
		/// Get the size of the file online. Navigating to the URL returns only a text file page.
		/// </summary>
		public long GetFileSize(string strURL)
		{
			try
			{
				var fileSize = 0L;

				// Rewrites one host name to another before making the request, and turns
				// backslashes into URL slashes.
				strURL = strURL.Replace("ftp.vendor.example", "downloads.vendor.example");
				strURL = strURL.Replace('\\', '/');

				var webRequest = WebRequest.Create(strURL);
				webRequest.Proxy = Proxy.WebProxy;
				// A HEAD request reads only the headers. It uses the shared proxy and gives up
				// after 3000 ms.
				webRequest.Method = "HEAD";
				webRequest.Timeout = 3000;
				var webResponse = webRequest.GetResponse();
				var strRedirectedURL = webResponse.ResponseUri.ToString();

				// A size is accepted only when the response URI equals the request URI ignoring
				// case, the content is not HTML and Content-Length parses. A redirect to a page
				// therefore returns 0.
				if (strURL.ToLower() == strRedirectedURL.ToLower() && !webResponse.ContentType.StartsWith("text/html") && long.TryParse(webResponse.Headers.Get("Content-Length"), out fileSize))
				{
					webResponse.Close();
					return fileSize;
				}
				webResponse.Close();
				return 0;
			}
			catch (Exception ex)
			{
				RollingTrace.TraceWarning("Exception getting file size for file: " + ex.Message);
				return 0;
			}
		}

		/// <summary>
		/// Returns true only when the refresh file exists, deserializes to a model and is written
		/// to the database. Any exception is logged and returns false.
		/// </summary>
		private bool LoadRepositoryRefreshInfo(string catalogPath, Guid repositoryID)
		{
			var catalogDir = Path.GetDirectoryName(catalogPath);
			var refreshInfoFile = catalogDir + Path.DirectorySeparatorChar + REFRESHFILE;
			if (!File.Exists(refreshInfoFile))
			{
				RollingTrace.TraceInformation("No repository refresh information available");
				return false;
			}

			try
			{
				using (Stream source = new FileStream(refreshInfoFile, FileMode.Open, FileAccess.Read))
				{
					using (var destination = new MemoryStream())
					{
						source.Seek(0, SeekOrigin.Begin);
						foreach (var b in ConvertStreamToBytes(source))
						{
							// Each byte in the file is stored inverted, so it is flipped back with
							// a bitwise NOT before deserializing.
							var complementedByte = (byte)~b;
							destination.WriteByte(complementedByte);
						}
						// Rewinds so that the deserializer reads the restored bytes from the
						// start.
						destination.Seek(0, SeekOrigin.Begin);

						// populate the model
						var importCatalog = new ImportCatalog();
						var manifest = importCatalog.ReadManifest(catalogPath);
						// The model is tied to the new repository id and to the release id read
						// from the catalog's manifest.
						var model = (RepoRefreshCoreModel) SharedUIEvents.DeSerializeRefreshInfo(destination, repositoryID, manifest.releaseID);
						if (model == null)
						{
							return false;
						}

						// push the refresh info to DB
						var createDbRefreshInfo = new CreateDbRefreshInfo();
						if (!createDbRefreshInfo.CreateRepoRefreshInfo(model))
						{
							RollingTrace.TraceError("Error writing refreshInfo to DB");
							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				RollingTrace.TraceError("Error loading repository refresh information to file: " + e.Message);
				return false;
			}

			RollingTrace.TraceInformation("Repository refresh information loaded successfully.");
			return true;
		}

		/// <summary>
		/// Reads the stream in 16 KB chunks until Read returns 0, and returns its whole remaining
		/// contents as one array.
		/// </summary>
		private static byte[] ConvertStreamToBytes(Stream input)
		{
			var buffer = new byte[16*1024];
			using (var ms = new MemoryStream())
			{
				int read;
				while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
				{
					ms.Write(buffer, 0, read);
				}
				return ms.ToArray();
			}
		}
	}
}
