namespace InvCollectors.SpectreConsoleSDK {
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <remarks>Fault detail the console sends with a failed call (DataContract too: Mono reads fault details with the DataContractSerializer).</remarks>
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://pg.torritix.com/spectre/fault")]
    [XmlRoot(Namespace="http://pg.torritix.com/spectre/fault", IsNullable=false)]
    [DataContract(Namespace="http://pg.torritix.com/spectre/fault")]
    public class SpectreFault {
        [XmlElement(Order=0)]
        [DataMember]
        public string details { get; set; }
    }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class VCenter {
        [XmlElement(Order=0)]
        public string HostName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class VCenterWithVersion { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class Extension { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class HostSystem { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class VCenterUser { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class VCUser { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class AlertDefinition { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class Event { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class EventSubscription { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class vCenterNode { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class MonitorTaskToken { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class dataCenter { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class cluster { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class host { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class hostConnectSpec { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class HostConfigTaskStatus { }

    [MessageContract(WrapperName="FindRegisteredVCenters", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindRegisteredVCentersRequest { }

    [MessageContract(WrapperName="FindRegisteredVCentersResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindRegisteredVCentersResponse {
        [XmlElement("VCenter")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public VCenter[] VCenter;
    }

    [MessageContract(WrapperName="FindRegisteredVCentersWithVersion", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindRegisteredVCentersWithVersionRequest { }

    [MessageContract(WrapperName="FindRegisteredVCentersWithVersionResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindRegisteredVCentersWithVersionResponse {
        [XmlElement("VCenterWithVersion")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public VCenterWithVersion[] VCenterWithVersion;
    }

    [MessageContract(WrapperName="FindAllHostsOnVCenter", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindAllHostsOnVCenterRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public VCenter VCenter;
    }

    [MessageContract(WrapperName="FindAllHostsOnVCenterResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindAllHostsOnVCenterResponse {
        [XmlElement("HostSystem")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public HostSystem[] HostSystem;
    }

    [MessageContract(WrapperName="GetVCenterUserGroup", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetVCenterUserGroupRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string VCenterIP;
    }

    [MessageContract(WrapperName="GetVCenterUserGroupResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetVCenterUserGroupResponse {
        [XmlElement("VCenterUserGroup")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public VCenterUser[] VCenterUserGroup;
    }

    [MessageContract(WrapperName="FindAllAlerts", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindAllAlertsRequest { }

    [MessageContract(WrapperName="FindAllAlertsResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindAllAlertsResponse {
        [XmlElement("alerts")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public AlertDefinition[] alerts;
    }

    [MessageContract(WrapperName="isTorritixHost", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class isTorritixHostRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vcenterIP;

        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=1)]
        public string managedObjectID;
    }

    [MessageContract(WrapperName="isTorritixHostResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class isTorritixHostResponse {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public bool isTorritix;

        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=1)]
        public string registeredVCenterNameOrIP;
    }

    [MessageContract(WrapperName="getVCenterUser", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class getVCenterUserRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vcenterIP;

        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=1)]
        public string sessionID;
    }

    [MessageContract(WrapperName="getVCenterUserResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class getVCenterUserResponse {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string username;
    }

    [MessageContract(WrapperName="GetVCenterTree", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetVCenterTreeRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vcenterIP;

        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=1)]
        public bool showHosts;
    }

    [MessageContract(WrapperName="GetVCenterTreeResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetVCenterTreeResponse {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public vCenterNode vCenterRoot;
    }

    [MessageContract(WrapperName="GetVCenterRegisteredName", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetVCenterRegisteredNameRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vcenterIP;
    }

    [MessageContract(WrapperName="GetVCenterRegisteredNameResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetVCenterRegisteredNameResponse {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string registeredVCenterNameOrIP;
    }

    [MessageContract(WrapperName="FindDRSDisabledClusters", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindDRSDisabledClustersRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vmmServerAddress;
    }

    [MessageContract(WrapperName="FindDRSDisabledClustersResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindDRSDisabledClustersResponse {
        [XmlElement("clusterName")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string[] clusterName;
    }

    [MessageContract(WrapperName="findHostProfiles", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class findHostProfilesRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string VMMServerAddress;
    }

    [MessageContract(WrapperName="findHostProfilesResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class findHostProfilesResponse {
        [XmlElement("profileName")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string[] profileName;
    }

    [MessageContract(WrapperName="GetCIMCredentials", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetCIMCredentialsRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vcentername;

        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=1)]
        public string hostname;
    }

    [MessageContract(WrapperName="GetCIMCredentialsResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetCIMCredentialsResponse {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string username;

        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=1)]
        public string password;
    }

    [MessageContract(WrapperName="ConfigureHosts", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class ConfigureHostsRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vmmServerAddress;

        [XmlElement("hostAddresses")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=1)]
        public string[] hostAddresses;

        [XmlElement("tasks")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=2)]
        public HostConfigTaskType[] tasks;

        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=3)]
        public bool reboot;
    }

    [MessageContract(WrapperName="ConfigureHostsResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class ConfigureHostsResponse { }

    [MessageContract(WrapperName="GetCurrentHostConfigTasks", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetCurrentHostConfigTasksRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vmmServerAddress;
    }

    [MessageContract(WrapperName="GetCurrentHostConfigTasksResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetCurrentHostConfigTasksResponse {
        [XmlElement("taskStatuses")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public HostConfigTaskStatus[] taskStatuses;
    }
}
