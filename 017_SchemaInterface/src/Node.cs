/*
 * Describes the elements and attributes that a Schema reports, each as a Node holding its path,
 * name, value, type, enumerations and flags. NodeList gathers nodes under one parent path, and its
 * Add overloads build each Node with a back-reference to the list. A Node built without an
 * explicit path takes its path from that list. The methods that navigate to attributes, children
 * or the XmlNode hand that path back to the Schema to look them up. Both types order nodes by name
 * only.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Xml;
using System.Xml.Schema;

using System.Xml.XPath;

namespace SchemaInterface
{
    [Serializable]
    public class Node : System.Runtime.Serialization.ISerializable, IComparable<Node>, IComparer<Node>
    {

        private Schema mSchema;
        public Schema schema
        {
            get { return mSchema; }
        }

        private string mXpath;
        public string xpath
        {
            get {
                // When no explicit path was given, the path is built from the owning list, so it
                // follows any later setXPath on that list. For example, a list path "/a/b", the
                // attribute name "id" and attributesRequireAtSign set give "/a/b/@id".
                if (mXpath == null && mParentList != null) return mParentList.xpath + "/" + (mIsAttribute && mSchema.attributesRequireAtSign ? "@" : "") + mName;
                else return mXpath;
            }
        }

        private string mName;
        public string name
        {
            get { return mName; }
        }

        private string mValue;
        public string value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        private bool mExists;
        public bool exists
        {
            get { return mExists; }
        }

        private bool mExistsInSchema;
        public bool existsInSchema
        {
            get { return mExistsInSchema; }
            set { mExistsInSchema = value; }
        }


        private string mType;
        public string type
        {
            get { return mType; }
            internal set { mType = value; }
        }

        private EnumerationList mEnumerations;
        public EnumerationList enumerations
        {
            get { return mEnumerations; }
            internal set { mEnumerations = value; }
        }


        private bool mRepeatable; //cant have repated attributes
        public bool repeatable
        {
            get { return mRepeatable; }
            internal set { mRepeatable = value; }
        }

        private XmlNode mParentNode;

        /// <summary>
        /// The XmlNode to which, the node belongs.
        /// </summary>
        /// <value>The parent XmlNode</value>
        public XmlNode parentNode
        {
            get { return mParentNode; }
            set { mParentNode = value; }
        }

        private NodeList mParentList;

        /// <summary>
        /// Fixed by the constructor used: the value-carrying overload marks an attribute, the two
        /// element overloads do not.
        /// </summary>
        private bool mIsAttribute;
        public bool isAttribute
        {
            get { return mIsAttribute; }
            internal set { mIsAttribute = value; }
        }

        private XmlSchemaObject mSchemaObject;
        public XmlSchemaObject SchemaObject
        {
            get { return mSchemaObject; }
            internal set { mSchemaObject = value; }
        }


        /// <summary>
        /// Builds an attribute. Repeatable stays false and the parent XmlNode is kept.
        /// </summary>
        internal Node(Schema _owner, string _xpath, string _name, bool _exists, string _value, string _type, EnumerationList _enumerations, XmlNode _parentNode, NodeList parentList)
        {
            mSchema = _owner;
            mXpath = _xpath;
            mName = _name;
            mExists = _exists;
            mValue = _value;
            mType = _type;
            // An empty enumeration list is stored as null, so callers test for null and never see
            // zero items.
            mEnumerations = (_enumerations != null && _enumerations.Count > 0) ? _enumerations : null;
            mParentNode = _parentNode;
            mParentList = parentList;
            mIsAttribute = true;
            mExistsInSchema = true;
        }


        /// <summary>
        /// Chains to the element constructor with a null type.
        /// </summary>
        internal Node(Schema _owner, string _xpath, string _name, bool _exists, bool _repeatable, NodeList parentList)
            : this(_owner, _xpath, _name, null, _exists, _repeatable, parentList)
        { }

        /// <summary>
        /// Builds an element. The value and parent XmlNode stay null.
        /// </summary>
        internal Node(Schema _owner, string _xpath, string _name, string _type, bool _exists, bool _repeatable, NodeList parentList)
        {
            mSchema = _owner;
            mXpath = _xpath;
            mName = _name;
            mType = _type;
            mExists = _exists;
            mRepeatable = _repeatable;
            //mValue is null
            mParentList = parentList;
            mIsAttribute = false;
            mExistsInSchema = true;
        }

        public override string ToString()
        {
            return xpath;
        }

        /// <summary>
        /// Attributes have no attributes, so this returns null rather than an empty list. For
        /// elements, the current path is passed to the Schema, which may be a path derived from the
        /// list.
        /// </summary>
        public IList<Node> getAttributes(bool loadEnumerations)
        {
            if (mIsAttribute)
                return null;
            else
                return mSchema.getElementAttributes(xpath, loadEnumerations);
        }

        public IList<Node> getChildren()
        {
            if (mIsAttribute)
                return null;
            else
                return mSchema.getElementChildren(xpath);
        }

        public XmlNode getXmlNode()
        {
            return mSchema.getXmlNode(xpath);
        }

        #region ISerializable Members

        /// <summary>
        /// Restores only the six stored fields. The schema, parent list, parent XmlNode, value and
        /// exists stay at their defaults, and existsInSchema is false after deserialization.
        /// </summary>
        protected Node(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            mXpath = info.GetString("mXpath");
            mName = info.GetString("mName");
            mType = info.GetString("mType");
            mEnumerations = (EnumerationList)info.GetValue("mEnumerations", typeof(EnumerationList));
            mRepeatable = info.GetBoolean("mRepeatable");
            mIsAttribute = info.GetBoolean("mIsAttribute");
        }

        /// <summary>
        /// Writes the resolved xpath property rather than mXpath. A path derived from the parent
        /// list is therefore stored as a fixed explicit path when read back.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("mXpath", xpath);
            info.AddValue("mName", mName);
            info.AddValue("mType", mType);
            info.AddValue("mEnumerations", mEnumerations);
            info.AddValue("mRepeatable", mRepeatable);
            info.AddValue("mIsAttribute", mIsAttribute);
        }

        #endregion

        #region IComparable<Node> Members

        /// <summary>
        /// Orders by name alone using String.Compare, which is culture-sensitive and sorts a null
        /// name before any other.
        /// </summary>
        public int CompareTo(Node other)
        {
            return String.Compare(this.name, other.name);
        }

        #endregion

        #region IComparer<Node> Members

        /// <summary>
        /// Matches CompareTo, so any Node instance can be passed as a comparer when sorting.
        /// </summary>
        public int Compare(Node x, Node y)
        {
            return String.Compare(x.name, y.name);
        }

        #endregion
    }


    [Serializable]
    public class NodeList : List<Node>, System.Collections.Generic.IComparer<Node>
    {

        private string mXPath;

        /// <summary>
        /// Finds a node by name with a linear scan, and the first node with that name wins. The
        /// getter returns null when no node matches.
        /// </summary>
        public Node this[string name]
        {
            get
            {
                for (int j = 0; j < this.Count; j++)
                    if (this[j].name == name)
                        return this[j];
                return null;
            }

            // The setter replaces only the first match and adds nothing when the name is absent.
            set
            {
                for (int j = 0; j < this.Count; j++)
                    if (this[j].name == name)
                    {
                        // The new node keeps whatever parent list it was built with. It is not
                        // re-linked to this list.
                        this[j] = value;
                        return;
                    }
            }
        }

        public string xpath
        {
            get { return mXPath; }
        }


        public NodeList()
        {
            mXPath = "";
        }
        public NodeList(string _xpath)
        {
            mXPath = _xpath;
        }

        /// <summary>
        /// Each Add overload passes this list as the parent, so nodes added with a null path derive
        /// it from this list's path.
        /// </summary>
        public void Add(Schema _owner, string _xpath, string _name, bool _exists, string _value, string _type, EnumerationList _enumerations, XmlNode _parentNode)
        {
            Add(new Node(_owner, _xpath, _name, _exists, _value, _type, _enumerations, _parentNode, this));
        }
        public void Add(Schema _owner, string _xpath, string _name, bool _exists, bool _repeatable)
        {
            Add(new Node(_owner, _xpath, _name, _exists, _repeatable, this));
        }
        public void Add(Schema _owner, string _xpath, string _name, string _type, bool _exists, bool _repeatable)
        {
            Add(new Node(_owner, _xpath, _name, _type, _exists, _repeatable, this));
        }

        public NodeList Clone()
        {
            NodeList newNodeList = new NodeList();
            for (int j = 0; j < this.Count; j++)
            {
                Node i = this[j];
                if (this[j].isAttribute)
                    newNodeList.Add(i.schema, null, i.name, i.exists, i.value, i.type, i.enumerations, null);
                else
                    newNodeList.Add(i.schema, null, i.name, i.type, i.exists, i.repeatable);

                // Index j is the node just added, because each pass adds exactly one node. The
                // schema object is copied by reference.
                newNodeList[j].SchemaObject = i.SchemaObject;
            }
            return newNodeList;
        }

        /// <summary>
        /// Changing the list path also changes the xpath of every member node that was built
        /// without an explicit path.
        /// </summary>
        public void setXPath(string x)
        {
            mXPath = x;
        }

        #region IComparer<Node> Members

        /// <summary>
        /// Casts both arguments, so anything that is not a Node throws InvalidCastException.
        /// </summary>
        public int Compare(object x, object y)
        {
            return String.Compare(((Node)x).name, ((Node)y).name);
        }

        /// <summary>
        /// Same name-only ordering as Node.Compare.
        /// </summary>
        public int Compare(Node x, Node y)
        {
            return String.Compare(x.name, y.name);
        }

        #endregion
    }
}
