/*
 * Keeps an in-memory copy of each repository's data, read through Entity Framework contexts, and
 * fills each part only when it is first asked for. Every getter first gets or creates the
 * repository's RMDatabaseTables entry through GetRMDatabaseTables, the only place entries are
 * added to dictCache under cacheLock. If the needed list is empty or the lookup is null, the
 * getter runs a query that opens its own context, reads that repository's rows and stores them in
 * the same entry. Device-based parts pick their rows by joining devices to components filtered by
 * Repository_Id. ResetCache and ResetAllCache drop entries, so the next getter reads from the
 * database again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
using System.Data;
using System.Data.Objects;

namespace RMDataServiceLibrary.RMDatabase
{
   public partial class RMDatabaseCache
    {
       /// <summary>
       /// Private, so code outside the class reaches the cache through the static Instance field.
       /// </summary>
       private RMDatabaseCache()
       {
           dictCache = new Dictionary<Guid, RMDatabaseTables>();
       }

       /// <summary>
       /// Maps a repository id to that repository's cached tables. It is not readonly because
       /// ResetAllCache swaps in a new dictionary.
       /// </summary>
       private Dictionary<Guid, RMDatabaseTables> dictCache;

       /// <summary>
       /// Guards only reads and writes of dictCache. The lists and lookups inside an entry are
       /// filled outside this lock.
       /// </summary>
       private readonly object cacheLock = new object();

        /// <summary>
        /// Reset cache for specific repository Id
        /// </summary>
        /// <param name="repositoryId">repository Id</param>
       public void ResetCache(Guid repositoryId)
       {
           // After removal, the next getter for this id gets a fresh, empty RMDatabaseTables, so
           // every part is queried again. Lists already handed to callers keep their old contents.
           lock (cacheLock)
           {
               if( dictCache.ContainsKey(repositoryId))
                {
                    dictCache.Remove(repositoryId); 
                }
           }
           
       }
  

       public void ResetAllCache()
       {
           // Replacing the dictionary drops every entry at once. Callers holding lists from the
           // old entries still see them.
           lock (cacheLock) dictCache = new Dictionary<Guid, RMDatabaseTables>(); 
       }
       
       

       /// <summary>
       /// Get-or-add: for a given id, the same instance comes back until a reset. This lets the
       /// query methods call it again to store their results in the entry the getter checked.
       /// </summary>
       private RMDatabaseTables GetRMDatabaseTables(Guid repositoryId)
       {
           lock (cacheLock)
           {
               if (!dictCache.ContainsKey(repositoryId))
               {
                   dictCache.Add(repositoryId, new RMDatabaseTables());
               }

               return dictCache[repositoryId];
           }
       }
       #region Bundle & Component
       /// <summary>
       /// Unlike most getters here, this runs no query. It returns the entry's list as it stands.
       /// </summary>
       public List<RMDataStructure.BundleCoreModel> GetBundles(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);

           return db.Bundles;
       }

       public List<RMDataStructure.ComponentCoreModel> GetComponents(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);

           return db.Components;
       }

       public List<Bundle> GetAltBundles(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // Locking on the list makes concurrent callers for the same repository wait while the
           // first one loads, so the rows are added once rather than twice.
           lock (db.AltBundles)
           {
               if (db.AltBundles.Count == 0)
                   QueryAltBundles(repositoryId);
           }
           // Returns the cached list itself, not a copy, so changes made by a caller also change
           // the cache.
           return db.AltBundles;
       }

       private void QueryAltBundles(Guid repositoryId)
       {

           using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
           {


               // ToList runs the query while the context is still open. The entities are used
               // after the using block disposes it.
               List<Bundle> bundles = dbEntities.Bundles.Where(bun => (bun.Repository_Id == repositoryId)).ToList();

               // Fetches the entry again by id. If a reset happened after the caller's check, the
               // rows go into the new entry.
               GetRMDatabaseTables(repositoryId).AltBundles.AddRange(bundles);
           }
       }

       public List<Component> GetAltComponents(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           lock (db.AltComponents)
           {
               if (db.AltComponents.Count == 0)
                   QueryAltComponents(repositoryId);
           }
           return db.AltComponents;
       }

       private void QueryAltComponents(Guid repositoryId)
       {
           using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
           {


               // Same pattern as QueryAltBundles: filter by repository, materialize inside the
               // context, then append to the cached list.
               var components = dbEntities.Components.Where(comp => (comp.Repository_Id == repositoryId)).ToList(); ;

               GetRMDatabaseTables(repositoryId).AltComponents.AddRange(components);
           }
       }

        public ILookup<Guid,Guid> GetBundleComponentLookup(Guid repositoryId)
        {
            RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
            // Both lookups are built together by QueryBundleComponent, so calling either getter
            // fills both. No lock is taken here.
            if (db.Bundle2ComponentLookup == null)
                QueryBundleComponent(repositoryId);    
            return db.Bundle2ComponentLookup;
        }

        public ILookup<Guid, Guid> GetComponentBundleLookup(Guid repositoryId)
        {
            RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
            if (db.Component2BundleLookup == null)
                QueryBundleComponent(repositoryId); 
            return db.Component2BundleLookup;
        }

        /// <summary>
        /// Reads every BundleComponent row with no repository filter. The rows are narrowed to this
        /// repository in memory, using the alternate bundle and component lists.
        /// </summary>
        public void QueryBundleComponent(Guid repositoryId)
        {
            RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
            List<BundleComponent> AllBundleComponent;
            using( RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
            {
                
                AllBundleComponent = dbEntities.BundleComponent.ToList(); 
   
            }

            // ToDictionary throws ArgumentException if two cached bundles share an Id. The same
            // holds for components on the next line.
            Dictionary<Guid, Bundle> dicBundle = GetAltBundles(repositoryId).ToDictionary(bun => bun.Id, bun => bun);

            Dictionary<Guid, Component> dicComponent = GetAltComponents(repositoryId).ToDictionary(comp => comp.Id, comp => comp);
            // Keeps a bundle-component pair only when both its bundle id and its component id are
            // in the cached alternate lists. Those lists are loaded first when they are empty.
            // If either list is empty, both lookups come out empty.
            List<BundleComponent> validBC = (from bc in AllBundleComponent where dicBundle.ContainsKey(bc.Bundle_Id) && dicComponent.ContainsKey(bc.Components_Id) select bc).ToList(); 

            // Both lookups come from the same filtered pairs, so each mirrors the other. For
            // example, pairs (B1,C1) and (B1,C2) give Bundle2ComponentLookup[B1] = {C1,C2} and
            // Component2BundleLookup[C1] = {B1}.
            db.Bundle2ComponentLookup = validBC.ToLookup(bc => bc.Bundle_Id, bc => bc.Components_Id);
            db.Component2BundleLookup = validBC.ToLookup(bc => bc.Components_Id, bc => bc.Bundle_Id);


        }

       #endregion      

       #region Operating System

       public List<OperatingSystem> GetOperatingSystems(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // Queries only while the cached list is empty, so a repository with no rows here is
           // queried on every call.
           if (db.OperatingSystems.Count == 0)
               QueryOperatingSystems(repositoryId);
           return db.OperatingSystems;
       }

       public List<OperatingSystem> GetCompOperatingSystems(Guid repositoryId, Guid componentId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // A lookup's Count is its number of distinct keys, so an empty lookup is reloaded the
           // same way a null one is.
           if (db.OsLookup == null || db.OsLookup.Count == 0)
               QueryOperatingSystemsLookup(repositoryId);
           // Three outcomes: null if no lookup was stored, an empty list for an unknown component,
           // otherwise a new list copied from the lookup group.
           if (db.OsLookup == null) return null;
           if (db.OsLookup.Contains(componentId) == false) return new List<OperatingSystem>();
           return db.OsLookup[componentId].ToList();
       }

       #endregion

       #region System
       public List<System> GetSystems(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // Returns the entry's list itself after the first load.
           if (db.Systems.Count == 0)
               QuerySystems(repositoryId);
           return db.Systems;
       }

       public List<System> GetBundleSystems(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           if (db.Bundlesystems.Count == 0)
               QueryBundleSystems(repositoryId);
           return db.Bundlesystems;
       }

       public List<System> GetCompSystems(Guid repositoryId, Guid componentId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // Same reload rule as the OS lookup: reload when the lookup is null or has no keys.
           if (db.SystemLookup == null || db.SystemLookup.Count == 0)
               QueryLookupSystems(repositoryId);
           // Returns null, not an empty list, when loading left no lookup.
           if (db.SystemLookup == null) return null;
           if (db.SystemLookup.Contains(componentId) == false) return new List<System>();
           return db.SystemLookup[componentId].ToList();
       }

       public List<System> GetBundleSystems(Guid repositoryId, Guid bundleId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // Keyed by bundle id rather than component id. It is reloaded when missing or when it
           // has no keys.
           if (db.BundlesystemLookup == null || db.BundlesystemLookup.Count == 0)
               QueryBundleLookupSystems(repositoryId);
           if (db.BundlesystemLookup == null) return null;
           if (db.BundlesystemLookup.Contains(bundleId) == false) return new List<System>();
           return db.BundlesystemLookup[bundleId].ToList();
       }

       #endregion

       #region Device
       public List<Device> GetDevices(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           if (db.Devices.Count == 0)
               QueryDevices(repositoryId);
           return db.Devices;
       }

       public List<Device> GetCategoryDevicesByRepositoryId(Guid repositoryId,string CategoryCode)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           if (db.CategoryDeviceLookup == null || db.CategoryDeviceLookup.Count == 0)
               QueryLookupCategoryDevices(repositoryId);
           // Unlike the OS and system getters, this returns an empty list rather than null when no
           // lookup was stored.
           if (db.CategoryDeviceLookup == null) return new List<Device>();
           if (db.CategoryDeviceLookup.Contains(CategoryCode) == false) return new List<Device>();
           return db.CategoryDeviceLookup[CategoryCode].ToList();
       }

       public List<Device> GetComponentDevices(Guid repositoryId, Guid componentId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           if (db.DeviceLookup == null || db.DeviceLookup.Count == 0)
               QueryLookupDevices(repositoryId);
           // An empty list covers both a missing lookup and a component with no devices, so
           // callers never get null here.
           if (db.DeviceLookup == null) return new List<Device>();
           if (db.DeviceLookup.Contains(componentId) == false) return new List<Device>();
           return db.DeviceLookup[componentId].ToList();
       }
       private void QueryDevices(Guid repositoryId)
       {
 
           using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
           {


               // Keeps only devices whose component belongs to this repository. Devices with no
               // matching component row drop out of the inner join.
               var devices =
                   dbEntities.Devices.Join(dbEntities.Components, device1 => device1.Component_Id,
                                           component1 => component1.Id, (device1, component1) => new {component1 = component1, device1 = device1})
                       .Where(h => h.component1.Repository_Id == repositoryId)
                       .Select(h => h.device1).ToList(); ;

               GetRMDatabaseTables(repositoryId).Devices.AddRange(devices);
           }
       }

       private void QueryLookupDevices(Guid repositoryId)
       {
           using( RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext() )
           {
           

            // Same join as QueryDevices, grouped by Component_Id. ToLookup runs the query while
            // the context is open.
            ILookup<Guid,Device> deviceLookup = 
                 (from device1 in dbEntities.Devices
                  join component1 in dbEntities.Components
                      on device1.Component_Id equals component1.Id
                  where component1.Repository_Id == repositoryId
                  select device1).ToLookup(dev => dev.Component_Id, dev => dev);

            // Replaces any earlier lookup for the repository instead of merging with it.
            GetRMDatabaseTables(repositoryId).DeviceLookup = deviceLookup; 
           }
       }
        #endregion
       
       #region PciInfo
       public List<PciInfo> GetPciInfos(Guid repositoryId, Guid deviceId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           if (db.PciInfos.Count == 0)
               QueryPciInfoes(repositoryId);
           // The empty-id check comes after the load, so the first call loads the repository's PCI
           // data even for Guid.Empty.
           if (deviceId == Guid.Empty) return new List<PciInfo>();
           // PciInfoLookup is set alongside PciInfos in QueryPciInfoes, so after a load it is
           // non-null even when no rows were found.
           if (db.PciInfoLookup.Contains(deviceId) == false) return new List<PciInfo>();
           return db.PciInfoLookup[deviceId].ToList();
       }

       public List<PciInfo> GetPciInfos(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           if (db.PciInfos.Count == 0)
               QueryPciInfoes(repositoryId);
           return db.PciInfos;
       }

       /// <summary>
       /// Returns the space-joined ID strings built in QueryPciInfoes, one per PCI row of the
       /// device.
       /// </summary>
       public List<string> GetPciInfoString(Guid repositoryId, Guid deviceId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           if (db.PciInfos.Count == 0)
               QueryPciInfoes(repositoryId);
           if (deviceId == Guid.Empty) return new List<string>();
           if (db.PciInfoString.Contains(deviceId) == false) return new List<string>();
           return db.PciInfoString[deviceId].ToList();
       }

       private void QueryPciInfoes(Guid repositoryId)
       {
           using( RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext() )
           {


               // Not executed here. This query is composed into the PciInfoSet join below, so the
               // database sees a single query.
               var DeviceIdOfRepository = (                       dbEntities.Components.Join(dbEntities.Devices,
                                                   component1 => component1.Id,
                                                   device1 => device1.Component_Id,
                                                   (component1, device1) => new { component1 = component1, device1 = device1 })
                                                .Where(h => h.component1.Repository_Id == repositoryId)
                                                .Select(h => h.device1));


               List<PciInfo> Pcis = dbEntities.PciInfoSet.Join(DeviceIdOfRepository, pci1 => pci1.Device_Id, device1 => device1.Id, (pci1, device1) => pci1).ToList(); 


               // Joins DeviceId, VendorId, SubDeviceId and SubVendorId with single spaces. Fields
               // "a","b","c","d" give "a b c d", and a null field becomes an empty string, leaving
               // two spaces in a row.
               var  PciString = (from pci in Pcis
                                   select new { pci.Device_Id, 
                                                str = String.Join(" ", new String[] { pci.DeviceId, pci.VendorId, pci.SubDeviceId, pci.SubVendorId }) }).ToLookup(pci => pci.Device_Id, pci => pci.str);


               // The list, the row lookup and the string lookup are all built from the same Pcis,
               // so they always describe the same rows.
               GetRMDatabaseTables(repositoryId).PciInfos.AddRange(from pci in Pcis select pci);

               GetRMDatabaseTables(repositoryId).PciInfoLookup = Pcis.ToLookup(pci => pci.Device_Id, pci => pci);
               GetRMDatabaseTables(repositoryId).PciInfoString = PciString;
           }
       }
       #endregion

       #region SubComponent

       public List<SubComponent> GetSubComponents(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // Checks only the count, not HasQueriedSubComponents, so a repository with no
           // subcomponents is queried on every call of this overload.
           if (db.SubComponents.Count == 0)
               QuerySubComponents(repositoryId);
           return db.SubComponents;
       }

       public List<SubComponent> GetSubComponents(Guid repositoryId, Guid deviceId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // The flag stops a repeat query when the first load found no rows. Once set,
           // SubComponentLookup is non-null for the lookup below.
           if (!db.HasQueriedSubComponents && db.SubComponents.Count == 0)
               QuerySubComponents(repositoryId);
           if (deviceId == Guid.Empty) return new List<SubComponent>();
           if (db.SubComponentLookup.Contains(deviceId) == false) return new List<SubComponent>();
           return db.SubComponentLookup[deviceId].ToList();
       }

       private void QuerySubComponents(Guid repositoryId)
       {
           using( RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext() )
           {


            var DeviceIdOfRepository = (dbEntities.Components.Join(dbEntities.Devices,
                                                component1 => component1.Id,
                                                device1 => device1.Component_Id,
                                                (component1, device1) => new { component1 = component1, device1 = device1 })
                                        .Where(h => h.component1.Repository_Id == repositoryId)
                                        .Select(h => h.device1)); 

           // The device query is composed into this join, so the database runs one query for the
           // repository's subcomponents.
           List<SubComponent> subComponentAltDeviceId =
                  dbEntities.SubComponentSet.Join(DeviceIdOfRepository, subComp => subComp.Device_Id,
                                                  device1 => device1.Id, (subComp, device1) => subComp).ToList(); 



           GetRMDatabaseTables(repositoryId).SubComponents.AddRange(subComponentAltDeviceId); 

           var lookup = subComponentAltDeviceId.ToLookup(subComp => subComp.Device_Id, subComp => subComp); 


           GetRMDatabaseTables(repositoryId).SubComponentLookup = lookup;

           // Set last, after the list and lookup are stored, so the flag is only true once both
           // exist.
           GetRMDatabaseTables(repositoryId).HasQueriedSubComponents = true;
           }
       }
       #endregion

       #region Dependency

       public List<Dependency> GetDependencies(Guid repositoryId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // Like the subcomponent overload without a device id, this ignores
           // HasQueriedDependencies and requeries while the list is empty.
           if (db.Dependencies.Count == 0)
               QueryDependencies(repositoryId);
           return db.Dependencies;
       }

       public List<Dependency> GetDependencies(Guid repositoryId, Guid deviceId)
       {
           RMDatabaseTables db = GetRMDatabaseTables(repositoryId);
           // The flag check keeps a repository with no dependencies from being queried again on
           // each per-device call.
           if (!db.HasQueriedDependencies && db.Dependencies.Count == 0)
               QueryDependencies(repositoryId);
           if (deviceId == Guid.Empty) return new List<Dependency>();
           if (db.DependencyLookup.Contains(deviceId) == false) return new List<Dependency>();
           return db.DependencyLookup[deviceId].ToList();
       }

       private void QueryDependencies(Guid repositoryId)
       {
           using( RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext() )
           {


            var DeviceIdOfRepository = (dbEntities.Components.Join(dbEntities.Devices,
                                                           component1 => component1.Id,
                                                           device1 => device1.Component_Id,
                                                           (component1, device1) => new { component1 = component1, device1 = device1 })
                                        .Where(h => h.component1.Repository_Id == repositoryId)
                                        .Select(h => h.device1));

            // Dependencies are matched to the repository through their Device_Id and the
            // device-to-component join above.
            List<Dependency> dependencyAltDeviceId =
                   dbEntities.DependencySet.Join(DeviceIdOfRepository, dep => dep.Device_Id, device1 => device1.Id,
                                                 (dep, device1) => dep).ToList(); 


            GetRMDatabaseTables(repositoryId).Dependencies.AddRange(dependencyAltDeviceId); 

            var lookup = dependencyAltDeviceId.ToLookup(dep => dep.Device_Id, dep => dep); 


            GetRMDatabaseTables(repositoryId).DependencyLookup = lookup;
            // Set after DependencyLookup is stored, so GetDependencies with a device id can index
            // the lookup once the flag is true.
            GetRMDatabaseTables(repositoryId).HasQueriedDependencies = true;
           }
       }
       #endregion
       
       /// <summary>
       /// Created once when the type is initialized and shared by all callers. All cached data
       /// lives in this one instance.
       /// </summary>
       public static RMDatabaseCache Instance = new RMDatabaseCache();
    }
}
