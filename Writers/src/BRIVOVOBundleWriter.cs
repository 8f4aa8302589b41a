/*
 * Converts bundle data between a DataSet and XML in both directions. Read parses a manifest's
 * SoftwareBundle elements into three tables (bundles, target systems and bundle contents) and then
 * relates bundles to their contents. The generate methods walk the bundle table and rebuild each
 * SoftwareBundle element from those same tables through the private Generate helpers. m_dsData is
 * the state every path shares: the constructor fills it with a copy of the caller's data, and Read
 * replaces it. Output goes either into one manifest document (Write) or into one document per
 * bundle saved beneath a target directory (WriteBundleXml).
 */
namespace Writers
{
    using Interfaces.Write_Objects;
    using Utilities;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Xml;
    using Utilities.BRIVOVO;

    /// <summary>
    /// A class to handle the creation of BRIVOVO bundle query results
    /// </summary>
    public class BRIVOVOBundleWriter : WriterBase
    {
        /// <summary>
        /// Name of the table in m_dsData whose rows are the bundles; Read, GenerateBundleDocuments
        /// and GenerateBRIVOVOBundleDocument all look the bundle table up by this name.
        /// </summary>
        private string m_strBundleInfoTableName;

        /// <summary>
        /// Working data: either a copy of the constructor's DataSet or the DataSet that Read
        /// builds; it is null if the constructor got null and Read has not run.
        /// </summary>
        private DataSet m_dsData;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strBundleInfoTable">The name of the bundle information table</param>
        /// <param name="dsData">The DataSet passed in to export from</param>
        public BRIVOVOBundleWriter(string strBundleInfoTable, DataSet dsData)
        {
            m_strBundleInfoTableName = strBundleInfoTable;
            // With a null DataSet nothing is copied and m_dsData stays null;
            // GenerateBRIVOVOBundleDocument then returns only the root.
            if (dsData != null)
            {
                // Copy detaches the writer from the caller's DataSet, so relating tables below
                // does not alter the caller's object.
                m_dsData = dsData.Copy();
                // Bundle rows are related to their contents only when that table exists; without
                // it the copied data is kept as it is.
                if (m_dsData.Tables.Contains(BRIVOVOTableRelations.BundleContentsRelationName))
                {
                    BRIVOVOTableRelations.RelateBundlesToContents(ref m_dsData, m_strBundleInfoTableName, BRIVOVOTableRelations.BundleContentsRelationName);
                }
            }
        }

        /// <summary>
        /// Writes an Xml encoded string of the BRIVOVO bundles relationships
        /// </summary>
        /// <param name="strTarget">Target file/location where the xml file will be written</param>
        public override void Write(string strTarget)
        {
            // The whole manifest is built in memory and then saved, so a null data set still
            // yields a file holding just the root element.
            XmlDocument doc = GenerateBRIVOVOBundleDocument();
            doc.Save(strTarget);
        }

        /// <summary>
        /// Reads bundle information from an Xml file
        /// </summary>
        /// <param name="strTarget">The file name/location</param>
        /// <returns>The DataSet that represents the relationships between the bundles and the files that they hold</returns>
        public override DataSet Read(string strTarget)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the file, such as DTDs or
            // entities, are not fetched while loading.
            doc.XmlResolver = null;

            doc.Load(strTarget);

            XmlNodeList lstBundleNodes = doc.SelectNodes("Manifest/SoftwareBundle");

            // A file with no Manifest/SoftwareBundle elements yields null rather than an empty
            // DataSet, and m_dsData is left unchanged.
            if (lstBundleNodes.Count == 0)
            {
                return null;
            }

            // From here on m_dsData holds fresh tables, and any data the constructor copied is
            // discarded.
            m_dsData = new DataSet();

            BRIVOVOTableRelations.AddDefaultBundleTablesToDataSet(m_strBundleInfoTableName, ref m_dsData);

            DataTable tblBundles = m_dsData.Tables[m_strBundleInfoTableName];
            DataTable tblSystems = m_dsData.Tables[BRIVOVOTableRelations.ReleaseSystemTableName];
            DataTable tblBundleContents = m_dsData.Tables[BRIVOVOTableRelations.BundleContentsRelationName];

