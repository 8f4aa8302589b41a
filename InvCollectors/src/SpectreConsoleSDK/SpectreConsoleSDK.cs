#pragma warning disable 1591

namespace InvCollectors.SpectreConsoleSDK {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public enum vCenterNodeType {
        
        HOST_SYSTEM,
        
        VCENTER_ROOT,
        
        FOLDER,
        
        CLUSTER,
        
        DATA_CENTER,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public enum OMSAType {
        
        COMPLIANT,

        [System.Xml.Serialization.XmlEnumAttribute("OUT OF DATE")]
        OUTOFDATE,
        
        UNINSTALLED,
        
        UNCONFIGURED,
        
        CONFIGURED,
        
        [System.Xml.Serialization.XmlEnumAttribute("NEEDS ONE REBOOT")]
        NEEDSONEREBOOT,
        
        [System.Xml.Serialization.XmlEnumAttribute("NEEDS SECOND REBOOT")]
        NEEDSSECONDREBOOT,
        
        [System.Xml.Serialization.XmlEnumAttribute("NEEDS TWO REBOOTS")]
        NEEDSTWOREBOOTS,
        
        UNKNOWN,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://pg.torritix.com/spectre/fault")]
    public enum SpectreFaultSeverity {
        
        INFORMATIONAL,
        
        WARNING,
        
        CRITICAL,
    }
}

namespace InvCollectors.SpectreInventory {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public enum HotSpareType {
        
        No,
        
        Dedicated,
        
