using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Xml.Serialization;

namespace InvCollectors.SpectreConsoleSDK {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class HostComplianceData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string hostIPField;
        
        private InvCollectors.SpectreConsoleSDK.CSIOR csiorField;
        
        private InvCollectors.SpectreConsoleSDK.OMSA omsaField;
        
        private string connectionProfileField;
        
        private string lastRunDateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string hostIP {
            get {
                return this.hostIPField;
            }
            set {
                this.hostIPField = value;
                this.RaisePropertyChanged("hostIP");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public InvCollectors.SpectreConsoleSDK.CSIOR csior {
            get {
                return this.csiorField;
            }
            set {
                this.csiorField = value;
                this.RaisePropertyChanged("csior");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public InvCollectors.SpectreConsoleSDK.OMSA omsa {
            get {
                return this.omsaField;
            }
            set {
                this.omsaField = value;
                this.RaisePropertyChanged("omsa");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string connectionProfile {
            get {
                return this.connectionProfileField;
            }
            set {
                this.connectionProfileField = value;
                this.RaisePropertyChanged("connectionProfile");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string lastRunDate {
            get {
                return this.lastRunDateField;
            }
            set {
                this.lastRunDateField = value;
                this.RaisePropertyChanged("lastRunDate");
            }
        }
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class CSIOR : object, System.ComponentModel.INotifyPropertyChanged {
        
        private InvCollectors.SpectreConsoleSDK.CSIORType statusField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public InvCollectors.SpectreConsoleSDK.CSIORType status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class OMSA : object, System.ComponentModel.INotifyPropertyChanged {
        
        private InvCollectors.SpectreConsoleSDK.OMSAType statusField;
        
        private string versionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public InvCollectors.SpectreConsoleSDK.OMSAType status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
                this.RaisePropertyChanged("version");
            }
        }
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetHostComplianceDataRequest", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetHostComplianceDataRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vcenterIP;
        
        /// <remarks/>
        public GetHostComplianceDataRequest() {
        }
        
        /// <remarks/>
        public GetHostComplianceDataRequest(string vcenterIP) {
            this.vcenterIP = vcenterIP;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetHostComplianceDataResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class GetHostComplianceDataResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hostComplianceDataList")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public InvCollectors.SpectreConsoleSDK.HostComplianceData[] hostComplianceDataList;
        
        /// <remarks/>
        public GetHostComplianceDataResponse() {
        }
        
        /// <remarks/>
        public GetHostComplianceDataResponse(InvCollectors.SpectreConsoleSDK.HostComplianceData[] hostComplianceDataList) {
            this.hostComplianceDataList = hostComplianceDataList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public class TaskDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string messageField;
        
        private string stateField;
        
        private System.DateTime startTimeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("message");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
                this.RaisePropertyChanged("state");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
                this.RaisePropertyChanged("startTime");
            }
        }
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindRecentUpdateTasks", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindRecentUpdateTasksRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public string vmmServerAddress;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=1)]
        public string hostAddress;
        
        /// <remarks/>
        public FindRecentUpdateTasksRequest() {
        }
        
        /// <remarks/>
        public FindRecentUpdateTasksRequest(string vmmServerAddress, string hostAddress) {
            this.vmmServerAddress = vmmServerAddress;
            this.hostAddress = hostAddress;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FindRecentUpdateTasksResponse", WrapperNamespace="http://pg.torritix.com/vcenter/consolesdk/ws", IsWrapped=true)]
    public class FindRecentUpdateTasksResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tasks")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws", Order=0)]
        public InvCollectors.SpectreConsoleSDK.TaskDetail[] tasks;
        
        /// <remarks/>
        public FindRecentUpdateTasksResponse() {
        }
        
        /// <remarks/>
        public FindRecentUpdateTasksResponse(InvCollectors.SpectreConsoleSDK.TaskDetail[] tasks) {
            this.tasks = tasks;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConsoleSDKPortClient : System.ServiceModel.ClientBase<InvCollectors.SpectreConsoleSDK.ConsoleSDKPort>, InvCollectors.SpectreConsoleSDK.ConsoleSDKPort {
        
        /// <remarks/>
        public ConsoleSDKPortClient() {
        }
        
        /// <remarks/>
        public ConsoleSDKPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public ConsoleSDKPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ConsoleSDKPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ConsoleSDKPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public void RegisterExtension(InvCollectors.SpectreConsoleSDK.VCenter VCenter, InvCollectors.SpectreConsoleSDK.Extension Extension) {
            base.Channel.RegisterExtension(VCenter, Extension);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.FindRegisteredVCenters(InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersRequest request) {
            return base.Channel.FindRegisteredVCenters(request);
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.VCenter[] FindRegisteredVCenters() {
            InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersRequest inValue = new InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersRequest();
            InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).FindRegisteredVCenters(inValue);
            return retVal.VCenter;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersWithVersionResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.FindRegisteredVCentersWithVersion(InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersWithVersionRequest request) {
            return base.Channel.FindRegisteredVCentersWithVersion(request);
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.VCenterWithVersion[] FindRegisteredVCentersWithVersion() {
            InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersWithVersionRequest inValue = new InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersWithVersionRequest();
            InvCollectors.SpectreConsoleSDK.FindRegisteredVCentersWithVersionResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).FindRegisteredVCentersWithVersion(inValue);
            return retVal.VCenterWithVersion;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.FindAllHostsOnVCenterResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.FindAllHostsOnVCenter(InvCollectors.SpectreConsoleSDK.FindAllHostsOnVCenterRequest request) {
            return base.Channel.FindAllHostsOnVCenter(request);
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.HostSystem[] FindAllHostsOnVCenter(InvCollectors.SpectreConsoleSDK.VCenter VCenter) {
            InvCollectors.SpectreConsoleSDK.FindAllHostsOnVCenterRequest inValue = new InvCollectors.SpectreConsoleSDK.FindAllHostsOnVCenterRequest();
            inValue.VCenter = VCenter;
            InvCollectors.SpectreConsoleSDK.FindAllHostsOnVCenterResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).FindAllHostsOnVCenter(inValue);
            return retVal.HostSystem;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.GetVCenterUserGroupResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.GetVCenterUserGroup(InvCollectors.SpectreConsoleSDK.GetVCenterUserGroupRequest request) {
            return base.Channel.GetVCenterUserGroup(request);
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.VCenterUser[] GetVCenterUserGroup(string VCenterIP) {
            InvCollectors.SpectreConsoleSDK.GetVCenterUserGroupRequest inValue = new InvCollectors.SpectreConsoleSDK.GetVCenterUserGroupRequest();
            inValue.VCenterIP = VCenterIP;
            InvCollectors.SpectreConsoleSDK.GetVCenterUserGroupResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).GetVCenterUserGroup(inValue);
            return retVal.VCenterUserGroup;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.FindAllAlertsResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.FindAllAlerts(InvCollectors.SpectreConsoleSDK.FindAllAlertsRequest request) {
            return base.Channel.FindAllAlerts(request);
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.AlertDefinition[] FindAllAlerts() {
            InvCollectors.SpectreConsoleSDK.FindAllAlertsRequest inValue = new InvCollectors.SpectreConsoleSDK.FindAllAlertsRequest();
            InvCollectors.SpectreConsoleSDK.FindAllAlertsResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).FindAllAlerts(inValue);
            return retVal.alerts;
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.AlertDefinition FindAlert(int eventID) {
            return base.Channel.FindAlert(eventID);
        }
        
        /// <remarks/>
        public void PostEvent(InvCollectors.SpectreConsoleSDK.Event @event) {
            base.Channel.PostEvent(@event);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.isTorritixHostResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.isTorritixHost(InvCollectors.SpectreConsoleSDK.isTorritixHostRequest request) {
            return base.Channel.isTorritixHost(request);
        }
        
        /// <remarks/>
        public bool isTorritixHost(string vcenterIP, string managedObjectID, out string registeredVCenterNameOrIP) {
            InvCollectors.SpectreConsoleSDK.isTorritixHostRequest inValue = new InvCollectors.SpectreConsoleSDK.isTorritixHostRequest();
            inValue.vcenterIP = vcenterIP;
            inValue.managedObjectID = managedObjectID;
            InvCollectors.SpectreConsoleSDK.isTorritixHostResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).isTorritixHost(inValue);
            registeredVCenterNameOrIP = retVal.registeredVCenterNameOrIP;
            return retVal.isTorritix;
        }
        
        /// <remarks/>
        public string getHostIP(string vcenterIP, string managedObjectID) {
            return base.Channel.getHostIP(vcenterIP, managedObjectID);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.getVCenterUserResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.getVCenterUser(InvCollectors.SpectreConsoleSDK.getVCenterUserRequest request) {
            return base.Channel.getVCenterUser(request);
        }
        
        /// <remarks/>
        public string getVCenterUser(string vcenterIP, string sessionID) {
            InvCollectors.SpectreConsoleSDK.getVCenterUserRequest inValue = new InvCollectors.SpectreConsoleSDK.getVCenterUserRequest();
            inValue.vcenterIP = vcenterIP;
            inValue.sessionID = sessionID;
            InvCollectors.SpectreConsoleSDK.getVCenterUserResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).getVCenterUser(inValue);
            return retVal.username;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.GetVCenterTreeResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.GetVCenterTree(InvCollectors.SpectreConsoleSDK.GetVCenterTreeRequest request) {
            return base.Channel.GetVCenterTree(request);
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.vCenterNode GetVCenterTree(string vcenterIP, bool showHosts) {
            InvCollectors.SpectreConsoleSDK.GetVCenterTreeRequest inValue = new InvCollectors.SpectreConsoleSDK.GetVCenterTreeRequest();
            inValue.vcenterIP = vcenterIP;
            inValue.showHosts = showHosts;
            InvCollectors.SpectreConsoleSDK.GetVCenterTreeResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).GetVCenterTree(inValue);
            return retVal.vCenterRoot;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.GetVCenterRegisteredNameResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.GetVCenterRegisteredName(InvCollectors.SpectreConsoleSDK.GetVCenterRegisteredNameRequest request) {
            return base.Channel.GetVCenterRegisteredName(request);
        }
        
        /// <remarks/>
        public string GetVCenterRegisteredName(string vcenterIP) {
            InvCollectors.SpectreConsoleSDK.GetVCenterRegisteredNameRequest inValue = new InvCollectors.SpectreConsoleSDK.GetVCenterRegisteredNameRequest();
            inValue.vcenterIP = vcenterIP;
            InvCollectors.SpectreConsoleSDK.GetVCenterRegisteredNameResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).GetVCenterRegisteredName(inValue);
            return retVal.registeredVCenterNameOrIP;
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.EventSubscription FindEventSubscription(string vcenterIPAddress) {
            return base.Channel.FindEventSubscription(vcenterIPAddress);
        }
        
        /// <remarks/>
        public void UpdateEventSubscription(string vcenterIPAddress, InvCollectors.SpectreConsoleSDK.EventSubscription subscription) {
            base.Channel.UpdateEventSubscription(vcenterIPAddress, subscription);
        }
        
        /// <remarks/>
        public bool CheckAlertsActiveStatus(string vmmServerAddress, string vmmServerObjectId) {
            return base.Channel.CheckAlertsActiveStatus(vmmServerAddress, vmmServerObjectId);
        }
        
        /// <remarks/>
        public void RestoreDefaultAlerts(string vmmServerAddress, string vmmServerObjectId) {
            base.Channel.RestoreDefaultAlerts(vmmServerAddress, vmmServerObjectId);
        }
        
        /// <remarks/>
        public void ConfigureAlerts(string vmmServerAddress, string vmmServerObjectId, bool enable) {
            base.Channel.ConfigureAlerts(vmmServerAddress, vmmServerObjectId, enable);
        }
        
        /// <remarks/>
        public string GetSessionId(string vCenterIP, string UserName, string Password, int LivingTimeInMinutes) {
            return base.Channel.GetSessionId(vCenterIP, UserName, Password, LivingTimeInMinutes);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.FindDRSDisabledClustersResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.FindDRSDisabledClusters(InvCollectors.SpectreConsoleSDK.FindDRSDisabledClustersRequest request) {
            return base.Channel.FindDRSDisabledClusters(request);
        }
        
        /// <remarks/>
        public string[] FindDRSDisabledClusters(string vmmServerAddress) {
            InvCollectors.SpectreConsoleSDK.FindDRSDisabledClustersRequest inValue = new InvCollectors.SpectreConsoleSDK.FindDRSDisabledClustersRequest();
            inValue.vmmServerAddress = vmmServerAddress;
            InvCollectors.SpectreConsoleSDK.FindDRSDisabledClustersResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).FindDRSDisabledClusters(inValue);
            return retVal.clusterName;
        }
        
        /// <remarks/>
        public void UnRegisterExtension(string vmmServerAddress, string UserName, string Password, string pluginName) {
            base.Channel.UnRegisterExtension(vmmServerAddress, UserName, Password, pluginName);
        }
        
        /// <remarks/>
        public void CreateOrUpdateUser(string domain, string username, string password) {
            base.Channel.CreateOrUpdateUser(domain, username, password);
        }
        
        /// <remarks/>
        public void AssignUserToRole(string hostnameOrIp, string role, InvCollectors.SpectreConsoleSDK.VCUser VCenterUser) {
            base.Channel.AssignUserToRole(hostnameOrIp, role, VCenterUser);
        }
        
        /// <remarks/>
        public void RebootHost(string vmmServerAddress, string managedHostId, bool forceReboot) {
            base.Channel.RebootHost(vmmServerAddress, managedHostId, forceReboot);
        }
        
        /// <remarks/>
        public void MonitorUpdateTask(InvCollectors.SpectreConsoleSDK.MonitorTaskToken token) {
            base.Channel.MonitorUpdateTask(token);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.findHostProfilesResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.findHostProfiles(InvCollectors.SpectreConsoleSDK.findHostProfilesRequest request) {
            return base.Channel.findHostProfiles(request);
        }
        
        /// <remarks/>
        public string[] findHostProfiles(string VMMServerAddress) {
            InvCollectors.SpectreConsoleSDK.findHostProfilesRequest inValue = new InvCollectors.SpectreConsoleSDK.findHostProfilesRequest();
            inValue.VMMServerAddress = VMMServerAddress;
            InvCollectors.SpectreConsoleSDK.findHostProfilesResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).findHostProfiles(inValue);
            return retVal.profileName;
        }
        
        /// <remarks/>
        public string addHostToDataCenter(string VMMServerAddress, InvCollectors.SpectreConsoleSDK.dataCenter dataCenter, InvCollectors.SpectreConsoleSDK.hostConnectSpec hostConnectSpec) {
            return base.Channel.addHostToDataCenter(VMMServerAddress, dataCenter, hostConnectSpec);
        }
        
        /// <remarks/>
        public string addHostToCluster(string VMMServerAddress, InvCollectors.SpectreConsoleSDK.cluster cluster, InvCollectors.SpectreConsoleSDK.hostConnectSpec hostConnectSpec) {
            return base.Channel.addHostToCluster(VMMServerAddress, cluster, hostConnectSpec);
        }
        
        /// <remarks/>
        public void ApplyHostProfileToHost(string VMMServerAddress, InvCollectors.SpectreConsoleSDK.host host, string profileName) {
            base.Channel.ApplyHostProfileToHost(VMMServerAddress, host, profileName);
        }
        
        /// <remarks/>
        public void EnterMaintenanceMode(string hostName, string VMMServerAddress) {
            base.Channel.EnterMaintenanceMode(hostName, VMMServerAddress);
        }
        
        /// <remarks/>
        public void ExitMaintenanceMode(string hostName, string VMMServerAddress) {
            base.Channel.ExitMaintenanceMode(hostName, VMMServerAddress);
        }
        
        /// <remarks/>
        public string BackupDatabase(string shareUrl, string shareUsername, string sharePassword) {
            return base.Channel.BackupDatabase(shareUrl, shareUsername, sharePassword);
        }
        
        /// <remarks/>
        public void ImportCertificate(string vCenterIP, int vCenterPort) {
            base.Channel.ImportCertificate(vCenterIP, vCenterPort);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.GetCIMCredentialsResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.GetCIMCredentials(InvCollectors.SpectreConsoleSDK.GetCIMCredentialsRequest request) {
            return base.Channel.GetCIMCredentials(request);
        }
        
        /// <remarks/>
        public string GetCIMCredentials(string vcentername, string hostname, out string password) {
            InvCollectors.SpectreConsoleSDK.GetCIMCredentialsRequest inValue = new InvCollectors.SpectreConsoleSDK.GetCIMCredentialsRequest();
            inValue.vcentername = vcentername;
            inValue.hostname = hostname;
            InvCollectors.SpectreConsoleSDK.GetCIMCredentialsResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).GetCIMCredentials(inValue);
            password = retVal.password;
            return retVal.username;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.ConfigureHostsResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.ConfigureHosts(InvCollectors.SpectreConsoleSDK.ConfigureHostsRequest request) {
            return base.Channel.ConfigureHosts(request);
        }
        
        /// <remarks/>
        public void ConfigureHosts(string vmmServerAddress, string[] hostAddresses, InvCollectors.SpectreConsoleSDK.HostConfigTaskType[] tasks, bool reboot) {
            InvCollectors.SpectreConsoleSDK.ConfigureHostsRequest inValue = new InvCollectors.SpectreConsoleSDK.ConfigureHostsRequest();
            inValue.vmmServerAddress = vmmServerAddress;
            inValue.hostAddresses = hostAddresses;
            inValue.tasks = tasks;
            inValue.reboot = reboot;
            ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).ConfigureHosts(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.GetCurrentHostConfigTasksResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.GetCurrentHostConfigTasks(InvCollectors.SpectreConsoleSDK.GetCurrentHostConfigTasksRequest request) {
            return base.Channel.GetCurrentHostConfigTasks(request);
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.HostConfigTaskStatus[] GetCurrentHostConfigTasks(string vmmServerAddress) {
            InvCollectors.SpectreConsoleSDK.GetCurrentHostConfigTasksRequest inValue = new InvCollectors.SpectreConsoleSDK.GetCurrentHostConfigTasksRequest();
            inValue.vmmServerAddress = vmmServerAddress;
            InvCollectors.SpectreConsoleSDK.GetCurrentHostConfigTasksResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).GetCurrentHostConfigTasks(inValue);
            return retVal.taskStatuses;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.GetHostComplianceDataResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.GetHostComplianceData(InvCollectors.SpectreConsoleSDK.GetHostComplianceDataRequest request) {
            return base.Channel.GetHostComplianceData(request);
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.HostComplianceData[] GetHostComplianceData(string vcenterIP) {
            InvCollectors.SpectreConsoleSDK.GetHostComplianceDataRequest inValue = new InvCollectors.SpectreConsoleSDK.GetHostComplianceDataRequest();
            inValue.vcenterIP = vcenterIP;
            InvCollectors.SpectreConsoleSDK.GetHostComplianceDataResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).GetHostComplianceData(inValue);
            return retVal.hostComplianceDataList;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreConsoleSDK.FindRecentUpdateTasksResponse InvCollectors.SpectreConsoleSDK.ConsoleSDKPort.FindRecentUpdateTasks(InvCollectors.SpectreConsoleSDK.FindRecentUpdateTasksRequest request) {
            return base.Channel.FindRecentUpdateTasks(request);
        }
        
        /// <remarks/>
        public InvCollectors.SpectreConsoleSDK.TaskDetail[] FindRecentUpdateTasks(string vmmServerAddress, string hostAddress) {
            InvCollectors.SpectreConsoleSDK.FindRecentUpdateTasksRequest inValue = new InvCollectors.SpectreConsoleSDK.FindRecentUpdateTasksRequest();
            inValue.vmmServerAddress = vmmServerAddress;
            inValue.hostAddress = hostAddress;
            InvCollectors.SpectreConsoleSDK.FindRecentUpdateTasksResponse retVal = ((InvCollectors.SpectreConsoleSDK.ConsoleSDKPort)(this)).FindRecentUpdateTasks(inValue);
            return retVal.tasks;
        }
    }
}
