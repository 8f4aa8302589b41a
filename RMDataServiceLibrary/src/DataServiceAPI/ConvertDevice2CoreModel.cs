/*
 * Reads device records from the database through ReadDbDevice and maps each one to a DeviceApiData
 * holding its id, name, owning component and embedded flag. Both public methods create a new
 * reader on each call and share the one private mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.RMDatabase.Read;

namespace RMDataServiceLibrary.DataServiceAPI
{
    public class ConvertDevice2CoreModel
    {
        public static List<DeviceApiData> GetComponentDevices(Guid repositoryId, Guid componentId)
        {
            var readDbDevice = new ReadDbDevice();
            // ToList materializes the mapped sequence, so the caller gets a concrete list in the
            // order the reader returned the records.
            List<DeviceApiData> deviceApiData = (readDbDevice.ReadComponentDevices(repositoryId, componentId).Select(ConvertDb2CoreModel)).ToList();
            return deviceApiData;
        }

        public static DeviceApiData GetDevice(Guid deviceId)
        {
            var readDbDevice = new ReadDbDevice();
            // Looks up one device by its id alone, without a repository id, and maps it with the
            // same mapper as the list method.
            return ConvertDb2CoreModel(readDbDevice.ReadSingleComponent(deviceId));
        }

        /// <summary>
        /// Copies the id, name, owning component and embedded flag. A null record would throw here.
        /// </summary>
        private static DeviceApiData ConvertDb2CoreModel(DeviceCoreModel deviceCoreModel)
        {
            return new DeviceApiData
                       {
                            Id = deviceCoreModel.Id,
                            Name = deviceCoreModel.Name,
                            ComponentId = deviceCoreModel.ComponentId,
                            Embedded = deviceCoreModel.Embedded
                       };
        }

    }
}
