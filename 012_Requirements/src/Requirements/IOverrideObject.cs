namespace Requirements
{
	/// <summary>
	/// A part of a document that can override what it inherits from the same document of a parent
	/// organization. OverrideRequired is true when the part must be overridden before it is edited.
	/// </summary>
	public interface IOverrideObject
	{
		bool Override { get; set; }
		IOverrideObject ParentOverrideObject { get; set; }
		bool OverrideRequired { get; }
	}
}
