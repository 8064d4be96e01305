/*
 * Patient demographics serialized as urn:cds XML: gender as a coded value, birth time and name.
 * Each member may be written as a nil element.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("E3DA6A11-59CE-4eaa-8306-9068B5C6D02D")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class PatientInfo
	{
		/**
		* Gender of the person or animal
		*/
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public CodedValue administrativeGenderCode;

		/**
		* Date and time the person was born
		*/
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public Time birthTime;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public EntityName patientName;
	}
}
