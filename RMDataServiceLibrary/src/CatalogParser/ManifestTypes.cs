namespace RMDataServiceLibrary.CatalogParser
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// A SoftwareComponent element of the catalog: one update package with its systems, devices
    /// and operating systems.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponent
    {
        [XmlElementAttribute("Name")]
        public Name[] Name { get; set; }

        [XmlElementAttribute("ComponentType")]
        public ComponentType[] ComponentType { get; set; }

        [XmlElementAttribute("Description")]
        public Description[] Description { get; set; }

        [XmlElementAttribute("LUCategory", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentLUCategory[] LUCategory { get; set; }

        [XmlElementAttribute("Category")]
        public Category[] Category { get; set; }

        [XmlElementAttribute("SupportedDevices", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentSupportedDevices[] SupportedDevices { get; set; }

        [XmlElementAttribute("SupportedSystems", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentSupportedSystems[] SupportedSystems { get; set; }

        [XmlElementAttribute("SupportedOperatingSystems", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentSupportedOperatingSystems[] SupportedOperatingSystems { get; set; }

        [XmlElementAttribute("ImportantInfo")]
        public ImportantInfo[] ImportantInfo { get; set; }

        [XmlElementAttribute("Criticality", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentCriticality[] Criticality { get; set; }

        [XmlElementAttribute("Reserved", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentReserved[] Reserved { get; set; }

        [XmlAttributeAttribute()]
        public string schemaVersion { get; set; }

        [XmlAttributeAttribute()]
        public string releaseID { get; set; }

        [XmlAttributeAttribute()]
        public string releaseDate { get; set; }

        [XmlAttributeAttribute()]
        public string vendorVersion { get; set; }

        [XmlAttributeAttribute()]
        public string torritixVersion { get; set; }

        [XmlAttributeAttribute()]
        public string hashMD5 { get; set; }

        [XmlAttributeAttribute()]
        public string path { get; set; }

        [XmlAttributeAttribute()]
        public string dateTime { get; set; }

        [XmlAttributeAttribute()]
        public string packageID { get; set; }

        [XmlAttributeAttribute()]
        public string packageType { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentLUCategory
    {
        [XmlElementAttribute("Display", IsNullable = true)]
        public Display[] Display { get; set; }

        [XmlAttributeAttribute()]
        public string value { get; set; }
    }

    /// <summary>
    /// The value is the criticality code ("1" Recommended, "2" Urgent, "3" Optional).
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentCriticality
    {
        [XmlElementAttribute("Display", IsNullable = true)]
        public Display[] Display { get; set; }

        [XmlAttributeAttribute()]
        public string value { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentReserved
    {
        [XmlElementAttribute("Data", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentReservedData[] Data { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentReservedData
    {
        [XmlTextAttribute()]
        public string Value { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentSupportedDevices
    {
        [XmlElementAttribute("Device", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentSupportedDevicesDevice[] Device { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentSupportedDevicesDevice
    {
        [XmlElementAttribute("Display", IsNullable = true)]
        public Display[] Display { get; set; }

        [XmlElementAttribute("Dependency")]
        public Dependency[] Dependency { get; set; }

        [XmlElementAttribute("SubComponent", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentSupportedDevicesDeviceSubComponent[] SubComponent { get; set; }

        [XmlElementAttribute("PCIInfo", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponentSupportedDevicesDevicePCIInfo[] PCIInfo { get; set; }

        [XmlAttributeAttribute()]
        public string componentID { get; set; }

        /// <summary>
        /// "1" for an embedded device, "0" otherwise.
        /// </summary>
        [XmlAttributeAttribute()]
        public string embedded { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentSupportedDevicesDeviceSubComponent
    {
        [XmlElementAttribute("Display", IsNullable = true)]
        public Display[] Display { get; set; }

        [XmlAttributeAttribute()]
        public string subComponentID { get; set; }

        [XmlAttributeAttribute()]
        public string version { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentSupportedDevicesDevicePCIInfo
    {
        [XmlAttributeAttribute()]
        public string deviceID { get; set; }

        [XmlAttributeAttribute()]
        public string subDeviceID { get; set; }

        [XmlAttributeAttribute()]
        public string subVendorID { get; set; }

        [XmlAttributeAttribute()]
        public string vendorID { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentSupportedSystems
    {
        [XmlElementAttribute("Brand")]
        public Brand[] Brand { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareComponentSupportedOperatingSystems
    {
        [XmlElementAttribute("OperatingSystem")]
        public OperatingSystem[] OperatingSystem { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Name
    {
        [XmlElementAttribute("Display", IsNullable = true)]
        public Display[] Display { get; set; }
    }

    /// <summary>
    /// An OperatingSystem element, used both in a component's SupportedOperatingSystems and in a
    /// bundle's TargetOSes.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class OperatingSystem
    {
        [XmlElementAttribute("Display", IsNullable = true)]
        public Display[] Display { get; set; }

        [XmlElementAttribute("SupportedLanguages", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OperatingSystemSupportedLanguages[] SupportedLanguages { get; set; }

        [XmlAttributeAttribute()]
        public string osCode { get; set; }

        [XmlAttributeAttribute()]
        public string osVendor { get; set; }

        [XmlAttributeAttribute()]
        public string osArch { get; set; }

        [XmlAttributeAttribute()]
        public string majorVersion { get; set; }

        [XmlAttributeAttribute()]
        public string minorVersion { get; set; }

        [XmlAttributeAttribute()]
        public string spMajorVersion { get; set; }

        [XmlAttributeAttribute()]
        public string spMinorVersion { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class OperatingSystemSupportedLanguages
    {
        [XmlElementAttribute("Language", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OperatingSystemSupportedLanguagesLanguage[] Language { get; set; }
    }

    /// <summary>
    /// A Language element: the code in the lang attribute, the language name as its text.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class OperatingSystemSupportedLanguagesLanguage
    {
        [XmlAttributeAttribute()]
        public string lang { get; set; }

        [XmlTextAttribute()]
        public string Value { get; set; }
    }
}
