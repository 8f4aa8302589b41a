/*
 * Writes a device's PCIInfo elements as PciInfo rows into RepositoryTables.PciInfos, each with a
 * fresh Guid and linked to the owning device through Device_Id.
 */
using System;
using RMDataServiceLibrary.CatalogParser.Import;
using RMDataServiceLibrary.RMDatabase;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    class PCIInfoImporter
    {
        private readonly RepositoryTables repositoryTables;

        public PCIInfoImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }
        internal void ReadPciInfo(ManifestSoftwareComponentSupportedDevicesDevicePCIInfo[]
               pciInfo, Guid deviceId)
        {
            // Null or empty input adds nothing.
            if (ImporterUtilities.ArrayNullOrEmpty(pciInfo)) return;
            foreach (var info in pciInfo)
            {
                var pcInfoCore = new PciInfo();
                pcInfoCore.DeviceId = info.deviceID;
                pcInfoCore.Id = Guid.NewGuid();
                pcInfoCore.SubDeviceId = info.subDeviceID;
                pcInfoCore.SubVendorId = info.subVendorID;
                pcInfoCore.VendorId = info.vendorID;
                // DeviceId holds the manifest's PCI device id, while Device_Id is the parent
                // device's Guid passed in by the caller.
                pcInfoCore.Device_Id = deviceId;
                repositoryTables.PciInfos.Add(pcInfoCore);
            }
        }
    }
}
