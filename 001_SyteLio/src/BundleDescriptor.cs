using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// Names a bundle a service built: the service and the bundle's id.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("03329371-C20F-4160-8AFE-0608DD82DECC")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class BundleDescriptor
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public ObjectId serviceId;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public ObjectId objectId;
	}
}