        Global,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public enum DiskStatusType {
        
        READY,
        
        FAILED,
        
        ONLINE,
        
        OFFLINE,
        
        NOT_INSTALLED,
        
        DEGRADED,
        
        IO_ERROR,
        
        INACTIVE,
        
        REMOVED,
        
        MISSING,
        
        DISK_COPYBACK,
        
        DISK_SPIN_DOWN,
        
        DISK_REBUILD,
        
        DISK_NOMEDIA,
        
        DISK_FORMATTING,
        
        DISK_DIAG,
        
        INIT,
        
        SMART_ALERT,
        
        ADISK_INIT,
        
        FOREIGN,
        
        DISK_CLEAR,
        
        UNSUPPORTED,
        
        SERVER_SHUTTING_DOWN,
        
        INCOMPATIBLE,
        
        COMMUNICATION_LOST,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public enum CSIORType {
        
        ON,
        
        OFF,
        
        UNKNOWN,
        
        [System.Xml.Serialization.XmlEnumAttribute("NEEDS REBOOT")]
        NEEDSREBOOT,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public enum OMSAType {
        
        COMPLIANT,
        
        [System.Xml.Serialization.XmlEnumAttribute("OUT OF DATE")]
        OUTOFDATE,
        
        UNINSTALLED,
        
        UNCONFIGURED,
        
        CONFIGURED,
        
        [System.Xml.Serialization.XmlEnumAttribute("NEEDS ONE REBOOT")]
        NEEDSONEREBOOT,
        
        [System.Xml.Serialization.XmlEnumAttribute("NEEDS SECOND REBOOT")]
        NEEDSSECONDREBOOT,
        
        [System.Xml.Serialization.XmlEnumAttribute("NEEDS TWO REBOOTS")]
        NEEDSTWOREBOOTS,
        
        UNKNOWN,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://pg.torritix.com/spectre/fault")]
    public enum SpectreFaultSeverity {
        
        INFORMATIONAL,
        
        WARNING,
        
        CRITICAL,
    }
}

namespace InvCollectors.SpectreUpdate {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public enum Protocols {
        
        FTP,
        
        HTTP,
        
        CIFS,
        
        NFS,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public enum JobStatus {
        
        Scheduled,
        
        Success,
        
        Failed,
        
        Downloaded,
        
        Downloading,
        
        New,
        
        Completed,
        
        Unknown,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public enum UpdateMethods {
        
        SHARED_REPOSITORY,
        
        TORRITIX_ONLINE,
        
        STAGED_REPOSITORY,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://pg.torritix.com/spectre/fault")]
    public enum SpectreFaultSeverity {
        
        INFORMATIONAL,
        
        WARNING,
        
        CRITICAL,
    }
}
namespace InvCollectors.SpectreInventory {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws", ConfigurationName="SpectreInventory.InventoryServicePort")]
    public interface InventoryServicePort {
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreInventory.SpectreFault), Action="http://pg.torritix.com/spectre/inventoryservice/ws/InventoryString", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/inventoryservice/ws/InventoryString", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreInventory.InventoryStringResponse InventoryString(InvCollectors.SpectreInventory.InventoryStringRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreInventory.SpectreFault), Action="http://pg.torritix.com/spectre/inventoryservice/ws/GetInventoryOverview", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/inventoryservice/ws/GetInventoryOverview", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="InventoryOverview")]
        InvCollectors.SpectreInventory.InventoryOverview GetInventoryOverview(string hostName);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreInventory.SpectreFault), Action="http://pg.torritix.com/spectre/inventoryservice/ws/GetStorageDetail", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/inventoryservice/ws/GetStorageDetail", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="StorageDetail")]
        InvCollectors.SpectreInventory.GetStorageDetailResponse GetStorageDetail(InvCollectors.SpectreInventory.GetStorageDetailRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreInventory.SpectreFault), Action="http://pg.torritix.com/spectre/inventoryservice/ws/getPowerMonitoring", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/inventoryservice/ws/getPowerMonitoring", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreInventory.getPowerMonitoringResponse getPowerMonitoring(InvCollectors.SpectreInventory.getPowerMonitoringRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreInventory.SpectreFault), Action="http://pg.torritix.com/spectre/inventoryservice/ws/getInventoryCompletedHosts", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/inventoryservice/ws/getInventoryCompletedHosts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="InventoryCompletedMap")]
        InvCollectors.SpectreInventory.getInventoryCompletedHostsResponse getInventoryCompletedHosts(InvCollectors.SpectreInventory.getInventoryCompletedHostsRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreInventory.SpectreFault), Action="http://pg.torritix.com/spectre/inventoryservice/ws/getiDRACInfoForHostIP", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/inventoryservice/ws/getiDRACInfoForHostIP", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="iDRACInfo")]
        InvCollectors.SpectreInventory.iDRACInfo getiDRACInfoForHostIP(string hostIpAddress);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreInventory.SpectreFault), Action="http://pg.torritix.com/spectre/inventoryservice/ws/getiDRACInfoForMultipleHostIP", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/inventoryservice/ws/getiDRACInfoForMultipleHostIP", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="iDRACInfo")]
        InvCollectors.SpectreInventory.getiDRACInfoForMultipleHostIPResponse getiDRACInfoForMultipleHostIP(InvCollectors.SpectreInventory.getiDRACInfoForMultipleHostIPRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreInventory.SpectreFault), Action="http://pg.torritix.com/spectre/inventoryservice/ws/getComplianceStatus", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/inventoryservice/ws/getComplianceStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreInventory.getComplianceStatusResponse getComplianceStatus(InvCollectors.SpectreInventory.getComplianceStatusRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreInventory.SpectreFault), Action="http://pg.torritix.com/spectre/inventoryservice/ws/getHostComplianceData", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/inventoryservice/ws/getHostComplianceData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreInventory.getHostComplianceDataResponse getHostComplianceData(InvCollectors.SpectreInventory.getHostComplianceDataRequest request);
    }
}

namespace InvCollectors.SpectreConsoleSDK {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="SpectreConsoleSDK.SubscriptionManager")]
    public interface SubscriptionManager {
        
        [System.ServiceModel.FaultContractAttribute(typeof(Utilities.xsd.wsbf2004.ResourceUnknownFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(Utilities.xsd.oasis.UnacceptableTerminationTimeFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="UnacceptableTerminationTimeFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest", ReplyAction="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreConsoleSDK.RenewResponse1 Renew(InvCollectors.SpectreConsoleSDK.RenewRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(Utilities.xsd.wsbf2004.ResourceUnknownFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.UnableToDestroySubscriptionFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="UnableToDestroySubscriptionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest", ReplyAction="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreConsoleSDK.UnsubscribeResponse1 Unsubscribe(InvCollectors.SpectreConsoleSDK.UnsubscribeRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="SpectreConsoleSDK.PullPoint")]
    public interface PullPoint {
        
        [System.ServiceModel.FaultContractAttribute(typeof(Utilities.xsd.wsbf2004.ResourceUnknownFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(Utilities.xsd.oasis.UnableToGetMessagesFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="UnableToGetMessagesFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/PullPoint/GetMessagesRequest", ReplyAction="http://docs.oasis-open.org/wsn/bw-2/PullPoint/GetMessagesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreConsoleSDK.GetMessagesResponse1 GetMessages(InvCollectors.SpectreConsoleSDK.GetMessagesRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(Utilities.xsd.wsbf2004.ResourceUnknownFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.UnableToDestroyPullPointFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="UnableToDestroyPullPointFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/PullPoint/DestroyPullPointRequest", ReplyAction="http://docs.oasis-open.org/wsn/bw-2/PullPoint/DestroyPullPointResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreConsoleSDK.DestroyPullPointResponse1 DestroyPullPoint(InvCollectors.SpectreConsoleSDK.DestroyPullPointRequest request);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://docs.oasis-open.org/wsn/bw-2/PullPoint/Notify")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void Notify(InvCollectors.SpectreConsoleSDK.Notify1 request);
    }
}

namespace InvCollectors.SpectreUpdate {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://pg.torritix.com/spectre/update/ws", ConfigurationName="SpectreUpdate.UpdatePort")]
    public interface UpdatePort {
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/pushUpdate", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/pushUpdate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string PushUpdate(InvCollectors.SpectreUpdate.HardwareUpdateToken updateToken);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/checkUpdateStatus", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/checkUpdateStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="status")]
        InvCollectors.SpectreUpdate.UpdateStatus CheckUpdateStatus(string jobId);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/loadRepositoryFromWindowsShare", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/loadRepositoryFromWindowsShare", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="repository")]
        InvCollectors.SpectreUpdate.UpdateRepository LoadRepositoryFromWindowsShare(string repositoryPath, string sourceUser, string sourcePassword, string domain);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/loadRepositoryFromURL", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/loadRepositoryFromURL", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="repository")]
        InvCollectors.SpectreUpdate.UpdateRepository LoadRepositoryFromURL(string fullURL);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/getSoftwareInventory", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/getSoftwareInventory", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="softwareIdentity")]
        InvCollectors.SpectreUpdate.GetSoftwareInventoryResponse GetSoftwareInventory(InvCollectors.SpectreUpdate.GetSoftwareInventoryRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/SetRepository", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/SetRepository", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SetRepository(InvCollectors.SpectreUpdate.Repository Repository);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/GetRepository", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/GetRepository", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Repository")]
        InvCollectors.SpectreUpdate.Repository GetRepository();
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/GetApplicableBundles", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/GetApplicableBundles", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="updateBundles")]
        InvCollectors.SpectreUpdate.GetApplicableBundlesResponse GetApplicableBundles(InvCollectors.SpectreUpdate.GetApplicableBundlesRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/GetApplicableFiles", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/GetApplicableFiles", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="applicableFiles")]
        InvCollectors.SpectreUpdate.GetApplicableFilesResponse GetApplicableFiles(InvCollectors.SpectreUpdate.GetApplicableFilesRequest request);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/CheckRepositoryURLConnection", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/CheckRepositoryURLConnection", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        bool CheckRepositoryURLConnection(string fullURL);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/LoadRepositoryUsingSharedInfo", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/LoadRepositoryUsingSharedInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="repository")]
        InvCollectors.SpectreUpdate.UpdateRepository LoadRepositoryUsingSharedInfo();
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/GetUpdateSettings", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/GetUpdateSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="settings")]
        InvCollectors.SpectreUpdate.UpdateSettings GetUpdateSettings();
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/SetUpdateSettings", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/SetUpdateSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SetUpdateSettings(InvCollectors.SpectreUpdate.UpdateSettings settings);
        
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreUpdate.SpectreFault), Action="http://pg.torritix.com/spectre/update/ws/stageUpdate", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/update/ws/stageUpdate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="jobId")]
        string StageUpdate(InvCollectors.SpectreUpdate.HardwareUpdateToken updateToken, bool doReboot, bool forceReboot);
    }
}
#pragma warning restore 1591
