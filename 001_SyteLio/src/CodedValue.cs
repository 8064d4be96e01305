using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// Base class for the approximations for the HL7 RIM classes.
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("D163ADF2-21E5-41bb-ADF4-031C2FEE5A8E")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name="FullTrust")]
	[XmlTypeAttribute(Namespace="urn:cds")]
	[XmlInclude(typeof(CodedValue))]
	public class SimpleCode {
		/// <summary>
		/// An unique identifier for a defined entitiy within a particular system.
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public string code;
		/// <summary>
		/// The identifier for the code system in which the defining code resides.
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public string codeSystem;
	}

	/// <summary>
	/// A value that has could be described with multiple nomenclature, terms, ontologies, etc.
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("C0EC3DF8-9745-46ff-BAC0-1529A6A752EE")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name="FullTrust")]
	[XmlTypeAttribute(Namespace="urn:cds")]
	public class CodedValue : SyteLio.SimpleCode {
		/// <summary>
		/// A name or title for the preferred term in a given code system.
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public string displayName;
	}

	/// <summary>
	/// Describes a Clinical Decision Support (CDS) endpoint.
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("A26BEC8D-1078-484f-9EE0-017CDCA46419")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name="FullTrust")]
	[XmlTypeAttribute(Namespace="urn:cds")]
	public class CdsEndpoint {
		/// <summary>
		/// The uniform resource identifier (URI) that resolves to the endpoint.
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public string URI;
		/// <summary>
		/// The availability of the endpoint.
		/// </summary>
		public int availability;
		/// <summary>
		/// The identifier of the endpoint.
		/// </summary>
		public int identifier;
		/// <summary>
		/// The system version supported by the endpoint.
		/// </summary>
		[XmlElementAttribute(IsNullable=true)]
		public string systemVersion;
	}
}
