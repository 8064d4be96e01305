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
			NewValue = newValue;
			Cancel = cancel;
			Force = force;
		}

		public bool NewValue { get; private set; }
		public bool Force { get; private set; }
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Confirms a change of the XTemplate override; XTemplateToLoad is the inherited template that
	/// replaces the document's own when the override is removed (null when there is none).
	/// </summary>
	public class ConfirmXTemplateOverrideChangeArgs : ConfirmOverrideChangeArgs
	{
		public ConfirmXTemplateOverrideChangeArgs(XmlDocument xtemplateToLoad, bool newValue, bool cancel, bool force)
			: base(newValue, cancel, force)
		{
			XTemplateToLoad = xtemplateToLoad;
		}

		public XmlDocument XTemplateToLoad { get; private set; }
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
			Trigger = trigger;
			Status = status;
			Action = XTemplateMergeAction.Merge;
		}

		public XTemplateFieldCompare Compare { get; private set; }
		public XTemplateMergeTrigger Trigger { get; private set; }
		public ObjectStatusXTemplate Status { get; private set; }
		public XTemplateMergeAction Action { get; set; }
	}
}
