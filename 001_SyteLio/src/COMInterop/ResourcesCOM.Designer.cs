namespace SyteLio.COMInterop {
    using System;
    using System.Web.Services;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    	/// <summary>
	/// Wrapper class around resource string.
	/// </summary>
	[Serializable()]
	[ComVisible(true), Guid("7810C83D-7EC2-41ba-9575-5170BBD1A1EB")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[PermissionSet(SecurityAction.InheritanceDemand,Name="FullTrust")]
    public class ResourcesCOM {
		public string getString(string key){
			return Resources.getString(key);
		}
		public string getString2(string key,string defaultValue){
			return Resources.getString(key,defaultValue);
		}
    }
}
