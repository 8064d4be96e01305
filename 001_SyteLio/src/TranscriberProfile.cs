using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A transcriber's profile, kept by the TranscriberSet service.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("2D0076E5-6F02-463E-982A-96E64B284D6A")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class TranscriberProfile
	{
	}
}
