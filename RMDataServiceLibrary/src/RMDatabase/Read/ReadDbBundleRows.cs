/*
 * Builds BundleCoreModel objects for a repository's bundles, each with the component, operating
 * system and system ids from its link tables and its category name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public partial class ReadDbBundle
    {
        /// <summary>
        /// Reads the bundles of a repository with the ids of their components, operating systems
        /// and systems; with a bundleId other than Guid.Empty only that bundle is read.
        /// </summary>
        public List<BundleCoreModel> ReadBundles(Guid repositoryId, Guid bundleId)
        {
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                // The bundle query stays deferred here and is joined into each link query below,
                // so each lookup holds rows only for the selected bundles; Guid.Empty as bundleId
                // turns the id test off.
                var bundles = context.Bundles.Where(bun => bun.Repository_Id == repositoryId && (bundleId == Guid.Empty || bun.Id == bundleId));

                ILookup<Guid, Guid> componentIds = (from bc in context.BundleComponent
                                                    join bun in bundles on bc.Bundle_Id equals bun.Id
                                                    select bc).ToList().ToLookup(bc => bc.Bundle_Id, bc => bc.Components_Id);
                ILookup<Guid, Guid> osIds = (from bbo in context.BundleBundleOS
                                             join bun in bundles on bbo.Bundle_Id equals bun.Id
                                             select bbo).ToList().ToLookup(bbo => bbo.Bundle_Id, bbo => bbo.BundleOS_Id);
                ILookup<Guid, Guid> systemIds = (from bs in context.BundleSystem
                                                 join bun in bundles on bs.Bundle_Id equals bun.Id
                                                 select bs).ToList().ToLookup(bs => bs.Bundle_Id, bs => bs.System_Id);
                // Every category is read, not only those the bundles use, so names are found by id
                // in memory.
                Dictionary<Guid, string> categoryNames = context.Categories.ToDictionary(cat => cat.Id, cat => cat.Name);

                // The bundle query runs again here. A missing DateAdded becomes default(DateTime)
                // and a missing Size becomes DupSizer.UPDATING_SIZE. A category id that is null or
                // not in categoryNames gives an empty name. Distinct removes repeated link rows,
                // so a component linked twice to a bundle appears once, and a bundle with no links
                // gets empty lists.
                return bundles.ToList().Select(bun => new BundleCoreModel
                    {
                        Id = bun.Id,
                        Name = bun.Name,
                        Description = bun.Description,
                        Path = bun.Path,
                        ReleaseId = bun.ReleaseId,
                        RevisionHistory = bun.RevisionHistory,
                        VendorVersion = bun.VendorVersion,
                        ImportantInfo = bun.ImportantInfoDescription,
                        AddedDate = bun.DateAdded ?? default(DateTime),
                        Size = bun.Size ?? DupSizer.UPDATING_SIZE,
                        TypeId = bun.ComponentType_Id ?? Guid.Empty,
                        CategoryId = bun.Category_Id ?? Guid.Empty,
                        Category = bun.Category_Id.HasValue && categoryNames.ContainsKey(bun.Category_Id.Value) ? categoryNames[bun.Category_Id.Value] : string.Empty,
                        ComponentIds = componentIds[bun.Id].Distinct().ToList(),
                        SupportedOsIds = osIds[bun.Id].Distinct().ToList(),
                        SystemIds = systemIds[bun.Id].Distinct().ToList()
                    }).ToList();
            }
        }
    }
}
