using System;
using System.Collections.Generic;
using System.ComponentModel;
using Requirements.Parsing.Analysis;

namespace Requirements
{
	/// <summary>
	/// A named PTR rule with its business description. Inside a document that overrides an
	/// inherited one (ParentOverrideObject.Override), editing the description, rule text or
	/// generate flag first sets Override, which a ConfirmOverrideChange handler may cancel; the
	/// edit is then dropped.
	/// </summary>
	public class Rule : INotifyPropertyChanged
	{
		private string mName;
		private string mDescription;
		private string mPTR;
		private bool mShouldGenerate = true;
		private bool mOverride;
		private SchemaInterface.Schema mSchema;
		private List<TokenError> mTokenErrors = new List<TokenError>();

		public Rule()
		{
			Analysis = new RuleAnalysis();
			VerifyOverrideForPropertyMod = true;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Raised before Override changes unless the change is forced.</summary>
		public event EventHandler<ConfirmRuleOverrideChangeArgs> ConfirmOverrideChange;

		public string Name
		{
			get { return mName; }
			set
			{
				if (mName != value)
				{
					string oldName = mName;
					mName = value;
					OnNameChanged(oldName);
					OnPropertyChanged("Name");
				}
			}
		}

		public string Description
		{
			get { return mDescription; }
			set
			{
				if (mDescription != value && AllowPropertyMod("Description"))
				{
					mDescription = value;
					OnPropertyChanged("Description");
				}
			}
		}

		public string PTR
		{
			get { return mPTR; }
			set
			{
				if (mPTR != value && AllowPropertyMod("PTR"))
				{
					mPTR = value;
					OnPropertyChanged("PTR");
				}
			}
		}

		public bool ShouldGenerate
		{
			get { return mShouldGenerate; }
			set
			{
				if (mShouldGenerate != value && AllowPropertyMod("ShouldGenerate"))
				{
					mShouldGenerate = value;
					OnPropertyChanged("ShouldGenerate");
				}
			}
		}

		public bool Override
		{
			get { return mOverride; }
			set
			{
				if (mOverride == value)
					return;
				if (ConfirmOverrideChange != null)
				{
					var args = new ConfirmRuleOverrideChangeArgs(this, value, false, false);
					ConfirmOverrideChange(this, args);
					if (args.Cancel)
						return;
				}
				ForceOverride(value);
			}
		}

		public IOverrideObject ParentOverrideObject { get; set; }

		public virtual bool OverrideRequired
		{
			get { return ParentOverrideObject != null && ParentOverrideObject.Override; }
		}

		public virtual string Type
		{
			get { return "Rule"; }
		}

		public virtual string UniqueName
		{
			get { return Name; }
		}

		/// <summary>Hash of the rule text, as RuleComparing makes it.</summary>
		public string RuleHash
		{
			get { return RuleComparing.getHashString(PTR ?? ""); }
		}

		public RuleAnalysis Analysis { get; private set; }

		public SchemaInterface.Schema Schema
		{
			get { return mSchema; }
			set
			{
				mSchema = value;
				Analysis.Schema = value;
			}
		}

		/// <summary>The errors found by the last GetXPaths.</summary>
		public List<TokenError> TokenErrors
		{
			get { return mTokenErrors; }
		}

		protected bool VerifyOverrideForPropertyMod { get; set; }

		/// <summary>Sets Override without asking a ConfirmOverrideChange handler.</summary>
		public void ForceOverride()
		{
			ForceOverride(true);
		}

		private void ForceOverride(bool value)
		{
			mOverride = value;
			OnPropertyChanged("Override");
		}

		/// <summary>
		/// The XPaths the rule uses, read against the schema in the given contexts; TokenErrors gets
		/// the rule's errors. Without a schema there is nothing to read, so the list is empty.
		/// </summary>
		public List<XPathInfo> GetXPaths(List<string> contexts)
		{
			if (mSchema == null)
				return new List<XPathInfo>();

			var schemaAnalysis = new SchemaAnalysis(mSchema);
			schemaAnalysis.Analyze(PTR ?? "", contexts, -1);
			Analysis.Analyze(PTR ?? "", -1, contexts);
			mTokenErrors = new List<TokenError>(Analysis.Errors);
			return new List<XPathInfo>(schemaAnalysis.XPaths);
		}

		/// <summary>The schema nodes the rule selects, as context XPaths for the rules inside it.</summary>
		public List<string> GetXPathContexts(List<string> contexts)
		{
			return new List<string>(Analysis.GetXPathContexts(PTR ?? "", contexts));
		}

		public List<string> GetXPathContexts()
		{
			return GetXPathContexts(new List<string>());
		}

		/// <summary>
		/// Drops the override and takes the description, rule text and generate flag back from the
		/// inherited rule; nothing is copied when a handler keeps the override.
		/// </summary>
		public virtual void RemoveOverride(Rule inheritedRule)
		{
			Override = false;
			if (inheritedRule == null || Override)
				return;

			VerifyOverrideForPropertyMod = false;
			try
			{
				Description = inheritedRule.Description;
				PTR = inheritedRule.PTR;
				ShouldGenerate = inheritedRule.ShouldGenerate;
			}
			finally
			{
				VerifyOverrideForPropertyMod = true;
			}
		}

		/// <summary>A copy of the runtime type, not attached to any document.</summary>
		public virtual object Clone()
		{
			Rule copy = (Rule)Activator.CreateInstance(GetType());
			copy.mName = mName;
			copy.mDescription = mDescription;
			copy.mPTR = mPTR;
			copy.mShouldGenerate = mShouldGenerate;
			copy.mOverride = mOverride;
			return copy;
		}

		/// <summary>
		/// Same kind, name, description, rule text and generate flag; unless ignoreMiscProperties,
		/// the override flag too.
		/// </summary>
		public virtual bool Equals(Rule other, bool ignoreMiscProperties)
		{
			return other != null && other.Type == Type && other.Name == Name && other.Description == Description
				&& other.PTR == PTR && other.ShouldGenerate == ShouldGenerate
				&& (ignoreMiscProperties || other.Override == Override);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Rule, false);
		}

		public override int GetHashCode()
		{
			return (Name ?? "").GetHashCode() ^ (PTR ?? "").GetHashCode();
		}

		protected virtual void OnNameChanged(string oldName)
		{
		}

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// A change that needs an override sets it first; when a handler refuses, the change is
		/// dropped and the property is announced so that views show the old value again.
		/// </summary>
		private bool AllowPropertyMod(string propertyName)
		{
			if (VerifyOverrideForPropertyMod && !Override && OverrideRequired)
			{
				Override = true;
				if (!Override)
				{
					OnPropertyChanged(propertyName);
					return false;
				}
			}
			return true;
		}
	}
}
