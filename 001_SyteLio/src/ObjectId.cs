/*
 * An identifier made of a root and an extension, serialized as urn:cds elements that may be nil.
 * It serves as the identity for patients, authors and groups.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("C4648DCD-21A7-4d08-8AA1-0077582E3404")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class ObjectId
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string extension;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string root;
	}
}
