using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace SyteLio
{
	/// <summary>
	/// Time interval.
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("CE896508-A77D-4973-B2D2-0C09646E81DB")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name="FullTrust")]
	[XmlTypeAttribute(Namespace="urn:cds")]
	public class TimeInterval {

		/// <summary>
		/// The string representation of the time interval.
		/// </summary>
		[XmlElement(IsNullable=true)]
		public string interval;
	}
}
