/*
 * Builds device records for a software component from the manifest's supported device list and
 * adds them to the shared repository model. For each device it also imports PCI info, dependencies
 * and sub-components through their importers, and keeps the returned ids on the device.
 */
using System;
using System.Collections.Generic;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    public class ImportDevice
    {
        private readonly RepositoryCoreModel repositoryCoreModel;
        public ImportDevice(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }
        /// <summary>
        /// Reads only the Device list of the first SupportedDevices entry. Devices are never
        /// matched against existing ones: each gets a new Guid and is appended to Devices, and the
        /// ids are returned in input order.
        /// </summary>
        internal List<Guid> ReadDevices(ManifestSoftwareComponentSupportedDevices[] supportedDevices)
        {
            var deviceIds = new List<Guid>();
            if (!ImporterUtilities.ArrayNullOrEmpty(supportedDevices))
            {
                foreach (var manifestDevice in supportedDevices[0].Device)
                {
                    var deviceCoreModel = new DeviceCoreModel();
                    deviceCoreModel.ComponentId = manifestDevice.componentID;
                    deviceCoreModel.Id = Guid.NewGuid();
                    // Only the exact string "1" marks a device as embedded; anything else,
                    // including null, gives false.
                    deviceCoreModel.Embedded = manifestDevice.embedded == "1";
                    if (manifestDevice.Display !=null && manifestDevice.Display.Length>0)
                    {
                        deviceCoreModel.Name = manifestDevice.Display[0].Value;
                    }

                    if (!ImporterUtilities.ArrayNullOrEmpty(manifestDevice.PCIInfo))
                    {
                        var importPciInfo = new ImportPciInfo(repositoryCoreModel);
                        deviceCoreModel.PcInfoId = new HashSet<Guid>(importPciInfo.ReadPciInfo(manifestDevice.PCIInfo)); 
                    }

                    if (!ImporterUtilities.ArrayNullOrEmpty(manifestDevice.Dependency))
                    {
                        //Device.Dependency doesn't conform to spec but sofware location.
                        //Temporarly dump dependencies of devices to software dependency table
                        //but in the future we should consider a different implementation
                        //as a seperate table
                        var importDependency = new ImportDependency(repositoryCoreModel);
                        deviceCoreModel.DependencyIds = new HashSet<Guid>(importDependency.ReadDependency(manifestDevice.Dependency));      
                    }
                   
                    if (!ImporterUtilities.ArrayNullOrEmpty(manifestDevice.SubComponent))
                    {
                        var importSubComponent = new ImportSubComponent(repositoryCoreModel);
                        deviceCoreModel.SubComponentIds = new HashSet<Guid>(importSubComponent.ReadSubComponent(manifestDevice.SubComponent));
                    }

                    // Added after its child ids are set, so the stored device already points to
                    // its PCI info, dependency and sub-component records.
                    repositoryCoreModel.Devices.Add(deviceCoreModel);
                    deviceIds.Add(deviceCoreModel.Id);
                }
            }
            return deviceIds;
        }


      

    }
}
