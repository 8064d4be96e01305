using System;
using System.ComponentModel;
using System.Xml;

namespace Requirements.Repository.Merge
{
	/// <summary>
	/// The part of a document a difference is in. Instances, Prolog, Body and Epilog are also the
	/// names of the outline elements they stand for.
	/// </summary>
	public enum DiffType
	{
		Notes, DocProps, Transaction, ProfileInstance, DataGridRule, XTemplate, StaticIterator, StaticInstanceDisplayName,
		WKMetadata, Instances, Prolog, Body, Epilog, Section, SelectionRule, SuggestionRule, PackageRow, Packages, ContentItem
	}

	/// <summary>What a merge does with a difference; None is the decision not taken yet.</summary>
	public enum DiffAction
	{
		None, UseIncoming, UseExisting, UseBoth, Automatic
	}

	/// <summary>
	/// One difference between two documents: its area, the id of the item within the area (a rule
	/// name, row index, section ID, property name...), and whether the item was added, deleted or
	/// is an override on the other side; in a merge, the action chosen for it. Two differences are
	/// the same when their area and id are.
	/// </summary>
	public class DiffItem : INotifyPropertyChanged
	{
		private DiffAction mAction;

		public DiffItem(DiffType area)
			: this(area, null)
		{
		}

		public DiffItem(DiffType area, string id)
		{
			Area = area;
			Id = id;
		}

		public DiffType Area { get; private set; }
		public string Id { get; private set; }
		public string Name { get; set; }
		public bool Override { get; set; }
		public bool Added { get; set; }
		public bool Deleted { get; set; }

		public DiffAction Action
		{
			get { return mAction; }
			set
			{
				if (mAction == value)
					return;
				mAction = value;
				if (PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs("Action"));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public override bool Equals(object obj)
		{
			DiffItem other = obj as DiffItem;
			return other != null && other.Area == Area && other.Id == Id;
		}

		public override int GetHashCode()
		{
			return Area.GetHashCode() ^ (Id == null ? 0 : Id.GetHashCode());
		}

		/// <summary>&lt;Difference Area Id Name Override Added Deleted Action/&gt; (Id and Name when set).</summary>
		public XmlNode ToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement element = doc.CreateElement("Difference");
			element.SetAttribute("Area", Area.ToString());
			if (Id != null)
				element.SetAttribute("Id", Id);
			if (!string.IsNullOrEmpty(Name))
				element.SetAttribute("Name", Name);
			element.SetAttribute("Override", Override.ToString());
			element.SetAttribute("Added", Added.ToString());
			element.SetAttribute("Deleted", Deleted.ToString());
			element.SetAttribute("Action", Action.ToString());
			doc.AppendChild(element);
			return element;
		}

		/// <summary>Takes the decision (Action) of a Difference element.</summary>
		public void ImportDecisionsFromXml(XmlElement element)
		{
			Action = (DiffAction)Enum.Parse(typeof(DiffAction), element.GetAttribute("Action"));
		}

		/// <summary>The difference a Difference element (as ToXml writes it) describes.</summary>
		public static DiffItem LoadDecisionFromXml(XmlElement element)
		{
			DiffItem diff = new DiffItem((DiffType)Enum.Parse(typeof(DiffType), element.GetAttribute("Area")),
				element.HasAttribute("Id") ? element.GetAttribute("Id") : null);
			diff.Name = element.GetAttribute("Name");
			diff.Override = bool.Parse(element.GetAttribute("Override"));
			diff.Added = bool.Parse(element.GetAttribute("Added"));
			diff.Deleted = bool.Parse(element.GetAttribute("Deleted"));
			diff.ImportDecisionsFromXml(element);
			return diff;
		}
	}
}
