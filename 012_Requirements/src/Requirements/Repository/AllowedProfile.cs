using System;

namespace Requirements.Repository
{
	/// <summary>A profile that the profile instances of the repository's documents may name.</summary>
	public class AllowedProfile : ICloneable
	{
		public string Name { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
