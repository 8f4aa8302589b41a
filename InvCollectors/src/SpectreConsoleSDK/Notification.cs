namespace InvCollectors.SpectreConsoleSDK {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    // WS-Notification fault details and messages; nothing reads their contents.
    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnacceptableInitialTerminationTimeFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class InvalidTopicExpressionFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class TopicExpressionDialectUnknownFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class TopicNotSupportedFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class NotifyMessageNotSupportedFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnrecognizedPolicyRequestFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class InvalidMessageContentExpressionFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class InvalidFilterFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class SubscribeCreationFailedFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class InvalidProducerPropertiesExpressionFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnsupportedPolicyRequestFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class NoCurrentMessageOnTopicFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class MultipleTopicsSpecifiedFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToDestroySubscriptionFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToDestroyPullPointFaultType { }

    [Serializable]
    [XmlType(Namespace="http://docs.oasis-open.org/wsrf/r-2")]
    public class ResourceUnknownFaultType { }

    [MessageContract(IsWrapped=false)]
    public class Notify1 { }

    [MessageContract(IsWrapped=false)]
    public class SubscribeRequest { }

    [MessageContract(IsWrapped=false)]
    public class SubscribeResponse1 { }

    [MessageContract(IsWrapped=false)]
    public class GetCurrentMessageRequest { }

    [MessageContract(IsWrapped=false)]
    public class GetCurrentMessageResponse1 { }

    [MessageContract(IsWrapped=false)]
    public class RenewRequest { }

    [MessageContract(IsWrapped=false)]
    public class RenewResponse1 { }

    [MessageContract(IsWrapped=false)]
    public class UnsubscribeRequest { }

    [MessageContract(IsWrapped=false)]
    public class UnsubscribeResponse1 { }

    [MessageContract(IsWrapped=false)]
    public class GetMessagesRequest { }

    [MessageContract(IsWrapped=false)]
    public class GetMessagesResponse1 { }

    [MessageContract(IsWrapped=false)]
    public class DestroyPullPointRequest { }

    [MessageContract(IsWrapped=false)]
    public class DestroyPullPointResponse1 { }
}
