/*
 * Carries the job's patient, worktype and client data as urn:cds XML, with every reference field
 * nullable. CdaTools.generateBlankDocument copies the patient fields, worktype and clientInfo from
 * it into a new document's seed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("3FA8CB99-E326-422b-910E-F1912166C92A")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class JobInfo
	{
		/// <summary>
		/// Serialized as repeated clientInfo elements, one per Property, directly under the parent
		/// with no wrapping element.
		/// </summary>
		[System.Xml.Serialization.XmlElement("clientInfo", IsNullable = true)]
		public Property[] clientInfo;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string mrn;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public Time patientDateOfBirth;

		/// <summary>
		/// generateBlankDocument uses this string as a gender code under a fixed code system.
		/// </summary>
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string patientGender;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public ObjectId patientId;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public EntityName patientName;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public Time timeOfEvent;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public CodedValue worktype;
	}
}
