/*
 * Carries one inventory collector to API callers as plain settable properties with no logic or
 * checks.
 */
using System;

namespace RMDataServiceLibrary.DataServiceAPIDataObjects
{
    /// <summary>
    /// An inventory collector of a repository, one per OS code.
    /// </summary>
    public class InvComponentApiData
    {
        public Guid Id { get; set; }
        public String OsCode { get; set; }
        public String Path { get; set; }
        public String HashMd5 { get; set; }
        public DateTime ReleaseDate { get; set; }
        public String ReleaseId { get; set; }
        /// <summary>
        /// An int, so it holds at most int.MaxValue, unlike the long sizes of components and
        /// bundles.
        /// </summary>
        public int Size { get; set; }
        public String ValidStatus { get; set; }
        public String VendorVersion { get; set; }
        public String TorritixVersion { get; set; }
        public String VersionHash { get; set; }
    }
}
