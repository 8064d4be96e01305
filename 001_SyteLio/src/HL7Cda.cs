using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace SyteLio
{
	/// <summary>
	/// The CDA document wrapper that HL7CdaV2 (CDA R2) and HL7CdaV2B2 (CDA R2 ballot 2) implement;
	/// CdaTools builds documents through it. Written for the build (the interface is not in the repository).
	/// </summary>
	[ComVisible(true), Guid("1B8C4C55-6C4B-4F5E-9E52-3D9E3F0B7A21")]
	public interface HL7Cda
	{
		void blankDocument();
		ObjectId DocumentId { get; set; }
		CodedValue Code { get; set; }
		string Title { get; set; }
		Time EffectiveTime { get; set; }
		ObjectId DocumentSetId { get; set; }
		int VersionNumber { get; set; }
		AuthorProfile Author { get; set; }
		Patient Patient { get; set; }
		ObjectId DocumentParentId { get; set; }
		ObjectId DocumentParentSetId { get; set; }
		string DocumentRelationship { get; set; }
		ObjectId MediaId { get; set; }
		ObjectId DocumentModelId { get; set; }
		CodedValue Worktype { get; set; }
		int VersionMajor { get; set; }
		int VersionMinor { get; set; }
		Property[] CustomProperties { get; set; }
		string AsXmlString();
		XmlDocument AsXmlDom();
	}
}
