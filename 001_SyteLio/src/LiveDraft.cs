using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace SyteLio
{
	/// <summary>
	/// draftQuality and draftWaitTime are value types without IsNullable, so they are always
	/// serialized and read 0 when unset. The reference members are written as xsi:nil when null.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("87BFA0E9-C9D3-4228-A0BB-97101E58FC16")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class LiveDraft
	{	/**
		 * Current Draft
		 */
		[System.Xml.Serialization.XmlElement(IsNullable = true)] 
		public CdsDocumentSet draft;

		/**
		 * Current transcription quality
		 */
		public float draftQuality;

		/**
		 * Current transcription wait time
		 */
		public long draftWaitTime;

		/**
		 * Current turn around time
		 */
		[System.Xml.Serialization.XmlElement(IsNullable = true)] 
		public GenerationStats expectedTurnAroundTime;

		/**
		 * The job at the time the turn around time was calculated
		 */
		[System.Xml.Serialization.XmlElement(IsNullable = true)] 
		public ObjectId jobId;

		/**
		 * Current media being used
		 */
		[System.Xml.Serialization.XmlElement(IsNullable = true)] 
		public ObjectId mediaId;

		/**
		 * Failure explanation
		 */
		[System.Xml.Serialization.XmlElement(IsNullable = true)] 
		public CodedValue resultCode;

	}
}
