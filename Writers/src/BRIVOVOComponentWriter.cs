/*
 * Converts between the file table of a repository DataSet and the SoftwareComponent elements of a
 * Manifest, in both directions. Writing builds one element per file row and pulls the release's
 * devices, systems and operating systems from related tables of the row's own DataSet by
 * ReleaseID. Reading turns each element into a file row, then fills the system, OS, service pack,
 * language, device and PCI tables under the same releaseID. LoadDocument, Attribute and the OS
 * read and write pair are shared with the catalog and bundle writers. AddRow fills tables by
 * position, so column order must match each call.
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
    /// Writes the SoftwareComponent entries of a BRIVOVO manifest from the file table of a DataSet
    /// and reads them back into the file, system, OS and device tables.
    /// </summary>
    public class BRIVOVOComponentWriter : WriterBase
    {
        /// <summary>
        /// Name of the table whose rows become SoftwareComponent entries, and which Read fills.
        /// </summary>
        private string m_strFileInfoTableName;

        /// <summary>
        /// Source for GenerateBRIVOVOComponentDocument; Read replaces it with the DataSet it
        /// builds, so a later write from the same instance emits what was read.
        /// </summary>
        private DataSet m_dsData;

        /// <param name="strFileInfoTable">The name of the file information table</param>
        /// <param name="dsData">The DataSet to write from; may be null when only reading</param>
        public BRIVOVOComponentWriter(string strFileInfoTable, DataSet dsData)
        {
            m_strFileInfoTableName = strFileInfoTable;
            m_dsData = dsData;
        }

        public override void Write(string strTarget)
        {
            GenerateBRIVOVOComponentDocument().Save(strTarget);
        }

        /// <summary>
        /// Reads every Manifest/SoftwareComponent of the file into a new DataSet. Each path is split
        /// into SubFileLibDir and FileName, e.g. "FOLDER1/x.exe" into "FOLDER1" and "x.exe".
        /// </summary>
        public override DataSet Read(string strTarget)
        {
            XmlDocument doc = LoadDocument(strTarget);

            // A fresh DataSet on each call, so rows from an earlier Read never mix in.
            m_dsData = new DataSet();
            BRIVOVOTableRelations.AddDefaultComponentTablesToDataSet(m_strFileInfoTableName, ref m_dsData);
            DataTable tblFiles = m_dsData.Tables[m_strFileInfoTableName];

            foreach (XmlNode componentNode in doc.SelectNodes("Manifest/SoftwareComponent"))
            {
                DataRow drFile = tblFiles.NewRow();
                string strReleaseID = Attribute(componentNode, "releaseID");
                string strPath = Attribute(componentNode, "path");
                // Either separator counts. "A\B/x.exe" gives index 3, FileName "x.exe" and
                // SubFileLibDir "A\B"; "x.exe" gives -1 and the whole path as FileName; "/x.exe"
                // gives 0, and the empty prefix is dropped.
                int iSeparator = strPath.LastIndexOfAny(new[] { '/', '\\' });
                drFile["FileName"] = strPath.Substring(iSeparator + 1);
                drFile["SubFileLibDir"] = iSeparator > 0 ? strPath.Substring(0, iSeparator) : string.Empty;
                drFile["ReleaseID"] = strReleaseID;
                drFile["MD5Hash"] = Attribute(componentNode, "hashMD5");
                // The component's dateTime is stored as ExternalPromoDate, the column
                // GenerateComponentNode writes back as dateTime.
                drFile["ExternalPromoDate"] = Attribute(componentNode, "dateTime");
                drFile["ReleaseDate"] = Attribute(componentNode, "releaseDate");
                drFile["VendorVersion"] = Attribute(componentNode, "vendorVersion");
                drFile["TorritixVersion"] = Attribute(componentNode, "torritixVersion");
                drFile["PackageID"] = Attribute(componentNode, "packageID");
                // packageType maps to FileTypeCode, mirroring the writer.
                drFile["FileTypeCode"] = Attribute(componentNode, "packageType");
                drFile["ShortName"] = DisplayText(componentNode, "Name");
                drFile["BriefDescription"] = DisplayText(componentNode, "Description");
                // SelectSingleNode returns null when the child is absent; Attribute turns that
                // into an empty string rather than failing.
                drFile["TypeCode"] = Attribute(componentNode.SelectSingleNode("ComponentType"), "value");
                drFile["ProjectTypeDescription"] = DisplayText(componentNode, "ComponentType");
                drFile["SubCode"] = Attribute(componentNode.SelectSingleNode("Category"), "value");
                // CategoryName gets the same category value as SubCode, not the display text.
                drFile["CategoryName"] = drFile["SubCode"];
                drFile["PluginDescription"] = DisplayText(componentNode, "Category");
                string strUrgency = Attribute(componentNode.SelectSingleNode("Criticality"), "value");
                drFile["Urgency"] = strUrgency;
                // Only the codes 1, 2 and 3 get a description; e.g. "2" becomes "Urgent", and a
                // missing or other value leaves it empty.
                drFile["UrgencyDescription"] = strUrgency == "1" ? "Recommended" : strUrgency == "2" ? "Urgent" : strUrgency == "3" ? "Optional" : string.Empty;
                drFile["UrgencyDefinition"] = DisplayText(componentNode, "Criticality");
                // bool.ToString stores "True" or "False"; one Brand or OperatingSystem entry is
                // enough for "True".
                drFile["HasSystems"] = (componentNode.SelectSingleNode("SupportedSystems/Brand") != null).ToString();
                drFile["HasOSes"] = (componentNode.SelectSingleNode("SupportedOperatingSystems/OperatingSystem") != null).ToString();
                tblFiles.Rows.Add(drFile);

                // The related readers run once per component and key their rows by this releaseID;
                // the OS reader reads the same attribute from the node again.
                ReadSystems(m_dsData, componentNode, strReleaseID);
                ReadSupportedOperatingSystemsData(m_dsData, componentNode);
                ReadDevices(m_dsData, componentNode, strReleaseID);
            }

            // The caller gets a copy, while m_dsData keeps the read data for this instance.
            return m_dsData.Copy();
        }

        /// <summary>
        /// A manifest holding one SoftwareComponent per row of the file table.
        /// </summary>
        public XmlDocument GenerateBRIVOVOComponentDocument()
        {
            XmlDocument doc = XmlUtilites.GenerateEmptyUTF16XmlDocument();
            XmlNode rootNode = BRIVOVOUtilities.CreateBRIVOVODocumentRootNode(doc);
            doc.AppendChild(rootNode);

            // No DataSet or no file table yields a Manifest with no entries.
            if (m_dsData == null || !m_dsData.Tables.Contains(m_strFileInfoTableName))
            {
                return doc;
            }

            foreach (DataRow drFile in m_dsData.Tables[m_strFileInfoTableName].Rows)
            {
                // Each row's related tables are looked up through the row's own DataSet.
                rootNode.AppendChild(GenerateComponentNode(drFile, doc));
            }
            return doc;
        }

        /// <summary>
        /// Reads the OperatingSystem entries under SupportedOperatingSystems (components) or
        /// TargetOSes (bundles) of a node into the OS, language and service pack tables, under the
        /// node's releaseID.
        /// </summary>
        public static void ReadSupportedOperatingSystemsData(DataSet dsData, XmlNode node)
        {
            // An absent releaseID is read as empty, and every row added below then carries that
            // empty key.
            string strReleaseID = Attribute(node, "releaseID");
            // The union lets one reader serve both the component and the bundle layout.
            foreach (XmlNode osNode in node.SelectNodes("SupportedOperatingSystems/OperatingSystem | TargetOSes/OperatingSystem"))
            {
                string strOSCode = Attribute(osNode, "osCode");
                // Values go in by position: ReleaseID, OSCode, OSVendor, major and minor version,
                // OSArch, then the Display text, so the OS table's columns must follow that order.
                AddRow(dsData, BRIVOVOTableRelations.ReleaseOSesTableName, strReleaseID, strOSCode, Attribute(osNode, "osVendor"),
                       Attribute(osNode, "majorVersion"), Attribute(osNode, "minorVersion"), Attribute(osNode, "osArch"),
                       DisplayText(osNode, null));
                // A service pack row is made only when spMajorVersion is present; spMinorVersion
                // may still be empty.
                if (osNode.Attributes["spMajorVersion"] != null)
                {
                    AddRow(dsData, BRIVOVOTableRelations.ReleaseServicePacksTableName, strReleaseID, strOSCode,
                           Attribute(osNode, "spMajorVersion"), Attribute(osNode, "spMinorVersion"));
                }
                // Each Language's lang code and text become one language row for this OS code.
                foreach (XmlNode languageNode in osNode.SelectNodes("SupportedLanguages/Language"))
                {
                    AddRow(dsData, BRIVOVOTableRelations.ReleaseOSLanguagesTableName, strReleaseID, strOSCode,
                           Attribute(languageNode, "lang"), languageNode.InnerText);
                }
            }
        }

        /// <summary>
        /// An element named strElementName with one OperatingSystem per OS row of the release, with
        /// its service pack and languages; empty when the release has none.
        /// </summary>
        public static XmlNode CreateOperatingSystemsNode(string strElementName, string strReleaseID, DataSet dsData, XmlDocument doc)
        {
            XmlElement osesNode = doc.CreateElement(strElementName);
            // A missing OS table selects nothing, so the element stays empty and
            // GenerateComponentNode leaves it out.
            foreach (DataRow drOS in SelectRelease(dsData, BRIVOVOTableRelations.ReleaseOSesTableName, strReleaseID))
            {
                string strOSCode = drOS["OSCode"].ToString();
                XmlElement osNode = doc.CreateElement("OperatingSystem");
                // osCode and osVendor are always written, even when empty; the other attributes
                // only when they have text.
                osNode.SetAttribute("osCode", strOSCode);
                osNode.SetAttribute("osVendor", drOS["OSVendor"].ToString());
                SetOptionalAttribute(osNode, "osArch", drOS["OSArch"]);
                SetOptionalAttribute(osNode, "majorVersion", drOS["MajorVersion"]);
                SetOptionalAttribute(osNode, "minorVersion", drOS["MinorVersion"]);
                // Quotes are doubled for the DataTable.Select expression, e.g. O'S becomes 'O''S';
                // the same filter selects both service packs and languages.
                string strOSFilter = " and OSCode='" + strOSCode.Replace("'", "''") + "'";
                foreach (DataRow drSP in SelectRelease(dsData, BRIVOVOTableRelations.ReleaseServicePacksTableName, strReleaseID, strOSFilter))
                {
                    // With several service pack rows for one OS, each SetAttribute overwrites the
                    // previous one, so the last row's values remain.
                    SetOptionalAttribute(osNode, "spMajorVersion", drSP["SPMajorVersion"]);
                    SetOptionalAttribute(osNode, "spMinorVersion", drSP["SPMinorVersion"]);
                }
                // The OS description becomes the English Display child, which the reader takes
                // back as the OS row's last value.
                osNode.AppendChild(CreateDisplayNode(doc, drOS["OSDescription"].ToString()));
                DataRow[] languageRows = SelectRelease(dsData, BRIVOVOTableRelations.ReleaseOSLanguagesTableName, strReleaseID, strOSFilter);
                // SupportedLanguages is written only when the release has languages for this OS.
                if (languageRows.Length > 0)
                {
                    XmlElement languagesNode = doc.CreateElement("SupportedLanguages");
                    foreach (DataRow drLanguage in languageRows)
                    {
                        XmlElement languageNode = doc.CreateElement("Language");
                        languageNode.SetAttribute("lang", drLanguage["LanguageCode"].ToString());
                        languageNode.InnerText = drLanguage["LanguageName"].ToString();
                        languagesNode.AppendChild(languageNode);
                    }
                    osNode.AppendChild(languagesNode);
                }
                osesNode.AppendChild(osNode);
            }
            return osesNode;
        }

        /// <summary>
        /// Child order: Name, ComponentType, Description, Category, SupportedDevices,
        /// SupportedSystems, SupportedOperatingSystems, Criticality; the three lists only when the
        /// release has entries.
        /// </summary>
        public static XmlNode GenerateComponentNode(DataRow drFile, XmlDocument doc)
        {
            XmlElement componentNode = doc.CreateElement("SoftwareComponent");
            // Values are trimmed before writing; the trimmed releaseID also keys the device,
            // system and OS lookups below.
            string strReleaseID = drFile["ReleaseID"].ToString().Trim();
            string strSubDir = drFile["SubFileLibDir"].ToString().Trim();
            string strFileName = drFile["FileName"].ToString().Trim();
            componentNode.SetAttribute("schemaVersion", "1.0");
            componentNode.SetAttribute("releaseID", strReleaseID);
            componentNode.SetAttribute("hashMD5", drFile["MD5Hash"].ToString().Trim());
            // Always joined with "/", e.g. "DRV" and "a.exe" give "DRV/a.exe", or just "a.exe"
            // when there is no folder; Read splits at the last separator and gets the same two
            // values back.
            componentNode.SetAttribute("path", strSubDir.Length > 0 ? strSubDir + "/" + strFileName : strFileName);
            componentNode.SetAttribute("dateTime", drFile["ExternalPromoDate"].ToString().Trim());
            componentNode.SetAttribute("releaseDate", drFile["ReleaseDate"].ToString().Trim());
            componentNode.SetAttribute("vendorVersion", drFile["VendorVersion"].ToString().Trim());
            componentNode.SetAttribute("torritixVersion", drFile["TorritixVersion"].ToString().Trim());
            componentNode.SetAttribute("packageID", drFile["PackageID"].ToString().Trim());
            componentNode.SetAttribute("packageType", drFile["FileTypeCode"].ToString().Trim());

            // Name and Description pass a null value and so get no value attribute.
            componentNode.AppendChild(CreateDisplayElement(doc, "Name", null, drFile["ShortName"]));
            componentNode.AppendChild(CreateDisplayElement(doc, "ComponentType", drFile["TypeCode"], drFile["ProjectTypeDescription"]));
            componentNode.AppendChild(CreateDisplayElement(doc, "Description", null, drFile["BriefDescription"]));
            componentNode.AppendChild(CreateDisplayElement(doc, "Category", drFile["SubCode"], drFile["PluginDescription"]));

            // Lookups use drFile.Table.DataSet, not the writer's m_dsData, so the row must sit in
            // a DataSet that also holds the release tables.
            XmlNode devicesNode = CreateDevicesNode(strReleaseID, drFile.Table.DataSet, doc);
            if (devicesNode.HasChildNodes)
            {
                componentNode.AppendChild(devicesNode);
            }
            XmlNode systemsNode = CreateSystemsNode(strReleaseID, drFile.Table.DataSet, doc);
            if (systemsNode.HasChildNodes)
            {
                componentNode.AppendChild(systemsNode);
            }
            XmlNode osesNode = CreateOperatingSystemsNode("SupportedOperatingSystems", strReleaseID, drFile.Table.DataSet, doc);
            if (osesNode.HasChildNodes)
            {
                componentNode.AppendChild(osesNode);
            }
            // Criticality always comes last, after whichever of the three lists were written.
            componentNode.AppendChild(CreateDisplayElement(doc, "Criticality", drFile["Urgency"], drFile["UrgencyDefinition"]));
            return componentNode;
        }

        private static XmlNode CreateSystemsNode(string strReleaseID, DataSet dsData, XmlDocument doc)
        {
            // Each system row makes its own Brand holding one Model, so two models of one brand
            // give two Brand elements; ReadSystems reads each Model with its parent Brand either
            // way.
            XmlElement systemsNode = doc.CreateElement("SupportedSystems");
            foreach (DataRow drSystem in SelectRelease(dsData, BRIVOVOTableRelations.ReleaseSystemTableName, strReleaseID))
            {
                XmlElement brandNode = CreateDisplayElement(doc, "Brand", null, drSystem["BrandName"]);
                brandNode.SetAttribute("key", drSystem["BrandID"].ToString());
                brandNode.SetAttribute("prefix", drSystem["BrandAbbrev"].ToString());
                XmlElement modelNode = CreateDisplayElement(doc, "Model", null, drSystem["ModelName"]);
                modelNode.SetAttribute("systemID", drSystem["BIOSID"].ToString());
                brandNode.AppendChild(modelNode);
                systemsNode.AppendChild(brandNode);
            }
            return systemsNode;
        }

        private static XmlNode CreateDevicesNode(string strReleaseID, DataSet dsData, XmlDocument doc)
        {
            XmlElement devicesNode = doc.CreateElement("SupportedDevices");
            // Release-to-device links come from one table and the devices from another, joined by
            // DeviceGenID.
            foreach (DataRow drLink in SelectRelease(dsData, BRIVOVOTableRelations.ReleaseComponentsTableName, strReleaseID))
            {
                string strDeviceFilter = "DeviceGenID='" + drLink["DeviceGenID"].ToString().Replace("'", "''") + "'";
                // The device table is indexed directly, so it must exist whenever link rows do;
                // each matching device becomes one Device element.
                foreach (DataRow drDevice in dsData.Tables[BRIVOVOTableRelations.ComponentInfoTableName].Select(strDeviceFilter))
                {
                    XmlElement deviceNode = CreateDisplayElement(doc, "Device", null, drDevice["DeviceName"]);
                    deviceNode.SetAttribute("componentID", drDevice["ComponentId"].ToString());
                    deviceNode.SetAttribute("embedded", drDevice["Embedded"].ToString());
                    // Every PCI row with the same DeviceGenID becomes a PCIInfo child; the
                    // subsystem ids are left out when empty.
                    foreach (DataRow drPCI in dsData.Tables[BRIVOVOTableRelations.PCIDataTableName].Select(strDeviceFilter))
                    {
                        XmlElement pciNode = doc.CreateElement("PCIInfo");
                        pciNode.SetAttribute("deviceID", drPCI["PCIDeviceID"].ToString());
                        pciNode.SetAttribute("vendorID", drPCI["PCIVendorID"].ToString());
                        SetOptionalAttribute(pciNode, "subDeviceID", drPCI["PCISubsystemID"]);
                        SetOptionalAttribute(pciNode, "subVendorID", drPCI["PCISubsystemVendorID"]);
                        deviceNode.AppendChild(pciNode);
                    }
                    devicesNode.AppendChild(deviceNode);
                }
            }
            return devicesNode;
        }

        /// <summary>
        /// One system row per Model of each Brand.
        /// </summary>
        private static void ReadSystems(DataSet dsData, XmlNode componentNode, string strReleaseID)
        {
            foreach (XmlNode modelNode in componentNode.SelectNodes("SupportedSystems/Brand/Model"))
            {
                // Brand attributes and display text come from the Model's parent, so each row
                // repeats its brand.
                XmlNode brandNode = modelNode.ParentNode;
                // Positional order: ReleaseID, systemID, prefix, key, brand text, model text;
                // CreateSystemsNode writes these back from BIOSID, BrandAbbrev, BrandID, BrandName
                // and ModelName.
                AddRow(dsData, BRIVOVOTableRelations.ReleaseSystemTableName, strReleaseID, Attribute(modelNode, "systemID"),
                       Attribute(brandNode, "prefix"), Attribute(brandNode, "key"), DisplayText(brandNode, null), DisplayText(modelNode, null));
            }
        }

        /// <summary>
        /// Links each device to the release; a device seen for the first time also gets its device
        /// and PCI rows. Its componentID serves as DeviceGenID.
        /// </summary>
        private static void ReadDevices(DataSet dsData, XmlNode componentNode, string strReleaseID)
        {
            DataTable tblDevices = dsData.Tables[BRIVOVOTableRelations.ComponentInfoTableName];
            foreach (XmlNode deviceNode in componentNode.SelectNodes("SupportedDevices/Device"))
            {
                string strDeviceGenID = Attribute(deviceNode, "componentID");
                // A link row is added for every occurrence, so a device listed by several
                // components is linked to each of their releases.
                AddRow(dsData, BRIVOVOTableRelations.ReleaseComponentsTableName, strReleaseID, strDeviceGenID);
                // Device and PCI rows are shared across releases; once a DeviceGenID is present,
                // later occurrences only add the link, and their embedded flag, name and PCI
                // entries are not read.
                if (tblDevices.Select("DeviceGenID='" + strDeviceGenID.Replace("'", "''") + "'").Length > 0)
                {
                    continue;
                }
                // componentID is passed twice, first as the key and again as the last value, so
                // the device table's column order must match.
                AddRow(dsData, BRIVOVOTableRelations.ComponentInfoTableName, strDeviceGenID, Attribute(deviceNode, "embedded"),
                       DisplayText(deviceNode, null), strDeviceGenID);
                foreach (XmlNode pciNode in deviceNode.SelectNodes("PCIInfo"))
                {
                    AddRow(dsData, BRIVOVOTableRelations.PCIDataTableName, strDeviceGenID, Attribute(pciNode, "deviceID"),
                           Attribute(pciNode, "vendorID"), Attribute(pciNode, "subDeviceID"), Attribute(pciNode, "subVendorID"));
                }
            }
        }

        private static void AddRow(DataSet dsData, string strTableName, params object[] values)
        {
            // DataRowCollection.Add fills columns in order from the array; fewer values leave the
            // later columns at their defaults, and more values than columns throw
            // ArgumentException.
            dsData.Tables[strTableName].Rows.Add(values);
        }

        private static DataRow[] SelectRelease(DataSet dsData, string strTableName, string strReleaseID, string strExtraFilter = "")
        {
            DataTable table = dsData.Tables[strTableName];
            if (table == null)
            {
                // A missing table yields no rows instead of an error, so callers build empty
                // elements.
                return new DataRow[0];
            }
            // E.g. releaseID R'1 with an OS filter gives ReleaseID='R''1' and OSCode='X'; the
            // doubled quote keeps the expression valid.
            return table.Select("ReleaseID='" + strReleaseID.Replace("'", "''") + "'" + strExtraFilter);
        }

        /// <summary>
        /// Loads the file through a stream, so the path is never taken for a URI.
        /// </summary>
        internal static XmlDocument LoadDocument(string strPath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            // File.OpenRead throws when the file is absent or unreadable; the using block closes
            // the stream once loading ends.
            using (FileStream stream = File.OpenRead(strPath))
            {
                doc.Load(stream);
            }
            return doc;
        }

        internal static string Attribute(XmlNode node, string strName)
        {
            // A null node or an absent attribute gives an empty string, so callers can pass
            // SelectSingleNode results unchecked and never store null.
            XmlAttribute attribute = node == null ? null : node.Attributes[strName];
            return attribute == null ? string.Empty : attribute.Value;
        }

        /// <summary>
        /// The text of the node's Display child, or of the Display of its child strChild.
        /// </summary>
        private static string DisplayText(XmlNode node, string strChild)
        {
            // Only the first matching Display is taken, whatever its lang; none gives an empty
            // string.
            XmlNode displayNode = node.SelectSingleNode(strChild == null ? "Display" : strChild + "/Display");
            return displayNode == null ? string.Empty : displayNode.InnerText;
        }

        private static void SetOptionalAttribute(XmlElement element, string strName, object value)
        {
            // DBNull also gives an empty string, so null column values are skipped like empty
            // text.
            string strValue = value.ToString();
            if (strValue.Length > 0)
            {
                element.SetAttribute(strName, strValue);
            }
        }

        private static XmlNode CreateDisplayNode(XmlDocument doc, string strText)
        {
            XmlElement displayNode = doc.CreateElement("Display");
            // Display text is always tagged as English.
            displayNode.SetAttribute("lang", "en");
            displayNode.InnerText = strText;
            return displayNode;
        }

        /// <summary>
        /// An element with an optional value attribute and an English Display child.
        /// </summary>
        private static XmlElement CreateDisplayElement(XmlDocument doc, string strName, object value, object displayText)
        {
            XmlElement element = doc.CreateElement(strName);
            // Only a real null skips the attribute; a DBNull column value still writes value="".
            if (value != null)
            {
                element.SetAttribute("value", value.ToString().Trim());
            }
            element.AppendChild(CreateDisplayNode(doc, displayText.ToString()));
            return element;
        }
    }
}
