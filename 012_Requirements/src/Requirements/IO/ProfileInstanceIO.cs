using System.Xml;

namespace Requirements.IO
{
	/// <summary>
	/// The profileInstance records under Outline: attributes name, profile (ProfileSet text) and
	/// outputName, with SubstitutionItem children.
	/// </summary>
	public class ProfileInstanceIO : ReaderWriter
	{
		public ProfileInstanceIO(XmlNode outlineNode)
			: base(outlineNode, "profileInstance")
		{
		}

		public string name { get { return getAttribute("name", ""); } set { setAttribute("name", value); } }
		public string profile { get { return getAttribute("profile", ""); } set { setAttribute("profile", value); } }
		public string outputName { get { return getAttribute("outputName", ""); } set { setAttribute("outputName", value); } }

		/// <summary>The substitution items of the record being added, else of the current one.</summary>
		public SubstitutionItemIO GetSubstitutionIO()
		{
			return new SubstitutionItemIO(newNode ?? currentNode);
		}
	}

	/// <summary>SubstitutionItem records with attributes name and value (as SubstitutionItem.FilterDocument reads them).</summary>
	public class SubstitutionItemIO : ReaderWriter
	{
		public SubstitutionItemIO(XmlNode profileInstanceNode)
			: base(profileInstanceNode, "SubstitutionItem")
		{
		}

		public string Name { get { return getAttribute("name", ""); } set { setAttribute("name", value); } }
		public string Value { get { return getAttribute("value", ""); } set { setAttribute("value", value); } }
	}
}
