namespace Requirements.IO
{
	/// <summary>
	/// The kinds of document file; Static and Dynamic are the type attribute of requirements/document.
	/// </summary>
	public enum DocumentType
	{
		Static,
		Dynamic,
		Interfaces,
		ScreenDefinition
	}

	/// <summary>Marks the IO classes of a rule record (ruleName, description, rule, ruleHash, generate, overRide).</summary>
	public interface ISimpleRuleIO
	{
	}

	/// <summary>Marks the IO of a single rule element (a package's selection or suggestion).</summary>
	public interface IRule
	{
	}

	/// <summary>Marks the IO of a static field's overflow element.</summary>
	public interface IOverflow
	{
	}
}
