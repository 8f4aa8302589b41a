using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RMDataServiceLibrary.CatalogParser.Import;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDatabase.Copy;
using RMDataServiceLibrary.RMDatabase.Create;
using RMDataServiceLibrary.RMDatabase.Delete;
using RMDataServiceLibrary.RMDatabase.Modify;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using Utilities.BRIVOVO;
using Writers;

namespace RMDataServiceLibrary.DataServiceAPI
{
    /// <summary>
    /// The data service the rest of the program uses: one shared instance whose methods hand each
    /// request on to the database reader, writer, copy and delete classes and to the catalog
    /// import and check classes.
    /// </summary>
    public class DataServiceApi
    {
        private static readonly DataServiceApi instance = new DataServiceApi();

        private DataServiceApi()
        {
        }

        public static DataServiceApi Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The UI thread's scheduler, set by the application at start; background work that must
        /// run on the UI thread (downloads, connection checks) is started on it.
        /// </summary>
        public static TaskScheduler UiScheduler { get; set; }

        /// <summary>
        /// The message of the DllNotFoundException that Verify throws for an unsupported SQL Server
        /// Compact engine.
        /// </summary>
        public string VersionMismatchErrorString
        {
            get { return DatabaseSetup.VersionMismatchErrorString; }
        }

        #region Database

        /// <summary>
        /// Checks the local database, creating or upgrading it; with drop set an invalid database
        /// is backed up and recreated.
        /// </summary>
        public void Verify(bool drop)
        {
            DatabaseSetup.Verify(drop);
        }

        public void CleanUpDatabase()
        {
            new CleanUpDatabase().Clean();
        }

        #endregion

        #region Repositories

        public List<RepositoryApiData> GetRepositories(RepoCode repoCode)
        {
            return ConvertRepository2CoreModel.GetRepositoryApi(repoCode);
        }

        public RepositoryApiData GetRepository(Guid repositoryId)
        {
            return ConvertRepository2CoreModel.GetRepositoryApi(repositoryId);
        }

        public List<SimpleRepository> GetSimpleRepositories(params RepoCode[] repoCodes)
        {
            return new ReadDbSimpleRepository().GetSimpleRepositories(repoCodes);
        }

        public Guid CreateRepository()
        {
            return new CreateRepositoryApi().CreateRepository(RepoCode.None);
        }

        public Guid CreateRepository(string name, RepoCode repoCode)
        {
            return new CreateRepositoryApi().CreateRepository(name, repoCode);
        }

        public void DeleteRepository(RepositoryApiData repositoryApiData)
        {
            DeleteRepository(repositoryApiData.Id);
        }

        public void DeleteRepository(Guid repositoryId)
        {
            new DeleteRepositoryApi().DeleteRepository(repositoryId);
        }

        public void UpdateRepositoryDescription(Guid repositoryId, string description)
        {
            new ModifyDbRepository().UpdateRepositoryDescription(repositoryId, description);
        }

        /// <summary>
        /// The validation errors recorded when the repository was imported; empty when there are
        /// none.
        /// </summary>
        public string ReadRepositoryErrorReport(Guid repositoryId)
        {
            return new ReadDbCorruptObjectReport().ReadErrorReport(repositoryId);
        }

        #endregion

        #region Catalogs

        /// <summary>
        /// Imports a catalog (file path, or download location of a .cab) as a new repository with
        /// the given code and returns its id, Guid.Empty when the catalog holds none.
        /// </summary>
        public Guid ImportCatalog(string catalogPath, RepoCode repoCode, bool copyToFileStore, Func<string, bool> checkNetworkConnection, DateTime sourcePublishDate, CancellationToken cancellationToken)
        {
            var importCatalogController = new ImportCatalogController
                                              {
                                                  CopyToFileStore = copyToFileStore,
                                                  SourcePublishDate = sourcePublishDate,
                                                  CancelToken = cancellationToken
                                              };
            return importCatalogController.AltMainCatalogImporter(catalogPath, sourcePublishDate, repoCode, checkNetworkConnection);
        }

        /// <summary>
        /// Merges a catalog into the repository repositoryToMergeIntoId.
        /// </summary>
        public void MergeCatalog(string catalogPath, Guid repositoryToMergeIntoId, RepoCode repoCode, bool copyToFileStore, DateTime sourcePublishDate, CancellationToken cancellationToken)
        {
            var importCatalogController = new ImportCatalogController
                                              {
                                                  CopyToFileStore = copyToFileStore,
                                                  SourcePublishDate = sourcePublishDate,
                                                  CancelToken = cancellationToken
                                              };
            importCatalogController.MergeCatalog(catalogPath, sourcePublishDate, repositoryToMergeIntoId);
        }

        public bool IsNewSourceCatalogAvailable(string catalogPath, RepoCode repoCode)
        {
            return new CheckCatalog().IsNewSourceCatalogAvailable(catalogPath, repoCode);
        }

