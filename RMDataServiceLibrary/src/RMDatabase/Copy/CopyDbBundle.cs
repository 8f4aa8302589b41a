/*
 * Copies bundles from one repository into another under fresh Guids, along with their
 * BundleBundleO and BundleSystem link rows and their components. CopyBundle does the work: it
 * reads the source bundles, keeps an old-to-new Id map in bundleDict, inserts the copies and
 * saves. The two link-copy helpers then use that map to point copied links at the new bundles.
 * Components are copied after the database context is closed, and the target repository's cache is
 * reset last.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RMDataServiceLibrary.RMDatabase.Copy
{
    public class CopyDbBundle
    {
        /// <summary>
        /// Maps each source bundle Id to the Guid of its copy. CopyBundle fills it, and the link
        /// copies and component copies read it, so they must run after it is built.
        /// </summary>
        private Dictionary<Guid, Guid> bundleDict;
        private List<Bundle> bundleList;
        /// <summary>
        /// When true, each copy's ReleaseId becomes the string form of its new Id instead of the
        /// source ReleaseId.
        /// </summary>
        private bool makeUniqueReleaseId = false;

        /// <summary>
        /// Returns the copy's Id only when exactly one bundle was copied. When nothing matched,
        /// bundleDict is empty and the method returns Guid.Empty.
        /// </summary>
        public Guid CopySingleBundle(Guid currentRepoId, Guid nextRepoId,Guid bundleId)
        {
            this.CopyBundle(currentRepoId, nextRepoId,bundleId);
            if (bundleDict.Count != 1)
                return Guid.Empty;
            return bundleDict[bundleId];
        }

        /// <summary>
        /// Passing Guid.Empty as the bundle id makes the filter in CopyBundle match every bundle of
        /// the source repository.
        /// </summary>
        public bool CopyAllBundles(Guid currentRepoId, Guid nextRepoId)
        {
            return CopyBundle(currentRepoId, nextRepoId,Guid.Empty);
        }

        public bool MakeUniqueReleaseId
        {
            get
            {
                return this.makeUniqueReleaseId;
            }

            set
            {
                this.makeUniqueReleaseId = value;
            }
        }

        private bool CopyBundle(Guid currentRepoId, Guid nextRepoId,Guid bundleId)
        {
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                // When bundleId is Guid.Empty, the condition compares each Id with itself and so
                // keeps all bundles in currentRepoId. Otherwise it keeps only that Id.
                var query =
                    from bundle in context.Bundles
                    where bundle.Id == (bundleId == Guid.Empty ? bundle.Id : bundleId)
                        && bundle.Repository_Id == currentRepoId
                    select bundle;

                bundleList = query.ToList();

                // Gives each source bundle a fresh Guid, so three source bundles yield three
                // old-to-new pairs.
                bundleDict = bundleList.ToDictionary(b => b.Id, b => Guid.NewGuid());

                List<Bundle> nextBundleList = bundleList.Select(bundle => new Bundle()
                {
                    Category_Id = bundle.Category_Id,
                    ComponentType_Id = bundle.ComponentType_Id,
                    DateAdded = bundle.DateAdded,
                    Description = bundle.Description,
                    Id = bundleDict[bundle.Id],
                    ImportantInfoDescription = bundle.ImportantInfoDescription,
                    ImportantInfoUrl = bundle.ImportantInfoUrl,
                    Name = bundle.Name,
                    Path = bundle.Path,
                    ReleaseId = this.makeUniqueReleaseId ? bundleDict[bundle.Id].ToString() : bundle.ReleaseId,
                    Repository_Id = nextRepoId,
                    RevisionHistory = bundle.RevisionHistory,
                    Size = bundle.Size,
                    Systems_Id = bundle.Systems_Id,
                    Type = bundle.Type,
                    VendorVersion = bundle.VendorVersion
                }).ToList();

                // If no bundle matched, return false before anything is inserted. bundleDict is
                // then the empty map, which CopySingleBundle turns into Guid.Empty.
                if (nextBundleList.Count == 0)
                    return false;

                foreach (Bundle bundle in nextBundleList)
                    context.Bundles.AddObject(bundle);

                // Saves the new bundle rows before the link tables are copied, so that the
                // BundleBundleO and BundleSystem rows added next refer to bundles that already
                // exist.
                context.SaveChanges();

                //Copy BundleBundleO
                CopyBundleBundleOs(context, query);

                //Copy BundleSystem
                CopyBundleSystem(context, query);
            }

            //Copy Bundle Components (SubComponents)
            foreach (KeyValuePair<Guid, Guid> pair in bundleDict)
            {
                // Runs after the context is disposed. A new component copier is created for each
                // bundle pair and given the old and new bundle Id.
                CopyDbComponent dbComponent = new CopyDbComponent();
                dbComponent.CopyBundlesComponents(currentRepoId, nextRepoId, pair.Key, pair.Value);
            }

            // Resets the target repository's cache only after all inserts, so later reads see the
            // copied bundles.
            RMDatabaseCache.Instance.ResetCache(nextRepoId);

            return true;
        }

        /// <summary>
        /// Joins the link rows to the bundle query again, which runs against the database. Each
        /// copied link keeps its BundleOS_Id and points at the new bundle through bundleDict.
        /// </summary>
        private void CopyBundleBundleOs(RM15DatabaseEntities context, IQueryable<Bundle> bundles)
        {
            var bundleBundleOListQueary = from bundleBundleO in context.BundleBundleOS
                                            join bundle1 in bundles
                                            on bundleBundleO.Bundle_Id equals bundle1.Id
                                            select bundleBundleO;

            var nextBundleBundleOList = bundleBundleOListQueary.ToList().Select(bundleBundleO1 => new BundleBundleO()
            {
                BundleOS_Id = bundleBundleO1.BundleOS_Id,
                Bundle_Id = bundleDict[bundleBundleO1.Bundle_Id]
            });

            foreach (BundleBundleO bundleBundleO in nextBundleBundleOList)
                context.BundleBundleOS.AddObject(bundleBundleO);

            context.SaveChanges();
        }

        /// <summary>
        /// Same pattern for BundleSystem rows: System_Id is kept and Bundle_Id is swapped for the
        /// copy's Id.
        /// </summary>
        private void CopyBundleSystem(RM15DatabaseEntities context, IQueryable<Bundle> bundles)
        {
            var bundleSystemListQueary = from bundleSystem in context.BundleSystem
                                            join bundle2 in bundles
                                            on bundleSystem.Bundle_Id equals bundle2.Id
                                            select bundleSystem;

            var nextBundleSystemList = bundleSystemListQueary.ToList().Select(bundleSystem2 => new BundleSystem()
            {
                Bundle_Id = bundleDict[bundleSystem2.Bundle_Id],
                System_Id = bundleSystem2.System_Id
            });

            foreach (BundleSystem bundleSystem in nextBundleSystemList)
                context.BundleSystem.AddObject(bundleSystem);

            context.SaveChanges();
        }
    }
}
