/*
 * Adds a postal address to the data inherited from PartitionValue, so that a facility serializes
 * in urn:cds with its address nested inside it.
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
	[Guid("042CC07B-524A-4ac3-9A64-387A4141AD41")]
	public class Facility : PartitionValue
	{

		/// <summary>
		/// A null address is written as an element marked xsi:nil instead of being omitted.
		/// </summary>
		[XmlElement(IsNullable=true)]
        public PostalAddress address;
    }
}
