using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A document (CDA or CdsEdit XML) as the services exchange it.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("17A0D9E8-B101-5050-A471-1A97C17D7120")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class CdsDocument
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string content;
	}
}
