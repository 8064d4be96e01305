using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A user's account with the UserManager service; its preferences hold the user's settings.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("E7BC37EE-F695-45F2-8F0D-F49479F43C19")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class UserAccount : UserSettings
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public ObjectId objectId;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string login;
	}
}
