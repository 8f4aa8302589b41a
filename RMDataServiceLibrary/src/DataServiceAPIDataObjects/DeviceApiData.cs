using System;

namespace RMDataServiceLibrary.DataServiceAPIDataObjects
{
    /// <summary>
    /// A device a component supports; ComponentId is the device's component id string.
    /// </summary>
    public class DeviceApiData
    {
        public Guid Id { get; set; }
        public String Name { get; set; }
        public String ComponentId { get; set; }
        public bool Embedded { get; set; }
    }
}
