using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// Describes a normal text in a NormalTextRepository listing.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("A2C28F28-6C48-4EA8-94A9-2A5C11173598")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class NormalTextDescriptor : ContentDescriptor
	{
	}
}
