/*
 * Loads a chain of four XML Schema documents (a root schema, then the file named by each
 * document's first xs:include) and answers structural questions about them: which schema element
 * sits at a slash path, whether it is a leaf value, a container or a collection, its data type,
 * its enumerated values, and its leaf and structural children. Most queries start from getXmlNode,
 * which walks the path segment by segment through the root schema and can fall back to the
 * collections schema. The node it finds is then resolved through ref and type attributes against
 * the elements and collections schemas. Answers are memoized in several dictionaries: some are
 * seeded at construction from the named top-level nodes of the three included documents, and the
 * rest fill on first lookup. The dictionaries keep answering with nodes found earlier. Static
 * helpers expand %Name% placeholders into concrete paths from a fixed table.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using SharedCodeGuiControls;

//////////////
//for use in: Bririzo TXN
//
// includes: function to implement the Schema interface for Bririzo TXN
//////

namespace SchemaInterface
{
    /// <summary>
    /// Schema implementation for the Bririzo TXN schema set. Leaf values are child elements whose
    /// type passes isType and are reported as attributes; other elements are treated as containers
    /// or collections.
    /// </summary>
    [Serializable]
    public class BririzoTxn : Schema
    {
        //////////////////////////////////
        // Constructor Functions
        //////////////
        public BririzoTxn() : this("http://schemas.example/BririzoTxn/BririzoTxn.xsd") { }

        //Creates a new instance of this class and loads the xml at the indicated path
        public BririzoTxn(string rootPath) 
            : base(rootPath)
        {
            string schemaDir, collectionsPath, elementsPath, typesPath;
            int separatorIndex;
            XmlNode includeNode;
            
            //load Txn
            mTxn = new XmlDocument();
            // The root loads first because the namespace manager built from it is used for the
            // queries on all four documents.
            mTxn.Load(rootPath);
            //load namespace manager for mTxn
            mNS = CXMLUtils.loadNamespaces(mTxn);

            //find txnCollections
            includeNode = mTxn.DocumentElement.SelectSingleNode("xs:include", mNS);
            if ((separatorIndex = rootPath.LastIndexOf("\\")) != -1)
                schemaDir = rootPath.Substring(0, separatorIndex + 1);
            else if ((separatorIndex = rootPath.LastIndexOf("/")) != -1)
                schemaDir = rootPath.Substring(0, separatorIndex + 1);
            else
                throw new Exception("BririzoTxn.constructor: invalid path");
            // Each include is resolved against the root's directory, not against the including
            // file. Only the first top-level xs:include of each document is followed, so a
            // document lacking one fails here with a null node.
            collectionsPath = schemaDir + includeNode.Attributes["schemaLocation"].Value;
            //load txnCollections
            mTxnCollections = new XmlDocument();
            mTxnCollections.Load(collectionsPath);//load txnCollections

            //find txnElements
            includeNode = mTxnCollections.DocumentElement.SelectSingleNode("xs:include", mNS);
            elementsPath = schemaDir + includeNode.Attributes["schemaLocation"].Value;
            //load txnElements
            mTxnElements = new XmlDocument();
            mTxnElements.Load(elementsPath);

            //find txnTypes
            includeNode = mTxnElements.DocumentElement.SelectSingleNode("xs:include", mNS);
            // The types schema ends the chain; its own includes are not read.
            typesPath = schemaDir + includeNode.Attributes["schemaLocation"].Value;
            //load txnTypes
            mTxnTypes = new XmlDocument();
            mTxnTypes.Load(typesPath);

            // Field initializers have already created the dictionaries, and seeding needs the
            // three included documents, so this call must come after the loads above.
            initDictionaries();
            // The list is filled eagerly, so the contexts getter normally returns this instance.
            mContextsList = initContexts();
        }//BririzoTxn


        ////////////////////////////
        // dictionaries to quicken up loading, unloading, querying of schema data
        private Dictionary<string, EnumerationList> mEnumDictionary = new Dictionary<string, EnumerationList>();
        /// <summary>
        /// Maps "/Txn/..." path prefixes to the schema element reached at that step, stored before
        /// any ref is resolved; filled by getXmlNode.
        /// </summary>
        private Dictionary<string, XmlNode> mNodeDictionary = new Dictionary<string, XmlNode>();
        /// <summary>
        /// Maps a type name, or "/Txn" for the root, to the sorted attribute list built with
        /// enumerations. getElementAttributes reads clones of these lists, and isType treats a key
        /// here as a container.
        /// </summary>
        private Dictionary<string, NodeList> mContainerAttributes = new Dictionary<string, NodeList>();

        /// <summary>
        /// Maps a name to a top-level complexType of the collections schema. It holds only hits and
        /// is seeded at construction.
        /// </summary>
        private Dictionary<string, XmlNode> mCollectionContainers = new Dictionary<string, XmlNode>();
        /// <summary>
        /// Maps a type name to its node in the types schema; a null value records a name that was
        /// not found.
        /// </summary>
        private Dictionary<string, XmlNode> mTypes = new Dictionary<string, XmlNode>();
        /// <summary>
        /// Memoized isType answers, seeded true for named top-level nodes of the types schema and
        /// false for those of the collections schema. A name present in both makes the constructor
        /// throw on the duplicate key.
        /// </summary>
        private Dictionary<string, bool> mIsTypeResponse = new Dictionary<string, bool>();
        /// <summary>
        /// Maps an element name to its declaration in the elements schema; null values record
        /// failed lookups.
        /// </summary>
        private Dictionary<string, XmlNode> mResolveElementReferenceResponse = new Dictionary<string, XmlNode>(); 


        // create all the dictionaries
        private void initDictionaries()
        {
            XmlAttribute att;
            //initialize dictionary from Elements xml
            foreach (XmlNode child in mTxnElements.DocumentElement.ChildNodes)
            {
                // Text and comment nodes have no attribute collection and are skipped.
                if (child.Attributes != null)
                {
                    // Only named top-level nodes are cached. A name that occurs twice makes Add
                    // throw and aborts construction.
                    if ((att = child.Attributes["name"]) != null)
                        mResolveElementReferenceResponse.Add(att.Value, child); //add top-level node to respond to resolveElementReference
                }
            }

            //initialize dictionary from Types xml
            foreach (XmlNode child in mTxnTypes.DocumentElement.ChildNodes)
            {
                if (child.Attributes != null)
                {
                    if ((att = child.Attributes["name"]) != null)
                    {
                        mTypes.Add(att.Value, child);//add top-level node to respond to getTypeXmlNode
                        mIsTypeResponse.Add(att.Value, true);//add to isType help
                    }
                }
            }

            //initialize dictionary from collections xml
            foreach (XmlNode child in mTxnCollections.DocumentElement.ChildNodes)
            {
                if (child.Attributes != null)
                {
                    if ((att = child.Attributes["name"]) != null)
                    {
                        mCollectionContainers.Add(att.Value, child);//add top-level node to resolve isCollectionOrContainer
                        mIsTypeResponse.Add(att.Value, false); //add to isType help
                    }
                }
            }
        }


        /// <summary>
        /// Builds a fresh table of placeholder names and the concrete paths each stands for. A path
        /// may itself hold another placeholder: the %PartyContext% entries use %CollateralContext%,
        /// and %EmployerContext% uses %PartyContext%. resolveContext expands these recursively, so
        /// no entry may lead back to its own name.
        /// </summary>
        private static List<Context> initContexts()
        {
               List<Context> list = new List<Context>();
             //Collateral context
            list.Add(new Context("%CollateralContext%", "/Txn/CollateralItems/Collateral"));
            // list[list.Count - 1] is the context just added, so each Add here appends another
            // alternative path to it.
            list[list.Count - 1].xpaths.Add("/Txn/AddedCollateralItems/AddedCollateral");
            list[list.Count - 1].xpaths.Add("/Txn/ReleasedCollateralItems/Collateral");
           
            //Fee context
            list.Add(new Context("%FeeContext%", "/Txn/FeesAndChargesBaseFees/FeesAndChargesBaseFee"));
            list[list.Count - 1].xpaths.Add("/Txn/LateFeesAndChargesBaseLateFees/LateFeesAndChargesBaseLateFee");

            //Party Context
            list.Add(new Context("%PartyContext%", "/Txn/Borrowers/Borrower"));
            list[list.Count - 1].xpaths.Add("/Txn/CoSigners/CoSigner");
            list[list.Count - 1].xpaths.Add("/Txn/Guarantors/Guarantor");
            // These five Party paths each expand through the three Collateral paths, so
            // %PartyContext% resolves to 3 + 5 × 3 = 18 concrete paths.
            list[list.Count - 1].xpaths.Add("%CollateralContext%/Owners/Owner");
            list[list.Count - 1].xpaths.Add("%CollateralContext%/Landlords/Landlord");
            list[list.Count - 1].xpaths.Add("%CollateralContext%/Lienholders/Lienholder");
            list[list.Count - 1].xpaths.Add("%CollateralContext%/Tenants/Tenant");
            list[list.Count - 1].xpaths.Add("%CollateralContext%/Sellers/Seller");

            //RangeOfBalance Context
            list.Add(new Context("%RangeOfBalanceContext%", "/Txn/Payments/Payment/RepaymentMethods/RepaymentMethod/RangeOfBalances/RangeOfBalance"));

            //Employer Context
            list.Add(new Context("%EmployerContext%", "%PartyContext%/CurrentEmployers/CurrentEmployer"));
            list[list.Count - 1].xpaths.Add("%PartyContext%/PreviousEmployers/PreviousEmployer");

            //Payment Context
            list.Add(new Context("%PaymentContext%", "/Txn/Payments/Payment[1]/RepaymentMethods/RepaymentMethod"));

            //"Holder" context
            list.Add(new Context("%DepositPartyContext%", "/Txn/Deposit/Accounts/Account/Holders/Holder"));
            list[list.Count - 1].xpaths.Add("/Txn/Deposit/Accounts/Account/Holders/Holder/Signers/Signer");

            //"Signer" context
            list.Add(new Context("%DepositSignatureContext%", "/Txn/Deposit/Accounts/Account/Holders/Holder"));
            // This context lists the same two paths as %DepositPartyContext%.
            list[list.Count - 1].xpaths.Add("/Txn/Deposit/Accounts/Account/Holders/Holder/Signers/Signer");

            return list;
        }



        
        ////////////////////////////////////////////
        // Protected variables and properties

        public List<Context> contexts
        {
            // Rebuilds the table only while it is null. Changes made to this list do not reach the
            // static helpers, which each build their own copy.
            get
            {
                if (mContextsList == null)
                    mContextsList = initContexts();
                return mContextsList;
            }
        }

        private List<Context> mContextsList;

        /// <summary>
        /// The root schema. Its first xs:include leads to mTxnCollections, then to mTxnElements,
        /// then to mTxnTypes.
        /// </summary>
        private XmlDocument mTxn;
        private XmlDocument mTxnCollections;
        private XmlDocument mTxnElements;
        private XmlDocument mTxnTypes;

        /// <summary>
        /// Built by CXMLUtils.loadNamespaces from the root document and passed to every xs: query
        /// on all four documents.
        /// </summary>
        private XmlNamespaceManager mNS;

        /// <summary>
        /// Leaf values are addressed as child element names, as getElementAttributes does with
        /// node.SelectNodes(attName), so no @ is used.
        /// </summary>
        public override bool attributesRequireAtSign { get { return false; } }

        public override SchemaType schemaType { get { return SchemaType.BririzoTxn; } }



        // close all the files and free all resources
        public override void Dispose()
        {
            // Only the document references are dropped. The dictionaries keep the nodes they hold,
            // and later calls that must query a document throw.
            mTxn = null;
            mTxnCollections = null;
            mTxnElements = null;
            mTxnTypes = null;
        }

		// Saves the document to the current path
		public override void Save(string path)
		{
			// Writes the root to path and the three included schemas beside it, under fixed names
			// joined with a backslash. For the saved set to load again through the constructor,
			// the include chain's schemaLocation values must name these files.
			SaveFile(mTxn, path); //Save Txn
			SaveFile(mTxnCollections, Path.GetDirectoryName(path) + "\\BririzoTXNCollections.xsd"); //Save txnCollections
			SaveFile(mTxnElements, Path.GetDirectoryName(path) + "\\BririzoTXNElements.xsd"); //Save txnElements
			SaveFile(mTxnTypes, Path.GetDirectoryName(path) + "\\BririzoTXNTypes.xsd"); //Save txnTypes
		}//Save


		////////////////////////////////////////////////
		// The rest private and protected members
		private void SaveFile(XmlDocument doc, string path)
		{
			// FileMode.Create overwrites any existing file. The writer is disposed inside the
			// stream's block, so its buffered output is flushed before the file closes. Output is
			// tab-indented UTF-8.
			using (System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Create))
			{
				System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
				settings.Indent = true;
				settings.IndentChars = "\t";
				settings.Encoding = System.Text.Encoding.UTF8;
				using (XmlWriter writer = XmlWriter.Create(stream, settings))
				{
					doc.WriteTo(writer);
				}
			}
		}//SaveFile


		////////////////
		// Pubic properties and methods

		public override XmlNamespaceManager namespaceManager { get{return mNS;} }

        /// <summary>
        /// Exposes the root document itself, not a copy.
        /// </summary>
        public override XmlDocument schemaDom { get { return mTxn; } }

        public override string rootElementName { get { return "Txn"; } } // name of the root element of the schema

        // get a specific node of the schema DOM
        public override XmlNode getXmlNode(string xpath)
        {
            XmlNode node;
            XmlNode cachedNode;
            string attributeReferenceName; //reference element
            string attributeName;
            string attributeType;
            string node_xpath;

            int i;

            bool foundInDictionary;
            string[] xpathSegments;

            // The bare root path is answered directly from the root document's top-level
            // xs:element and is never cached.
            if (xpath.Trim('/') == "Txn")
            {//root element
                return mTxn.DocumentElement.SelectSingleNode("xs:element[@name='Txn']", mNS);
            }

            xpath = removeBrackets(xpath);

            // The leading "/Txn" is stripped, so "/Txn/Borrowers/Borrower" gives the segments
            // ["Borrowers", "Borrower"] and "/Txn/TxnDate" gives ["TxnDate"].
            xpath = xpath.StartsWith("/Txn/") ? xpath.Substring("/Txn".Length) : xpath;
            xpathSegments = xpath.Trim('/').Split('/');

            node = null;

            //set node to start off dictionary
            foundInDictionary = false;
            if (xpathSegments.Length > 0)
            {
                // Cache keys are "/Txn/" plus the segments walked so far. For example,
                // "/Txn/Borrowers/Borrower" stores "/Txn/Borrowers" and then
                // "/Txn/Borrowers/Borrower".
                if (!(foundInDictionary = mNodeDictionary.TryGetValue("/Txn/" + xpathSegments[0], out node)))
                {//not already in dictionary
                    node = null;
                }
            }

            //else load node manually
            if (node == null)
            {
                // On a miss, the first segment is searched anywhere in the root schema by name or
                // by ref, and the first match in document order wins.
                node = mTxn.DocumentElement.SelectSingleNode("descendant::xs:element" +
                        "[@name='" + xpathSegments[0] + "' or @ref='" + xpathSegments[0] + "']", mNS);
                if (node == null)
                    return null;
            }

            // attributeType from each step is what the fallback below uses when the next segment
            // is not found inside the current node.
            getSchemaNodeAttributes(node, out attributeReferenceName, out attributeName, out attributeType);

            node_xpath = "/Txn/" + xpathSegments[0];
            
            //if not in dictionary, add it
            if (!foundInDictionary)
                mNodeDictionary.Add(node_xpath, node);

            
            //rest of the path = node_xpath
            for (i = 1; i < xpathSegments.Length; i++)
            {
                // Later segments are searched only by name inside the previous node's subtree. A
                // cache hit skips that search, but the step's attributes are still read at its
                // end.
                node_xpath = node_xpath + '/' + xpathSegments[i];
                if(!(foundInDictionary = mNodeDictionary.TryGetValue(node_xpath, out cachedNode)))
                {//not already in the dictionary
                    node = node.SelectSingleNode("descendant::xs:element" +
                            "[@name='" + xpathSegments[i] + "']", mNS);

                    //temporary quick-fix
                    if (node == null)
                    {
                        // When the previous node has no type attribute and the path repeats
                        // RepresentativeEntities under RepresentativeEntity, the type
                        // RepresentativeEntityType is assumed so that the lookup can continue.
                        if ((attributeType == null) && (node_xpath.Contains("/RepresentativeEntities/RepresentativeEntity/RepresentativeEntities/")))
                            attributeType = "RepresentativeEntityType";
					
						// The previous node's type names a complexType anywhere in the collections
						// schema, and that complexType is then searched by name or ref. For
						// example, a segment under an element of type XType is looked for inside
						// complexType XType; if XType is absent, the whole path yields null.
						node = mTxnCollections.SelectSingleNode("descendant::xs:complexType" +
							"[@name='" + attributeType + "']", mNS);
						if (node == null)
							return null;

						node = node.SelectSingleNode("descendant::xs:element" +
                            "[@name='" + xpathSegments[i] + "' or @ref='" + xpathSegments[i] + "']", mNS);
                    }
                    //end temporary quick-fix

					if (node == null)
                        return null;
                }
                else
                {//node already loaded in dictionary
                    node = cachedNode;
                }

                //if not already in dictionary
                if (!foundInDictionary)
                    mNodeDictionary.Add(node_xpath, node);

                getSchemaNodeAttributes(node, out attributeReferenceName, out attributeName, out attributeType);
            }

            
            //if not a type node & reference only has 1 attribute
            if (attributeReferenceName != null)
                node = mTxnElements.DocumentElement.SelectSingleNode("descendant::xs:element[@name='" + attributeReferenceName + "']", mNS);


            // A trailing ref has been swapped above for the same-named declaration found anywhere
            // in the elements schema. The cache keeps the unresolved ref node, so this swap is
            // repeated on every call.
            return node;
        }//getXmlNode

        // get the SchemaNodeType for the specific location indicated by "xpath"
        // NOTE: if you change this code, you need to revise first part of getElementAttributes
        public override NodeType getNodeType(string xpath)
        {
            xpath = removeBrackets(xpath);//remove brackets

            XmlNode node = getXmlNode(xpath);

            if (node == null)
                return NodeType.NotFound;

            string name, reference, type;

            getSchemaNodeAttributes(node, out name, out reference, out type);


            // Only the type value from the attribute read is used. A type accepted by isType marks
            // a leaf value.
            if ((type != null) && isType(type))
                return NodeType.Attribute;
            else if (xpath.StartsWith("/Txn/Deposit"))
            {
                // Otherwise the kind follows from the segment count. Outside Deposit an even count
                // is a collection: "/Txn/Borrowers" has 2 segments and is a Collection, while
                // "/Txn/Borrowers/Borrower" has 3 and is a Container. Under /Txn/Deposit the
                // parity flips, so "/Txn/Deposit/Accounts" (3 segments) is a Collection.
                if (xpath.Trim('/').Trim().Split('/').Length % 2 == 1)
                    return NodeType.Collection;
            }
            else if (xpath.Trim('/').Trim().Split('/').Length % 2 == 0)
                return NodeType.Collection;

            return NodeType.Container;
        }//getNodeType

        //gets the data type of the node (written as defined in the schema)-does't check if the data type is a known node
        // return null if node not found
        public override string getNodeDataType(string xpath)
        {
            xpath = removeBrackets(xpath);

            XmlNode node = getXmlNode(xpath);
            string attributeReferenceName, attributeName, attributeType;

            if (node == null)
                return null;

            // getNodeType repeats the getXmlNode lookup, which the node cache keeps cheap after
            // the first call.
            switch (getNodeType(xpath))
            {
                case NodeType.Attribute:
                    // Leaf values report the type of the referenced declaration rather than that
                    // of the ref element.
                    node = resolveElementReference(node);
                    getSchemaNodeAttributes(node, out attributeReferenceName, out attributeName, out attributeType);
                    return attributeType;

                case NodeType.Collection:
                case NodeType.Container:
                    // Containers and collections are swapped for their named complexType in the
                    // collections schema, and the type attribute read from that node is what is
                    // returned.
                    node = resolveCollectionContainerType(node);
                    getSchemaNodeAttributes(node, out attributeReferenceName, out attributeName, out attributeType);
                    return attributeType;

                default://case NodeType.NotFound:
                    return null;
            }//switch            
        }//getNodeDatatype

        // resolve element reference using TxnElements.xsd
        public XmlNode resolveElementReference(XmlNode node)
        {
            if (node == null)
                return null;

            // A node with no ref is already a declaration and is returned unchanged.
            XmlNode att = node.Attributes["ref"];
            if (att == null)
                return node;

            XmlNode returnNode;
            if (mResolveElementReferenceResponse.TryGetValue(att.Value, out returnNode))
                return returnNode;
            else
            {
                // Misses search only top-level xs:element declarations. A null result is cached
                // too, so a missing name is not searched again.
                returnNode = mTxnElements.DocumentElement.SelectSingleNode("xs:element" +
                        "[@name='" + att.Value + "']", mNS);
                mResolveElementReferenceResponse.Add(att.Value, returnNode);
                return returnNode;
            }
        }//resolveElementReference

        // resolve container/collection type reference usingTxnCollections.xsd
        public XmlNode resolveCollectionContainerType(XmlNode node)
        {
            if (node == null)
                return null;

            // Without a type attribute the element carries its content inline and is returned as
            // is. Otherwise the named complexType is searched anywhere in the collections schema,
            // uncached, and null is returned when it is absent.
            XmlNode att = node.Attributes["type"];
            if (att == null)
                return node;

            return mTxnCollections.DocumentElement.SelectSingleNode("descendant::xs:complexType" +
                "[@name='" + att.Value + "']", mNS);
        }

        // get attribute references or attributes from an xml schema element node
        private void getSchemaNodeAttributes(XmlNode node, out string reference,
            out string name, out string type)
        {
            // node must not be null. Each out parameter is null when its attribute is missing.
            reference = null;
            name = null;
            type = null;
            XmlNode attributeRef;

            attributeRef = node.Attributes["ref"];
            if (attributeRef != null)
                reference = attributeRef.Value;

            attributeRef = node.Attributes["name"];
            if (attributeRef != null)
                name = attributeRef.Value;

            attributeRef = node.Attributes["type"];//get type, if it exists
            if (attributeRef != null)
                type = attributeRef.Value;

        }//getSchemaNodeAttributes



        /// <summary>
        /// Exact, case-sensitive match against a fixed set of primitive type names, which includes
        /// the root name Txn; any other string is false.
        /// </summary>
        public bool isBaseType(string typeStr)
        {
            if (typeStr == "TxnBool")
                return true;
            if (typeStr == "TxnDate")
                return true;
            if (typeStr == "TxnDateTime")
                return true;
            if (typeStr == "TxnDecimal")
                return true;
            if (typeStr == "TxnInteger")
                return true;
            if (typeStr == "TxnMoney")
                return true;
            if (typeStr == "TxnNonMegativeInteger")
                return true;
            if (typeStr == "TxnRef")
                return true;
            if (typeStr == "TxnRefs")
                return true;
            if (typeStr == "TxnString")
                return true;
            if (typeStr == "Txn")
                return true;

            return false;
        }//isBaseType


        /// <summary>
        /// Checks in order: the memo, the container-attribute cache (false), the enumeration cache
        /// (true), the base names (true), then simpleType and complexType declarations anywhere in
        /// the types schema. Every answer computed past the memo is stored in it.
        /// </summary>
        public bool isType(string typeName)
        {
            bool hasType;
            if(mIsTypeResponse.TryGetValue(typeName, out hasType))
                return hasType;
            

            if( typeName == null )
                hasType = false;
            else if( mContainerAttributes.ContainsKey(typeName) )    //is container
                hasType = false;
            else if( mEnumDictionary.ContainsKey( typeName ) )       //is enum
                hasType = true;
            else if( isBaseType( typeName ) )                       //is base type (string, int ...)
                hasType = true;
            else if ((mTxnTypes.SelectSingleNode("descendant::xs:simpleType[@name='" + typeName + "']", mNS)) != null)
                hasType = true;
            else
                hasType = (mTxnTypes.SelectSingleNode("descendant::xs:complexType[@name='" + typeName + "']", mNS) != null);

            mIsTypeResponse.Add(typeName, hasType);
            return hasType;
        }

        /// <summary>
        /// True when typeName is a top-level complexType of the collections schema. Only hits are
        /// cached, so an unknown name queries the document on each call.
        /// </summary>
        private bool isCollectionOrContainer(string typeName)
        {
            if(mCollectionContainers.ContainsKey(typeName))
                return true;

            XmlNode node = mTxnCollections.DocumentElement.SelectSingleNode("xs:complexType" +
                "[@name='" + typeName + "']", mNS);
            if (node != null)
                mCollectionContainers.Add(typeName, node);
            return node != null;
        }


        // get type node from to txn types xml
        public XmlNode getTypeXmlNode(string typeName)
        {
            if (typeName == null)
                return null;

            XmlNode returnNode;
            if (mTypes.TryGetValue(typeName, out returnNode))
                return returnNode;

            // A simpleType is preferred over a complexType when both carry the name. The search
            // also covers nested declarations, and a null result is cached.
            if ((returnNode = mTxnTypes.SelectSingleNode("descendant::xs:simpleType[@name='" + typeName + "']", mNS)) == null)
                returnNode = mTxnTypes.SelectSingleNode("descendant::xs:complexType[@name='" + typeName + "']", mNS);

            mTypes.Add(typeName, returnNode);
            return returnNode;
        }//getTypeXmlNode

        // get the list of enumerated values for a given XmlNode
        // returns null if the list doesn't exist for this node or isn't in the spec
        public override EnumerationList getEnumerations(XmlNode schemaNode)
        {
            XmlNode att;
            if (schemaNode == null)
                return null;
            // Only the type attribute of the given node is read, so a ref-only node yields null;
            // getDataNode and getElementAttributes resolve refs before calling.
            att = schemaNode.Attributes["type"];

            if (att == null)
                return null;

            return getEnumerationsFromType(att.Value);
        }//getEnumerations

        // get enumerations from the type name
        public EnumerationList getEnumerationsFromType(string typeName)
        {
            EnumerationList returnList;
            //attempt to load from dicionary
            if (mEnumDictionary.TryGetValue(typeName, out returnList))
                return returnList;//found in dictionary

            //load from xml instead
            XmlNode typeNode = getTypeXmlNode(typeName);
            if (typeNode == null)
                return null;

            XmlNodeList enumerationsList;
            // Enumerations are read only from an xs:restriction directly under the type node. A
            // type without any returns null and is not cached, so it is looked up again on the
            // next call.
            if ((enumerationsList = typeNode.SelectNodes("xs:restriction/xs:enumeration", mNS)) == null || enumerationsList.Count == 0)
                return null;

            {
            string description, value;
            returnList = new EnumerationList();

            XmlNode xn;
            for (int i = 0; i < enumerationsList.Count; i++)
            {
                // With documentation the pair is (documentation text, value); without it, the
                // value becomes the description and the value is null. For example, value="M"
                // documented as Monthly gives ("Monthly", "M"), and undocumented gives ("M",
                // null).
                if ((xn = enumerationsList[i].SelectSingleNode("xs:annotation/xs:documentation", mNS)) != null)
                {
                    description = xn.InnerText;
                    value = enumerationsList[i].Attributes["value"].Value;
                }
                else
                {
                    description = enumerationsList[i].Attributes["value"].Value;
                    value = null;
                }
                returnList.Add(description, value);
            }//for

            }

            //add to dictionary
            mEnumDictionary.Add(typeName, returnList);      
            return returnList;
        }//getEnumerationsFromType


        /// <summary>
        /// Lists the leaf values under the element at xpath. node is an instance element at that
        /// path, or null for schema-only results. onlyExisting keeps only children present in node,
        /// and loadEnumerations attaches value lists. checkValid also reports instance leaves the
        /// schema does not declare, and it needs a non-null node.
        /// </summary>
        protected override IList<Node> getElementAttributes(string xpath, XmlNode node,
            bool onlyExisting, bool loadEnumerations, bool checkValid)
        {

            NodeList returnList = null;
            XmlNode childNode;
            string typeName = null;


            XmlNode node2 = getXmlNode(xpath);
            if (node2 == null)
                return null;

            // The cache is consulted and filled only for calls with no instance node. The key is
            // "/Txn" for the root and otherwise the element's type attribute, so elements sharing
            // a type share one list.
            if (node == null)
            {//return cached element attributes
                if (xpath == "/" + rootElementName)
                    typeName = "/" + rootElementName;
                else
                {
                    childNode = node2.Attributes["type"];
                    if (childNode != null)
                        typeName = childNode.Value;
                }

                if (typeName != null && mContainerAttributes.TryGetValue(typeName, out returnList))
                {
                    // Elements of the same type at different paths reuse one list, and the clone
                    // is given this call's xpath.
                    NodeList output = returnList.Clone();
                    output.setXPath(xpath);
                    return output;
                }
            }

            node2 = resolveCollectionContainerType(node2);

            // Child declarations are taken from xs:all or xs:sequence, either directly under the
            // resolved node or under its inline complexType.
            XmlNodeList childNodes = node2.SelectNodes("xs:all/xs:element | xs:complexType/xs:all/xs:element | xs:sequence/xs:element | xs:complexType/xs:sequence/xs:element", mNS);

            if (childNodes == null || childNodes.Count == 0)
                return null;
 
            returnList = new NodeList(xpath);
            for (int i = 0; i < childNodes.Count; i++)
            {
                childNode = resolveElementReference(childNodes[i]);

                XmlNode typeAttribute = childNode.Attributes["type"];
                // Only children whose resolved type passes isType become entries; containers and
                // collections are listed by getElementChildren instead.
                if (typeAttribute != null && isType(typeAttribute.Value))
                {
                    string attName = childNode.Attributes["name"].Value;
                    bool exists = false;
                    XmlNodeList xnl = null;
                    if (node != null)
                    {
                        // Instance children are matched by element name, so repeated elements each
                        // give an entry. For example, two Phone elements yield two entries, each
                        // with its own text; an absent child gives a single entry with a null
                        // value.
                        xnl = node.SelectNodes(attName);
                        exists = xnl.Count > 0;
                    }//if node

                    if (!onlyExisting || exists)
                    {
                        EnumerationList enumerations = null;
                        if (loadEnumerations)
                            enumerations = getEnumerations(childNode);

                        if (!exists) {
                            returnList.Add((Schema)this, (string)null, attName, exists, (string)null, typeAttribute.Value, enumerations, node);
                        }else {
                            for (int j = 0; j < xnl.Count; j++)
                            {
                                string tempValue = xnl[j].InnerText;
                                returnList.Add((Schema)this, (string)null, attName, exists, tempValue, typeAttribute.Value, enumerations, node);
                            }
                        }
                    }//if
                }//if
            }//for i

            if (checkValid)
            {
                // Appends leaf children of the instance (those with no element descendants) that
                // the schema pass did not list. Each is added only when getNodeType on its own
                // path reports Attribute or NotFound, and it is flagged existsInSchema = false
                // with an empty type.
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    if (node.ChildNodes[i].SelectSingleNode("descendant::*") == null)
                    {
                        childNode = node.ChildNodes[i];
                        if (returnList[childNode.Name] == null)
                        {
                            NodeType type = getNodeType(CXMLUtils.findXPath(childNode, false));
                            if (type == NodeType.Attribute || type == NodeType.NotFound)
                            {
                                returnList.Add((Schema)this, (string)null, childNode.Name, false, childNode.InnerText, "", (EnumerationList)null, node);
                                returnList[returnList.Count - 1].existsInSchema = false;
                            }
                        }
                    }
                }//for i
            }//checkValid

            returnList.Sort();

            // Lists are cached per type name, and only when built with enumerations, so a later
            // call for that type that asks for enumerations still receives them.
            if (typeName != null && loadEnumerations)
                mContainerAttributes.Add(typeName, returnList);

            // When the list was cached above, the object returned is the cached one itself, so a
            // caller's changes to it show up in later clones.
            return returnList;
        }//getElementAttributes

        //return list of element children
        public override IList<Node> getElementChildren(string xpath)
        {
            NodeList returnList = null;
            string name, dataType;
            XmlNode childNode;


            XmlNode node = getXmlNode(xpath);
            if (node == null)
                return null;

            node = resolveCollectionContainerType(node);

            XmlNodeList childNodes = node.SelectNodes("xs:all/xs:element | xs:complexType/xs:all/xs:element | xs:sequence/xs:element | xs:complexType/xs:sequence/xs:element", mNS);
                       
            if (childNodes == null || childNodes.Count == 0)
                return null;

            returnList = new NodeList();
            //check XML
            for (int i = 0; i < childNodes.Count; i++)
            {
                bool isContainer = false;

                // Children declared only by ref have no name attribute and are skipped.
                XmlAttribute nameAttr = childNodes[i].Attributes["name"];

                childNode = nameAttr;
                if (nameAttr != null)
                {
                    name = childNode.Value;
                    
                    XmlAttribute tempAttribute = childNodes[i].Attributes["type"];
                    childNode = tempAttribute;
                    if (childNode == null)
                    {//null type: check for anonymous container
                        // An untyped child counts as an anonymous container only when it has a
                        // nested xs:element; otherwise it is skipped.
                        if (childNodes[i].ChildNodes.Count > 0)
                            isContainer = childNodes[i].SelectSingleNode("descendant::xs:element", mNS) != null;

                        if (!isContainer)
                            continue;//anonymous type container must have children
                    }

                    if (childNode != null)
                        dataType = childNode.Value;
                    else
                        dataType = "";//anonymous container

                    // Typed children are listed only when their type is a complexType of the
                    // collections schema; leaf types are left to getElementAttributes.
                    if (childNode == null || isCollectionOrContainer(dataType))
                    {//if child node is type "container" or "collection"
                        tempAttribute = childNodes[i].Attributes["maxOccurs"];
                        childNode = tempAttribute;
                        // Only maxOccurs="unbounded" marks a collection. For example, child Item
                        // of type ItemType under "/Txn/List" becomes "/Txn/List/Item", flagged as
                        // a collection when unbounded and as a container otherwise.
                        bool isCollection = childNode != null && childNode.Value == "unbounded";
                        returnList.Add((Schema)this, xpath + '/' + name, name, dataType, false, isCollection);
                    }
                }
            }

            returnList.Sort();
            // An empty result is returned as null, not as an empty list.
            if (returnList.Count == 0)
                return null;

            return returnList;
        }//getElementChildren

        // attempts to create a node out of the specific xpath
        public override Node getDataNode(string xpath)
        {
            xpath = removeBrackets(xpath);  // remove brackets

            XmlNode xn = getXmlNode(xpath);
            if (xn == null)
                return null;


            switch (getNodeType(xpath))
            {
                case NodeType.Attribute:
                    {//attribute
                        // The ref is resolved first so that the name and enumerations come from
                        // the declaration. The data type is "enumeration" when a list exists and
                        // "string" otherwise.
                        xn = resolveElementReference(xn);
                        EnumerationList enums = getEnumerations(xn);
                        return new Node((Schema)this, xpath,
                            xn.Attributes["name"].Value, false, (string)null, enums != null ? "enumeration" : "string", enums, null, null);
                    }
                case NodeType.Container:
                    {//container/element
                        // Containers and collections use the name of the node from getXmlNode. The
                        // boolean passed is true for a container and false for a collection.
                        return new Node((Schema)this, xpath, xn.Attributes["name"].Value, false, true, null);
                    }
                case NodeType.Collection:
                    {//collection
                        return new Node((Schema)this, xpath, xn.Attributes["name"].Value, false, false, null);
                    }
                default:
                    return null;
            }//switch
        }//getDataNode



        //////////////////////
        // Previously "global static"
        //////////////////////


        // wrapper for contextList.contains(xpath, StringComparison)
        public static bool containsContext(string xpath, bool caseSensitive)
        {
            // Each static helper builds its own table, so the instance contexts list has no effect
            // here. Case-insensitive matching lowers both sides, so "/txn/%partycontext%/name"
            // matches %PartyContext%.
            List<Context> contextList = initContexts();
            if (!caseSensitive)
                xpath = xpath.ToLower();
            int i;
            for (i = 0; i < contextList.Count; i++)
            {
                if (xpath.Contains(caseSensitive ? contextList[i].name : contextList[i].name.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }//containsContext


        // resolve contexts (recursive)
        public static string[] resolveContext(string xpath)
        {
            List<Context> contextList = initContexts();
            // A path without % is returned as its only expansion.
            if (!xpath.Contains("%"))
                return new string[] { xpath };

            CArrayList<string> matchList = new CArrayList<string>();

            int i, j;
            for (i = 0; i < contextList.Count; i++)
            {
                if (xpath.Contains(contextList[i].name))
                {
                    for (j = 0; j < contextList[i].xpaths.Count; j++)
                    {
                        // Each placeholder found is replaced by each of its paths in turn, and the
                        // result is resolved again, so nested placeholders expand fully. For
                        // example, "%EmployerContext%/Name" gives 2 × 18 = 36 paths.
                        matchList.AddRange(resolveContext(xpath.Replace(contextList[i].name, contextList[i].xpaths[j])));
                    }
                }
            }

            // A path whose % does not start any known name is returned unchanged.
            if (matchList.Count == 0)
                return new string[] { xpath };

            return matchList.getFixedArray();
        }//resolveContext


        // returns the first index of the first context (upper or lower cased)
        public static int indexOfAnyContext(string xpath, int startIndex, bool caseSensitive)
        {
            List<Context> contextList = initContexts();
            int i;
            int curIndex;

            curIndex = -1;
            for (i = 0; i < contextList.Count; i++)
            {
                int index;
                // Keeps the smallest start index of any placeholder at or after startIndex, or -1
                // if none is found. For example, "/A/%PartyContext%/B" searched from 0 gives 3.
                if ((index = xpath.IndexOf(contextList[i].name, startIndex, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase)) != -1)
                {
                    if (curIndex == -1 || index < curIndex)
                        curIndex = index;
                }//if
            }
            return curIndex;
        }//indexOfAnyContext


        /// <summary>
        /// A placeholder name with its list of alternative paths. The constructor's path comes
        /// first, and initContexts appends the rest.
        /// </summary>
        public class Context
        {
            public string name { get { return mName; } }
            public CArrayList<string> xpaths { get { return mXpaths; } }
            public Node node { get { return mNode; } }

            public Context(string _name, string _xpath)
            {
                mName = _name;
                mXpaths = new CArrayList<string>();
                mXpaths.Add(_xpath);
                mNode = new Node((Schema)null, mName, mName, true, true, null);
            }

            private string mName;
            private CArrayList<string> mXpaths;
            private Node mNode;
        }

    }//class BririzoTxn

}//namespace SchemaInterface
