using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;

namespace SchemaInterface
{
	/// <summary>
	/// Base class for schemas.
	/// </summary>
	[Serializable]
	public abstract class Schema
	{
		public const string kVersion = "1.3.0";

		private CArrayList<XmlValidationMessage> mValidationErrors;
		private CArrayList<string> mXPath;
		private CArrayList<int> mValidationErrorsUpdateIndices;

		private string mPath;

		public enum NodeType { Collection, Container, Attribute, NotFound };

		/// <summary>
		/// Type of the schema, i.e. mismo.
		/// </summary>
		public abstract SchemaType schemaType {
			get;
		}

		/// <summary>
		/// Cleanup code.  Should call this after done using the schema.
		/// </summary>
		public abstract void Dispose();

		/// <summary>
		/// Saves the schema/data to the requested location.
		/// </summary>
		/// <param name="path">The path to save the XML to.</param>
		public abstract void Save(string path);

		/// <summary>
		/// The namespaces for the Xmls.
		/// </summary>
		public abstract XmlNamespaceManager namespaceManager {
			get;
		}

		/// <summary>
		/// The XML schema for the file format.
		/// </summary>
		public abstract XmlDocument schemaDom {
			get;
		}

		/// <summary>
		/// The name of the root element of our XML.
		/// </summary>
		public abstract string rootElementName {
			get;
		}

		/// <summary>
		/// Used for the Xml Cleaner.
		/// </summary>
		public abstract bool attributesRequireAtSign {
			get;
		}

		/// <summary>
		/// Gets a node from the schema.
		/// </summary>
		public abstract XmlNode getXmlNode(string xpath);

		/// <summary>
		/// Gets a schema node that can be used to interact with the DOM.
		/// </summary>
		public abstract Node getDataNode(string xpath);

		/// <summary>
		/// Returns if the node represented by the xpath is a collection, container, or attribute.
		/// </summary>
		public abstract NodeType getNodeType(string xpath);

		/// <summary>
		/// Returns the node's data type.  Should be a valid mismo simple type.
		/// </summary>
		public abstract string getNodeDataType(string xpath);

		/// <summary>
		/// Returns a list of the node's legal values.
		/// Only valid for Collection and Attribute nodes.
		/// </summary>
		public abstract EnumerationList getEnumerations(XmlNode schemaNode);

		/// <summary>
		/// Returns the list of attributes for the node.
		/// </summary>
		/// <param name="xpath">An xpath, or the empty string for the root node.</param>
		/// <param name="node">An Xml node from a document.</param>
		/// <param name="onlyExisting">Whether to return only existing atributes or all.</param>
		/// <param name="loadEnumerations">Whether enumerations should also be computed/loaded.</param>
		/// <param name="checkValid">Whether to check each node's validation.</param>
		protected abstract IList<Node> getElementAttributes(string xpath, XmlNode node, bool onlyExisting, bool loadEnumerations, bool checkValid);

		/// <summary>
		/// Returns the child nodes of the node represented by the xpath.
		/// </summary>
		public abstract IList<Node> getElementChildren(string xpath);

		protected string removeBrackets(string xpath) {
			int fromIndex = -1;
			// Removes every bracketed predicate from the path, so "/A[2]/B[@x='1']" becomes
			// "/A/B". The length check stops IndexOf from being called with a start index past the
			// end of the string.
			while (fromIndex+1 < xpath.Length && (fromIndex = xpath.IndexOf('[', fromIndex+1)) != -1) {
				int closeIndex;
				// An unmatched '[' makes the whole path unusable, so null is returned rather than
				// a partly stripped path.
				if ((closeIndex = xpath.IndexOf(']', fromIndex)) == -1) {
					return null;
				}
				// fromIndex is left pointing at the character that followed ']', so the next
				// search begins inside the text that has just been joined on. That position is
				// never skipped.
				xpath = xpath.Substring(0, fromIndex) + (closeIndex < xpath.Length - 1 ? xpath.Substring(closeIndex+1) : "");
			}

			return xpath;
		}

		/// <summary>
		/// Constructor, that should be called by all subclasses.  Does what it says on the tin.
		/// </summary>
		public Schema(string path) {
			mPath = path;
		}

		/// <summary>
		/// Gets the path that the dom was loaded from.
		/// </summary>
		public string filePath {
			get { return mPath; }
		}

