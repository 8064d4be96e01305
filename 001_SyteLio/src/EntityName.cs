using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A person's name as HL7 name parts; see EntityNameTools for the part types.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("7670EBB6-7DE0-519B-9625-4020B2374F39")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class EntityName
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string use;

		[System.Xml.Serialization.XmlElement("entityNamePart", IsNullable = true)]
		public EntityNamePart[] entityNamePart;
	}
}
