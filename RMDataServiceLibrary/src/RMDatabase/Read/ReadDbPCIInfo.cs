namespace RMDataServiceLibrary.RMDatabase.Read
{
    using RMDataServiceLibrary.RMDataStructure;

    /// <summary>
    /// Helper Class to map PciInfo Data of the RM15 database.
    /// </summary>
    internal class ReadDbPCIInfo
    {
        /// <summary>
        /// Helper function to map a PciInfo object to PcInfoCoreModel
        /// </summary>
        /// <param name="pciInfo">PciInfo object</param>
        /// <returns>PcInfoCoreModel object</returns>
        public static PcInfoCoreModel MapDbPCIInfo2CoreModel(PciInfo pciInfo)
        {
            return new PcInfoCoreModel()
            {
                Id = pciInfo.Id,
                DeviceId = pciInfo.DeviceId,
                VendorId = pciInfo.VendorId,
                SubDeviceId = pciInfo.SubDeviceId,
                SubVendorId = pciInfo.SubVendorId
            };
        }
    }
}
