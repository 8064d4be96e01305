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

	/// <summary>What the IO of every kind of rule record reads and writes.</summary>
	public interface ISimpleRuleIO
	{
		string description { get; set; }
		string rule { get; set; }
		string ruleHash { get; set; }
		bool generate { get; set; }
		bool overRide { get; set; }
	}

	/// <summary>The IO of a single rule element (a package row's selection or suggestion).</summary>
	public interface IRule : ISimpleRuleIO
	{
	}

	/// <summary>Marks the IO of a static field's overflow element.</summary>
	public interface IOverflow
	{
	}
}
