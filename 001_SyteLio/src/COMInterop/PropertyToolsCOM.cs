using System.Runtime.InteropServices;
using System;

namespace SyteLio.COMInterop {
	/// <summary>
	/// COM wrapper for SyteLio.PropertyTools.
	/// </summary>
	[Guid("3CE12E22-1F69-43e6-AC30-7AF998EB5202")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
	[ComVisible(true)]
	[Serializable()]
	public class PropertyToolsCOM {
		/// <summary>
		/// Contructs a property with the specified name and value assuming type is string.
		/// </summary>
		/// <param name="name">The name of the Property to be constructed.</param>
		/// <param name="val">The value of the constructed property.</param>
		/// <returns> The constructed property.</returns>
		/// <exception>ArgumentNullException</exception>
		public Property createProperty(string name, string val) {
			// Each member delegates to PropertyTools, so validation and exceptions are identical.
			// An ArgumentNullException reaches a COM caller as an error HRESULT. The class GUID
			// and the AutoDual interface layout are what registered COM clients bind to, so
			// renaming, adding or reordering members changes that layout.
			return PropertyTools.createProperty(name, val);
		}
		/// <summary>
		/// Contructs a property with the specified name and int value .
		/// </summary>
		/// <param name="name">The name of the Property to be constructed.</param>
		/// <param name="val">The value of the constructed property.</param>
		/// <returns> The constructed property.</returns>
		/// <exception>ArgumentNullException</exception>
		public Property createProperty2(string name, int val) {
			// A COM interface cannot carry overloads, so the typed variants get numbered names.
			// Callers choose the value type by calling createProperty2 to createProperty5.
			return PropertyTools.createProperty(name, val);
		}
		/// <summary>
		/// Contructs a property with the specified name and float value .
		/// </summary>
		/// <param name="name">The name of the Property to be constructed.</param>
		/// <param name="val">The value of the constructed property.</param>
		/// <returns> The constructed property.</returns>
		/// <exception>ArgumentNullException</exception>
		public Property createProperty3(string name, float val) {
			// The float is passed on unchanged and stored under the Float type, separately from
			// double values.
			return PropertyTools.createProperty(name, val);
		}
		/// <summary>
		/// Contructs a property with the specified name and double value .
		/// </summary>
		/// <param name="name">The name of the Property to be constructed.</param>
		/// <param name="val">The value of the constructed property.</param>
		/// <returns> The constructed property.</returns>
		/// <exception>ArgumentNullException</exception>
		public Property createProperty4(string name, double val) {
			return PropertyTools.createProperty(name, val);
		}
		/// <summary>
		/// Contructs a property with the specified name and bool value .
		/// </summary>
		/// <param name="name">The name of the Property to be constructed.</param>
		/// <param name="val">The value of the constructed property.</param>
		/// <returns> The constructed property.</returns>
		/// <exception>ArgumentNullException</exception>
		public Property createProperty5(string name, bool val) {
			// The bool is boxed and written to XML through Convert.ToString in toXml.
			return PropertyTools.createProperty(name, val);
		}
		/// <summary>
		/// Contructs a property with the specified name and date value .
		/// </summary>
		/// <param name="name">The name of the Property to be constructed.</param>
		/// <param name="val">The value of the constructed property.</param>
		/// <returns>The constructed property.</returns>
		/// <exception>ArgumentNullException</exception>
		public Property createProperty(string name, Time val) {
			// A null Time is allowed and produces a Time-typed property with a null value.
			return PropertyTools.createProperty(name, val);
		}
		/// <summary>
		/// Constructs a group of properties.
		/// </summary>
		/// <param name="name">The name of the group.</param>
		/// <param name="ps">The properties that are in the group.</param>
		/// <returns>The property group constructed.</returns>
		/// <exception cref="ArgumentNullException">If name is null.</exception>
		/// <exception cref="ArgumentException">If a property has the wrong type.</exception>
		public Property createPropertyGroup(string name, Property[] ps) {
			// The group is returned as a single property whose value is the serialized group
			// element. COM clients must parse that text themselves to read the members.
			return PropertyTools.createPropertyGroup(name, ps);
		}
		/// <summary>
		/// Constant for the null type of a property.
		/// </summary>
		public string NULL_TYPE {
			get {
				// Static fields are not reachable through COM. The constants are therefore exposed
				// as read-only instance properties that return the same strings used in the type
				// attribute.
				return PropertyTools.NULL_TYPE;
			}
		}
		/// <summary>
		/// Constant for the String type of a property.
		/// </summary>
		public string STRING_TYPE {
			get {
				return PropertyTools.STRING_TYPE;
			}
		}
		/// <summary>
		/// Constant for the Integer type of a property.
		/// </summary>
		public string INTEGER_TYPE {
			get {
				return PropertyTools.INTEGER_TYPE;
			}
		}
		/// <summary>
		/// Constant for the Float type of a property.
		/// </summary>
		public string FLOAT_TYPE {
			get {
				return PropertyTools.FLOAT_TYPE;
			}
		}
		/// <summary>
		/// Constant for the Double type of a property.
		/// </summary>
		public string DOUBLE_TYPE {
			get {
				return PropertyTools.DOUBLE_TYPE;
			}
		}
		/// <summary>
		/// Constant for the Boolean type of a property.
		/// </summary>
		public string BOOLEAN_TYPE {
			get {
				return PropertyTools.BOOLEAN_TYPE;
			}
		}
		/// <summary>
		/// Constant for the Time type of a property.
		/// </summary>
		public string TIME_TYPE {
			get {
				return PropertyTools.TIME_TYPE;
			}
		}
		/// <summary>
		/// Constant for the Group type of a property.
		/// </summary>
		public string GROUPE_TYPE {
			get {
				// The property keeps the GROUPE_TYPE spelling of the static field, so COM clients
				// must use that exact member name.
				return PropertyTools.GROUPE_TYPE;
			}
		}
	}
}
