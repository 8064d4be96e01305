/*
 * Serializable job record that gathers ids, timing, priority and descriptive text for one job. It
 * carries no behavior and is shared with COM clients and XmlSerializer in urn:cds.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace SyteLio
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cds")]
	[ComVisible(true)]
	[Serializable()]
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
	[Guid("62704C1D-D514-436d-8ECD-4449AEA4DFA1")]
	public class Job
	{
		/// <summary>
		/// Each reference-typed field marked IsNullable is still written when null, as an element
		/// with xsi:nil set.
		/// </summary>
		[XmlElement(IsNullable=true)]
        public ObjectId author;

        [XmlElement(IsNullable=true)]
        public ObjectId batchId;

        [XmlElement(IsNullable=true)]
        public string contentHint;

        [XmlElement(IsNullable=true)]
        public Time dictationTime;

        [XmlElement(IsNullable=true)]
        public string externalId;

        [XmlElement(IsNullable=true)]
        public JobInfo jobInfo;

        [XmlElement(IsNullable=true)]
        public ObjectId media;

        [XmlElement(IsNullable=true)]
        public ObjectId objectId;

        /// <summary>
        /// A value-type field with no attribute is always serialized, and holds 0 when never
        /// assigned.
        /// </summary>
        public float priority;

        [XmlElement(IsNullable=true)]
        public ObjectId sourceDocument;

        /// <summary>
        /// Like priority, this float always appears in the XML output, even when it is left at 0.
        /// </summary>
        public float tat;
    }
}
