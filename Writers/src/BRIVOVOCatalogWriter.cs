/*
 * Turns a repository DataSet into one catalog Manifest and reads such a file back. Writing puts
 * the catalog row's values on the root as attributes. It then adds one InventoryComponent per
 * inventory row and imports the entries built by the bundle and component writers, in that order.
 * Reading lets those same writers parse the file and merges their DataSets, then fills the catalog
 * row, each file row's BaseLocation and the inventory table. Both directions share the eight
 * inventory column and attribute pairs, so those values round-trip.
 */
namespace Writers
{
    using Interfaces.Write_Objects;
    using System.Data;
    using System.IO;
    using System.Xml;
    using Utilities;
    using Utilities.BRIVOVO;

    /// <summary>
    /// Writes the catalog document (Manifest with the catalog values, inventory collectors,
    /// bundles and components) from a repository DataSet, and reads a catalog file into one.
    /// </summary>
    public class BRIVOVOCatalogWriter : WriterBase
    {
        /// <summary>
        /// Table of bundle rows, handed to BRIVOVOBundleWriter in both directions.
        /// </summary>
        private string m_strBundleInfoTableName;

        private string m_strFileInfoTableName;

        /// <summary>
        /// Source for writing; Read builds and returns its own DataSet and leaves this one alone.
        /// </summary>
        private DataSet m_dsData;

        /// <summary>
        /// Inventory collector columns and the InventoryComponent attributes that hold them.
        /// </summary>
        private static readonly string[][] m_arrInventoryColumns =
        {
            new[] { "ReleaseID", "releaseID" }, new[] { "MD5Hash", "hashMD5" }, new[] { "Path", "path" },
            new[] { "DateTime", "dateTime" }, new[] { "ReleaseDate", "releaseDate" }, new[] { "VendorVersion", "vendorVersion" },
            new[] { "TorritixVersion", "torritixVersion" }, new[] { "OSCode", "osCode" }
        };

        /// <param name="strBundleInfoTable">The name of the bundle information table</param>
        /// <param name="strFileInfoTable">The name of the file information table</param>
        /// <param name="dsData">The repository DataSet to write from</param>
        public BRIVOVOCatalogWriter(string strBundleInfoTable, string strFileInfoTable, DataSet dsData)
        {
            m_strBundleInfoTableName = strBundleInfoTable;
            m_strFileInfoTableName = strFileInfoTable;
            m_dsData = dsData;
        }

        public override void Write(string strTarget)
        {
            // Save follows the UTF-16 declaration of the generated document, so the catalog file
            // is written in UTF-16.
            GenerateBRIVOVOCatalogDocument().Save(strTarget);
        }

        /// <summary>
        /// Reads a catalog file: components and bundles through their writers, the root's values
        /// into the catalog table with the file's full path as Location, and the inventory
        /// collectors. File rows get the repository files base path as BaseLocation.
        /// </summary>
        public override DataSet Read(string strTarget)
        {
            // Loaded here only for the root and inventory entries; the writers below read the file
            // themselves.
            XmlDocument doc = BRIVOVOComponentWriter.LoadDocument(strTarget);
            XmlNode rootNode = doc.SelectSingleNode("Manifest");

            DataSet dsData = new BRIVOVOComponentWriter(m_strFileInfoTableName, null).Read(strTarget);
            DataSet dsBundles = new BRIVOVOBundleWriter(m_strBundleInfoTableName, null).Read(strTarget);
            // Bundle data is merged only when the bundle reader returns a DataSet.
            if (dsBundles != null)
            {
                dsData.Merge(dsBundles);
            }
            BRIVOVOTableRelations.AddDefaultBundleTablesToDataSet(m_strBundleInfoTableName, ref dsData);
            BRIVOVOTableRelations.RelateBundlesToContents(ref dsData, m_strBundleInfoTableName, BRIVOVOTableRelations.BundleContentsTableName);

            BRIVOVOUtilities.SetCatalogName(BRIVOVOComponentWriter.Attribute(rootNode, "name"), dsData);
            BRIVOVOUtilities.SetBaseLocation(BRIVOVOComponentWriter.Attribute(rootNode, "baseLocation"), dsData);
            // Location is made absolute, so that with an empty baseLocation the files base path
            // can fall back to the catalog's own folder.
            BRIVOVOUtilities.SetCatalogURI(Path.GetFullPath(strTarget), dsData);
            DataRow drCatalog = dsData.Tables[BRIVOVOTableRelations.CatalogInfoTableName].Rows[0];
            // These assignments add no column, so ReleaseID, Description and DateTime must already
            // be in the catalog table; an absent attribute stores an empty string.
            drCatalog["ReleaseID"] = BRIVOVOComponentWriter.Attribute(rootNode, "releaseID");
            drCatalog["Description"] = BRIVOVOComponentWriter.Attribute(rootNode, "description");
            drCatalog["DateTime"] = BRIVOVOComponentWriter.Attribute(rootNode, "dateTime");

            // Computed only after the base location and URI are set, since it reads BaseLocation
            // and Location; e.g. no baseLocation and a file at C:\repo\cat.xml give C:\repo.
            string strFilesBasePath = BRIVOVOUtilities.CalculateRepositoryFilesBasePath(dsData);
            foreach (DataRow drFile in dsData.Tables[m_strFileInfoTableName].Rows)
            {
                // Every file row gets the same base, replacing what it had, so
                // ComputeFullFilePathForComponentRow can join it with SubFileLibDir and FileName.
                drFile["BaseLocation"] = strFilesBasePath;
            }

            // As with the catalog table, the inventory table is added when missing, before it is
            // looked up.
            BRIVOVOTableRelations.AddMissingTables(dsData, BRIVOVOTableRelations.InvColTableName);
            DataTable tblInventory = dsData.Tables[BRIVOVOTableRelations.InvColTableName];
            foreach (XmlNode invNode in doc.SelectNodes("Manifest/InventoryComponent"))
            {
                DataRow drInv = tblInventory.NewRow();
                foreach (string[] column in m_arrInventoryColumns)
                {
                    drInv[column[0]] = BRIVOVOComponentWriter.Attribute(invNode, column[1]);
                }
                tblInventory.Rows.Add(drInv);
            }

            return dsData;
        }

