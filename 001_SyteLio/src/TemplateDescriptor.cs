using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// The descriptor of a document model in a listing of the document model repository. No member of it is used in the repository.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("6B03E0A3-6915-5470-8A33-D3C70EAC95CA")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class TemplateDescriptor
	{
	}
}
