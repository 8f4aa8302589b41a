namespace RepositoryController.Objects
{
    using System;
    using System.Data;

    using Interfaces.Applications.Objects;
    using RMDataServiceLibrary.DataServiceAPI;
    using RMDataServiceLibrary.DataServiceAPIDataObjects;

    using Utilities.BRIVOVO;

    /// <summary>
    /// This implementation of IOperatingSystem is the data structure that servers two purposes:
    /// 1) Expose internal DataRow to remain backwards compatible
    ///     - This is accomplished by implicitly casting an OperatingSystem object to a DataRow (from
    ///     PhasedCatalogGenerator project)
    /// 2) Used internally as the means of extracting Operating System information from a RM Update
    /// </summary>
    internal class OperatingSystemData : DataRowWrapper, IOperatingSystem
    {
        /// <summary>
        /// No null check, so converting a null instance throws.
        /// </summary>
        public static implicit operator DataRow(OperatingSystemData os)
        {
            return os.GetDataRow();
        }

        /// <summary>
        /// Compares this OS against given System.Object instance
        /// </summary>
        /// <param name="obj">the object to check for equality</param>
        /// <returns>value indicating if the two objects are equal</returns>
        public override bool Equals(object obj)
        {
            // Non-OperatingSystemData objects, including null, are never equal.
            if ((OperatingSystemData)null != obj as OperatingSystemData)
            {
                OperatingSystemData otherOs = obj as OperatingSystemData;
                return CompareOSes(this, otherOs);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Two OSes are equal when code and vendor match. Architecture, version and Id are not
        /// compared. The string Equals call needs OSCode and Vendor to be non-null on the left-hand
        /// OS.
        /// </summary>
        private static bool CompareOSes(OperatingSystemData osOne, OperatingSystemData osTwo)
        {
            if (!osOne.OSCode.Equals(osTwo.OSCode))
            {
                return false;
            }

            if (!osOne.Vendor.Equals(osTwo.Vendor))
            {
                return false;
            }

            return true;
        }

        private static bool CompareOSes(DataRow drOne, DataRow drTwo)
        {
            if (!drOne["OSCode"].ToString().Equals(drTwo["OSCode"].ToString()))
            {
                return false;
            }

            if (!drOne["OSVendor"].ToString().Equals(drTwo["OSVendor"].ToString()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether or not two OperatingSystemData objects are considered equal
        /// </summary>
        /// <param name="a">first OperatingSystemData object to check</param>
        /// <param name="b">second OperatingSystemData object to check</param>
        /// <returns>value indicating whether or not the specified objects are equal</returns>
        public static bool operator ==(OperatingSystemData a, OperatingSystemData b)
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
        /// Determines whether or not two OperatingSystemData objects are considered unequal
        /// </summary>
        /// <param name="a">first OperatingSystemData object to check</param>
        /// <param name="b">second OperatingSystemData object to check</param>
        /// <returns>value indicating whether or not the specified objects are not equal</returns>
        public static bool operator !=(OperatingSystemData a, OperatingSystemData b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Gets the hash code for this OS object
        /// </summary>
        /// <returns>this object's hash code</returns>
        public override int GetHashCode()
        {
            return (this.OSCode ?? string.Empty).GetHashCode() ^ (this.Vendor ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// Without service data this is the default Guid, so every legacy-row OS reports the same
        /// Id.
        /// </summary>
        public Guid Id
        {
            get
            {
                if (this.operatingSystemApiData != null)
                {
                    return this.operatingSystemApiData.Id;
                }

                return Guid.Empty;
            }
        }

        public string Vendor
        {
            get
            {
                if (this.operatingSystemApiData != null)
                {
                    return this.operatingSystemApiData.OsVendor;
                }
                else
                {
                    return this.GetDataRowProperty("OSVendor");
                }
            }
        }

        /// <summary>
        /// Gets the OS version
        /// </summary>
        public string Version
        {
            // An empty major version means "any". Otherwise the result is "major.minor", for
            // example "6" and "1" give "6.1". A null minor gives "6.".
            get
            {
                var toRet = this.operatingSystemApiData != null ? this.operatingSystemApiData.MajorVersion : this.GetDataRowProperty("MajorVersion");

                if (string.IsNullOrEmpty(toRet))
                {
                    toRet = "any";
                }
                else
                {
                    var minorVersion = this.operatingSystemApiData != null ? this.operatingSystemApiData.MinorVersion : this.GetDataRowProperty("MinorVersion");
                    toRet = toRet + "." + minorVersion;
                }

                return toRet;
            }
        }

        /// <summary>
        /// Gets the OS architecture
        /// </summary>
        public string Architecture
        {
            // A null value or "none" falls back to "x86". Other values pass through unchanged.
            get
            {
                var toRet = this.operatingSystemApiData != null ? this.operatingSystemApiData.OsArchitecture : this.GetDataRowProperty("OSArch");

                if ((toRet == null) || toRet.Equals("none"))
                {
                    toRet = "x86";
                }

                return toRet;
            }
        }

        public string Description
        {
            get
            {
                // Service data maps a null name to empty. The legacy row value is returned as is.
                if (this.operatingSystemApiData != null)
                {
                    return this.operatingSystemApiData.OsName != null ? this.operatingSystemApiData.OsName : string.Empty;
                }
                else
                {
                    return this.GetDataRowProperty("OSDescription");
                }
            }
        }

        /// <summary>
        /// Gets the OS Code
        /// </summary>
        public string OSCode
        {
            get
            {
                if (this.operatingSystemApiData != null)
                {
                    return this.operatingSystemApiData.OsCode;
                }
                else
                {
                    return this.GetDataRowProperty("OSCode");
                }
            }
        }

        public static readonly string[] PrimaryKeys = BRIVOVOTableRelations.strArrReleaseOSesPrimaryKeyColumnNames;

        /// <summary>
        /// stores the data for this OS instance
        /// </summary>
        private OperatingSystemApiData operatingSystemApiData;

        /// <summary>
        /// the DataRow that has the data associated with this OS
        /// </summary>
        private DataRow dataRow;

        /// <summary>
        /// the release ID
        /// </summary>
        private string releaseId;

        /// <summary>
        /// Initializes a new instance of the OperatingSystemData class
        /// </summary>
        public OperatingSystemData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the OperatingSystemData class
        /// Uses the OS's DataRow for storing the data pertaining to the OS object.
        /// </summary>
        /// <param name="drOperatingSystem">the OS datarow object</param>
        public OperatingSystemData(DataRow drOperatingSystem)
            : base(drOperatingSystem)
        {
        }

        public DataRow GetDataRow()
        {
            return this.dataRow ?? base.GetDataRow();
        }

        protected override void DoInvalidate()
        {
        }

        /// <summary>
        /// Fetches the OS from the shared data service instance. parentReleaseId is stored in the
        /// row's ReleaseID column.
        /// </summary>
        public OperatingSystemData(Guid osId, string parentReleaseId)
        {
            var dataServiceApi = DataServiceApi.Instance;
            this.releaseId = parentReleaseId;
            this.operatingSystemApiData = dataServiceApi.GetSingleOperatingSystem(osId);
            this.CreateDataRow();
        }

        public OperatingSystemData(OperatingSystemApiData operatingSystemApiData, string parentReleaseId)
        {
            this.releaseId = parentReleaseId;
            this.operatingSystemApiData = operatingSystemApiData;
            this.CreateDataRow();
        }

        /// <summary>
        /// A detached row with the release OS columns the catalog generator expects. ReleaseID
        /// comes from the parent component, not from the OS data.
        /// </summary>
        private void CreateDataRow()
        {
            DataTable dtGeneratedDataTable = new DataTable();
            string[] strArrColumnNamesToAdd =
               {
                    "ReleaseID", "OSCode", "OSVendor", "MajorVersion", "MinorVersion", "OSArch", "OSDescription"
                };
            foreach (string strColumn in strArrColumnNamesToAdd)
            {
                dtGeneratedDataTable.Columns.Add(strColumn);
            }

            this.dataRow = dtGeneratedDataTable.NewRow();
            this.dataRow["ReleaseID"] = this.releaseId;
            this.dataRow["OSCode"] = this.operatingSystemApiData.OsCode;
            this.dataRow["OSVendor"] = this.operatingSystemApiData.OsVendor;
            this.dataRow["MajorVersion"] = this.operatingSystemApiData.MajorVersion;
            this.dataRow["MinorVersion"] = this.operatingSystemApiData.MinorVersion;
            this.dataRow["OSArch"] = this.operatingSystemApiData.OsArchitecture;
            this.dataRow["OSDescription"] = this.operatingSystemApiData.DisplayName;
        }
    }
}
