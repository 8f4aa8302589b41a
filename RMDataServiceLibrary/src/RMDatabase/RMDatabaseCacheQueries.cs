/*
 * Loads per-repository data into the cache tables of RMDatabaseCache. Each loader opens its own
 * context from DatabaseSetup.CreateContext and runs one join query limited to components or
 * bundles whose Repository_Id is the given id. It reads the rows into memory before the context is
 * disposed and stores them in the object GetRMDatabaseTables returns for that repository. The list
 * loaders append to the lists already there, while the lookup loaders replace the whole lookup
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RMDataServiceLibrary.RMDatabase
{
    /// <summary>
    /// The loaders behind the operating system, system and category-device getters. Each one reads
    /// the rows of one repository, reached through its components or bundles, into the cached
    /// tables.
    /// </summary>
    public partial class RMDatabaseCache
    {
        private void QueryOperatingSystems(Guid repositoryId)
        {
            using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
            {
                // Distinct runs in the database query, so an operating system linked to three
                // components of the repository gives one entry, not three.
                var operatingSystems = (from cos in dbEntities.ComponentOperatingSystem
                                        join component1 in dbEntities.Components on cos.Component_Id equals component1.Id
                                        join os in dbEntities.OperatingSystems on cos.OperatingSystems_Id equals os.Id
                                        where component1.Repository_Id == repositoryId
                                        select os).Distinct().ToList();

                // AddRange appends, so Distinct holds only within this call; rows already in the
                // list are not compared.
                GetRMDatabaseTables(repositoryId).OperatingSystems.AddRange(operatingSystems);
            }
        }

        /// <summary>
        /// No Distinct is applied here: each link row adds its operating system under its
        /// component. A component with no link has no key, and the lookup indexer gives it an empty
        /// sequence.
        /// </summary>
        private void QueryOperatingSystemsLookup(Guid repositoryId)
        {
            using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
            {
                // Keyed by component id.
                var osLookup = (from cos in dbEntities.ComponentOperatingSystem
                                join component1 in dbEntities.Components on cos.Component_Id equals component1.Id
                                join os in dbEntities.OperatingSystems on cos.OperatingSystems_Id equals os.Id
                                where component1.Repository_Id == repositoryId
                                select new { cos.Component_Id, os }).ToList().ToLookup(h => h.Component_Id, h => h.os);

                // The lookup is assigned whole, so loading again replaces the earlier one rather
                // than adding to it.
                GetRMDatabaseTables(repositoryId).OsLookup = osLookup;
            }
        }

        private void QuerySystems(Guid repositoryId)
        {
            using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
            {
                // Component links feed Systems, while systems linked through bundles go to the
                // separate Bundlesystems list.
                var systems = (from cs in dbEntities.ComponentSystem
                               join component1 in dbEntities.Components on cs.Component_Id equals component1.Id
                               join sys in dbEntities.Systems on cs.Systems_Id equals sys.Id
                               where component1.Repository_Id == repositoryId
                               select sys).Distinct().ToList();

                GetRMDatabaseTables(repositoryId).Systems.AddRange(systems);
            }
        }

        private void QueryBundleSystems(Guid repositoryId)
        {
            using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
            {
                // This works like QuerySystems but goes through BundleSystem and the bundle's
                // Repository_Id, so a system reached only by a bundle appears here and not in
                // Systems.
                var systems = (from bs in dbEntities.BundleSystem
                               join bundle1 in dbEntities.Bundles on bs.Bundle_Id equals bundle1.Id
                               join sys in dbEntities.Systems on bs.System_Id equals sys.Id
                               where bundle1.Repository_Id == repositoryId
                               select sys).Distinct().ToList();

                GetRMDatabaseTables(repositoryId).Bundlesystems.AddRange(systems);
            }
        }

        private void QueryLookupSystems(Guid repositoryId)
        {
            using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
            {
                // Keyed by component id.
                var systemLookup = (from cs in dbEntities.ComponentSystem
                                    join component1 in dbEntities.Components on cs.Component_Id equals component1.Id
                                    join sys in dbEntities.Systems on cs.Systems_Id equals sys.Id
                                    where component1.Repository_Id == repositoryId
                                    select new { cs.Component_Id, sys }).ToList().ToLookup(h => h.Component_Id, h => h.sys);

                GetRMDatabaseTables(repositoryId).SystemLookup = systemLookup;
            }
        }

        private void QueryBundleLookupSystems(Guid repositoryId)
        {
            using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
            {
                // Keyed by bundle id.
                var systemLookup = (from bs in dbEntities.BundleSystem
                                    join bundle1 in dbEntities.Bundles on bs.Bundle_Id equals bundle1.Id
                                    join sys in dbEntities.Systems on bs.System_Id equals sys.Id
                                    where bundle1.Repository_Id == repositoryId
                                    select new { bs.Bundle_Id, sys }).ToList().ToLookup(h => h.Bundle_Id, h => h.sys);

                GetRMDatabaseTables(repositoryId).BundlesystemLookup = systemLookup;
            }
        }

        private void QueryLookupCategoryDevices(Guid repositoryId)
        {
            using (RM15DatabaseEntities dbEntities = DatabaseSetup.CreateContext())
            {
                // Keyed by the code of the category of the device's component, e.g. "NI".
                var categoryDeviceLookup = (from device1 in dbEntities.Devices
                                            join component1 in dbEntities.Components on device1.Component_Id equals component1.Id
                                            join category1 in dbEntities.Categories on component1.Category_Id equals category1.Id
                                            where component1.Repository_Id == repositoryId
                                            select new { category1.Code, device1 }).ToList().ToLookup(h => h.Code, h => h.device1);

                GetRMDatabaseTables(repositoryId).CategoryDeviceLookup = categoryDeviceLookup;
            }
        }
    }
}
