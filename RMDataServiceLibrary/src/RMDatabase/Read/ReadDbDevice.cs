/*
 * Reads device records for a repository and maps them to DeviceCoreData or DeviceCoreModel
 * objects. Most methods read from the shared RMDatabaseCache singleton, while ReadDevices and
 * ReadReleaseDevicesByRepositoryId query a database context that is created per call and disposed
 * before returning. Cache-backed model reads go through MapCoreModel2Device, which attaches PCI
 * info ids from the same cache and adds sub-component and dependency ids only when exporting. The
 * class keeps no state of its own, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
namespace RMDataServiceLibrary.RMDatabase.Read
{
    public class ReadDbDevice
    {
        #region   Implemented Methods 

        /// <summary>
        /// Read the all the Devices of Repository.
        /// </summary>
        /// <param name="repositoryId">The Repository Id</param>
        /// <returns>List<DeviceCoreData></returns>
        public List<DeviceCoreData> ReadAllDevicesOfRepository(Guid repositoryId)
#region NewCacheCode 30-sep
        {
            List<DeviceCoreData> deviceCore;
            var rmDatabaseCacheObj = RMDatabaseCache.Instance;

            var devicesList = rmDatabaseCacheObj.GetDevices(repositoryId);
            // Each cached device becomes a DeviceCoreData with its name, ComponentId as ID and
            // Component_Id as DeviceGuid. Distinct then uses DeviceCoreData's own equality, so a
            // duplicate is dropped only where that type's Equals matches the new instances.
            deviceCore =
                devicesList.Select(
                    dev =>
                    new DeviceCoreData {Name = dev.Name, ID = dev.ComponentId, DeviceGuid = dev.Component_Id})
                    .Distinct()
                    .ToList();
            return deviceCore;
        }
        #endregion

        /// <summary>
        /// Get the all the devices of given category.
        /// </summary>
        /// <param name="repositoryId">The Repository id.</param>
        /// <param name="CategoryCode">The Category Code.</param>
        /// <returns>List<DeviceCoreData></returns>
        public List<DeviceCoreData> ReadDevicesOfRepositoryByCategoryCode(Guid repositoryId, string CategoryCode)
        {
            List<DeviceCoreData> deviceCore;
            var rmDatabaseCacheObj = RMDatabaseCache.Instance;

            // The projection matches ReadAllDevicesOfRepository, but the cache first narrows the
            // devices to the given category code; an empty cache result gives an empty list.
            var devicesList = rmDatabaseCacheObj.GetCategoryDevicesByRepositoryId(repositoryId, CategoryCode);


            deviceCore =
                devicesList.Select(
                    dev =>
                    new DeviceCoreData { Name = dev.Name, ID = dev.ComponentId, DeviceGuid = dev.Component_Id })
                    .Distinct()
                    .ToList();

            return deviceCore;
        }


        /// <summary>
        /// Get the all the devies of given repository.
        /// </summary>
        /// <param name="repositoryId">The Repository Id.</param>
        /// <returns>List<DeviceCoreModel></returns>
        public List<DeviceCoreModel> ReadAllDevices(Guid repositoryId, bool isExporting = false)
        #region NewCacheCode 30-sep
        {
            var rmDatabaseCacheObj = RMDatabaseCache.Instance;
            var devicesList = rmDatabaseCacheObj.GetDevices(repositoryId);
            // isExporting is passed through so the mapper also fills sub-component and dependency
            // ids; with the default false only PCI info ids are added.
            var devicesListResult = devicesList.Select(dev => MapCoreModel2Device(dev, repositoryId, isExporting)).Distinct().ToList();
            return devicesListResult;
        }
        #endregion

        public DeviceCoreModel ReadSingleComponent(Guid deviceId)
        {
            // Guid.Empty as the repository id makes ReadDevices match any repository, so the
            // device is found by its id alone; FirstOrDefault returns null when no device has that
            // id.
            var deviceProperties = ReadDevices(Guid.Empty, deviceId).FirstOrDefault();
            return deviceProperties;
        }

        /// <summary>
        /// Guid.Empty in either argument acts as a wildcard: the filter then compares that column
        /// with itself, which is true for every row. With both arguments Empty, it returns every
        /// device that is joined to a component.
        /// </summary>
        private static List<DeviceCoreModel> ReadDevices(Guid repositoryId, Guid deviceId)
        {
            var deviceProperties = new List<DeviceCoreModel>();
            using (var entityObject = DatabaseSetup.CreateContext())
            {
                var devices = entityObject.Devices;
                var components = entityObject.Components;

                var joinDeviceWithComponents = from device1 in devices
                                               join component in components on device1.Component_Id equals component.Id
                                               select new { device1, component };

                var outputJoin = joinDeviceWithComponents.Where(h => h.component.Repository_Id == (repositoryId == Guid.Empty ? h.component.Repository_Id : repositoryId) && h.device1.Id == (deviceId == Guid.Empty ? h.device1.Id : deviceId));
                // ToList runs the query while the context is still open, so the later Distinct and
                // projection work on entities that are already loaded.
                var outputList = outputJoin.Select(h => h.device1).ToList();

                // A null Embedded value is read as false.
                deviceProperties = outputList.Distinct().Select(device1 => new DeviceCoreModel { ComponentId = device1.ComponentId, Embedded = device1.Embedded ?? false, Id = device1.Id, Name = device1.Name }).ToList();
            }

            return deviceProperties;
        }

        /// <summary>
        /// Get the all the devices of a Component.
        /// </summary>
        /// <param name="componentId">The Component Id.</param>
        /// <returns>List<DeviceCoreModel></returns>
        public List<DeviceCoreModel> ReadComponentDevices(Guid repositoryId, Guid componentId)
        #region NewCacheCode 30-sep
        {
            var rmDatabaseCacheObj = RMDatabaseCache.Instance;
            var devicesList = rmDatabaseCacheObj.GetComponentDevices(repositoryId, componentId);
                // No isExporting is passed, so the mapper uses its default of false and attaches
                // only PCI info ids; unlike ReadAllDevices, no Distinct is applied.
                var devicesListResult = devicesList.Select(dev => MapCoreModel2Device(dev, repositoryId)).ToList();

            return devicesListResult;
        }
        #endregion

        /// <summary>
        /// Copies the basic device fields, then asks the cache for related records of the device.
        /// Each collection is set only when the cache returns at least one item; otherwise the
        /// property keeps the value DeviceCoreModel starts with.
        /// </summary>
        private DeviceCoreModel MapCoreModel2Device(Device device, Guid repositoryId, bool isExporting = false)
        {
            var rmDatabaseCacheObj = RMDatabaseCache.Instance;
            var deviceCoreModel = new DeviceCoreModel
                                      {
                                          ComponentId = device.ComponentId,
                                          Embedded =
                                              device.Embedded ?? false,
                                          Id = device.Id,
                                          Name = device.Name
                                      };

            if (rmDatabaseCacheObj.GetPciInfos(repositoryId, device.Id).Count > 0)
            {
                deviceCoreModel.PcInfoId = new HashSet<Guid>(rmDatabaseCacheObj.GetPciInfos(repositoryId, device.Id).Select(pci => pci.Id));
            }
            // isExporting is checked first, so the sub-component and dependency lookups are
            // skipped for ordinary reads.
            if (isExporting && rmDatabaseCacheObj.GetSubComponents(repositoryId, device.Id).Count > 0)
            {
                deviceCoreModel.SubComponentIds = new HashSet<Guid>(rmDatabaseCacheObj.GetSubComponents(repositoryId, device.Id).Select(subcomp => subcomp.Id));
            }
            if (isExporting && rmDatabaseCacheObj.GetDependencies(repositoryId, device.Id).Count > 0)
            {
                deviceCoreModel.DependencyIds = new HashSet<Guid>(rmDatabaseCacheObj.GetDependencies(repositoryId, device.Id)
                    .Select(dep => dep.Id));
            }

            return deviceCoreModel;
        }

        /// <summary>
        /// Gets ComponentId and ReleaseId lookup of all Devices in Repository
        /// </summary>
        /// <param name="guidRepository"></param>
        /// <returns></returns>
        public ILookup<string, string> ReadReleaseDevicesByRepositoryId(Guid guidRepository)
        {
            ILookup<string, string> releaseLookup;
            using (var entityObject = DatabaseSetup.CreateContext())
            {
                var componentSet = entityObject.Components;
                var deviceSet = entityObject.Devices;

                var joinedValues = from comps in componentSet
                                   join devs in deviceSet on comps.Id equals devs.Component_Id
                                   select new { comps, devs };

                var filteredValues = joinedValues.Where(h => h.comps.Repository_Id == guidRepository);
                var reqReleaseAndComponentValues = filteredValues.Select(h => new { h.devs.ComponentId, h.comps.ReleaseId });

                // A component id can appear on several joined rows, so the lookup maps each
                // ComponentId to all of its ReleaseId values, and a key with no rows yields an
                // empty sequence. The lookup is built inside the using block so the query runs
                // before the context is disposed.
                releaseLookup = reqReleaseAndComponentValues.ToLookup(rd => rd.ComponentId, rd => rd.ReleaseId);
            }

            return releaseLookup;
        }
        #endregion Implemented Methods
    }
}
