namespace RMDataServiceLibrary.RMDataStructure
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Interfaces.Applications.Objects;

    /// <summary>
    /// Class for Core Data Structure Device
    /// </summary>
    public class DeviceCoreData : IDevice
    {
        /// <summary>
        /// Name, ID and the PCI list start non-null. DeviceGuid starts as Guid.Empty.
        /// </summary>
        private string m_Name = string.Empty;
        private string m_Id = string.Empty;
        private List<string> m_lstPCIInfo = new List<string>();
        private Guid m_deviceguid;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceCoreData"/> class.
        /// </summary>
        public DeviceCoreData()
        {
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>Device Name.</value>
        public string Name
        {
            get
            {
                return this.m_Name;
            }

            set
            {
                this.m_Name = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>Device Id.</value>
        public string ID
        {
            get
            {
                return this.m_Id;
            }

            set
            {
                this.m_Id = value;
            }
        }

        /// <summary>
        /// Gets or sets the PCI info.
        /// </summary>
        /// <value>Device PCI Info.</value>
        public List<string> PCIInfo
        {
            get
            {
                return this.m_lstPCIInfo;
            }

            set
            {
                // The setter stores a copy, so later changes to the caller's list do not affect
                // this device. A null value throws from ToList.
                this.m_lstPCIInfo = value.ToList();
            }
        }

        /// <summary>
        /// Guid key of the device, separate from the string ID.
        /// </summary>
        public Guid DeviceGuid
        {
            get
            {
                return this.m_deviceguid;
            }

            set
            {
                this.m_deviceguid = value;
            }
        }
    }
}
