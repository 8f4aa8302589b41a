/*
 * Describes a bundle whose Name, Version and Size can be set; its other values are read-only.
 */
using System;

namespace Interfaces.Applications.Objects
{
    public interface IBundle
    {
        String Name { get; set; }
        String ID { get; }
        /// <summary>
        /// BundleId is a Guid, kept apart from the string ID.
        /// </summary>
        System.Guid BundleId { get; }
        String Description { get; }
        String Date { get; }
        String Version { get; set; }
        String OSType { get; }
        long Size { get; set; }
        String Generation { get; }
        String Brand { get; }
        string Author { get; }

        void UpdateValues();
    }
}
