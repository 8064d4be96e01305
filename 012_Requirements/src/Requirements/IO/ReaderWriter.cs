#region Using Directives

using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

using Requirements.IO;

#endregion Using Directives

namespace Requirements.IO
{
    /// <summary>
    /// Generic Class to isolate all Xml I/O from the rest of the application
    /// </summary>
    public class ReaderWriter
    {
        //the parent element
        protected XmlNode mParentNode;

        //the element records to enumerate
        private string mXPath;

        //List of records for enumeration
        private XmlNodeList mNodeList;

        //index for enumeration
        private int mIndex;

        //if we add a new node the pointer will be set to this new node
        protected XmlNode mNewNode;

        //Xml Namespace manager. Allows users to select elements that use a namespace.
        private XmlNamespaceManager namespaceMgr = new XmlNamespaceManager(new NameTable());

        /// <summary>
        /// Constructor
        /// </summary>
        public ReaderWriter(XmlNode _parentNode, string xpath)
        {
            // Prefixes registered here are the only ones the constructor's XPath and later selects
            // can use; an unregistered prefix makes SelectNodes throw.
            namespaceMgr.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
            namespaceMgr.AddNamespace("wkm", "http://schemas.CalreNex.com/Metadata/1.0/");
            namespaceMgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            mParentNode = _parentNode;
            mXPath = xpath;

            mNodeList = null;
            mNewNode = null;
        }

        /// <summary>
        /// Indicates whether there are any more items in the read enumeration.
        /// </summary>
        /// <returns></returns>
        public virtual bool read()
        {
            // clears new node pointer.
            mNewNode = null;

            // for read() / EOF logic
            // prime the pump with a Read, before checking for EOF
            // this gives us a 'dangling foreach compatible' iterator
            if (mNodeList == null)
            {
                // Lazy load: count, EOF and currentNode also load on first use, so the node list
                // is taken from the XPath at first access and not at construction.
                loadList();
            }

            // Moves to the next record; the first call after loadList goes from -1 to 0, so read()
            // must be called once before the first record is current.
            mIndex++;

            return !EOF;
        }

        //Loads record enumerator as a node list
        private void loadList()
        {
            // The list is a snapshot of the current match; records added later by addRecord are
            // not seen until reset() reloads it.
            mNodeList = mParentNode.SelectNodes(mXPath, namespaceMgr);
            // -1 means "before the first record", so currentNode returns null until read() has
            // been called.
            mIndex = -1;
        }

        /// <summary>
        /// Returns the number of record elements.  Use this method when iterating a list of xml records.
        /// </summary>
        public int count
        {
            get
            {
                if (mNodeList == null)
                {
                    loadList();
                }
                return mNodeList.Count;
            }
        }

        /// <summary>
        /// Returns whether the list iterator is at the end of the list.  Used so that you can write a foreach loop to iterate records as follows:
        /// read();
        /// while (EOF == false) {...}
        /// </summary>
        public bool EOF
        {
            get
            {
                if (mNodeList == null)
                {
                    loadList();
                }
                // True both for an empty match and once the index passes the last record, e.g.
                // with 3 records, EOF becomes true when read() moves mIndex to 3.
                return ((count == 0) || (mIndex >= mNodeList.Count));
            }
        }


        /// <summary>
        /// Gets the current List index.  Used when you are performing operations and may have updated the list, but you want to set the position back to 
        /// the item to the index that you were on prior to adding/modifying.
        /// </summary>
        public int currentIndex
        {
            get
            {
                return mIndex;
            }
        }

