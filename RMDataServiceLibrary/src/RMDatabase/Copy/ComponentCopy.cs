/*
 * Copies components from a source repository into a target repository, matching them by HashMD5. A
 * source component whose hash already exists in the target is mapped to that target component, and
 * each hash missing from the target gets one new component. The id overload fills two fields: a
 * source-to-target map for every matched or copied component, and a representative-to-new map for
 * only the created ones. The system, operating-system, large-text and device copies read the
 * second map, so they must run after it. The bundle-link overload calls the id overload first,
 * then uses the first map to retarget and save bundle-component links.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RMDataServiceLibrary.RMDatabase.Copy
{
    public class ComponentCopy
    {
        /// <summary>
        /// Maps each source component id to a target component id, covering both reused and newly
        /// created target components; filled by the id overload of CopyComponents.
        /// </summary>
        private Dictionary<Guid, Guid> updateComponent;
        /// <summary>
        /// Holds only the source representative of each newly copied hash, mapped to the component
        /// created for it; the link-copy methods key on this map.
        /// </summary>
        private Dictionary<Guid, Guid> justNewComponents;

        /// <summary>
        /// Copy Component
        /// </summary>
        /// <param name="bundleComponents">a selection of bundle-components</param>
        /// <param name="fromRepositoryId"></param>
        /// <param name="toRepositoryId"></param>      
        public void CopyComponents(List<BundleComponent> bundleComponents, Guid fromRepositoryId, Guid toRepositoryId)
        {
            // The id overload fills updateComponent. Each incoming link then gets its
            // Components_Id swapped for the target id and is added, so a link whose component was
            // matched in the target points at that existing component.
            List<Guid> compIds = bundleComponents.Select(bc => bc.Components_Id).ToList();
            CopyComponents(compIds, fromRepositoryId, toRepositoryId);
            
            if (updateComponent != null)
            {
                using (var entities = DatabaseSetup.CreateContext())
                {
                    foreach (BundleComponent bc in bundleComponents)
                    {
                        bc.Components_Id = updateComponent[bc.Components_Id];
                        entities.BundleComponent.AddObject(bc);
                    }
                    entities.SaveChanges();
                }
                RMDatabaseCache.Instance.ResetCache(toRepositoryId);
            }
        }

        /// <summary>
        /// Copy component device, Copy Components, Copy Device applicability. Copy Device applicability needs to be done separately since a component can be applicable to many devices.
        /// </summary>
        /// <param name="componentIds"></param>
        /// <param name="fromRepositoryId"></param>
        /// <param name="toRepositoryId"></param>
        /// <returns> List of new component Ids</returns>
        public List<Guid> CopyComponents(List<Guid> componentIds, Guid fromRepositoryId, Guid toRepositoryId)
        {
            // Distinct prevents a duplicate-key exception; only key membership is used, and the
            // values are just the ids themselves.
            Dictionary<Guid, Guid> dicComponents = componentIds.Distinct().ToDictionary(comp => comp, comp => comp);

            using (var entities = DatabaseSetup.CreateContext())
            {
                List<Component> fromComps = entities.Components.Where(comp => comp.Repository_Id == fromRepositoryId).ToList();
                List<Component> compFilter1 = fromComps.Where(comp => dicComponents.ContainsKey(comp.Id)).ToList();

                Dictionary<string, Component> fromCompDict = new Dictionary<string, Component>();
                // Groups the requested source components by hash and keeps the first of each group
                // as the representative that gets copied. For example, C1 and C3 sharing hash H2
                // yield the single entry H2 -> C1.
                ILookup<string, Component> fromComp = compFilter1.ToLookup(comp => comp.HashMD5, comp => comp);
                foreach (var group in fromComp)
                {
                    var temp = group.FirstOrDefault();
                    if (temp!=null && !fromCompDict.ContainsKey(group.Key))	
                        fromCompDict.Add(group.Key, temp);
                }

                List<Component> toComps = entities.Components.Where(comp => comp.Repository_Id == toRepositoryId).ToList();
                // When two or more target components share a hash, the first one is used.
                Dictionary<string, Guid> toCompDict = toComps.GroupBy(comp => comp.HashMD5).ToDictionary(g => g.Key, g => g.First().Id);
                // Source components whose hash already exists in the target map to that target
                // component and are not copied. For example, if target T1 holds hash H1, source C1
                // with H1 gives C1 -> T1.
                updateComponent = compFilter1.Where(comp => toCompDict.ContainsKey(comp.HashMD5))
                        .ToDictionary(comp => comp.Id, comp => toCompDict[comp.HashMD5]);

                // Hashes present among the requested source components but absent from the target;
                // each one produces exactly one new component.
                List<string> existingCompsNew = fromCompDict.Keys.Except(toCompDict.Keys).ToList();

                justNewComponents = new Dictionary<Guid, Guid>();
                foreach(string newCompKey in existingCompsNew)
                {
                    if (fromCompDict.ContainsKey(newCompKey))
                    {
                        Component fromComp1 = fromCompDict[newCompKey];
                        // Every field is copied from the representative except Id, which is fresh,
                        // and Repository_Id, which is the target.
                        Component newComp = new Component
                        {
                            Category_Id = fromComp1.Category_Id,
                            ComponentType_Id = fromComp1.ComponentType_Id,
                            CreationDate = fromComp1.CreationDate,
                            Criticality = fromComp1.Criticality,
                            DateAdded = fromComp1.DateAdded,
                            TorritixVersion = fromComp1.TorritixVersion,
                            Description = fromComp1.Description,
                            HashMD5 = fromComp1.HashMD5,
                            Id = Guid.NewGuid(),
                            ImportantInfo = fromComp1.ImportantInfo,
                            LuCategory_Id = fromComp1.LuCategory_Id,
                            Name = fromComp1.Name,
                            PackageId = fromComp1.PackageId,
                            PackageType = fromComp1.PackageType,
                            Path = fromComp1.Path,
                            ReleaseDate = fromComp1.ReleaseDate,
                            ReleaseId = fromComp1.ReleaseId,
                            Repository_Id = toRepositoryId,
                            ValidStatus = fromComp1.ValidStatus,
                            VendorVersion = fromComp1.VendorVersion,
                            VersionHash = fromComp1.VersionHash
                        };
                        entities.Components.AddObject(newComp);
                        // Every source component with this hash maps to the new component; only the
                        // kept representative is recorded as just created.
                        foreach (Component sameHashComp in fromComp[newCompKey])
                            updateComponent.Add(sameHashComp.Id, newComp.Id);
                        justNewComponents.Add(fromCompDict[newCompKey].Id, newComp.Id);
                    }
                }

                // New components are saved before the link copies, which run in their own contexts
                // and add rows that refer to them.
                entities.SaveChanges();
            }

            //Systems
            CopySystems(componentIds);
            //Operating Systems
            CopyOperatingSystems(componentIds);
            //Large Text
            CopyLargeText();
            //Device
            DeviceCopy devCopy = new DeviceCopy();
            // DeviceCopy receives only the representative-to-new map, not the matches reused from
            // the target.
            devCopy.CopyDevice(justNewComponents);
            RMDatabaseCache.Instance.ResetCache(toRepositoryId);

            // Values may repeat: C1 and C3 sharing a new hash both map to the same new id, so it
            // appears twice. Ids of reused target components are included as well.
            return updateComponent.Values.ToList();

        }

        /// <summary>
        /// Copies the system links of each representative in justNewComponents onto its new
        /// component; links of other same-hash source components are not copied. It reads
        /// justNewComponents, which only the id overload of CopyComponents sets, so that overload
        /// must run first.
        /// </summary>
        public void CopySystems(List<Guid> componentIds)
        {
            using (var entities = DatabaseSetup.CreateContext())
            {
                List<ComponentSystem> allSystems = entities.ComponentSystem.ToList();
                var copyCs = allSystems.Where(cs => justNewComponents.ContainsKey(cs.Component_Id))
                    .Select(cs => new ComponentSystem
                    {
                        Component_Id = justNewComponents[cs.Component_Id], 
                        Systems_Id = cs.Systems_Id
                    }).ToList();

                foreach (ComponentSystem cs in copyCs)
                {
                    entities.ComponentSystem.AddObject(cs);
                }
                entities.SaveChanges();
            }
        }   

        /// <summary>
        /// Follows the same pattern as CopySystems for operating-system links, with the same need
        /// for justNewComponents to be set first.
        /// </summary>
        public void CopyOperatingSystems(List<Guid> componentIds)
        {
            using (var entities = DatabaseSetup.CreateContext())
            {
                List<ComponentOperatingSystem> allOs =
                    entities.ComponentOperatingSystem.ToList();
                var copyCos =
                    allOs.Where(cs => justNewComponents.ContainsKey(cs.Component_Id))
                    .Select(cs => new ComponentOperatingSystem
                    {
                            Component_Id = justNewComponents[cs.Component_Id], 
                            OperatingSystems_Id = cs.OperatingSystems_Id
                    }).ToList();

                foreach (ComponentOperatingSystem cs in copyCos)
                {
                    entities.ComponentOperatingSystem.AddObject(cs);
                }
                entities.SaveChanges();
            }
        }       

        private void CopyLargeText()
        {
            using (var entities = DatabaseSetup.CreateContext())
            {
                // ToList loads the whole set before the filter runs in memory, and rows without a
                // Parent_Id are skipped before .Value is read.
                var largeTexts = entities.LargeTextSet.ToList()
                                 .Where(l => l.Parent_Id != null && justNewComponents.ContainsKey(l.Parent_Id.Value));

                foreach (LargeText largeText in largeTexts)
                {
                    // Each copied text gets a fresh Id and is attached to the new component that
                    // replaced its source parent.
                    LargeText newLargeText = new LargeText()
                        {
                            Id = Guid.NewGuid(),
                            LargeTextField = largeText.LargeTextField,
                            Parent_Id = justNewComponents[largeText.Parent_Id.Value]
                        };

                    entities.LargeTextSet.AddObject(newLargeText);
                }
                entities.SaveChanges();
            }
        }
    }
}
