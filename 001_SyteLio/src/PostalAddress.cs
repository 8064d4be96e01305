using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A postal address as HL7 address parts; see PostalAddressTools for the part types.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("C0363824-9067-5EBC-A6D1-579364C39FC3")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class PostalAddress
	{
		[System.Xml.Serialization.XmlElement("addressPart", IsNullable = true)]
		public AddressPart[] addressPart;
	}
}
