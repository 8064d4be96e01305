using System;
using System.Runtime.InteropServices;

namespace SyteLio
{
	/// <summary>
	/// The CDA document wrapper that HL7CdaV2 (CDA R2) and HL7CdaV2B2 (CDA R2 ballot 2) implement;
	/// CdaTools builds documents through it.
	/// </summary>
	[ComVisible(true), Guid("1B8C4C55-6C4B-4F5E-9E52-3D9E3F0B7A21")]
	public interface HL7Cda
	{
		Time EffectiveTime { set; }
		int VersionNumber { set; }
		AuthorProfile Author { set; }
		Patient Patient { set; }
		CodedValue Worktype { set; }
		Property[] CustomProperties { set; }
		string AsXmlString();
	}
}
