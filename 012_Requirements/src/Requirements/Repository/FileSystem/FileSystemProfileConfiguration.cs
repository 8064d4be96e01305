/*
 * Reads and writes a repository's profile groups as nested group elements holding profile
 * elements. Load replaces the whole group list, reading each level through the recursive
 * ReadGroup, and Save writes the list back in the same shape through WriteGroup, so only group and
 * profile names are kept.
 */
using System.Xml;

namespace Requirements.Repository.FileSystem
{
	/// <summary>
	/// The profile configuration of a FileSystemRepository, in its Profiles.xml:
	/// &lt;profiles&gt;&lt;group name&gt;&lt;profile name/&gt;* &lt;group …/&gt;*&lt;/group&gt;*&lt;/profiles&gt;
	/// </summary>
	public class FileSystemProfileConfiguration : ProfileConfiguration
	{
		public void Load(string path)
		{
			var xml = new XmlDocument();
			xml.Load(path);
			// The list is cleared only after the file has loaded, so a file that fails to load
			// leaves the current groups as they were.
			ProfileGroups.Clear();
			// Only the root's direct groups are read here; nested ones come through ReadGroup's
			// recursion.
			foreach (XmlElement group in xml.DocumentElement.SelectNodes("group"))
				ProfileGroups.Add(ReadGroup(group));
		}

		private static ProfileGroup ReadGroup(XmlElement element)
		{
			var group = new ProfileGroup { Name = element.GetAttribute("name") };
			foreach (XmlElement profile in element.SelectNodes("profile"))
				group.Profiles.Add(new AllowedProfile { Name = profile.GetAttribute("name") });
			foreach (XmlElement child in element.SelectNodes("group"))
				group.ChildGroups.Add(ReadGroup(child));
			return group;
		}

		public void Save(string path)
		{
			using (XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true, IndentChars = "\t" }))
			{
				writer.WriteStartElement("profiles");
				foreach (ProfileGroup group in ProfileGroups)
					WriteGroup(writer, group);
				writer.WriteEndElement();
			}
		}

		private static void WriteGroup(XmlWriter writer, ProfileGroup group)
		{
			writer.WriteStartElement("group");
			writer.WriteAttributeString("name", group.Name);
			foreach (AllowedProfile profile in group.Profiles)
			{
				writer.WriteStartElement("profile");
				writer.WriteAttributeString("name", profile.Name);
				writer.WriteEndElement();
			}
			// Child groups go inside this group's element, after its profiles, which matches how
			// ReadGroup reads them back.
			foreach (ProfileGroup child in group.ChildGroups)
				WriteGroup(writer, child);
			writer.WriteEndElement();
		}
	}
}
