/*
 * Turns a device's PCIInfo elements into PcInfoCoreModel entries stored in the shared repository's
 * PcInfos under a fresh Guid, and returns those Ids in input order.
 */
using System;
using System.Collections.Generic;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    public class ImportPciInfo
    {
        private readonly RepositoryCoreModel repositoryCoreModel;

        public ImportPciInfo(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        //Returns PciInfoCore Ids list
        internal List<Guid> ReadPciInfo(ManifestSoftwareComponentSupportedDevicesDevicePCIInfo[] pciInfo)
        {
            var pciInfoIds = new List<Guid>(); //Do not need to use Hashset as Manifest has unique entries
            // Null or empty input returns an empty list and leaves the repository unchanged.
            if (pciInfo != null && pciInfo.Length > 0)
            {
                foreach (var info in pciInfo)
                {
                    var pcInfoCore = new PcInfoCoreModel();
                    pcInfoCore.DeviceId = info.deviceID;
                    pcInfoCore.SubDeviceId = info.subDeviceID;
                    pcInfoCore.VendorId = info.vendorID;
                    pcInfoCore.SubVendorId = info.subVendorID;
                    // The Id is set before the Add call because it is the key the entry is stored
                    // under.
                    pcInfoCore.Id = Guid.NewGuid();
                    // No lookup is done, so even an entry equal to an earlier one is stored again
                    // under its own new Guid.
                    repositoryCoreModel.PcInfos.Add(pcInfoCore.Id, pcInfoCore);
                    pciInfoIds.Add(pcInfoCore.Id);
                }
            }
            return pciInfoIds;
        }
    }
}
