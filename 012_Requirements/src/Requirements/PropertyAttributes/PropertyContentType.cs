using System;

namespace Requirements.PropertyAttributes
{
	/// <summary>The kind of value a property grid edits for the property.</summary>
	public enum ContentType
	{
		Enumerated,
		Date,
		Complex
	}

	/// <summary>Property Attribute naming the kind of content of a property.</summary>
	public class PropertyContentType : Attribute
	{
		public PropertyContentType(ContentType contentType)
		{
			ContentType = contentType;
		}

		public ContentType ContentType { get; private set; }
	}

	/// <summary>Property Attribute for a property the system sets and the user does not edit.</summary>
	public class PropertySystemControlled : Attribute
	{
	}
}
