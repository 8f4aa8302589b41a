/*
 * Describes an operating system by vendor, version, architecture and OS code, with a Guid
 * identifier.
 */
using System;
namespace Interfaces.Applications.Objects
{
    public interface IOperatingSystem
    {
        System.Guid Id { get; }
        String Vendor { get; }
        String Version { get; }
        String Architecture { get; }
        String Description { get; }
        String OSCode { get; }
    }
}
