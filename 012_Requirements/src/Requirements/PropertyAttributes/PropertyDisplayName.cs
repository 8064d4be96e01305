namespace Requirements.PropertyAttributes
{
    using System;
	using Requirements.PropertyAttributes;
	using System.Reflection;

	/// <summary>
	/// Property Attribute for displaying a property with a more user friendly name.
	/// </summary>
	public class PropertyDisplayName : System.Attribute
	{

		public PropertyDisplayName(string displayName)
			: base()
		{
			this.DisplayName = displayName;
		}

		public string DisplayName { get; private set; }

		/// <summary>
		/// Pass in the Type and the propertyName, and it returns the string to use as the column name in the PropertyGrid.
		/// </summary>
		public static string GetDisplayName(Type type, string propertyName)
		{
			// GetProperty returns null for an unknown name, and p is used without a check.
			PropertyInfo p = type.GetProperty(propertyName);
			PropertyDisplayName[] attributes = (PropertyDisplayName[])p.GetCustomAttributes(typeof(PropertyDisplayName), false);
			foreach (PropertyDisplayName attribute in attributes)
			{
				// Only the first attribute is used; with none, the raw property name is returned.
				return attribute.DisplayName;
			}
			return propertyName;
		}
	}
}
