namespace InvCollectors.SpectreConsoleSDK {
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public enum HostConfigTaskState {
        
        PENDING,
        
        WAITING,
        
        COMPLETED,
        
        FAILED,
        
        RUNNING,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public enum HostConfigTaskType {
        
        INSTALL_OMSA,
        
        UPDATE_OMSA,
        
        CONFIGURE_OMSA,
        
        CSIOR,
        
        FWUPDATE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", ConfigurationName="SpectreConsoleSDK.ConsoleSDKPort")]
    public interface ConsoleSDKPort {
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/RegisterExtension", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/RegisterExtension", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void RegisterExtension(InvCollectors.SpectreConsoleSDK.VCenter VCenter, InvCollectors.SpectreConsoleSDK.Extension Extension);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindRegisteredVCenters", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindRegisteredVCenters", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="VCenter")]
        InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersResponse FindRegisteredVCenters(InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindRegisteredVCentersWithVersion", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindRegisteredVCentersWithVersion", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="VCenterWithVersion")]
        InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersWithVersionResponse FindRegisteredVCentersWithVersion(InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersWithVersionRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindAllHostsOnVCenter", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindAllHostsOnVCenter", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="HostSystem")]
        InvCollectors.SpectreConsoleSDK.FindAllHostsOnVCenterResponse FindAllHostsOnVCenter(InvCollectors.SpectreConsoleSDK.FindAllHostsOnVCenterRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetVCenterUserGroup", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetVCenterUserGroup", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="VCenterUserGroup")]
        InvCollectors.SpectreConsoleSDK.GetVCenterUserGroupResponse GetVCenterUserGroup(InvCollectors.SpectreConsoleSDK.GetVCenterUserGroupRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindAllAlerts", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindAllAlerts", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="alerts")]
        InvCollectors.SpectreConsoleSDK.FindAllAlertsResponse FindAllAlerts(InvCollectors.SpectreConsoleSDK.FindAllAlertsRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindAlert", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindAlert", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="alert")]
        InvCollectors.SpectreConsoleSDK.AlertDefinition FindAlert(int eventID);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/PostEvent", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/PostEvent", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void PostEvent(InvCollectors.SpectreConsoleSDK.Event @event);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/isTorritixHost", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/isTorritixHost", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        InvCollectors.SpectreConsoleSDK.isTorritixHostResponse isTorritixHost(InvCollectors.SpectreConsoleSDK.isTorritixHostRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/getHostIP", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/getHostIP", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="HostIP")]
        string getHostIP(string vcenterIP, string managedObjectID);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/getVCenterUser", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/getVCenterUser", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        InvCollectors.SpectreConsoleSDK.getVCenterUserResponse getVCenterUser(InvCollectors.SpectreConsoleSDK.getVCenterUserRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetVCenterTree", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetVCenterTree", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        InvCollectors.SpectreConsoleSDK.GetVCenterTreeResponse GetVCenterTree(InvCollectors.SpectreConsoleSDK.GetVCenterTreeRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetVCenterRegisteredName", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetVCenterRegisteredName", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        InvCollectors.SpectreConsoleSDK.GetVCenterRegisteredNameResponse GetVCenterRegisteredName(InvCollectors.SpectreConsoleSDK.GetVCenterRegisteredNameRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindEventSubscription", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindEventSubscription", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="subscription")]
        InvCollectors.SpectreConsoleSDK.EventSubscription FindEventSubscription(string vcenterIPAddress);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/UpdateEventSubscription", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/UpdateEventSubscription", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void UpdateEventSubscription(string vcenterIPAddress, InvCollectors.SpectreConsoleSDK.EventSubscription subscription);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/CheckAlertsActiveStatus", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/CheckAlertsActiveStatus", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="status")]
        bool CheckAlertsActiveStatus(string vmmServerAddress, string vmmServerObjectId);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/RestoreDefaultAlerts", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/RestoreDefaultAlerts", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void RestoreDefaultAlerts(string vmmServerAddress, string vmmServerObjectId);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/ConfigureAlerts", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/ConfigureAlerts", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void ConfigureAlerts(string vmmServerAddress, string vmmServerObjectId, bool enable);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetSessionId", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetSessionId", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="sessionId")]
        string GetSessionId(string vCenterIP, string UserName, string Password, int LivingTimeInMinutes);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindDRSDisabledClusters", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindDRSDisabledClusters", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="clusterName")]
        InvCollectors.SpectreConsoleSDK.FindDRSDisabledClustersResponse FindDRSDisabledClusters(InvCollectors.SpectreConsoleSDK.FindDRSDisabledClustersRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/UnRegisterExtension", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/UnRegisterExtension", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void UnRegisterExtension(string vmmServerAddress, string UserName, string Password, string pluginName);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/CreateOrUpdateUser", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/CreateOrUpdateUser", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void CreateOrUpdateUser(string domain, string username, string password);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/AssignUserToRole", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/AssignUserToRole", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void AssignUserToRole(string hostnameOrIp, string role, InvCollectors.SpectreConsoleSDK.VCUser VCenterUser);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/RebootHost", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/RebootHost", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void RebootHost(string vmmServerAddress, string managedHostId, bool forceReboot);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/MonitorUpdateTask", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/MonitorUpdateTask", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void MonitorUpdateTask(InvCollectors.SpectreConsoleSDK.MonitorTaskToken token);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/findHostProfiles", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/findHostProfiles", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="profileName")]
        InvCollectors.SpectreConsoleSDK.findHostProfilesResponse findHostProfiles(InvCollectors.SpectreConsoleSDK.findHostProfilesRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/addHostToDataCenter", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/addHostToDataCenter", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="vmmHostID")]
        string addHostToDataCenter(string VMMServerAddress, InvCollectors.SpectreConsoleSDK.dataCenter dataCenter, InvCollectors.SpectreConsoleSDK.hostConnectSpec hostConnectSpec);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/addHostToCluster", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/addHostToCluster", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="vmmHostID")]
        string addHostToCluster(string VMMServerAddress, InvCollectors.SpectreConsoleSDK.cluster cluster, InvCollectors.SpectreConsoleSDK.hostConnectSpec hostConnectSpec);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/ApplyHostProfileToHost", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/ApplyHostProfileToHost", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void ApplyHostProfileToHost(string VMMServerAddress, InvCollectors.SpectreConsoleSDK.host host, string profileName);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/EnterMaintenanceMode", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/EnterMaintenanceMode", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void EnterMaintenanceMode(string hostName, string VMMServerAddress);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/ExitMaintenanceMode", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/ExitMaintenanceMode", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void ExitMaintenanceMode(string hostName, string VMMServerAddress);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/BackupDatabase", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/BackupDatabase", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="filename")]
        string BackupDatabase(string shareUrl, string shareUsername, string sharePassword);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/ImportCertificate", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/ImportCertificate", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        void ImportCertificate(string vCenterIP, int vCenterPort);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetCIMCredentials", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetCIMCredentials", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        InvCollectors.SpectreConsoleSDK.GetCIMCredentialsResponse GetCIMCredentials(InvCollectors.SpectreConsoleSDK.GetCIMCredentialsRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/ConfigureHosts", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/ConfigureHosts", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        InvCollectors.SpectreConsoleSDK.ConfigureHostsResponse ConfigureHosts(InvCollectors.SpectreConsoleSDK.ConfigureHostsRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetCurrentHostConfigTasks", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetCurrentHostConfigTasks", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="taskStatuses")]
        InvCollectors.SpectreConsoleSDK.GetCurrentHostConfigTasksResponse GetCurrentHostConfigTasks(InvCollectors.SpectreConsoleSDK.GetCurrentHostConfigTasksRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetHostComplianceData", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/GetHostComplianceData", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        InvCollectors.SpectreConsoleSDK.GetHostComplianceDataResponse GetHostComplianceData(InvCollectors.SpectreConsoleSDK.GetHostComplianceDataRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindRecentUpdateTasks", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SpectreFault), Action="http://pg.torritix.com/vcenter/consolesdk/ws/FindRecentUpdateTasks", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="tasks")]
        InvCollectors.SpectreConsoleSDK.FindRecentUpdateTasksResponse FindRecentUpdateTasks(InvCollectors.SpectreConsoleSDK.FindRecentUpdateTasksRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="SpectreConsoleSDK.NotificationConsumer")]
    public interface NotificationConsumer {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://pg.torritix.com/vcenter/consolesdk/ws/Notify")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void Notify(InvCollectors.SpectreConsoleSDK.Notify1 request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="SpectreConsoleSDK.NotificationProducer")]
    public interface NotificationProducer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", ReplyAction="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.UnacceptableInitialTerminationTimeFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="UnacceptableInitialTerminationTimeFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.InvalidTopicExpressionFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="InvalidTopicExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.TopicExpressionDialectUnknownFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="TopicExpressionDialectUnknownFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.TopicNotSupportedFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="TopicNotSupportedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.NotifyMessageNotSupportedFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="NotifyMessageNotSupportedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.UnrecognizedPolicyRequestFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="UnrecognizedPolicyRequestFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.InvalidMessageContentExpressionFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="InvalidMessageContentExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.InvalidFilterFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="InvalidFilterFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.SubscribeCreationFailedFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="SubscribeCreationFailedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.InvalidProducerPropertiesExpressionFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="InvalidProducerPropertiesExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.ResourceUnknownFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.UnsupportedPolicyRequestFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="UnsupportedPolicyRequestFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreConsoleSDK.SubscribeResponse1 Subscribe(InvCollectors.SpectreConsoleSDK.SubscribeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest", ReplyAction="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.NoCurrentMessageOnTopicFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="NoCurrentMessageOnTopicFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.ResourceUnknownFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.TopicExpressionDialectUnknownFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="TopicExpressionDialectUnknownFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.InvalidTopicExpressionFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="InvalidTopicExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.MultipleTopicsSpecifiedFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="MultipleTopicsSpecifiedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvCollectors.SpectreConsoleSDK.TopicNotSupportedFaultType), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="TopicNotSupportedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InvCollectors.SpectreConsoleSDK.GetCurrentMessageResponse1 GetCurrentMessage(InvCollectors.SpectreConsoleSDK.GetCurrentMessageRequest request);
    }
}
