namespace InvCollectors.OMEWebServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OMEWebServices.IWS")]
    public interface IWS {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetAlertRangeByFilter", ReplyAction="http://tempuri.org/IWS/GetAlertRangeByFilterResponse")]
        System.Xml.Linq.XElement GetAlertRangeByFilter(System.Guid callerGuid, System.Nullable<int> eventStartAfterId, System.Nullable<int> deviceId, System.Nullable<int> categoryId, System.Nullable<int> sourceId, System.Nullable<int> severity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetAlertRangeByDeviceNameFilter", ReplyAction="http://tempuri.org/IWS/GetAlertRangeByDeviceNameFilterResponse")]
        System.Xml.Linq.XElement GetAlertRangeByDeviceNameFilter(System.Guid callerGuid, System.Nullable<int> eventStartAfterId, string name, System.Nullable<int> categoryId, System.Nullable<int> sourceId, System.Nullable<int> severity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetAlertRangeByDeviceServiceTagFilter", ReplyAction="http://tempuri.org/IWS/GetAlertRangeByDeviceServiceTagFilterResponse")]
        System.Xml.Linq.XElement GetAlertRangeByDeviceServiceTagFilter(System.Guid callerGuid, System.Nullable<int> eventStartAfterId, string serviceTag, System.Nullable<int> categoryId, System.Nullable<int> sourceId, System.Nullable<int> severity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetAlertRangeByDeviceGroupFilter", ReplyAction="http://tempuri.org/IWS/GetAlertRangeByDeviceGroupFilterResponse")]
        System.Xml.Linq.XElement GetAlertRangeByDeviceGroupFilter(System.Guid callerGuid, System.Nullable<int> eventStartAfterId, System.Nullable<int> deviceGroupId, System.Nullable<int> categoryId, System.Nullable<int> sourceId, System.Nullable<int> severity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetAlertRangeByDeviceGroupNameFilter", ReplyAction="http://tempuri.org/IWS/GetAlertRangeByDeviceGroupNameFilterResponse")]
        System.Xml.Linq.XElement GetAlertRangeByDeviceGroupNameFilter(System.Guid callerGuid, System.Nullable<int> eventStartAfterId, string name, System.Nullable<int> categoryId, System.Nullable<int> sourceId, System.Nullable<int> severity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetAlertTable", ReplyAction="http://tempuri.org/IWS/GetAlertTableResponse")]
        System.Xml.Linq.XElement GetAlertTable(System.Guid callerGuid, int tableId, System.Nullable<int> objectId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetInventory", ReplyAction="http://tempuri.org/IWS/GetInventoryResponse")]
        System.Xml.Linq.XElement GetInventory(System.Guid callerGuid, int deviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetInventoryByName", ReplyAction="http://tempuri.org/IWS/GetInventoryByNameResponse")]
        System.Xml.Linq.XElement GetInventoryByName(System.Guid callerGuid, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetInventoryByServiceTag", ReplyAction="http://tempuri.org/IWS/GetInventoryByServiceTagResponse")]
        System.Xml.Linq.XElement GetInventoryByServiceTag(System.Guid callerGuid, string serviceTag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetInventoryTable", ReplyAction="http://tempuri.org/IWS/GetInventoryTableResponse")]
        System.Xml.Linq.XElement GetInventoryTable(System.Guid callerGuid, int tableId, System.Nullable<int> deviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetInventoryTableByName", ReplyAction="http://tempuri.org/IWS/GetInventoryTableByNameResponse")]
        System.Xml.Linq.XElement GetInventoryTableByName(System.Guid callerGuid, int tableId, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetInventoryTableByServiceTag", ReplyAction="http://tempuri.org/IWS/GetInventoryTableByServiceTagResponse")]
        System.Xml.Linq.XElement GetInventoryTableByServiceTag(System.Guid callerGuid, int tableId, string serviceTag);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IWS/GetSoftwareInventory", ReplyAction = "http://tempuri.org/IWS/GetSoftwareInventoryResponse")]
        System.Xml.Linq.XElement GetSoftwareInventory(System.Guid callerGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/GetOMEVersion", ReplyAction="http://tempuri.org/IWS/GetOMEVersionResponse")]
        string GetOMEVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWS/SendMessage", ReplyAction="http://tempuri.org/IWS/SendMessageResponse")]
        bool SendMessage(MessageCommandEnum command, string data);
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageCommandEnum", Namespace="http://schemas.datacontract.org/2004/07/DataProvider.Message")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum MessageCommandEnum : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RepositoryManagerCatalogUpdated = 1,
    }
}
