using System;

namespace RMDataServiceLibrary.DataServiceAPIDataObjects
{
    /// <summary>
    /// An operating system of a repository, or a generic bundle OS (WIN/LIN) with only name,
    /// code and vendor set.
    /// </summary>
    public class OperatingSystemApiData
    {
        public Guid Id { get; set; }
        public String OsName { get; set; }
        public String DisplayName { get; set; }
        public String OsCode { get; set; }
        public String OsVendor { get; set; }
        public String OsArchitecture { get; set; }
        public String MajorVersion { get; set; }
        public String MinorVersion { get; set; }
        public String SpMajorVersion { get; set; }
        public String SpMinorVersion { get; set; }
    }
}