        public DateTime GetSourcePublishDate(string catalogPath)
        {
            return CheckCatalog.GetPublishDate(catalogPath);
        }

        #endregion

        #region Bundles

        public List<BundleApiData> GetBundles(Guid repositoryId)
        {
            return ConvertBundle2CoreModel.GetBundleAllApiData(repositoryId);
        }

        /// <summary>
        /// The bundles that hold any of the given components.
        /// </summary>
        public List<BundleApiData> GetBundles(List<Guid> componentIds, Guid repositoryId)
        {
            return ConvertBundle2CoreModel.GetComponentBundlesApiData(componentIds, repositoryId);
        }

        public BundleApiData GetBundle(Guid repositoryId, Guid bundleId)
        {
            return ConvertBundle2CoreModel.GetBundleApiData(bundleId, repositoryId);
        }

        /// <summary>
        /// The bundles read again from the database, for the sizes the sizer has stored since.
        /// </summary>
        public List<BundleApiData> GetBundlesSizes(Guid repositoryId)
        {
            RMDatabaseCache.Instance.ResetCache(repositoryId);
            return GetBundles(repositoryId);
        }

        public long GetBundleSize(Guid repositoryId, Guid bundleId)
        {
            return new ReadDbBundle().CalculateBundleSize(repositoryId, bundleId);
        }

        public Guid CreateBlankBundle(Guid repositoryId)
        {
            return new CreateDbBundle().CreateEmptyBundle(repositoryId);
        }

        /// <summary>
        /// Copies a bundle with its components into another (or the same) repository and returns
        /// the new bundle id, Guid.Empty when the bundle is not in the source repository.
        /// </summary>
        public Guid CopyBundle(Guid fromRepositoryId, Guid toRepositoryId, Guid bundleId, bool makeUniqueReleaseId)
        {
            var copyDbBundle = new CopyDbBundle { MakeUniqueReleaseId = makeUniqueReleaseId };
            return copyDbBundle.CopySingleBundle(fromRepositoryId, toRepositoryId, bundleId);
        }

        public void DeleteBundle(BundleApiData bundleApiData, Guid repositoryId)
        {
            new DeleteBundleApi().DeleteBundle(bundleApiData, repositoryId);
        }

        public void UpdateBundleName(Guid bundleId, string name)
        {
            new ModifyDbBundle().UpdateBundleName(bundleId, name);
        }

        public void UpdateBundleVersion(Guid bundleId, string version)
        {
            new ModifyDbBundle().UpdateBundleVersion(bundleId, version);
        }

        public void UpdateBundleProperties(Guid bundleId, string bundleName, string bundleVersion, string releaseId)
        {
            new ModifyDbBundle().UpdateBundleProperties(bundleId, bundleName, bundleVersion, releaseId);
        }

        public void ChangeBundleReleaseId(Guid bundleId, string releaseId)
        {
            new ModifyDbBundle().UpdateBundleReleaseId(bundleId, releaseId);
        }

        public bool AddComponent2Bundle(Guid repositoryId, Guid bundleId, Guid componentId)
        {
            return new ModifyBundleComponent().AddComponentBundle(repositoryId, bundleId, componentId);
        }

        public void RemoveComponentFromBundle(ComponentApiData componentApiData, Guid bundleId)
        {
            new DeleteComponentApi().DeleteComponentFromBundle(componentApiData.Id, bundleId);
        }

        /// <summary>
        /// Adds the generic operating system (osType "WIN" or "LIN") of the vendor to a bundle.
        /// </summary>
        public bool AddGenericBundleOs2Bundle(Guid bundleId, string osType, string osVendor)
        {
            return new ModifyDbBundle().AddBundleGenericBundleOs(bundleId, osType, osVendor);
        }

        public bool AddGenericBundleOs2Bundle(Guid bundleId, string osType, string osVendor, string osName)
        {
            return new ModifyDbBundle().AddBundleGenericBundleOs(bundleId, osType, osVendor, osName);
        }

        public bool RemoveBundleOsBundle(Guid bundleId, Guid bundleOsId)
        {
            return new ModifyDbBundle().RemoveOsFromBundle(bundleOsId, bundleId);
        }

        public bool AddPlatformByName2Bundle(Guid bundleId, string brandName, string biosId)
        {
            return new ModifyDbBundle().AddPlatformByNameBundle(bundleId, brandName, biosId);
        }

        public bool RemovePlatformBundle(Guid bundleId, Guid platformId)
        {
            return new ModifyDbBundle().RemoveSystemFromBundle(platformId, bundleId);
        }

        #endregion

        #region Components

        public List<ComponentApiData> GetComponents(Guid repositoryId)
        {
            return ConvertComponent2CoreModel.GetComponentAllApiData(repositoryId);
        }

        public ComponentApiData GetComponent(Guid repositoryId, Guid componentId)
        {
            return ConvertComponent2CoreModel.GetComponentApiData(repositoryId, componentId);
        }

