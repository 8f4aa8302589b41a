using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.CatalogParser.Import;
using RollingLog;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    class SystemImporter
    {
        private RepositoryTables repositoryTables;

        // need this for situations when multiple system id's with the same model number show up in the catalog
        // hopefully this will prevent the broken catalog package from having to be copied all over the place
        private List<Guid> corruptedSystemIds;
        private Guid mainBundleId = Guid.Empty;        
        private Guid mainComponentId = Guid.Empty;

        public SystemImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
            corruptedSystemIds = new List<Guid>();
        }

        /// <summary>
        /// Bundle overload: duplicate systems are not checked here, so a system listed twice gets
        /// two BundleSystem rows.
        /// </summary>
        internal void ReadSystem(ManifestSoftwareBundleTargetSystems[] systems, Guid bundleid)
        {
            mainBundleId = bundleid;
            if (systems != null && systems.Length > 0 )
            {
                // Brand is null-checked here, as in the component overload.
                if (systems[0].Brand != null && systems[0].Brand.Length > 0){
                    foreach (Brand brand in systems[0].Brand)
                    {
                        List<RMDatabase.System> brandSystemList = ReadBrand(brand);
                        if (brandSystemList != null)
                        {
                            foreach (RMDatabase.System system in brandSystemList)
                            {
                                // add an entry in the lookup table
                                BundleSystem bundleSystem = new BundleSystem();
                                bundleSystem.Bundle_Id = bundleid;
                                bundleSystem.System_Id = system.Id;
                                repositoryTables.BundleSystem.Add(bundleSystem);
                            }
                        }
                    }
                }
            }
        }

        internal void ReadSystem(ManifestSoftwareComponentSupportedSystems[] systems, Guid componentId)
        {
            mainComponentId = componentId;

            if (systems != null && systems.Length > 0)
            {
                if (systems[0].Brand != null && systems[0].Brand.Length > 0)
                {
                    List<RMDatabase.System> systemList = new List<RMDatabase.System>();
                    foreach (Brand brand in systems[0].Brand)
                    {
                        List<RMDatabase.System> brandSystemList = ReadBrand(brand);
                        if (brandSystemList != null)
                            systemList.AddRange(brandSystemList);
                    }

                    // Component overload: collects systems from all brands, then groups them so
                    // each system is linked to the component once.
                    if (systemList.Count == 0)
                        return;

                    // group systems by id to find duplicates
                    ILookup<Guid, RMDatabase.System> systemIdLookup = systemList.ToLookup(sid => sid.Id, sid => sid);

                    
                    foreach (var group in systemIdLookup)
                    {                        
                        RMDatabase.System systemId = null;

                        // found the same system more than once, log an error
                        if (group.Count() > 1)
                        {
                            RMDatabase.System sys = group.First();
                            // The duplicate is recorded as a CorruptObject but still linked once
                            // below.
                            RecordError(sys.Id);
                        }

                        // pick the one with the shortest model string
                        systemId = group.OrderBy(sys => (sys.ModelName ?? String.Empty).Length).First();

                        ComponentSystem componentSystem = new ComponentSystem();
                        componentSystem.Component_Id = componentId;
                        componentSystem.Systems_Id = systemId.Id;
                        
                        // find if the component already has this relationship
                        var cs = (from s in repositoryTables.ComponentSystem 
                                  where s.Component_Id == componentId &&  s.Systems_Id == systemId.Id select s).FirstOrDefault();
                        if (cs == null)
                        {
                            repositoryTables.ComponentSystem.Add(componentSystem);
                        }
                    }
                }
            }
        }

        private List<RMDatabase.System> ReadBrand(Brand brand)
        {
            // We should not get called without Brand.Model
            if (brand.Model == null) return null;
            if (brand.Model.Length == 0) return null;

            string brandKey = brand.key;
            string brandPrefix = brand.prefix;
            string brandName = "";
            // A brand without a Display keeps an empty brand name.
            if (brand.Display != null && brand.Display.Length > 0)
            {
                brandName = brand.Display[0].Value;
            }


            List<RMDatabase.System> systemList = new List<RMDatabase.System>();
            foreach (BrandModel model in brand.Model)
            {
                string systemId = model.systemID;
                string modelName = String.Empty;
                if (!ImporterUtilities.ArrayNullOrEmpty(model.Display))
                {
                    modelName = model.Display[0].Value;
                }
                
                // the model name in New Catalog and Package produced by Import Utility is different for the same system ID
                // the model name should be checked to match as well to avoid duplicate in Systems Table
                // Dock and Tablet System IDs are assigned same model names, these needs to be differentiated by 
                // checking the unqieness of system ID and model name combination
                RMDatabase.System sys = (from s in repositoryTables.Systems 
                                          where s.ModelId == systemId && String.Compare((s.ModelName ?? String.Empty).Trim(), modelName.Trim(), true) == 0 select s).FirstOrDefault();
                
               
                if (sys != null)
                {
                        systemList.Add(sys);
                }
                else
                {
                        RMDatabase.System systemNew = new RMDatabase.System();
                        systemNew.Id = Guid.NewGuid();
                        systemNew.BrandKey = brandKey;
                        systemNew.BrandPrefix = brandPrefix;
                        systemNew.ModelId = systemId;
                        systemNew.BrandName = brandName;
                        if (!ImporterUtilities.ArrayNullOrEmpty(model.Display))
                        {
                            // Left null when the model has no Display, though modelName is already
                            // empty.
                            systemNew.ModelName = modelName;
                        }
                        // new system, add it, and add it to our list to assign to current catalog item
                        repositoryTables.Systems.Add(systemNew);
                        systemList.Add(systemNew);                     
                    
                }
            }
            // Null is returned only for brands with no models; callers check for it.
            return systemList.ToList();
        }

        /// <summary>
        /// The bundle id takes priority over the component id; with neither set, nothing is
        /// recorded.
        /// </summary>
        private void RecordError(Guid systemId)
        {
            Guid parentIdentifier;
            string parentType;
            if (mainBundleId != Guid.Empty)
            {
                parentIdentifier = mainBundleId;
                parentType = "Bundle";
            }
            else if (mainComponentId != Guid.Empty)
            {
                parentIdentifier = mainComponentId;
                parentType = "Component";
            }
            else
            {
                return;
            }
            
            Guid repId = Guid.Empty;
            if (repositoryTables.Repositories.Count > 0)
            {
                // Uses the first repository, or Guid.Empty when none is loaded.
                repId = repositoryTables.Repositories.First().Id;
            }
            
            var system = (from s in repositoryTables.Systems
                          where s.Id == systemId
                          select s).FirstOrDefault();


            string reason;

            if (system == null)
            {
                reason = "General failure reading systems";
            }
            else
            {
                // For example: "System id: 0A3C was found multiple times in the component".
                reason = String.Format("System id: {0} was found multiple times in the {1}", system.ModelId, parentType.ToLower());
            }

            CorruptObject co = new CorruptObject
            {
                Id = Guid.NewGuid(),
                ObjectId = system == null ? Guid.Empty : system.Id,
                ObjectType = "System",
                ParentId = parentIdentifier,
                ParentType = parentType,                
                Repository_Id = repId,
                Reason = reason
            };

            repositoryTables.CorruptObjects.Add(co);
        }
    }
}
