/*
 * Describes one work skill as urn:cds XML: a coded qualification, a proficiency string, a rate and
 * a numeric type of work.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("749BD2BA-E9D2-4a4c-8AC3-D9C7BA5DA05F")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class WorkQualification
	{
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string proficiency;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public CodedValue qualification;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public Rate rate;

		/// <summary>
		/// As a value type it has no nullable setting and is always serialized, defaulting to 0.
		/// </summary>
		public int typeOfWork;
	}
}
