/*
 * Turns operating-system records from two readers into OperatingSystemApiData.
 * ReadDbOperatingSystem supplies repository and component operating systems, and ReadDbBundeOs
 * supplies the rows tied to a bundle. Full records go through ConvertOs2OsCoreModel, which copies
 * versions, architecture and vendor. Bundle rows go through ConvertBundleOs2OsCoreModel, which
 * keeps WIN and LIN as short entries built from the row and resolves every other code against the
 * repository's table, dropping codes it cannot find.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.DataServiceAPIDataObjects;

namespace RMDataServiceLibrary.DataServiceAPI
{
    public class ConvertOperatingSystem2CoreModel
    {
        public static List<OperatingSystemApiData> GetRepositoryOperatingSystem(Guid repositoryId)
        {
            var readDbOperatingSystem = new ReadDbOperatingSystem();
            // ReadAllOperatingSystemsWOLang is the reader used here, and every returned record is
            // mapped one to one, in order.
            List<OperatingSystemCoreModel> operatingSystemCores = readDbOperatingSystem.ReadAllOperatingSystemsWOLang(repositoryId);
            return (operatingSystemCores.Select(ConvertOs2OsCoreModel)).ToList();
        }

        public static List<OperatingSystemApiData> GetBundleOperatingSystems(Guid repoId, Guid bundleId)
        {
            var readDbBundeOs = new ReadDbBundeOs();
            // Only bundleId selects the rows; repoId is used only when a code other than WIN or
            // LIN has to be looked up.
            List<BundleOsCoreModel> operatingSystemCores = readDbBundeOs.ReadBundleBundleOs(bundleId);
            // The Where removes the nulls returned for codes missing from the repository, so the
            // result can be shorter than the bundle's rows. Example: rows WIN, X1 (not in the
            // repository) and LIN give two items.
            return (operatingSystemCores.Select(bundleOsCoreModel => ConvertBundleOs2OsCoreModel(repoId, bundleOsCoreModel)).Where(osData => null != osData)).ToList();
        }

        public static List<OperatingSystemApiData> GetComponentOperatingSystems(Guid repositoryApiId, Guid componentId)
        {
            var readDbOperatingSystem = new ReadDbOperatingSystem();
            List<OperatingSystemApiData> operatingSystemApiDatas = (readDbOperatingSystem.ReadComponentOperatingSystems(repositoryApiId, componentId).Select(ConvertOs2OsCoreModel)).ToList();
            return operatingSystemApiDatas;
        }

        private static OperatingSystemApiData ConvertBundleOs2OsCoreModel(Guid repoId, BundleOsCoreModel bundleOsCoreModel)
        {
            var operatingSystemsApiData = new OperatingSystemApiData();
            // Codes other than WIN and LIN are looked up by code within repoId and, if found,
            // mapped in full, which gives them an Id and version fields.
            if (bundleOsCoreModel.OsCode != "WIN" && bundleOsCoreModel.OsCode != "LIN")
            {
                var readDbOperatingSystem = new ReadDbOperatingSystem();
                OperatingSystemCoreModel operatingSystemCoreModel = readDbOperatingSystem.ReadSingleOperatingSystemByCode(
                                                                                repoId, bundleOsCoreModel.OsCode);
                if (operatingSystemCoreModel == null)
                {
                    // Returning null here lets GetBundleOperatingSystems filter this entry out.
                    return null;
                }
                return ConvertOs2OsCoreModel(operatingSystemCoreModel);
            }
            // WIN and LIN entries carry only name, code and vendor from the bundle row; Id and the
            // version fields keep their defaults.
            operatingSystemsApiData.OsName = bundleOsCoreModel.OsName;
            operatingSystemsApiData.OsCode = bundleOsCoreModel.OsCode;
            operatingSystemsApiData.OsVendor = bundleOsCoreModel.OsVendor;
            return operatingSystemsApiData;
        }

        private static OperatingSystemApiData ConvertOs2OsCoreModel(OperatingSystemCoreModel myOSCoreModel)
        {
            // DisplayName and OsName both receive OsName.
            return new OperatingSystemApiData
                       {
                           Id = myOSCoreModel.Id,
                           OsVendor = myOSCoreModel.OsVendor,
                           OsArchitecture = myOSCoreModel.OsArchitecture,
                           MinorVersion = myOSCoreModel.MinorVersion,
                           MajorVersion = myOSCoreModel.MajorVersion,
                           SpMajorVersion = myOSCoreModel.SpMajorVersion,
                           SpMinorVersion = myOSCoreModel.SpMinorVersion,
                           DisplayName = myOSCoreModel.OsName,
                           OsName = myOSCoreModel.OsName,
                           OsCode = myOSCoreModel.OsCode
                       };
        }

        /// <summary>
        /// Builds the object straight from the bundle row with no code lookup, so any code comes
        /// back with the row's Id, vendor, name as DisplayName, and code.
        /// </summary>
        public static OperatingSystemApiData GetBundleOperatingSystem(Guid bundleOsId)
        {
            var readDbBundeOs = new ReadDbBundeOs();
            BundleOsCoreModel bundleOsCoreModel = readDbBundeOs.ReadSingleBundleOs(bundleOsId);
            return new OperatingSystemApiData
                       {
                           Id = bundleOsCoreModel.Id,
                           OsVendor = bundleOsCoreModel.OsVendor,
                           DisplayName = bundleOsCoreModel.OsName,
                           OsCode = bundleOsCoreModel.OsCode
                       };
        }

        public static OperatingSystemApiData GetSingleOperatingSystem(Guid operatingSystemId)
        {
            var readDbOperatingSystem = new ReadDbOperatingSystem();
            OperatingSystemCoreModel operatingSystemCoreModel = readDbOperatingSystem.ReadSingleOperatingSystem(operatingSystemId);
            return new OperatingSystemApiData
                       {
                           Id = operatingSystemCoreModel.Id,
                           OsVendor = operatingSystemCoreModel.OsVendor,
                           OsArchitecture = operatingSystemCoreModel.OsArchitecture,
                           MinorVersion = operatingSystemCoreModel.MinorVersion,
                           MajorVersion = operatingSystemCoreModel.MajorVersion,
                           SpMajorVersion = operatingSystemCoreModel.SpMajorVersion,
                           SpMinorVersion = operatingSystemCoreModel.SpMinorVersion,
                           DisplayName = operatingSystemCoreModel.OsName,
                           OsCode = operatingSystemCoreModel.OsCode
                       };
        }

    }
}
