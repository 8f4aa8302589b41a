/*
 * Implements IRepositoryDataStore without a real store behind most members: repository lists are
 * generated, saves block and then fail, and many lookups return null, Guid.Empty or 0. Other
 * members pass straight through to real services: bundle queries and cleanup go to the
 * DataServiceApi singleton, and bundle, component and platform searches go to the
 * RepositoryOperations, BundleOperations and ComponentOperations helpers. The class has no fields,
 * so calls share no state and can come in any order.
 */
namespace Torritix.LORMETO.UI.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Torritix.LORMETO.UI.Model;
    using Interfaces.Applications.Objects;
    using RepositoryManager.Utilities;
    using RepositoryManager.Utilities.Filters;
    using RMDataServiceLibrary.DataServiceAPI;
    using RMDataServiceLibrary.DataServiceAPIDataObjects;
    using System.Xml.Linq;

    public class MockRepositoryDataStore : IRepositoryDataStore
    {

        public void Verify(bool drop)
        {
        }
        /// <summary>
        /// The repoCode argument is ignored. The method builds 100 repositories, where i = 0 gives
        /// Index 1 and the name "Repository 1". Each one gets a fresh Guid, a created date ten days
        /// back and a modified date five days back, so ids from one call never match those from
        /// another.
        /// </summary>
        public List<SoftwareRepository> GetRepositories(RepoCode repoCode)
        {
            List<SoftwareRepository> list = Enumerable.Range(0, 100).Select(i => new SoftwareRepository()
                                                {
                                                    Author = "testuser",
                                                    Id = Guid.NewGuid(),
                                                    Index = i + 1,
                                                    Name = "Repository " + (i + 1),
                                                    Description = "Repository " + (i + 1) + " description text here...",
                                                    CreatedDate = DateTime.Now.Subtract(new TimeSpan(10, 0, 0, 0)),
                                                    ModifiedDate = DateTime.Now.Subtract(new TimeSpan(5, 0, 0, 0))
                                                }).ToList();

            return list;
        }

        /// <summary>
        /// No lookup happens: the requested id is wrapped in a repository with a fixed name and
        /// author.
        /// </summary>
        public SoftwareRepository GetRepository(Guid repositoryId)
        {
            return new SoftwareRepository()
            {
                Name = "Torritix Source Repository",
                Author = "Torritix",
                Id = repositoryId,
            };
        }

        /// <summary>
        /// Lookup by code always yields null, so callers must handle a missing repository.
        /// </summary>
        public SoftwareRepository GetRepository(RMDataServiceLibrary.DataServiceAPI.RepoCode repoCode)
        {
            return null;
        }


        /// <summary>
        /// Reports a new catalog for any path.
        /// </summary>
        public bool IsNewSourceCatalogAvailable(string catalogPath, RepoCode repoCode)
        {
            return true;
        }


        /// <summary>
        /// The publish date is simply the time of the call.
        /// </summary>
        public DateTime GetSourcePublishDate(string catalogPath)
        {
            return DateTime.Now;
        }


        /// <summary>
        /// Nothing is imported. Guid.Empty is returned without using the cancellation token or the
        /// network-check callback.
        /// </summary>
        public Guid ImportCatalog(string catalogPath, RepoCode repoCode, DateTime sourcePublishDate, Func<string, bool> checkNetworkConnection, CancellationToken cancellationToken)
        {
            return Guid.Empty; 
        }

        public Guid MergeCatalog(string catalogPath, Guid repositoryToMergeIntoId, RepoCode repoCode, DateTime sourcePublishDate, CancellationToken ctoken)
        {
            return Guid.Empty;
        }

        public void DeleteRepository(Guid repositoryId)
        {
        }

        /// <summary>
        /// Blocks the calling thread for three seconds, then throws a plain Exception with the
        /// message "test", so a save never succeeds.
        /// </summary>
        public void SaveRepository(SoftwareRepository repository)
        {
            System.Threading.Thread.Sleep(3000);
            throw new Exception("test");
        }

        /// <summary>
        /// Behaves the same as the SoftwareRepository overload: a three-second block followed by an
        /// exception.
        /// </summary>
        public void SaveRepository(Interfaces.Applications.Objects.IRepository repository)
        {
            System.Threading.Thread.Sleep(3000);
            throw new Exception("test");
        }

        /// <summary>
        /// Blocks for three seconds and returns without storing anything.
        /// </summary>
        public void SaveBundle(Guid repositoryId, IBundle bundle)
        {
            System.Threading.Thread.Sleep(3000);
        }


        /// <summary>
        /// The single bundle is wrapped in a list because RemoveBundlesFromRepository takes a list
        /// by ref. A false result or any error text counts as failure and is thrown, and the
        /// message is empty when only false comes back.
        /// </summary>
        public void DeleteBundle(IRepository repository, IBundle bundle)
        {
            string errorText = "";
            List<IBundle> bundles = new List<IBundle> { bundle };
            if (!RepositoryOperations.RemoveBundlesFromRepository(ref bundles, repository, ref errorText) ||
                errorText.Length > 0)
                throw new Exception(errorText);
        }

        /// <summary>
        /// Whatever id is passed, the method reads catalog.xml from a folder named by Guid.Empty in
        /// "D" format under the current directory. It returns null when that file is absent;
        /// otherwise the loaded repository is renamed to the requested id's string.
        /// </summary>
        public IRepository GetRepositoryObject(Guid repositoryId)
        {
            IRepository rep = null;

            const string fileStructure = @"{0}\{1}\{2}";

            var file = string.Format(fileStructure, System.Environment.CurrentDirectory, Guid.Empty.ToString("D"), "catalog.xml");

            if(System.IO.File.Exists(file))
            {
                RepositoryController.Receivers.LoadSaveReceiver receiver = new RepositoryController.Receivers.LoadSaveReceiver()
                {
                    ConnectionAvailable = false
                };

                receiver.Load(file, ref rep);
                rep.Name = repositoryId.ToString();
            }

          return rep;
        }

        /// <summary>
        /// Forwards to the data service singleton, so this returns real data.
        /// </summary>
        public List<BundleApiData> GetComponentBundles(List<Guid> componentIds, Guid repositoryId)
        {
            return DataServiceApi.Instance.GetBundles(componentIds, repositoryId);
        }

        /// <summary>
        /// Returns 0 without querying the service.
        /// </summary>
        public int GetComponentBundlesCount(List<Guid> componentIds, Guid repositoryId)
        {
            return 0;
        }

        public List<Guid> GetComponentBundlesIdList(List<Guid> componentIds, Guid repositoryId)
        {
            throw new NotImplementedException();
        }

        public long GetBundleSize(Guid repositoryId, Guid bundleID)
        {
            return DataServiceApi.Instance.GetBundleSize(repositoryId, bundleID);
        }

        /// <summary>
        /// Both arguments are required. The error text from BundleOperations is not read, so the
        /// result is whatever list the call leaves, and that list starts as null.
        /// </summary>
        public List<IBundle> GetBundles(IRepository repository, SearchFilters filters)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");
            if (filters == null)
                throw new ArgumentNullException("filters");

            List<IBundle> fetchedBundles = null;         
            string errorText = "";

            BundleOperations.GetBundlesForRepository(filters, repository, ref fetchedBundles, ref errorText);
            
            return fetchedBundles;
        }

        public List<IComponent> GetComponents(IRepository repository, SearchFilters filters, List<IBundle> bundles, bool onlyUnas)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");
            if (filters == null)
                throw new ArgumentNullException("filters");


            List<IComponent> fetchedComponents = null;   
            string errorText = "";
            
            ComponentOperations.GetComponentsForRepository(filters, repository, ref fetchedComponents, ref errorText);

            return fetchedComponents;
        }

        /// <summary>
        /// Unlike GetBundles, the list starts empty rather than null. The error text filled in by
        /// the operation is not read.
        /// </summary>
        public List<IPlatform> GetPlatforms(IRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");

            List<IPlatform> platforms = new List<IPlatform>();
            string errorText = "";

            RepositoryOperations.GetSytemsForRepository(repository, ref platforms, ref errorText);
            return platforms;
        }

        /// <summary>
        /// Matches GetPlatforms except that it calls the bundle-specific platform query.
        /// </summary>
        public List<IPlatform> GetBundlePlatforms(IRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");

            List<IPlatform> platforms = new List<IPlatform>();
            string errorText = "";

            RepositoryOperations.GetBundleSytemsForRepository(repository, ref platforms, ref errorText);
            return platforms;
        }

        /// <summary>
        /// Matches GetPlatforms except that it calls the component-specific platform query.
        /// </summary>
        public List<IPlatform> GetComponentPlatforms(IRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");

            List<IPlatform> platforms = new List<IPlatform>();
            string errorText = "";

            RepositoryOperations.GetComponentSytemsForRepository(repository, ref platforms, ref errorText);
            return platforms;
        }

        /// <summary>
        /// From here through GetInventoryXML, lookups return null and the delete and remove methods
        /// do nothing, so callers must tolerate null results.
        /// </summary>
        public List<IOperatingSystem> GetComponentOperatingSystems(IRepository repository, OperatingSystems osFilter)
        {
            return null;
        }

        public List<IDevice> GetDevices(IRepository repository, SupportedDevices deviceFilter)
        {
            return null;
        }

        public List<ComponentApiData> GetComponents(Guid repoid)
        {
            return null;
        }
        public List<ComponentApiData> GetComponentsSizes(Guid repositoryId)
        {
            return null;
        }

        public List<BundleApiData> GetBundlesSizes(Guid repoid)
        {
            return null;
        }

        public List<BundleApiData> GetBundles(Guid repositoryId)
        {
            return null;
        }

        public List<SerializedFilter> GetSavedFilters(bool IsBundle)
        {
            return null;
        }

        public void DeleteSavedFilter(string name, bool IsBundle)
        {
        }

        public SerializedFilter GetSavedFilter(string name, bool IsBundle)
        {
            return null;
        }

        public void DeleteComponent(Guid comp, Guid RepoId)
        {
        }
        public void DeleteComponent(Guid comp, Guid RepoId, bool resetCache)
        {
            
        }

        public void removeComponentFromBundle(Guid compId, Guid bundleId)
        {
        }

        public XDocument GetInventoryXML(Guid repositoryID)
        {
            return null;
        }

        /// <summary>
        /// Nothing is added; Guid.Empty is returned.
        /// </summary>
        public Guid AddExtComponent(string file, Guid repositoryId)
        {
            return Guid.Empty;
        }


        /// <summary>
        /// Returns the text after the last '/'. For example, "a/b/c.xml" gives "c.xml", input
        /// without '/' comes back whole, and a trailing '/' gives an empty string.
        /// </summary>
        private static string Path(string input)
        {
            var tstr = input.Split('/');
            return tstr[tstr.Length - 1];

        }


       

        /// <summary>
        /// Forwards database cleanup to the data service singleton.
        /// </summary>
        public void RunDatabaseCleanup()
        {
            DataServiceApi.Instance.CleanUpDatabase();
        }
    }
}
