using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Utilities.BRIVOVO
{
    /// <summary>
    /// Catalog-level values of the repository DataSet, the catalog root element and the file paths
    /// of component rows.
    /// </summary>
    public static class BRIVOVOUtilities
    {
        /// <summary>
        /// How a custom bundle script goes into a Linux ISO: not at all, copied beside the default
        /// apply script, or in place of it. Each choice has one value under the several names
        /// callers give it.
        /// </summary>
        public enum enumCustomScript
        {
            NA = 0,
            NoScript = NA,
            none = NA,
            BRIVOVO_NONE = NA,
            Parameter = 1,
            AppendScript = Parameter,
            postBoot = Parameter,
            BRIVOVO_APPEND = Parameter,
            Replace = 2,
            ReplaceScript = Replace,
            outBoot = Replace,
            BRIVOVO_REPLACE = Replace
        }

        public static void SetBaseLocation(string strBaseLocation, DataSet dsData)
        {
            SetCatalogValue(dsData, "BaseLocation", strBaseLocation);
        }

        public static void SetCatalogName(string strName, DataSet dsData)
        {
            SetCatalogValue(dsData, "name", strName);
        }

        /// <summary>
        /// Sets where the catalog file itself is (the Location column).
        /// </summary>
        public static void SetCatalogURI(string strLocation, DataSet dsData)
        {
            SetCatalogValue(dsData, "Location", strLocation);
        }

        /// <summary>
        /// The catalog's releaseID, or null when the DataSet holds none.
        /// </summary>
        public static string GetCatalogID(DataSet dsData)
        {
            DataTable dt = dsData.Tables[BRIVOVOTableRelations.CatalogInfoTableName];
            if (dt == null || dt.Rows.Count == 0 || !dt.Columns.Contains("ReleaseID") || dt.Rows[0].IsNull("ReleaseID"))
            {
                return null;
            }
            return dt.Rows[0]["ReleaseID"].ToString();
        }

        /// <summary>
        /// The Manifest element that catalog, bundle and package documents hang their entries on.
        /// It is created, not appended.
        /// </summary>
        public static XmlNode CreateBRIVOVODocumentRootNode(XmlDocument doc)
        {
            return doc.CreateElement("Manifest");
        }

        /// <summary>
        /// Where the repository's files are: the catalog's base location, or when that is empty the
        /// folder of the catalog file; empty when neither is known.
        /// </summary>
        public static string CalculateRepositoryFilesBasePath(DataSet dsData)
        {
            DataTable dt = dsData.Tables[BRIVOVOTableRelations.CatalogInfoTableName];
            if (dt == null || dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            string strBaseLocation = dt.Rows[0]["BaseLocation"].ToString().Trim();
            if (strBaseLocation.Length > 0)
            {
                return strBaseLocation;
            }
            string strLocation = dt.Rows[0]["Location"].ToString().Trim();
            if (strLocation.Length == 0)
            {
                return string.Empty;
            }
            return Path.GetDirectoryName(strLocation) ?? string.Empty;
        }

        /// <summary>
        /// BaseLocation, SubFileLibDir and FileName of a file row joined into the path to fetch it
        /// from, e.g. "ftp.example.com/FOLDER1/x.exe" or "C:\repo\FOLDER1\x.exe". Local folders take
        /// the platform separator, other locations "/".
        /// </summary>
        public static string ComputeFullFilePathForComponentRow(DataRow drFile)
        {
            string strBase = drFile["BaseLocation"].ToString().Trim();
            string strSubDir = drFile["SubFileLibDir"].ToString().Trim();
            string strFileName = drFile["FileName"].ToString().Trim();
            bool bLocal = strBase.IndexOf("://", StringComparison.Ordinal) < 0 && Path.IsPathRooted(strBase);
            char chSeparator = bLocal ? Path.DirectorySeparatorChar : '/';
            strSubDir = strSubDir.Replace('\\', '/').Trim('/').Replace('/', chSeparator);

            string strPath = strBase.TrimEnd('/', '\\');
            if (strSubDir.Length > 0)
            {
                strPath += chSeparator + strSubDir;
            }
            return strPath + chSeparator + strFileName;
        }

        /// <summary>
        /// The current local time in catalog form, e.g. "2011-03-04T10:15:00-06:00".
        /// </summary>
        public static string GetBrivovoFormattedCurrentTime()
        {
            return DateTime.Now.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sszzz", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes one value into the single catalog row, adding the catalog table or row first when
        /// the DataSet has none.
        /// </summary>
        private static void SetCatalogValue(DataSet dsData, string strColumn, string strValue)
        {
            BRIVOVOTableRelations.AddMissingTables(dsData, BRIVOVOTableRelations.CatalogInfoTableName);
            DataTable dt = dsData.Tables[BRIVOVOTableRelations.CatalogInfoTableName];
            if (!dt.Columns.Contains(strColumn))
            {
                dt.Columns.Add(strColumn);
            }
            if (dt.Rows.Count == 0)
            {
                dt.Rows.Add(dt.NewRow());
            }
            dt.Rows[0][strColumn] = strValue;
        }
    }
}
