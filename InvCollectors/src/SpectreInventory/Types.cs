/*
 * Serialization types for the inventory service's messages and its fault detail. Most classes have
 * no members and only give an XML type name and namespace, or a message wrapper name. The
 * getInventoryCompletedHosts request and response are the only messages with body members: a
 * string array of host addresses goes out, and an array of per-host completion entries comes back.
 * Every message contract is wrapped, so each body sits inside an element named by WrapperName in
 * the service namespace.
 */
namespace InvCollectors.SpectreInventory {
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <remarks>Fault detail the inventory service sends with a failed call (DataContract too: Mono reads fault details with the DataContractSerializer).</remarks>
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://pg.torritix.com/spectre/fault")]
    [XmlRoot(Namespace="http://pg.torritix.com/spectre/fault", IsNullable=false)]
    [DataContract(Namespace="http://pg.torritix.com/spectre/fault")]
    public class SpectreFault {
        /// <summary>
        /// The detail's only member; Order=0 places it first in the element sequence, so the
        /// XmlSerializer and the DataContractSerializer both read the whole fault text from it.
        /// </summary>
        [XmlElement(Order=0)]
        [DataMember]
        public string details { get; set; }
    }

    /// <summary>
    /// These classes have no members, so they only name the service's XML types; the XmlSerializer
    /// skips any child elements the service sends under them.
    /// </summary>
    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class HardwareInventory { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class VirtualDisk { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class iDRACInfo { }

    /// <summary>
    /// One entry of the completed-hosts reply, pairing a host address with its completion flag;
    /// AnonymousType means the schema gives it no named type, and it is read inside each
    /// InventoryCompletedMap element.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://pg.torritix.com/spectre/inventoryservice/ws")]
    public class getInventoryCompletedHostsResponseInventoryCompletedMap {
        /// <summary>
        /// Order 0 and then 1: inside each entry the host address element has to come before the
        /// completion flag.
        /// </summary>
        [XmlElement(Order=0)]
        public string hostIpaddress { get; set; }

        [XmlElement(Order=1)]
        public bool inventoryComplete { get; set; }
    }

    /// <summary>
    /// These wrapped contracts have no body members, so each request sends only its empty wrapper
    /// element and nothing in the replies is read.
    /// </summary>
    [MessageContract(WrapperName="GetStorageDetail", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class GetStorageDetailRequest { }

    [MessageContract(WrapperName="GetStorageDetailResponse", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class GetStorageDetailResponse { }

    [MessageContract(WrapperName="getPowerMonitoring", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getPowerMonitoringRequest { }

    [MessageContract(WrapperName="getPowerMonitoringResponse", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getPowerMonitoringResponse { }

    [MessageContract(WrapperName="getInventoryCompletedHosts", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getInventoryCompletedHostsRequest {
        /// <summary>
        /// XmlElement with a name on an array makes each address its own repeated hostIpaddress
        /// element inside the wrapper, with no enclosing array element.
        /// </summary>
        [XmlElement("hostIpaddress")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws", Order=0)]
        public string[] hostIpaddress;
    }

    [MessageContract(WrapperName="getInventoryCompletedHostsResponse", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getInventoryCompletedHostsResponse {
        /// <summary>
        /// The reply is read the same way: each repeated InventoryCompletedMap element becomes one
        /// entry of the array.
        /// </summary>
        [XmlElement("InventoryCompletedMap")]
        [MessageBodyMember(Namespace="http://pg.torritix.com/spectre/inventoryservice/ws", Order=0)]
        public getInventoryCompletedHostsResponseInventoryCompletedMap[] InventoryCompletedMap;
    }

    [MessageContract(WrapperName="getiDRACInfoForMultipleHostIP", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getiDRACInfoForMultipleHostIPRequest { }

    [MessageContract(WrapperName="getiDRACInfoForMultipleHostIPResponse", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getiDRACInfoForMultipleHostIPResponse { }

    [MessageContract(WrapperName="getComplianceStatus", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getComplianceStatusRequest { }

    [MessageContract(WrapperName="getComplianceStatusResponse", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getComplianceStatusResponse { }

    [MessageContract(WrapperName="getHostComplianceData", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getHostComplianceDataRequest { }

    [MessageContract(WrapperName="getHostComplianceDataResponse", WrapperNamespace="http://pg.torritix.com/spectre/inventoryservice/ws", IsWrapped=true)]
    public class getHostComplianceDataResponse { }
}
