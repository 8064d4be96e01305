using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// Base of the data-partition values (Facility). No member of it is used in the repository.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("DFDE1323-A319-5876-A963-0C8AC383AD89")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class PartitionValue
	{
	}
}
