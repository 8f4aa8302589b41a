using System.Collections.Generic;
using System.Data;

namespace Utilities.BRIVOVO
{
    /// <summary>
    /// Table, relation and key column names of the repository DataSet, and the helpers that build,
    /// key, relate and copy its tables.
    /// </summary>
    public static class BRIVOVOTableRelations
    {
        public static readonly string CatalogInfoTableName = "CatalogInfo";
        public static readonly string BundlesTableName = BRIVOVOBundles.BundleTableName;
        public static readonly string BundleContentsTableName = "BundleContents";
        /// <summary>
        /// The bundle-to-contents relation carries the name of the contents table, so either name
        /// finds the table.
        /// </summary>
        public static readonly string BundleContentsRelationName = BundleContentsTableName;
        public static readonly string FileInfoTableName = "Files";
        public static readonly string FileInfoRelationName = "ContentsFiles";
        public static readonly string ReleaseSystemTableName = "ReleaseSystems";
        public static readonly string ReleaseOSesTableName = "ReleaseOSes";
        public static readonly string ReleaseOSLanguagesTableName = "ReleaseOSLanguages";
        public static readonly string ReleaseServicePacksTableName = "ReleaseServicePacks";
        public static readonly string ReleaseComponentsTableName = "ReleaseComponents";
        public static readonly string ComponentInfoTableName = "ComponentInfo";
        public static readonly string PCIDataTableName = "PCIData";
        public static readonly string InvColTableName = "InventoryCollectors";

        public static readonly string[] strArrReleaseSystemsColumnNames = { "ReleaseID", "BIOSID", "BrandAbbrev", "BrandID", "BrandName", "ModelName" };
        public static readonly string[] strArrReleaseOSesColumnNames = { "ReleaseID", "OSCode", "OSVendor", "MajorVersion", "MinorVersion", "OSArch", "OSDescription" };
        public static readonly string[] strArrComponentInfoColumnNames = { "DeviceGenID", "Embedded", "DeviceName", "ComponentId" };

        /// <summary>
        /// Key columns. Files and bundles are keyed in their tables; the others name one shared
        /// object across the releases that list it, so they leave ReleaseID out.
        /// </summary>
        public static readonly string[] strArrFileInfoPrimaryKeyColumnNames = { "FileName" };
        public static readonly string[] strArrBundlePrimaryKeyColumnNames = { "BundleID" };
        public static readonly string[] strArrReleaseSystemsPrimaryKeyColumnNames = { "BIOSID" };
        public static readonly string[] strArrReleaseOSesPrimaryKeyColumnNames = { "OSCode", "OSVendor", "MajorVersion", "MinorVersion", "OSArch" };
        public static readonly string[] strArrComponentInfoPrimaryKeyColumnNames = { "DeviceGenID" };
        public static readonly string[] strArrInventoryCollectorPrimaryKeyColumnNames = { "ReleaseID" };

        private static readonly string[] strArrCatalogInfoColumnNames = { "ReleaseID", "name", "Description", "BaseLocation", "DateTime", "Location" };
        private static readonly string[] strArrBundleColumnNames = { "BundleID", "BundleVersion", "Display", "Description", "CategoryDisplay", "BIOSID", "OS", "dateTime", "path", "RevisionHistory" };
        private static readonly string[] strArrBundleContentsColumnNames = { "BundleID", "FileName" };
        private static readonly string[] strArrFileInfoColumnNames =
        {
            "FileName", "SubFileLibDir", "ReleaseID", "MD5Hash", "BaseLocation", "FileTypeCode", "TypeCode",
            "ProjectTypeDescription", "VendorVersion", "TorritixVersion", "ExternalPromoDate", "ReleaseDate", "PackageID",
            "ShortName", "BriefDescription", "CategoryName", "SubCode", "PluginDescription", "LibraryName", "Urgency",
            "UrgencyDescription", "UrgencyDefinition", "HasSystems", "HasOSes", "DirtyFlag"
        };
        private static readonly string[] strArrReleaseOSLanguagesColumnNames = { "ReleaseID", "OSCode", "LanguageCode", "LanguageName" };
        private static readonly string[] strArrReleaseServicePacksColumnNames = { "ReleaseID", "OSCode", "SPMajorVersion", "SPMinorVersion" };
        private static readonly string[] strArrReleaseComponentsColumnNames = { "ReleaseID", "DeviceGenID" };
        private static readonly string[] strArrPCIDataColumnNames = { "DeviceGenID", "PCIDeviceID", "PCIVendorID", "PCISubsystemID", "PCISubsystemVendorID" };
        private static readonly string[] strArrInventoryCollectorColumnNames = { "ReleaseID", "OSCode", "Path", "MD5Hash", "DateTime", "ReleaseDate", "VendorVersion", "TorritixVersion" };

