using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// A relation of a vocabulary code to another code of the same code system (VocabularyEntryTools.RELATION_* name the kinds). No member of it is used in the repository.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="urn:cds")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("6AE87780-855C-5A3F-9C1E-A55AC0B6EB99")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class CodeRelation
	{
	}
}
