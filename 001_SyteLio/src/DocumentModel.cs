/*
 * Carries a document model between the repository service and its clients as plain public fields,
 * each serialized as an XML element in the urn:cds namespace and written as nil when null.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A document model: the report template and rules (content holds the documentModelObject XML; see DocumentModelTools).
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("967E6EE5-B852-5DDB-9FA4-6E0E284D8E75")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class DocumentModel
	{
		/// <summary>
		/// All seven fields are nullable elements, so a model sent with only some fields set still
		/// carries every element, with the unset ones marked xsi:nil.
		/// </summary>
		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public ObjectId objectId;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string content;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string description;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public CodedValue worktype;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public CodedValue authorSpeciality;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string author;

		[System.Xml.Serialization.XmlElement(IsNullable = true)]
		public string reasonForChange;
	}
}