        /// <summary>
        /// Every repository table with its columns, in the order a deep copy takes them over.
        /// </summary>
        private static readonly Dictionary<string, string[]> m_dicTableLayouts = new Dictionary<string, string[]>
        {
            { CatalogInfoTableName, strArrCatalogInfoColumnNames },
            { InvColTableName, strArrInventoryCollectorColumnNames },
            { BundlesTableName, strArrBundleColumnNames },
            { BundleContentsTableName, strArrBundleContentsColumnNames },
            { FileInfoTableName, strArrFileInfoColumnNames },
            { ReleaseSystemTableName, strArrReleaseSystemsColumnNames },
            { ReleaseOSesTableName, strArrReleaseOSesColumnNames },
            { ReleaseOSLanguagesTableName, strArrReleaseOSLanguagesColumnNames },
            { ReleaseServicePacksTableName, strArrReleaseServicePacksColumnNames },
            { ReleaseComponentsTableName, strArrReleaseComponentsColumnNames },
            { ComponentInfoTableName, strArrComponentInfoColumnNames },
            { PCIDataTableName, strArrPCIDataColumnNames }
        };

        /// <summary>
        /// An empty, detached table in the file info layout.
        /// </summary>
        public static DataTable CreateFileInfoTable()
        {
            return CreateTable(FileInfoTableName, strArrFileInfoColumnNames);
        }

        /// <summary>
        /// An empty, detached table in the bundle layout.
        /// </summary>
        public static DataTable CreateBundleDataTable()
        {
            return CreateTable(BundlesTableName, strArrBundleColumnNames);
        }

        public static void AddDefaultBundleTablesToDataSet(ref DataSet dsData)
        {
            AddDefaultBundleTablesToDataSet(BundlesTableName, ref dsData);
        }

        /// <summary>
        /// Adds whichever of the bundle tables (bundles under the given name, contents, systems and
        /// operating systems) the DataSet does not hold yet.
        /// </summary>
        public static void AddDefaultBundleTablesToDataSet(string strBundleTableName, ref DataSet dsData)
        {
            AddMissingTable(dsData, strBundleTableName, strArrBundleColumnNames);
            AddMissingTables(dsData, BundleContentsTableName, ReleaseSystemTableName, ReleaseOSesTableName,
                             ReleaseOSLanguagesTableName, ReleaseServicePacksTableName);
        }

        /// <summary>
        /// Adds whichever of the component tables (files under the given name, systems, operating
        /// systems, devices and their PCI data) the DataSet does not hold yet.
        /// </summary>
        public static void AddDefaultComponentTablesToDataSet(string strFileInfoTableName, ref DataSet dsData)
        {
            AddMissingTable(dsData, strFileInfoTableName, strArrFileInfoColumnNames);
            AddMissingTables(dsData, ReleaseSystemTableName, ReleaseOSesTableName, ReleaseOSLanguagesTableName,
                             ReleaseServicePacksTableName, ReleaseComponentsTableName, ComponentInfoTableName, PCIDataTableName);
        }

        /// <summary>
        /// Relates bundle rows to their contents rows by BundleID, once. No constraints are made, so
        /// contents rows of missing bundles stay allowed.
        /// </summary>
        public static void RelateBundlesToContents(ref DataSet dsData, string strBundleTableName, string strContentsTableName)
        {
            if (dsData.Relations.Contains(BundleContentsRelationName)
                || !dsData.Tables.Contains(strBundleTableName) || !dsData.Tables.Contains(strContentsTableName))
            {
                return;
            }
            dsData.Relations.Add(BundleContentsRelationName, dsData.Tables[strBundleTableName].Columns["BundleID"],
                                 dsData.Tables[strContentsTableName].Columns["BundleID"], false);
        }

        /// <summary>
        /// Keys the file table by FileName and the bundle table by BundleID, where present. Throws
        /// when those values are not unique.
        /// </summary>
        public static void AddDefaultPrimaryKeysToDataSet(ref DataSet dsData)
        {
            SetPrimaryKey(dsData, FileInfoTableName, strArrFileInfoPrimaryKeyColumnNames);
            SetPrimaryKey(dsData, BundlesTableName, strArrBundlePrimaryKeyColumnNames);
        }

        public static void RemoveAllPrimaryKeys(ref DataSet dsData)
        {
            foreach (DataTable table in dsData.Tables)
            {
                table.PrimaryKey = new DataColumn[0];
            }
        }

        /// <summary>
        /// A new DataSet with the repository tables of dsData holding only the file rows named
        /// strFileName and the system, OS, device and PCI rows of their releases.
        /// </summary>
        public static DataSet GenerateDeepComponentCopy(string strFileName, DataSet dsData)
        {
            DataSet dsCopy = CloneRepositoryTables(dsData);
            CopyFileRows(dsData, dsCopy, strFileName);
            return dsCopy;
        }

