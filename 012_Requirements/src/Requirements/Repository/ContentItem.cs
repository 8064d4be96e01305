using System.Collections.Generic;
using System.Xml;
using Requirements.Repository.Merge;

namespace Requirements.Repository
{
	/// <summary>What a content item is made from: text, or bytes that it keeps as Base64 text.</summary>
	public enum ItemType
	{
		Text, Binary
	}

	/// <summary>
	/// A named piece of content an organization shares with its documents (a line of business is
	/// one too). A text item refers to other items with ContentItem elements (attribute name) in
	/// its contents.
	/// </summary>
	public class ContentItem
	{
		public string Name { get; set; }
		public string Contents { get; set; }

		/// <summary>The name of the organization that holds the item.</summary>
		public string Organization { get; set; }

		/// <summary>Set on an item that an incoming repository no longer has.</summary>
		public bool isDeleted;

		/// <summary>GetChildItems looks for the items referred to only when this is set.</summary>
		public bool getExtRefs;

		public List<string> childItems { get; set; } = new List<string>();

		/// <summary>
		/// The names of the items this one refers to, once each, when getExtRefs is set; none for
		/// contents that are not XML.
		/// </summary>
		public List<string> GetChildItems()
		{
			var names = new List<string>();
			if (!getExtRefs || string.IsNullOrEmpty(Contents))
				return names;

			var xml = new XmlDocument();
			try
			{
				xml.LoadXml("<contents>" + Contents + "</contents>");
			}
			catch (XmlException)
			{
				return names;
			}
			foreach (XmlElement reference in xml.SelectNodes("//ContentItem[@name]"))
			{
				string name = reference.GetAttribute("name");
				if (!names.Contains(name))
					names.Add(name);
			}
			return names;
		}

		/// <summary>A content item is compared as a whole: one difference when the contents differ.</summary>
		public IList<DiffItem> CompareTo(ContentItem other)
		{
			var diffs = new List<DiffItem>();
			if (Contents != other.Contents)
				diffs.Add(new DiffItem(DiffType.ContentItem, Name));
			return diffs;
		}
	}
}
