/*
 * Holds one system's id, model and component row, plus the device's PCI vendor and device
 * identifiers.
 */
using System.Data;

namespace InvConvertors
{
    public struct CompliantUpdates
    {
        public string sysID;
        public string model;
        public DataRow component;
        //PCIDevice fields
        public string PCIDevid;
        public string PCIVendorID;
        public string PCISubDeviceID;
        public string PCISubVendorID;
    }
}
