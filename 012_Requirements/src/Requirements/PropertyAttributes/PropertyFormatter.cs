using System;

namespace Requirements.PropertyAttributes
{
    /// <summary>
    /// Attribute placed on a property to name another property of the same object whose value is
    /// shown in place of the marked one.
    /// </summary>
    public class PropertyFormatter : Attribute
    {
        /// <summary>
        /// The formatter argument is the name of that other property, looked up by reflection on
        /// the owning object's type.
        /// </summary>
        public PropertyFormatter(String formatter)
        {
            Formatter = formatter;
        }

        public string Formatter { get; private set; }

        /// <summary>
        /// Returns String.Empty for a null owner, but null when the property value read is itself
        /// null.
        /// </summary>
        public static String GetFormmattedValue(Object propertyOwner, String propertyName)
        {
            // First of all make sure input is not null
            if (propertyOwner == null)
            {
                return String.Empty;
            }

            //Get the PropertyInfo of the supplied property name
            var propertyInfo = propertyOwner.GetType().GetProperty(propertyName);
            // Returns inside the loop, so only the first PropertyFormatter found is used.
            foreach (PropertyFormatter formatAttribute in propertyInfo.GetCustomAttributes(typeof(PropertyFormatter), false))
            {
                // get the PropertyInfo of the formatting property supplied in the attribute's constructor.
                var propertyInfo2 = propertyOwner.GetType().GetProperty(formatAttribute.Formatter);

                //Read it to get the formatted value
                return GetFormmattedValue(propertyInfo2.GetValue(propertyOwner, null));
            }

            // You're here, so no attribute found. Get the value and use the .ToString()
            return GetFormmattedValue(propertyInfo.GetValue(propertyOwner, null));
        }


        // Overload that returns the value's .ToString(), or null for a null value.
        public static String GetFormmattedValue(Object value)
        {
            // Null stays null rather than becoming an empty string, so callers can tell an unset
            // value from a blank one.
            return value == null ? null : value.ToString();
        }
    }
}