            foreach (XmlNode bundleNode in lstBundleNodes)
            {
                DataRow drBundle = tblBundles.NewRow();
                // The bundleID, dateTime, vendorVersion and path attributes are required: a
                // missing one makes the attribute indexer return null, and .Value then throws.
                string strBundleID = bundleNode.Attributes["bundleID"].Value;
                TableOperations.AddValueToDataRow(ref drBundle, "BundleID", strBundleID);

                string strBundleReleaseDateTime = bundleNode.Attributes["dateTime"].Value;
                TableOperations.AddValueToDataRow(ref drBundle, "dateTime", strBundleReleaseDateTime);

                string strBundleVersion = bundleNode.Attributes["vendorVersion"].Value;
                TableOperations.AddValueToDataRow(ref drBundle, "BundleVersion", strBundleVersion);

                string path = bundleNode.Attributes["path"].Value;
                TableOperations.AddValueToDataRow(ref drBundle, "path", path);

                // Either read each node or leave it alone
                XmlNode selectedNode = bundleNode.SelectSingleNode("./Name/Display");
                // Name/Display is required as well, while Description, Category and
                // RevisionHistory below are optional and simply leave their columns unset.
                string strDisplayName = selectedNode.InnerText;
                TableOperations.AddValueToDataRow(ref drBundle, "Display", strDisplayName);

                selectedNode = bundleNode.SelectSingleNode("./Description/Display");
                if (selectedNode != null)
                {
                    string strDescription = selectedNode.InnerText;
                    TableOperations.AddValueToDataRow(ref drBundle, "Description", strDescription);
                }

                selectedNode = bundleNode.SelectSingleNode("./Category/Display");
                if (selectedNode != null)
                {
                    string strDescription = selectedNode.InnerText;
                    TableOperations.AddValueToDataRow(ref drBundle, "CategoryDisplay", strDescription);
                }

                XmlNodeList lstTargetSystems = bundleNode.SelectNodes("./TargetSystems/Brand");
                // Each Brand adds one row to the systems table keyed by the bundle ID; a Brand
                // without a Model records an empty system ID and model name.
                foreach (XmlNode brandNode in lstTargetSystems)
                {
                    string brandKey = "";
                    string brandPrefix = "";
                    string brandDisplay = "";
                    if (brandNode != null)
                    {
                        brandKey = brandNode.Attributes["key"].Value;
                        brandPrefix = brandNode.Attributes["prefix"].Value;
                        XmlNode brandDisplayNode = brandNode.SelectSingleNode("./Display");
                        brandDisplay = brandDisplayNode.InnerText;
                    }

                    XmlNode modelNode = brandNode.SelectSingleNode("./Model");
                    string biosId = "";
                    string modelDisplay = "";
                    if (modelNode != null)
                    {
                        biosId = modelNode.Attributes["systemID"].Value;
                        XmlNode modelDisplayNode = modelNode.SelectSingleNode("./Display");
                        modelDisplay = modelDisplayNode.InnerText;
                    }

                    // BIOSID on the bundle row is overwritten for every Brand, so only the last
                    // Brand's system ID stays there; the full list lives in the systems table.
                    TableOperations.AddValueToDataRow(ref drBundle, "BIOSID", biosId);

                    DataRow drReleaseToSystem = tblSystems.NewRow();
                    TableOperations.AddValueToDataRow(ref drReleaseToSystem, "ReleaseID", strBundleID);
                    TableOperations.AddValueToDataRow(ref drReleaseToSystem, "BIOSID", biosId);

                    TableOperations.AddValueToDataRow(ref drReleaseToSystem, "BrandAbbrev", brandPrefix);
                    TableOperations.AddValueToDataRow(ref drReleaseToSystem, "BrandID", brandKey);
                    TableOperations.AddValueToDataRow(ref drReleaseToSystem, "BrandName", brandDisplay);
                    TableOperations.AddValueToDataRow(ref drReleaseToSystem, "ModelName", modelDisplay);
                    tblSystems.Rows.Add(drReleaseToSystem);
                }

                BRIVOVOComponentWriter.ReadSupportedOperatingSystemsData(m_dsData, bundleNode);

                XmlNodeList lstOSNodes = bundleNode.SelectNodes("./TargetOSes/OperatingSystem");
                // Each OperatingSystem element overwrites the OS column, so the last one decides.
                // An osVendor equal to the literal below gives the Windows value, any other vendor
                // gives the Linux value, and no elements at all gives the None value.
                foreach (XmlNode osNode in lstOSNodes)
                {
                    string strOSVendorName = osNode.Attributes["osVendor"].Value;
                    if (strOSVendorName.Equals("Microsoft"))
                    {
                        TableOperations.AddValueToDataRow(ref drBundle, "OS", BRIVOVOBundles.WindowsBundle);                        
                    }
                    else
                    {
                        TableOperations.AddValueToDataRow(ref drBundle, "OS", BRIVOVOBundles.LinuxBundle);
                    }
                }

                if (lstOSNodes.Count == 0)
                {
                    TableOperations.AddValueToDataRow(ref drBundle, "OS", BRIVOVOBundles.NoneBundle);
                }

                 selectedNode = bundleNode.SelectSingleNode("./RevisionHistory/Display");
                if (selectedNode != null)
                {
                    string revHis = selectedNode.InnerText;
                    TableOperations.AddValueToDataRow(ref drBundle, "RevisionHistory", revHis);
                }

                XmlNodeList lstPackageNodes = bundleNode.SelectNodes("./Contents/Package");
                // Each Contents/Package becomes one contents row that pairs the bundle ID with the
                // package path, stored as FileName.
                foreach (XmlNode pkgNode in lstPackageNodes)
                {
                    string strPackageName = pkgNode.Attributes["path"].Value;

                    DataRow drBundleContents = tblBundleContents.NewRow();

                    TableOperations.AddValueToDataRow(ref drBundleContents, "BundleID", strBundleID);
                    TableOperations.AddValueToDataRow(ref drBundleContents, "FileName", strPackageName);

                    tblBundleContents.Rows.Add(drBundleContents);
                }                

                // The bundle row is added only after all its columns have been set.
                tblBundles.Rows.Add(drBundle);
            }

