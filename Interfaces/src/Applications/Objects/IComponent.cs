using Interfaces.Filters;
using System;
using System.Collections.Generic;

namespace Interfaces.Applications.Objects
{
    /// <summary>
    /// Version and TorritixVersion are separate strings; components that share a SubCode are
    /// compared by version by the LatestVersions methods.
    /// </summary>
    public interface IComponent : IFileAsset
    {
        String FileName { get; }
        String ShortName { get; }
        String Description { get; }
        String Urgency { get; }
        String UpdateType { get; }
        String UpdateTypeCode { get; }
        String Category { get; }
        String CategoryDescription { get; }
        String Version { get; }
        String TorritixVersion { get; }
        String Date { get; }
        String MD5Hash { get; }
        String ReleaseID { get; }
        String SupportLink { get; }
        String SubCode { get; }
        String SubCodeDisplay { get; }
        String PackageType { get; }
        long Size { get; set; }
        ICollection<IPlatform> Platforms { get; }
        /// <summary>
        /// Guid identity, separate from ReleaseID.
        /// </summary>
        System.Guid ID { get; }

    }
}
