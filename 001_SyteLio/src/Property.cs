using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A named, typed value (string, int, float, double, bool, Time or ObjectId; see PropertyTools).
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[System.Xml.Serialization.XmlInclude(typeof(Time))]
	[System.Xml.Serialization.XmlInclude(typeof(ObjectId))]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("9CCBE7D0-B29C-520F-B4ED-937BE213E4A8")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class Property
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string name;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string type;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public object value;
	}
}
