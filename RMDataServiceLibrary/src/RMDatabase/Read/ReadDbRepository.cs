/*
 * Reads repository records through contexts made by DatabaseSetup.CreateContext and maps them into
 * RepositoryCoreModel objects and refresh-info models. Each read opens and disposes its own
 * context. ReadSingleRepository maps the repository row and then fills the header's bundle and
 * component id lists with two more queries. The list methods first collect matching ids and then
 * call ReadSingleRepository once per id. Other methods return the source repository id for a
 * RepoCode flag combination, the stored inventory XML parsed into an XDocument, and the stored
 * refresh settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;
using System.Xml.Linq;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public class ReadDbRepository
    {
        /// <summary>
        /// Ids are taken in one short-lived context and each repository is then read on its own, so
        /// every repository costs three context openings: its row, its bundle ids and its component
        /// ids.
        /// </summary>
        public List<RepositoryCoreModel> ReadAllRepositories()
        {
            List<Guid> ids;
            using (var db = DatabaseSetup.CreateContext())
            {
                ids = db.Repositories.Select(repo => repo.Id).ToList();
            }
            return ids.Select(ReadSingleRepository).ToList();
        }

        public List<RepositoryCoreModel> ReadRepositories(RepoCode repoCode)
        {
            List<Guid> repoIds;
            using( var db = DatabaseSetup.CreateContext())
            {
                // A null RepoCode is compared as 0, so passing a RepoCode whose integer value is 0
                // also matches rows that have no code at all.
                repoIds = db.Repositories.Where(repo => (int)repoCode == (repo.RepoCode ?? 0)).Select(repo => repo.Id).ToList();
            }
            return repoIds.Select(ReadSingleRepository).ToList();
        }

        public List<RepositoryCoreModel> QueryRepositories()
        {
            return null;
        }

        /// <summary>
        /// Returns null when no row has the id. Otherwise the header is mapped inside this context
        /// and the id lists are added after it is disposed, each through its own context.
        /// </summary>
        public RepositoryCoreModel ReadSingleRepository(Guid repositoryId)
        {
            RepositoryCoreModel repository = null;
            using (var db = DatabaseSetup.CreateContext())
            {
                var dbRepository = db.Repositories.FirstOrDefault(tempRepository => tempRepository.Id == repositoryId);
                if (dbRepository != null)
                    repository = MapDbRepository2CoreModel(dbRepository);
                else
                    return null;
            }
            // Bundles and Components rows whose Repository_Id equals this repository's id supply
            // these lists, bundles first and then components.
            repository.RepoHeader.BundleIds.AddRange(GetBundleIds(repositoryId));
            repository.RepoHeader.ComponentIds.AddRange(GetComponentIds(repositoryId));
            return repository;
        }

        public Guid ReadSouceRepository(bool isClientMode)
        {
            // The flags are combined before conversion: client mode adds IsClientMode to
            // SourceWeb, otherwise the code is SourceWeb alone, and a row must equal that combined
            // integer exactly to match.
            int sourceRepoCode = Convert.ToInt32(RepoCode.SourceWeb | (isClientMode ? RepoCode.IsClientMode : 0));
            
            using (var db = DatabaseSetup.CreateContext())
            {
                // If several rows carry the code, the first one returned wins; Guid.Empty tells
                // the caller that none matched.
                var dbRepository = db.Repositories.FirstOrDefault(tempRepository => tempRepository.RepoCode == sourceRepoCode);
                if (dbRepository != null)
                    return dbRepository.Id;
                else
                    return Guid.Empty;
            }
        }

        private  RepositoryCoreModel MapDbRepository2CoreModel(Repository repository)
        {
            RepositoryCoreModel tempRepository = new RepositoryCoreModel();
            // Missing creation or modified dates become default(DateTime), the earliest DateTime
            // value, rather than staying null, and a missing RepoCode becomes 0.
            var repoHeader = new RepoHeaderCoreModel
            {
                                                 BaseLocation = repository.BaseLocation,
                                                 CreationDate = repository.CreationDate ?? new DateTime(),
                                                 ModifiedDate = repository.ModifiedDate ?? new DateTime(),
                                                 ImportDate = repository.ImportDate,
                                                 PublishDate = repository.PublishDate,
                                                 Description = repository.Description,
                                                 Id = repository.Id,
                                                 Name = repository.Name,
                                                 ReleaseId = repository.ReleaseId,
                                                 RepoType = repository.RepoType,
                                                 RepoCode = repository.RepoCode ?? 0
                                             };
            tempRepository.RepoHeader = repoHeader;
            // Location is set after the header is attached to the model; it is the same object, so
            // the model still sees the value.
            repoHeader.Location = repository.Location;

            return tempRepository;
        }

        private List<Guid> GetBundleIds(Guid repositoryId)
        {
            List<Guid> bundleIds=null;
            using (var db = DatabaseSetup.CreateContext())
            {
                bundleIds = db.Bundles.Where(bundle => bundle.Repository_Id == repositoryId).Select(bund => bund.Id).ToList();
            }
            return bundleIds;
        }

        private List<Guid> GetComponentIds(Guid repositoryId)
        {
            List<Guid> compIds = null;
            using (var db = DatabaseSetup.CreateContext())
            {
                compIds = db.Components.Where(comp => comp.Repository_Id == repositoryId).Select(comp => comp.Id).ToList();
            }
            return compIds;
        }

        public XDocument GetRepositoryInventoryXML(Guid repositoryid)
        {
            using (var db = DatabaseSetup.CreateContext())
            {
                // Only the first refresh-info row for the repository is used, even if several rows
                // share the Repo_Id.
                var refreshInfo = db.RepositoryRefreshInfoes.Where(refreshninfo => refreshninfo.Repo_Id == repositoryid);
                // Returns null for a missing row, an empty InventoryXML string, or text that fails
                // to parse; only the parse failure is logged.
                if (refreshInfo != null && refreshInfo.Count() != 0)
                {
                    if (!string.IsNullOrEmpty(refreshInfo.FirstOrDefault().InventoryXML))
                    {
                        try
                        {
                            return XDocument.Parse(refreshInfo.FirstOrDefault().InventoryXML);
                        }
                        catch (Exception ex)
                        {
                            RollingTrace.TraceError("Exception getting inventoryXML from DB: " + ex.Message);
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        public RepoRefreshCoreModel GetRepositoryRefreshInfo(Guid repositoryid)
        {
            using (var db = DatabaseSetup.CreateContext())
            {
                var refreshInfo = db.RepositoryRefreshInfoes.Where(refreshninfo => refreshninfo.Repo_Id == repositoryid);
                // A missing row is logged as a warning and gives null, whereas
                // GetRepositoryInventoryXML returns null for a missing row without logging.
                if (refreshInfo == null || refreshInfo.Count() == 0)
                {
                    RollingTrace.TraceWarning("No refreshinfo found in DB for this repoid: " + repositoryid);
                    return null;
                }
                // Every property is copied from the first matching row, with Repo_Id mapped to
                // Repository_Id and Source_Repo_Id mapped to SourceRepository_ID.
                return new RepoRefreshCoreModel
                                                            {
                                                                GetAllDeviceUpdates = refreshInfo.FirstOrDefault().GetAllDeviceUpdates,
                                                                Host = refreshInfo.FirstOrDefault().Host,
                                                                InventoryXML = refreshInfo.FirstOrDefault().InventoryXML,
                                                                Repo_Type = refreshInfo.FirstOrDefault().Repo_Type,
                                                                Repository_Id = refreshInfo.FirstOrDefault().Repo_Id,
                                                                SourceRepository_ID = refreshInfo.FirstOrDefault().Source_Repo_Id,
                                                                VCHost = refreshInfo.FirstOrDefault().VCHost
                                                            };
            }
        }
    }
}
