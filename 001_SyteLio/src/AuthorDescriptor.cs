using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// The descriptor of an author in a listing; authorStatus holds the author's state.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("B3B88C44-E522-5AEE-B29E-9751F9179637")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class AuthorDescriptor : ContentDescriptor
	{
		public int authorStatus;
	}
}
