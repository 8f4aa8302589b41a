namespace RepositoryController.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    using Interfaces.Applications.Objects;

    using RMDataServiceLibrary.DataServiceAPI;
    using RMDataServiceLibrary.DataServiceAPIDataObjects;
    using RMDataServiceLibrary.RMDatabase;

    using Utilities.BRIVOVO;

    /// <summary>
    /// This implementation of IDevice is the data structure that servers two purposes:
    /// 1) Expose internal DataRow to remain backwards compatible
    ///     - This is accomplished by implicitly casting a device object to a DataRow (from
    ///     PhasedCatalogGenerator project)
    /// 2) Used internally as the means of extracting Device information from a RM Update
    /// </summary>
    internal class Device : DataRowWrapper, IDevice
    {
        /// <summary>
        /// No null check, so converting a null Device throws.
        /// </summary>
        public static implicit operator DataRow(Device device)
        {
            return device.GetDataRow();
        }

        /// <summary>
        /// Compares this Device against given System.Object instance
        /// </summary>
        /// <param name="obj">the object to check for equality</param>
        /// <returns>value indicating if the two objects are equal</returns>
        public override bool Equals(object obj)
        {
            // Non-Device objects, including null, are never equal.
            if ((Device)null != obj as Device)
            {
                Device otherDev = obj as Device;
                return CompareDeviceGenIDs(this, otherDev);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Devices are equal when their ID strings match. ID is ComponentId for service data and
        /// DeviceGenID for legacy rows.
        /// </summary>
        private static bool CompareDeviceGenIDs(Device deviceOne, Device deviceTwo)
        {
            if (!deviceOne.ID.Equals(deviceTwo.ID))
            {
                return false;
            }

            return true;
        }

        private static bool CompareDeviceGenIDs(DataRow drOne, DataRow drTwo)
        {
            if (!drOne["DeviceGenID"].ToString().Equals(drTwo["DeviceGenID"].ToString()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether or not two Device objects are considered equal
        /// </summary>
        /// <param name="a">first Device object to check</param>
        /// <param name="b">second Device object to check</param>
        /// <returns>value indicating whether or not the specified objects are equal</returns>
        public static bool operator ==(Device a, Device b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // Casting to object avoids recursing into this operator.
            if (((object)a == null) || (object)b == null)
            {
                return false;
            }

            return a.Equals(b);
        }

        /// <summary>
        /// Determines whether or not two Device objects are considered unequal
        /// </summary>
        /// <param name="a">first Device object to check</param>
        /// <param name="b">second Device object to check</param>
        /// <returns>value indicating whether or not the specified objects are not equal</returns>
        public static bool operator !=(Device a, Device b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Gets the hash code for this Device object
        /// </summary>
        /// <returns>this object's hash code</returns>
        public override int GetHashCode()
        {
            // Consistent with Equals, which also compares ID only.
            return this.ID.GetHashCode();
        }
        /// <summary>
        /// Gets the component ID associated with Device
        /// </summary>
        public string ComponentID
        {
            get
            {
                if (this.deviceApiData != null)
                {
                    return this.deviceApiData.ComponentId;
                }
                else
                {
                    return this.GetDataRowProperty("ComponentId");
                }
            }
        }

        /// <summary>
        /// Gets Device name
        /// </summary>
        public string Name
        {
            get
            {
                if (this.deviceApiData != null)
                {
                    return this.deviceApiData.Name;
                }
                else
                {
                    return this.GetDataRowProperty("DeviceName");
                }
            }
        }

        /// <summary>
        /// Gets the device PCI information
        /// </summary>
        public List<string> PCIInfo
        {
            // Loaded once from the database cache on first read and then kept. Needs Repository
            // to be set when deviceApiData is present; otherwise the list starts empty. After
            // ClearPCIInfo the list stays empty, because it is no longer null.
            get
            {
                if (this.m_strLstPCIInfoList == null)
                {
                    this.m_strLstPCIInfoList = new List<string>();
                    if (this.deviceApiData != null)
                    {
                        RMDatabaseCache rmDatabaseCache = RMDatabaseCache.Instance;
                        var result = rmDatabaseCache.GetPciInfoString(this.Repository.repositoryApiId, this.deviceApiData.Id);
                        this.m_strLstPCIInfoList.AddRange(result);
                    }
                }

                return this.m_strLstPCIInfoList;
            }
        }

        /// <summary>
        /// Gets device ID
        /// </summary>
        public string ID
        {
            get
            {
                if (this.deviceApiData != null)
                {
                    return this.deviceApiData.ComponentId;
                }
                else
                {
                    return this.GetDataRowProperty("DeviceGenID");
                }
            }
        }

        /// <summary>
        /// Needs the list to exist, which happens after PCIInfo has been read or ClearPCIInfo called.
        /// </summary>
        public void AddPCIInfo(string strPCIInfo)
        {
            this.m_strLstPCIInfoList.Add(strPCIInfo);
        }

        public void ClearPCIInfo()
        {
            this.m_strLstPCIInfoList = new List<string>();
        }

        public static readonly string[] PrimaryKeys = BRIVOVOTableRelations.strArrComponentInfoPrimaryKeyColumnNames;

        /// <summary>
        /// List of the device's PCI info
        /// </summary>
        private List<string> m_strLstPCIInfoList;

        /// <summary>
        /// a structure that contains data for this device instance
        /// </summary>
        private DeviceApiData deviceApiData;

        /// <summary>
        /// the associated release ID for this device
        /// </summary>
        private string releaseId;

        /// <summary>
        /// stores the DataRow associated with this device instance
        /// </summary>
        private DataRow dataRow;

        /// <summary>
        /// Initializes a new instance of the Device class
        /// </summary>
        public Device()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Device class
        /// Uses the device's DataRow for storing the data pertaining to the Device object
        /// </summary>
        /// <param name="drDeviceRow">the device datarow object</param>
        public Device(DataRow drDeviceRow)
            : base(drDeviceRow)
        {
        }

        /// <summary>
        /// Builds the row on first request for service devices that do not have one; a device read
        /// from a catalog gives its catalog row.
        /// </summary>
        public DataRow GetDataRow()
        {
            if (this.dataRow == null && this.deviceApiData != null)
            {
                this.CreateDataRow();
            }

            return this.dataRow ?? base.GetDataRow();
        }

        protected override void DoInvalidate()
        {
            this.ClearPCIInfo();
        }

        /// <summary>
        /// Fetches the device from the shared data service instance. parentReleaseId is the owning
        /// component's release.
        /// </summary>
        public Device(Guid deviceApiId, string parentReleaseId)
        {
            var dataServiceApi = DataServiceApi.Instance;
            this.releaseId = parentReleaseId;
            this.deviceApiData = dataServiceApi.GetDevice(deviceApiId);
            this.CreateDataRow();
        }

        public Device(DeviceApiData deviceApiData, string parentReleaseId)
        {
            this.releaseId = parentReleaseId;
            this.deviceApiData = deviceApiData;
            this.CreateDataRow();
        }

        /// <summary>
        /// Creates the datarow pertaining to this Device
        /// </summary>
        private void CreateDataRow()
        {
            // A detached three-column row with just the fields the catalog generator reads from a
            // device.
            DataTable dtGeneratedDataTable = new DataTable();
            string[] strArrColumnNamesToAdd = { "DeviceGenID", "Embedded", "DeviceName" };
            foreach (string strColumn in strArrColumnNamesToAdd)
            {
                dtGeneratedDataTable.Columns.Add(strColumn);
            }

            dataRow = dtGeneratedDataTable.NewRow();
            dataRow["DeviceGenID"] = deviceApiData.ComponentId;
            dataRow["Embedded"] = deviceApiData.Embedded;
            dataRow["DeviceName"] = deviceApiData.Name;
        }
    }
}
