/*
 * Data holder for one piece of an address: a part type and its text. It is exposed to COM and
 * serialized by XmlSerializer in the urn:cds namespace.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace SyteLio
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cds")]
	[ComVisible(true)]
	[Serializable()]
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
	[Guid("D7FA34D6-A232-46ea-93FC-960A2C7D2B9F")]
	public class AddressPart {

        /// <summary>
        /// IsNullable makes a null value come out as an element marked xsi:nil rather than being
        /// left out.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public string partType;

        [XmlElement(IsNullable=true)]
        public string text;
    }

}
