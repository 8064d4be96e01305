using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// Settings of a user or user group; preferences hold named values.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("A371F583-1006-5502-A94A-1F5119D7A6F3")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class UserSettings
	{
		[System.Xml.Serialization.XmlArray(IsNullable = true)]
		[System.Xml.Serialization.XmlArrayItem("item")]
		public Property[] preferences;
	}
}
