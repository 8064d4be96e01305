using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Requirements.Repository.Base;

namespace Requirements.Repository.WebService
{
	/// <summary>
	/// The organizations the requirements web service lists (getAllOrganizations, as
	/// PrecedenceStructure downloads it): each "organization" element under the document element is
	/// a root WebServiceOrganization. Read-only, like its organizations: it has no schemas or
	/// profiles and takes no new organizations.
	/// </summary>
	public class WebServiceRepository : RepositoryBase
	{
		private readonly ObservableCollection<Organization> mRootOrganizations = new ObservableCollection<Organization>();

		public WebServiceRepository(string organizationsXml)
		{
			var xml = new XmlDocument();
			xml.LoadXml(organizationsXml);
			foreach (XmlElement org in xml.DocumentElement.SelectNodes("organization"))
				mRootOrganizations.Add(new WebServiceOrganization(org, null, this));
		}

		public override IList<Organization> RootOrganizations
		{
			get { return new ReadOnlyObservableCollection<Organization>(mRootOrganizations); }
		}

		public override Organization NewOrganization(string name, Organization parent)
		{
			throw new NotSupportedException();
		}

		public override void RemoveOrganization(Organization org)
		{
			throw new NotSupportedException();
		}

		public override void UpdateSchemas(params string[] sourceLocations)
		{
			throw new NotSupportedException();
		}

		public override Uri[] GetSchemaUris()
		{
			throw new NotSupportedException();
		}

		public override ProfileConfiguration ProfileConfig
		{
			get { throw new NotSupportedException(); }
		}
	}
}
