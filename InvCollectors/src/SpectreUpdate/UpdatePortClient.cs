namespace InvCollectors.SpectreUpdate
{
    using System.Diagnostics;
    using InvCollectors.SpectreUpdate;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSoftwareInventory", WrapperNamespace="http://pg.torritix.com/spectre/update/ws", IsWrapped=true)]
    public class GetSoftwareInventoryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/update/ws", Order=0)]
        public string hostNameOrAddress;
        
        public GetSoftwareInventoryRequest() {
        }
        
        public GetSoftwareInventoryRequest(string hostNameOrAddress) {
            this.hostNameOrAddress = hostNameOrAddress;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSoftwareInventoryResponse", WrapperNamespace="http://pg.torritix.com/spectre/update/ws", IsWrapped=true)]
    public class GetSoftwareInventoryResponse {
        
        [System.Xml.Serialization.XmlElementAttribute("softwareIdentity")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/update/ws", Order=0)]
        public SoftwareIdentity[] softwareIdentity;
        
        public GetSoftwareInventoryResponse() {
        }
        
        public GetSoftwareInventoryResponse(SoftwareIdentity[] softwareIdentity) {
            this.softwareIdentity = softwareIdentity;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetApplicableBundles", WrapperNamespace="http://pg.torritix.com/spectre/update/ws", IsWrapped=true)]
    public class GetApplicableBundlesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/update/ws", Order=0)]
        public UpdateRepository repository;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/update/ws", Order=1)]
        public string hostIP;
        
        public GetApplicableBundlesRequest() {
        }
        
        public GetApplicableBundlesRequest(UpdateRepository repository, string hostIP) {
            this.repository = repository;
            this.hostIP = hostIP;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetApplicableBundlesResponse", WrapperNamespace="http://pg.torritix.com/spectre/update/ws", IsWrapped=true)]
    public class GetApplicableBundlesResponse {
        
        [System.Xml.Serialization.XmlElementAttribute("updateBundles")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/update/ws", Order=0)]
        public UpdateBundle[] updateBundles;
        
        public GetApplicableBundlesResponse() {
        }
        
        public GetApplicableBundlesResponse(UpdateBundle[] updateBundles) {
            this.updateBundles = updateBundles;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetApplicableFiles", WrapperNamespace="http://pg.torritix.com/spectre/update/ws", IsWrapped=true)]
    public class GetApplicableFilesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/update/ws", Order=0)]
        public UpdateBundle updateBundles;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/update/ws", Order=1)]
        public string hostIP;
        
        public GetApplicableFilesRequest() {
        }
        
        public GetApplicableFilesRequest(UpdateBundle updateBundles, string hostIP) {
            this.updateBundles = updateBundles;
            this.hostIP = hostIP;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetApplicableFilesResponse", WrapperNamespace="http://pg.torritix.com/spectre/update/ws", IsWrapped=true)]
    public class GetApplicableFilesResponse {
        
        [System.Xml.Serialization.XmlElementAttribute("applicableFiles")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pg.torritix.com/spectre/update/ws", Order=0)]
        public ApplicableFiles[] applicableFiles;
        
        public GetApplicableFilesResponse() {
        }
        
        public GetApplicableFilesResponse(ApplicableFiles[] applicableFiles) {
            this.applicableFiles = applicableFiles;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UpdatePortClient : System.ServiceModel.ClientBase<UpdatePort>, UpdatePort {
        
        public UpdatePortClient() {
        }
        
        public UpdatePortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UpdatePortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UpdatePortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UpdatePortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string PushUpdate(HardwareUpdateToken updateToken) {
            return base.Channel.PushUpdate(updateToken);
        }
        
        public UpdateStatus CheckUpdateStatus(string jobId) {
            return base.Channel.CheckUpdateStatus(jobId);
        }
        
        public UpdateRepository LoadRepositoryFromWindowsShare(string repositoryPath, string sourceUser, string sourcePassword, string domain) {
            return base.Channel.LoadRepositoryFromWindowsShare(repositoryPath, sourceUser, sourcePassword, domain);
        }
        
        public UpdateRepository LoadRepositoryFromURL(string fullURL) {
            return base.Channel.LoadRepositoryFromURL(fullURL);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InvCollectors.SpectreUpdate.GetSoftwareInventoryResponse InvCollectors.SpectreUpdate.UpdatePort.GetSoftwareInventory(InvCollectors.SpectreUpdate.GetSoftwareInventoryRequest request) {
            return base.Channel.GetSoftwareInventory(request);
        }
        
        public InvCollectors.SpectreUpdate.SoftwareIdentity[] GetSoftwareInventory(string hostNameOrAddress) {
            InvCollectors.SpectreUpdate.GetSoftwareInventoryRequest inValue = new InvCollectors.SpectreUpdate.GetSoftwareInventoryRequest();
            inValue.hostNameOrAddress = hostNameOrAddress;
            InvCollectors.SpectreUpdate.GetSoftwareInventoryResponse retVal = ((InvCollectors.SpectreUpdate.UpdatePort)(this)).GetSoftwareInventory(inValue);
            return retVal.softwareIdentity;
        }
        
        public void SetRepository(InvCollectors.SpectreUpdate.Repository Repository) {
            base.Channel.SetRepository(Repository);
        }
        
        public InvCollectors.SpectreUpdate.Repository GetRepository() {
            return base.Channel.GetRepository();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetApplicableBundlesResponse UpdatePort.GetApplicableBundles(GetApplicableBundlesRequest request) {
            return base.Channel.GetApplicableBundles(request);
        }
        
        public UpdateBundle[] GetApplicableBundles(UpdateRepository repository, string hostIP) {
            GetApplicableBundlesRequest inValue = new GetApplicableBundlesRequest();
            inValue.repository = repository;
            inValue.hostIP = hostIP;
            GetApplicableBundlesResponse retVal = ((UpdatePort)(this)).GetApplicableBundles(inValue);
            return retVal.updateBundles;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetApplicableFilesResponse UpdatePort.GetApplicableFiles(GetApplicableFilesRequest request) {
            return base.Channel.GetApplicableFiles(request);
        }
        
        public ApplicableFiles[] GetApplicableFiles(UpdateBundle updateBundles, string hostIP) {
            GetApplicableFilesRequest inValue = new GetApplicableFilesRequest();
            inValue.updateBundles = updateBundles;
            inValue.hostIP = hostIP;
            GetApplicableFilesResponse retVal = ((UpdatePort)(this)).GetApplicableFiles(inValue);
            return retVal.applicableFiles;
        }
        
        public bool CheckRepositoryURLConnection(string fullURL) {
            return base.Channel.CheckRepositoryURLConnection(fullURL);
        }
        
        public UpdateRepository LoadRepositoryUsingSharedInfo() {
            return base.Channel.LoadRepositoryUsingSharedInfo();
        }
        
        public UpdateSettings GetUpdateSettings() {
            return base.Channel.GetUpdateSettings();
        }
        
        public void SetUpdateSettings(UpdateSettings settings) {
            base.Channel.SetUpdateSettings(settings);
        }
        
        public string StageUpdate(HardwareUpdateToken updateToken, bool doReboot, bool forceReboot) {
            return base.Channel.StageUpdate(updateToken, doReboot, forceReboot);
        }
    }
}
