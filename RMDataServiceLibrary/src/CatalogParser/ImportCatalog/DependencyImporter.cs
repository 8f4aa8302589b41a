/*
 * Copies manifest dependency entries into rows, one row per entry, each linked to a parent Id:
 * ReadDependency writes Dependency rows keyed to a device, and ReadSysDependency writes
 * SysDependency rows keyed to a system.
 */
using System;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.CatalogParser.Import;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    class DependencyImporter
    {
        private RepositoryTables repositoryTables;

        public DependencyImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        /// <summary>
        /// A null or empty array adds nothing; each entry gets a fresh Id, so repeated entries give
        /// repeated rows.
        /// </summary>
        internal void ReadDependency(Dependency[] dependency, Guid parentId)
        {
            if (!ImporterUtilities.ArrayNullOrEmpty(dependency))
            {
                foreach (Dependency dep in dependency)
                {
                    RMDatabase.Dependency d = new RMDatabase.Dependency();
                    d.ComponentId = dep.componentID;
                    d.ComponentType = dep.componentType;
                    d.Id = Guid.NewGuid();
                    // The name comes from the first Display only and stays unset when there is
                    // none.
                    if (!ImporterUtilities.ArrayNullOrEmpty(dep.Display))
                    {
                        d.Name = dep.Display[0].Value;
                    }

                    d.Version = dep.version;
                    // The parent Id, which DeviceImporter passes as the device's Id, goes into
                    // Device_Id.
                    d.Device_Id = parentId;
                    repositoryTables.Dependencies.Add(d);
                }
            }
        }

        internal void ReadSysDependency(Dependency[] dependency, Guid parentId)
        {
            if (!ImporterUtilities.ArrayNullOrEmpty(dependency))
            {
                foreach (Dependency dep in dependency)
                {                    
                    SysDependency d = new SysDependency();
                    d.ComponentId = dep.componentID;
                    d.ComponentType = dep.componentType;
                    d.Id = Guid.NewGuid();
                    if (!ImporterUtilities.ArrayNullOrEmpty(dep.Display))
                    {
                        d.Name = dep.Display[0].Value;
                    }

                    d.Version = dep.version;
                    // Same as ReadDependency, except for the row type and that the parent goes
                    // into System_Id.
                    d.System_Id = parentId;
                    repositoryTables.SysDependencies.Add(d);
                }
            }
        }
    }
}
