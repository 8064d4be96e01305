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
	[GuidAttribute("CF1978FA-3C14-431b-B416-89A37961BD23")]
	[XmlType(Namespace="urn:cds")]
	[PermissionSetAttribute(SecurityAction.InheritanceDemand, Name="FullTrust")]
	[ComVisibleAttribute(true)]
	[ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
	public class AccountDescriptor : ContentDescriptor {
    
		/// <remarks/>
		public bool enabled;
	}
}
