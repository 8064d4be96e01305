using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A customer, kept by the CustomerSet service.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("F4F1429A-9BC4-4635-8A5C-801D24B75571")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class Customer
	{
	}
}
