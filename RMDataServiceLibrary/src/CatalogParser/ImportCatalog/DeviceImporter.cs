/*
 * Turns the devices listed in a software component's manifest into Device rows tied to the
 * component. For each device it passes the new device Id to the PCI info, sub-component and
 * dependency importers, so their rows point at that device.
 */
using System;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.CatalogParser.Import;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    class DeviceImporter
    {
        private RepositoryTables repositoryTables;

        public DeviceImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        internal void ReadDevices(ManifestSoftwareComponentSupportedDevices[] supportedDevices, Guid componentId)
        {
            if (!ImporterUtilities.ArrayNullOrEmpty(supportedDevices))
            {
                
                // Only the Device array of the first SupportedDevices entry is read.
                foreach (ManifestSoftwareComponentSupportedDevicesDevice device in supportedDevices[0].Device)
                {
                    RMDatabase.Device d = new RMDatabase.Device();
                    d.ComponentId = device.componentID;
                    d.Id = Guid.NewGuid();
                    // Only the exact string 1 sets Embedded; any other value, null included, gives
                    // false.
                    d.Embedded = device.embedded == "1";
                    if (device.Display != null && device.Display.Length > 0)
                    {
                        d.Name = device.Display[0].Value;
                    }
                    d.Component_Id = componentId;
                    
                    // The child importers run before the device row is added, which works because
                    // they only need d.Id, which is already set above.
                    if (!ImporterUtilities.ArrayNullOrEmpty(device.PCIInfo)) 
                    {
                        PCIInfoImporter pciInfoImporter = new PCIInfoImporter(repositoryTables);
                        pciInfoImporter.ReadPciInfo(device.PCIInfo, d.Id);
                    }
                    
                    if (!ImporterUtilities.ArrayNullOrEmpty(device.SubComponent))
                    {
                        SubComponentImporter subcomponentImporter = new SubComponentImporter(repositoryTables);
                        subcomponentImporter.ReadSubComponent(device.SubComponent, d.Id);
                    }

                    if (!ImporterUtilities.ArrayNullOrEmpty(device.Dependency))
                    {
                        DependencyImporter dependencyImporter = new DependencyImporter(repositoryTables);
                        dependencyImporter.ReadDependency(device.Dependency, d.Id);
                    }
                    repositoryTables.Devices.Add(d);
                }
            }
        }
        

        

    }
}
