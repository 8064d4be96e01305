/*
 * Converts between arrays of Property objects and XML elements in a custom extension namespace.
 * getProperty reads the child "property" and "propertyGroup" elements of a node and recurses into
 * groups. setProperty appends such elements under a node of a given document, recursing for nested
 * Property arrays and for groups passed as XML text under a special key. Both methods are static
 * and share only the namespace constant.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace SyteLio
{
	internal class MMextension
	{
		/// <summary>
		/// The private constructor blocks instances, so the class is used only through its static
		/// members.
		/// </summary>
		private MMextension()
		{
		}

		/// <summary>
		/// Every element that setProperty creates is placed in this namespace with the "mm" prefix.
		/// </summary>
		public static readonly string MMNS = "http://welrevan.com/cdaExtensions";

		public static Property[] getProperty(XmlDocument dom, XmlNode node)
		{
			// A null node gives null, while a node without matching children gives an empty array.
			if(node==null)
				return null;

			XmlNodeList children = node.ChildNodes;
			ArrayList result = new ArrayList();
			for(int i = 0; i < children.Count; ++i)
			{
				XmlNode child = children.Item(i);
				// Text, whitespace and comment children are skipped; only direct child elements
				// are examined, and any other element names are ignored.
				if(child.NodeType == XmlNodeType.Element)
				{
					if(child.LocalName == "propertyGroup")
					{
						string pgName = ((System.Xml.XmlElement) child).GetAttribute("name");
						// Recursion turns the group's own children into properties first, and only
						// then wraps them into one group property.
						Property [] pgValue = getProperty(dom, child);
						Property pgProp = PropertyTools.createPropertyGroup(pgName, pgValue);
						result.Add(pgProp);
						Console.WriteLine("propertyGroup " + pgName);
					}
					else if(child.LocalName == "property")
					{
						XmlElement propEl = (XmlElement) child;
						Property prop = PropertyTools.fromXml(propEl);
						Console.WriteLine("!property " + prop.name);
						result.Add(prop);
					}
				}
			}

			// Passing the element type yields a Property[] whose order is the order of the
			// elements in the document.
			return (Property[]) result.ToArray(typeof(Property));
		}

		public static void setProperty(XmlDocument dom, XmlNode node, Property [] props)
		{
			// Every non-null property adds exactly one child element to node, in array order.
			foreach(Property prop in props)
			{
				if(prop != null)
				{
					String key = prop.name;
					Object value = prop.value;
					
					// Under this key the value is expected to be a string of XML. It is parsed
					// into a separate document, its root's name attribute is copied, and its child
					// elements are converted back into properties and written recursively.
					if(key == "__GROUP__")
					{
						XmlDocument doc = new XmlDocument();
						doc.LoadXml((String) value);
						XmlElement root = doc.DocumentElement;
						string name = root.GetAttribute("name");
						// The element is created from dom rather than doc so that it can be
						// appended to node, which belongs to dom.
						XmlElement propEl = dom.CreateElement("mm", "propertyGroup", MMNS);
						XmlAttribute nameAttr = dom.CreateAttribute("name");
						nameAttr.Value = name;
						propEl.Attributes.Append(nameAttr);

						XmlNodeList children = root.ChildNodes;
						ArrayList kids = new ArrayList(children.Count);
						for(int i = 0; i < children.Count; ++i)
						{
							XmlNode child = children.Item(i);
							if(child != null && child.NodeType == XmlNodeType.Element)
							{
								Property kid = PropertyTools.fromXml((XmlElement) child);
								if(kid != null)
									kids.Add(kid);
							}
						}

						// A group without any convertible children is still appended, as an empty
						// propertyGroup element.
						if(kids.Count > 0)
						{
							Property [] arrayKids = (Property []) kids.ToArray(typeof(Property));
							setProperty(dom, propEl, arrayKids);
						}

						node.AppendChild(propEl);
					}
					else if(value is Property[])
					{
						// A nested array whose key is null or empty produces no element at all.
						if(key != null && key.Length > 0)
						{
							XmlElement propEl = dom.CreateElement("mm", "propertyGroup", MMNS);
							XmlAttribute keyAttr = dom.CreateAttribute("name");
							keyAttr.Value = key;
							propEl.Attributes.Append(keyAttr);
							setProperty(dom, propEl, (Property[]) value);
							node.AppendChild(propEl);
						}
					}
					else
					{
						XmlElement propEl = dom.CreateElement("mm", "property", MMNS);
						if(key != null && key.Length > 0)
						{
							XmlAttribute keyAttr = dom.CreateAttribute("key");
							keyAttr.Value = key;
							propEl.Attributes.Append(keyAttr);
						}

						// For example, 2.5 as a double gives value="2.5" type="Double". A value of
						// any type not listed below gets neither attribute, so only the key
						// remains.
						String propVal = null;
						String propType = null;
						if(value == null)
						{
							propVal = null;
							propType = "Null";
						}
						else if(value is double)
						{
							// Convert.ToString uses the invariant culture, so the decimal separator
							// does not follow the machine settings.
							propVal = Convert.ToString((double) value, CultureInfo.InvariantCulture);
							propType = "Double";
						}
						else if(value is float)
						{
							propVal = Convert.ToString((float) value, CultureInfo.InvariantCulture);
							propType = "Float";
						}
						else if(value is int)
						{
							propVal = Convert.ToString((int) value);
							propType = "Integer";
						}
						else if(value is bool)						
						{
							// Booleans are written as "True" or "False".
							propVal = Convert.ToString((bool) value);
							propType = "Boolean";
						}
						else if(value is string)						
						{
							propVal = (String) value;
							propType = "String";
						}
						else if(value is Time)
						{
							propVal = ((Time) value).time;
							propType = "Time";
						}
						else if(value is ObjectId)
						{
							propVal = ObjectIdTools.toString((ObjectId) value);
							propType = "ObjectId";
						}

						// A null value gets type="Null" with no value attribute, while an empty
						// string still gets value="", so the two can be told apart.
						if(propVal != null)
						{
							XmlAttribute valueAttr = dom.CreateAttribute("value");
							valueAttr.Value = propVal;
							propEl.Attributes.Append(valueAttr);
						}

						if(propType != null)
						{
							XmlAttribute typeAttr = dom.CreateAttribute("type");
							typeAttr.Value = propType;
							propEl.Attributes.Append(typeAttr);
						}

						node.AppendChild(propEl);
					}	
				}
			}
			
		}
	}
}