		public virtual Node rootElement {
			get {
				// A new root Node is built on every access and points to "/" plus the root element
				// name, with a null node list.
				return new Node(this, "/" + rootElementName, rootElementName, true, false, (NodeList)null);
			}
		}

		public virtual XmlNode getXmlNode(XmlNode node) {
			return getXmlNode(CXMLUtils.findXPath(node, false));
		}

		public virtual EnumerationList getEnumerations(string xpath) {
			return getEnumerations(getXmlNode(xpath));
		}

		/// <summary>
		/// Gets the attributes for the passed-in node.
		/// </summary>
		/// <param name="node">The Xml node to get the attributes for.</param>
		/// <returns>List of nodes representing the attributes.</returns>
		public virtual IList<Node> getElementAttributes(XmlNode node) {
			return getElementAttributes(node, true, true, true);
		}

		/// <summary>
		/// Returns the list of attributes for the node.
		/// </summary>
		/// <param name="node">An Xml node from a document.</param>
		/// <param name="onlyExisting">Whether to return only existing atributes or all.</param>
		/// <param name="loadEnumerations">Whether enumerations should also be computed/loaded.</param>
		/// <param name="checkValid">Whether to check each node's validation.</param>
		public virtual IList<Node> getElementAttributes(XmlNode node, bool onlyExisting, bool loadEnumerations, bool checkValid) {
			return getElementAttributes(CXMLUtils.findXPath(node, false), node, onlyExisting, loadEnumerations, checkValid);
		}

		/// <summary>
		/// Gets the attributes for the node represented in the xpath.
		/// </summary>
		/// <param name="xpath">The xpath to get the attributes for.</param>
		/// <returns>List of nodes representing the attributes.</returns>
		public virtual IList<Node> getElementAttributes(string xpath) {
			return getElementAttributes(xpath, true);
		}

		/// <summary>
		/// Gets the attributes for the node represented in the xpath.
		/// </summary>
		/// <param name="xpath">The xpath to get the attributes for.</param>
		/// <param name="loadEnumerations">Whether to load the enumeration options or not.</param>
		/// <returns>List of nodes representing the attributes.</returns>
		public virtual IList<Node> getElementAttributes(string xpath, bool loadEnumerations) {
			return getElementAttributes(xpath, null, false, loadEnumerations, false);
		}

		/// <summary>
		/// Gets all of the xpaths to the nodes that can contain a value.
		/// </summary>
		public string[] getAllValueNodeXpaths() {
			CArrayList<string> xpaths = new CArrayList<string>();
			getAllValueNodeXpathsRecurse(rootElement, xpaths);
			return xpaths.getFixedArray();
		}

		private void getAllValueNodeXpathsRecurse(Node curNode, CArrayList<string> xpaths) {
			// Asks for attributes without loading enumerations, because only the xpaths are needed
			// here. This keeps the walk of the full tree cheaper.
			IList<Node> attributes = curNode.getAttributes(false);
			if (attributes != null) {
				for (int i=0; i<attributes.Count; i++) {
					xpaths.Add(attributes[i].xpath);
				}
			}
			IList<Node> children = curNode.getChildren();
			if (children != null) {
				for (int i=0; i<children.Count; i++) {
					getAllValueNodeXpathsRecurse(children[i], xpaths);
				}
			}
		}

		public Node[] getAllValueNodes(bool loadEnumerations) {
			CArrayList<Node> nodes = new CArrayList<Node>();
			getAllValueNodeXpathsRecurse(rootElement, nodes, loadEnumerations);
			return nodes.getFixedArray();
		}

		private void getAllValueNodeXpathsRecurse(Node curNode, CArrayList<Node> nodes, bool loadEnumerations) {
			IList<Node> attributes = curNode.getAttributes(loadEnumerations);
			if (attributes != null) {
				for (int i=0; i<attributes.Count; i++) {
					nodes.Add(attributes[i]);
				}
			}
			IList<Node> children = curNode.getChildren();
			if (children != null) {
				for (int i=0; i<children.Count; i++) {
					getAllValueNodeXpathsRecurse(children[i], nodes, loadEnumerations);
				}
			}
		}

