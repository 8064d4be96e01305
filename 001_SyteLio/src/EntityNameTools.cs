namespace SyteLio
{
	/// <summary>
	/// The HL7 entity name part types that go into EntityNamePart.partType.
	/// </summary>
	public class EntityNameTools
	{
		public const string FAM = "FAM";
		public const string GIV = "GIV";
		public const string PFX = "PFX";
		public const string SFX = "SFX";
		public const string DEL = "DEL";
	}
}
