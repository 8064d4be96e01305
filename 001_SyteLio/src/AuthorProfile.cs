/*
 * Holds an author's identity for SOAP exchange as two public fields, both serialized as elements
 * in the urn:cds namespace.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// The profile of a dictating author.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("9E6C1BA8-B5ED-52DB-ADDD-55A5A5171B5A")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class AuthorProfile
	{
		/// <summary>
		/// IsNullable makes a null id appear as an element marked xsi:nil instead of being left
		/// out.
		/// </summary>
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public ObjectId objectId;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public EntityName name;
	}
}
