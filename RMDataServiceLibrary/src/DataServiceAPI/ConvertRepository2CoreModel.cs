/*
 * Reads repository records through ReadDbRepository and turns each into a RepositoryApiData
 * through one private mapper. The repositories can be read all at once, filtered by a RepoCode, or
 * fetched by a single id. Each public method creates its own reader, so no state is shared between
 * calls. A null record maps to null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.DataServiceAPIDataObjects;

namespace RMDataServiceLibrary.DataServiceAPI
{
    /// <summary>
    /// Maps stored repository records to the repository API data objects.
    /// </summary>
    public class ConvertRepository2CoreModel
    {
        public static List<RepositoryApiData> GetRepositoryAllApiData()
        {
            ReadDbRepository readDbRepostory = new ReadDbRepository();
            List<RepositoryCoreModel> lstRepositoryModel = readDbRepostory.ReadAllRepositories();
            // The lambda here and the method group at 447 call the same mapper, so both paths
            // build identical objects. A null element in the read list becomes a null entry, so
            // the result has the same length as the list.
            List<RepositoryApiData> lstRepositoryApiData = lstRepositoryModel.Select(repositoryCoreModel => MapCoreModel2ApiData(repositoryCoreModel)).ToList();
            return lstRepositoryApiData;
        }

        /// <summary>
        /// The overload is chosen by argument type: a RepoCode returns a list that can hold several
        /// repositories, while a Guid at 451 returns one object or null.
        /// </summary>
        public static List<RepositoryApiData> GetRepositoryApi(RepoCode repoCode)
        {
            ReadDbRepository readDbRepostory = new ReadDbRepository();
            List<RepositoryCoreModel> lstRepositoryModel = readDbRepostory.ReadRepositories(repoCode);
            List<RepositoryApiData> lstRepositoryApiData = lstRepositoryModel.Select(MapCoreModel2ApiData).ToList();
            return lstRepositoryApiData;
        }

        public static RepositoryApiData GetRepositoryApi(Guid repositoryId)
        {
            ReadDbRepository readDbRepostory = new ReadDbRepository();
            // When the read returns null, the mapper passes null straight through, so callers of
            // this overload must check the result before use.
            RepositoryCoreModel repositoryCoreModel = readDbRepostory.ReadSingleRepository(repositoryId);
            return MapCoreModel2ApiData(repositoryCoreModel);
        }

        /// <summary>
        /// Copies the repository header into the API object; null id lists become empty lists so
        /// callers can enumerate them without null checks. Throws if RepoHeader is null.
        /// </summary>
        private static RepositoryApiData MapCoreModel2ApiData(RepositoryCoreModel repositoryCoreModel)
        {
            if (repositoryCoreModel == null)
            {
                return null;
            }
            // Only RepoHeader fields are copied. The explicit RepoCode cast converts the stored
            // value by its number, so those numbers must match the API RepoCode members.
            RepositoryApiData repositoryApiData = new RepositoryApiData
            {
                Baselocation = repositoryCoreModel.RepoHeader.BaseLocation,
                CreationDate = repositoryCoreModel.RepoHeader.CreationDate,
                ModifiedDate = repositoryCoreModel.RepoHeader.ModifiedDate,
                ImportDate = repositoryCoreModel.RepoHeader.ImportDate,
                PublishDate = repositoryCoreModel.RepoHeader.PublishDate,
                Description = repositoryCoreModel.RepoHeader.Description,
                Id = repositoryCoreModel.RepoHeader.Id,
                Name = repositoryCoreModel.RepoHeader.Name,
                ReleaseId = repositoryCoreModel.RepoHeader.ReleaseId,
                RepoCode =
                    (RepoCode)
                        repositoryCoreModel.RepoHeader.RepoCode,
                Location = repositoryCoreModel.RepoHeader.Location,
                BundleIds = repositoryCoreModel.RepoHeader.BundleIds ?? new List<Guid>(),
            ComponentIds = repositoryCoreModel.RepoHeader.ComponentIds ?? new List<Guid>(),
                InvComponentIds =
                    repositoryCoreModel.RepoHeader.InvComponentIds ?? new List<Guid>()

        };
            return repositoryApiData;
        }

        private static RepositoryCoreModel MapApiData2CoreModel(RepositoryApiData repositoryApiData)
        {
            return null;
        }
    }
}
