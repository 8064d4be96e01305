/*
 * Builds the flat list of organizations and a lookup by name from the tree that subclasses supply
 * through RootOrganizations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Requirements.Repository.Base
{
	/// <summary>What every repository shares: the organizations found through RootOrganizations.</summary>
	public abstract class RepositoryBase : Repository
	{
		public virtual Organization[] AllOrganizations
		{
			get
			{
				// The list is rebuilt on every read, in depth-first preorder: the roots come in
				// RootOrganizations order, and each parent comes before its children.
				var all = new List<Organization>();
				foreach (Organization root in RootOrganizations)
					AddWithChildren(root, all);
				return all.ToArray();
			}
		}

		private static void AddWithChildren(Organization org, List<Organization> all)
		{
			all.Add(org);
			foreach (Organization child in org.ChildOrgs)
				AddWithChildren(child, all);
		}

		public virtual Organization GetOrganization(string name)
		{
			// This walks the whole tree on each call. The first exact, case-sensitive match in
			// preorder wins, and no match gives null.
			return AllOrganizations.FirstOrDefault(org => org.Name == name);
		}

		public abstract IList<Organization> RootOrganizations { get; }
		public abstract Organization NewOrganization(string name, Organization parent);
		public abstract void RemoveOrganization(Organization org);
		public abstract void UpdateSchemas(params string[] sourceLocations);
		public abstract Uri[] GetSchemaUris();
		public abstract ProfileConfiguration ProfileConfig { get; }
	}
}