		public void createXpathCsvFile(string path) {
			StreamWriter csvFile = null;
			try {
				csvFile = new StreamWriter(path);
				// The first header cell is built from the schema file name, with the dots removed
				// and the text lowercased. Example: "Foo.Bar.xsd" gives "foobarxsd Repeatable".
				csvFile.Write("\"" + Path.GetFileName(filePath).Replace(".","").ToLower() + " Repeatable\",");
				csvFile.Write("\"Schema Path\",");
				csvFile.Write("\"Schema DataType\",");
				csvFile.Write("\"PossibleValues\",");
				csvFile.Write("\"Description\",");
				csvFile.Write("\"CSVLineTerminator\"");
				csvFile.WriteLine();
				createXpathCsvFileRecurse(csvFile, rootElement);

			} catch (Exception) {
				// Rethrows unchanged. The finally block still closes the partly written file on
				// failure.
				throw;

			} finally {
				if (csvFile != null) {
					csvFile.Close();
				}
				csvFile = null;
			}
		}

		private void createXpathCsvFileRecurse(StreamWriter csvFile, Node currentNode) {
			// There's that one annoying instance where the schema is as nested as the example...don't export this path...
			if (currentNode.xpath.ToString().EndsWith("/RepresentativeEntities/RepresentativeEntity/RepresentativeEntities/RepresentativeEntity/RepresentativeEntities/RepresentativeEntity/RepresentativeEntities")) {
				return;
			}

			// The Node corresponding to the current XPath
			// Note that the Excel's Repeatable column truly only refers to Element names.
			csvFile.Write("\"" + (currentNode.repeatable ? "yes" : "") + "\",");               //Excel's Repeatable column
			csvFile.Write("\"" + currentNode.xpath + "\",");						//Schema Path
			csvFile.Write("\"\",");													//Schema DataType
			csvFile.Write("\"\",");													//PossibleValues
			csvFile.Write("\"Element\",");											//Description
			// Every row ends with a "!" cell, so a consumer can detect where a row ends even when
			// the values contain line breaks or quotes.
			csvFile.Write("\"!\"");													//CSVLineTerminator
			csvFile.WriteLine();

			IList<Node> attributes = currentNode.getAttributes(true);

			// Nodes corresponding to all of the attributes.
			for (int attrIndex=0; attributes != null && attrIndex<attributes.Count; attrIndex++) {
				csvFile.Write("\"\",");													//Excel's Repeatable column
				csvFile.Write("\"" + attributes[attrIndex].xpath + "\",");              //Schema Path
				csvFile.Write("\"" + attributes[attrIndex].type + "\",");				//Schema DataType
				
				//PossibleValues
				int i = 0;
				string possVals = "";
				// Produces "value = description;" for non-literal enumerations and "value;" for
				// literal ones, with a space between entries. Values are written inside quotes
				// without escaping, so any embedded quote breaks the CSV cell.
				for (; attributes[attrIndex].enumerations != null && i<attributes[attrIndex].enumerations.Count; i++) {
					possVals = possVals +
						(i>0 ? " " : "") +
						attributes[attrIndex].enumerations[i].value +
						(!attributes[attrIndex].enumerations[i].literal ?
							" = " + attributes[attrIndex].enumerations[i].description : "") +
						";";
				}
				csvFile.Write("\"" + possVals + "\",");
				
				csvFile.Write("\"\",");												    //Description
				csvFile.Write("\"!\"");                                                 //CSVLineTerminator
				csvFile.WriteLine();
			}

			IList<Node> children = currentNode.getChildren();
			for (int childIndex=0; children != null && childIndex<children.Count; childIndex++) {
				createXpathCsvFileRecurse(csvFile, children[childIndex]);
			}
		}

