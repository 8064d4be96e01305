using System;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <remarks/>
	[Serializable]
	[GuidAttribute("C3F8C668-9B67-41ce-B133-681E15346577")]
	[XmlType(Namespace="urn:cds")]
	[PermissionSetAttribute(SecurityAction.InheritanceDemand, Name="FullTrust")]
	[ComVisibleAttribute(true)]
	[ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
	public class AccessControlTicket {
    
		/// <remarks/>
		[XmlArrayItemAttribute("item", IsNullable=false)]
		[XmlArrayAttribute(IsNullable=true)]
		public string[] allowedMethods;
    
		/// <remarks/>
		[XmlArrayItemAttribute("item", IsNullable=false)]
		[XmlArrayAttribute(IsNullable=true)]
		public string[] deniedMethods;
    
		/// <remarks/>
		[XmlArrayItemAttribute("item", IsNullable=false)]
		[XmlArrayAttribute(IsNullable=true)]
		public ObjectId[] dataAccessRights;
	}

}
