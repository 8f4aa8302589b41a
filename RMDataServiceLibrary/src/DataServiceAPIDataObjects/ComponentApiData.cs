/*
 * Carries one component to API callers as plain settable properties with no logic or checks, so
 * each value is only what the converting code assigns.
 */
using System;
using System.Collections.Generic;

namespace RMDataServiceLibrary.DataServiceAPIDataObjects
{
    /// <summary>
    /// A component (update package) as the API hands it out, with the ids of the platforms,
    /// bundles, devices and operating systems it belongs to.
    /// </summary>
    public class ComponentApiData
    {
        public Guid Id { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ReleaseDate { get; set; }
        public String ReleaseID { get; set; }
        public String TorritixVersion { get; set; }
        public String VendorVersion { get; set; }
        public String FileName { get; set; }
        public String Md5Hash { get; set; }
        public String PackageType { get; set; }
        public String Path { get; set; }
        public String SubDir { get; set; }
        public String Criticality { get; set; }
        /// <summary>
        /// A long, like the bundle size, while an inventory collector's Size is an int.
        /// </summary>
        public long Size { get; set; }
        public String Type { get; set; }
        public String TypeCode { get; set; }
        public Guid TypeId { get; set; }
        public Guid LuCategoryId { get; set; }
        public String LuCategory { get; set; }
        public String LuCategoryCode { get; set; }
        public String Category { get; set; }
        public String CategoryDescription { get; set; }
        public String SubCode { get; set; }
        public String SubCodeDisplay { get; set; }
        public String SupportLink { get; set; }
        /// <summary>
        /// The four id lists default to null rather than empty, so check them before enumerating.
        /// </summary>
        public List<Guid> PlatformIds { get; set; }
        public List<Guid> BundleIds { get; set; }
        public List<Guid> DeviceIds { get; set; }
        public List<Guid> OsIds { get; set; }
    }
}
