/*
 * Adds one SubComponent row per manifest sub-component, linked to its device through Device_Id.
 */
using System;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.CatalogParser.Import;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    class SubComponentImporter
    {
        private RepositoryTables repositoryTables;

        public SubComponentImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        internal void ReadSubComponent(ManifestSoftwareComponentSupportedDevicesDeviceSubComponent[] subComponent, Guid deviceId)
        {
            // A null or empty array adds nothing; each entry gets a fresh Id, so duplicates in the
            // manifest become duplicate rows.
            if (subComponent != null && subComponent.Length > 0)
            {                
                foreach ( ManifestSoftwareComponentSupportedDevicesDeviceSubComponent sub in subComponent)
                {
                    RMDatabase.SubComponent s = new RMDatabase.SubComponent();
                    s.Id = Guid.NewGuid();
                    s.SubComponentId = sub.subComponentID;
                    // The name comes from the first Display only and stays unset without one.
                    if (!ImporterUtilities.ArrayNullOrEmpty(sub.Display))
                    {
                        s.Name = sub.Display[0].Value;
                    }
                    s.Version = sub.version;
                    s.Device_Id = deviceId;
                    repositoryTables.SubComponentSet.Add(s);
                }
            }
        }

      

    
    }
}
