using System;

namespace Requirements
{
	/// <summary>A document id may hold only letters, digits, '-', '_' and '.'.</summary>
	public class InvalidDocumentIdException : Exception
	{
		public InvalidDocumentIdException(string id)
			: base("The document id '" + (id ?? "NULL") + "' is not valid: use letters, digits, '-', '_' and '.'.")
		{
		}
	}
}
