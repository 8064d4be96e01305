/*
 * Builds a lookup model of an XSD by reading and compiling it with System.Xml.Schema and walking
 * it from a single root element. The constructor compiles the schema, turning any validation event
 * into an exception, and picks the root when none is given. InitNodeList then walks the element
 * tree depth-first. Each element and attribute becomes a Node keyed by its slash path. Nodes are
 * also grouped under their parent's path: simple-typed elements and attributes as value children,
 * complex elements as container children. Queries trim the xpath and look it up in these
 * dictionaries, while members that need a schema DOM throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace SchemaInterface
{
    public class Generic : Schema
    {
        /// <summary>
        /// Compiled schema; Dispose sets it to null.
        /// </summary>
        private XmlSchema mSchema;
        private SchemaType mSchemaType;
        private string mRootElementName;

        /// <summary>
        /// Passes a null root name, which makes the constructor detect the root itself.
        /// </summary>
        public Generic(string path, SchemaType type)
            : this(path, null, type)
        {
        }

        private Dictionary<string, Node> mNodes = new Dictionary<string, Node>();
        /// <summary>
        /// Parent path mapped to its attributes and simple-typed child elements.
        /// </summary>
        private Dictionary<string, NodeList> mNodeValueChildren = new Dictionary<string,NodeList>();
        /// <summary>
        /// Parent path mapped to its complex-typed child elements.
        /// </summary>
        private Dictionary<string, NodeList> mNodeContainerChildren = new Dictionary<string, NodeList>();

        public Generic(string path, string _rootElementName, SchemaType type)
            : base(path)
        {
            mSchemaType = type;
            mRootElementName = _rootElementName;

            mSchema = XmlSchema.Read(XmlReader.Create(path), new ValidationEventHandler(this.ValidationCallback));
            // Compile must run before ElementSchemaType and AttributeUses are filled in, and both
            // the root search and the walk read them. ValidationCallback rethrows, so an error or
            // warning aborts construction.
            mSchema.Compile(new ValidationEventHandler(this.ValidationCallback));

            if (_rootElementName == null)
            {
                // Root candidates are the global elements whose compiled type has type code None.
                List<XmlSchemaElement> elemAlwaysExistInASchema = new List<XmlSchemaElement>();

                // Only go one level deep to collect root elements.
                foreach (XmlSchemaElement elem in mSchema.Elements.Values)
                {
                    if (elem.ElementSchemaType.TypeCode == XmlTypeCode.None)
                        elemAlwaysExistInASchema.Add(elem);
                }

                // See if elements marked as root elements are referenced by other root elements.
                if (elemAlwaysExistInASchema.Count > 1)
                {
                    List<XmlSchemaElement> referenceElements = new List<XmlSchemaElement>();
                    foreach (XmlSchemaElement elem in elemAlwaysExistInASchema)
                    {
                        SearchForRoot(elem, referenceElements);
                    }
                    foreach (XmlSchemaElement referencedRootElem in referenceElements)
                    {
                        elemAlwaysExistInASchema.Remove(referencedRootElem);
                    }
                }

                // For VMP schemas, a LOAN_APPLICATION candidate is removed while others remain.
                // Iterating backwards keeps the indices valid across RemoveAt.
                if (elemAlwaysExistInASchema.Count > 1 && type == SchemaType.VMP)
                {
                    for (int i = elemAlwaysExistInASchema.Count - 1; i >= 0; i--)
                    {
                        if (elemAlwaysExistInASchema[i].Name == "LOAN_APPLICATION")
                        {
                            elemAlwaysExistInASchema.RemoveAt(i);
                        }
                    }
                }

                // Exactly one candidate must remain; zero or several throw.
                if (elemAlwaysExistInASchema.Count != 1)
                    throw new Exception("Couldn't find the root element.");

                mRootElementName = elemAlwaysExistInASchema[0].Name;
            }

            // The walk reads rootElementName, so it must run after mRootElementName is set.
            InitNodeList();
        }

        public override SchemaType schemaType
        {
            get { return mSchemaType; }
        }

        /// <summary>
        /// Only drops the schema; the node dictionaries built from it stay usable.
        /// </summary>
        public override void Dispose()
        {
            this.mSchema = null;
        }

        public override void Save(string path)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override System.Xml.XmlNamespaceManager namespaceManager
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override System.Xml.XmlDocument schemaDom
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override string rootElementName
        {
            get { return mRootElementName; }
        }

        public override bool attributesRequireAtSign
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override System.Xml.XmlNode getXmlNode(string xpath)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// The path is trimmed but must otherwise match exactly, case included; null when it is
        /// unknown.
        /// </summary>
        public override Node getDataNode(string xpath)
        {
            Node result;
            mNodes.TryGetValue(xpath.Trim(), out result);
            return result;
        }

        /// <summary>
        /// Maps attribute flag to Attribute, repeatable to Container, and anything else to
        /// Collection. CreateElem also sets the attribute flag on simple-typed elements, so those
        /// report Attribute. Example: an element with maxOccurs="5" and no simple type reports
        /// Container.
        /// </summary>
        public override Schema.NodeType getNodeType(string xpath)
        {
            Node node;
            if (mNodes.TryGetValue(xpath.Trim(), out node))
            {
                if (node.isAttribute)
                    return Schema.NodeType.Attribute;
                else if (node.repeatable)
                    return Schema.NodeType.Container;
                else
                    return Schema.NodeType.Collection;
            }
            else
                return Schema.NodeType.NotFound;
        }

        /// <summary>
        /// Returns an empty string, not null, for an unknown path.
        /// </summary>
        public override string getNodeDataType(string xpath)
        {
            Node node;
            if (mNodes.TryGetValue(xpath.Trim(), out node))
            {
                return node.type;
            }
            else
                return "";
        }

        /// <summary>
        /// Null for an unknown path, and also for a node that has no enumerations.
        /// </summary>
        public override EnumerationList getEnumerations(string xpath)
        {
            EnumerationList enumList = null;
            Node node;
            if (mNodes.TryGetValue(xpath.Trim(), out node))
            {
                enumList = node.enumerations;
            }
            return enumList;
        }

        public override EnumerationList getEnumerations(System.Xml.XmlNode schemaNode)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Only the xpath is used to look up the list; the flags and node do not affect the result.
        /// The caller gets a read-only view of the stored list, or null when the element has no
        /// value children.
        /// </summary>
        protected override IList<Node> getElementAttributes(
            string xpath, System.Xml.XmlNode node, 
            bool onlyExisting, bool loadEnumerations, bool checkValid)
        {
            NodeList list;
            if (mNodeValueChildren.TryGetValue(xpath.Trim(), out list))
            {
                return new System.Collections.ObjectModel.ReadOnlyCollection<Node>(list);
            }
            return null;                
        }

        /// <summary>
        /// Read-only view of the complex child elements recorded under this path, or null when
        /// there are none.
        /// </summary>
        public override IList<Node> getElementChildren(string xpath)
        {
            NodeList list;
            if (mNodeContainerChildren.TryGetValue(xpath.Trim(), out list))
            {
                return new System.Collections.ObjectModel.ReadOnlyCollection<Node>(list);
            }
            return null;      
        }
    
        /// <summary>
        /// Starts the walk at the root declaration with an empty stack, so the root's path is
        /// "/RootName". If the name is not a global element of the target namespace, the lookup
        /// gives null, which matches neither branch of TraverseParticle, and no nodes are recorded.
        /// </summary>
        void InitNodeList()
        {
            List<string> queue = new List<string>();
            XmlSchemaElement rootElement = (XmlSchemaElement)mSchema.Elements[new XmlQualifiedName(rootElementName, mSchema.TargetNamespace)];
            Stack<XmlSchemaElement> stack = new Stack<XmlSchemaElement>();
            TraverseParticle(rootElement, stack, false, false);
        }

        /// <summary>
        /// type holds the built-in type code name (for example "String") when there is one, and the
        /// named type otherwise. A restriction on the attribute's simple type can turn the node
        /// into an enumeration.
        /// </summary>
        private Node CreatAttr(string xpath, XmlSchemaAttribute source)
        {
            Node n = new Node(this, xpath, source.QualifiedName.Name, true, false, null);
            n.SchemaObject = source;
            n.isAttribute = true;
            if (source.AttributeSchemaType.TypeCode != XmlTypeCode.None)
            {
                n.type = source.AttributeSchemaType.TypeCode.ToString();
            }
            else
            {
                n.type = source.SchemaTypeName.Name;
            }
            XmlSchemaSimpleType simpType = source.AttributeSchemaType;
            if (simpType!=null)
            {
                XmlSchemaSimpleTypeRestriction rest = simpType.Content as XmlSchemaSimpleTypeRestriction;
                if (rest != null)
                {
                    ReadEnum(n, rest);
                }
            }
            return n;
        }

        /// <summary>
        /// The node is repeatable when MaxOccurs &gt; 1, and maxOccurs="unbounded" also qualifies.
        /// Simple-typed elements get the type code name and are flagged as attributes. Complex ones
        /// keep the named type, whose name is empty for an anonymous type.
        /// </summary>
        private Node CreateElem(string xpath, XmlSchemaElement source)
        {
            Node n = new Node(this, xpath, source.QualifiedName.Name, true, source.MaxOccurs > 1, null);
            n.SchemaObject = source;
            if (source.ElementSchemaType.TypeCode != XmlTypeCode.None)
            {
                n.type = source.ElementSchemaType.TypeCode.ToString();
                n.isAttribute = true;
            }
            else
            {
                n.type = source.SchemaTypeName.Name;
            }

            XmlSchemaSimpleType simpleType = source.ElementSchemaType as XmlSchemaSimpleType;
            if (simpleType != null)
            {
                XmlSchemaSimpleTypeRestriction rest = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                if (rest != null)
                {
                    ReadEnum(n, rest);
                }
            }

            return n;
        }

        /// <summary>
        /// Runs only when the first facet is an enumeration facet. It then sets type to
        /// "enumeration" and adds every enumeration facet. The description is the joined inner text
        /// of the last documentation item, or only the value when there is none. Example: value "Y"
        /// documented as "Yes" leads to Add("Yes", "Y").
        /// </summary>
        private void ReadEnum(Node n, XmlSchemaSimpleTypeRestriction restriction)
        {
            if (restriction.Facets == null || restriction.Facets.Count == 0)
                return;

            bool isEnum = restriction.Facets[0] is XmlSchemaEnumerationFacet;
            if (isEnum)
            {
                n.type = "enumeration";
                n.enumerations = new EnumerationList();
                foreach (object item in restriction.Facets)
                {
                    XmlSchemaEnumerationFacet enumFacet = item as XmlSchemaEnumerationFacet;
                    if (enumFacet != null)
                    {
                        XmlSchemaDocumentation doc = null;
                        if (enumFacet.Annotation != null)
                        {
                            foreach (object oDoc in enumFacet.Annotation.Items)
                            {
                                if (oDoc is XmlSchemaDocumentation)
                                    doc = (XmlSchemaDocumentation)oDoc;
                            }
                        }
                        if (doc == null)
                            n.enumerations.Add(enumFacet.Value);
                        else
                        {
                            StringBuilder strBuilder = new StringBuilder();
                            foreach (XmlNode xnode in doc.Markup)
                            {
                                strBuilder.Append(xnode.InnerText);
                            }

                            n.enumerations.Add(strBuilder.ToString(), enumFacet.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the annotation and content model and creates an empty particle of the same
        /// compositor kind without copying its items. Particle stays null when the content particle
        /// is none of the three kinds.
        /// </summary>
        private XmlSchemaComplexType CreateType(XmlSchemaComplexType source)
        {
            XmlSchemaComplexType target = new XmlSchemaComplexType();
            target.Annotation = source.Annotation;
            target.ContentModel = source.ContentModel;
            if (source.ContentTypeParticle is XmlSchemaAll)
            {
                target.Particle = new XmlSchemaAll();
            }
            else if (source.ContentTypeParticle is XmlSchemaChoice)
            {
                target.Particle = new XmlSchemaChoice();
            }
            else if (source.ContentTypeParticle is XmlSchemaSequence)
            {
                target.Particle = new XmlSchemaSequence();
            }
            return target;
        }

        private void TraverseAttribute(XmlSchemaAttribute attr, Stack<XmlSchemaElement> stack)
        {
            string prefix = XPathAtStack(stack);      
            string xpath = prefix + "/@" + attr.QualifiedName.Name;

            Node n = CreatAttr(xpath, attr);
            AddToDictionary(mNodeValueChildren, prefix, n);
            
            mNodes.Add(xpath, n);
        }

        /// <summary>
        /// For a local element it builds the node, files it under its parent and pushes the
        /// element, so paths inside it include its name. It then visits the attribute uses and the
        /// content particle and pops the element. A ref is replaced by the global element it names.
        /// Groups (sequence, choice, all) walk their items with the same stack and add no path
        /// step.
        /// </summary>
        private void TraverseParticle(XmlSchemaParticle particle, Stack<XmlSchemaElement> stack, bool isReferencedElement, bool maxOccursUnbounded)
        {
            if (particle is XmlSchemaElement)
            {
                XmlSchemaElement elem = (XmlSchemaElement)particle;
                string prefix = XPathAtStack(stack);
                string xpath = prefix + "/" + elem.QualifiedName.Name;

                if (elem.RefName.IsEmpty)
                {
                    Node n = CreateElem(xpath, elem);                    
                    // For an element reached through a ref, repeatability comes from the ref's
                    // MaxOccurs, not from the global declaration, whose MaxOccurs is normally 1.
                    if (isReferencedElement)
                        n.repeatable = maxOccursUnbounded;
                    
                    if (elem.ElementSchemaType.TypeCode != XmlTypeCode.None)
                        AddToDictionary(mNodeValueChildren, prefix, n);
                    else
                        AddToDictionary(mNodeContainerChildren, prefix, n);

                    // Dictionary.Add throws when the same path is produced twice, for example when
                    // one name appears twice among the children of the same element.
                    mNodes.Add(xpath, n);

                    stack.Push(elem);
                    XmlSchemaType type = elem.ElementSchemaType;

                    if (type is XmlSchemaComplexType && type!=null)
                    {
                        XmlSchemaComplexType xmlType = (XmlSchemaComplexType)type;
                        foreach (XmlSchemaAttribute attr in xmlType.AttributeUses.Values)
                        {
                            TraverseAttribute(attr, stack);
                        }

                        TraverseParticle(((XmlSchemaComplexType)type).ContentTypeParticle, stack, false, false);  //recursive!
                    }
                    // Every push is matched by this pop, so siblings that follow get their
                    // parent's path again.
                    stack.Pop();
                }
                else  //if this is a ref container
                {
                    // Passes isReferencedElement so the ref's occurrence, such as
                    // maxOccurs="unbounded", decides whether the node is repeatable.
                    TraverseParticle((XmlSchemaParticle)mSchema.Elements[elem.RefName], stack, true, elem.MaxOccurs > 1);
                }
            }
            else if (particle is XmlSchemaGroupBase)
            {
                if (particle is XmlSchemaGroupBase)  // this should always be XmlSchemaGroupBase!!
                {
                    XmlSchemaGroupBase xlschemaParticle = particle as XmlSchemaGroupBase;
                    foreach (XmlSchemaObject item in xlschemaParticle.Items)
                    {
                        // Items that are neither elements nor groups, such as xs:any, match
                        // neither branch and add nothing.
                        XmlSchemaParticle obj = (XmlSchemaParticle)item;
                        TraverseParticle(obj, stack, false, false);  //recursive!
                    }
                }
            }
        }

        /// <summary>
        /// Collects each global element reached through a ref from the given particle and follows
        /// complex content and refs recursively. A target referenced from several places is added
        /// several times. The constructor only uses the result to drop root candidates.
        /// </summary>
        private void SearchForRoot(XmlSchemaParticle particle, List<XmlSchemaElement> referenceElements)
        {
            if (particle is XmlSchemaElement)
            {
                XmlSchemaElement elem = (XmlSchemaElement)particle;
                if (elem.RefName.IsEmpty)
                {
                    XmlSchemaType type = elem.ElementSchemaType;
                    if (type is XmlSchemaComplexType && type!=null)
                    {
                        XmlSchemaComplexType xmlType = (XmlSchemaComplexType)type;
                        SearchForRoot(((XmlSchemaComplexType)type).ContentTypeParticle, referenceElements);
                    }
                }
                else
                {
                    referenceElements.Add((XmlSchemaElement)mSchema.Elements[elem.RefName]);
                    SearchForRoot((XmlSchemaParticle)mSchema.Elements[elem.RefName], referenceElements);
                }
            }
            else if (particle is XmlSchemaGroupBase)
            {
                XmlSchemaGroupBase xlschemaParticle = particle as XmlSchemaGroupBase;
                foreach (XmlSchemaObject item in xlschemaParticle.Items)
                {
                    XmlSchemaParticle obj = (XmlSchemaParticle)item;
                    SearchForRoot(obj, referenceElements);
                }
            }
        }

        /// <summary>
        /// Creates the list the first time a parent path is seen, then appends, keeping declaration
        /// order.
        /// </summary>
        private void AddToDictionary(Dictionary<string, NodeList> map, string xpath, Node n)
        {
            NodeList list;
            if (!map.TryGetValue(xpath, out list))
            {
                list = new NodeList();
                map.Add(xpath, list);
            }
            list.Add(n);
        }

        /// <summary>
        /// When an anonymous complex type has simple content defined by an extension, the element
        /// is changed to use the extension's base type name, which discards the extension's
        /// attributes.
        /// </summary>
        private void SimplifyType(XmlSchemaElement elem)
        {
            XmlSchemaComplexType type = elem.SchemaType as XmlSchemaComplexType;
            if (type != null && type.ContentModel != null && type.ContentModel is XmlSchemaSimpleContent &&
                type.ContentModel.Content is XmlSchemaSimpleContentExtension)
            {
                elem.SchemaType = null;
                elem.SchemaTypeName = ((XmlSchemaSimpleContentExtension)type.ContentModel.Content).BaseTypeName;
            }
        }

        private void ValidationCallback(object sender, ValidationEventArgs args)
        {
            // Fires for errors and warnings alike, so the first event aborts reading or compiling.
            throw args.Exception;
        }

        /// <summary>
        /// Stack.ToArray lists the top element first, so iterating backwards yields the root first.
        /// Example: Root at the bottom and Item on top give "/Root/Item"; an empty stack gives "".
        /// </summary>
        private string XPathAtStack(Stack<XmlSchemaElement> stack)
        {
            StringBuilder sb = new StringBuilder();
            int stackSize = stack.Count;
            XmlSchemaElement[] elems = stack.ToArray();
            for (int i = stackSize - 1; i >= 0; i--)
            {
                sb.Append('/');
                sb.Append(elems[i].Name);
            }

            return sb.ToString();
        }
    }
}