            // Relating once, after all rows are loaded, lets every contents row find its bundle.
            // Returning a copy keeps later edits by the caller out of m_dsData.
            BRIVOVOTableRelations.RelateBundlesToContents(ref m_dsData, tblBundles.TableName, tblBundleContents.TableName);

            return m_dsData.Copy();
        }

        /// <summary>
        /// A method that will write bundle xml into individual files
        /// </summary>
        /// <param name="strTarget">The directory that the bundles should be written to</param>
        /// <param name="dsData">The dataset that holds the bundle information</param>
        public static void WriteBundleXml(string strTarget, DataSet dsData)
        {
            // A throwaway writer over the bundles table produces one document per bundle row.
            BRIVOVOBundleWriter writer = new BRIVOVOBundleWriter(BRIVOVOTableRelations.BundlesTableName, dsData);
            List<XmlDocument> lstBundleDocs = writer.GenerateBundleDocuments();
            // The base directory is normalized to end in a separator, so the prefix test below
            // cannot accept a sibling such as C:\out2 when the target is C:\out.
            string strBaseDirectory = Path.GetFullPath(strTarget + "\\");
            if (!strBaseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                strBaseDirectory += Path.DirectorySeparatorChar;
            }
            foreach (XmlDocument doc in lstBundleDocs)
            {
                string strBundlePath = GetFileNameFromBundleDoc(doc);
                // A document whose root is not SoftwareBundle gives no path and is skipped.
                if (strBundlePath != null)
                {
                    FileInfo fi = new FileInfo(strTarget + "\\" + strBundlePath);
                    // The bundle's path attribute is resolved against the target. If it climbs out
                    // of the target, as ..\x.xml does, the full name no longer starts with the
                    // base directory and the document is not written.
                    if (!fi.FullName.StartsWith(strBaseDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    // Subfolders named in the bundle path are created before saving if they do not
                    // exist yet.
                    if (!Directory.Exists(fi.Directory.FullName))
                    {
                        Directory.CreateDirectory(fi.Directory.FullName);
                    }
                    doc.Save(fi.FullName);
                }
            }
        }

        private static string GetFileNameFromBundleDoc(XmlDocument doc)
        {
            // Returns the path attribute of the SoftwareBundle root, or null when the root has
            // another name; a root without a path attribute throws.
            XmlNode rootNode = doc.SelectSingleNode("SoftwareBundle");
            if (rootNode == null)
            {
                return null;
            }

            string strPath = rootNode.Attributes["path"].Value;

            return strPath;
        }

        /// <summary>
        /// Generates a list of xml documents for each bundle
        /// </summary>
        /// <returns>List of xml documents containing information on each bundle</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public List<XmlDocument> GenerateBundleDocuments()
        {
            DataTable tblBundles = m_dsData.Tables[m_strBundleInfoTableName];

            List<XmlDocument> lstBundleDocs = new List<XmlDocument>();

            // Each bundle gets its own fresh document, and its nodes are created by that document,
            // because an XmlDocument only accepts child nodes it created itself.
            foreach (DataRow drBundle in tblBundles.Rows)
            {
                XmlDocument doc = XmlUtilites.GenerateEmptyUTF16XmlDocument();

                XmlNode bundleNode = GenerateBundleNode(drBundle, doc);
                if (bundleNode != null)
                {
                    doc.AppendChild(bundleNode);
                    lstBundleDocs.Add(doc);
                }
            }

            return lstBundleDocs;
        }

        /// <summary>
        /// Generates the pack xml for a given DataSet of data
        /// </summary>        
        /// <returns>An Xml encoded BrivoVo manifest file</returns>
        public XmlDocument GenerateBRIVOVOBundleDocument()
        {
            XmlDocument doc = XmlUtilites.GenerateEmptyUTF16XmlDocument();

            // The root comes first, so with no data the result holds only that root.
            XmlNode rootNode = BRIVOVOUtilities.CreateBRIVOVODocumentRootNode(doc);
            doc.AppendChild(rootNode);

            if (m_dsData == null)
            {
                return doc;
            }

            DataTable tblBundles = m_dsData.Tables[m_strBundleInfoTableName];

            // All bundles share this single document and are appended under the root in table row
            // order.
            foreach (DataRow drBundle in tblBundles.Rows)
            {
                XmlNode bundleNode = GenerateBundleNode(drBundle, doc);
                if (bundleNode != null)
                {
                    rootNode.AppendChild(bundleNode);
                }
            }

            return doc;
        }

        /// <summary>
        /// The name of the table that holds the bundle information within m_dsData
        /// </summary>
        public string PrimaryTableName
        {
            get { return m_strBundleInfoTableName; }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private XmlNode GenerateBundleNode(DataRow drBundle, XmlDocument doc)
        {            
            // Children are appended in a fixed order: Name, ComponentType, Description, Category,
            // TargetSystems, TargetOSes, RevisionHistory, ImportantInfo and Contents.
            XmlNode bundleNode = GenerateBasicBundleXml(drBundle, m_dsData, doc);

            XmlNode nameNode = GenerateNameNode(drBundle, doc);
            bundleNode.AppendChild(nameNode);

            XmlNode componentTypeNode = GenerateComponentTypeNode(doc);
            bundleNode.AppendChild(componentTypeNode);

            XmlNode descriptionNode = GenerateDescriptionNode(drBundle, doc);
            bundleNode.AppendChild(descriptionNode);

            XmlNode categoryNode = GenerateCategoryNode(drBundle, doc);
            bundleNode.AppendChild(categoryNode);

            XmlNode targetSystemsNode = GenerateTargetSystems(drBundle, m_dsData, doc);
            // TargetSystems is left out when no systems row names this bundle.
            if (targetSystemsNode != null)
            {
                bundleNode.AppendChild(targetSystemsNode);
            }

            // The TargetOSes element comes from the component writer and is matched on this
            // bundle's ID.
            XmlNode osNode = BRIVOVOComponentWriter.CreateOperatingSystemsNode("TargetOSes", drBundle["BundleID"].ToString(), m_dsData, doc);
            bundleNode.AppendChild(osNode);

            XmlNode revHistNode = GenerateRevisionHistory(drBundle, doc);
            bundleNode.AppendChild(revHistNode);

            XmlNode impInfoNode = GenerateImportantInfo(doc);
            bundleNode.AppendChild(impInfoNode);

            XmlNode bundleContentsNode = GenerateBundleContents(drBundle, m_dsData, doc);
            bundleNode.AppendChild(bundleContentsNode);

            return bundleNode;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private static XmlNode GenerateRevisionHistory(DataRow drBundle, XmlDocument doc)
        {
            XmlElement revHist = doc.CreateElement("RevisionHistory");
            XmlElement revHistDisp = doc.CreateElement("Display");
            revHistDisp.SetAttribute("lang", "en");
            // The bundle row needs a RevisionHistory column; a DBNull value becomes an empty
            // Display text, because DBNull converts to an empty string.
            revHistDisp.InnerText = drBundle["RevisionHistory"].ToString().Trim();
            revHist.AppendChild(revHistDisp);
            return revHist;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private static XmlNode GenerateImportantInfo(XmlDocument doc)
        {
            // Only constant values go into this element, and its Display carries a language but no
            // text.
            XmlElement importantInfo = doc.CreateElement("ImportantInfo");
            importantInfo.SetAttribute("URL", "http://support.torritix.com");
            XmlElement importantInfoDisp = doc.CreateElement("Display");
            importantInfoDisp.SetAttribute("lang", "en");
            importantInfo.AppendChild(importantInfoDisp);
            return importantInfo;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private static XmlNode GenerateCategoryNode(DataRow drBundle, XmlDocument doc)
        {
            XmlElement categoryNode = doc.CreateElement("Category");
            // The category value is constant; only the display text comes from the CategoryDisplay
            // column, trimmed.
            categoryNode.SetAttribute("value", "SM");
            XmlElement displayName = doc.CreateElement("Display");
            displayName.SetAttribute("lang", "en");
            displayName.InnerText = drBundle["CategoryDisplay"].ToString().Trim();
            categoryNode.AppendChild(displayName);
            return categoryNode;            
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private static XmlNode GenerateDescriptionNode(DataRow drBundle, XmlDocument doc)
        {
            XmlElement descNode = doc.CreateElement("Description");
            XmlElement displayName = doc.CreateElement("Display");
            displayName.SetAttribute("lang", "en");
            // Description text is written as stored, without the trimming applied to category and
            // revision history.
            displayName.InnerText = drBundle["Description"].ToString();
            descNode.AppendChild(displayName);
            return descNode;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private static XmlNode GenerateComponentTypeNode(XmlDocument doc)
        {
            XmlElement compNode = doc.CreateElement("ComponentType");
            // Both the type value and its display text are constants, the same for every bundle.
            compNode.SetAttribute("value", "SBDL");
            XmlElement displayName = doc.CreateElement("Display");
            displayName.SetAttribute("lang", "en");
            displayName.InnerText = "Torritix System Bundle";
            compNode.AppendChild(displayName);

            return compNode;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private static XmlNode GenerateNameNode(DataRow drBundle, XmlDocument doc)
        {
            XmlElement nameNode = doc.CreateElement("Name");
            XmlElement displayNameNode = doc.CreateElement("Display");
            displayNameNode.SetAttribute("lang", "en");
            // The name comes from the Display column untrimmed; Read fills this column from
            // Name/Display.
            displayNameNode.InnerText = drBundle["Display"].ToString();
            nameNode.AppendChild(displayNameNode);
            return nameNode;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        private static XmlNode GenerateTargetSystems(DataRow drBundle, DataSet dsData, XmlDocument doc)
        {
            XmlElement tgtSystems = doc.CreateElement("TargetSystems");

            DataTable tblTargetSys = dsData.Tables[BRIVOVOTableRelations.ReleaseSystemTableName];

            // DataTable.Select picks the systems rows whose ReleaseID equals this bundle's ID, the
            // same key Read stores for each Brand.
            DataRow[] modelRows = tblTargetSys.Select("ReleaseID='" + drBundle["BundleID"] + "'");

            // Returning null instead of an empty element lets GenerateBundleNode leave
            // TargetSystems out entirely.
            if (modelRows == null || modelRows.Length == 0)
            {
                return null;
            }

            foreach (DataRow model in modelRows)
            {
                string strBrandID = model["BrandID"].ToString().Trim();
                string strBrandAbbrev = model["BrandAbbrev"].ToString().Trim();
                string strBrandName = model["BrandName"].ToString().Trim();

                string strBiosID = model["BIOSID"].ToString().Trim();
                string strModelName = model["ModelName"].ToString().Trim();

                XmlElement brand = doc.CreateElement("Brand");
                brand.SetAttribute("key", strBrandID);
                brand.SetAttribute("prefix", strBrandAbbrev);
                XmlElement displayName = doc.CreateElement("Display");
                displayName.SetAttribute("lang", "en");
                displayName.InnerText = strBrandName;
                brand.AppendChild(displayName);
                XmlElement modelElement = doc.CreateElement("Model");
                int biosLength = strBiosID.Length;
                // System IDs of odd length get one leading zero: 4A5 becomes 04A5 and 1234 stays
                // as it is. An empty ID has length 0, which is even, so it stays empty.
                if (biosLength % 2 != 0)
                {
                    strBiosID = "0" + strBiosID;
                }

                modelElement.SetAttribute("systemID", strBiosID);
                XmlElement modDisplayName = doc.CreateElement("Display");
                modDisplayName.SetAttribute("lang", "en");
                modDisplayName.InnerText = strModelName;
                modelElement.AppendChild(modDisplayName);
                brand.AppendChild(modelElement);
                tgtSystems.AppendChild(brand);
            }

            return tgtSystems;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        private static XmlNode GenerateBasicBundleXml(DataRow drBundle, DataSet dsData, XmlDocument doc)
        {            
            XmlElement bundleNode = doc.CreateElement("SoftwareBundle");
            bundleNode.SetAttribute("schemaVersion", "1.0");
            string strBundleID = drBundle["BundleID"].ToString().Trim();
            string strId = drBundle["BundleID"].ToString().Trim();
            // Both releaseID and bundleID carry the same trimmed BundleID value; bundleID,
            // dateTime, vendorVersion and path are the attributes Read takes back.
            bundleNode.SetAttribute("releaseID", strBundleID);
            bundleNode.SetAttribute("bundleID", strId);
            string strDateTime = drBundle["dateTime"].ToString().Trim();
            bundleNode.SetAttribute("dateTime", strDateTime);
            string strVersion = drBundle["BundleVersion"].ToString().Trim();
            bundleNode.SetAttribute("vendorVersion", strVersion);
            string path = drBundle["path"].ToString().Trim();
            bundleNode.SetAttribute("path", path);
            return bundleNode;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        private static XmlNode GenerateBundleContents(DataRow drBundle, DataSet dsData, XmlDocument doc)
        {
            XmlElement contentsNode = doc.CreateElement("Contents");

            string strBundleID = drBundle["BundleID"].ToString().ToLower();

            List<DataRow> lstBundleContentsRowsForBundle = new List<DataRow>();

            DataTable dtBundleContents = dsData.Tables[BRIVOVOTableRelations.BundleContentsTableName];

            foreach (DataRow drBundleContents in dtBundleContents.Rows)
            {
                // Both sides are lowercased, so a contents row with BundleID Abc belongs to bundle
                // ABC.
                if (drBundleContents["BundleID"].ToString().ToLower() == strBundleID)
                {
                    lstBundleContentsRowsForBundle.Add(drBundleContents);
                }
            }

            // This is a working copy: GetBiosFiles takes the BIOS rows out of it, so the remaining
            // rows are written first and the BIOS rows last, each group in its original order.
            List<DataRow> drLstFiles = new List<DataRow>(lstBundleContentsRowsForBundle);
            {
                List<DataRow> drLstBIOSFiles = GetBiosFiles(dsData, ref drLstFiles);

                // drLstBIOSFiles has moved to the end

                foreach (DataRow drFile in drLstFiles)
                {
                    AppendFilePackageElement(drFile, doc, ref contentsNode);
                }
                foreach (DataRow drBIOSFile in drLstBIOSFiles)
                {
                    AppendFilePackageElement(drBIOSFile, doc, ref contentsNode);
                }
            }

            return contentsNode;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private static void AppendFilePackageElement(DataRow drFile, XmlDocument doc, ref XmlElement node)
        {
            XmlElement bundleElement = doc.CreateElement("Package");
            // Each Package element holds only the trimmed FileName as its path, which is where
            // Read takes a package's path from.
            string strElementPath = drFile["FileName"].ToString().Trim();
            bundleElement.SetAttribute("path", strElementPath);
            node.AppendChild(bundleElement);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private static List<DataRow> GetBiosFiles(DataSet dsData, ref List<DataRow> drLstFiles)
        {
            // Splits BIOS packages out of drLstFiles in place and returns them, using the first
            // source that exists: a file-info table looked up by FileName and read for TypeCode,
            // else a file-info relation read for FileType, else the text BIOS in the file name.
            List<DataRow> lstBIOSFiles = new List<DataRow>();
            
            if (dsData.Tables.Contains(BRIVOVOTableRelations.FileInfoTableName))
            {
                DataTable dtFileInfo = dsData.Tables[BRIVOVOTableRelations.FileInfoTableName];

                for (int i = 0; i < drLstFiles.Count; ++i)
                {
                    DataRow tempFile = drLstFiles[i];
                    DataRow[] foundFiles = dtFileInfo.Select("FileName='" + tempFile["FileName"] + "'");
                    // Only the first file-info row with that name counts; a file with no matching
                    // row stays in the regular list.
                    if (foundFiles.Length > 0)
                    {
                        DataRow fileInfoRow = foundFiles[0];
                        string strTypeCode = fileInfoRow["TypeCode"].ToString().Trim();
                        if (strTypeCode.Equals("BIOS"))
                        {
                            lstBIOSFiles.Add(tempFile);
                            drLstFiles.Remove(tempFile);
                            // After Remove, the next row shifts into index i, so i is stepped
                            // back. For [A, B, C] with B a BIOS file, i drops from 1 to 0 and then
                            // rises to 1 again, so C is still checked.
                            i--;
                        }
                    }
                }
            }
            else if (dsData.Relations.Contains(BRIVOVOTableRelations.FileInfoRelationName))
            {
                for (int i = 0; i < drLstFiles.Count; ++i)
                {
                    DataRow tempFile = drLstFiles[i];
                    // Here the file info is found through the relation's child rows instead of a
                    // name lookup, and the type is read from the FileType column.
                    DataRow[] relatedFiles = tempFile.GetChildRows(BRIVOVOTableRelations.FileInfoRelationName);
                    if (relatedFiles.Length > 0)
                    {
                        DataRow fileInfoRow = relatedFiles[0];
                        string strTypeCode = fileInfoRow["FileType"].ToString().Trim();
                        if (strTypeCode.Equals("BIOS"))
                        {
                            lstBIOSFiles.Add(tempFile);
                            drLstFiles.Remove(tempFile);
                            i--;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < drLstFiles.Count; ++i)
                {
                    DataRow tempFile = drLstFiles[i];
                    string strPath = tempFile["FileName"].ToString();
                    // With no file info available, a case-sensitive search for BIOS in the file
                    // name decides, so a file named bios.exe stays in the regular list.
                    if (strPath.Contains("BIOS"))
                    {
                        lstBIOSFiles.Add(tempFile);
                        drLstFiles.Remove(tempFile);
                        i--;
                    }
                }
            }

            return lstBIOSFiles;
        }        
    }
}
