/*
 * Holds one part of a person's name for XML exchange in the urn:cds namespace and through COM: its
 * type, qualifiers and text.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// One part of an EntityName; partType is one of the EntityNameTools constants.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("5938146D-3C2E-5DA8-BE46-A17FEBF9D3F5")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class EntityNamePart
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string partType;

		/// <summary>
		/// Each qualifier becomes its own qualifier element, with no wrapper list around them.
		/// </summary>
		[System.Xml.Serialization.XmlElement("qualifier", IsNullable = true)]
		public string[] qualifier;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string text;
	}
}
