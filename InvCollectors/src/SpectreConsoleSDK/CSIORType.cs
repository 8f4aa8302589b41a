namespace InvCollectors.SpectreConsoleSDK {
           
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pg.torritix.com/vcenter/consolesdk/ws")]
    public enum CSIORType {
        ON,
        OFF,
        [System.Xml.Serialization.XmlEnumAttribute("NEEDS REBOOT")]
        NEEDSREBOOT,
        UNKNOWN,
    }
}
