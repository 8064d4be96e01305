/*
 * Static helpers for XML documents and XSD schemas: a line-based text rewrite, alphabetical
 * insertion and sorting of child elements, namespace collection, finding a schema's root element
 * and the path of a schema element, building an indexed XPath for an instance node, and indented
 * saving. The schema helpers query with the "xs" prefix through the manager built by
 * loadNamespaces, so they need a schema that declares that prefix. Each of them chooses between
 * two strategies, depending on whether the schema contains any xs:element with a ref attribute.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;

namespace SchemaInterface
{
    class CXMLUtils
    {
        #region xml text utils
        /// <summary>
        /// Treats the file as plain lines and replaces every " /&gt;" with "/&gt;", so &lt;br /&gt;
        /// becomes &lt;br/&gt;. Matches inside text or attribute values change as well.
        /// </summary>
        public static void removeSpaceAtClosingBracket(string inPath, string outPath)
        {
            StreamReader reader = new StreamReader(inPath);
            StreamWriter writer = new StreamWriter(outPath);
            string buffer;
            while ((buffer = reader.ReadLine()) != null)
            {
                writer.WriteLine(buffer.Replace(" />", "/>"));
            }
            reader.Close();
            writer.Close();
        }
        #endregion

        #region XML sorting
        /// <summary>
        /// Scans the children from the first one and inserts the new element before the first child
        /// whose name sorts after it, using culture-sensitive string comparison. Equal names do not
        /// stop the scan, so the new element lands after any existing ones with the same name, and
        /// it is appended when no child sorts after it. Every child is cast to XmlElement, so the
        /// parent must hold only elements.
        /// </summary>
        public static XmlElement insertElementInAlpha(XmlElement parentElement,XmlElement newElement)
        {
            XmlElement cur = (XmlElement)parentElement.FirstChild;
            while (cur != null)
            {
                if (newElement.Name.CompareTo(cur.Name) < 0)
                    break;
                cur = (XmlElement)cur.NextSibling;
            }
            if (cur == null)
            {
                return (XmlElement)parentElement.AppendChild(newElement);
            }
            else
            {
                return (XmlElement)parentElement.InsertBefore(newElement,cur);
            }
        }

        /// <summary>
        /// Sorts a clone and returns it, leaving the input untouched, but with zero or one child
        /// the original node itself is returned. The insertion sort moves j left past earlier
        /// siblings that compare greater (ascending) or smaller (descending). Equal names stop the
        /// scan, which keeps the sort stable. Example, ascending c,a,b: i=1 puts a before c, giving
        /// a,c,b; i=2 stops at j=1 because a is not greater than b, giving a,b,c.
        /// </summary>
        public static XmlNode sortElementChildren(XmlNode parentElement, bool ascending)
        {
            if (parentElement.ChildNodes.Count <= 1)
                return parentElement;

            //work on a clone version
            parentElement = parentElement.Clone();

            // apply insertion sort
            for (int i = 1; i < parentElement.ChildNodes.Count; i++)
            {
                string compareKey = parentElement.ChildNodes[i].Name;
                int j;
                if (ascending)
                {
                    for (j = i; j > 0 && parentElement.ChildNodes[j - 1].Name.CompareTo(compareKey) > 0; j--) {}
                }
                else
                {
                    for (j = i; j > 0 && parentElement.ChildNodes[j - 1].Name.CompareTo(compareKey) < 0; j--) { }
                }

                if (j != i)
                {
                    // The first argument is evaluated first, so child i is removed before
                    // ChildNodes[j] is read. Because j < i, that removal does not shift index j,
                    // so the node is reinserted before the intended sibling.
                    parentElement.InsertBefore(parentElement.RemoveChild(parentElement.ChildNodes[i]), parentElement.ChildNodes[j]);
                }
            }

            return parentElement;
        }
        #endregion

        #region Common utils
        /// <summary>
        /// Registers every xmlns:prefix declaration found on any element of the document. A default
        /// xmlns declaration has no "xmlns" prefix and is therefore not added.
        /// </summary>
        public static XmlNamespaceManager loadNamespaces(XmlDocument xmlDoc)
        {
           XmlNamespaceManager ns = new XmlNamespaceManager(xmlDoc.NameTable);

           string prefix;
           string namespaceURI;
           //loop through descendant or self nodes
           foreach (XmlNode node in xmlDoc.SelectNodes("descendant-or-self::*"))
           {
               //loop over attributes
               for (int attrib = 0; attrib < node.Attributes.Count; attrib++)
               {
                   //if a namespace attribute
                   if (node.Attributes[attrib].Prefix == "xmlns")
                   {
                       // For xmlns:xs="uri" the attribute's LocalName, "xs", becomes the prefix
                       // and its value becomes the URI.
                       prefix = node.Attributes[attrib].LocalName;
                       namespaceURI = node.Attributes[attrib].Value;

                       ns.AddNamespace(prefix, namespaceURI);
                   }
               }
           }
           return ns;
        }

        public static string findSchemaRootElement(XmlDocument input, XmlNamespaceManager ns)
        {
            if (input.DocumentElement.SelectSingleNode("descendant::xs:element[attribute::ref]", ns) != null)
            {
                string name;
                XmlNodeList xselements = input.DocumentElement.SelectNodes("xs:element", ns);
                for (int i = 0; i < xselements.Count; i++)
                {
                    name = xselements[i].Attributes["name"].Value;
                    if (input.DocumentElement.SelectSingleNode("xs:element/xs:complexType/xs:sequence/xs:element[@ref='" + name + "']", ns) == null)
                    {
                        return name;
                    }
                }
            }
            else
            {
                XmlNode rootElement = input.SelectSingleNode("descendant::xs:schema/xs:element", ns);
                if (rootElement!=null)
                {
                    return rootElement.Attributes["name"].Value;
                }
            }
            throw new Exception("root element not found");
        }

        /// <summary>
        /// Builds a path of element names from the root down to the given schema node. The
        /// ref-based branch prepends the node's name (or its ref when it has no name), then finds
        /// an element referring to that name and climbs to the enclosing declaration. Example: root
        /// A holds a ref to B, and node is B's declaration: the path is "/B", then "/A/B", then the
        /// search stops because nothing refers to A. The visited list ends the loop when references
        /// form a cycle.
        /// </summary>
        public static string findSchemaXPath(XmlDocument xmlDoc, XmlNode node, XmlNamespaceManager ns)
        {
            string xpath = "";
            if (xmlDoc.DocumentElement.SelectSingleNode("descendant::xs:element[attribute::ref]", ns) != null)
            {
                XmlNode curNode = node;
                List<XmlNode> visited = new List<XmlNode>();
                while (curNode != null && !visited.Contains(curNode))
                {
                    visited.Add(curNode);
                    string name = (curNode.Attributes["name"] != null) ? curNode.Attributes["name"].Value : curNode.Attributes["ref"].Value;
                    xpath = "/" + name + xpath;
                    curNode = xmlDoc.SelectSingleNode("descendant::xs:element[@ref='" + name + "']", ns);
                    if (curNode != null)
                    {
                        // Climbing three parents assumes the ref sits in
                        // element/complexType/sequence; a ref placed in a choice or nested deeper
                        // ends up on a different node.
                        curNode = curNode.ParentNode.ParentNode.ParentNode; // more steps to get the node name and type.
                    }
                }
            }
            else
            {
                // Without refs, the declarations are nested, so walking the ancestors and
                // prepending each xs:element's name gives the path.
                XmlNode curNode = node;
                while (curNode != null)
                {
                    if (curNode.Name == "xs:element")
                        xpath = "/" + curNode.Attributes["name"].Value + xpath;
                    curNode = curNode.ParentNode;
                }
            }
            return xpath;
        }


        /// <summary>
        /// find xpath of particular node, based on node's name only, meaning that it applys indexing to repeatable element 
        /// XPath indexing is one-base.
        /// </summary>
        public static string findXPath(XmlNode node)
        {
            // Applies indexing by default.
            return findXPath(node, true);
        }

        /// <summary>
        /// find xpath of particular node, based on node's name only, meaning that it applys indexing to repeatable element 
        /// XPath indexing is one-base.
        /// </summary>
        public static string findXPath(XmlNode node, bool applyIndexing)
        {
            // Prepends one step for each node up to, but not including, the document node. With
            // indexing, the position is one plus the number of earlier siblings with the same
            // name. A node that is first keeps [1] only when a later sibling shares its name.
            // Example: in <r><a/><b/><a/></r> the first a gives "/r/a[1]", b gives "/r/b" and the
            // second a gives "/r/a[2]".
            string xpath = "";
            // In-Scope Namespaces - Type 13 - omitted
            XmlNode tempnode;
            XmlNode curNode = node;
            XmlNode nextnode;
            do  // for some reased the XmlAttribute class doesn't expose ParentNode attribute.
            {
                tempnode = curNode;
                int position = -1;
                if (applyIndexing)
                {
                    // -1 means no index is written.
                    position = 1;   // default to 1
                    while ((tempnode = tempnode.PreviousSibling) != null)
                    {
                        if (tempnode.Name == curNode.Name)
                            ++position;
                    }

                    // Check whether this also the first among following nodes, partially due to the existence of normalized XML...
                    if (position == 1)
                    {
                        position = -1;
                        tempnode = curNode;
                        while (position == -1 && ((tempnode = tempnode.NextSibling) != null))
                        {
                            if (tempnode.Name == curNode.Name)
                                position = 1;
                        }
                    }
                }
                xpath = "/" + curNode.Name + ((position != -1) ? ("[" + position + "]") : "") + xpath;
                nextnode = curNode.ParentNode;
                curNode = nextnode;
            }
            while (nextnode != null && curNode.NodeType != XmlNodeType.Document);
            return xpath;
        }
        #endregion

        #region Save methods
        public static void saveXML(XmlDocument doc, string path, char indentChar, int indentNumPerLevel)
        {
            // The indent is the character repeated, so ('\t', 1) gives one tab and (' ', 4) gives
            // four spaces.
            saveXML(doc, path, new String(indentChar, indentNumPerLevel));
        }

        /// <summary>
        /// Writes indented output without an XML declaration to the path, replacing any file
        /// already there.
        /// </summary>
        public static void saveXML(XmlDocument doc, string path, string indentStr)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = indentStr;
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(path, settings);
            doc.WriteTo(writer);
            writer.Close();
        }
        #endregion
    }
}
