/*
 * Plain data holder for one repository entry: identifier, type, name, contents with their hash,
 * and organization name.
 */
using System;

namespace Requirements.Repository.WebService
{
	public class RepositoryItem
	{
		public string ID { get; set; }
		public string Type { get; set; }
	    public string Name { get; set; }
		public string Contents { get; set; }
		public string ContentsHash { get; set; }
		public string OrganizationName { get; set; }
	}
}
