using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// The state of a job, as JobControl answers it: the job's id and its state (NEW, WORKING,
	/// COMPLETED or CANCELLED).
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("7817AB80-3CD0-4573-AA50-4198FA6B62BF")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class JobStatus
	{
		/// ObjectId
		[System.Xml.Serialization.XmlElement(IsNullable=true)]
		public ObjectId objectId;

		/// int
		public int state;
	}
}
