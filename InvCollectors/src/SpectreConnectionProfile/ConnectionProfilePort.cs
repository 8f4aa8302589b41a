namespace InvCollectors.SpectreConnectionProfile {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://pg.torritix.com/spectre/connectionprofile/ws", ConfigurationName="SpectreConnectionProfile.ConnectionProfilePort")]
    public interface ConnectionProfilePort {
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/addConnectionProfile", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/addConnectionProfile", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        addConnectionProfileResponse addConnectionProfile(addConnectionProfileRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/updateConnectionProfile", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/updateConnectionProfile", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        updateConnectionProfileResponse updateConnectionProfile(updateConnectionProfileRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/deleteConnectionProfile", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/deleteConnectionProfile", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        deleteConnectionProfileResponse deleteConnectionProfile(deleteConnectionProfileRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/getAllConnectionProfile", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/getAllConnectionProfile", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        getAllConnectionProfileResponse getAllConnectionProfile(getAllConnectionProfileRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/getConnectionProfilesByConsole", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/getConnectionProfilesByConsole", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        getConnectionProfilesByConsoleResponse getConnectionProfilesByConsole(getConnectionProfilesByConsoleRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/TestConnectionProfile", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/TestConnectionProfile", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ConnectionTestResult")]
        ConnectionTestResult TestConnectionProfile(string HostName);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/TestConnectionProfileBeforeSave", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/TestConnectionProfileBeforeSave", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        TestConnectionProfileBeforeSaveResponse TestConnectionProfileBeforeSave(TestConnectionProfileBeforeSaveRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/removeHostConnectionProfile", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/removeHostConnectionProfile", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        removeHostConnectionProfileResponse removeHostConnectionProfile(removeHostConnectionProfileRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/getConnectionProfile", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/getConnectionProfile", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        getConnectionProfileResponse getConnectionProfile(getConnectionProfileRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.OperationContractAttribute(Action="http://pg.torritix.com/spectre/connectionprofile/ws/deleteManagementData", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(SpectreFault), Action="http://pg.torritix.com/spectre/connectionprofile/ws/deleteManagementData", Name="SpectreFault", Namespace="http://pg.torritix.com/spectre/fault")]
        deleteManagementDataResponse deleteManagementData(deleteManagementDataRequest request);
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/connectionprofile/ws")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    public enum WsManType {       
        IN_BAND,        
        OUT_OF_BAND,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/connectionprofile/ws")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    public enum ConsoleEntityType {       
        HOST_SYSTEM,        
        VCENTER_ROOT,        
        FOLDER,        
        CLUSTER,        
        DATA_CENTER,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/spectre/connectionprofile/ws")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    public enum OutOfBandResult {        
        PASS,        
        FAIL,        
        NA,
    }
        
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://pg.torritix.com/spectre/fault")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    public enum SpectreFaultSeverity {        
        INFORMATIONAL,        
        WARNING,        
        CRITICAL,
    }
}
