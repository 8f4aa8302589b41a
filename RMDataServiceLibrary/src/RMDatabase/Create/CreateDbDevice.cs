/*
 * Builds the table row for one device from the core model and links it to its PCI info,
 * dependencies and subcomponents. CreateDevice reuses a row with the same Id or fills the blank
 * device field, then passes device.Id to a fresh creator for each related item. CreateDeviceComp
 * also stamps the owning component's Id on the row.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    public class CreateDbDevice
    {
        private readonly RepositoryCoreModel repositoryCoreModel;
        private readonly RepositoryTables repositoryTables;
        /// <summary>
        /// Holds the one device this instance works on; every related row is keyed on its Id.
        /// </summary>
        private Device device;

        public CreateDbDevice(RepositoryTables repositoryTables, RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
            this.repositoryTables = repositoryTables;
            device = new Device();
        }

        public void CreateDeviceComp(DeviceCoreModel deviceCoreModel, Guid componentId) 
        {
            CreateDevice(deviceCoreModel);
            // Set after CreateDevice so it also lands on a reused device, replacing whatever
            // component Id it had.
            device.Component_Id = componentId;
        }

        public void CreateDevice(DeviceCoreModel deviceCoreModel)
        {
            // Need to check and make sure that the device does not already exist in the list of devices since there can only be one occurance of the device
            Device sameDevice = repositoryTables.Devices.FirstOrDefault(dev => dev.Id == deviceCoreModel.Id);
            // When a match exists, attributes are not copied again, but the related items below
            // are still created against its Id.
            if (sameDevice != null)
            {
                device = sameDevice;
            }
            else
            {
                CreateDeviceAttr(deviceCoreModel);

                // Add the device for saving
                repositoryTables.Devices.Add(device);
            }

            IteratePCIInfo(deviceCoreModel.PcInfoId);
            IterateDependicies(deviceCoreModel.DependencyIds);
            IterateSubComponents(deviceCoreModel.SubComponentIds);
        }

        private void IterateSubComponents(HashSet<Guid> subComponentIds)
        {
            var subComponents = repositoryCoreModel.SubComponentSet.Where(sc => subComponentIds.Contains(sc.Id)).ToList();
            foreach (var subComponent in subComponents)
            {
                var createDbSubComponent = new CreateDbSubComponent(repositoryTables);
                createDbSubComponent.CreateSubComponentDevice(subComponent, device.Id);
            }
        }

        private void IterateDependicies(HashSet<Guid> dependicyIds)
        {
            var dependicies = repositoryCoreModel.DependencySet.Where(d => dependicyIds.Contains(d.Id)).ToList();
            foreach (var dependency in dependicies)
            {
                var createDbDependency = new CreateDbDependency(repositoryTables);
                createDbDependency.CreateDependencyDevice(dependency, device.Id);
            }

        }

        private void IteratePCIInfo(HashSet<Guid> pcInfoIds)
        {
            // Unlike the other loops, which filter a core-model list and skip unknown ids, this
            // indexes PcInfos directly with every id in the set.
            foreach (Guid guid in pcInfoIds)
            {
                var createDbPCIInfo = new CreateDbPCIInfo(repositoryTables);
                createDbPCIInfo.CreatePCIInfoDevice(repositoryCoreModel.PcInfos[guid], device.Id);
            }
        }

        /// <summary>
        /// Public, and writes into whichever device the instance currently holds, so calling it
        /// after CreateDevice overwrites that row's fields.
        /// </summary>
        public void CreateDeviceAttr(DeviceCoreModel deviceCoreModel)
        {
            device.Embedded = deviceCoreModel.Embedded;
            device.Id = deviceCoreModel.Id;
            device.ComponentId = deviceCoreModel.ComponentId; // Virtual Device CompId
            device.Name = deviceCoreModel.Name;
            
        }

    }
}
