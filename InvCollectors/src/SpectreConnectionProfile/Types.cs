namespace InvCollectors.SpectreConnectionProfile {
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <remarks>Fault detail the connection profile service sends with a failed call (DataContract too: Mono reads fault details with the DataContractSerializer).</remarks>
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://pg.torritix.com/spectre/fault")]
    [XmlRoot(Namespace="http://pg.torritix.com/spectre/fault", IsNullable=false)]
    [DataContract(Namespace="http://pg.torritix.com/spectre/fault")]
    public class SpectreFault {
        [XmlElement(Order=0)]
        [DataMember]
        public string details { get; set; }
    }

    /// <remarks>A console entity (host, cluster, folder...) a connection profile applies to.</remarks>
    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/connectionprofile/ws")]
    public class ProfileEntityMap {
        [XmlElement(Order=0)]
        public ConsoleEntity consoleEntity { get; set; }
    }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/connectionprofile/ws")]
    public class ConsoleEntity {
        [XmlElement(Order=0)]
        public string name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/connectionprofile/ws")]
    public class ConnectionTestResult { }

    [MessageContract(WrapperName="addConnectionProfile", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class addConnectionProfileRequest { }

    [MessageContract(WrapperName="addConnectionProfileResponse", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class addConnectionProfileResponse { }

    [MessageContract(WrapperName="updateConnectionProfile", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class updateConnectionProfileRequest { }

    [MessageContract(WrapperName="updateConnectionProfileResponse", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class updateConnectionProfileResponse { }

    [MessageContract(WrapperName="deleteConnectionProfile", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class deleteConnectionProfileRequest { }

    [MessageContract(WrapperName="deleteConnectionProfileResponse", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class deleteConnectionProfileResponse { }

    [MessageContract(WrapperName="getAllConnectionProfile", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class getAllConnectionProfileRequest { }

    [MessageContract(WrapperName="getAllConnectionProfileResponse", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class getAllConnectionProfileResponse { }

    [MessageContract(WrapperName="TestConnectionProfileBeforeSave", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class TestConnectionProfileBeforeSaveRequest { }

    [MessageContract(WrapperName="TestConnectionProfileBeforeSaveResponse", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class TestConnectionProfileBeforeSaveResponse { }

    [MessageContract(WrapperName="removeHostConnectionProfile", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class removeHostConnectionProfileRequest { }

    [MessageContract(WrapperName="removeHostConnectionProfileResponse", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class removeHostConnectionProfileResponse { }

    [MessageContract(WrapperName="getConnectionProfile", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class getConnectionProfileRequest { }

    [MessageContract(WrapperName="getConnectionProfileResponse", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class getConnectionProfileResponse { }

    [MessageContract(WrapperName="deleteManagementData", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class deleteManagementDataRequest { }

    [MessageContract(WrapperName="deleteManagementDataResponse", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class deleteManagementDataResponse { }

    [MessageContract(WrapperName="getConnectionProfilesByConsole", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class getConnectionProfilesByConsoleRequest {
        [MessageBodyMember(Namespace="http://pg.torritix.com/spectre/connectionprofile/ws", Order=0)]
        public string consoleName;
    }

    [MessageContract(WrapperName="getConnectionProfilesByConsoleResponse", WrapperNamespace="http://pg.torritix.com/spectre/connectionprofile/ws", IsWrapped=true)]
    public class getConnectionProfilesByConsoleResponse {
        [XmlElement("ProfileEntityMap")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/spectre/connectionprofile/ws", Order=0)]
        public ProfileEntityMap[] ProfileEntityMap;
    }
}
