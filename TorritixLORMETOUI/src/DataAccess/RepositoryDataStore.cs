/*
 * Gives the UI one place to read and change repository data, passing each call to a data service
 * singleton, legacy repository helpers or direct database readers. Repository records are copied
 * into SoftwareRepository models. Bundle, component, platform, operating system and device lists
 * come either from helpers that return results and an error message through ref arguments, or from
 * core-data readers keyed by the repository's Guid, and most are then sorted by Utility.SortList.
 * The class holds no state of its own: every method fetches what it needs at call time, so calls
 * need no set order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.LORMETO.UI.Model;
using Interfaces.Applications.Objects;
using RepositoryController;
using RepositoryController.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDataStructure;

using Component = RepositoryController.Objects.Component;
using IBundle = Interfaces.Applications.Objects.IBundle;
using IComponent = Interfaces.Applications.Objects.IComponent;
using IOperatingSystem = Interfaces.Applications.Objects.IOperatingSystem;
using IPlatform = Interfaces.Applications.Objects.IPlatform;
using IRepository = Interfaces.Applications.Objects.IRepository;
using ReadDbOperatingSystem = RMDataServiceLibrary.RMDatabase.Read.ReadDbOperatingSystem;
using Repository = RepositoryController.Objects.Repository;

using ReadDbSystem = RMDataServiceLibrary.RMDatabase.Read.ReadDbSystem;
using ReadDbDevice = RMDataServiceLibrary.RMDatabase.Read.ReadDbDevice;
using System.IO;

using ApiBundle = RMDataServiceLibrary.DataServiceAPIDataObjects.BundleApiData;
using ApiComponent = RMDataServiceLibrary.DataServiceAPIDataObjects.ComponentApiData;
using ApiRepository = RMDataServiceLibrary.DataServiceAPIDataObjects.RepositoryApiData;

namespace Torritix.LORMETO.UI.DataAccess
{
    /// <summary>
    /// Methods that take an IRepository and read its bundles, components or ID cast it to the
    /// concrete Repository, so any other implementation fails with an InvalidCastException.
    /// </summary>
    public class RepositoryDataStore : IRepositoryDataStore
    {
        #region Methods.Init

        /// <summary>
        /// Passes the drop flag straight to the data service's Verify and adds no logic of its own.
        /// </summary>
        public void Verify(bool drop)
        {
            DataServiceApi.Instance.Verify(drop);
        }

        #endregion Methods.Init

        #region Methods.IRepositoryDataStore

        /// <summary>
        /// Returns one SoftwareRepository per record that the data service reports for the repo
        /// code; an empty service result gives an empty list.
        /// </summary>
        public List<SoftwareRepository> GetRepositories(RepoCode repoCode)
        {
            var dsApi = DataServiceApi.Instance;
            // The bundle and component counts are the lengths of each record's id lists, so a
            // repository with 3 bundle ids reports NumOfBundles = 3 without loading the bundles.
            // Author is always set to the fixed text shown.
            var repositoryList = dsApi.GetRepositories(repoCode)
                .Select(api => new SoftwareRepository
                                   {
                                       Id = api.Id,
                                       ReleaseId = api.ReleaseId,
                                       Name = api.Name,
                                       CreatedDate = api.CreationDate,
                                       ModifiedDate = api.ModifiedDate,
                                       ImportDate = api.ImportDate,
                                       PublishDate = api.PublishDate,
                                       Description = api.Description,
                                       Author = "WHO?",
                                       Code = api.RepoCode,
                                       BaseLocation = api.Baselocation,
                                       Location = api.Location,
                                       NumOfBundles = api.BundleIds.Count,
                                       NumOfComponents = api.ComponentIds.Count,
                                   }).ToList();

            
            return repositoryList;
        }


        /// <summary>
        /// Looks up a single repository by id and copies its fields into a new model; the data
        /// service's result is used without a null check.
        /// </summary>
        public SoftwareRepository GetRepository(Guid repositoryId)
        {
            var dsApi = DataServiceApi.Instance;
            var repositoryApi = dsApi.GetRepository(repositoryId);
            var repository = new SoftwareRepository
                                 {
                                     Id = repositoryApi.Id,
                                     ReleaseId = repositoryApi.ReleaseId,
                                     Name = repositoryApi.Name,
                                     CreatedDate = repositoryApi.CreationDate,
                                     ModifiedDate = repositoryApi.ModifiedDate,
                                     ImportDate = repositoryApi.ImportDate,
                                     PublishDate = repositoryApi.PublishDate,
                                     Description = repositoryApi.Description,
                                     Author = "WHO?",
                                     Code = repositoryApi.RepoCode,
                                     Location = repositoryApi.Location,
                                     NumOfBundles = repositoryApi.BundleIds.Count,
                                     NumOfComponents = repositoryApi.ComponentIds.Count,
                                 };
            return repository;
        }

        public SoftwareRepository GetRepository(RepoCode repoCode)
        {
            var dsApi = DataServiceApi.Instance;
            var repositoryApis = dsApi.GetRepositories(repoCode);           
            // A null result and an empty sequence both give null, so callers must check for null
            // before using the result.
            if (repositoryApis == null || repositoryApis.FirstOrDefault() == null)
            {
                return null;
           }
            // When several repositories share the repo code, only the first one in the data
            // service's order is returned.
            var repositoryApi = repositoryApis.First();
            var repository = new SoftwareRepository
            {
                Id = repositoryApi.Id,
                ReleaseId = repositoryApi.ReleaseId,
                Name = repositoryApi.Name,
                CreatedDate = repositoryApi.CreationDate,
                ModifiedDate = repositoryApi.ModifiedDate,
                ImportDate = repositoryApi.ImportDate,
                PublishDate = repositoryApi.PublishDate,
                Description = repositoryApi.Description,
                Author = "WHO?",
                Code = repositoryApi.RepoCode,
                Location = repositoryApi.Location,
                NumOfBundles = repositoryApi.BundleIds.Count,
                NumOfComponents = repositoryApi.ComponentIds.Count,
            };
            return repository;
        }


        /// <summary>
        /// Checks to see if the downloaded source is newer than what we currently have in the database
        /// </summary>
        /// <param name="catalogPath">The file path to the catalog file</param>
        /// <param name="repoCode">The repo code of the repository to check source availability for</param>
        public bool IsNewSourceCatalogAvailable(string catalogPath, RepoCode repoCode)
        {
            // The timestamp is written only while verbose tracing is switched on; otherwise the
            // method goes straight to the catalog check.
            if (RollingLog.RollingTrace.DebugSwitch.TraceVerbose)
            {
                // The log file sits in a RepositoryManager\Log folder under the local application
                // data folder and is named after this method, so repeated checks append to the
                // same file.
                var strFilePath = $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\RepositoryManager\\Log\\{nameof(IsNewSourceCatalogAvailable)}.txt";
                var strSeperator = DateTime.Now.ToLongTimeString() + Environment.NewLine;
                // Any failure to write the log line is swallowed, so a missing folder or locked
                // file never stops the catalog check.
                try
                {
                    File.AppendAllText(strFilePath, strSeperator);
                }
                catch
                {
                }
            }

            // The comparison between the catalog and the stored data is done entirely by the data
            // service for the given repo code.
            var dsApi = DataServiceApi.Instance;
            var result = dsApi.IsNewSourceCatalogAvailable(catalogPath, repoCode);
            return result;
        }

        /// <summary>
        /// Returns the publish date of the catalog
        /// </summary>
        /// <param name="catalogPath">The file path to the catalog file</param>
        public DateTime GetSourcePublishDate(string catalogPath)
        {
            // The date is read from the catalog file by the data service and returned unchanged.
            var dsApi = DataServiceApi.Instance;
            var result = dsApi.GetSourcePublishDate(catalogPath);
            return result;
        }

        /// <summary>
        /// Imports a new catalog into RM
        /// </summary>
        /// <param name="catalogPath">The file path to the catalog file</param>
        /// <param name="repoCode">The repo code of the repository to import source for</param>
        /// <param name="sourcePublishDate">The source's published date</param>
        public Guid ImportCatalog(string catalogPath, RepoCode repoCode, DateTime sourcePublishDate, Func<string, bool> checkNetworkConnection, System.Threading.CancellationToken cancellationToken)
        {
            var dsApi = DataServiceApi.Instance;
            // The Guid returned by the data service is passed back to the caller; the fixed false
            // argument and the connectivity callback are forwarded as they are.
            var id = dsApi.ImportCatalog(catalogPath, repoCode, false, checkNetworkConnection, sourcePublishDate, cancellationToken);
            return id;
        }

        /// <summary>
        /// Merges the catalog into repo specified by given id
        /// </summary>
        /// <param name="catalogPath">The file path to the catalog file</param>
        /// <param name="repositoryToMergeIntoId">The id of the repository to merge the catalog into</param>
        /// <param name="repoCode">The repocode of the repo to merge into</param>
        /// <param name="sourcePublishDate">The source's published date</param>
        /// <param name="ctoken">A cancellation token</param>
        public Guid MergeCatalog(string catalogPath, Guid repositoryToMergeIntoId, RepoCode repoCode, DateTime sourcePublishDate, System.Threading.CancellationToken ctoken)
        {
            var dsApi = DataServiceApi.Instance;
            // The data service's merge returns nothing here, so the caller gets back the same id
            // it passed in.
            dsApi.MergeCatalog(catalogPath, repositoryToMergeIntoId, repoCode, false, sourcePublishDate, ctoken);
            return repositoryToMergeIntoId;
        }

        public void DeleteRepository(Guid repositoryId)
        {
            // The API object carries only the Id, which is all this call supplies to identify the
            // repository to delete.
            var apiRepo = new ApiRepository {Id = repositoryId};
            DataServiceApi.Instance.DeleteRepository(apiRepo);
        }

        public void SaveRepository(SoftwareRepository repository)
        {
            // Sends only the id, name and description on to the shared private overload; no other
            // model field is saved.
            SaveRepository(repository.Id, repository.Name, repository.Description);
        }

        public void SaveRepository(IRepository repository)
        {
            // The string ID is parsed with the Guid constructor, so an ID that is not in Guid
            // format throws before anything is saved.
            SaveRepository(new Guid(repository.ID), repository.Name, repository.Description);
        }

        /// <summary>
        /// Stores a changed name (unique among the repositories of the mode) and the description.
        /// </summary>
        private static void SaveRepository(Guid repositoryId, string name, string description)
        {
            // ClientMode is copied from Utility.IsClientMode before any update, so both updates
            // below run under the current mode.
            var modifyRepository = new RMDataServiceLibrary.RMDatabase.Modify.ModifyDbRepository { ClientMode = Utility.IsClientMode };
            // The stored name is read back first, so the rename, with its error check, runs only
            // when the name has actually changed.
            if (DataServiceApi.Instance.GetRepository(repositoryId).Name != name)
            {
                // A rename that does not return SUCCESS throws with the error code in the message,
                // and the description update below is then skipped.
                var result = modifyRepository.UpdateRepositoryName(repositoryId, name);
                if (result != RMDataServiceLibrary.RMDatabase.Modify.Error_Code_ModifyDbRepo.SUCCESS)
                    throw new Exception(string.Format("The repository could not be renamed to \"{0}\": {1}", name, result));
            }
            // The description is written on every save, even when it is unchanged, and its result
            // is not checked.
            modifyRepository.UpdateRepositoryDescription(repositoryId, description);
        }

        public void SaveBundle(Guid repositoryId, IBundle bundle)
        {
            var modifyBundle = new RMDataServiceLibrary.RMDatabase.Modify.ModifyDbBundle();

            // Name and version are updated through two separate calls keyed by the bundle's own
            // BundleId, so a failure in the second still leaves the new name in place.
            modifyBundle.UpdateBundleName(bundle.BundleId, bundle.Name);
            modifyBundle.UpdateBundleVersion(bundle.BundleId, bundle.Version);
        }

        public void DeleteBundle(IRepository repository, IBundle bundle)
        {
            string message = "";
            // The removal helper works on a list passed by ref, so the single bundle is wrapped in
            // a one-element list.
            List<IBundle> bundles = new List<IBundle> { bundle };
            var result = RepositoryOperations.RemoveBundlesFromRepository(ref bundles, repository, ref message);
            // A false result or any non-empty message both count as failure; when the helper fails
            // without a message, the exception carries an empty message.
            if (!result || message.Length > 0)
                throw new Exception(message);
        }

        #endregion Methods.IRepositoryDataStore

        #region Methods.Repository

        public IRepository GetRepositoryObject(Guid repositoryId)
        {
            IRepository repository = null;
            // The repository object is built from the database by the bridge helper for the given
            // id.
            repository = Legacy2ApiBridge.OpenRepositoryFromDb(repositoryId);
            return repository;
        }

        #endregion Methods.Repository

        #region Methods.Bundles

        public List<IBundle> GetBundles(IRepository repository, SearchFilters filters)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            if (filters == null)
                throw new ArgumentNullException(nameof(filters));

            // The list starts as null and is filled through the ref argument, so the caller gets
            // whatever list the helper assigns; the message it returns is not inspected.
            List<IBundle> bunldes = null;
            string sMessage = "";
            BundleOperations.GetBundlesForRepository(filters, repository, ref bunldes, ref sMessage);

            return bunldes;
        }

        #endregion Methods.Bundles

        #region Methods.Components

        public List<IComponent> GetComponents(IRepository repository, SearchFilters filters, List<IBundle> bundles, bool onlyUnas)
        {
            // Only the case where both repository and bundles are null is rejected, so either one
            // alone may be null and the helper decides which source to use.
            if (repository == null && bundles == null)
                throw new ArgumentNullException(nameof(repository));
            if (filters == null)
                throw new ArgumentNullException(nameof(filters));


            List<IComponent> components = new List<IComponent>();
            string sMessage = "";
            // Results arrive through the ref list; the onlyUnas flag is passed on unchanged and
            // the returned message is ignored.
            ComponentOperations.GetComponents(filters, repository, bundles, ref components, onlyUnas, ref sMessage);

            return components;
        }

        #endregion Methods.Components

        #region Methods.Systems

        public List<IPlatform> GetPlatforms(IRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            List<IPlatform> systems = new List<IPlatform>();
            string sMessage = "";
            // Systems come back through the ref list, and the list is sorted before it is
            // returned.
            RepositoryOperations.GetSytemsForRepository(repository, ref systems, ref sMessage);

            Utility.SortList(ref systems);
            return systems;
        }

        public List<IPlatform> GetBundlePlatforms(IRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            List<IPlatform> platforms = new List<IPlatform>();

            var readDbSystem = new ReadDbSystem();
            // Reads the systems used by the repository's bundles straight from the database, keyed
            // by the Guid parsed from the repository's string ID.
            var platformsTemp = readDbSystem.ReadAllBundleSystemsOfRepositoryCoreData(new Guid(((Repository)repository).ID));

            // The core-data records are added into an IPlatform list so the result has the same
            // element type as GetPlatforms.
            platforms.AddRange(platformsTemp.Select(p=>p));

            Utility.SortList(ref platforms);

            return platforms;
        }
        public List<IPlatform> GetComponentPlatforms(IRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            List<IPlatform> platforms = new List<IPlatform>();
            
            var readDbSystem = new ReadDbSystem();
            // Same as GetBundlePlatforms, but reads the systems used by the repository's
            // components.
            var platformsTemp = readDbSystem.ReadAllComponentSystemsOfRepositoryCoreData(new Guid(((Repository)repository).ID));

            platforms.AddRange(platformsTemp.Select(p=>p));

            Utility.SortList(ref platforms);

            return platforms;
        }

        #endregion Methods.Systems

        #region Methods.OperatingSystems

        public List<IOperatingSystem> GetOperatingSystems(IRepository repository, OperatingSystems osFilter)
        {
            var os = new List<IOperatingSystem>();

            List<IOperatingSystem> operatingSystems = new List<IOperatingSystem>();
            // The default predicate keeps every operating system; OSFilter values other than the
            // three checked below leave it in place.
            Predicate<IOperatingSystem> allOsFilter = (IOperatingSystem os1) => { return true; };
            // Vendor matching lowercases the vendor and looks for the substring "microsoft", so
            // "Microsoft Corp" matches either way; DoNotShowOS rejects every entry, so the result
            // is empty.
            if (osFilter.OSFilter == OperatingSystemFilter.ShowOnlyMicrosoftOS)
                allOsFilter = (IOperatingSystem os1) => { return os1.Vendor.ToLower().Contains("microsoft"); };
            else if (osFilter.OSFilter == OperatingSystemFilter.ShowOnlyNonMicrosoftOS)
                allOsFilter = (IOperatingSystem os1) => { return !os1.Vendor.ToLower().Contains("microsoft"); };
            else if (osFilter.OSFilter == OperatingSystemFilter.DoNotShowOS)
                allOsFilter = (IOperatingSystem os1) => { return false; };

            List<IBundle> bundles = new List<IBundle>();
            string sMessage = string.Empty;

            // Bundle operating systems are gathered first, skipping any already in the list; the
            // duplicate check relies on the equality of the operating system type.
            if (((Repository)repository).Bundles.Count > 0)
            {
                foreach (Bundle bundle in ((Repository)repository).Bundles)
                {
                    foreach (IOperatingSystem osTemp in bundle.OperatingSystems)
                        if (!operatingSystems.Contains(osTemp))
                            operatingSystems.Add(osTemp);
                }
            }

            if (((Repository)repository).Components.Count > 0)
            {
                // An exception while walking the components is caught, so the entries gathered
                // from bundles and earlier components are still filtered and returned.
                try
                {
                    foreach (Component component in ((Repository)repository).Components)
                    {
                        foreach (IOperatingSystem osTemp in component.OperatingSystems)
                            if (!operatingSystems.Contains(osTemp))
                                operatingSystems.Add(osTemp);
                    }
                }
                catch (Exception exception)
                {
                    var reason = exception.Message;
                }
            }

            // The filter runs after collection: entries failing the predicate are removed. For
            // ShowOnlyNonMicrosoftOS, a list with a Microsoft and a Linux vendor keeps only the
            // Linux one.
            operatingSystems.RemoveAll(o => !allOsFilter(o));

            // Sorting happens after filtering, so only the kept entries are ordered.
            Utility.SortList(ref operatingSystems);

            return operatingSystems;
        }

        /// <summary>
        /// Gets the operating systems from the bundles only that are in the repository
        /// </summary>
        public List<IOperatingSystem> GetBundleOperatingSystems(IRepository repository, OperatingSystems osFilter)
        {
            var operatingSystems = new List<IOperatingSystem>();

            // Uses the same vendor predicates as GetOperatingSystems, but collects operating
            // systems from the repository's bundles only.
            Predicate<IOperatingSystem> allOsFilter = (IOperatingSystem os) => { return true; };
            if (osFilter.OSFilter == OperatingSystemFilter.ShowOnlyMicrosoftOS)
                allOsFilter = (IOperatingSystem os) => { return os.Vendor.ToLower().Contains("microsoft"); };
            else if (osFilter.OSFilter == OperatingSystemFilter.ShowOnlyNonMicrosoftOS)
                allOsFilter = (IOperatingSystem os) => { return !os.Vendor.ToLower().Contains("microsoft"); };
            else if (osFilter.OSFilter == OperatingSystemFilter.DoNotShowOS)
                allOsFilter = (IOperatingSystem os) => { return false; };

            List<IBundle> bundles = new List<IBundle>();
            string sMessage = string.Empty;

            if (((Repository)repository).Bundles.Count > 0)
            {
                foreach (Bundle bundle in ((Repository)repository).Bundles)
                {
                    foreach (IOperatingSystem osTemp in bundle.OperatingSystems)
                        if (!operatingSystems.Contains(osTemp))
                            operatingSystems.Add(osTemp);
                }
            }

  

            // Entries whose vendor fails the chosen predicate are dropped before sorting.
            operatingSystems.RemoveAll(o => !allOsFilter(o));

            Utility.SortList(ref operatingSystems);

            return operatingSystems;
        }

        /// <summary>
        /// Gets the operating systems that are in the components of the given repository
        /// </summary>
        /// <param name="repository">The repository to search for the OSs</param>
        /// <param name="osFilter">The <see cref="OperatingSystems"/> filter</param>
        public List<IOperatingSystem> GetComponentOperatingSystems(IRepository repository, OperatingSystems osFilter)
        {
            var os = new List<IOperatingSystem>();

            List<IOperatingSystem> operatingSystems = new List<IOperatingSystem>();
            Predicate<IOperatingSystem> allOsFilter = (IOperatingSystem os1) => { return true; };
            Predicate<string> name = (string osVedor) => { return true; };
            // Each filter choice sets a matching predicate on the vendor string; that string
            // predicate is the one applied to the database records below.
            if (osFilter.OSFilter == OperatingSystemFilter.ShowOnlyMicrosoftOS)
            {
                allOsFilter = (IOperatingSystem os1) => { return os1.Vendor.ToLower().Contains("microsoft"); };
                name = (string osVendor) => { return osVendor.ToLower().Contains("microsoft"); };
            }
            else if (osFilter.OSFilter == OperatingSystemFilter.ShowOnlyNonMicrosoftOS)
            {
                allOsFilter = (IOperatingSystem os1) => { return !os1.Vendor.ToLower().Contains("microsoft"); };
                name = (string osVendor) => { return !osVendor.ToLower().Contains("microsoft"); };
            }
            else if (osFilter.OSFilter == OperatingSystemFilter.DoNotShowOS)
            {
                allOsFilter = (IOperatingSystem os1) => { return false; };
                name = (string osVendor) => { return false; };
            }

            ReadDbOperatingSystem readDbOperatingSystem = new ReadDbOperatingSystem();
            // Operating systems are read from the database for the repository's Guid instead of
            // walking the in-memory components.
            var operatingSystemCoreDatas = readDbOperatingSystem.ReadAllOperatingSystemsOfRepositoryCoreData(new Guid(((Repository)repository).ID));
            // Filtering happens while adding, so records whose vendor fails the predicate never
            // enter the list; DoNotShowOS adds nothing.
            operatingSystems.AddRange(operatingSystemCoreDatas.Where(osData => name.Invoke(osData.Vendor)));

            Utility.SortList(ref operatingSystems);

            return operatingSystems;
        }

        #endregion Methods.OperatingSystems

        #region Methods.Devices

        public List<IDevice> GetDevices(IRepository repository, SupportedDevices deviceFilter)
        {
            List<IDevice> allDevices = new List<IDevice>();

            // Category codes are chosen from the first flag that is true, in the order PERC, NIC,
            // HardDisk, Video, Audio, Chipset, so setting both NIC and Video only queries the NIC
            // codes.
            string FilteredDeviceTypes = string.Empty;
            if (deviceFilter.PERC)//Raid controllers
                FilteredDeviceTypes = "SF|SG";
            else if (deviceFilter.NIC)
                FilteredDeviceTypes = "NI";
            else if (deviceFilter.HardDisk)
                FilteredDeviceTypes = "SA|AS";
            else if (deviceFilter.Video)
                FilteredDeviceTypes = "VI";
            else if (deviceFilter.Audio)
                FilteredDeviceTypes = "AU";
            else if (deviceFilter.Chipset)
                FilteredDeviceTypes = "CS";

            ReadDbDevice readDbDevice = new ReadDbDevice();

            // When no flag is set the code string stays empty, and every device of the repository
            // is read in one query.
            if (string.IsNullOrEmpty(FilteredDeviceTypes.Trim()))
            {
                var deviceCoreDatas = readDbDevice.ReadAllDevicesOfRepository(new Guid(((Repository)repository).ID));
                allDevices.AddRange(deviceCoreDatas.Select(d => d));
            }
            else
            {
                // Codes joined by '|' are split and queried one at a time; for PERC the two codes
                // give two reads whose results are appended in order.
                var deviceTypes = FilteredDeviceTypes.Split('|').ToList();
                foreach (string devicetype in deviceTypes)
                {
                    // Each code is uppercased before the lookup, so the query always receives
                    // uppercase category codes.
                    var deviceCoreDatas = readDbDevice.ReadDevicesOfRepositoryByCategoryCode(new Guid(((Repository)repository).ID), devicetype.ToUpper());
                    allDevices.AddRange(deviceCoreDatas.Select(d => d));
                }
            }

            // Devices are sorted once, after all the category reads have been combined.
            Utility.SortList(ref allDevices);

            return allDevices;
        }
        #endregion Methods.Devices

        #region Methods.SearchFilters

        /// <summary>
        /// Gets the list of <see cref="SearchFilters"/> that have been saved to the database
        /// </summary>
        /// <param name="IsBundle">Determines if we are querying for bundle or component filter</param>
        public List<SerializedFilter> GetSavedFilters(bool IsBundle)
        {
            var sMessage = string.Empty;
            // The helper reports errors through the message argument, and any non-empty message is
            // turned into an exception here.
            var data = SearchUtilities.GetSearchFilters(IsBundle, ref sMessage);
            if (sMessage.Length > 0)
                throw new Exception(sMessage);
            // OfType keeps only entries that are SerializedFilter instances, so other entries in
            // the returned data are dropped.
            return System.Linq.Enumerable.ToList(data.OfType<SerializedFilter>());
        }

        /// <summary>
        /// Deletes the <see cref="SerializedFilter"/> matching the given name from the database
        /// </summary>
        /// <param name="name">The name of the filter to delete from the database</param>
        /// <param name="IsBundle">Determines if we are deleting a bundle or component filter</param>
        public void DeleteSavedFilter(string name, bool IsBundle)
        {
            var sMessage = string.Empty;
            // Deletion errors come back as a message, and a non-empty message is thrown as an
            // exception.
            SearchUtilities.DeleteSearchFilter(name, IsBundle, ref sMessage);
            if (sMessage.Length > 0)
                throw new Exception(sMessage);
        }

        public SerializedFilter GetSavedFilter(string name, bool IsBundle)
        {
            var sMessage = string.Empty;
            // The filter is looked up by name and by the bundle or component flag; an error
            // message throws as above.
            var data = SearchUtilities.GetSearchFilter(name, IsBundle, ref sMessage);
            if (sMessage.Length > 0)
                throw new Exception(sMessage);
            // The as cast returns null when the data is missing or is not a SerializedFilter, so
            // callers must handle null.
            return data as SerializedFilter;
        }

        #endregion

        #region Helper Methods
        static string Path(string input)
        {
            // Returns the text after the last '/', for example "a/b/c.xml" gives "c.xml"; input
            // without '/' comes back whole.
            string[] pathParts = input.Split('/');
            return pathParts[pathParts.Length - 1];
        }
        #endregion

        #region Api Calleres

        /// <summary>
        /// This and the methods below in this region forward to the data service singleton with
        /// their arguments unchanged.
        /// </summary>
        public List<ApiComponent> GetComponents(Guid repositoryID)
        {
            return DataServiceApi.Instance.GetComponents(repositoryID);
        }
        public List<ApiComponent> GetComponentsSizes(Guid repositoryId)
        {
            return DataServiceApi.Instance.GetComponentsSizes(repositoryId);
        }

        public List<ApiBundle> GetBundles(Guid repositoryID)
        {
            return DataServiceApi.Instance.GetBundles(repositoryID);
        }

        public List<ApiBundle> GetBundlesSizes(Guid repositoryId)
        {
            return DataServiceApi.Instance.GetBundlesSizes(repositoryId);
        }

        public List<ApiBundle> GetComponentBundles(List<Guid> componentIDs, Guid repositoryId)
        {
            // Calls the GetBundles overload that takes component ids, so the bundles returned are
            // limited to those component ids within the repository.
            return DataServiceApi.Instance.GetBundles(componentIDs, repositoryId);
        }

        public long GetBundleSize(Guid repositoryId, Guid bundleID)
        {
            return DataServiceApi.Instance.GetBundleSize(repositoryId, bundleID);
        }

        public int GetComponentBundlesCount(List<Guid> componentIds, Guid repositoryId)
        {
            return DataServiceApi.Instance.GetComponentBundleCount(componentIds, repositoryId);
        }
        public List<Guid> GetComponentBundlesIdList(List<Guid> componentIds, Guid repositoryId)
        {
            return DataServiceApi.Instance.GetComponentBundleIdList(componentIds, repositoryId);
        }

        public void DeleteComponent(Guid compId, Guid repoId)
        {
            // The API object carries only the component's Id; the repository id is passed
            // separately.
            ApiComponent apiComp = new ApiComponent();
            apiComp.Id = compId;
            DataServiceApi.Instance.DeleteComponent(apiComp, repoId);
        }
        public void DeleteComponent(Guid compId, Guid repoId,bool resetCache)
        {
            // This overload passes the raw ids and the resetCache flag directly, without building
            // an API object.
            DataServiceApi.Instance.DeleteComponent(compId, repoId,resetCache);
        }
        public void removeComponentFromBundle(Guid compId, Guid bundleId)
        {
            ApiComponent apiComp = new ApiComponent();
            apiComp.Id = compId;
            // Only the component's Id is set on the API object passed with the bundle id.
            DataServiceApi.Instance.RemoveComponentFromBundle(apiComp, bundleId);
        }
        public void CleanupDatabase()
        {
            // Runs the data service's database cleanup; RunDatabaseCleanup makes the same call.
            DataServiceApi.Instance.CleanUpDatabase();
        }

        #endregion

        public System.Xml.Linq.XDocument GetInventoryXML(Guid repositoryID)
        {
            // Reads the inventory XML directly through a new database reader instead of through
            // the data service singleton.
            RMDataServiceLibrary.RMDatabase.Read.ReadDbRepository readDbService = new RMDataServiceLibrary.RMDatabase.Read.ReadDbRepository();

            return readDbService.GetRepositoryInventoryXML(repositoryID);
        }

        public void RunDatabaseCleanup()
        {
            // Same call as CleanupDatabase.
            DataServiceApi.Instance.CleanUpDatabase();
        }

        public Guid AddExtComponent(string file, Guid repositoryId)
        {
            // The data service adds the file to the repository and returns the Guid it reports for
            // the new component.
            return DataServiceApi.Instance.AddExtComponent(file, repositoryId);
        }
    }
}
