/*
 * Serialization types for the update service. The fault detail matches the inventory service's and
 * uses the same fault namespace. The other classes are empty and only name the service's XML
 * types, so none of their content is read.
 */
namespace InvCollectors.SpectreUpdate {
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <remarks>Fault detail the update service sends with a failed call (DataContract too: Mono reads fault details with the DataContractSerializer).</remarks>
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="http://pg.torritix.com/spectre/fault")]
    [XmlRoot(Namespace="http://pg.torritix.com/spectre/fault", IsNullable=false)]
    [DataContract(Namespace="http://pg.torritix.com/spectre/fault")]
    public class SpectreFault {
        /// <summary>
        /// The detail's only member, placed first in the element sequence.
        /// </summary>
        [XmlElement(Order=0)]
        [DataMember]
        public string details { get; set; }
    }

    /// <summary>
    /// These classes have no members; any child elements the service sends for them are skipped
    /// when they are read.
    /// </summary>
    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public class UpdateRepository { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public class UpdateBundle { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public class UpdateStatus { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public class HardwareUpdateToken { }

    [Serializable]
    [XmlType(Namespace="http://pg.torritix.com/spectre/update/ws")]
    public class UpdateFileInfo { }
}
