/*
 * Groups a set of documents with the object id of the job that produced them, for XML
 * serialization in urn:cds and for COM clients.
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
	[Guid("CC2DA483-496E-48e7-B251-7D8EE417A7E2")]
	public class CdsDocumentSet 
	{
		/// <summary>
		/// Putting XmlElement on an array writes each item as its own repeated "documents" element,
		/// with no wrapping element around them.
		/// </summary>
		[XmlElement("documents", IsNullable=true)]
        public CdsDocument[] documents;

        [XmlElement(IsNullable=true)]
        public ObjectId jobId;
	}
}
