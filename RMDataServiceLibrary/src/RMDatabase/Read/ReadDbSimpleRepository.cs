/*
 * Builds lightweight SimpleRepository and SimpleBundle views that hold only ids, names and an OS
 * label for each bundle. GetSimpleRepositories and GetSimpleRepository read repository rows, then
 * call GetSimpleBundles once per repository. GetSimpleBundles reads that repository's bundles and
 * labels each one through GetOsName. The first GetSimpleBundles call on an instance caches every
 * BundleBundleOS link and every BundleOS row in fields, and later calls on the same instance reuse
 * those caches without reloading them.
 */
using System;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using System.Collections.Generic;
using System.Linq;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public class ReadDbSimpleRepository
    {
        /// <summary>
        /// Keyed by BundleOS id; filled once per instance, in the first GetSimpleBundles call.
        /// </summary>
        Dictionary<Guid, BundleO> allBundleOs;
        /// <summary>
        /// Maps a bundle id to its BundleOS ids; a bundle can have several, but GetOsName uses only
        /// the first.
        /// </summary>
        ILookup<Guid, Guid> allBundleBundleOs;
        public List<SimpleRepository> GetSimpleRepositories(params RepoCode[] repoCodes)
        {
            List<SimpleRepository> simpleRepositories;
            using (RM15DatabaseEntities db = DatabaseSetup.CreateContext())
            {
                // With no codes every repository is returned, including those with a null
                // RepoCode. With codes, every repository row is loaded and filtered in memory, and
                // rows with a null RepoCode are dropped.
                if (repoCodes.Length == 0)
                {
                    simpleRepositories = db.Repositories.Select(repo => new SimpleRepository {Id = repo.Id, Name = repo.Name}).ToList();
                }
                else
                {
                    List<Repository> AllRepo = db.Repositories.ToList();
                    simpleRepositories = AllRepo.Where(r => r.RepoCode != null && repoCodes.Contains((RepoCode)r.RepoCode.Value))
                        .Select(repo => new SimpleRepository { Id = repo.Id, Name = repo.Name }).ToList();
                }
            }
            foreach (SimpleRepository repo in simpleRepositories)
            {
                repo.SimpleBundles.AddRange(GetSimpleBundles(repo.Id));
            }
            return simpleRepositories;
        }

        public SimpleRepository GetSimpleRepository(Guid repoId)
        {
            // If the id is not found, an empty SimpleRepository is returned instead of null, and
            // bundles are still looked up for the given id.
            SimpleRepository simpleRepo = new SimpleRepository();
            using (RM15DatabaseEntities db = DatabaseSetup.CreateContext())
            {
                Repository dbRepo = db.Repositories.FirstOrDefault(tempRepository => tempRepository.Id == repoId);
                if (null != dbRepo)
                {
                    simpleRepo = new SimpleRepository { Id = dbRepo.Id, Name = dbRepo.Name };
                }
            }
            simpleRepo.SimpleBundles.AddRange(GetSimpleBundles(repoId));
            return simpleRepo;
        }

        public List<SimpleBundle> GetSimpleBundles(Guid repoId)
        {
            List<SimpleBundle> simpleBundles;

            using (RM15DatabaseEntities db = DatabaseSetup.CreateContext())
            {
                List<Bundle> dbBundle = (from bundle in db.Bundles
                                    where bundle.Repository_Id == repoId
                                    select bundle).ToList<Bundle>();

                // The caches are filled from the context of the first call and kept after that
                // context is disposed, so link or OS rows changed later are not seen by this
                // instance.
                if (allBundleBundleOs == null)
                {
                    allBundleBundleOs = db.BundleBundleOS.ToLookup(bbo => bbo.Bundle_Id, bbo=>bbo.BundleOS_Id);
                }
                if (allBundleOs == null)
                {
                    allBundleOs = db.BundleOS.ToDictionary(bos => bos.Id, bos => bos);
                }

                simpleBundles = dbBundle.Select(bun=> new SimpleBundle {Id = bun.Id, Name = bun.Name, OsType = GetOsName(bun.Id) }).ToList();
            }
            return simpleBundles;
        }

        private string GetOsName(Guid bundleId)
        {
            string osType = String.Empty;
            if (allBundleBundleOs == null) return osType;
            if (allBundleOs == null) return osType;
            if (!allBundleBundleOs.Contains(bundleId)) return osType;
            // Example: a bundle whose first linked OS row has vendor Microsoft gets Windows, and
            // any other vendor, including null, gets Linux. A bundle with no link, or with a link
            // to an OS id missing from the cache, gets an empty string.
            Guid bundleOsId = allBundleBundleOs[bundleId].FirstOrDefault();
            if (!allBundleOs.ContainsKey(bundleOsId)) return osType;
            string osVendor = allBundleOs[bundleOsId].OsVendor;
            osType = osVendor == "Microsoft" ? "Windows" : "Linux";
            return osType;
        }
    }
}