        /// <summary>
        /// A new DataSet with the repository tables of dsData holding only the given bundle, its
        /// contents, systems and OSes, and the files it contains with their release rows.
        /// </summary>
        public static DataSet GenerateDeepBundleCopy(DataRow drBundle, DataSet dsData)
        {
            DataSet dsCopy = CloneRepositoryTables(dsData);
            string strBundleID = drBundle["BundleID"].ToString();
            if (!dsCopy.Tables.Contains(drBundle.Table.TableName))
            {
                dsCopy.Tables.Add(drBundle.Table.Clone());
            }
            dsCopy.Tables[drBundle.Table.TableName].ImportRow(drBundle);
            CopyReleaseRows(dsData, dsCopy, strBundleID);
            if (dsData.Tables.Contains(BundleContentsTableName))
            {
                foreach (DataRow drContents in Select(dsData, BundleContentsTableName, "BundleID", strBundleID))
                {
                    dsCopy.Tables[BundleContentsTableName].ImportRow(drContents);
                    string strFileName = drContents["FileName"].ToString();
                    if (Select(dsCopy, FileInfoTableName, "FileName", strFileName).Length == 0)
                    {
                        CopyFileRows(dsData, dsCopy, strFileName);
                    }
                }
            }
            return dsCopy;
        }

        private static DataTable CreateTable(string strTableName, string[] strArrColumnNames)
        {
            DataTable table = new DataTable(strTableName);
            foreach (string strColumn in strArrColumnNames)
            {
                table.Columns.Add(strColumn);
            }
            return table;
        }

        private static void AddMissingTable(DataSet dsData, string strTableName, string[] strArrColumnNames)
        {
            if (!dsData.Tables.Contains(strTableName))
            {
                dsData.Tables.Add(CreateTable(strTableName, strArrColumnNames));
            }
        }

        /// <summary>
        /// Adds the named repository tables that the DataSet does not hold yet.
        /// </summary>
        public static void AddMissingTables(DataSet dsData, params string[] strArrTableNames)
        {
            foreach (string strTableName in strArrTableNames)
            {
                AddMissingTable(dsData, strTableName, m_dicTableLayouts[strTableName]);
            }
        }

        private static void SetPrimaryKey(DataSet dsData, string strTableName, string[] strArrKeyColumns)
        {
            if (!dsData.Tables.Contains(strTableName))
            {
                return;
            }
            DataTable table = dsData.Tables[strTableName];
            List<DataColumn> lstKeys = new List<DataColumn>();
            foreach (string strColumn in strArrKeyColumns)
            {
                lstKeys.Add(table.Columns[strColumn]);
            }
            table.PrimaryKey = lstKeys.ToArray();
        }

        private static DataSet CloneRepositoryTables(DataSet dsData)
        {
            DataSet dsCopy = new DataSet(dsData.DataSetName);
            foreach (DataTable table in dsData.Tables)
            {
                if (m_dicTableLayouts.ContainsKey(table.TableName))
                {
                    DataTable tableCopy = table.Clone();
                    tableCopy.PrimaryKey = new DataColumn[0];
                    dsCopy.Tables.Add(tableCopy);
                }
            }
            return dsCopy;
        }

        private static DataRow[] Select(DataSet dsData, string strTableName, string strColumn, string strValue)
        {
            DataTable table = dsData.Tables[strTableName];
            if (table == null)
            {
                return new DataRow[0];
            }
            return table.Select(strColumn + "='" + strValue.Replace("'", "''") + "'");
        }

        private static void CopyFileRows(DataSet dsData, DataSet dsCopy, string strFileName)
        {
            foreach (DataRow drFile in Select(dsData, FileInfoTableName, "FileName", strFileName))
            {
                dsCopy.Tables[FileInfoTableName].ImportRow(drFile);
                CopyReleaseRows(dsData, dsCopy, drFile["ReleaseID"].ToString());
            }
        }

        /// <summary>
        /// Copies the rows of one release: systems, OSes with their languages and service packs,
        /// and its devices with their PCI data, each device once.
        /// </summary>
        private static void CopyReleaseRows(DataSet dsData, DataSet dsCopy, string strReleaseID)
        {
            foreach (string strTableName in new[] { ReleaseSystemTableName, ReleaseOSesTableName, ReleaseOSLanguagesTableName,
                                                    ReleaseServicePacksTableName, ReleaseComponentsTableName })
            {
                foreach (DataRow drRelease in Select(dsData, strTableName, "ReleaseID", strReleaseID))
                {
                    dsCopy.Tables[strTableName].ImportRow(drRelease);
                    if (strTableName != ReleaseComponentsTableName)
                    {
                        continue;
                    }
                    string strDeviceGenID = drRelease["DeviceGenID"].ToString();
                    if (Select(dsCopy, ComponentInfoTableName, "DeviceGenID", strDeviceGenID).Length > 0)
                    {
                        continue;
                    }
                    foreach (string strDeviceTable in new[] { ComponentInfoTableName, PCIDataTableName })
                    {
                        foreach (DataRow drDevice in Select(dsData, strDeviceTable, "DeviceGenID", strDeviceGenID))
                        {
                            dsCopy.Tables[strDeviceTable].ImportRow(drDevice);
                        }
                    }
                }
            }
        }
    }
}
