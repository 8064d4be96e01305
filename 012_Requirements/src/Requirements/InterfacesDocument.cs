namespace Requirements
{
	/// <summary>
	/// A document of interface sessions (root Sessions); its outline is the whole file.
	/// </summary>
	public class InterfacesDocument : DynamicRequirementsDocument
	{
		public override string Type
		{
			get { return "Interfaces"; }
		}
	}
}
