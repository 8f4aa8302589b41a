using System;
using System.Collections.Generic;

namespace Interfaces.Applications.Objects
{
    /// <summary>
    /// Describes a combination of seach criteria to locate a set of 'things'.
    /// </summary>
    public interface ISearch
    {
        /// <summary>
        /// The name of the search as recognized by the repository that stores it.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Holds a collection of key object pairs that will serve as the search
        /// criteria for finding a set of objects.
        /// </summary>
        Dictionary<eSearchCriteria, String> Criteria { get; set; }
    }

    /// <summary>
    /// Enum for all of the avaialable search criteria that can be used to filter
    /// Components by.
    /// </summary>
    public enum eSearchCriteria {BASIC, OS, SYSTEM, DEVICE, VERSION, UPDATETYPE, CRITICALITY, LINEOFBUSINESS, DRIVERPACK, BRAND, BundleType,
        // The names the filters, operations and search receiver use for the criteria above.
        FileGUID = BASIC, No_Criteria = BASIC, BundleName = BASIC,
        OperatingSystem = OS, OperatingSystems = OS, DTK_EnterpriseLinux = OS,
        System = SYSTEM, SupportedPlatforms = SYSTEM,
        Device = DEVICE, SupportedDevices = DEVICE, System_Device = DEVICE, DeviceId = DEVICE,
        Version = VERSION, ComponentVersion = VERSION,
        Type = UPDATETYPE, ReleaseType = UPDATETYPE, ComponentType = UPDATETYPE, TypeDescription = UPDATETYPE,
        Urgency = CRITICALITY, Criticality = CRITICALITY,
        LineOfBusiness = LINEOFBUSINESS, DriverPack = DRIVERPACK, BrandNames = BRAND};
}
