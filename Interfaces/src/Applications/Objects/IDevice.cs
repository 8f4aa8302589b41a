/*
 * Describes a device by name, ID and a list of PCI information strings.
 */
using System;
using System.Collections.Generic;

namespace Interfaces.Applications.Objects
{
    public interface IDevice
    {
       String Name { get; }
       List<String> PCIInfo { get; }
       String ID { get; }
    }
}
