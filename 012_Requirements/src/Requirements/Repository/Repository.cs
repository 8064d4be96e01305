using System;
using System.Collections.Generic;

namespace Requirements.Repository
{
	/// <summary>
	/// A tree of organizations (names unique across it), with the profile configuration and the
	/// schema files its documents use.
	/// </summary>
	public interface Repository
	{
		/// <summary>Every organization, each before its children.</summary>
		Organization[] AllOrganizations { get; }
		IList<Organization> RootOrganizations { get; }

		/// <summary>The organization of that name; null if none.</summary>
		Organization GetOrganization(string name);

		Organization NewOrganization(string name, Organization parent);
		void RemoveOrganization(Organization org);
		void UpdateSchemas(params string[] sourceLocations);
		Uri[] GetSchemaUris();
		ProfileConfiguration ProfileConfig { get; }
	}
}
