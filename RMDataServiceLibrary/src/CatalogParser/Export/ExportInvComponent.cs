/*
 * Copies an inventory component core model field by field into a ManifestInventoryComponent. No
 * repository or database lookups are made.
 */
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public class ExportInvComponent
    {
        public ManifestInventoryComponent InputInvComponent(InvComponentCoreModel invComponentCoreModel)
        {
            var manifestInvComponent = MapCoreModel2InvComponent(invComponentCoreModel);
            return manifestInvComponent;
        }

        private ManifestInventoryComponent MapCoreModel2InvComponent(InvComponentCoreModel invComponentCoreModel)
        {
            var manifestInvComponent = new ManifestInventoryComponent
            {
                dateTime = invComponentCoreModel.ReleaseDate.ToString(),
                torritixVersion = invComponentCoreModel.TorritixVersion,
                hashMD5 = invComponentCoreModel.HashMd5,
                osCode = invComponentCoreModel.OsCode,
                path = invComponentCoreModel.Path,
                releaseDate = invComponentCoreModel.ReleaseDate.ToString(),
                releaseID = invComponentCoreModel.ReleaseId,
                schemaVersion = "1.0",
                vendorVersion = invComponentCoreModel.VendorVersion
            };
            return manifestInvComponent;
        }
    }
}
