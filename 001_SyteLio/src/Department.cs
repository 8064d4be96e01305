using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A department of a customer, kept by the DepartmentSet service.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("7C237BB4-4599-45D5-86A5-BB671C651C24")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class Department
	{
	}
}
