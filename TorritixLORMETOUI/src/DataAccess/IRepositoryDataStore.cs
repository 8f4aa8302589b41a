using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;
using Torritix.LORMETO.UI.Model;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;

namespace Torritix.LORMETO.UI.DataAccess
{
    /// <summary>
    /// Interface representing the repository data access.
    /// </summary>
    public interface IRepositoryDataStore
    {
        /// <summary>
        /// Verifies the database is up to date.
        /// </summary>
        void Verify(bool drop);
        /// <summary>
        /// Gets the repositories.
        /// </summary>
        /// <returns></returns>
        List<SoftwareRepository> GetRepositories(RepoCode repoCode);
        /// <summary>
        /// Repositories can be looked up by id or by repo code.
        /// </summary>
        SoftwareRepository GetRepository(Guid repositoryId);
        SoftwareRepository GetRepository(RepoCode repoCode);
        System.Boolean IsNewSourceCatalogAvailable(string catalogPath, RepoCode repoCode);
        System.DateTime GetSourcePublishDate(string catalogPath);
        /// <summary>
        /// The publish date is passed in rather than read here, and GetSourcePublishDate returns it
        /// for a catalog path. checkNetworkConnection is a callback that takes a string, and
        /// cancelToken lets the caller cancel.
        /// </summary>
        Guid ImportCatalog(string catalogPath, RepoCode repoCode, System.DateTime sourcePublishDate, Func<string, bool> checkNetworkConnection, CancellationToken cancelToken);
        /// <summary>
        /// Merges a catalog into the provided repo
        /// </summary>
        /// <param name="catalogPath">Path of the catalog to be imported and merged</param>
        /// <param name="repositoryToMergeIntoId">GUID of the repo to merge into</param>
        /// <param name="repoCode">Repo Type (Torritix_Full, Torritix_Custom, Update_Full, Update_Custom)</param>
        /// <param name="sourcePublishDate">Source publish date</param>
        /// <param name="ctoken">Cancel token</param>
        /// <returns></returns>
        Guid MergeCatalog(string catalogPath, Guid repositoryToMergeIntoId, RepoCode repoCode, DateTime sourcePublishDate, CancellationToken ctoken);

        /// <summary>
        /// Deletes the repository.
        /// </summary>
        /// <param name="repositoryId">The repository id.</param>
        void DeleteRepository(Guid repositoryId);
        /// <summary>
        /// Saves the repository.
        /// </summary>
        /// <param name="repository">The repository.</param>
        void SaveRepository(SoftwareRepository repository);
        /// <summary>
        /// This overload takes the IRepository domain object instead of a SoftwareRepository.
        /// </summary>
        void SaveRepository(IRepository repository);
        IRepository GetRepositoryObject(Guid repositoryId);
        List<IBundle> GetBundles(IRepository repository, SearchFilters filters);
        void SaveBundle(Guid repositoryId, IBundle bundle);
        void DeleteBundle(IRepository repository, IBundle bundle);
        /// <summary>
        /// This overload works on the domain repository and narrows the result by search filters, a
        /// bundle list and the onlyUnas flag.
        /// </summary>
        List<IComponent> GetComponents(IRepository repository, SearchFilters filters, List<IBundle> bundles, bool onlyUnas);
        List<IPlatform> GetBundlePlatforms(IRepository repository);
        List<IPlatform> GetComponentPlatforms(IRepository repository);
        /// <summary>
        /// Results are limited by an OperatingSystems filter value, and GetDevices below takes a
        /// SupportedDevices filter the same way.
        /// </summary>
        List<IOperatingSystem> GetComponentOperatingSystems(IRepository repository, OperatingSystems osFilter);
        List<IDevice> GetDevices(IRepository repository, SupportedDevices deviceFilter);
        /// <summary>
        /// This overload takes only a repository id and returns data objects, not domain
        /// components.
        /// </summary>
        List<ComponentApiData> GetComponents(Guid repositoryId);
        /// <summary>
        /// Gets the components lite.
        /// Doesn't retrieve the raid bios controller types, source locations, bundle ids, compliance status ids, schedule ids, rcscripts,
        /// devices, operating systems, or custom data.
        /// Used in database selection dialog
        /// </summary>
        /// <param name="repositoryId">The repository id.</param>
        /// <returns></returns>
        List<ComponentApiData> GetComponentsSizes(Guid repositoryId);
        /// <summary>
        /// Gets the bundles lite.
        /// Doesn't retrieve the supported platforms, raid bios controller types, languages, component ids, package sources, 
        /// rcscripts, devices, operating systems, or custom data.
        /// Used in database selection dialog
        /// </summary>
        /// <param name="repositoryId">The repository id.</param>
        /// <returns></returns>
        List<BundleApiData> GetBundles(Guid repositoryId);
        /// <summary>
        /// This is the sizes counterpart to GetBundles(Guid), as GetComponentsSizes is to
        /// GetComponents(Guid).
        /// </summary>
        List<BundleApiData> GetBundlesSizes(Guid repositoryId);

        /// <summary>
        /// Saved filters are kept in two sets, bundle and component, chosen by IsBundle. A name
        /// identifies a filter within its set.
        /// </summary>
        List<SerializedFilter> GetSavedFilters(bool IsBundle);
        void DeleteSavedFilter(string name, bool IsBundle);

        SerializedFilter GetSavedFilter(string name, bool IsBundle);
        void DeleteComponent(Guid comp, Guid RepoId);
        /// <summary>
        /// This overload adds whether to reset the cache after the delete.
        /// </summary>
        void DeleteComponent(Guid comp, Guid RepoId, bool resetCache);
        /// <summary>
        /// removes component from bundle
        /// </summary>
        /// <param name="comp">The comp.</param>
        /// <param name="bundle">The bundle.</param>
        void removeComponentFromBundle(Guid comp, Guid bundle);
        /// <summary>
        /// Gets the inventory XML.
        /// </summary>
        /// <returns></returns>
        XDocument GetInventoryXML(Guid repositoryID);
        void RunDatabaseCleanup();
        /// <summary>
        /// These three calls take the same inputs and return full bundle data, a count, or ids
        /// only, so callers can fetch just what they need.
        /// </summary>
        List<BundleApiData> GetComponentBundles(List<Guid> componentIds, Guid repositoryId);
        int GetComponentBundlesCount(List<Guid> componentIds, Guid repositoryId);
        List<Guid> GetComponentBundlesIdList(List<Guid> componentIds, Guid repositoryId);
        /// <summary>
        /// The size is a long so that large totals do not overflow an int.
        /// </summary>
        long GetBundleSize(Guid repositoryId, Guid bundleID);
        /// <summary>
        /// Adds an external component to the database and domain object.
        /// </summary>
        /// <param name="file">File path of new external component</param>
        /// <param name="repositoryId">Repository the external component should be added to</param>
        /// <returns>GUID of the new external component</returns>
        Guid AddExtComponent(string file, Guid repositoryId);
    }
}