        /// <summary>
        /// The catalog Manifest: catalog values as root attributes (dateTime defaults to now), then
        /// InventoryComponent, SoftwareBundle and SoftwareComponent entries.
        /// </summary>
        public XmlDocument GenerateBRIVOVOCatalogDocument()
        {
            XmlDocument doc = XmlUtilites.GenerateEmptyUTF16XmlDocument();
            XmlElement rootNode = (XmlElement)BRIVOVOUtilities.CreateBRIVOVODocumentRootNode(doc);
            doc.AppendChild(rootNode);
            // Without a DataSet the Manifest gets no attributes or entries.
            if (m_dsData == null)
            {
                return doc;
            }

            DataTable tblCatalog = m_dsData.Tables[BRIVOVOTableRelations.CatalogInfoTableName];
            // A missing or empty catalog table leaves drCatalog null, and CatalogValue then
            // returns an empty string for every attribute.
            DataRow drCatalog = tblCatalog != null && tblCatalog.Rows.Count > 0 ? tblCatalog.Rows[0] : null;
            string strDateTime = CatalogValue(drCatalog, "DateTime");
            rootNode.SetAttribute("baseLocation", CatalogValue(drCatalog, "BaseLocation"));
            // An empty DateTime falls back to the current local time in catalog form.
            rootNode.SetAttribute("dateTime", strDateTime.Length > 0 ? strDateTime : BRIVOVOUtilities.GetBrivovoFormattedCurrentTime());
            rootNode.SetAttribute("releaseID", CatalogValue(drCatalog, "ReleaseID"));
            rootNode.SetAttribute("name", CatalogValue(drCatalog, "name"));
            rootNode.SetAttribute("description", CatalogValue(drCatalog, "Description"));

            if (m_dsData.Tables.Contains(BRIVOVOTableRelations.InvColTableName))
            {
                foreach (DataRow drInv in m_dsData.Tables[BRIVOVOTableRelations.InvColTableName].Rows)
                {
                    XmlElement invNode = doc.CreateElement("InventoryComponent");
                    invNode.SetAttribute("schemaVersion", "1.0");
                    foreach (string[] column in m_arrInventoryColumns)
                    {
                        // All eight columns must exist in the inventory table; DBNull values are
                        // written as empty attributes.
                        invNode.SetAttribute(column[1], drInv[column[0]].ToString());
                    }
                    rootNode.AppendChild(invNode);
                }
            }

            if (m_dsData.Tables.Contains(m_strBundleInfoTableName))
            {
                // The bundle writer builds a separate document, and only its root's children are
                // imported.
                XmlDocument bundleDoc = new BRIVOVOBundleWriter(m_strBundleInfoTableName, m_dsData).GenerateBRIVOVOBundleDocument();
                AppendEntries(bundleDoc, rootNode);
            }
            // Components are added even without a bundle table; with no file table the component
            // document is empty and adds nothing.
            AppendEntries(new BRIVOVOComponentWriter(m_strFileInfoTableName, m_dsData).GenerateBRIVOVOComponentDocument(), rootNode);

            return doc;
        }

        private static void AppendEntries(XmlDocument sourceDoc, XmlNode rootNode)
        {
            foreach (XmlNode entry in sourceDoc.DocumentElement.ChildNodes)
            {
                // Nodes from another document must be imported before they can be appended; the
                // deep import copies each entry with its children and leaves the source document
                // unchanged.
                rootNode.AppendChild(rootNode.OwnerDocument.ImportNode(entry, true));
            }
        }

        private static string CatalogValue(DataRow drCatalog, string strColumn)
        {
            // A missing row or column yields an empty attribute instead of an error.
            if (drCatalog == null || !drCatalog.Table.Columns.Contains(strColumn))
            {
                return string.Empty;
            }
            return drCatalog[strColumn].ToString();
        }
    }
}
