/*
 * Client for the inventory service contract: every operation hands its argument to the channel
 * that ClientBase opens for the binding and address given to the constructor, and returns the
 * reply as it is. getInventoryCompletedHosts is handled differently. Its message-contract form is
 * implemented explicitly and hidden from the editor. The public overload takes plain host
 * addresses, wraps them in a request, calls the explicit form through the interface, and returns
 * only the array of per-host entries from the reply.
 */
namespace InvCollectors.SpectreInventory {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class InventoryServicePortClient : System.ServiceModel.ClientBase<InventoryServicePort>, InventoryServicePort {

        /// <summary>
        /// The only constructor, so the binding and endpoint always come from the caller's code
        /// rather than from a named configuration entry.
        /// </summary>
        public InventoryServicePortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public InventoryStringResponse InventoryString(InventoryStringRequest request) {
            return base.Channel.InventoryString(request);
        }

        public InventoryOverview GetInventoryOverview(string hostName) {
            return base.Channel.GetInventoryOverview(hostName);
        }

        public GetStorageDetailResponse GetStorageDetail(GetStorageDetailRequest request) {
            return base.Channel.GetStorageDetail(request);
        }

        public getPowerMonitoringResponse getPowerMonitoring(getPowerMonitoringRequest request) {
            return base.Channel.getPowerMonitoring(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInventoryCompletedHostsResponse InventoryServicePort.getInventoryCompletedHosts(getInventoryCompletedHostsRequest request) {
            return base.Channel.getInventoryCompletedHosts(request);
        }

        public getInventoryCompletedHostsResponseInventoryCompletedMap[] getInventoryCompletedHosts(string[] hostIpaddress) {
            getInventoryCompletedHostsRequest inValue = new getInventoryCompletedHostsRequest();
            inValue.hostIpaddress = hostIpaddress;
            // The cast is what reaches the explicit implementation; without it the call would
            // resolve against the public string[] overload instead.
            getInventoryCompletedHostsResponse retVal = ((InventoryServicePort)(this)).getInventoryCompletedHosts(inValue);
            return retVal.InventoryCompletedMap;
        }

        public iDRACInfo getiDRACInfoForHostIP(string hostIpAddress) {
            return base.Channel.getiDRACInfoForHostIP(hostIpAddress);
        }

        public getiDRACInfoForMultipleHostIPResponse getiDRACInfoForMultipleHostIP(getiDRACInfoForMultipleHostIPRequest request) {
            return base.Channel.getiDRACInfoForMultipleHostIP(request);
        }

        public getComplianceStatusResponse getComplianceStatus(getComplianceStatusRequest request) {
            return base.Channel.getComplianceStatus(request);
        }

        public getHostComplianceDataResponse getHostComplianceData(getHostComplianceDataRequest request) {
            return base.Channel.getHostComplianceData(request);
        }
    }
}
