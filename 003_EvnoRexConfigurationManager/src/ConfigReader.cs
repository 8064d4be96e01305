/*
 * Keeps a static key/value overlay on the application's appSettings. InitFromFile loads the
 * overlay from an XML config file, and SetValue fills it from appSettings on first use before
 * adding keys. GetValue, Count and GetKey read the overlay when it exists and appSettings
 * otherwise. Reset() drops the overlay so that reads fall back to appSettings.
 */
using System;
using System.Data.OleDb;
using System.Xml;
using System.Collections;
using System.Configuration;

namespace EvnoRex.ConfigurationManager
{
	/// <summary>
	/// Read in config file trying to override the usual keys
	/// </summary>
	public class ConfigReader
	{
		private static Hashtable	dataHash;
		/// <summary>
		/// Holds the keys in insertion order so that GetKey can index them, since the Hashtable
		/// keeps no order.
		/// </summary>
		private static ArrayList	keys;

		protected ConfigReader () {}

		public static void Reset ()
		{
			dataHash = null;
			keys = null;
		}

		/// <summary>
		/// The overlay must already exist, because after Reset() both fields are null.
		/// </summary>
		public static void Reset (string key)
		{
			dataHash.Remove (key);
			keys.Remove (key);
		}

		public static void InitFromFile (string filename)
		{
			dataHash = new Hashtable ();
			keys = new ArrayList ();

			XmlDocument doc = new XmlDataDocument ();
			doc.PreserveWhitespace = true;
			doc.Load (filename);

			XmlNodeList nodes = doc.SelectNodes ("/configuration/appSettings/add");
			foreach (XmlElement e in nodes)
			{
				string k = e.Attributes["key"].Value;
				string v = e.Attributes["value"].Value;
				// A WrittenForms entry is kept only when its trimmed value is Radiology, and every
				// other value is skipped.
				if (k == "WrittenForms" && v.Trim() != "Radiology")
				{
					continue;
				}
				// A key that appears twice in the file makes Hashtable.Add throw.
				dataHash.Add (k, v);
				keys.Add (k);
			}
		}

		/// <summary>
		/// Add value to data set if key doesn't exist otherwise ignore
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public static void SetValue (string key, string value)
		{
			// The first write copies every appSettings entry into the overlay, so later reads
			// still see those entries.
			if (dataHash == null)
			{
				dataHash = new Hashtable ();
				keys = new ArrayList ();
				foreach (string entry in ConfigurationSettings.AppSettings.Keys)
				{
					keys.Add (entry);
					dataHash.Add (entry, ConfigurationSettings.AppSettings[entry]);
				}
			}
			// A key that is already present, including a copied one, is never overwritten.
			if (keys.Contains (key)) 
				return;
			keys.Add (key);
			if (dataHash.ContainsKey (key))
			{
				dataHash.Remove (dataHash[key]);
			}
			dataHash.Add (key, value);
		}

		public static string GetValue (string key, string defaultValue)
		{
			string retVal = null;
			if (dataHash == null)
			{
				retVal = ConfigurationSettings.AppSettings[key];
			}
			else
			{
				if (dataHash.ContainsKey (key))
				{
					retVal = (string) dataHash[key];
				}
				else
				{
					// A key missing from the overlay still falls back to appSettings, and after
					// that to defaultValue.
					retVal = ConfigurationSettings.AppSettings[key];
				}
			}
			if (retVal == null)
				retVal = defaultValue;
			return retVal;
		}

		public static int Count
		{
			get
			{
				if (dataHash == null)
					return ConfigurationSettings.AppSettings.Count;
				return dataHash.Count;
			}
		}

		public static string GetKey (int idx)
		{
			if (dataHash == null)
				return ConfigurationSettings.AppSettings.Keys[idx];
			return (string) keys[idx];
		}
	}
}
