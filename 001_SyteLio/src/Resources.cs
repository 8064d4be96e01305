using System;
using System.Resources;

namespace SyteLio
{
	/// <summary>
	/// Reads the library's string table (Resources.resx, embedded as SyteLio.Resources.resources).
	/// An unknown key gives null, or the default value given.
	/// </summary>
	public class Resources
	{
		private static readonly ResourceManager resourceManager_ = new ResourceManager("SyteLio.Resources", typeof(Resources).Assembly);

		public static string getString(string key)
		{
			return getString(key, null);
		}

		public static string getString(string key, string defaultValue)
		{
			string value = key == null ? null : resourceManager_.GetString(key);
			return value ?? defaultValue;
		}
	}
}
