using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A point in time as HL7 TS text (yyyyMMddHHmmss...); see TimeTools.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("E94D1ADC-1AC4-5843-94B9-639ECC4C322D")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class Time
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string time;
	}
}
