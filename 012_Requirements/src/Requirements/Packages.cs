using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Requirements.Precedence;
using Requirements.Repository.Merge;

namespace Requirements
{
	/// <summary>
	/// The package rows of a document: which packages it belongs to, chosen by each row's selection
	/// rule and suggested by its suggestion rule. As a whole it can override the inherited rows.
	/// </summary>
	public class Packages : IOverrideObject
	{
		private readonly DeepObservableCollection<PackageRow> mRows = new DeepObservableCollection<PackageRow>();
		private bool mDirty;
		private bool mOverride;

		public DeepObservableCollection<PackageRow> Rows
		{
			get { return mRows; }
		}

		public bool Dirty
		{
			get { return mDirty || mRows.Dirty; }
			set
			{
				mDirty = value;
				if (!value)
					mRows.Dirty = false;
			}
		}

		public bool Override
		{
			get { return mOverride; }
			set
			{
				if (mOverride != value)
				{
					mOverride = value;
					mDirty = true;
				}
			}
		}

		public IOverrideObject ParentOverrideObject { get; set; }

		/// <summary>In an overriding document, unless the rows as a whole are overridden.</summary>
		public bool OverrideRequired
		{
			get { return !Override && ParentOverrideObject != null && ParentOverrideObject.Override; }
		}

		/// <summary>
		/// Rows are compared by position (the id is the row index): a different row count or
		/// override is one Packages difference; otherwise each row whose package ids or custom data
		/// differ is a PackageRow difference, and each differing selection or suggestion rule a
		/// SelectionRule or SuggestionRule difference carrying the other rule's override.
		/// </summary>
		public IEnumerable<DiffItem> CompareTo(Packages other)
		{
			var diffs = new List<DiffItem>();
			if (Rows.Count != other.Rows.Count || Override != other.Override)
			{
				diffs.Add(new DiffItem(DiffType.Packages) { Override = other.Override });
				return diffs;
			}

			for (int i = 0; i < Rows.Count; i++)
			{
				PackageRow ours = Rows[i], theirs = other.Rows[i];
				if (!ours.PackageIds.SequenceEqual(theirs.PackageIds) || !ours.CustomDataItems.SequenceEqual(theirs.CustomDataItems)
					|| ours.Override != theirs.Override)
					diffs.Add(new DiffItem(DiffType.PackageRow, i.ToString()) { Override = theirs.Override });
				if (!ours.SelectionRule.Equals(theirs.SelectionRule))
					diffs.Add(new DiffItem(DiffType.SelectionRule, i.ToString()) { Override = theirs.SelectionRule.Override });
				if (!ours.SuggestionRule.Equals(theirs.SuggestionRule))
					diffs.Add(new DiffItem(DiffType.SuggestionRule, i.ToString()) { Override = theirs.SuggestionRule.Override });
			}
			return diffs;
		}

		/// <summary>
		/// Takes over from the inherited document what the analysis found out of date: all rows,
		/// a row's package ids and custom data, or a selection or suggestion rule.
		/// </summary>
		public void UpdateInheritedComponents(AnalysisCompleteArgs response)
		{
			foreach (ObjectStatus status in response.StatusList)
			{
				if (status.Status != PrecedenceObjectStatus.InheritedOutOfDate)
					continue;

				if (status is ObjectStatusPackages)
				{
					Rows.Clear();
					foreach (PackageRow row in status.InheritedDocument.Packages.Rows)
					{
						var copy = new PackageRow();
						CopyRow(row, copy);
						copy.SelectionRule = InheritRule(row.SelectionRule);
						copy.SuggestionRule = InheritRule(row.SuggestionRule);
						Rows.Add(copy);
					}
				}
				else if (status is ObjectStatusPackageRow)
				{
					var rowStatus = (ObjectStatusPackageRow)status;
					CopyRow(rowStatus.InheritedRow, Rows[rowStatus.RowIndex]);
				}
				else if (status is ObjectStatusPackageRule)
				{
					var ruleStatus = (ObjectStatusPackageRule)status;
					PackageRule rule = InheritRule(ruleStatus.InheritedRule);
					if (ruleStatus.RuleType == ObjectStatusPackageRule.PackageRuleType.Selection)
						Rows[ruleStatus.RowIndex].SelectionRule = rule;
					else
						Rows[ruleStatus.RowIndex].SuggestionRule = rule;
				}
			}
		}

		private PackageRule InheritRule(PackageRule inherited)
		{
			var rule = (PackageRule)inherited.Clone();
			rule.Override = false;
			rule.ParentOverrideObject = this;
			return rule;
		}

		private void CopyRow(PackageRow from, PackageRow to)
		{
			to.PackageIds.Clear();
			foreach (string id in from.PackageIds)
				to.PackageIds.Add(id);
			to.CustomDataItems.Clear();
			foreach (CustomDataItem item in from.CustomDataItems)
				to.CustomDataItems.Add(new CustomDataItem(item.Name, item.Value));
			to.Override = false;
		}
	}

	/// <summary>
	/// One package row: the package ids, the selection and suggestion rules and custom data items.
	/// A change to any of them is announced as a property change of the row.
	/// </summary>
	public class PackageRow : INotifyPropertyChanged
	{
		private PackageRule mSelectionRule;
		private PackageRule mSuggestionRule;
		private bool mOverride;

		public PackageRow()
		{
			var ids = new ObservableCollection<string>();
			ids.CollectionChanged += (s, e) => OnPropertyChanged("PackageIds");
			PackageIds = ids;
			var items = new ObservableCollection<CustomDataItem>();
			items.CollectionChanged += (s, e) => OnPropertyChanged("CustomDataItems");
			CustomDataItems = items;
			SelectionRule = new PackageRule();
			SuggestionRule = new PackageRule();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IList<string> PackageIds { get; private set; }

		public IList<CustomDataItem> CustomDataItems { get; private set; }

		public PackageRule SelectionRule
		{
			get { return mSelectionRule; }
			set { SetRule(ref mSelectionRule, value, "SelectionRule"); }
		}

		public PackageRule SuggestionRule
		{
			get { return mSuggestionRule; }
			set { SetRule(ref mSuggestionRule, value, "SuggestionRule"); }
		}

		public bool Override
		{
			get { return mOverride; }
			set
			{
				if (mOverride != value)
				{
					mOverride = value;
					OnPropertyChanged("Override");
				}
			}
		}

		public string SelectionDescription
		{
			get { return SelectionRule.Description; }
		}

		public string SelectionPTR
		{
			get { return SelectionRule.PTR; }
		}

		public string SuggestionDescription
		{
			get { return SuggestionRule.Description; }
		}

		public string SuggestionPTR
		{
			get { return SuggestionRule.PTR; }
		}

		private void SetRule(ref PackageRule field, PackageRule value, string propertyName)
		{
			if (field != null)
				field.PropertyChanged -= RulePropertyChanged;
			field = value;
			if (field != null)
				field.PropertyChanged += RulePropertyChanged;
			OnPropertyChanged(propertyName);
		}

		private void RulePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(sender == mSelectionRule ? "SelectionRule" : "SuggestionRule");
		}

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
