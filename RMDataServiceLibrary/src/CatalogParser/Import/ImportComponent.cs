/*
 * Converts manifest software and inventory components into core models for the shared repository.
 * The software overload copies the scalar fields, derives FileName from Path, and resolves
 * categories, component type, devices, systems and operating systems. That resolution goes through
 * the other importers, which add records to the same repository model and return their ids. Dates
 * are parsed strictly: ConverToDateTime throws when neither the full string nor the part before a
 * T parses, and that stops the whole catalog import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    public class ImportComponent
    {
        private readonly RepositoryCoreModel repositoryCoreModel;

        public ImportComponent(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        /// <summary>
        /// Read the manifest component and return a component CoreModel.
        /// </summary>
        /// <param name="manifestComponent"></param>
        /// <returns></returns>
        public InvComponentCoreModel ReadComponent(ManifestInventoryComponent manifestComponent)
        {
            // ReleaseDate is first taken from dateTime and then replaced from releaseDate below,
            // so the stored value comes from releaseDate. Both Convert calls still run, and either
            // one throws on a malformed value.
            var compCoreModel = new InvComponentCoreModel
                {
                    Id = Guid.NewGuid(),
                    ReleaseDate = Convert.ToDateTime(manifestComponent.dateTime), 
                    TorritixVersion = manifestComponent.torritixVersion, 
                    HashMd5 = manifestComponent.hashMD5, 
                    Path = manifestComponent.path, 

                };

            // Product Baseline Properties
            compCoreModel.ReleaseDate = Convert.ToDateTime(manifestComponent.releaseDate);
            compCoreModel.ReleaseId = manifestComponent.releaseID;
            compCoreModel.VendorVersion = manifestComponent.vendorVersion;
            compCoreModel.OsCode = manifestComponent.osCode;


            return compCoreModel;
        }


        /// <summary>
        /// Read the manifest component and return a component CoreModel.
        /// </summary>
        /// <param name="manifestComponent"></param>
        /// <returns></returns>
        public ComponentCoreModel ReadComponent(ManifestSoftwareComponent manifestComponent)
        {
            // AddedDate is the local import time, while CreationDate and ReleaseDate come from the
            // manifest. FileName, derived from Path just below, is the key that bundles use to
            // find this component.
            var compCoreModel = new ComponentCoreModel
                {
                    Id = Guid.NewGuid(), 
                    AddedDate = DateTime.Now, 
                    Name = ImporterUtilities.GetName(manifestComponent.Name), 
                    CreationDate = ConverToDateTime(manifestComponent.dateTime), 
                    TorritixVersion = manifestComponent.torritixVersion, 
                    Description = ImporterUtilities.GetDescription(manifestComponent.Description), 
                    HashMd5 = manifestComponent.hashMD5, 
                    ImportantInfo = ImporterUtilities.GetImportantInfo(manifestComponent.ImportantInfo), 
                    ImportantInfoDisplay = ImporterUtilities.GetImportantInfoDisplay(manifestComponent.ImportantInfo), 
                    PackageId = manifestComponent.packageID, 
                    PackageType = manifestComponent.packageType, 
                    Path = manifestComponent.path
                };

            // Product Baseline Properties
            compCoreModel.FileName = GetFileName(compCoreModel.Path);
            compCoreModel.ReleaseDate = ConverToDateTime(manifestComponent.releaseDate);
            compCoreModel.ReleasedId = manifestComponent.releaseID;
            compCoreModel.VendorVersion = manifestComponent.vendorVersion;
            var importCategory = new ImportCategory(repositoryCoreModel);
            // Both category lookups always run, so a component without category data is linked to
            // the empty-code category entry.
            compCoreModel.Category = importCategory.GetCatalog(manifestComponent.Category);
            compCoreModel.LuCategoryId = importCategory.GetCatalog(manifestComponent.LUCategory);

            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.ComponentType))
            {
                var importComponentType = new ImportComponentType(repositoryCoreModel);
                compCoreModel.ComponentTypeId = importComponentType.GetComponentType(manifestComponent.ComponentType);
            }

            // Reserved
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.Reserved))
            {
                // Only the Data values of the first Reserved entry are kept.
                compCoreModel.ReservedData.AddRange(manifestComponent.Reserved[0].Data.Select(res => res.Value));
            }
            
            // Device
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.SupportedDevices))
            {
                var importDevice = new ImportDevice(repositoryCoreModel);
                // Wrapped in a HashSet, so an id returned more than once by the importer is stored
                // only once; the same holds for systems and operating systems below.
                compCoreModel.DeviceIds = new HashSet<Guid> (importDevice.ReadDevices(manifestComponent.SupportedDevices));
            }

            // System
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.SupportedSystems))
            {
                var importSystem = new ImportSystem(repositoryCoreModel);
                compCoreModel.SystemIds = new HashSet<Guid>(importSystem.ReadSystem(manifestComponent.SupportedSystems));
            }
            
            // OS
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.SupportedOperatingSystems))
            {
                var importOs = new ImportOperatingSystem(repositoryCoreModel);
                if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.SupportedOperatingSystems[0].OperatingSystem))
                {
                    // Only the operating systems of the first SupportedOperatingSystems entry are
                    // read.
                    compCoreModel.OsIds = new HashSet<Guid> (importOs.ReadOperatingSystems(manifestComponent.SupportedOperatingSystems[0].OperatingSystem)); 
                }
            }

            // Criticality
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.Criticality))
            {
                // The codes map 1 to Recommended, 2 to Urgent and 3 to Optional; any other value
                // leaves Criticality unset.
                var value = manifestComponent.Criticality[0].value;
                if (value == "1")
                    compCoreModel.Criticality = "Recommended";
                if (value == "2")
                    compCoreModel.Criticality = "Urgent";
                if (value == "3")
                    compCoreModel.Criticality = "Optional";
            }

            // trim description to 4000 characters if more - DB only supports 4000 or nvarchar(max)
            if (compCoreModel.Description.Length > 4000)
            {
                // For example, a 4500-character description becomes its first 3999 characters.
                compCoreModel.Description = compCoreModel.Description.Substring(0, 3999);
            }

            return compCoreModel;
        }

        /// <summary>
        /// Tries a normal parse first; if that fails, parses only the text before the first T or t.
        /// For example, "2015-03-10T25:00:00" fails as a whole because hour 25 is invalid, but
        /// "2015-03-10" parses to midnight of that day. A T at position 0 does not count.
        /// </summary>
        private static DateTime ConverToDateTime(string strDateTime)
        {
            DateTime finalTime;
            if (DateTime.TryParse(strDateTime, out finalTime))
            {
                return finalTime;
            }

            // Try fixing the format
            RollingTrace.TraceWarning("Unsupported date time format in package/catalog. Trying to change to compatible format");
            var index = strDateTime.ToUpper().IndexOf('T');
            if (index > 0 && DateTime.TryParse(strDateTime.Substring(0, index), out finalTime))
            {
                return finalTime;
            }

            // Not able to read datetime. Show error to user
            
            RollingTrace.TraceError("Error reading package/catalog: Unsupported DateTime format found.");
            // ReadCatalog does not catch this exception, so one bad date fails the whole catalog
            // import.
            throw new Exception("Error reading package/catalog: Unsupported DateTime format");

        }

        /// <summary>
        /// Returns the text after the last backslash or slash: "Drivers\abc.exe" gives "abc.exe", a
        /// path with no separator is returned whole, and a trailing separator gives an empty
        /// string.
        /// </summary>
        private static string GetFileName(string path)
        {
            char[] delimiters = new char[] { '\\', '/' };
            int index = path.LastIndexOfAny(delimiters);
            index = (index == -1) ? 0 : index + 1;
            return path.Substring(index);
        }
    }
}
