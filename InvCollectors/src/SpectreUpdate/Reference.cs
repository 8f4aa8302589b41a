namespace InvCollectors.SpectreUpdate {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public class SoftwareIdentity : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string classificationsField;
        
        private string componentIDField;
        
        private string componentTypeField;
        
        private string descriptionField;
        
        private string detailedStatusField;
        
        private string deviceIDField;
        
        private string elementNameField;
        
        private string identityInfoValueField;
        
        private string installDateField;
        
        private System.DateTime installationDateField;
        
        private bool installationDateFieldSpecified;
        
        private string instanceIDField;
        
        private string isEntityField;
        
        private string majorVersionField;
        
        private string minorVersionField;
        
        private System.DateTime releaseDateField;
        
        private bool releaseDateFieldSpecified;
        
        private string revisionNumberField;
        
        private string revisionStringField;
        
        private string serialNumberField;
        
        private string statusField;
        
        private string subDeviceIDField;
        
        private string subVendorIDField;
        
        private string targetOSTypesField;
        
        private string targetOperatingSystemsField;
        
        private string vendorIDField;
        
        private string versionStringField;
        
        private string nextVersionStringField;
        
        private string manufacturerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string classifications {
            get {
                return this.classificationsField;
            }
            set {
                this.classificationsField = value;
                this.RaisePropertyChanged("classifications");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string componentID {
            get {
                return this.componentIDField;
            }
            set {
                this.componentIDField = value;
                this.RaisePropertyChanged("componentID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string componentType {
            get {
                return this.componentTypeField;
            }
            set {
                this.componentTypeField = value;
                this.RaisePropertyChanged("componentType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string detailedStatus {
            get {
                return this.detailedStatusField;
            }
            set {
                this.detailedStatusField = value;
                this.RaisePropertyChanged("detailedStatus");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string deviceID {
            get {
                return this.deviceIDField;
            }
            set {
                this.deviceIDField = value;
                this.RaisePropertyChanged("deviceID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string elementName {
            get {
                return this.elementNameField;
            }
            set {
                this.elementNameField = value;
                this.RaisePropertyChanged("elementName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string identityInfoValue {
            get {
                return this.identityInfoValueField;
            }
            set {
                this.identityInfoValueField = value;
                this.RaisePropertyChanged("identityInfoValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string installDate {
            get {
                return this.installDateField;
            }
            set {
                this.installDateField = value;
                this.RaisePropertyChanged("installDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public System.DateTime installationDate {
            get {
                return this.installationDateField;
            }
            set {
                this.installationDateField = value;
                this.RaisePropertyChanged("installationDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool installationDateSpecified {
            get {
                return this.installationDateFieldSpecified;
            }
            set {
                this.installationDateFieldSpecified = value;
                this.RaisePropertyChanged("installationDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string instanceID {
            get {
                return this.instanceIDField;
            }
            set {
                this.instanceIDField = value;
                this.RaisePropertyChanged("instanceID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string isEntity {
            get {
                return this.isEntityField;
            }
            set {
                this.isEntityField = value;
                this.RaisePropertyChanged("isEntity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string majorVersion {
            get {
                return this.majorVersionField;
            }
            set {
                this.majorVersionField = value;
                this.RaisePropertyChanged("majorVersion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string minorVersion {
            get {
                return this.minorVersionField;
            }
            set {
                this.minorVersionField = value;
                this.RaisePropertyChanged("minorVersion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public System.DateTime releaseDate {
            get {
                return this.releaseDateField;
            }
            set {
                this.releaseDateField = value;
                this.RaisePropertyChanged("releaseDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool releaseDateSpecified {
            get {
                return this.releaseDateFieldSpecified;
            }
            set {
                this.releaseDateFieldSpecified = value;
                this.RaisePropertyChanged("releaseDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string revisionNumber {
            get {
                return this.revisionNumberField;
            }
            set {
                this.revisionNumberField = value;
                this.RaisePropertyChanged("revisionNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string revisionString {
            get {
                return this.revisionStringField;
            }
            set {
                this.revisionStringField = value;
                this.RaisePropertyChanged("revisionString");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string serialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
                this.RaisePropertyChanged("serialNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string subDeviceID {
            get {
                return this.subDeviceIDField;
            }
            set {
                this.subDeviceIDField = value;
                this.RaisePropertyChanged("subDeviceID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string subVendorID {
            get {
                return this.subVendorIDField;
            }
            set {
                this.subVendorIDField = value;
                this.RaisePropertyChanged("subVendorID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string targetOSTypes {
            get {
                return this.targetOSTypesField;
            }
            set {
                this.targetOSTypesField = value;
                this.RaisePropertyChanged("targetOSTypes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string targetOperatingSystems {
            get {
                return this.targetOperatingSystemsField;
            }
            set {
                this.targetOperatingSystemsField = value;
                this.RaisePropertyChanged("targetOperatingSystems");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string vendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
                this.RaisePropertyChanged("vendorID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string versionString {
            get {
                return this.versionStringField;
            }
            set {
                this.versionStringField = value;
                this.RaisePropertyChanged("versionString");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string nextVersionString {
            get {
                return this.nextVersionStringField;
            }
            set {
                this.nextVersionStringField = value;
                this.RaisePropertyChanged("nextVersionString");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
                this.RaisePropertyChanged("manufacturer");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public class Repository : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string repositoryShareField;
        
        private string repositoryUserNameField;
        
        private string repositoryPasswordField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RepositoryShare {
            get {
                return this.repositoryShareField;
            }
            set {
                this.repositoryShareField = value;
                this.RaisePropertyChanged("RepositoryShare");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RepositoryUserName {
            get {
                return this.repositoryUserNameField;
            }
            set {
                this.repositoryUserNameField = value;
                this.RaisePropertyChanged("RepositoryUserName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RepositoryPassword {
            get {
                return this.repositoryPasswordField;
            }
            set {
                this.repositoryPasswordField = value;
                this.RaisePropertyChanged("RepositoryPassword");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public class ApplicableFiles : object, System.ComponentModel.INotifyPropertyChanged {
        
        private UpdateFileInfo[] fileInfoField;
        
        private SoftwareIdentity[] softwareIdentityField;
        
        private bool upgradeField;
        
        private bool downgradeField;
        
        [System.Xml.Serialization.XmlElementAttribute("fileInfo", Order=0)]
        public UpdateFileInfo[] fileInfo {
            get {
                return this.fileInfoField;
            }
            set {
                this.fileInfoField = value;
                this.RaisePropertyChanged("fileInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("softwareIdentity", Order=1)]
        public SoftwareIdentity[] softwareIdentity {
            get {
                return this.softwareIdentityField;
            }
            set {
                this.softwareIdentityField = value;
                this.RaisePropertyChanged("softwareIdentity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool upgrade {
            get {
                return this.upgradeField;
            }
            set {
                this.upgradeField = value;
                this.RaisePropertyChanged("upgrade");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool downgrade {
            get {
                return this.downgradeField;
            }
            set {
                this.downgradeField = value;
                this.RaisePropertyChanged("downgrade");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public class UpdateSettings : object, System.ComponentModel.INotifyPropertyChanged {
        
        private UpdateMethods updateMethodField;
        
        private string sharePathField;
        
        private string shareUserField;
        
        private string sharePasswordField;
        
        private string shareDomainField;
        
        private string urlField;
        
        private Protocols protocolField;
        
        private bool protocolFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UpdateMethods UpdateMethod {
            get {
                return this.updateMethodField;
            }
            set {
                this.updateMethodField = value;
                this.RaisePropertyChanged("UpdateMethod");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string SharePath {
            get {
                return this.sharePathField;
            }
            set {
                this.sharePathField = value;
                this.RaisePropertyChanged("SharePath");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ShareUser {
            get {
                return this.shareUserField;
            }
            set {
                this.shareUserField = value;
                this.RaisePropertyChanged("ShareUser");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string SharePassword {
            get {
                return this.sharePasswordField;
            }
            set {
                this.sharePasswordField = value;
                this.RaisePropertyChanged("SharePassword");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ShareDomain {
            get {
                return this.shareDomainField;
            }
            set {
                this.shareDomainField = value;
                this.RaisePropertyChanged("ShareDomain");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
                this.RaisePropertyChanged("Url");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public Protocols Protocol {
            get {
                return this.protocolField;
            }
            set {
                this.protocolField = value;
                this.RaisePropertyChanged("Protocol");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProtocolSpecified {
            get {
                return this.protocolFieldSpecified;
            }
            set {
                this.protocolFieldSpecified = value;
                this.RaisePropertyChanged("ProtocolSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
