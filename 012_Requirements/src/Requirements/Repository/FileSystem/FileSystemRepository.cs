/*
 * Loads a requirements repository from a directory and writes it back. The constructor reads
 * Profiles.xml into the profile configuration and Organizations.xml into an organization tree, if
 * either file exists. Save rewrites the organization file and then the profile file. Schema files
 * are copied into a Schemas subfolder and listed back as URIs. Organizations are created through
 * NewOrganization, which rejects duplicate names, and are removed recursively along with their
 * folders.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.IO;
using System.Text;
using Requirements.Repository.Base;

namespace Requirements.Repository.FileSystem
{
	public class FileSystemRepository : RepositoryBase
	{
		#region Constants
		public const string ORG_FILE_NAME = "Organizations.xml";
		public const string PROFILE_CONFIG_FILE_NAME = "Profiles.xml";
		#endregion

		#region Fields
		private FileSystemProfileConfiguration mProfileConfig;
		#endregion

		#region Properties
		public string RepositoryPath { get; private set; }
		#endregion

		#region Constructors
		public FileSystemRepository(string path) : base()
		{
			// Load the profile config
			string profileFilePath = path + Path.DirectorySeparatorChar + PROFILE_CONFIG_FILE_NAME;
			mProfileConfig = new FileSystemProfileConfiguration();
			if (File.Exists(profileFilePath))
				((FileSystemProfileConfiguration)this.ProfileConfig).Load(profileFilePath);

			// DirectoryInfo turns a relative path into an absolute one, so Save and the schema
			// methods work from a full path. The two file paths above are built from the raw
			// argument instead.
			DirectoryInfo dirInfo = new DirectoryInfo(path);
			this.RepositoryPath = dirInfo.FullName;

			// Load the repository.
			string orgFilePath = path + Path.DirectorySeparatorChar + ORG_FILE_NAME;
			if (File.Exists(orgFilePath))
			{
				// Load and parse the "Organizations.xml" file.
				using (XmlReader xReader = XmlReader.Create(orgFilePath))
				{
					// This runs during construction and calls the virtual NewOrganization. That
					// works because the mRootOrganizations field initializer has already run
					// before the constructor body.
					this.ReadOrganizations(xReader);
				}
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// FileMode.Create truncates any existing Organizations.xml. The profile configuration is
		/// saved to its own file while the organization writer is still open.
		/// </summary>
		public virtual void Save()
		{
			string filePath = this.RepositoryPath + Path.DirectorySeparatorChar + ORG_FILE_NAME;
			using (System.IO.Stream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
			using (XmlWriter xml_stream = XmlWriter.Create(stream))
			{
				this.WriteOrganizationsFile(xml_stream);
				FileSystemProfileConfiguration config = this.ProfileConfig as FileSystemProfileConfiguration;
				if (config != null)
				{
					config.Save(this.RepositoryPath + Path.DirectorySeparatorChar + PROFILE_CONFIG_FILE_NAME);
				}
			}
		}
		#endregion

		#region Private Methods
		private void WriteOrganizationsFile(XmlWriter writer)
		{
			writer.WriteStartDocument();
			writer.WriteStartElement("organizations");

			// The cast holds for roots created by NewOrganization, which always builds
			// FileSystemOrganization instances.
			foreach (FileSystemOrganization org in this.RootOrganizations)
			{
				org.Write(writer);
			}

			writer.WriteEndElement();
			writer.WriteEndDocument();
		}
		/// <summary>
		/// Nesting is tracked with a stack whose top is the parent of the next org. For &lt;org
		/// name="A"&gt;&lt;org name="B"/&gt;&lt;/org&gt;, A is pushed, B gets parent A and is not
		/// pushed because it is empty, and A's end tag pops A. Self-closing elements raise no
		/// EndElement, so they must never be pushed.
		/// </summary>
		private void ReadOrganizations(XmlReader reader)
		{
			// Create a stack to contain all orgs that have been read...
			Stack<Organization> orgStack = new Stack<Organization>();

			while (reader.Read())
			{
				if ("org".Equals(reader.LocalName))
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// get the name
						string orgName = reader.GetAttribute("name");
						// Every org element must carry a non-empty name; otherwise loading the
						// whole repository fails.
						if (orgName == null || orgName.Length == 0)
							throw new Exception("An org was encountered with no name");

						// get the parent
						Organization parent = null;
						if (orgStack.Count > 0)
							parent = orgStack.Peek();

						// Create the org
						Organization org = this.NewOrganization(orgName, parent);

						// Read the ID from the xml
						string orgId = reader.GetAttribute("id");
						// The id attribute is optional. When it is absent or empty, the
						// organization keeps the OrgId it was created with.
						if (orgId != null && orgId.Length > 0)
							org.OrgId = orgId;

						// Check if this org has children...
						if (!reader.IsEmptyElement)
						{
							// add it to the stack...
							orgStack.Push(org);
						}
					}
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						// end of a group, remove it from the stack...
						orgStack.Pop();
					}
				}
			}
		}
		/// <summary>
		/// For a RepositoryPath of /data/repo this yields /data/repo/Schemas. A separator is
		/// appended only when one is not already present.
		/// </summary>
		private string SchemaFolderPath
		{
			get
			{
				string path = this.RepositoryPath;
				if(!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
					path = path + Path.DirectorySeparatorChar;

				path = path + "Schemas";

				return path;
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// A null or empty argument list does nothing. Each source is parsed as XML with no
		/// resolver, so external references are not fetched. It is then rewritten tab-indented in
		/// UTF-8 under the same file name, replacing any earlier copy.
		/// </summary>
		public override void UpdateSchemas(params string[] sourceLocations)
		{
			if (sourceLocations == null || sourceLocations.Length == 0)
				return;

			string path = this.SchemaFolderPath;

			// first make sure that the schema folder exists...
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			// Now copy schema files to the repository...
			foreach (string sourceFile in sourceLocations)
			{
				XmlDocument xdoc = new XmlDocument();
				xdoc.XmlResolver = null;
				xdoc.Load(sourceFile);

				using (FileStream fStream = new FileStream(path + Path.DirectorySeparatorChar + Path.GetFileName(sourceFile), FileMode.Create))
				{
					XmlWriterSettings xSettings = new XmlWriterSettings();
					xSettings.Indent = true;
					xSettings.IndentChars = "\t";
					xSettings.Encoding = Encoding.UTF8;

					using (XmlWriter xWriter = XmlWriter.Create(fStream, xSettings))
					{
						xdoc.WriteTo(xWriter);
					}
				}
			}
		}
		/// <summary>
		/// Every file in the Schemas folder is returned, whatever its extension. If the folder is
		/// missing, the result is an empty array.
		/// </summary>
		public override Uri[] GetSchemaUris()
		{
			List<Uri> uris = new List<Uri>();

			string path = this.SchemaFolderPath;
			if (Directory.Exists(path))
			{
				string[] schemaFiles = Directory.GetFiles(path);
				foreach (string file in schemaFiles)
				{
					UriBuilder builder = new UriBuilder(file);
					uris.Add(builder.Uri);
				}
			}

			return uris.ToArray<Uri>();
		}
		public override ProfileConfiguration ProfileConfig
		{
			get { return this.mProfileConfig; }
		}
		private ObservableCollection<Organization> mRootOrganizations = new System.Collections.ObjectModel.ObservableCollection<Organization>();
		public override IList<Organization> RootOrganizations
		{
			get { return this.mRootOrganizations; }
		}
		/// <summary>
		/// Names must be unique across all organizations, using case-sensitive string equality.
		/// Only parentless organizations are added here, to the root list.
		/// </summary>
		public override Organization NewOrganization(string name, Organization parent)
		{
			var exists = AllOrganizations.Where(org => org.Name.Equals(name));
			if (exists.Count() > 0)
				throw new Exception("An organization with that name already exists");

			Organization newOrg = new FileSystemOrganization(this, name) { ParentOrg = parent };

			if (parent == null)
				this.RootOrganizations.Add(newOrg);

			return newOrg;
		}
		/// <summary>
		/// Children are removed depth-first over a ToList snapshot, because each recursive call
		/// removes the child from ChildOrgs during the loop. The organization's folder is then
		/// deleted with all its contents before the organization is detached from its parent or
		/// from the root list.
		/// </summary>
		public override void RemoveOrganization(Organization org)
		{
			if (!Object.ReferenceEquals(org.Repository, this))
				throw new Exception("Cannot remove an organization from a different repository");

			// Delete all child organziations first
			foreach (Organization child in org.ChildOrgs.ToList<Organization>())
			{
				this.RemoveOrganization(child);
			}

			// now remove the org and its folder.
			string path = ((FileSystemOrganization)org).OrgPath;
			Directory.Delete(path, true);

			// now remove org from parent.
			if (org.ParentOrg == null)
				this.RootOrganizations.Remove(org);
			else
				org.ParentOrg.ChildOrgs.Remove(org);
		}
		#endregion
	}
}
