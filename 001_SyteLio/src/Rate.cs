using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// The rate of a WorkQualification. No member of it is used in the repository.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("FE95F564-ECB7-5C5D-9513-C4C057D61816")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class Rate
	{
	}
}
