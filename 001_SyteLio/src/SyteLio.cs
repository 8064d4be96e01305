/*
 * Plain data classes that carry session, patient, content and chart details. XmlSerializer writes
 * them in the urn:cds namespace, and COM clients reach them through AutoDual class interfaces
 * under fixed GUIDs. There are no methods or shared state: callers fill the public fields and the
 * serializer reads them in declaration order. A field marked IsNullable is written as an xsi:nil
 * element when null instead of being left out. Plain value-type fields are always written.
 * Subclasses need full trust because of the InheritanceDemand.
 */
namespace SyteLio {
    using System.Xml.Serialization;
    using System;

    /// <summary>
    /// AutoDual builds the COM interface from the public fields in declaration order, so adding,
    /// removing or reordering fields changes the vtable that early-bound clients depend on. The
    /// fixed GUID keeps the class identity stable across rebuilds. The float, bool and int fields
    /// cannot be nil, so an unset port is sent as 0 and an unset flag as false.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.GuidAttribute("D9711DAF-3092-4b8f-AD92-60AF99A11ED0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cds")]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
    [System.Serializable()]
    public class SessionInfo {
        
        /// float
        public float authorQualityScore;
        
        /// boolean
        public bool draftAvailable;
        
        /// GenerationStats
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GenerationStats expectedTurnAroundTime;
        
        /// string
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string externalId;
        
        /// string
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// int
        public int commandPort;
        
        /// int
        public int dataPort;
        
        /// boolean
        public bool interactiveSession;
        
        /// string
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string processor;
    }
    
    /// <summary>
    /// All eight fields carry IsNullable, so any field left null still appears in the XML as an
    /// explicit nil element. Because of that, a reader can tell an unknown value from a missing
    /// element.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.GuidAttribute("26C4DC45-1BF8-419d-A42B-36A6E7F8B310")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cds")]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
    [System.Serializable()]
    public class Patient {
        
        /// ObjectId
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObjectId id;
        
        /// EntityName
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EntityName name;
        
        /// CodedValue
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CodedValue administrativeGenderCode;
        
        /// Time
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Time birthTime;
        
        /// CodedValue
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CodedValue maritalStatusCode;
        
        /// CodedValue
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CodedValue religiousAffiliationCode;
        
        /// CodedValue
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CodedValue raceCode;
        
        /// CodedValue
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CodedValue ethnicGroupCode;
    }
    
    /// <summary>
    /// XmlInclude registers AccountDescriptor and AuthorDescriptor with the serializer. When a
    /// field typed as ContentDescriptor holds one of them, it is written with an xsi:type attribute
    /// and read back as that type. A type not listed here makes serialization fail.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.GuidAttribute("94ADE065-246E-45b3-A022-EFC18FDABFA9")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cds")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountDescriptor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthorDescriptor))]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
    [System.Serializable()]
    public class ContentDescriptor {
        
        /// string
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string description;
        
        /// string
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string externalId;
        
        /// ObjectId
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObjectId objectId;
    }
    
    /// <summary>
    /// chartLastUpdateTime is a nullable DateTime marked IsNullable, so a missing time is sent as
    /// nil rather than as DateTime.MinValue. chartVersion and state are ints and are sent as 0 when
    /// unset.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.GuidAttribute("F565B58D-CC15-4166-884C-A21C1626F281")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cds")]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
    [System.Serializable()]
    public class ChartStatus {
        
        /// ObjectId
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObjectId chartId;
        
        /// Nullable`1
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> chartLastUpdateTime;
        
        /// int
        public int chartVersion;
        
        /// CodedValue
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CodedValue errorMessage;
        
        /// int
        public int state;
    }
}
