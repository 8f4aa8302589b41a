namespace RMDataServiceLibrary.RMDatabase.Copy
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    /// <summary>
    /// Copies devices and then their PciInfo, Dependency and SubComponent rows, each step in its
    /// own context and its own SaveChanges.
    /// </summary>
    public class DeviceCopy
    {
        #region Methods

        /// <summary>
        ///     This method copies devices from the source to the targeted inventory component.
        /// </summary>
        /// <param name="updateComponents">
        ///     Dictionary with the old component_id        as the key
        ///     and the new component_ids as the value.
        /// </param>
        public void CopyDevice(Dictionary<Guid, Guid> updateComponents)
        {
            // Declared outside the using block because the child copies below need the old-to-new
            // device map after this context is disposed.
            Dictionary<Guid, Guid> updateDevices;
            using (var entities = DatabaseSetup.CreateContext())
            {
                // Loads every device into memory and filters on the client, so the cost grows with
                // the whole Devices table, not just the matched ones.
                List<Device> entitiesDevice = entities.Devices.ToList();
                List<Device> selectedDevices =
                    entitiesDevice.Where(dev => updateComponents.ContainsKey(dev.Component_Id)).ToList();

                // Create a dictionary that maps old device IDs with new device IDs.
                updateDevices = selectedDevices.ToDictionary(dev => dev.Id, dev => Guid.NewGuid());

                foreach (var device in selectedDevices)
                {
                    // ComponentId is copied unchanged; only Component_Id is remapped to the new
                    // component.
                    var newDevice = new Device
                        {
                            Id = updateDevices[device.Id],
                            Embedded = device.Embedded,
                            ComponentId = device.ComponentId,
                            Name = device.Name,
                            Component_Id = updateComponents[device.Component_Id]
                        };

                    entities.Devices.AddObject(newDevice);
                }

                // Devices must be saved before the child rows, because those rows point at the new
                // device Ids.
                entities.SaveChanges();
            }

            // The three child copies are independent of each other; if one fails, the devices and
            // earlier copies are already saved and stay.
            this.CopyPciInfo(updateDevices);
            this.CopyDependency(updateDevices);
            this.CopySubComponent(updateDevices);
        }

        #endregion

        #region Helper methods

        /// <summary>
        ///     This method copies all the PciInfo entries with the matchings updated Device IDs.
        /// </summary>
        /// <param name="updateDevices">Dictionary that maps old Device IDs with new Device IDs.</param>
        private void CopyPciInfo(Dictionary<Guid, Guid> updateDevices)
        {
            using (var entities = DatabaseSetup.CreateContext())
            {
                List<PciInfo> device_PciInfo = entities.PciInfoSet.ToList();
                // Only rows that belong to a copied device are selected; an empty map selects
                // nothing and saves no rows.
                List<PciInfo> selectedPciInfo = device_PciInfo.Where(pci => updateDevices.ContainsKey(pci.Device_Id)).ToList();

                // Create a dictionary that maps old PciInfo IDs with new PciInfo IDs.
                Dictionary<Guid, Guid> updatePciInfo = selectedPciInfo.ToDictionary(pci => pci.Id, pci => Guid.NewGuid());

                foreach (var pci in selectedPciInfo)
                {
                    // DeviceId is a copied PCI value, while Device_Id is remapped to the new
                    // device row.
                    var newPci = new PciInfo
                        {
                            Id = updatePciInfo[pci.Id],
                            DeviceId = pci.DeviceId,
                            Device_Id = updateDevices[pci.Device_Id],
                            SubDeviceId = pci.SubDeviceId,
                            VendorId = pci.VendorId,
                            SubVendorId = pci.SubVendorId
                        };

                    entities.PciInfoSet.AddObject(newPci);
                }

                entities.SaveChanges();
            }
        }

        /// <summary>
        ///     This method copies all the Dependency entries with the matchings updated Device IDs.
        /// </summary>
        /// <param name="updateDevices">Dictionary that maps old Device IDs with new Device IDs.</param>
        private void CopyDependency(Dictionary<Guid, Guid> updateDevices)
        {
            using (var entities = DatabaseSetup.CreateContext())
            {
                List<Dependency> device_Dependency = entities.DependencySet.ToList();
                List<Dependency> selectedDependency =
                    device_Dependency.Where(dep => updateDevices.ContainsKey(dep.Device_Id)).ToList();

                // Create a dictionary that maps old Dependency IDs with new Dependency IDs.
                Dictionary<Guid, Guid> updateDependency = selectedDependency.ToDictionary(dep => dep.Id, dep => Guid.NewGuid());

                foreach (var dependency in selectedDependency)
                {
                    // ComponentId here is copied as is; it is not remapped through
                    // updateComponents.
                    var newDependency = new Dependency
                        {
                            Id = updateDependency[dependency.Id],
                            ComponentId = dependency.ComponentId,
                            ComponentType = dependency.ComponentType,
                            Device_Id = updateDevices[dependency.Device_Id],
                            Name = dependency.Name,
                            Version = dependency.Version
                        };

                    entities.DependencySet.AddObject(newDependency);
                }

                entities.SaveChanges();
            }
        }

        /// <summary>
        ///     This method copies all the SubComponent entries with the matchings updated Device IDs.
        /// </summary>
        /// <param name="updateDevices">Dictionary that maps old Device IDs with new Device IDs.</param>
        private void CopySubComponent(Dictionary<Guid, Guid> updateDevices)
        {
            using (var entities = DatabaseSetup.CreateContext())
            {
                List<SubComponent> device_SubComponent = entities.SubComponentSet.ToList();
                List<SubComponent> selectedSubComponent =
                    device_SubComponent.Where(sc => updateDevices.ContainsKey(sc.Device_Id)).ToList();

                // Create a dictionary that maps old SubComponent IDs with new SubComponent IDs.
                Dictionary<Guid, Guid> updateSubComponent = selectedSubComponent.ToDictionary(sc => sc.Id, sc => Guid.NewGuid());

                foreach (var subComponent in selectedSubComponent)
                {
                    var newSubComponent = new SubComponent
                        {
                            Id = updateSubComponent[subComponent.Id],
                            Device_Id = updateDevices[subComponent.Device_Id],
                            Name = subComponent.Name,
                            SubComponentId = subComponent.SubComponentId,
                            Version = subComponent.Version
                        };

                    entities.SubComponentSet.AddObject(newSubComponent);
                }

                entities.SaveChanges();
            }
        }

        #endregion
    }
}
