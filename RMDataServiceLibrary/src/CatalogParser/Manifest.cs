using System.CodeDom.Compiler;
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace RMDataServiceLibrary.CatalogParser 
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Manifest
    {
        private ManifestInventoryComponent[] inventoryComponentField;
        private ManifestSoftwareBundle[] softwareBundleField;
        private ManifestSoftwareComponent[] softwareComponentField;
        private string baseLocationField;
        private string dateTimeField;
        private string releaseIDField;
        private string nameField;
        private string descriptionField;

        [XmlElementAttribute("InventoryComponent", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestInventoryComponent[] InventoryComponent
        {
            get
            {
                return inventoryComponentField;
            }
            set
            {
                inventoryComponentField = value;
            }
        }

        [XmlElementAttribute("SoftwareBundle", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareBundle[] SoftwareBundle
        {
            get
            {
                return softwareBundleField;
            }
            set
            {
                softwareBundleField = value;
            }
        }

        [XmlElementAttribute("SoftwareComponent", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareComponent[] SoftwareComponent
        {
            get
            {
                return softwareComponentField;
            }
            set
            {
                softwareComponentField = value;
            }
        }

        [XmlAttributeAttribute]
        public string baseLocation
        {
            get
            {
                return baseLocationField;
            }
            set
            {
                baseLocationField = value;
            }
        }

        [XmlAttributeAttribute]
        public string dateTime
        {
            get
            {
                return dateTimeField;
            }
            set
            {
                dateTimeField = value;
            }
        }

        [XmlAttributeAttribute]
        public string releaseID
        {
            get
            {
                return releaseIDField;
            }
            set
            {
                releaseIDField = value;
            }
        }

        [XmlAttributeAttribute]
        public string name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        [XmlAttributeAttribute]
        public string description
        {
            get
            {
                return descriptionField;
            }
            set
            {
                descriptionField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestInventoryComponent
    {
        private string schemaVersionField;
        private string releaseIDField;
        private string hashMD5Field;
        private string pathField;
        private string dateTimeField;
        private string releaseDateField;
        private string vendorVersionField;
        private string torritixVersionField;
        private string osCodeField;

        [XmlAttributeAttribute]
        public string schemaVersion
        {
            get
            {
                return schemaVersionField;
            }
            set
            {
                schemaVersionField = value;
            }
        }

        [XmlAttributeAttribute]
        public string releaseID
        {
            get
            {
                return releaseIDField;
            }
            set
            {
                releaseIDField = value;
            }
        }

        [XmlAttributeAttribute]
        public string hashMD5
        {
            get
            {
                return hashMD5Field;
            }
            set
            {
                hashMD5Field = value;
            }
        }

        [XmlAttributeAttribute]
        public string path
        {
            get
            {
                return pathField;
            }
            set
            {
                pathField = value;
            }
        }

        [XmlAttributeAttribute]
        public string dateTime
        {
            get
            {
                return dateTimeField;
            }
            set
            {
                dateTimeField = value;
            }
        }

        [XmlAttributeAttribute]
        public string releaseDate
        {
            get
            {
                return releaseDateField;
            }
            set
            {
                releaseDateField = value;
            }
        }

        [XmlAttributeAttribute]
        public string vendorVersion
        {
            get
            {
                return vendorVersionField;
            }
            set
            {
                vendorVersionField = value;
            }
        }

        [XmlAttributeAttribute]
        public string torritixVersion
        {
            get
            {
                return torritixVersionField;
            }
            set
            {
                torritixVersionField = value;
            }
        }

        [XmlAttributeAttribute]
        public string osCode
        {
            get
            {
                return osCodeField;
            }
            set
            {
                osCodeField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "SoftwareBundle", IsNullable = false)]
    public class ManifestSoftwareBundle
    {
        private Name[] nameField;
        private ComponentType[] componentTypeField;
        private Description[] descriptionField;
        private Category[] categoryField;
        private ManifestSoftwareBundleTargetSystems[] targetSystemsField;
        private ManifestSoftwareBundleTargetOSes[] targetOSesField;
        private ManifestSoftwareBundleRevisionHistory[] revisionHistoryField;
        private ImportantInfo[] importantInfoField;
        private ManifestSoftwareBundleContents[] contentsField;
        private string optionalAttributeField;
        private string schemaVersionField;
        private string releaseIDField;
        private string bundleIDField;
        private string dateTimeField;
        private string vendorVersionField;
        private string pathField;

        [XmlElementAttribute("Name")]
        public Name[] Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        [XmlElementAttribute("ComponentType")]
        public ComponentType[] ComponentType
        {
            get
            {
                return componentTypeField;
            }
            set
            {
                componentTypeField = value;
            }
        }

        [XmlElementAttribute("Description")]
        public Description[] Description
        {
            get
            {
                return descriptionField;
            }
            set
            {
                descriptionField = value;
            }
        }

        [XmlElementAttribute("Category")]
        public Category[] Category
        {
            get
            {
                return categoryField;
            }
            set
            {
                categoryField = value;
            }
        }

        [XmlElementAttribute("TargetSystems", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareBundleTargetSystems[] TargetSystems
        {
            get
            {
                return targetSystemsField;
            }
            set
            {
                targetSystemsField = value;
            }
        }

        [XmlElementAttribute("TargetOSes", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareBundleTargetOSes[] TargetOSes
        {
            get
            {
                return targetOSesField;
            }
            set
            {
                targetOSesField = value;
            }
        }

        [XmlElementAttribute("RevisionHistory", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareBundleRevisionHistory[] RevisionHistory
        {
            get
            {
                return revisionHistoryField;
            }
            set
            {
                revisionHistoryField = value;
            }
        }

        [XmlElementAttribute("ImportantInfo")]
        public ImportantInfo[] ImportantInfo
        {
            get
            {
                return importantInfoField;
            }
            set
            {
                importantInfoField = value;
            }
        }

        [XmlElementAttribute("Contents", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareBundleContents[] Contents
        {
            get
            {
                return contentsField;
            }
            set
            {
                contentsField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string OptionalAttribute
        {
            get
            {
                return optionalAttributeField;
            }
            set
            {
                optionalAttributeField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string schemaVersion
        {
            get
            {
                return schemaVersionField;
            }
            set
            {
                schemaVersionField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string releaseID
        {
            get
            {
                return releaseIDField;
            }
            set
            {
                releaseIDField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string bundleID
        {
            get
            {
                return bundleIDField;
            }
            set
            {
                bundleIDField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string dateTime
        {
            get
            {
                return dateTimeField;
            }
            set
            {
                dateTimeField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string vendorVersion
        {
            get
            {
                return vendorVersionField;
            }
            set
            {
                vendorVersionField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string path
        {
            get
            {
                return pathField;
            }
            set
            {
                pathField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareBundleContents
    {

        private ManifestSoftwareBundleContentsPackage[] packageField;

        private string optionalAttributeField;

        [XmlElementAttribute("Package", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManifestSoftwareBundleContentsPackage[] Package
        {
            get
            {
                return this.packageField;
            }
            set
            {
                this.packageField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string OptionalAttribute
        {
            get
            {
                return this.optionalAttributeField;
            }
            set
            {
                this.optionalAttributeField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareBundleContentsPackage
    {
        private string pathField;

        [XmlAttributeAttribute()]
        public string path
        {
            get
            {
                return this.pathField;
            }
            set
            {
                this.pathField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareBundleRevisionHistory
    {
        private Display[] displayField;
        private string optionalAttributeField;

        [XmlElementAttribute("Display", IsNullable = true)]
        public Display[] Display
        {
            get
            {
                return this.displayField;
            }
            set
            {
                this.displayField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string OptionalAttribute
        {
            get
            {
                return this.optionalAttributeField;
            }
            set
            {
                this.optionalAttributeField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareBundleTargetOSes
    {

        private OperatingSystem[] operatingSystemField;

        private string optionalAttributeField;

        [XmlElementAttribute("OperatingSystem")]
        public OperatingSystem[] OperatingSystem
        {
            get
            {
                return this.operatingSystemField;
            }
            set
            {
                this.operatingSystemField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string OptionalAttribute
        {
            get
            {
                return this.optionalAttributeField;
            }
            set
            {
                this.optionalAttributeField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestSoftwareBundleTargetSystems
    {
        private Brand[] brandField;

        private string optionalAttributeField;

        [XmlElementAttribute("Brand")]
        public Brand[] Brand
        {
            get
            {
                return this.brandField;
            }
            set
            {
                this.brandField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string OptionalAttribute
        {
            get
            {
                return this.optionalAttributeField;
            }
            set
            {
                this.optionalAttributeField = value;
            }
        }
    }
}
