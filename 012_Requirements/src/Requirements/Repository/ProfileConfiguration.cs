using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Requirements.Repository
{
	/// <summary>The profiles a repository allows, in named groups that may nest.</summary>
	public class ProfileConfiguration
	{
		public ProfileConfiguration()
		{
			ProfileGroups = new ObservableCollection<ProfileGroup>();
		}

		public IList<ProfileGroup> ProfileGroups { get; private set; }
	}
}
