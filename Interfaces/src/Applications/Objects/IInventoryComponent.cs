using System;

namespace Interfaces.Applications.Objects
{
    /// <summary>
    /// Inventory collector metadata; both a vendor version and a Torritix version are kept.
    /// </summary>
    public interface IInventoryComponent : IFileAsset
    {
        string ReleaseID { get; }
        string MD5Hash { get; }
        string DateTime { get; }
        string ReleaseDate { get; }
        string VendorVersion { get; }
        string TorritixVersion { get; }
        string OSCode { get; }
    }
}
