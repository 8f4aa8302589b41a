/*
 * Turns PCI core models into the PCI info entries of an exported supported device. InputPciInfo
 * maps each model, in list order, through MapCoreModel2PciInfo and returns a plain array with no
 * wrapper object, so an empty list gives an empty array.
 */
using System.Collections.Generic;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Export
{
     internal class ExportPciInfo
     {
         public ManifestSoftwareComponentSupportedDevicesDevicePCIInfo[] InputPciInfo(List<PcInfoCoreModel> pciInfos)
         {
             List<ManifestSoftwareComponentSupportedDevicesDevicePCIInfo> pciList = 
                 new List<ManifestSoftwareComponentSupportedDevicesDevicePCIInfo>();
             foreach (var pciInfo in pciInfos)
             {
                 pciList.Add(MapCoreModel2PciInfo(pciInfo));
             }
             return pciList.ToArray();
         }

         /// <summary>
         /// Copies the vendor, device, sub-vendor and sub-device IDs one to one, without conversion
         /// or checks.
         /// </summary>
         private ManifestSoftwareComponentSupportedDevicesDevicePCIInfo MapCoreModel2PciInfo(PcInfoCoreModel pcInfoCoreModel)
         {
             ManifestSoftwareComponentSupportedDevicesDevicePCIInfo pciInfo =
                 new ManifestSoftwareComponentSupportedDevicesDevicePCIInfo()
                     {
                         deviceID = pcInfoCoreModel.DeviceId,
                         subDeviceID = pcInfoCoreModel.SubDeviceId,
                         subVendorID = pcInfoCoreModel.SubVendorId,
                         vendorID = pcInfoCoreModel.VendorId
                     };

             return pciInfo;
         }
     }
}
