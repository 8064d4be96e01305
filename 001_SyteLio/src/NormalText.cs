using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace SyteLio
{
	/// <summary>
	/// A piece of text with some metadata
	/// that goes with the text.
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("86E4E790-4C47-44F6-8709-36CFF6C76B44")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name="FullTrust")]
	[XmlTypeAttribute(Namespace="urn:cds")]
	public class NormalText {
		/// <summary>
		/// The text data.
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public string content;
		/// <summary>
		/// A description of the text block.
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public string description;
		/// <summary>
		/// The name of the text block
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public string name;
		/// <summary>
		/// The HL7 object identifier of the text.
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public ObjectId objectId;
		/// <summary>
		/// The keyphrase used to find the text.
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public string keyPhrase;
	}
}
