using System;
using System.Xml;
using Requirements.Precedence;

namespace Requirements
{
	/// <summary>
	/// Asks a handler to confirm an override change; setting Cancel keeps the old value.
	/// </summary>
	public class ConfirmOverrideChangeArgs : EventArgs
	{
		public ConfirmOverrideChangeArgs(bool newValue, bool cancel, bool force)
		{
			Cancel = cancel;
		}

		public bool Cancel { get; set; }
	}

	/// <summary>Confirms a change of the XTemplate override.</summary>
	public class ConfirmXTemplateOverrideChangeArgs : ConfirmOverrideChangeArgs
	{
		public ConfirmXTemplateOverrideChangeArgs(XmlDocument xtemplateToLoad, bool newValue, bool cancel, bool force)
			: base(newValue, cancel, force)
		{
		}
	}

	/// <summary>What started a merge of XTemplate fields into the rules.</summary>
	public enum XTemplateMergeTrigger
	{
		Inheritance
	}

	/// <summary>What to do with the field differences; None leaves them unresolved.</summary>
	public enum XTemplateMergeAction
	{
		None,
		Merge,
		AbortProcess,
		BreakInheritance
	}

	/// <summary>
	/// Offers the field differences of two XTemplates to a handler, which picks the Action. With no
	/// handler the fields are merged.
	/// </summary>
	public class ConfirmXTemplateFieldMergeArgs : EventArgs
	{
		public ConfirmXTemplateFieldMergeArgs(XTemplateFieldCompare compare, XTemplateMergeTrigger trigger, ObjectStatusXTemplate status)
		{
			Compare = compare;
			Action = XTemplateMergeAction.Merge;
		}

		public XTemplateFieldCompare Compare { get; private set; }
		public XTemplateMergeAction Action { get; set; }
	}
}
