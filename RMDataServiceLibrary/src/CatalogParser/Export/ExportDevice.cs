/*
 * Builds the supported-devices section for a software component. InputDevice maps each device and
 * puts all the results into one ManifestSoftwareComponentSupportedDevices entry. For each device,
 * its PCI info, sub-components and dependencies are looked up by ID in the repository given to the
 * constructor. They are then converted through ExportPciInfo, ExportSubComponent and
 * ExportDependency.
 */
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public class ExportDevice
    {
        /// <summary>
        /// Used for every child lookup. It should be the repository the devices came from, or the
        /// ID lookups find nothing.
        /// </summary>
        private RepositoryCoreModel repositoryCoreModel;
        public ExportDevice(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        public ManifestSoftwareComponentSupportedDevices[] InputDevice(List<DeviceCoreModel> deviceCoreModels)
        {
            List<ManifestSoftwareComponentSupportedDevicesDevice> manifestCompSupDevs = new List<ManifestSoftwareComponentSupportedDevicesDevice>();
            foreach (var deviceCoreModel in deviceCoreModels)
            {
                manifestCompSupDevs.Add(MapCoreModel2Device(deviceCoreModel));
            }
            var manifestSoftwareComponentSupportedDevice = new ManifestSoftwareComponentSupportedDevices
            {
                Device = manifestCompSupDevs.ToArray()
            };

            // Always a one-element array, however many devices were passed in.
            return new[] { manifestSoftwareComponentSupportedDevice };
        }

        private ManifestSoftwareComponentSupportedDevicesDevice MapCoreModel2Device(DeviceCoreModel deviceCoreModel)
        {
            ManifestSoftwareComponentSupportedDevicesDevice manifestSoftwareComponentSupportedDevicesDevice =
                new ManifestSoftwareComponentSupportedDevicesDevice
            {
                componentID = deviceCoreModel.ComponentId,
                embedded = deviceCoreModel.Embedded ? "1" : "0",
                Display = ExporterUtilities.SetDisplay(deviceCoreModel.Name)
            };

            // Each child section is filled only when the device lists IDs for it. When the listed
            // IDs match nothing, the dependency step still assigns an empty array.
            if (deviceCoreModel.PcInfoId.Count > 0)
            {
                // PcInfos is a dictionary. Its values are filtered on their Id property, not on
                // the dictionary key.
                var mappingCoreModels = repositoryCoreModel.PcInfos.Values.Where(pci => deviceCoreModel.PcInfoId.Contains(pci.Id)).ToList();
                var exportPciInfo = new ExportPciInfo();
                var manifestPciInfo = exportPciInfo.InputPciInfo(mappingCoreModels);
                manifestSoftwareComponentSupportedDevicesDevice.PCIInfo = manifestPciInfo;
            }

            if (deviceCoreModel.SubComponentIds.Count > 0)
            {
                var mappingCoreModels = repositoryCoreModel.SubComponentSet.Where(subComp => deviceCoreModel.SubComponentIds.Contains(subComp.Id)).ToList();
                var exportSubComponent = new ExportSubComponent();
                var manifestSubComponent = exportSubComponent.InputSubComponent(mappingCoreModels);
                manifestSoftwareComponentSupportedDevicesDevice.SubComponent = manifestSubComponent;
            }

            if (deviceCoreModel.DependencyIds.Count > 0)
            {
                var mappingCoreModels = repositoryCoreModel.DependencySet.Where(dep => deviceCoreModel.DependencyIds.Contains(dep.Id)).ToList();
                var exportDependency = new ExportDependency();
                var manifestDependency = exportDependency.InputDependencies(mappingCoreModels);
                manifestSoftwareComponentSupportedDevicesDevice.Dependency = manifestDependency;
            }

            return manifestSoftwareComponentSupportedDevicesDevice;
        }
    }
}
