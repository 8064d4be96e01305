using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// An entity kept by the RelatedEntitySet service.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("366AAA3E-06DA-4E95-9306-AA0096D432A4")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class RelatedEntity
	{
	}
}
