namespace InvCollectors.SpectreInventory {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InventoryStringRequest", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class InventoryStringRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws", Order=0)]
        public string hostName;
        
        public InventoryStringRequest() {
        }
        
        public InventoryStringRequest(string hostName) {
            this.hostName = hostName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InventoryStringResponse", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class InventoryStringResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws", Order=0)]
        public InvCollectors.SpectreInventory.HardwareInventory HardwareInventory;

        public InventoryStringResponse() {
        }
        
        public InventoryStringResponse(InvCollectors.SpectreInventory.HardwareInventory HardwareInventory) {
            this.HardwareInventory = HardwareInventory;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class InventoryOverview : System.ComponentModel.INotifyPropertyChanged {
        
        private string modelNameField;
        
        private string hostNameField;
        
        private string serviceTagField;
        
        private string powerStateField;
        
        private string iDRACIPAddressField;
        
        private string nICIPAddressField;
        
        private string assetTagField;
        
        private string warrantyField;
        
        private string warrantyStatusField;
        
        private bool warrantyNotificationEnabledField;
        
        private string operatingSystemField;
        
        private string operatingSystemVersionField;
        
        private string bIOSFirmwareField;
        
        private string iDRACFirmwareField;
        
        private string connectionProfileNameField;
        
        private System.DateTime inventoryStatusField;
        
        private int systemIDExtField;
        
        private bool isBladeField;
        
        private ChassisInfo chassisInfoField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ModelName {
            get {
                return this.modelNameField;
            }
            set {
                this.modelNameField = value;
                this.RaisePropertyChanged("ModelName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string HostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
                this.RaisePropertyChanged("HostName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ServiceTag {
            get {
                return this.serviceTagField;
            }
            set {
                this.serviceTagField = value;
                this.RaisePropertyChanged("ServiceTag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string PowerState {
            get {
                return this.powerStateField;
            }
            set {
                this.powerStateField = value;
                this.RaisePropertyChanged("PowerState");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string IDRACIPAddress {
            get {
                return this.iDRACIPAddressField;
            }
            set {
                this.iDRACIPAddressField = value;
                this.RaisePropertyChanged("IDRACIPAddress");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string NICIPAddress {
            get {
                return this.nICIPAddressField;
            }
            set {
                this.nICIPAddressField = value;
                this.RaisePropertyChanged("NICIPAddress");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string AssetTag {
            get {
                return this.assetTagField;
            }
            set {
                this.assetTagField = value;
                this.RaisePropertyChanged("AssetTag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Warranty {
            get {
                return this.warrantyField;
            }
            set {
                this.warrantyField = value;
                this.RaisePropertyChanged("Warranty");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string WarrantyStatus {
            get {
                return this.warrantyStatusField;
            }
            set {
                this.warrantyStatusField = value;
                this.RaisePropertyChanged("WarrantyStatus");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool WarrantyNotificationEnabled {
            get {
                return this.warrantyNotificationEnabledField;
            }
            set {
                this.warrantyNotificationEnabledField = value;
                this.RaisePropertyChanged("WarrantyNotificationEnabled");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string OperatingSystem {
            get {
                return this.operatingSystemField;
            }
            set {
                this.operatingSystemField = value;
                this.RaisePropertyChanged("OperatingSystem");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string OperatingSystemVersion {
            get {
                return this.operatingSystemVersionField;
            }
            set {
                this.operatingSystemVersionField = value;
                this.RaisePropertyChanged("OperatingSystemVersion");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string BIOSFirmware {
            get {
                return this.bIOSFirmwareField;
            }
            set {
                this.bIOSFirmwareField = value;
                this.RaisePropertyChanged("BIOSFirmware");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string IDRACFirmware {
            get {
                return this.iDRACFirmwareField;
            }
            set {
                this.iDRACFirmwareField = value;
                this.RaisePropertyChanged("IDRACFirmware");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string ConnectionProfileName {
            get {
                return this.connectionProfileNameField;
            }
            set {
                this.connectionProfileNameField = value;
                this.RaisePropertyChanged("ConnectionProfileName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public System.DateTime InventoryStatus {
            get {
                return this.inventoryStatusField;
            }
            set {
                this.inventoryStatusField = value;
                this.RaisePropertyChanged("InventoryStatus");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int SystemIDExt {
            get {
                return this.systemIDExtField;
            }
            set {
                this.systemIDExtField = value;
                this.RaisePropertyChanged("SystemIDExt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool isBlade {
            get {
                return this.isBladeField;
            }
            set {
                this.isBladeField = value;
                this.RaisePropertyChanged("isBlade");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public ChassisInfo ChassisInfo {
            get {
                return this.chassisInfoField;
            }
            set {
                this.chassisInfoField = value;
                this.RaisePropertyChanged("ChassisInfo");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class ChassisInfo : System.ComponentModel.INotifyPropertyChanged {
        
        private string cmcURLField;
        
        private string chassisServiceTagField;
        
        private string bladeLocationField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string cmcURL {
            get {
                return this.cmcURLField;
            }
            set {
                this.cmcURLField = value;
                this.RaisePropertyChanged("cmcURL");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ChassisServiceTag {
            get {
                return this.chassisServiceTagField;
            }
            set {
                this.chassisServiceTagField = value;
                this.RaisePropertyChanged("ChassisServiceTag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string BladeLocation {
            get {
                return this.bladeLocationField;
            }
            set {
                this.bladeLocationField = value;
                this.RaisePropertyChanged("BladeLocation");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class Controller : System.ComponentModel.INotifyPropertyChanged {
        
        private Connector[] connectorsField;
        
        private VirtualDisk[] virtualDisksField;
        
        private int controllerIdField;
        
        private string nameField;
        
        private string firmwareVersionField;
        
        private string minimumRequiredFirmwareVersionField;
        
        private string driverVersionField;
        
        private string cacheMemorySizeField;
        
        private string patrolReadStateField;

        [System.Xml.Serialization.XmlElementAttribute("Connectors", Order=0)]
        public Connector[] Connectors {
            get {
                return this.connectorsField;
            }
            set {
                this.connectorsField = value;
                this.RaisePropertyChanged("Connectors");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("VirtualDisks", Order=1)]
        public VirtualDisk[] VirtualDisks {
            get {
                return this.virtualDisksField;
            }
            set {
                this.virtualDisksField = value;
                this.RaisePropertyChanged("VirtualDisks");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int ControllerId {
            get {
                return this.controllerIdField;
            }
            set {
                this.controllerIdField = value;
                this.RaisePropertyChanged("ControllerId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string FirmwareVersion {
            get {
                return this.firmwareVersionField;
            }
            set {
                this.firmwareVersionField = value;
                this.RaisePropertyChanged("FirmwareVersion");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string MinimumRequiredFirmwareVersion {
            get {
                return this.minimumRequiredFirmwareVersionField;
            }
            set {
                this.minimumRequiredFirmwareVersionField = value;
                this.RaisePropertyChanged("MinimumRequiredFirmwareVersion");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string DriverVersion {
            get {
                return this.driverVersionField;
            }
            set {
                this.driverVersionField = value;
                this.RaisePropertyChanged("DriverVersion");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string CacheMemorySize {
            get {
                return this.cacheMemorySizeField;
            }
            set {
                this.cacheMemorySizeField = value;
                this.RaisePropertyChanged("CacheMemorySize");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string PatrolReadState {
            get {
                return this.patrolReadStateField;
            }
            set {
                this.patrolReadStateField = value;
                this.RaisePropertyChanged("PatrolReadState");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class Connector : System.ComponentModel.INotifyPropertyChanged {
        
        private Enclosure[] enclosuresField;

        private PhysicalDisk[] physicalDisksField;

        private int connectorIdField;

        private string connectorKeyField;

        [System.Xml.Serialization.XmlElementAttribute("Enclosures", Order=0)]
        public Enclosure[] Enclosures {
            get {
                return this.enclosuresField;
            }
            set {
                this.enclosuresField = value;
                this.RaisePropertyChanged("Enclosures");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PhysicalDisks", Order=1)]
        public PhysicalDisk[] PhysicalDisks {
            get {
                return this.physicalDisksField;
            }
            set {
                this.physicalDisksField = value;
                this.RaisePropertyChanged("PhysicalDisks");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int ConnectorId {
            get {
                return this.connectorIdField;
            }
            set {
                this.connectorIdField = value;
                this.RaisePropertyChanged("ConnectorId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ConnectorKey {
            get {
                return this.connectorKeyField;
            }
            set {
                this.connectorKeyField = value;
                this.RaisePropertyChanged("ConnectorKey");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class Enclosure : System.ComponentModel.INotifyPropertyChanged {
        
        private PhysicalDisk[] physicalDisksField;

        private int enclosureIdField;

        private string enclosureKeyField;

        private string nameField;

        private string serviceTagField;

        private string connectorKeyField;

        private int controllerIdField;

        [System.Xml.Serialization.XmlElementAttribute("PhysicalDisks", Order=0)]
        public PhysicalDisk[] PhysicalDisks {
            get {
                return this.physicalDisksField;
            }
            set {
                this.physicalDisksField = value;
                this.RaisePropertyChanged("PhysicalDisks");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int EnclosureId {
            get {
                return this.enclosureIdField;
            }
            set {
                this.enclosureIdField = value;
                this.RaisePropertyChanged("EnclosureId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string EnclosureKey {
            get {
                return this.enclosureKeyField;
            }
            set {
                this.enclosureKeyField = value;
                this.RaisePropertyChanged("EnclosureKey");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ServiceTag {
            get {
                return this.serviceTagField;
            }
            set {
                this.serviceTagField = value;
                this.RaisePropertyChanged("ServiceTag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ConnectorKey {
            get {
                return this.connectorKeyField;
            }
            set {
                this.connectorKeyField = value;
                this.RaisePropertyChanged("ConnectorKey");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int ControllerId {
            get {
                return this.controllerIdField;
            }
            set {
                this.controllerIdField = value;
                this.RaisePropertyChanged("ControllerId");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class PhysicalDisk : System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private int deviceIdField;

        private string capacityField;

        private string partNumField;

        private string vendorNameField;

        private string serialNumField;

        private string modelNumField;

        private DiskStatusType diskStatusField;

        private HotSpareType hotSpareField;

        private string busProtocolField;

        private int controllerIdField;

        private int enclosureIdField;

        private int connectorIdField;

        private string enclosureKeyField;

        private string physicalDiskKeyField;

        private string connectorKeyField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
                this.RaisePropertyChanged("DeviceId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Capacity {
            get {
                return this.capacityField;
            }
            set {
                this.capacityField = value;
                this.RaisePropertyChanged("Capacity");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string PartNum {
            get {
                return this.partNumField;
            }
            set {
                this.partNumField = value;
                this.RaisePropertyChanged("PartNum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string VendorName {
            get {
                return this.vendorNameField;
            }
            set {
                this.vendorNameField = value;
                this.RaisePropertyChanged("VendorName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string SerialNum {
            get {
                return this.serialNumField;
            }
            set {
                this.serialNumField = value;
                this.RaisePropertyChanged("SerialNum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ModelNum {
            get {
                return this.modelNumField;
            }
            set {
                this.modelNumField = value;
                this.RaisePropertyChanged("ModelNum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public DiskStatusType DiskStatus {
            get {
                return this.diskStatusField;
            }
            set {
                this.diskStatusField = value;
                this.RaisePropertyChanged("DiskStatus");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public HotSpareType HotSpare {
            get {
                return this.hotSpareField;
            }
            set {
                this.hotSpareField = value;
                this.RaisePropertyChanged("HotSpare");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string BusProtocol {
            get {
                return this.busProtocolField;
            }
            set {
                this.busProtocolField = value;
                this.RaisePropertyChanged("BusProtocol");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int ControllerId {
            get {
                return this.controllerIdField;
            }
            set {
                this.controllerIdField = value;
                this.RaisePropertyChanged("ControllerId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int EnclosureId {
            get {
                return this.enclosureIdField;
            }
            set {
                this.enclosureIdField = value;
                this.RaisePropertyChanged("EnclosureId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int ConnectorId {
            get {
                return this.connectorIdField;
            }
            set {
                this.connectorIdField = value;
                this.RaisePropertyChanged("ConnectorId");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string EnclosureKey {
            get {
                return this.enclosureKeyField;
            }
            set {
                this.enclosureKeyField = value;
                this.RaisePropertyChanged("EnclosureKey");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string PhysicalDiskKey {
            get {
                return this.physicalDiskKeyField;
            }
            set {
                this.physicalDiskKeyField = value;
                this.RaisePropertyChanged("PhysicalDiskKey");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string ConnectorKey {
            get {
                return this.connectorKeyField;
            }
            set {
                this.connectorKeyField = value;
                this.RaisePropertyChanged("ConnectorKey");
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
