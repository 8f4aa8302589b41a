/*
 * Builds PciInfo rows in the in-memory RepositoryTables.PciInfos list, adding one only when no row
 * has the model's Id and otherwise reusing the stored row. CreatePCIInfoDevice calls
 * CreatePCIInfo, which leaves the shared pciInfo field on the chosen row, and then writes the
 * device id onto it.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    public class CreateDbPCIInfo
    {
        private readonly RepositoryTables repositoryTables;
        private PciInfo pciInfo;

        public CreateDbPCIInfo(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
            pciInfo = new PciInfo();
        }

        public void CreatePCIInfoDevice(RMDataStructure.PcInfoCoreModel pciInfoCoreModel, Guid deviceId)
        {
            CreatePCIInfo(pciInfoCoreModel);
            pciInfo.Device_Id = deviceId;
        }

        public Guid CreatePCIInfo(PcInfoCoreModel pciInfoCoreModel)
        {
            var pciTemp = repositoryTables.PciInfos.FirstOrDefault(pci => pci.Id == pciInfoCoreModel.Id);
            if (pciTemp != null)
            {
                pciInfo = pciTemp;
            }
            else
            {
                CreatePCIInfoAttr(pciInfoCoreModel);
                repositoryTables.PciInfos.Add(pciInfo);
            }

            return pciInfo.Id;
        }
        
		private void CreatePCIInfoAttr(PcInfoCoreModel newPciInfo)
		{
		    pciInfo.Id = newPciInfo.Id;
		    // DeviceId is the model's PCI device identifier, separate from the Device_Id link set
		    // by CreatePCIInfoDevice.
		    pciInfo.DeviceId = newPciInfo.DeviceId;
		    pciInfo.VendorId = newPciInfo.VendorId;
		    pciInfo.SubDeviceId = newPciInfo.SubDeviceId;
		    pciInfo.SubVendorId = newPciInfo.SubVendorId;
		}
    }
}
