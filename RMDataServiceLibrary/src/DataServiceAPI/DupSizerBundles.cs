/*
 * Loads all the needed data for one repository first: one query maps each component to a file
 * size, and another maps each bundle to its component ids. The loop then sums the sizes for each
 * bundle in the same context that tracks the bundles. All sizes are written with one save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RMDataServiceLibrary.RMDatabase;

namespace RMDataServiceLibrary.DataServiceAPI
{
    public static partial class DupSizer
    {
        /// <summary>
        /// Stores in each bundle of the repository the sum of its components' file sizes. A bundle
        /// with a component whose size is still UPDATING_SIZE or UNKNOWN gets UNKNOWN; components
        /// whose file was not found add nothing.
        /// </summary>
        private static void GetBundleSizes(Guid repositoryId, CancellationToken token)
        {
            using (var context = DatabaseSetup.CreateContext())
            {
                // Matching lower-cased MD5 hashes ignores case. When several update files share a
                // hash, the first row's size is kept. A component with no matching file is left
                // out of the dictionary.
                Dictionary<Guid, long> componentSizes = (from c in context.Components
                                                         join uf in context.UpdateFiles on c.HashMD5.ToLower() equals uf.MD5Hash.ToLower()
                                                         where c.Repository_Id == repositoryId
                                                         select new { c.Id, uf.Size }).ToList()
                                                         .GroupBy(cs => cs.Id).ToDictionary(g => g.Key, g => g.First().Size);
                // A bundle with no links gets an empty sequence from the lookup, so its size stays
                // 0.
                ILookup<Guid, Guid> bundleComponents = (from bc in context.BundleComponent
                                                        join b in context.Bundles on bc.Bundle_Id equals b.Id
                                                        where b.Repository_Id == repositoryId
                                                        select bc).ToList().ToLookup(bc => bc.Bundle_Id, bc => bc.Components_Id);

                foreach (Bundle bundle in context.Bundles.Where(b => b.Repository_Id == repositoryId).ToList())
                {
                    // Cancelling throws before the save, so none of this run's sizes reach the
                    // database.
                    token.ThrowIfCancellationRequested();
                    long size = 0;
                    foreach (Guid componentId in bundleComponents[bundle.Id])
                    {
                        long componentSize;
                        // A component missing from the dictionary counts the same as an unfinished
                        // size. Components of 100 and 250 give 350, but one that is UNKNOWN or
                        // absent makes the whole bundle UNKNOWN and ends the sum.
                        if (!componentSizes.TryGetValue(componentId, out componentSize) || componentSize == UPDATING_SIZE || componentSize == UNKNOWN)
                        {
                            size = UNKNOWN;
                            break;
                        }
                        // Any other size of zero or below adds nothing.
                        if (componentSize > 0)
                        {
                            size += componentSize;
                        }
                    }
                    bundle.Size = size;
                }
                context.SaveChanges();
            }
            // Cached bundle models hold the old sizes.
            RMDatabaseCache.Instance.ResetCache(repositoryId);
        }
    }
}
