using System;
using System.Collections.Generic;
using RMDataServiceLibrary.DataServiceAPI;

namespace RMDataServiceLibrary.DataServiceAPIDataObjects
{
    /// <summary>
    /// A bundle as the API hands it out: its header, the ids of its components and the id/name
    /// pairs of its operating systems and platforms.
    /// </summary>
    public class BundleApiData
    {
        public Guid Id { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }
        public String VendorVersion { get; set; }
        public String ReleaseId { get; set; }
        public String BundlePath { get; set; }
        public DateTime BundleDateTime { get; set; }
        public long Size { get; set; }
        public String Category { get; set; }
        public Guid CategoryId { get; set; }

        /// <summary>
        /// "Windows", "Linux" or "Any", from the vendor of the first supported OS.
        /// </summary>
        public String OsType { get; set; }
        public Guid OsTypeId { get; set; }
        public List<PairApiData> OsTypeIds { get; set; }
        public List<PairApiData> PlatformIds { get; set; }
        public List<Guid> ComponentIds { get; set; }
        public String Generation { get; set; }
        public String Brand { get; set; }
        public String Author { get; set; }
    }
}