        /// <summary>
        /// The components read again from the database, for the sizes the sizer has stored since.
        /// </summary>
        public List<ComponentApiData> GetComponentsSizes(Guid repositoryId)
        {
            RMDatabaseCache.Instance.ResetCache(repositoryId);
            return GetComponents(repositoryId);
        }

        /// <summary>
        /// The number of distinct bundles that hold any of the components.
        /// </summary>
        public int GetComponentBundleCount(List<Guid> componentIds, Guid repositoryId)
        {
            return new ReadDbBundle().readComponentBundleCount(componentIds);
        }

        /// <summary>
        /// The ids of the bundles that hold the components, once per bundle-component link.
        /// </summary>
        public List<Guid> GetComponentBundleIdList(List<Guid> componentIds, Guid repositoryId)
        {
            return new ReadDbBundle().readComponentBundleIdList(componentIds);
        }

        /// <summary>
        /// The components of the repository that are in no bundle.
        /// </summary>
        public List<Guid> GetUnAssignedComponentIDs(Guid repositoryId)
        {
            return new ReadDbBundle().GetUnassignedComponents(repositoryId);
        }

        public void ChangeComponentPath(Guid componentId, string path)
        {
            new ModifyDbComponent().UpdateComponentPath(componentId, path);
        }

        public void DeleteComponent(ComponentApiData componentApiData, Guid repositoryId)
        {
            new DeleteComponentApi().DeleteComponent(componentApiData.Id, repositoryId);
        }

        public void DeleteComponent(Guid componentId, Guid repositoryId, bool resetCache)
        {
            new DeleteComponentApi().DeleteComponent(componentId, repositoryId, resetCache);
        }

        /// <summary>
        /// Copies a component into another repository and returns its id there (an existing
        /// component of the same MD5 is reused), Guid.Empty when it is not in the source.
        /// </summary>
        public Guid CopyComponentAlt(Guid fromRepositoryId, Guid toRepositoryId, Guid componentId)
        {
            return new ComponentCopy().CopyComponents(new List<Guid> { componentId }, fromRepositoryId, toRepositoryId).FirstOrDefault();
        }

        public void CopyComponentsAlt(Guid fromRepositoryId, List<Guid> toRepositoryIds, List<Guid> componentIds)
        {
            foreach (Guid toRepositoryId in toRepositoryIds)
            {
                new ComponentCopy().CopyComponents(componentIds, fromRepositoryId, toRepositoryId);
            }
        }

        /// <summary>
        /// Adds an update package file (Windows .exe or Linux .bin) to a repository from the
        /// Package.xml inside it, registers the file in the file store and returns the new
        /// component's id; Guid.Empty when the package cannot be read.
        /// </summary>
        public Guid AddExtComponent(string file, Guid repositoryId)
        {
            using (var tempDir = new TemporaryDirectory())
            {
                string packageXmlPath = new DUPAddition().ReadPackageXml(file, tempDir);
                if (packageXmlPath == null)
                {
                    return Guid.Empty;
                }

                RepositoryCoreModel repositoryCoreModel = new ImportCatalog().ReadCatalog(packageXmlPath, DateTime.Now, file);
                if (repositoryCoreModel == null || repositoryCoreModel.Components.Count == 0)
                {
                    return Guid.Empty;
                }

                repositoryCoreModel.RepoHeader.Id = repositoryId;
                new CreateDbRepository(repositoryCoreModel, true).CreateRepository();

                ComponentCoreModel componentCoreModel = repositoryCoreModel.Components[0];
                new CreateDbFile().CreateFile(componentCoreModel, repositoryId, file);
                RMDatabaseCache.Instance.ResetCache(repositoryId);
                return componentCoreModel.Id;
            }
        }

        #endregion

        #region Inventory collectors, devices, platforms and operating systems

        public List<InvComponentApiData> GetInvComponent(Guid repositoryId)
        {
            return ConvertInvComp2CoreModel.GetComponentAllApiData(repositoryId);
        }

        /// <summary>
        /// Copies an inventory collector into another repository and returns the copy.
        /// </summary>
        public InvComponentApiData CopyInvComponent(Guid fromRepositoryId, Guid toRepositoryId, Guid invComponentId)
        {
            Guid newId = new CopyDbInvComponent().CopyInventoryComponent(fromRepositoryId, toRepositoryId, invComponentId);
            return ConvertInvComp2CoreModel.GetComponentApiData(newId);
        }

        public DeviceApiData GetDevice(Guid deviceId)
        {
            return ConvertDevice2CoreModel.GetDevice(deviceId);
        }

        public PlatformApiData GetPlatform(Guid repositoryId, Guid platformId)
        {
            return ConvertPlatform2CoreModel.GetPlatform(repositoryId, platformId);
        }

        public OperatingSystemApiData GetSingleOperatingSystem(Guid operatingSystemId)
        {
            return ConvertOperatingSystem2CoreModel.GetSingleOperatingSystem(operatingSystemId);
        }

        #endregion
    }
}
