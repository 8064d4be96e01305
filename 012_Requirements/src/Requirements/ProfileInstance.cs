using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Requirements
{
	/// <summary>
	/// A named output of a dynamic document for a set of profiles, with the substitution values
	/// that replace the outline's Data elements of the same SubstitutionName.
	/// </summary>
	public class ProfileInstance : INotifyPropertyChanged
	{
		private string mName;
		private string mOutputName;
		private ProfileSet mProfile;

		public ProfileInstance()
		{
			var items = new ObservableCollection<SubstitutionItem>();
			items.CollectionChanged += (s, e) => OnPropertyChanged("SubstitutionItems");
			SubstitutionItems = items;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string Name
		{
			get { return mName; }
			set { mName = value; OnPropertyChanged("Name"); }
		}

		public string OutputName
		{
			get { return mOutputName; }
			set { mOutputName = value; OnPropertyChanged("OutputName"); }
		}

		public ProfileSet Profile
		{
			get { return mProfile; }
			set { mProfile = value; OnPropertyChanged("Profile"); }
		}

		public IList<SubstitutionItem> SubstitutionItems { get; private set; }

		public override bool Equals(object obj)
		{
			ProfileInstance other = obj as ProfileInstance;
			return other != null && other.Name == Name && other.OutputName == OutputName && Equals(other.Profile, Profile)
				&& other.SubstitutionItems.SequenceEqual(SubstitutionItems);
		}

		public override int GetHashCode()
		{
			return (Name ?? "").GetHashCode();
		}

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// The profiles a profile instance is made for. Its text form lists the profile names separated
	/// by commas ("" is no profile); a name is letters, digits, '_', '-' and '.'.
	/// </summary>
	public class ProfileSet
	{
		private readonly List<string> mProfiles;

		private ProfileSet(List<string> profiles)
		{
			mProfiles = profiles;
		}

		public static ProfileSet Parse(string text)
		{
			var profiles = new List<string>();
			if (string.IsNullOrWhiteSpace(text))
				return new ProfileSet(profiles);

			foreach (string part in text.Split(','))
			{
				string name = part.Trim();
				if (name.Length == 0 || !name.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.'))
					throw new FormatException("Invalid profile name '" + name + "' in profile set '" + text + "'.");
				profiles.Add(name);
			}
			return new ProfileSet(profiles);
		}

		public override string ToString()
		{
			return string.Join(",", mProfiles);
		}

		public override bool Equals(object obj)
		{
			ProfileSet other = obj as ProfileSet;
			return other != null && other.mProfiles.SequenceEqual(mProfiles);
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}
	}
}
