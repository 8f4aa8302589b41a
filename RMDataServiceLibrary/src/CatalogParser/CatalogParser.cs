namespace RMDataServiceLibrary.CatalogParser
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Brand
    {
        private Display[] displayField;

        private BrandModel[] modelField;

        private string optionalAttributeField;

        private string keyField;

        private string prefixField;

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

        [XmlElementAttribute("Model", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BrandModel[] Model
        {
            get
            {
                return this.modelField;
            }
            set
            {
                this.modelField = value;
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

        [XmlAttributeAttribute()]
        public string key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string prefix
        {
            get
            {
                return this.prefixField;
            }
            set
            {
                this.prefixField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class BrandModel
    {
        private Display[] displayField;

        private Dependency[] dependencyField;

        private string optionalAttributeField;

        private string systemIDField;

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

        [XmlElementAttribute("Dependency")]
        public Dependency[] Dependency
        {
            get
            {
                return this.dependencyField;
            }
            set
            {
                this.dependencyField = value;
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

        [XmlAttributeAttribute()]
        public string systemID
        {
            get
            {
                return this.systemIDField;
            }
            set
            {
                this.systemIDField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Category
    {
        private Display[] displayField;

        private string optionalAttributeField;

        private string valueField;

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

        [XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ComponentType
    {
        private Display[] displayField;

        private string optionalAttributeField;

        private string valueField;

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

        [XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Dependency
    {
        private Display[] displayField;

        private string optionalAttributeField;

        private string componentTypeField;

        private string componentIDField;

        private string versionField;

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

        [XmlAttributeAttribute()]
        public string componentType
        {
            get
            {
                return this.componentTypeField;
            }
            set
            {
                this.componentTypeField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string componentID
        {
            get
            {
                return this.componentIDField;
            }
            set
            {
                this.componentIDField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Description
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
    [XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class Display
    {
        private string langField;

        private string valueField;

        [XmlAttributeAttribute()]
        public string lang
        {
            get
            {
                return this.langField;
            }
            set
            {
                this.langField = value;
            }
        }

        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
