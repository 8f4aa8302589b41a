/*
 * Copies a chosen set of bundles from one repository into another under fresh ids, then copies the
 * rows linking those bundles to operating systems and systems. It then hands the
 * bundle-to-component links to ComponentCopy, which copies or reuses the components and saves the
 * links. One old-to-new bundle id dictionary, built at the start, drives every step. Each step
 * opens its own context and saves before the next one runs, so the new bundle rows are stored
 * before any row pointing at them is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RMDataServiceLibrary.RMDatabase.Copy
{
    public class BundlesCopy
    {
        /// <summary>
        /// Copy the bundles between repositories
        /// </summary>
        /// <param name="bundleIds"></param>
        /// <param name="fromRepositoryId"></param>
        /// <param name="toRepositoryId"></param>
        /// <returns>New bundle ids</returns>
        public List<Guid> CopyBundles(List<Guid> bundleIds, Guid fromRepositoryId, Guid toRepositoryId)
        {
            if (bundleIds == null)
                throw new ArgumentNullException("bundleIds");
            
            // Distinct keeps ToDictionary from throwing on repeated ids, so ids [A, A, B] give {A:
            // new1, B: new2}. An id with no bundle in the source repository still gets an entry,
            // so its fresh Guid is returned even though no row is created for it.
            Dictionary<Guid, Guid> dicBundles = bundleIds.Distinct().ToDictionary(bun => bun, bun => Guid.NewGuid());

            //Copy Bundles
            using (var entities = DatabaseSetup.CreateContext())
            {
                List<Bundle> notCopiedBundles = entities.Bundles.Where(bun => bun.Repository_Id == fromRepositoryId).ToList();
                
                // The requested-id filter runs in memory over the loaded source bundles, so a
                // requested id that belongs to another repository is skipped.
                List<Bundle> allBundles = notCopiedBundles.Where(bun => dicBundles.ContainsKey(bun.Id)).ToList();
                foreach (Bundle bundle in allBundles)
                {
                    Bundle bundleNew = new Bundle 
                    {
                       Id = dicBundles[bundle.Id],
                       Repository_Id = toRepositoryId,
                       Category_Id = bundle.Category_Id,
                       ComponentType_Id = bundle.ComponentType_Id,
                       DateAdded  = bundle.DateAdded,
                       Description = bundle.Description,
                       ImportantInfoDescription = bundle.ImportantInfoDescription,
                       ImportantInfoUrl = bundle.ImportantInfoUrl,
                       Name = bundle.Name,
                       Path = bundle.Path,
                       RevisionHistory = bundle.RevisionHistory,
                       Size = bundle.Size,
                       Systems_Id = bundle.Systems_Id,
                       Type = bundle.Type,
                       VendorVersion = bundle.VendorVersion
                    };
                    // Target bundles are re-read from the database for each copied bundle. A copy
                    // whose Name and VendorVersion both match an existing target bundle gets the
                    // current local time, in invariant-culture format, appended to its name.
                    List<Bundle> CopiedBundles = entities.Bundles.Where(bun => bun.Repository_Id == toRepositoryId).ToList();
                    var copyBundles = CopiedBundles.Where(existing => (existing.Name == bundleNew.Name) 
                        && (existing.VendorVersion == bundleNew.VendorVersion));
                    if (copyBundles != null && copyBundles.Count() > 0)
                    bundleNew.Name = string.Format("{0} {1}", bundleNew.Name, 
                        DateTime.Now.ToString(global::System.Globalization.CultureInfo.InvariantCulture));

                    // When MakeUniqueReleaseId is set, the copy's ReleaseId becomes the source
                    // bundle's Id as text instead of the source ReleaseId.
                    bundleNew.ReleaseId = MakeUniqueReleaseId ? bundle.Id.ToString() : bundle.ReleaseId;

                    entities.Bundles.AddObject(bundleNew);
                }
                // All new bundles are saved in one call before the target repository's cache is
                // reset. This also comes before the link copies below, which use their own
                // contexts and refer to the new ids.
                entities.SaveChanges();
                RMDatabaseCache.Instance.ResetCache(toRepositoryId);
            }

            //Bundle OS Copy
            CopyBundleBundleOs(dicBundles);

            //Bundle System Copy
            CopyBundleSystem(dicBundles);

            //Get all bundle components
            List<BundleComponent> bundleComponents;
            using (var entities = DatabaseSetup.CreateContext())
            {
                // Collects the component links of every source-repository bundle. The next step
                // keeps only requested bundles and rewrites each link to the new bundle id,
                // keeping the source component id; these link objects are neither attached nor
                // saved here.
                var notCopiedBundleComponents = entities.Bundles.Where(bun => bun.Repository_Id == fromRepositoryId)
                    .Join(entities.BundleComponent, bun => bun.Id, bc => bc.Bundle_Id, (bun, bc) => new {bun, bc})
                    .Where(pair => pair.bun.Repository_Id == fromRepositoryId)
                    .Select(pair => pair.bc).ToList();

                bundleComponents = notCopiedBundleComponents.Where(bc => dicBundles.ContainsKey(bc.Bundle_Id))
                                                            .Select(bc => new BundleComponent
                                                            {
                                                                Bundle_Id = dicBundles[bc.Bundle_Id],
                                                                Components_Id = bc.Components_Id
                                                            }).ToList();
            }

            //Components Copy
            ComponentCopy compCopy = new ComponentCopy();
            // ComponentCopy swaps each link's component id for the matching target component id
            // and saves the links.
            compCopy.CopyComponents(bundleComponents, fromRepositoryId, toRepositoryId);

            return dicBundles.Values.ToList();
        }

        /// <summary>
        /// Read during CopyBundles, so it must be set before the call; it is false by default.
        /// </summary>
        public bool MakeUniqueReleaseId { get; set; }

        /// <summary>
        /// Loads the whole BundleBundleOS table and keeps rows whose Bundle_Id is a copied source
        /// bundle. For each one it adds a twin that points at the new bundle with the same
        /// BundleOS_Id.
        /// </summary>
        private void CopyBundleBundleOs(Dictionary<Guid, Guid> dicBundles)
        {
            //Bundle OS Copy
            using (var entities = DatabaseSetup.CreateContext())
            {
                List<BundleBundleO> allBundleBundleO = entities.BundleBundleOS.ToList();
                var copyBundleBundleO = allBundleBundleO.Where(bundleBundleO1 => dicBundles.ContainsKey(bundleBundleO1.Bundle_Id))
                    .Select(bundleBundleO1 => new BundleBundleO
                    {
                        BundleOS_Id = bundleBundleO1.BundleOS_Id, 
                        Bundle_Id = dicBundles[bundleBundleO1.Bundle_Id]
                    }).ToList();
                foreach (var bundleBundleO in copyBundleBundleO)
                    entities.BundleBundleOS.AddObject(bundleBundleO);
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Follows the same pattern as CopyBundleBundleOs for bundle-system rows. The Select is
        /// deferred, so the copies are built while the loop enumerates the in-memory list.
        /// </summary>
        private void CopyBundleSystem(Dictionary<Guid, Guid> dicBundles)
        {
            //Bundle System Copy
            using (var entities = DatabaseSetup.CreateContext())
            {
                var allBundleSystem = entities.BundleSystem.ToList();
                var copyBundleSystem = allBundleSystem.Where(bundleSystem2 => dicBundles.ContainsKey(bundleSystem2.Bundle_Id))
                    .Select(bundleSystem2 => new BundleSystem
                    {
                        Bundle_Id = dicBundles[bundleSystem2.Bundle_Id], 
                        System_Id = bundleSystem2.System_Id
                    });

                foreach (var bundleSys in copyBundleSystem)
                {
                    entities.BundleSystem.AddObject(bundleSys);
                }
                entities.SaveChanges();
            }
        }
    }
}
