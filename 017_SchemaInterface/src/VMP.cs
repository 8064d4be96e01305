/*
 * Answers structural questions about an XML format rooted at LOAN by walking its XSD, which is
 * loaded into a DOM. The constructor loads the schema and builds the namespace manager that every
 * query here needs for the xs prefix. Dispose drops both. getXmlNode resolves paths such as
 * LOAN/ITEM/@Id one step at a time, following ref declarations back to global elements. The other
 * lookups build on its result: getNodeType classifies the declaration, and the attribute, child
 * and data-node methods turn declarations into Node objects.
 */
namespace SchemaInterface
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    public class VMP : Schema
    {
        /// <summary>
        /// The loaded XSD; every lookup queries this DOM.
        /// </summary>
        private XmlDocument mVMPSchema;
        /// <summary>
        /// Namespace manager for the loaded schema; every query below passes it so the xs prefix
        /// resolves.
        /// </summary>
        private XmlNamespaceManager mVMPSchemaNS;

        /// <summary>
        /// Paths name attributes with a leading @, which getXmlNode tests for.
        /// </summary>
        public override bool attributesRequireAtSign
        {
            get { return true; }
        }

        public override SchemaType schemaType
        {
            get { return SchemaType.VMP; }
        }

        /// <summary>
        /// Loads the schema from a fixed default location.
        /// </summary>
        public VMP()
            : this("http://schemas.lender.example/Mortgage/VMP/VMP.xsd")
        {
        }

        /// <summary>
        /// Load throws if the path cannot be read or is not well-formed XML, so a failed load
        /// leaves no usable instance.
        /// </summary>
        public VMP(string path)
            : base(path)
        {
            this.mVMPSchema = new XmlDocument();
            this.mVMPSchema.Load(path);
            this.mVMPSchemaNS = CXMLUtils.loadNamespaces(this.mVMPSchema);
        }

        public override void Dispose()
        {
            this.mVMPSchema = null;
            this.mVMPSchemaNS = null;
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file, and the output is tab-indented UTF-8.
        /// </summary>
        public override void Save(string path)
        {
            // Save the DOM to a file with the specified path.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "\t";
                settings.Encoding = Encoding.UTF8;

                using (XmlWriter writer = XmlWriter.Create(fs, settings))
                {
                    this.mVMPSchema.WriteTo(writer);
                }
            }
        }
        public override XmlNamespaceManager namespaceManager
        {
            get { return mVMPSchemaNS; }
        }

        public override XmlDocument schemaDom
        {
            get { return mVMPSchema; }
        }

        public override string rootElementName
        {
            get { return "LOAN"; }
        }
        
        /// <summary>
        /// Walks the path from the schema root. An element step that is declared by ref jumps to
        /// the global declaration of that name, and a step without a ref descends into the local
        /// declaration. Any element step with no match returns null. Empty segments from leading,
        /// trailing or doubled slashes are skipped, so /LOAN/ resolves like LOAN.
        /// </summary>
        public override XmlNode getXmlNode(string xpath)
        {
            xpath = removeBrackets(xpath);

            string[] parts = xpath.Trim().Split('/');
            // The first branch matches elements directly under the current node, such as globals
            // under xs:schema. The second matches elements in an inline complexType sequence.
            string nodeQry = "xs:element[@{0}='{1}'] | xs:complexType/xs:sequence/xs:element[@{0}='{1}']";
            XmlNode node = mVMPSchema.DocumentElement;

            foreach (string part in parts)
            {
                if (part == null || part.Trim() == "")
                    continue;

                if (part.StartsWith("@"))
                {
                    // Attribute steps are looked up only in the current element's inline
                    // complexType.
                    node = node.SelectSingleNode("xs:complexType/xs:attribute[@name='" + part.TrimStart('@') + "']", mVMPSchemaNS);
                    continue;
                }
                else
                {
                    XmlNode refNode = node.SelectSingleNode(String.Format(nodeQry, "ref", part), mVMPSchemaNS);

                    if (refNode != null)
                    {
                        // The ref points to a top-level declaration, so the search restarts from
                        // the schema root rather than the current node.
                        node = mVMPSchema.DocumentElement.SelectSingleNode(String.Format(nodeQry, "name", part), mVMPSchemaNS);
                    }
                    else
                    {
                        node = node.SelectSingleNode(String.Format(nodeQry, "name", part), mVMPSchemaNS);
                    }

                    if (node == null)
                        return null;
                }
            }
            return node;
        }
        public override NodeType getNodeType(string xpath)
        {
            return getNodeType(getXmlNode(xpath)); ;
        }
        /// <summary>
        /// The check compares the qualified Name, so it relies on the schema literally using the xs
        /// prefix; any other prefix yields NotFound.
        /// </summary>
        protected NodeType getNodeType(XmlNode schemaNode)
        {
            if (schemaNode == null)
                return NodeType.NotFound;

            if (schemaNode.Name == "xs:element")
                return NodeType.Container;

            if (schemaNode.Name == "xs:attribute")
                return NodeType.Attribute;

            return NodeType.NotFound;
        }
        /// <summary>
        /// Every path reports xs:string, whatever the schema declares.
        /// </summary>
        public override string getNodeDataType(string xpath)
        {
            return "xs:string";
        }
        /// <summary>
        /// Returns null rather than an empty list when there are no enumeration facets; callers
        /// test for null to pick the enumeration or string data type.
        /// </summary>
        public override EnumerationList getEnumerations(XmlNode schemaNode)
        {
            XmlNodeList nlEnums = schemaNode.SelectNodes("xs:simpleType/xs:restriction/xs:enumeration", mVMPSchemaNS);
            EnumerationList enums = null;
            for (int j = 0; j < nlEnums.Count; j++)
            {
                if (enums == null)
                    enums = new EnumerationList();
                enums.Add(nlEnums[j].Attributes["value"].Value);
            }
            return enums;        
        }
        /// <summary>
        /// With onlyExisting, only declared attributes that are present on node are listed. With
        /// checkValid, attributes on node that the schema does not declare are appended and
        /// flagged. That branch reads node.Attributes, so node must be non-null when checkValid is
        /// set. An element with no declared attributes returns null before any extras are
        /// considered.
        /// </summary>
        protected override IList<Node> getElementAttributes(string xpath, XmlNode node, bool onlyExisting, bool loadEnumerations, bool checkValid)
        {
            NodeList nodes = null;
            if (mVMPSchema == null)
                return null;
            XmlNode schemaNode = getXmlNode(xpath);
            if (schemaNode == null)
                return null;
            XmlNodeList xnl = schemaNode.SelectNodes("xs:complexType/xs:attribute", mVMPSchemaNS);
            if (xnl == null || xnl.Count == 0)
            {
                // This node type doesn't have attributes
                return null;
            }
            EnumerationList enums = null;
            nodes = new NodeList();

            for (int i = 0; i < xnl.Count; i++)
            {
                // Find actual element in xml for this schema element
                String nodeName = xnl[i].Attributes["name"].Value;
                XmlNode actualNode = (node == null ? null : node.Attributes[nodeName]);
                bool existsInXml = actualNode != null;
                if (!onlyExisting || existsInXml)
                {
                    String nodeValue = (actualNode == null ? null : actualNode.Value);
                    String dataType = "string";
                    if (xnl[i].SelectSingleNode("xs:simpleType/xs:restriction/xs:enumeration", mVMPSchemaNS) != null)
                        dataType = "enumeration";

                    enums = (loadEnumerations ? getEnumerations(xnl[i]) : null);

                    // For xpath LOAN and attribute Id, the child path becomes LOAN/@Id.
                    nodes.Add(this, xpath + "/@" + nodeName, nodeName, existsInXml, nodeValue, dataType, enums, node);
                }
            }
            if (checkValid)
            {
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    XmlNode actualNode = node.Attributes[i];
                    // Skips instance attributes already listed from the schema, so only undeclared
                    // ones are added.
                    if (nodes[actualNode.Name] == null)
                    {
                        nodes.Add(this, xpath + "/@" + actualNode.Name, actualNode.Name, false, actualNode.Value, "", null, node);
                        // Marks the entry just appended as present in the XML but absent from the
                        // schema.
                        nodes[nodes.Count - 1].existsInSchema = false;
                    }
                }
            }
            nodes.Sort();
            return nodes;
        }
        /// <summary>
        /// Lists the child element declarations in the element's sequence, preferring the ref name
        /// over a local name. Only maxOccurs="unbounded" marks a child as an array, so
        /// maxOccurs="5" gives a non-array child.
        /// </summary>
        public override IList<Node> getElementChildren(string xpath)
        {
            NodeList nodes = null;
            XmlNode schemaNode = getXmlNode(xpath);
            if (schemaNode == null)
                return null;
            XmlNodeList xnl = schemaNode.SelectNodes("xs:complexType/xs:sequence/xs:element", mVMPSchemaNS);

            if (xnl == null || xnl.Count == 0)
            {
                // This node type doesn't have children
                return null;
            }
            nodes = new NodeList();

            for (int i = 0; i < xnl.Count; i++)
            {
                string nodeName;
                bool isArray = xnl[i].Attributes["maxOccurs"] != null && xnl[i].Attributes["maxOccurs"].Value == "unbounded";

                XmlAttribute nodeNameAtt = xnl[i].Attributes["ref"];

                if (nodeNameAtt == null)
                    nodeNameAtt = xnl[i].Attributes["name"];

                if (nodeNameAtt != null)
                    nodeName = nodeNameAtt.Value;
                else
                    nodeName = "";

                // A declaration with neither ref nor name gives a child path ending in a bare
                // slash.
                nodes.Add(this, xpath + "/" + nodeName, nodeName, false, isArray);
            }
            nodes.Sort();
            if (nodes.Count == 0)
                nodes = null;
            return nodes;
        }
        public override Node getDataNode(string xpath)
        {
            // Brackets are stripped here, and getXmlNode strips them again; applying it twice
            // leaves the path unchanged.
            xpath = removeBrackets(xpath);  // Remove schema structural information from path
            XmlNode node = getXmlNode(xpath);
            if (node == null)
                return null;
            switch (getNodeType(node))
            {
                case NodeType.Attribute:
                    {
                        EnumerationList enums = getEnumerations(node);
                        // The data type is enumeration when facets exist and string otherwise; no
                        // value is attached here.
                        return new Node(this, xpath, node.Attributes["name"].Value, false, null, enums != null ? "enumeration" : "string", enums, null, null);
                    }
                case NodeType.Container:
                    {
                        bool valueIsArray = false;
                        String name = node.Attributes["name"].Value;    // Node name
                        // A local element declares its own maxOccurs, so it is read from the
                        // element itself when it has an enclosing element.
                        XmlNode parentNode = node.SelectSingleNode("ancestor::xs:element", mVMPSchemaNS);
                        // A global declaration reached through a ref has no enclosing element, and
                        // its repeat count lives on the ref inside the parent. For LOAN/ITEM, the
                        // parent LOAN is resolved, and maxOccurs is read from its
                        // xs:element[@ref='ITEM'].
                        if (parentNode == null)
                        {
                            int lastSlashPos = xpath.LastIndexOf("/");
                            // A path with no slash past position zero, such as LOAN, keeps the
                            // global declaration itself as the source of maxOccurs.
                            if (lastSlashPos > 0)
                            {
                                String parentXpath = xpath.Substring(0, lastSlashPos);
                                node = getXmlNode(parentXpath);
                                node = node.SelectSingleNode("descendant::xs:element[@ref='" + name + "']", mVMPSchemaNS);
                            }
                        }
                        XmlAttribute maxType = node.Attributes["maxOccurs"];
                        if (maxType != null)
                        {
                            // Only unbounded counts as an array, matching getElementChildren.
                            valueIsArray = maxType.Value == "unbounded";
                        }
                        return new Node(this, xpath, name, false, valueIsArray, null);
                    }
                default:
                    return null;
            }
            
        }
    }
}
