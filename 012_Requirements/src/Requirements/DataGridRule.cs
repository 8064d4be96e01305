using System;

namespace Requirements
{
	/// <summary>
	/// A rule of a document's data grid. The outline names it by Name (Condition, ConditionInverse
	/// and Iterator by their entityName, Data by its text); renaming a named rule raises RuleNameChanged so
	/// that the document renames those references. GDDName, PublicName, SubstitutionName and
	/// EnterpriseName come from the outline's Data element; IsReferenced marks a rule brought in by
	/// a content reference.
	/// </summary>
	public class DataGridRule : Rule
	{
		public event EventHandler<RuleNameChangedArgs> RuleNameChanged;

		public bool IsReferenced { get; set; }
		public string GDDName { get; set; }
		public string PublicName { get; set; }
		public string SubstitutionName { get; set; }
		public string EnterpriseName { get; set; }
		public string RuleSourceDocuments { get; set; }

		protected override void OnNameChanged(string oldName)
		{
			if (oldName != null && RuleNameChanged != null)
				RuleNameChanged(this, new RuleNameChangedArgs(oldName, Name, this));
		}

		public override object Clone()
		{
			DataGridRule copy = (DataGridRule)base.Clone();
			copy.IsReferenced = IsReferenced;
			copy.GDDName = GDDName;
			copy.PublicName = PublicName;
			copy.SubstitutionName = SubstitutionName;
			copy.EnterpriseName = EnterpriseName;
			copy.RuleSourceDocuments = RuleSourceDocuments;
			return copy;
		}

		/// <summary>
		/// Unless ignoreMiscProperties, the outline names, IsReferenced and RuleSourceDocuments
		/// count too.
		/// </summary>
		public override bool Equals(Rule other, bool ignoreMiscProperties)
		{
			if (!base.Equals(other, ignoreMiscProperties))
				return false;
			DataGridRule rule = other as DataGridRule;
			return rule != null && (ignoreMiscProperties || (rule.IsReferenced == IsReferenced && rule.GDDName == GDDName
				&& rule.PublicName == PublicName && rule.SubstitutionName == SubstitutionName
				&& rule.EnterpriseName == EnterpriseName && rule.RuleSourceDocuments == RuleSourceDocuments));
		}
	}

	/// <summary>A rule whose result is printed as data ("DataItem" in the data grid).</summary>
	public class DataRule : DataGridRule
	{
		public const String kType = "DataItem";

		public override string Type
		{
			get { return kType; }
		}
	}

	/// <summary>A rule that decides whether a Condition or ConditionInverse part is printed.</summary>
	public class ConditionRule : DataGridRule
	{
		public const String kType = "Condition";

		public override string Type
		{
			get { return kType; }
		}
	}

	public class RuleNameChangedArgs : EventArgs
	{
		public RuleNameChangedArgs(string oldName, string newName, DataGridRule rule)
		{
			OldName = oldName;
			NewName = newName;
			Rule = rule;
		}

		public string OldName { get; private set; }
		public string NewName { get; private set; }
		public DataGridRule Rule { get; private set; }
	}
}
