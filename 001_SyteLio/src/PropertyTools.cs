namespace SyteLio {
	using System;
	using System.Globalization;
	using System.Xml;
	
	/// <summary>
	/// Contains help-methods to manipulate and use properties.
	/// </summary>
	public class PropertyTools {
		#region Type constants
		/// <summary>
		/// Constant for the null type of a property.
		/// </summary>
		public static readonly string NULL_TYPE = "Null";
		/// <summary>
		/// Constant for the String type of a property.
		/// </summary>
		public static readonly string STRING_TYPE = "String";
		/// <summary>
		/// Constant for the Integer type of a property.
		/// </summary>
		public static readonly string INTEGER_TYPE = "Integer";
		/// <summary>
		/// Constant for the Float type of a property.
		/// </summary>
		public static readonly string FLOAT_TYPE = "Float";
		/// <summary>
		/// Constant for the Double type of a property.
		/// </summary>
		public static readonly string DOUBLE_TYPE = "Double";
		/// <summary>
		/// Constant for the Boolean type of a property.
		/// </summary>
		public static readonly string BOOLEAN_TYPE = "Boolean";
		/// <summary>
		/// Constant for the Time type of a property.
		/// </summary>
		public static readonly string TIME_TYPE = "Time";
		/// <summary>
		/// Constant for the Group type of a property.
		/// </summary>
		public static readonly string GROUPE_TYPE = "Group";
		/// <summary>
		/// The type of an ObjectId property, as MMextension writes it.
		/// </summary>
		public static readonly string OBJECTID_TYPE = "ObjectId";
		#endregion
		
		#region Constructor methods		
		/// <summary>
		/// Contructs a property of type string.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="val">The property value.</param>
		/// <returns>The property that was created.</returns>
		/// <exception cref="ArgumentNullException">If name is null.</exception>
		public static Property createProperty(string name, string val) {
			// Only the name is required. A null string value is accepted and stored as null.
			if (null == name) {
				throw new ArgumentNullException("name");
			}
			Property toReturn = new Property();
			toReturn.name = name;
			toReturn.value = val;
			toReturn.type = STRING_TYPE;
			return toReturn;
		}
		/// <summary>
		/// Contructs a property of type int.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="val">The property value.</param>
		/// <returns>The property that was created.</returns>
		/// <exception cref="ArgumentNullException">If name is null.</exception>
		public static Property createProperty(string name, int val) {
			if (null == name) {
				throw new ArgumentNullException("name");
			}

			Property toReturn = new Property();
			toReturn.name = name;
			// The int is boxed into the object-typed value. Readers must unbox it as int, not as
			// another numeric type.
			toReturn.value = val;
			toReturn.type = INTEGER_TYPE;
			return toReturn;
		}
		
		/// <summary>
		/// Contructs a property of type float.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="val">The property value.</param>
		/// <returns>The property that was created.</returns>
		/// <exception cref="ArgumentNullException">If name is null.</exception>
		public static Property createProperty(string name, float val) {
			if (null == name) {
				throw new ArgumentNullException("name");
			}

			Property toReturn = new Property();
			toReturn.name = name;
			toReturn.value = val;
			toReturn.type = FLOAT_TYPE;
			return toReturn;
		}
		
		/// <summary>
		/// Contructs a property of type double.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="val">The property value.</param>
		/// <returns>The property that was created.</returns>
		/// <exception cref="ArgumentNullException">If name is null.</exception>
		public static Property createProperty(string name, double val) {
			if (null == name) {
				throw new ArgumentNullException("name");
			}
			Property toReturn = new Property();
			toReturn.name = name;
			toReturn.value = val;
			toReturn.type = DOUBLE_TYPE;
			return toReturn;
		}
		/// <summary>
		/// Contructs a property of type bool.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="val">The property value.</param>
		/// <returns>The property that was created.</returns>
		/// <exception cref="ArgumentNullException">If name is null.</exception>
		public static Property createProperty(string name, bool val) {
			if (null == name) {
				throw new ArgumentNullException("name");
			}
			Property toReturn = new Property();
			toReturn.name = name;
			toReturn.value = val;
			toReturn.type = BOOLEAN_TYPE;
			return toReturn;
		}
		/// <summary>
		/// Contructs a property of type time.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="val">The property value.</param>
		/// <returns>The property that was created.</returns>
		/// <exception cref="ArgumentNullException">If name is null.</exception>
		public static Property createProperty(string name, Time val) {
			if (null == name) {
				throw new ArgumentNullException("name");
			}
			Property toReturn = new Property();
			toReturn.name = name;
			// A null Time gives a null value with the type still set to Time.
			toReturn.value = val;
			toReturn.type = TIME_TYPE;
			return toReturn;
		}
		
		/// <summary>
		/// Constructs a group of properties.
		/// </summary>
		/// <param name="name">The name of the group.</param>
		/// <param name="ps">The properties that are in the group.</param>
		/// <returns>The property group constructed.</returns>
		/// <exception cref="ArgumentNullException">If name is null.</exception>
		/// <exception cref="ArgumentException">If a property has the wrong type.</exception>
		public static Property createPropertyGroup(string name, Property[] ps) {
			// The name is checked even though it does not become the property name. It is written
			// into the group element instead.
			if (null == name) {
				throw new ArgumentNullException("name");
			}
			Property toReturn = new Property();
			// Every group property gets this fixed marker as its name. The caller's name survives
			// only in the "name" attribute of the group element.
			toReturn.name = "__GROUP__";
			if (null != ps) {
				// Each group is built in its own document, and only the serialized text is kept as
				// the value.
				XmlDocument d = new XmlDocument();
				XmlElement e = d.CreateElement("group");
				e.SetAttribute("name", name);
				d.AppendChild(e);
				for (int i = 0; i < ps.Length; i++) {
					Property p = ps[i];
					// toXml throws for a member whose type is Group, so a group cannot contain
					// another group.
					XmlElement x = toXml(d, p);
					e.AppendChild(x);
				}
				// When ps is null, the result has the marker name but no type and no value.
				toReturn.type = GROUPE_TYPE;
				toReturn.value = e.OuterXml;
			}
			return toReturn;
		}
		#endregion

		#region Porting methods

		/// <summary>
		/// Creates a property from an XML-entity.
		/// If the <tt>xmlProperty</tt> does not represent a property null is returned.
		/// </summary>
		/// <param name="xmlProperty">XmlElement to create property from.</param>
		/// <returns>The property represented.</returns>
		/// <exception cref="ArgumentNullException">If <t>xmlProperty</t> is null.</exception>
		/// <exception cref="ArgumentException">If the property has an unkown type.</exception>
		public static Property fromXml(XmlElement xmlProperty) {
			if (null == xmlProperty) {
				throw new ArgumentNullException("xmlProperty");
			}
			Property toReturn = new Property();
			string l = xmlProperty.LocalName;
			// Only the local name is compared, so an element with a namespace prefix is still
			// accepted.
			if (l != "property") {
				return null;
			}
			toReturn.name = xmlProperty.GetAttribute("name");
			// GetAttribute returns an empty string for a missing attribute. That is why the check
			// covers empty, and the "key" attribute is then used as a fallback.
			if (null == toReturn.name || toReturn.name.Length == 0) {
				toReturn.name = xmlProperty.GetAttribute("key");
			}
			// Type names are compared with case-sensitive string equality against the constants,
			// so "string" is an unknown type and throws.
			string type = xmlProperty.GetAttribute("type");
			toReturn.type = type;

			string sv = xmlProperty.GetAttribute("value");
			if (type == NULL_TYPE) {
				toReturn.value = null;
			} else if (type == STRING_TYPE) {
				toReturn.value = sv;
			} else if (type == INTEGER_TYPE) {
				// Parse throws on missing or malformed text. Float and double values are read and
				// written in the invariant culture, as MMextension writes them.
				toReturn.value = int.Parse(sv);
			} else if (type == FLOAT_TYPE) {
				toReturn.value = float.Parse(sv, CultureInfo.InvariantCulture);
			} else if (type == DOUBLE_TYPE) {
				toReturn.value = double.Parse(sv, CultureInfo.InvariantCulture);
			} else if (type == BOOLEAN_TYPE) {
				toReturn.value = bool.Parse(sv);
			} else if (type == TIME_TYPE) {
				toReturn.value = TimeTools.createTime(sv);
			} else if (type == OBJECTID_TYPE) {
				toReturn.value = ObjectIdTools.construct(sv);
			} else {
				throw new ArgumentException("Unkown type " + type);
			}
			return toReturn;
		}
		
		/// <summary>
		/// Converts a property to an XML element.
		/// </summary>
		/// <param name="d">The document where the property should be added.</param>
		/// <param name="p">The property to convert to XML.</param>
		/// <returns>The property as an XMLElement.</returns>
		public static XmlElement toXml(XmlDocument d, Property p) {
			// The name and type attributes are written before the group check, but the element is
			// discarded when that check throws.
			XmlElement toReturn = d.CreateElement("property");
			toReturn.SetAttribute("name", p.name);
			string type = p.type;
			toReturn.SetAttribute("type", type);
			if (type == GROUPE_TYPE) {
				throw new ArgumentException("Nested proprty group not supported");
			}
			object o = p.value;
			string sv;
			if (type == NULL_TYPE) {
				sv = null;
			} else if (type == STRING_TYPE) {
				// The cast requires the value to be a string or null. Any other object throws
				// InvalidCastException.
				sv = (string)o;
			} else if (type == INTEGER_TYPE) {
				// Convert.ToString accepts any boxed value here, so the stored object is not
				// checked against the declared type.
				sv = Convert.ToString(o);
			} else if (type == FLOAT_TYPE) {
				sv = Convert.ToString(o, CultureInfo.InvariantCulture);
			} else if (type == DOUBLE_TYPE) {
				sv=Convert.ToString(o, CultureInfo.InvariantCulture);
			} else if (type == BOOLEAN_TYPE) {
				sv = Convert.ToString(o);
			} else if (type == TIME_TYPE) {
				// The value must be a Time object or null for this cast to succeed.
				sv = (null == o ? null : ((Time)o).time);
			} else if (type == OBJECTID_TYPE) {
				sv = ObjectIdTools.toString((ObjectId)o);
			} else {
				throw new ArgumentException("Unkown type " + type);
			}
			toReturn.SetAttribute("value", sv);
			
			return toReturn;
		}
		#endregion
	}
}