        /// <summary>
        /// The current xml node that represents the current list element.  Used to perform operations on the current list element.
        /// </summary>
        internal virtual XmlNode currentNode
        {
            get
            {
                // A record made by addRecord takes priority over the enumeration position until
                // the next read() clears it, so setters write to the new node.
                if (mNewNode != null)
                {
                    return mNewNode;
                }

                if (!EOF)
                {
                    // Before the first read() there is no current record, even when the list is
                    // not empty.
                    if (mIndex == -1)
                    {
                        return null;
                    }

                    return mNodeList[mIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// The newly created xml node that represents the new list element.  Used to determine if a list element exists.
        /// </summary>
        internal XmlNode newNode
        {
            get
            {
                return mNewNode;
            }
        }

        /// <summary>
        /// The parent Node 
        /// </summary>
        public XmlNode parentNode
        {
            get { return mParentNode; }
        }

        /// <summary>
        /// Used when operating on array elements--When you have created a new array Element, but have attributes that you wish to set in the same operation.
        /// </summary>
        protected internal string getAttribute(string name, string valueIfNull)
        {
            if (currentNode == null)
                throw new Exception("Read past EOF.");

            return getAttribute(currentNode, name, valueIfNull);
        }
        // Static worker method for the above.
        internal static string getAttribute(XmlNode contextNode, string name, string valueIfNull)
        {
            XmlAttribute attr = contextNode.Attributes[name];
            if (attr != null)
            {
                return attr.Value;
            }
            else
            {
                return valueIfNull;
            }
        }
        protected internal int getAttribute(string name, int valueIfNull)
        {
            return convert(getAttribute(name, ""), valueIfNull);
        }
        internal static int getAttribute(XmlNode contextNode, string name, int valueIfNull)
        {
            return convert(getAttribute(contextNode, name, ""), valueIfNull);
        }
        private static int convert(string value, int valueIfNull)
        {
            int newValue;
            // Missing, empty or non-numeric text gives the default, e.g. "12" returns 12 but "12a"
            // or "" returns valueIfNull.
            if (string.IsNullOrEmpty(value) || !int.TryParse(value, out newValue))
            {
                return valueIfNull;
            }

            return newValue;
        }

        protected internal bool getAttribute(string name, bool valueIfNull)
        {
            return convert(getAttribute(name, ""), valueIfNull);
        }
        internal static bool getAttribute(XmlNode contextNode, string name, bool valueIfNull)
        {
            return convert(getAttribute(contextNode, name, ""), valueIfNull);
        }
        private static bool convert(string value, bool valueIfNull)
        {
            bool newValue;
            // bool.TryParse takes "true"/"false" in any case; anything else, such as "1" or "yes",
            // returns the default.
            if (string.IsNullOrEmpty(value) || !bool.TryParse(value, out newValue))
            {
                return valueIfNull;
            }

            return newValue;
        }
        /// <summary>
        /// Used when operating on array elements--When you have created a new array Element, but child nodes that you wish to set in the same operation.
        /// </summary>
        protected internal string getChildText(string name, string valueIfNull)
        {
            if (currentNode == null)
                throw new Exception("Read past EOF.");

            return getChildText(currentNode, name, valueIfNull);
        }
        // Static worker method for the above.
        internal static string getChildText(XmlNode contextNode, string name, string valueIfNull)
        {
            // The indexer matches the first child element with this qualified name, so only the
            // first of repeated elements is read.
            XmlElement child = contextNode[name];
            XmlNode childNode = child;

            if (child != null)
                return childNode.InnerText;
            else
                return valueIfNull;
        }

        /// <summary>
        /// Resets Iterator to top of the List.
        /// </summary>
        public void reset()
        {
            // Reloads from the document, so records added since the last load become visible, and
            // sets the position back to before the first record.
            loadList();
        }

        /// <summary>
        /// Used when you dont want to create a new node of the xPath specified in the constructor.
        /// I.e. xPath="Definitions/row" is what was specified in the constructor but you want to change the xPath and add a record.
        /// This can commonly be the case when nested arrays exist, and you need to write xml tolerant code.
        /// </summary>
        public virtual void addRecord()
        {
            string[] parts = mXPath.Split('/');
            XmlNode contextNode, node;

            contextNode = mParentNode;

            // Every segment except the last reuses the first existing child of that name or
            // creates one; the last segment always makes a new element. For "Notes/row", an
            // existing Notes gets one more row.
            for (int i = 0; i < parts.Length; i++)
            {
                if (i < parts.Length - 1)
                {
                    XmlElement element = contextNode[parts[i]];
                    node = element;
                    if (null != node)
                    {
                        contextNode = node;
                    }
                    else
                    {
                        // When the parent is the document itself its OwnerDocument is null, so the
                        // document is used directly to create elements.
                        XmlDocument doc = (contextNode.NodeType ==
                            XmlNodeType.Document) ? (XmlDocument)contextNode :
                            contextNode.OwnerDocument;

                        contextNode = contextNode.AppendChild(
                                doc.CreateElement(parts[i]));
                    }
                }
                else
                {
                    // As in the intermediate-segment branch, a document parent is used directly
                    // to create the last segment.
                    contextNode = contextNode.AppendChild(
                           ((contextNode as XmlDocument) ?? contextNode.OwnerDocument).CreateElement(parts[i]));
                }
            }

            mNewNode = contextNode;
        }

        /// <summary>
        /// Used when the xPath isnt simple, i.e. it contains multiple namespaces in its node names such as "WKMetaData/z:row"
        /// </summary>
        public virtual void addRecord(string xpath, string nsURI)
        {
            addRecord(xpath, "", nsURI);
        }

        /// <summary>
        /// Used when you dont want to create a new node of the xPath specified in the constructor.
        /// I.e. xPath="Definitions/row" is what was specified in the constructor but you want to change the xPath and add a record.
        /// This can commonly be the case when nested arrays exist, and you need to write xml tolerant code.
        /// </summary>
        public virtual void addRecord(string xpath, string prefix, string nsURI)
        {
            string[] parts = xpath.Split('/');
            XmlNode contextNode, node;

            contextNode = mParentNode;

            for (int i = 0; i < parts.Length; i++)
            {
                string temp = parts[i];
                // The prefix is used only in the created element's name; the lookup below searches
                // by local name and nsURI.
                temp = (prefix.Length > 0) ? prefix + ":" + temp : temp;

                if (i < parts.Length - 1)
                {
                    XmlElement element = contextNode[parts[i], nsURI];
                    node = element;
                    if (null != node)
                    {
                        contextNode = node;
                    }
                    else
                    {
                        XmlDocument doc = (contextNode.NodeType ==
                            XmlNodeType.Document) ? (XmlDocument)contextNode :
                            contextNode.OwnerDocument;

                        contextNode = contextNode.AppendChild(
                                doc.CreateElement(temp, nsURI));
                    }
                }
                else
                {
                    contextNode = contextNode.AppendChild(
                           ((contextNode as XmlDocument) ?? contextNode.OwnerDocument).CreateElement(temp, nsURI));
                }
            }

            mNewNode = contextNode;
        }

        protected internal void setAttribute(string name, int value)
        {
            setAttribute(name, value.ToString());
        }
        protected internal void setAttribute(string name, bool value)
        {
            // Written in lowercase ("true"/"false") to match the readOnly default and keep the XML
            // consistent; bool.TryParse reads either case back.
            setAttribute(name, value.ToString().ToLower());
        }
        protected internal void setAttribute(string name, string value)
        {
            XmlNode contextNode = currentNode;
            if (contextNode == null)
            {
                throw new Exception("Must call 'ReaderWriter.addRecord' or 'ReaderWriter.read' before modifying values.");
            }
            setAttribute(contextNode, name, value);
        }
        internal static void setAttribute(XmlNode contextNode, string name, string value)
        {
            XmlAttribute attr = contextNode.Attributes[name];
            XmlNode attrNode = attr;
            // Creates the attribute on first write so a setter never fails on a new record; an
            // existing attribute is overwritten in place.
            if (attr == null)
                attrNode = contextNode.Attributes.Append(contextNode.OwnerDocument.CreateAttribute(name));
            attrNode.Value = value;
        }


        protected internal void setChildText(string name, string value)
        {
            this.setChildText(name, value, "");
        }

        protected internal void setChildText(string name, string value, string namespaceURI)
        {
            XmlNode contextNode = currentNode;
            if (contextNode == null) {
                throw new Exception("Must call 'ReaderWriter.addRecord' or 'ReaderWriter.read' before modifying values.");
            }

            setChildText(contextNode, name, value, namespaceURI);
        }

        /// <summary>
        /// Sets Child Node Innertext, creates it if necessary
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        internal static void setChildText(XmlNode contextNode, string name, string value)
        {
            setChildText(contextNode, name, value, "");
        }

        internal static void setChildText(XmlNode contextNode, string name, string value, string namespaceURI)
        {
            // The lookup ignores namespaceURI, so an existing child with the same name is updated
            // whatever its namespace, and the namespace applies only when a new child is created.
            XmlElement child = contextNode[name];
            XmlNode childNode = child;
            if (child == null)
                childNode = contextNode.AppendChild(contextNode.OwnerDocument.CreateElement(name, namespaceURI));
            // Setting InnerText replaces any child markup of the element with a single text node.
            childNode.InnerText = value;
        }
    }
}
