/*
 * Wraps an XML requirements outline and answers questions about it. It finds rule elements
 * (Condition, ConditionInverse, Iterator, Data) by name, checks SaveScope and RestoreScope names,
 * reads and writes display names, and manages "override" flags on virtual nodes. Virtual nodes are
 * the elements named in a shared static list, and IsInherited, ChangeOverride and
 * GetAncestorVirtualNode walk up the tree to the nearest one. ChangeOverride acts only when
 * ParentOverrideObject reports Override; it raises ConfirmNodeOverrideChange so handlers can
 * cancel or take over, then sets the attribute and raises NodeOverrideChanged. CompareTo matches
 * the virtual nodes of two outlines, and UpdateVirtuals replaces virtual nodes with imported
 * copies taken from an analysis result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Requirements.Repository.Merge;
using Requirements.Precedence;

#pragma warning disable 67

namespace Requirements
{
	public class Outline : XmlDocumentContainer
	{
		/// <summary>
		/// Element names that count as virtual nodes. The list is shared by every instance and
		/// filled once by the static constructor. VirtualNodes hands out this same list, so any
		/// change to it alters what IsVirtual reports everywhere.
		/// </summary>
		private static readonly List<string> mVirtualNodes;
		static Outline()
		{
			mVirtualNodes = new List<string>();
			mVirtualNodes.Add("Section");
			mVirtualNodes.Add("SignatureSection");
			mVirtualNodes.Add("Prolog");
			mVirtualNodes.Add("Epilog");
			mVirtualNodes.Add("Body");
			mVirtualNodes.Add("Instances");
		}

		public Outline()
			:base()
		{
			InheritedComponentsUpdateOperationInProgress = false;
		}

		public IOverrideObject ParentOverrideObject { get; set; }

        /// <summary>
        /// Gates ChangeOverride and IsInherited. With no parent override object, or one whose
        /// Override is false, both return false without looking at the node.
        /// </summary>
        public bool OverrideRequired
        {
            get { return ParentOverrideObject != null && ParentOverrideObject.Override; }
        }

        public static List<string> VirtualNodes
        {
            get { return mVirtualNodes; }
        }

        /// <summary>
        /// The XPath selects element children of the document element only, so a root holding just
        /// text or comments still counts as empty.
        /// </summary>
        public bool IsEmpty()
        {
            return Document.SelectNodes("/*/*").Count == 0;
        }

        public bool IsRuleUsed(DataGridRule rule)
        {
            return IsRuleUsed(rule.Name);
        }

        /// <summary>
        /// Passes returnOnFirstFind as true, so the search stops after the first rule kind that has
        /// a match instead of collecting every use.
        /// </summary>
        public bool IsRuleUsed(string ruleName)
        {
            List<XmlNode> nodes = GetRuleNodes(Document, ruleName, true);
            return nodes != null && nodes.Count > 0;
        }

        /// <summary>
        /// Returns every ContentReference element at any depth below the root, in document order.
        /// The list is empty when there is no document or no root element.
        /// </summary>
        public List<XmlElement> GetContentReferences()
        {
            List<XmlElement> contentReferences = new List<XmlElement>();

            if (Document == null || Document.DocumentElement == null)
            {
                return contentReferences;
            }

            XmlNodeList nodeList = Document.DocumentElement.GetElementsByTagName("ContentReference");

            foreach (XmlNode node in nodeList)
            {
                contentReferences.Add((XmlElement)node);
            }

            return contentReferences;
        }

        public List<XmlNode> GetRuleNodes(string ruleName)
        {
            return GetRuleNodes(Document, ruleName, false);
        }

        public static List<XmlNode> GetRuleNodes(XmlNode contextNode)
        {
            return GetRuleNodes(contextNode, null, false);
        }

        /// <summary>
        /// Searches descendants of contextNode, not contextNode itself, in four passes: Condition,
        /// ConditionInverse, Iterator, then Data. The result is therefore grouped by kind rather
        /// than in document order. A null ruleName returns every element of each kind. With
        /// returnOnFirstFind, the method returns after the first kind that yields any node, and
        /// that kind may contribute several nodes.
        /// </summary>
        public static List<XmlNode> GetRuleNodes(XmlNode contextNode, string ruleName, bool returnOnFirstFind)
        {
            List<XmlNode> ruleNodes = new List<XmlNode>();

            if (contextNode == null)
            {
                return ruleNodes;
            }

            XmlNodeList nodeList;

            // Gather up "Condition" rules.
            nodeList = contextNode.SelectNodes(@"descendant::Condition" + (ruleName == null ? "" : @"[@entityName = " + ToXPathLiteral(ruleName) + @"]"));
            ruleNodes.AddRange(nodeList.Cast<XmlNode>());

            if (returnOnFirstFind && ruleNodes.Count > 0) {
                return ruleNodes;
            }

            // Gather up "ConditionInverse" rules.
            nodeList = contextNode.SelectNodes(@"descendant::ConditionInverse" + (ruleName == null ? "" : @"[@entityName = " + ToXPathLiteral(ruleName) + @"]"));
            ruleNodes.AddRange(nodeList.Cast<XmlNode>());

            if (returnOnFirstFind && ruleNodes.Count > 0)
            {
                return ruleNodes;
            }

            // Gather up "Iterator" rules.
            nodeList = contextNode.SelectNodes(@"descendant::Iterator" + (ruleName == null ? "" : @"[@entityName = " + ToXPathLiteral(ruleName) + @"]"));
            ruleNodes.AddRange(nodeList.Cast<XmlNode>());

            if (returnOnFirstFind && ruleNodes.Count > 0)
            {
                return ruleNodes;
            }

            // Gather up "Instance Data" rules.
            nodeList = contextNode.SelectNodes(@"descendant::Data" + (ruleName == null ? "" : @"[normalize-space(text()) = " + ToXPathLiteral(ruleName.Trim()) + @"]"));
            // The Data query compares the node's text with normalize-space, which also collapses
            // inner whitespace, against a name that is only trimmed. Text " a  b " becomes "a b",
            // so it matches the name "a b " but not "a  b".
            ruleNodes.AddRange(nodeList.Cast<XmlNode>());

            return ruleNodes;
        }

        /// <summary>
        /// XPath 1.0 string literals have no escape character. A value without an apostrophe is
        /// wrapped in single quotes, and one without a double quote is wrapped in double quotes. A
        /// value holding both is split on its apostrophes into a concat call: a'b"c becomes
        /// concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }

            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }

            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        public Dictionary<string, List<XmlNode>> GetRulesDictionary(bool includeReferencedRules)
        {
            return GetRulesDictionary(Document.DocumentElement, includeReferencedRules);
        }

        /// <summary>
        /// Builds a map from rule name to every element using that name, starting at contextNode
        /// and including it.
        /// </summary>
        public static Dictionary<string, List<XmlNode>> GetRulesDictionary(XmlNode contextNode, bool includeReferencedRules)
        {
            Dictionary<string, List<XmlNode>> dict = new Dictionary<string, List<XmlNode>>();

            GetRulesDictionary(dict, contextNode, includeReferencedRules);

            return dict;
        }

        /// <summary>
        /// Walks the tree depth first in document order, so each list holds its nodes in document
        /// order. The three attribute-based kinds are keyed by entityName and are skipped when that
        /// attribute is missing, though their children are still walked. Data is keyed by its
        /// trimmed text, without collapsing inner whitespace. When includeReferencedRules is false,
        /// an entire ContentReference subtree is left out.
        /// </summary>
        private static void GetRulesDictionary(Dictionary<string, List<XmlNode>> dict, XmlNode currentNode, bool includeReferencedRules)
        {
            if (currentNode == null)
            {
                return;
            }

            if (currentNode.NodeType != XmlNodeType.Element)
            {
                return;
            }

            string name = currentNode.Name;

            if (!includeReferencedRules && name == "ContentReference")
            {
                return;
            }

            string ruleName = null;

            if (name == "Condition" || name == "ConditionInverse" || name == "Iterator")
            {
                if (currentNode.Attributes != null)
                {
                    XmlAttribute attribute;

                    if ((attribute = currentNode.Attributes["entityName"]) != null)
                    {
                        ruleName = attribute.Value;
                    }
                }
            }
            else if (name == "Data")
            {
                // InnerText joins the text of all descendants, so markup nested inside a Data
                // element becomes part of the key.
                ruleName = currentNode.InnerText.Trim();
            }

            if (ruleName != null)
            {
                List<XmlNode> dictList;

                if (!dict.TryGetValue(ruleName, out dictList))
                {
                    dictList = new List<XmlNode>();
                    dictList.Add(currentNode);
                    dict.Add(ruleName, dictList);
                }
                else
                {
                    dictList.Add(currentNode);
                }
            }

            foreach (XmlNode childNode in currentNode.ChildNodes)
            {
                GetRulesDictionary(dict, childNode, includeReferencedRules);
            }
        }

        /// <summary>
        /// Both outlines are indexed with XmlCompare.MapVirtualNodes. Each virtual node of this
        /// outline is then looked up in outlineB: Instances, Prolog, Body and Epilog by element
        /// name, sections by their ID attribute. Nodes missing from outlineB are reported as
        /// deleted. Nodes present in both are reported only when
        /// PrecedenceAnalysis.DiffOverrideNodes finds a difference. Nodes that exist only in
        /// outlineB produce no item.
        /// </summary>
        public IList<DiffItem> CompareTo(Outline outlineB)
        {
            Dictionary<string, XmlNode> nodesA = new Dictionary<string, XmlNode>();
            XmlCompare.MapVirtualNodes(Document.DocumentElement, nodesA);

            Dictionary<string, XmlNode> nodesB = new Dictionary<string, XmlNode>();
            XmlCompare.MapVirtualNodes(outlineB.Document.DocumentElement, nodesB);

            IList<DiffItem> diff = new List<DiffItem>();

            // The values are copied to an array before the loop, so the comparison runs over a
            // fixed snapshot of this outline's nodes.
            XmlNode[] nodesAValues = nodesA.Values.ToArray();

            foreach (XmlNode nodeA in nodesAValues)
            {
                XmlNode nodeB = null;

                DiffType type;
                string localName = string.Empty;
                string id = string.Empty;
                string name = string.Empty;
                string overrideValue = "false";

                localName = nodeA.LocalName;

                if (localName == "Instances")
                {
                    type = DiffType.Instances;
                }
                else if (localName == "Prolog")
                {
                    type = DiffType.Prolog;
                }
                else if (localName == "Body")
                {
                    type = DiffType.Body;
                }
                else if (localName == "Epilog")
                {
                    type = DiffType.Epilog;
                }
                else if (localName == "Section" || localName == "SignatureSection")
                {
                    // Sections carry a name and ID into the DiffItem, and localName is replaced by
                    // the ID so that the lookup in nodesB uses the ID.
                    type = DiffType.Section;
                    name = ((XmlElement)nodeA).GetAttribute("entityName");
                    id = ((XmlElement)nodeA).GetAttribute("ID");
                    localName = id;
                }
                else
                {
                    // Any virtual element name not handled above stops the whole comparison with
                    // an exception.
                    throw new Exception("Couldn't determine the type of difference.");
                }

                nodeB = null;

                DiffItem diffItem = new DiffItem(type, id);
                diffItem.Name = name;

                nodesB.TryGetValue(localName, out nodeB);

                if (nodeB == null)
                {
                    diffItem.Deleted = true;

                    XmlNode closestAncestorWithOverride = null;

                    XmlNode n = nodeA.ParentNode;

                    // For a deleted node, the nearest virtual ancestor in this outline is looked
                    // up in outlineB by name, so its override flag can be reported. When no such
                    // ancestor exists before the document root, no override is reported.
                    while (n != null && !IsVirtual(n))
                    {
                        n = n.ParentNode;
                    }

                    if (n != null)
                    {
                        nodesB.TryGetValue(n.LocalName, out closestAncestorWithOverride);
                    }

                    if (closestAncestorWithOverride != null)
                    {
                        // Only the exact lowercase text "true" sets Override here, unlike
                        // IsOverride, which ignores case.
                        XmlNode overrideNode = closestAncestorWithOverride.Attributes.GetNamedItem("override");

                        if (overrideNode != null)
                        {
                            overrideValue = overrideNode.InnerText;

                            if (overrideValue == "true")
                            {
                                diffItem.Override = true;
                            }
                        }
                    }

                    diff.Add(diffItem);
                }
                else
                {
                    // For a node found in both outlines, the Override flag comes from outlineB's
                    // copy, not from this outline's.
                    XmlNode overrideNode = nodeB.Attributes.GetNamedItem("override");

                    if (overrideNode != null)
                    {
                        overrideValue = overrideNode.InnerText;

                        if (overrideValue == "true")
                        {
                            diffItem.Override = true;
                        }
                    }

                    // The item is added only when this check reports that the pair differs.
                    // Unchanged nodes leave no entry, even when their override flag is set.
                    if (PrecedenceAnalysis.DiffOverrideNodes(nodeA, nodeB, mVirtualNodes, true))
                    {
                        diff.Add(diffItem);
                    }
                }
            }

            return diff;
        }

        /// <summary>
        /// Checks direct children only; a ContentDependencies element deeper in the subtree does
        /// not count.
        /// </summary>
        public static bool HasContentDependancies(XmlNode node)
        {
            if (node.ChildNodes == null || node.ChildNodes.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].Name == "ContentDependencies")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks backward from startLocation: to the previous sibling, otherwise to the parent, and
        /// from an attribute to its owner element. It therefore visits the start node, all earlier
        /// siblings, and each ancestor with its earlier siblings, nearest first. It never enters
        /// the subtree of an earlier sibling. Given Root &gt; [SaveScope A, Group &gt; [SaveScope
        /// B], X], starting at X finds A but not B. SaveScope elements with invalid names are
        /// skipped.
        /// </summary>
        public static List<OutlineScope> GetDefinedScopes(XmlNode startLocation)
        {
            List<OutlineScope> scopes = new List<OutlineScope>();
            while (startLocation != null) {
                if(startLocation is XmlElement && startLocation.Name == "SaveScope") {
                    string scopeName = ((XmlElement)startLocation).GetAttribute("entityName");
                    if(IsScopeNameValid(scopeName)) {
                        scopes.Add(new OutlineScope(scopeName, startLocation));
                    }
                }

                if(startLocation is XmlAttribute) {
                    startLocation = ((XmlAttribute)startLocation).OwnerElement;
                } else {
                    if(startLocation.PreviousSibling != null) {
                        startLocation = startLocation.PreviousSibling;
                    } else {
                        startLocation = startLocation.ParentNode;
                    }
                }
            }
            return scopes;
        }

        /// <summary>
        /// Because GetDefinedScopes lists the nearest definitions first, the closest SaveScope with
        /// that exact, case-sensitive name wins. Returns null when none is visible.
        /// </summary>
        public static OutlineScope GetScopeDefinition(XmlNode startLocation, string scopeName)
        {
            foreach(OutlineScope os in GetDefinedScopes(startLocation)) {
                if(os.Name==scopeName) {
                    return os;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the whole document and collects every problem as an exception object instead of
        /// throwing, so one call reports all errors.
        /// </summary>
        public List<Exception> ValidateScopes() {
            List<Exception> errors = new List<Exception>();
            Dictionary<string, OutlineScope> inScope = new Dictionary<string, OutlineScope>();
            ValidateScopesRecurse(errors, inScope, Document.DocumentElement);
            return errors;
        }

        /// <summary>
        /// inScope holds the scopes visible at the current point. scopesDefinedHere records the
        /// ones added at this level so they can be removed when the element is finished. A scope is
        /// therefore visible to later siblings and their descendants, but not after its parent
        /// ends. A SaveScope's own name is added before its children are walked, so a RestoreScope
        /// nested inside it sees it.
        /// </summary>
        private void ValidateScopesRecurse(List<Exception> errors, Dictionary<string, OutlineScope> inScope, XmlElement element) {
            Dictionary<string, OutlineScope> scopesDefinedHere = new Dictionary<string, OutlineScope>();

            foreach (XmlNode node in element.ChildNodes) {
                XmlElement child = node as XmlElement;
                if(child != null) {

                    if(child.Name == "SaveScope") {
                        string scopeName = child.GetAttribute("entityName");
                        // Checks run in a fixed order, so each element gets at most one error:
                        // blank name, then invalid characters, then a duplicate. For a duplicate,
                        // the first definition stays in scope.
                        if(string.IsNullOrEmpty(scopeName)) {
                            errors.Add(new BlankScopeNameException(child));
                        } else if(!IsScopeNameValid(scopeName)) {
                            errors.Add(new InvalidScopeNameException(scopeName, child));
                        } else if(inScope.ContainsKey(scopeName)) {
                            OutlineScope alreadyDefinedScope = inScope[scopeName];
                            errors.Add(new DuplicateScopeDefinitionException(scopeName, alreadyDefinedScope.Node, child));
                        } else {
                            OutlineScope osNew = new OutlineScope(scopeName, child);
                            inScope.Add(scopeName, osNew);
                            scopesDefinedHere.Add(scopeName, osNew);
                        }
                    } else if (child.Name == "RestoreScope") {
                        string scopeName = child.GetAttribute("entityName");
                        if(string.IsNullOrEmpty(scopeName)) {
                            errors.Add(new BlankScopeNameException(child));
                        } else if(!IsScopeNameValid(scopeName)) {
                            errors.Add(new InvalidScopeNameException(scopeName, child));
                        } else if(!inScope.ContainsKey(scopeName)) {
                            errors.Add(new UndefinedOutlineScopeException(scopeName, child));
                        }
                    }

                    if(child.ChildNodes.Count > 0) {
                        ValidateScopesRecurse(errors, inScope, child);
                    }
                }
            }

            foreach (string scopeName in scopesDefinedHere.Keys) {
                inScope.Remove(scopeName);
            }
        }

        /// <summary>
        /// Accepts non-empty names made of Unicode letters, digits or underscores. "Scope_1"
        /// passes, while "my-scope" and "" fail.
        /// </summary>
        public static bool IsScopeNameValid(string name) {
            if(name==null) {
                return false;
            }
            if(name.Length==0) {
                return false;
            }
            foreach(char c in name) {
                if(!(Char.IsLetterOrDigit(c)||c=='_')) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Non-element nodes and elements that are neither Data nor rules give "". Data returns its
        /// untrimmed text, whereas GetRulesDictionary keys Data by trimmed text.
        /// </summary>
        public static string GetRuleName(XmlNode node)
        {
            if (node.NodeType != XmlNodeType.Element)
            {
                return "";
            }

            if (node.Name == "Data")
            {
                return node.InnerText;
            }

            if (!IsRule(node))
            {
                return "";
            }

            XmlAttribute n = node.Attributes["entityName"];

            if (n == null)
            {
                return "";
            }

            return n.Value;
        }

        /// <summary>
        /// Data stores the name as its text, and any other node stores it in entityName, creating
        /// that attribute when needed. The value is assigned only when it differs, so an unchanged
        /// name causes no write.
        /// </summary>
        public static void SetRuleName(XmlNode node, string name)
        {
            if (node.Name == "Data")
            {
                if (node.InnerText != name)
                {
                    node.InnerText = name;
                }
            }
            else
            {
                XmlAttribute n = node.Attributes["entityName"];
                if (n == null)
                {
                    // create attribute if it doesn't exist
                    n = node.Attributes.Append(node.OwnerDocument.CreateAttribute("entityName"));
                }
                if (n.Value != name)
                {
                    n.Value = name;
                }
            }
        }

        /// <summary>
        /// Data is not counted here, even though GetRuleNodes and GetRulesDictionary treat Data as
        /// a rule.
        /// </summary>
        public static bool IsRule(XmlNode node)
        {
            return node.Name == "Condition" || node.Name == "ConditionInverse" || node.Name == "Iterator";
        }

        /// <summary>
        /// Produces display text. A ContentReference with sourceDocumentID shows the ID, or
        /// "Document" when the ID is blank, followed by " - " and sourceDescription when present. A
        /// ContentReference without that attribute falls through to the entityName handling. When
        /// ElementIdManager gives a prefix, for example P, a name of "PID7" shows as "AutoID",
        /// "PSpeed" shows as "Speed" and "Speed" stays "Speed". With no prefix, a blank name
        /// becomes a placeholder.
        /// </summary>
        public static string GetElementDescription(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            if (!DynamicRequirementsDocument.CanHaveName(node))
            {
                return null;
            }

            string desc;
            XmlNode n;

            if (node.Name == "ContentReference")
            {
                // For ContentReferences we prepend the desc with "sourceDocumentID" abd
                // append "sourceDescription" attributes.

                desc = null;

                if ((n = node.Attributes["sourceDocumentID"]) != null)
                {
                    desc = n.Value;

                    if (desc == null || desc.Trim() == "")
                    {
                        desc = "Document";
                    }

                    if ((n = node.Attributes["sourceDescription"]) != null)
                    {
                        desc = desc + " - " + n.Value;
                    }

                    return desc;
                }
            }

            if (node.Name == "ContentDependencies")
            {
                // Shows the child count in parentheses, for example "(3)", and every child node is
                // counted, including text and comments.
                return "(" + node.ChildNodes.Count + ")";
            }

            if (node.Name == "UsedBy")
            {
                if ((n = node.Attributes["destinationDocumentID"]) != null)
                {
                    desc = n.Value;
                }
                else
                {
                    desc = "";
                }

                return desc;
            }

            n = node.Attributes["entityName"];
            // With a prefix and no entityName, desc stays "", and "" is returned rather than a
            // placeholder.
            desc = n != null ? n.Value : "";

            string prefix = ElementIdManager.GetNodePrefix(node);
            if (prefix == null)
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    return desc;
                }
                else if(node.Name=="RestoreScope" || node.Name=="SaveScope")
                {
                    return "ENTER SCOPE NAME HERE";
                }
                else
                {
                    return "ENTER NAME HERE";
                }
            }
            else
            {
                if(desc.StartsWith(prefix + "ID"))
                {
                    return "AutoID";
                }

                if (desc.StartsWith(prefix))
                {
                    return desc.Substring(prefix.Length);
                }
                else
                {
                    return desc;
                }
            }
        }

        /// <summary>
        /// Stores a display name in entityName. For rule elements, the node prefix is prepended
        /// unless the text already starts with it: with prefix P, "Speed" is stored as "PSpeed" and
        /// "PSpeed" is left as is. A null node is ignored and a null description throws.
        /// ContentReference, ContentDependencies, UsedBy and nodes refused by CanHaveName throw
        /// NotSupportedException.
        /// </summary>
        public void SetElementDescription(XmlNode node, string description)
        {
            if (node == null)
            {
                return;
            }

            if (description == null)
            {
                throw new ArgumentException("Must provide a description.", "description");
            }

            if (!DynamicRequirementsDocument.CanHaveName(node))
            {
                throw new NotSupportedException();
            }

            if (node.Name == "ContentReference")
            {
                throw new NotSupportedException();
            }

            if (node.Name == "ContentDependencies")
            {
                throw new NotSupportedException();
            }

            if (node.Name == "UsedBy")
            {
                throw new NotSupportedException();
            }

            if (IsRule(node))
            {
                // prepend the node prefix if the user didn't already
                string prefix = ElementIdManager.GetNodePrefix(node);

                if (prefix == null)
                {
                    throw new Exception("Couldn't find prefix for this node.");
                }

                if (!description.StartsWith(prefix))
                {
                    description = prefix + description;
                }
            }

            XmlNode n = node.Attributes["entityName"];

            if (n == null)
            {
                // create the attribute if it doesn't exist.
                n = node.Attributes.Append(node.OwnerDocument.CreateAttribute("entityName"));
            }

            n.Value = description;
        }

        /// <summary>
        /// With startWithSelf, a virtual node is flagged itself; otherwise the nearest virtual
        /// ancestor is flagged. The result is ChangeOverride's success flag.
        /// </summary>
        public bool AddOverride(XmlNode node, bool startWithSelf, bool force)
        {
            return ChangeOverride(node, true, startWithSelf, force);
        }

        /// <summary>
        /// Occurs when RemoveOverride is called.
        /// </summary>
        public event EventHandler RemoveOverrideStarted;

        /// <summary>
        /// Occurs when RemoveOverride completes.
        /// </summary>
        public event EventHandler RemoveOverrideEnded;

        /// <summary>
        /// Set for the length of UpdateInheritedComponents and reset in a finally block, so it is
        /// false again even if the update throws.
        /// </summary>
        public bool InheritedComponentsUpdateOperationInProgress { get; private set; }

        /// <summary>
        /// Always targets the node itself when it is virtual. RemoveOverrideEnded is raised in a
        /// finally block, so it follows RemoveOverrideStarted even when ChangeOverride exits early
        /// or throws.
        /// </summary>
        public void RemoveOverride(XmlNode node, bool force)
        {
            try
            {
                NotifyRemoveOverrideStart();
                ChangeOverride(node, false, true, force);
            }
            finally
            {
                NotifyRemoveOverrideEnded();
            }
        }

        /// <summary>
        /// Use this method to trigger the event so that other components can do whatever it is they 
        /// need to do before RemoveOverride is called.
        /// </summary>
        public void NotifyRemoveOverrideStart() 
        {
            if (RemoveOverrideStarted != null)
            {
                RemoveOverrideStarted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Use this method to trigger the event so that other components can do whatever it is they 
        /// need to do after RemoveOverride is finished.
        /// </summary>
        public void NotifyRemoveOverrideEnded()
        {
            if (RemoveOverrideEnded != null)
            {
                RemoveOverrideEnded(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs when AddOverride or RemoveOverride is called and an applicable node is
        /// about to change its inherited attribute.
        /// </summary>
        public event EventHandler<ConfirmNodeOverrideChangeArgs> ConfirmNodeOverrideChange;

        /// <summary>
        /// Occurs after AddOverride or RemoveOverride has updated a node's inherited attribute.
        /// </summary>
        public event EventHandler<OutlineEventArgs> NodeOverrideChanged;

        public class OutlineEventArgs : EventArgs
        {
            private readonly XmlNode mNode;

            public OutlineEventArgs(XmlNode n)
            {
                mNode = n;
            }

            public XmlNode Node
            {
                get { return mNode; }
            }
        }

        /// <summary>
        /// ChangeOverride reads both flags after the confirm event. Cancel makes it return false
        /// with no change. Handled means a handler applied the change, so the attribute is not set
        /// and NodeOverrideChanged is not raised.
        /// </summary>
        public class ActionEventArgs : OutlineEventArgs
        {
            public ActionEventArgs(XmlNode n)
                : base(n)
            {
            }

            public bool Handled { get; set; }
            public bool Cancel { get; set; }
        }

        public class ConfirmNodeOverrideChangeArgs : ActionEventArgs
        {
            private readonly bool mForce;
            private readonly bool mNewValue;

            /// <summary>
            /// cancel sets the starting value of Cancel, and ChangeOverride always passes false.
            /// </summary>
            public ConfirmNodeOverrideChangeArgs(XmlNode n, bool value, bool cancel, bool force)
                : base(n)
            {
                mNewValue = value;
                mForce = force;
                Cancel = cancel;
            }

            public bool NewValue
            {
                get { return mNewValue; }
            }

            public bool Force
            {
                get { return mForce; }
            }
        }

        /// <summary>
        /// Returns false when node is null, when no override is required, when no virtual target
        /// exists, or when a handler cancels. Otherwise it returns true, including when a handler
        /// marked the change as handled. For an attribute of a Condition placed directly in Body,
        /// the target is Body.
        /// </summary>
        private bool ChangeOverride(XmlNode node, bool on, bool startWithSelf, bool force)
        {
            if (node == null)
            {
                return false;
            }

            if (!OverrideRequired)
            {
                return false;
            }

            XmlNode virtualNode;

            // Without startWithSelf, even a virtual node passes the change up to its virtual
            // ancestor.
            if (startWithSelf && IsVirtual(node))
            {
                virtualNode = node;
            }
            else
            {
                virtualNode = GetAncestorVirtualNode(node);

                if(virtualNode == null) {
                    return false;
                }
            }

            ConfirmNodeOverrideChangeArgs args = new ConfirmNodeOverrideChangeArgs(virtualNode, on, false, force);

            OnConfirmNodeOverrideChange(args);

            if (args.Cancel)
            {
                return false;
            }

            if (!args.Handled)
            {
                SetNodeOverride(virtualNode, on);

                OnNodeOverrideChanged(new OutlineEventArgs(virtualNode));
            }

            return true;
        }

        /// <summary>
        /// Turning the flag on appends a new override="true" attribute.
        /// XmlAttributeCollection.Append removes an existing attribute with the same name, so only
        /// one remains. Turning it off removes the attribute, which does nothing when it is absent.
        /// </summary>
        private static void SetNodeOverride(XmlNode node, bool on)
        {
            if (on)
            {
                node.Attributes.Append(node.OwnerDocument.CreateAttribute("override")).Value = "true";
            }
            else
            {
                node.Attributes.RemoveNamedItem("override");
            }
        }

        /// <summary>
        /// Handlers run in subscription order and share one args object, so each handler sees the
        /// Cancel and Handled values set by earlier ones.
        /// </summary>
        public virtual void OnConfirmNodeOverrideChange(ConfirmNodeOverrideChangeArgs args)
        {
            if (ConfirmNodeOverrideChange != null)
            {
                ConfirmNodeOverrideChange(this, args);
            }
        }

        public virtual void OnNodeOverrideChanged(OutlineEventArgs args)
        {
            if (NodeOverrideChanged != null)
            {
                NodeOverrideChanged(this, args);
            }
        }

		/// <summary>
		/// Starts from the parent, or from the owner element for an attribute, so it never returns
		/// the node passed in. It climbs until it meets a virtual element. Above the root it
		/// reaches the XmlDocument, whose parent is null, so it returns null.
		/// </summary>
		public XmlNode GetAncestorVirtualNode(XmlNode node)
		{
			if (node == null)
			{
				return null;
			}

            if (node.NodeType == XmlNodeType.Attribute)
            {
                node = ((XmlAttribute)node).OwnerElement;
            }
            else
            {
                node = node.ParentNode;
            }

			if (node == null)
			{
				return null;
			}

			if (IsVirtual(node))
			{
				return node;
			}

            if (node.Name == "Instances")
            {
                return null;
            }

			return GetAncestorVirtualNode(node);
		}

        /// <summary>
        /// A node is inherited when its nearest virtual ancestor-or-self lacks an override flag. A
        /// Condition inside Body is inherited until Body gets override="true". The answer is false
        /// whenever no override is required, for ContentReference, ContentDependencies and UsedBy,
        /// and for anything inside a ContentReference. A node with no virtual ancestor climbs to
        /// the document and then to null, which gives false.
        /// </summary>
        public bool IsInherited(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            if (!OverrideRequired)
            {
                return false;
            }

            if (node.Name == "ContentReference")
            {
                return false;
            }

            if (node.Name == "ContentDependencies")
            {
                return false;
            }

            if (node.Name == "UsedBy")
            {
                return false;
            }

            if (node.SelectSingleNode("ancestor-or-self::ContentReference") != null)
            {
                return false;
            }

            if (IsVirtual(node))
            {
                if (IsOverride(node))
                {
                    return false;
                }

                return true;
            }

            if (node.NodeType == XmlNodeType.Attribute)
            {
                return IsInherited(((XmlAttribute)node).OwnerElement);
            }
            return IsInherited(node.ParentNode);
        }

        public static bool IsVirtual(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            return VirtualNodes.Contains(node.Name);
        }

        /// <summary>
        /// Stops at the nearest virtual ancestor-or-self and reports only its flag; higher virtual
        /// nodes are not consulted. Unlike IsInherited, it ignores OverrideRequired and climbs by
        /// ParentNode alone.
        /// </summary>
        public static bool IsAncestorOrSelfOverride(XmlNode node)
        {
            if (IsVirtual(node))
            {
                return IsOverride(node);
            }

            if (node.ParentNode == null)
            {
                return false;
            }

            return IsAncestorOrSelfOverride(node.ParentNode);
        }

        /// <summary>
        /// Only virtual nodes can be overrides, and the value "true" is matched without regard to
        /// case, so "TRUE" counts.
        /// </summary>
        public static bool IsOverride(XmlNode node)
        {
            if (!IsVirtual(node))
            {
                return false;
            }

            XmlAttribute attribute = (XmlAttribute)node.Attributes["override"];

            return node.Attributes["override"] != null &&
                String.Equals(attribute.Value, "true", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Walks the whole document with mustCopy set, so every virtual node that has a status in
        /// the analysis is replaced by a fresh imported copy.
        /// </summary>
        internal void UpdateInheritedComponents(AnalysisCompleteArgs analysis)
        {
            try
            {
                InheritedComponentsUpdateOperationInProgress = true;

                UpdateVirtuals(Document, analysis, true);
            }
            finally
            {
                InheritedComponentsUpdateOperationInProgress = false;
            }
        }

        /// <summary>
        /// Returns the imported node (same thing as what will replace the given node inside the active document).
        /// </summary>
        /// <param name="obj">The node to revert to inherited.</param>
        /// <param name="analysis">The analysis to get inherited content components from.</param>
        /// <param name="modifyXmlDocument">Whether or not we want to also update the active outline with the returned node.</param>
        public static XmlNode RevertToInherited(ObjectStatusNode obj, AnalysisCompleteArgs analysis, bool modifyXmlDocument)
        {
            // ImportNode with deep true copies the inherited subtree into the current document.
            // The copy's override flag is removed before it is optionally swapped in for the
            // current node. Its virtual descendants are then refreshed the same way.
            XmlNode replacementNode = obj.CurrentNode.OwnerDocument.ImportNode(obj.InheritedNode, true);
            SetNodeOverride(replacementNode, false);
            if(modifyXmlDocument) {
                obj.CurrentNode.ParentNode.ReplaceChild(replacementNode, obj.CurrentNode);
            } 

            UpdateVirtuals(replacementNode, analysis, true);

            return replacementNode;
        }

        /// <summary>
        /// Visits element children, leaving out ContentReference subtrees. A virtual child with a
        /// status in the analysis is replaced when mustCopy is set or its status is inherited.
        /// Inherited statuses take the inherited content without an override flag, and other
        /// statuses take a fresh copy of the current node. After any replacement, its whole subtree
        /// is processed with mustCopy set.
        /// </summary>
        private static void UpdateVirtuals(XmlNode currentNode, AnalysisCompleteArgs analysis, bool mustCopy)
        {
            for (int i = 0; i < currentNode.ChildNodes.Count; i++)
            {
                XmlNode node = currentNode.ChildNodes[i];

                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                if (node.Name == "ContentReference")
                {
                    continue;
                }

                bool copyChildren = mustCopy;

                XmlDocument ownerDocument = currentNode.OwnerDocument;
                if(ownerDocument == null) {
                    // The XmlDocument itself has no OwnerDocument, so when the walk starts at the
                    // document, it serves as its own importer.
                    ownerDocument = (XmlDocument)currentNode; 
                }

                if (IsVirtual(node))
                {
                    ObjectStatusNode obj = analysis.FindStatus(node);

                    if (obj != null)
                    {
                        if (mustCopy || (obj.Status == PrecedenceObjectStatus.InheritedUpToDate || obj.Status == PrecedenceObjectStatus.InheritedOutOfDate))
                        {
                            XmlNode newNode;

                            if (obj.Status == PrecedenceObjectStatus.InheritedUpToDate || obj.Status == PrecedenceObjectStatus.InheritedOutOfDate)
                            {
                                newNode = ownerDocument.ImportNode(obj.InheritedNode, true);
                                SetNodeOverride(newNode, false);
                            }
                            else
                            {
                                newNode = node.OwnerDocument.ImportNode(obj.CurrentNode, true);
                            }

                            // ReplaceChild keeps the same index and child count, so the
                            // index-based loop stays aligned after the swap.
                            currentNode.ReplaceChild(newNode, node);

                            // "node" must now point to the new node
                            node = newNode;

                            copyChildren = true;
                        }
                    }
                }

                UpdateVirtuals(node, analysis, copyChildren);
            }
        }
    }
}
