/*
 * Reads bundle data for a repository, taking bundles from the shared RMDatabaseCache and falling
 * back to ReadBundles(repositoryId, Guid.Empty) when the cache returns an empty list. The other
 * queries open a fresh context per call and read the BundleComponent link table to find which
 * bundles hold given components, which components belong to no bundle, and how many distinct
 * bundles a component set touches. CalculateBundleSize chains ReadSingleBundle with
 * ReadDbComponent lookups to total component sizes, and passes the SIZES_UPDATING marker through
 * when a component is still being sized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity;
using RMDataServiceLibrary;
using RMDataServiceLibrary.RMDataStructure;
using System.Diagnostics;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public partial class ReadDbBundle
    {
        /// <summary>
        /// Marker size of -3: a component carrying it makes CalculateBundleSize return this value
        /// instead of a total.
        /// </summary>
        public static Int32 SIZES_UPDATING = -3;

        /// <summary>
        /// The database read runs only when the cache yields an empty list, so while the cache
        /// stays empty each call repeats the read.
        /// </summary>
        public List<BundleCoreModel> ReadAllBundles(Guid repositoryId)
        {
            List<BundleCoreModel> lstBundleCoreModels = new List<BundleCoreModel>();

            RMDatabaseCache cache = RMDatabaseCache.Instance;
            lstBundleCoreModels = cache.GetBundles(repositoryId);
            if (lstBundleCoreModels.Count == 0)
                lstBundleCoreModels.AddRange(this.ReadBundles(repositoryId, Guid.Empty));

            return lstBundleCoreModels;

        }

        /// <summary>
        /// Reads from the database when the cache is empty, and reads once more when the id is
        /// still not found. Returns null if the final lookup also misses.
        /// </summary>
        public BundleCoreModel ReadSingleBundle(Guid repositoryId, Guid bundleId)
        {
            RMDatabaseCache cache = RMDatabaseCache.Instance;
            List<BundleCoreModel> lstBundleCoreModels = cache.GetBundles(repositoryId);

            // whether bundles have been read
            if (lstBundleCoreModels.Count == 0)
                lstBundleCoreModels.AddRange(ReadBundles(repositoryId, Guid.Empty));

            var bundle = lstBundleCoreModels.FirstOrDefault(bun => bun.Id == bundleId);
            if (bundle == null)
                lstBundleCoreModels.AddRange(ReadBundles(repositoryId, Guid.Empty));

            return lstBundleCoreModels.FirstOrDefault(bun => bun.Id == bundleId);

        }

        public List<BundleCoreModel> QueryBundles()
        {
            return null;

        }
        

        /// <summary>
        /// Returns the repository's components that appear in no BundleComponent row. For example,
        /// components {A, B, C} with only A linked give {B, C}. A repository with no components, or
        /// a null membership result, gives an empty list.
        /// </summary>
        public List<Guid> GetUnassignedComponents(Guid repositoryId)
        {
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                List<Guid> lstUnassignComps = context.Components.Where(component1 => component1.Repository_Id == repositoryId).Select(component1 => component1.Id).ToList<Guid>();
                if (lstUnassignComps.Count == 0)
                    return new List<Guid>();
                
                // These are the ids linked to at least one bundle, so RemoveAll below leaves only
                // the unassigned ones.
                List<Guid> lstCompBelongsToBundle = this.ReadComponentBundleComponentIdList(lstUnassignComps);
                
                if (lstCompBelongsToBundle != null)
                {
                    if (lstCompBelongsToBundle.Count > 0)
                        lstUnassignComps.RemoveAll(x => lstCompBelongsToBundle.Contains(x));

                    return lstUnassignComps;
                }
                else
                    return new List<Guid>();
            }
        }

        /// <summary>
        /// Builds the repository's link rows and adds one row with Bundle_Id set to Guid.Empty for
        /// each component that has no link, so every component appears in bcs at least once.
        /// </summary>
        private void SetBundleLookup(Guid repositoryId)
        {
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                var querycomp = from component1 in context.Components
                                join bc1 in context.BundleComponent on component1.Id equals bc1.Components_Id
                                where component1.Repository_Id == repositoryId
                                select bc1;

                List<BundleComponent> bcs = querycomp.ToList();

                List<Component> comps = context.Components.Where(component1 => component1.Repository_Id == repositoryId).ToList();
                // Except also drops duplicates, so each unlinked component gets exactly one
                // synthetic row.
                List<Guid> compIds = comps.Select(comp=> comp.Id).Except(bcs.Select(bc=> bc.Components_Id).Distinct()).ToList();

                bcs.AddRange(
                        compIds.Select(
                                        unguid => new BundleComponent { Bundle_Id = Guid.Empty, Components_Id = unguid }));
            }

            RMDatabaseCache cache = RMDatabaseCache.Instance;
        }

       
        /**********************************************************
            * START - BUNDLE QUERIES
            * *******************************************************/
        public List<BundleCoreModel> ReadBundles(Guid repositoryId, List<Guid> componentIds)
        {
            // Runs one query per component id to gather bundle ids, removes repeats, and resolves
            // each bundle through ReadSingleBundle, which uses the cache where it can. Ids that no
            // bundle matches are skipped.
            List<BundleCoreModel> list = new List<BundleCoreModel>();
            List<Guid> bundleIds = new List<Guid>();

            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                Stopwatch swatch = new Stopwatch();
                swatch.Start();



                foreach (Guid id in componentIds)
                {
                    var query = context.BundleComponent.Where(bc => bc.Components_Id == id).Select(bc => bc.Bundle_Id);
                    
                    bundleIds.AddRange(query.ToList());
                }
                var bunIds = bundleIds.Distinct().ToList();

                foreach (Guid bundleId in bunIds)
                {
                    BundleCoreModel bcm = ReadSingleBundle(repositoryId, bundleId);
                    if (bcm != null)
                    {
                        list.Add(bcm);
                    }
                }
                swatch.Stop();
            }
            return list;
        }
        /**********************************************************
         * END - BUNDLE QUERIES
         * *******************************************************/
        /**
         * query returns the number of distinct bundle ids for component ids
         * */
        public int readComponentBundleCount(List<Guid> componentIds)
        {
            // Counts distinct bundles that contain any of the given components, with the Contains
            // filter evaluated in the database. For example, X holding {A, B} and Y holding {B},
            // with input {A, B}, gives 2. An empty input gives 0.
            int cnt = 0;

            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {

                Stopwatch swatch = new Stopwatch();
                swatch.Start();

                var query = context.BundleComponent.Where(bc=> componentIds.Contains(bc.Components_Id)).Select(bc=> bc.Bundle_Id);


                cnt = query.Distinct().ToList().Count;

                swatch.Stop();
            }
            return cnt;
        }
       
        public List<Guid> readComponentBundleIdList(Guid componentId)
        {
            List<Guid> lstBuns = new List<Guid>();
            lstBuns.Add(componentId);
            return this.readComponentBundleIdList(lstBuns);
        }

        /// <summary>
        /// Keeps duplicates: bundle X holding both A and B yields [X, X] for input {A, B}.
        /// </summary>
        public List<Guid> readComponentBundleIdList(List<Guid> componentIds)
        {
            List<Guid> lstBundles = new List<Guid>();

            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                Stopwatch swatch = new Stopwatch();
                swatch.Start();

                  // Loads the whole link table into memory, so the filter below runs in LINQ to
                  // Objects.
                  List<BundleComponent> allBundles = context.BundleComponent.Select(bc=> bc).ToList();

                
                lstBundles = allBundles.Where(bc => componentIds.Contains(bc.Components_Id)).Select(bc=> bc.Bundle_Id).ToList();

                swatch.Stop();
            }
            return lstBundles;
        }

        /// <summary>
        /// Despite its variable names, returns component ids: the given ids that appear in at least
        /// one link row, each at most once. For example, input {A, B, C} with only A and C linked
        /// gives {A, C}.
        /// </summary>
        public List<Guid> ReadComponentBundleComponentIdList(List<Guid> componentIds)
        {
            List<Guid> lstBundles = new List<Guid>(), lstAllBundleIds = new List<Guid>();

            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                Stopwatch swatch = new Stopwatch();
                swatch.Start();

                lstAllBundleIds = context.BundleComponent.Select(bc => bc.Components_Id).Distinct().ToList();
                lstBundles = lstAllBundleIds.Where(x => componentIds.Contains(x)).ToList();

                swatch.Stop();
            }
            return lstBundles;
        }

        /// <summary>
        /// Returns 0 when the bundle is missing or has no component list, and skips components that
        /// cannot be read. For example, sizes 100 and 250 give 350, while sizes 100 and -3 give -3.
        /// </summary>
        public Int64 CalculateBundleSize(Guid repositoryId, Guid bundleId)
        {
            Int64 size = 0;

            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                Stopwatch swatch = new Stopwatch();
                swatch.Start();

                BundleCoreModel bundle = ReadSingleBundle(repositoryId, bundleId);
                if (bundle != null && bundle.ComponentIds != null)
                {
                    foreach (Guid compId in bundle.ComponentIds)
                    {
                        ReadDbComponent readDbComp = new ReadDbComponent();
                        ComponentCoreModel comp = readDbComp.ReadSingleComponent(repositoryId, compId);
                        if (comp != null)
                        {
                            if (comp.Size != ReadDbBundle.SIZES_UPDATING)
                            {
                                size += comp.Size;
                            }
                            else
                            {
                                // Stops at the first component still being sized, so a partial
                                // total is never returned.
                                return ReadDbBundle.SIZES_UPDATING;
                            }
                        }
                    }

                }
                swatch.Stop();
            }
            return size;
        }
    }
}