		public XmlValidationMessage[] validateXml(string path) {
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.ValidationType = ValidationType.Schema;
			settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
			settings.ValidationEventHandler += new ValidationEventHandler(this.validateXml_ValidationEventHandler);
			settings.Schemas.Add(loadSchema(mPath));

			using (Stream xmlStream = File.OpenRead(path)) {
				XmlReader reader = XmlReader.Create(xmlStream, settings);
				// The tracking state is rebuilt for every call, so results from an earlier
				// validation never leak into the next one. The same instance should not validate
				// two files at the same time.
				mXPath = new CArrayList<string>();
				mValidationErrors = new CArrayList<XmlValidationMessage>();
				mValidationErrorsUpdateIndices = new CArrayList<int>();
				while (reader.Read()) {
					if (reader.NodeType == XmlNodeType.Element) {
						trackXpath(reader);
						for (int errorIndex=0; errorIndex<mValidationErrorsUpdateIndices.Count; errorIndex++) {
							// Errors raised while reading an element start are stamped with the
							// path from before that element. Their paths are rewritten here once
							// the element has been tracked, so each such error carries the path of
							// the failing element.
							mValidationErrors[mValidationErrorsUpdateIndices[errorIndex]].updateXpath("/" + (mXPath.Count > 0 ? string.Join("/", mXPath.getFixedArray()) : ""));
						}
					}
					// An element leaves the path at its end tag, or at once when it is empty, so an
					// error raised at its parent's end tag (a missing required child) carries the
					// parent's path.
					if (reader.NodeType == XmlNodeType.EndElement || reader.IsEmptyElement) {
						mXPath.RemoveAt(mXPath.Count-1);
					}
					// The pending list is emptied after every node read: errors raised on text or
					// an end tag carry their element's path and must not move to the next.
					mValidationErrorsUpdateIndices.Clear();
				}
				return mValidationErrors.getFixedArray();
			}
		}

		private void trackXpath(XmlReader reader) {
			// Pops entries deeper than the reader's current depth, so a sibling or a shallower
			// element replaces its level instead of stacking on top of it. Example: with the stack
			// A/B/C and a new element at depth 1, C is removed and B is then overwritten.
			while (mXPath.Count-1 > reader.Depth) {
				mXPath.RemoveAt(mXPath.Count-1);
			}

			string xpathElem = (reader.NodeType == XmlNodeType.Attribute ? "@" : "") + reader.LocalName;

			// The stack holds exactly one name per depth level. A deeper element appends a name,
			// and an element at an existing depth overwrites that slot.
			if (reader.Depth >= mXPath.Count) {
				mXPath.Add(xpathElem);
			} else {
				mXPath[reader.Depth] = xpathElem;
			}
		}

		private void validateXml_ValidationEventHandler(object sender, ValidationEventArgs e) {
			string attributeName = null;
			XmlReader reader = (XmlReader)sender;
			if (reader.NodeType == XmlNodeType.Attribute) {
				attributeName = reader.Name;
			}
			string pathToElementOrAttribute = "/" + (mXPath.Count > 0 ? string.Join("/", mXPath.getFixedArray()) : "");
			mValidationErrors.Add(new XmlValidationMessage(sender, e, pathToElementOrAttribute, attributeName));
			// Records the position of this error so an element start read with it can correct its path.
			// Warnings and errors reported after the last element are never corrected and keep the
			// path captured here.
			mValidationErrorsUpdateIndices.Add(mValidationErrors.Count-1);
		}

		private XmlSchema loadSchema(string filePath) {
			Stream fileStream = null;
			XmlSchema schema = null;
			try {
				if (Path.IsPathRooted(filePath)) {
					fileStream = File.OpenRead(filePath);
				} else {
					// A rooted path is read from disk. Any other path is looked up among the
					// embedded resources by its file name without the extension.
					fileStream = SchemaInterface.Properties.Resources.ResourceManager.GetStream(Path.GetFileNameWithoutExtension(filePath));
				}
				// Schema compile warnings and errors go to a handler that ignores them. Without a
				// handler, XmlSchema.Read would throw on errors.
				schema = XmlSchema.Read(fileStream, new ValidationEventHandler(collection_ValidationEventHandler));
				for (int i=0; i<schema.Includes.Count; i++) {
					XmlSchemaExternal external = (XmlSchemaExternal)schema.Includes[i];
					string subSchemaPath = external.SchemaLocation;
					if (!Path.IsPathRooted(subSchemaPath)) {
						// Included schemas are resolved relative to the directory of the parent
						// schema, and each one is loaded recursively before the parent is
						// returned. For an embedded parent, this relative directory is usually
						// empty.
						subSchemaPath = Path.Combine(Path.GetDirectoryName(filePath) ?? "", subSchemaPath);
					}
					external.Schema = loadSchema(subSchemaPath);
				}

			} catch (Exception) {
				throw;

			} finally {
				if (fileStream != null) {
					fileStream.Close();
				}
				fileStream = null;
			}
			return schema;
		}

		private void collection_ValidationEventHandler(object sender, ValidationEventArgs e) {
		}
	}
}
