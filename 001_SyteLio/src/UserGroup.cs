/*
 * A user group that adds a description, a name and an ObjectId identity to the UserSettings it
 * inherits. Each field is serialized in urn:cds as a nullable element.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("0B62D100-7CFE-4ab4-BBC8-93BC9F0DFE8E")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class UserGroup: UserSettings
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string description;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string name;

		/// <summary>
		/// Holds the group's identity as a root and extension pair.
		/// </summary>
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public ObjectId objectId;
	}
}
