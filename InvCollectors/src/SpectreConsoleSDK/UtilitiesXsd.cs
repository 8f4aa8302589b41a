// Fault details of the WS-ResourceFramework and WS-BaseNotification schemas that the
// SubscriptionManager and PullPoint contracts name; nothing reads their contents.
namespace Utilities.xsd.wsbf2004 {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsrf/r-2")]
    public class ResourceUnknownFaultType { }
}

namespace Utilities.xsd.oasis {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnacceptableTerminationTimeFaultType { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToGetMessagesFaultType { }
}
