/*
 * Holds a name/value substitution and applies a named profile's substitutions to Data placeholders
 * in an XML document. FilterDocument finds the profileInstance element with the requested name,
 * turns each of its SubstitutionItem children into an item, and has each item walk the whole
 * document from the root. FilterElement either replaces a matching Data element with a text node
 * or keeps the element, puts the value inside it and marks it resolved.
 */
using System;
using System.Linq;
using System.Xml;

namespace Requirements
{
    public class SubstitutionItem
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public SubstitutionItem Clone()
        {
            return new SubstitutionItem() { Name = this.Name, Value = this.Value };
        }

        /// <summary>
        /// Items are equal when both Name and Value match by ordinal string comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            SubstitutionItem other = obj as SubstitutionItem;
            if (other == null)
                return false;
            return other.Name == this.Name && other.Value == this.Value;
        }

        public override int GetHashCode()
        {    
            // XORs the two string hashes, using 0 for a null string, so equal items always hash
            // alike.
            return (Name == null ? 0 : Name.GetHashCode()) ^ (Value == null ? 0 : Value.GetHashCode());
        }

        public static void FilterDocument(XmlDocument doc, string profileName)
        {
            SubstitutionItem.FilterDocument(doc, profileName, false);
        }

        public static void FilterDocument(XmlDocument doc, string profileName, bool setValueAsDataContents)
        {
            // A null profile name leaves the document untouched, while an unknown name throws.
            if (profileName == null)
                return;
            XmlElement profile = null;
            foreach (XmlNode candidate in doc.SelectNodes("//profileInstance"))
            {
                XmlElement candidateElement = candidate as XmlElement;
                if (candidateElement != null && candidateElement.HasAttribute("name") && candidateElement.GetAttribute("name") == profileName)
                {
                    profile = candidateElement;
                    break;
                }
            }
            if (profile == null)
                throw new Exception("No such profile" + profileName);

            // Items apply in document order. In replace mode a matched Data element disappears, so
            // a later item with the same name finds nothing; with setValueAsDataContents the
            // element stays and the last item of that name wins.
            XmlNodeList items = profile.SelectNodes("SubstitutionItem");
            foreach (XmlElement el in items)
            {
                SubstitutionItem item = new SubstitutionItem() { Name = (string)el.GetAttribute("name"), Value = (string)el.GetAttribute("value") };
                item.FilterElement(doc.DocumentElement, setValueAsDataContents);
            }
        }

        public void FilterElement(XmlElement elem, bool setValueAsDataContents)
        {
            // LocalName ignores any namespace prefix. A Data element is never searched inside,
            // whether or not it matches.
            if (elem.LocalName.Equals("Data"))
            {
                if (elem.HasAttribute("SubstitutionName") && elem.Attributes["SubstitutionName"].Value.Equals(this.Name))
                {
                    if (setValueAsDataContents)
                    {
                        while (elem.FirstChild != null)
                            elem.RemoveChild(elem.FirstChild);
                        elem.InnerText = Value;

                        elem.SetAttribute("SubstitutionResolved", "true");
                    }
                    else
                    {                    
                        XmlText newTxtNode = elem.OwnerDocument.CreateTextNode(Value);
                        elem.ParentNode.ReplaceChild(newTxtNode, elem);
                    }
                    return;
                }
            }
            else
            {
                // ToList copies the children first, because replacing a Data child with a text
                // node changes ChildNodes during the loop.
                foreach (XmlNode node in elem.ChildNodes.Cast<XmlNode>().ToList())
                    if (node is XmlElement)
                        FilterElement(node as XmlElement, setValueAsDataContents);
            }           
        }
    }
}
