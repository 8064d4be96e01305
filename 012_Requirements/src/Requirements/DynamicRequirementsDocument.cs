#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Xsl;
using Requirements.Parsing;
using Requirements.Parsing.Analysis;
using Requirements.Precedence;
using Requirements.Repository;
using Requirements.Repository.Merge;
using ResourcesLib;
using System.Xml.XPath;

#endregion

namespace Requirements
{
	/// <summary>
	/// Template document whose body is an XML outline; rules are kept in Rules and also indexed by
	/// name in mRuleNameMap, which the collection and rename handlers keep in step.
	/// </summary>
	public class DynamicRequirementsDocument : RequirementsDocument
	{
		#region Accesors

		public ElementIdManager ElementIdManager { get; private set; }

		private readonly DeepObservableCollection<ProfileInstance>	mProfileInstances			= new DeepObservableCollection<ProfileInstance>();

		/// <summary>
		/// Name index over Rules. Only the first rule added under a name is indexed; a later
		/// duplicate is reachable only through base.GetRule.
		/// </summary>
		private readonly Dictionary<string, DataGridRule> mRuleNameMap = new Dictionary<string, DataGridRule>();

		public DeepObservableCollection<ProfileInstance> ProfileInstances { get { return mProfileInstances; } }
		private Outline mOutline;

		protected EventHandler<RuleNameChangedArgs>	mRuleNameChangedHandler;

		private List<TokenError> mTokenErrors = new List<TokenError>();
		private PrintSettings mPrintSettings;

		/// <summary>
		/// The outline starts as a document with a single empty Instances root and whitespace
		/// preserved.
		/// </summary>
		public DynamicRequirementsDocument()
		{
			Outline = new Outline();
			Outline.Document = new XmlDocument();
			Outline.Document.PreserveWhitespace = true;

			XmlNode instancesNode = Outline.Document.CreateElement("Instances");
			Outline.Document.AppendChild(instancesNode);

			// Hooked before any rule is added so every rule enters the name map and gets the
			// rename handler.
			m_rules.CollectionChanged += m_rules_CollectionChanged;
			mRuleNameChangedHandler = Rules_RuleNameChanged;
			ProfileInstances.PropertyChanged += InternalSubsetPropertyChanged;

			ElementIdManager = new ElementIdManager(this);
		}

		/// <summary>
		/// Setting a new outline moves the change subscription and the parent-override link to it;
		/// the old outline is detached only if it still points at this document.
		/// </summary>
		public Outline Outline 
		{ 
			get
			{
				return mOutline;
			}
			set
			{
				if ( mOutline != null )
				{
					Outline.PropertyChanged	-= InternalSubsetPropertyChanged;

					// Get rid of the old parent overide object.
					if ( mOutline != value && mOutline.ParentOverrideObject == this )
						mOutline.ParentOverrideObject = null;
				}

				mOutline = value;

				if ( mOutline != null )
				{
					mOutline.ParentOverrideObject = this;
					Outline.PropertyChanged += InternalSubsetPropertyChanged;
				}
			}
		}

		public PrintSettings PrintSettings
		{
			get
			{
				return mPrintSettings;
			}

			set
			{
				if ( mPrintSettings != null )
					PrintSettings.PropertyChanged	-= InternalSubsetPropertyChanged;

				mPrintSettings = value;

				if ( value != null )
					PrintSettings.PropertyChanged += InternalSubsetPropertyChanged;
			}
		}

		public override string Type
		{
			get
			{
				return "Dynamic";
			}
		}

		public override List<TokenError> TokenErrors
		{
			get
			{
				return mTokenErrors;
			}
			set
			{
				mTokenErrors = value;
			}
		}
		/// <summary>
		/// Adds a content reference
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="sourceReqDoc"></param>
		/// <param name="sourceNode"></param>
		/// <param name="onlyAddRules">when true will not add the cotentReference to the outline.</param>
		/// <returns></returns>
		public XmlNode AddContentReference(XmlNode parentNode, DynamicRequirementsDocument sourceReqDoc, XmlNode sourceNode, bool onlyAddRules)
		{
			// maps source rule names to cr rule names 
			Dictionary<string, string> nameDictionary = new Dictionary<string, string>();

			//and import the node into the outline
			XmlNode importedNode = Outline.Document.ImportNode( sourceNode, true);

			// the following handles the rule IDs
			// ---------------------------------------
			List<XmlNode> ruleNodeList = Outline.GetRuleNodes(importedNode);
			// Rules are renamed before the node is inserted, so the imported copy never carries
			// names that clash with this document's rules.
			if (ruleNodeList != null && ruleNodeList.Count > 0)
				AddContentReferenceRules(ruleNodeList, sourceReqDoc, nameDictionary);

			// Remove any nested content dependencies, but don't remove the reference rules since they need to be added to the final document. Don't remove since the users will need to correct these to be up to date.
			XmlNodeList nodes = importedNode.SelectNodes("//ContentDependencies");
			// Indexed loop instead of foreach, because removing nodes while enumerating a live
			// node list is not allowed.
			for ( int i = 0; i < nodes.Count; i++ )
				nodes[i].ParentNode.RemoveChild(nodes[i]);

			// remove child element Ids.
			foreach ( XmlNode node in importedNode.SelectNodes("./descendant-or-self::*[@ID]") )
				node.Attributes.RemoveNamedItem("ID");

			//insert the content reference node into this document
			if(!onlyAddRules)
			{
				// Element IDs were stripped above, so fresh ones must be applied after the node is
				// in the tree.
				parentNode.AppendChild(importedNode);
				this.ElementIdManager.ApplyUniqueIDs(importedNode);
			}

			return importedNode;
		}

		/// <summary>
		/// Gives each dotted rule name in the imported nodes a new unique name and clones its rule
		/// from the source. Names without a dot are skipped and keep their name. nameDictionary
		/// makes repeats of one old name share one new name and one cloned rule.
		/// </summary>
		private void AddContentReferenceRules(	List<XmlNode> nodeList,
											DynamicRequirementsDocument sourceReqDoc,
											Dictionary<string, string> nameDictionary)
		{
			if ( nodeList == null || nodeList.Count == 0 )
				return;

			string newName;

			int numSuffix = -1;

			string prefix = null;
			for ( int i = 0; i < nodeList.Count; i++ )
			{
				string oldName = Outline.GetRuleName( nodeList[i] );

				// Normal and summary conditions won't have rule records in the
				// reference document

				if ( oldName == null )
					continue;

				int pos;
				if ( ( pos = oldName.IndexOf( '.' ) ) == -1 )
					continue;

				bool alreadyEncountered = nameDictionary.TryGetValue( oldName, out newName );
				if ( !alreadyEncountered )
				{
					string currentPrefix = oldName.Substring( 0, pos + 1 );

					// With Override set, generated IDs carry this document's Organization.
					bool overrideRuleID = Override;
					string orgName = overrideRuleID ? Organization : null;

					// While the prefix matches the previous one, numbers are counted up locally
					// instead of asking the manager again. For example, with prefix COND. and
					// numSuffix 4, the next try is suffix 5. The loop repeats until the name is
					// unused.
					do
					{
						if ( currentPrefix != prefix )
						{
							newName = this.ElementIdManager.GetNextRuleID(
										nodeList[i].Name, 0, overrideRuleID, out numSuffix, out prefix);
						}
						else
						{
							++numSuffix;

							newName = this.ElementIdManager.getRuleIDString( prefix + "ID", numSuffix, orgName );
						}
					} while ( GetRule( newName ) != null );

					nameDictionary.Add( oldName, newName );
				}

				Outline.SetRuleName( nodeList[i], newName );
				if ( !alreadyEncountered )
				{
					// A node whose rule is missing in the source is still renamed, but no rule is
					// added for it.
					DataGridRule srcRule = sourceReqDoc.GetRule( oldName );
					if ( srcRule == null )
						continue;
					DataGridRule rule = srcRule.Clone() as DataGridRule;
					if ( rule == null )
						throw new Exception( "Couldn't create new rule." );

					rule.IsReferenced	= true;
					rule.Name			= newName;
					Rules.Add( rule );
				}
			}
		}

		/// <summary>
		/// Finds rules that are in the content reference that do not exist in the outline.  Assumes there are no undefined rules.
		/// </summary>
		/// <param name="contentReference">the xml element representing a content reference</param>
		/// <returns>A list of removed rules.</returns>
		public List<DataGridRule> RemoveContentReferenceRelatedRules(XmlNode contentReference)
		{
			// Removes rules named inside a content reference that the main outline no longer uses.
			// The while loop removes every rule with that name, including duplicates.
			Dictionary<string, List<XmlNode>> crRuleDict	= Outline.GetRulesDictionary(contentReference, true);
			Dictionary<string, List<XmlNode>> morRuleDict	= Outline.GetRulesDictionary(true);

			List<DataGridRule> removedRules = new List<DataGridRule>();
			foreach ( string ruleName in crRuleDict.Keys )
			{
				if ( string.IsNullOrEmpty( ruleName ) || morRuleDict.ContainsKey(ruleName) )
					continue;

				DataGridRule rule;
				while ( ( rule = GetRule(ruleName) ) != null )
				{
					bool removed = Rules.Remove(rule);
					if ( !removed )
						break;

					removedRules.Add(rule);
				}
			}

			return removedRules;
		}

		public void UpdateDocumentReferences( Repository.Organization org)
		{
			// A cache built with -1 is handed to the overload; it tracks documents already
			// refreshed so each source is resolved and updated only once.
			UpdateDocumentReferences(org, new LfuCache<string, DynamicRequirementsDocument>(-1));
		}

		/// <summary>
		/// Rebuilds each content reference from the current source element. Sources are refreshed
		/// recursively first, but not when a reference points back at this document.
		/// </summary>
		public void UpdateDocumentReferences(Repository.Organization org,
			ICache<string, DynamicRequirementsDocument> updatedCache)
		{
			List<XmlElement> contentReferences = Outline.GetContentReferences();
			foreach ( XmlElement cr in contentReferences )
			{
				string sourceDocID	= cr.GetAttribute( "sourceDocumentID" );
				string sourceID		= cr.GetAttribute( "sourceID" );

				// there should only be one child element
				// and it contains the content reference
				// inside an updated ICS.
				// delete it and insert the entirety of the sourceReqDoc element.
				XmlNode oldNode = null;
				foreach ( XmlNode node in cr.ChildNodes )
				{
					if ( node.NodeType == XmlNodeType.Element )
					{
						oldNode = node;
						break;
					}
				}

				if(oldNode == null)
				{
					throw new Exception("Couldn't find the referenced element in '" + sourceDocID + "'.");
				}

				DynamicRequirementsDocument sourceReqDoc;
				// Each source is put in the cache only after its own references are updated, so
				// later hits reuse a document that is already refreshed.
				if ( updatedCache.TryGetValue( sourceDocID, out sourceReqDoc ) == false )
				{
					// The static doc might be a content requirement or parameters instead of a dynamic doc.
					sourceReqDoc = org.ResolveDocument( sourceDocID ) as DynamicRequirementsDocument;
					if ( sourceReqDoc == null )
						throw new Exception( "Found static document " + sourceDocID + " when expecting a dynamic document" );

					sourceReqDoc.UpdateInheritedComponents( org );
					if ( sourceDocID != Id )
						sourceReqDoc.UpdateDocumentReferences( org, updatedCache );
					updatedCache.Put( sourceDocID, sourceReqDoc );
				}

				// The XPath is built from the raw sourceID, so an ID containing a quote breaks the
				// query.
				XmlNode sourceNode = sourceReqDoc.Outline.Document.SelectSingleNode( "//" + oldNode.Name + "[@ID='" + sourceID + "']" );
				if ( sourceNode == null )
				{
					string sourceDesc = cr.GetAttribute( "sourceDescription" );
					throw new Exception(
						"Could not find content reference element in '" + sourceDocID +
						"', Description: '" + ( sourceDesc ?? "NULL" ) +
						"', Id: '" + ( sourceID ?? "NULL" ) + "'" );
				}

				// replace the contents of the CR with the new referenced node
				oldNode.ParentNode.RemoveChild(oldNode);

				// remove rules relevant to this content reference
				RemoveContentReferenceRelatedRules(oldNode);

				AddContentReference(cr, sourceReqDoc, sourceNode, false);
			}
		}

		/// <summary>
		/// Every rule named in the outline that this document lacks is copied from the inherited
		/// document. A rule missing there too is an error.
		/// </summary>
		protected override void UpdateInheritedComponentsInternal(	AnalysisCompleteArgs analysis,
																	ref bool restart, 
																	ref bool abort)
		{
			Outline.UpdateInheritedComponents( analysis );
			// get any rules not defined in this document and import them from the inherited
			Dictionary<string, List<XmlNode>> ruleDict = Outline.GetRulesDictionary(false);
			foreach ( string ruleKey in ruleDict.Keys )
			{
				if ( GetRule(ruleKey) == null )
				{
					DataGridRule rule = analysis.InheritedDocument.GetRule(ruleKey, true) ;
					if ( rule == null )
						throw new Exception( "Coulnd't locate required rule '" + ruleKey + "'." );

					DataGridRule newRule = rule.Clone() as DataGridRule;

					// Only want the data, don't want the inheritance operations to take place in the document
					newRule.Override = false;
					Rules.Add(newRule);
				}
			}
		}

		public override void InitInheritedDocument( InheritedDocument inheritance )
		{
			base.InitInheritedDocument( inheritance );

			// Clear out markup that was left in order to restore shadowed values.
			foreach ( XmlNode node in Outline.Document.SelectNodes( "//*[@override]" ) )
				node.Attributes.RemoveNamedItem( "override" );
		}

		/// <summary>
		/// Imports a element representing a portion of the outline.
		/// </summary>
		/// <param name="sourceReq"></param>
		/// <param name="sourceElement"></param>
		/// <returns>the imported element</returns>
		public XmlElement ImportContentElement( DynamicRequirementsDocument sourceReq, XmlElement sourceElement )
		{
			// Create a new element that we'll put into our outline
			XmlElement goodChild = (XmlElement)Outline.Document.ImportNode( sourceElement, true );
			
			// Remove child element ids
			foreach(XmlNode node in goodChild.SelectNodes("descendant-or-self::*[@ID]"))
				node.Attributes.RemoveNamedItem("ID");

			// apply new child element Ids
			ElementIdManager.ApplyUniqueIDs(goodChild);

			// map and import/merge rules from the old outline that don't exist in our document
			Dictionary<string, List<XmlNode>> ruleDict	= Outline.GetRulesDictionary( goodChild, false );

			foreach ( string ruleKey in ruleDict.Keys )
			{
				DataGridRule sourceRule = sourceReq.GetRule(ruleKey);
				DataGridRule rule		= GetRule(ruleKey);
				if ( rule == null )
				{
					// sourceRule is not null-checked; every rule named in the fragment must exist
					// in sourceReq.
					Rules.Add((DataGridRule)sourceRule.Clone());
					continue;
				}

				if ( sourceRule.RuleHash != rule.RuleHash )
				{
					DataGridRule newRule	= (DataGridRule) sourceRule.Clone();
					newRule.Name = ElementIdManager.GetNextRuleID(ruleDict[ruleKey][0].Name);
					// update the referenced rule ID
					foreach(XmlElement element in ruleDict[ruleKey])
						Outline.SetRuleName(element, newRule.Name);

					Rules.Add(newRule);
				}
			}

			return goodChild;
		}

		public void RenameRule( string oldName, string newName )
		{
			DataGridRule rule = GetRule(oldName);
			rule.Name = newName;
		}

		public override List<XPathInfo> GetXPaths()
		{
			Dictionary<string, List<XmlNode>> relevantRuleDict = Outline.GetRulesDictionary(true);

			List<XPathInfo> infoList = new List<XPathInfo>();
			foreach ( DataGridRule rule in Rules )
			{
				List<XmlNode> nodes;
				if ( !relevantRuleDict.TryGetValue(rule.Name, out nodes) )
				{
					// The rule is not being used in this outline. 
					continue;
				}

				// The XPaths are taken in the combined iterator scope of all places where the rule
				// is used. Token errors add up across calls and are never cleared here.
				List<string> contextStack = GetIteratorScope(nodes);
				infoList.AddRange(rule.GetXPaths(contextStack));
				mTokenErrors.AddRange(rule.TokenErrors);
			}
			return infoList;
		}

		public List<XPathInfo> GetRuleScopedXPaths()
		{
			List<XPathInfo> retVal = new List<XPathInfo>();

			foreach ( DataGridRule rule in Rules )
			{
				List<XmlNode> nodes = Outline.GetRuleNodes(rule.Name);
				if ( nodes == null || nodes.Count <= 0 )
					continue;

				List<string> contextStack = GetIteratorScope(nodes[0]);
				retVal.AddRange( rule.GetXPaths( contextStack ) );
			}

			return retVal;
		}

		/// <summary>
		/// Retrieve the context scope for this rule, based on its location in the document.
		/// </summary>
		/// <param name="rule">The rule</param>
		/// <returns>A list of all of the contexts relevant for this rule</returns>
		public override List<String> GetIteratorScope( DataGridRule rule )
		{
			List<XmlNode> nodes = Outline.GetRuleNodes( rule.Name );
			return GetIteratorScope( nodes );
		}

		public List<String> GetIteratorScope( List<XmlNode> ruleNodeList )
		{
			HashSet<string> retval = new HashSet<string>();
			foreach ( XmlNode node in ruleNodeList )
				foreach ( string context in GetIteratorScope(node) )
					retval.Add(context);
			return retval.ToList();
		}

		/// <summary>
		/// Walks up from the rule node and collects the iterators around it, innermost first. A
		/// RestoreScope jumps to where its named scope is defined and continues from there. Popping
		/// the stack applies contexts from the outermost iterator inward.
		/// </summary>
		public List<string> GetIteratorScope(XmlNode ruleNode)
		{
			XmlNode node = ruleNode.ParentNode;
			Stack<DataGridRule> scopeStack = new Stack<DataGridRule>();
			while (node != null)
			{
				if (node.Name == "Iterator")
				{
					string ruleName = Outline.GetRuleName(node);
					if (string.IsNullOrEmpty(ruleName))
						throw new Exception("Couldn't set iterator scope. Encountered rule without a name.");

					DataGridRule rule = GetRule(ruleName);
					if (rule == null)
						throw new Exception("Couldn't set iterator scope. Couln't find rule '" + ruleName + "'.");

					scopeStack.Push(rule);
				}
				else if (node.Name == "RestoreScope")
				{
					string entityName = ( (XmlElement)node ).GetAttribute("entityName");
					OutlineScope scope = Outline.GetScopeDefinition(node, entityName);
					if (scope == null)
						throw new UndefinedOutlineScopeException(entityName, node);

					node = scope.Node;
				}

				node = node.ParentNode;
			}

			// evaluate the rule in context
			List<string> contextStack = new List<string>();
			while (scopeStack.Count > 0)
			{
				DataGridRule rule = scopeStack.Pop();
				contextStack = rule.GetXPathContexts(contextStack);
			}
			return contextStack;
		}

		public override IList<DiffItem> CompareTo(RequirementsDocument req)
		{
			// Start with the base requirement document properties.
			List<DiffItem> difs = new List<DiffItem>();
			difs.AddRange(base.CompareTo( req ));

			DynamicRequirementsDocument dynamicReq = req as DynamicRequirementsDocument;
			if ( dynamicReq == null )
				return difs;

			// Merge in stuff from the DRD class.
			difs.AddRange( ProfileInstances.Diff(dynamicReq.ProfileInstances, DiffType.ProfileInstance, i => i.Name, (l, r) => l.Equals(r)) );
			difs.AddRange(Outline.CompareTo(dynamicReq.Outline));

			return difs;
		}

		#region Overrides
		protected override IList<DiffItem> CompareRules(RequirementsDocument req)
		{
			// Build a list of internal rules and external rules.
			IList<DataGridRule> externalRules = new List<DataGridRule>();
			foreach ( DataGridRule r in req.Rules )
			{
				if(!r.IsReferenced)
				externalRules.Add(r);
			}

			IList<DataGridRule> internalRules = new List<DataGridRule>();
			foreach ( DataGridRule r in Rules )
			{
				if(!r.IsReferenced)
				internalRules.Add(r);
			}

			// Referenced rules are left out on both sides, so rules brought in through content
			// references do not count as differences.
			return internalRules.Diff(externalRules, DiffType.DataGridRule, r => r.Name, (l,r) => l.Equals(r as Rule));
		}

		#endregion

		#region RqDocument Overrides

		public override bool Dirty
		{
			get
			{
				// Dirty if any part is dirty; setting it sets every part to the same value.
				return base.Dirty || Outline.Dirty || ProfileInstances.Dirty;
			}
			set
			{
				Outline.Dirty = value;
				ProfileInstances.Dirty = value;
				base.Dirty = value;
			}
		}

		#endregion

		/// <summary>
		/// The local map is checked first and base.GetRule is only a fallback, so a name both may
		/// resolve is found in the map.
		/// </summary>
		public override DataGridRule GetRule(string name)
		{
			DataGridRule rule;
			mRuleNameMap.TryGetValue(name, out rule);
			if (rule == null)
				return base.GetRule(name); // if we didn't find it in our local map, try the parent version of this method.
			else
				return rule;
		}

		private void m_rules_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (DataGridRule rule in e.NewItems)
				{
					AddRuleToMap(rule);
					// hook up the event handler

					rule.RuleNameChanged += mRuleNameChangedHandler;
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (DataGridRule rule in e.OldItems)
				{
					if (rule.Name != null)
						mRuleNameMap.Remove(rule.Name);
					// un-hook event handler
					rule.RuleNameChanged -= mRuleNameChangedHandler;
				}
			}
		}

		/// <summary>
		/// Rename handler: repoints every outline node from the old name to the new one, then
		/// re-keys the map. It throws if the old name has no rule, and then the name change is
		/// not carried into the outline.
		/// </summary>
		private void Rules_RuleNameChanged(object sender, RuleNameChangedArgs e)
		{
			Dictionary<string, List<XmlNode>> ruleDictionary = Outline.GetRulesDictionary(false);
			DataGridRule rule = this.GetRule(e.OldName);
			if (rule == null)
			{
				throw new ApplicationException(string.Format("Couldn't find rule '{0}'.", e.OldName));
			}

			List<XmlNode> ruleNodes;
			if (ruleDictionary.TryGetValue(e.OldName, out ruleNodes))
			foreach (XmlElement element in ruleNodes)
			{
			  Outline.SetRuleName(element, e.NewName);
			}

			if (e.OldName!=null)
				mRuleNameMap.Remove(e.OldName);
			AddRuleToMap(e.Rule);

		}

		private void AddRuleToMap(DataGridRule rule)
		{
			// Duplicate names are ignored, so the rule indexed first stays indexed.
			if (rule.Name != null && !mRuleNameMap.ContainsKey(rule.Name))
			{
				mRuleNameMap.Add(rule.Name, rule);
			}
		}

		/// <summary>
		/// Appends all external node data (i.e Description, PTR, etc.) to the tree for reference tracking
		/// </summary>
		/// <param name="node">The node to begin creating the reference tree.</param>
		public virtual void AppendExternalDataForReferenceCompare( XmlNode node)
		{
			if ( node == null || node.NodeType != XmlNodeType.Element)
				return;

			AppendExternalNodeData( node );

			for ( int i = 0; i < node.ChildNodes.Count; i++ )
				AppendExternalDataForReferenceCompare( node.ChildNodes[i]);
		}

		/// <summary>
		/// Adds _DESCRIPTION and _RULE children to a node that names a known rule, so reference
		/// comparison sees the rule text; empty strings stand in for missing values.
		/// </summary>
		public void AppendExternalNodeData( XmlNode node )
		{
			string name = GetRuleNameFromNode(node);
			string description;
			string ptr;
			// Get the description from the rule dictionary
			if (!string.IsNullOrEmpty(name) && GetDescriptionAndRule(name, out description, out ptr))
			{
				XmlNode newChild = node.AppendChild(node.OwnerDocument.CreateElement("_DESCRIPTION"));
				newChild.InnerText = (description == null) ? "" : description.Trim();
				newChild = node.AppendChild(node.OwnerDocument.CreateElement("_RULE"));
				newChild.InnerText = (ptr == null) ? "" : ptr.Trim();
			}
		}

		public virtual bool GetDescriptionAndRule(string ruleName, out string description, out string ptr)
		{
			description		= null;
			ptr				= null;
			DataGridRule rule = GetRule( ruleName );

			if ( rule != null )
			{
				description		= ( rule.Description ==	null ) ? "" : rule.Description.Trim();
				ptr				= ( rule.PTR ==			null ) ? "" : rule.PTR.Trim();

				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the rule name from either a "Data" element node or a named node.  Does not clean the rule name.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public virtual string GetRuleNameFromNode(XmlNode node)
		{
			if (node.NodeType == XmlNodeType.Attribute)
				return node.Value;

			if (node.NodeType == XmlNodeType.Element)
			{
				if (node.Name == "Data")
				{
					// If it has an inner node and it is the only inner element, then 
					// get just the inner text to remove elements
					// like Format
					if(node.FirstChild != null && node.FirstChild.NodeType == XmlNodeType.Text)
					{
						return node.FirstChild.InnerText;
					}

					return node.InnerText;
				}
				else if ( IsRuleNode(node) )
				{
					XmlAttribute att = node.Attributes["entityName"];
					return ( att == null ) ? "" : att.Value;
				}
			}
			return "";
		}

		/// <summary>
		/// Set the rule name for the node regardless of whether it is a "Data" node or a standard element.
		/// </summary>
		public void SetRuleNameForNode(XmlNode node, string name)
		{
			if (node.Name == "Data")
			{
				if (node.InnerText != name)
					node.InnerText = name;
			}
			else
			{
				XmlAttribute att = node.Attributes["entityName"];

				if (att == null)
					att = node.Attributes.Append(node.OwnerDocument.CreateAttribute("entityName"));

				if (att.Value != name)
					att.Value = name;
			}
		}

		/// <summary>
		/// Checks if the node represents an outline "rule"
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public virtual bool IsRuleNode(XmlNode node)
		{
			return (node != null) ? IsRuleNodeName(node.Name) : false;
		}

		public virtual bool IsRuleNodeName(string name)
		{
			return (	name == "Condition"
					||	name == "Iterator"
					||	name == "ConditionInverse"
					||	name == "xpath" );
		}

		/// <summary>
		/// Gets the display text of a node.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="forDisplay"></param>
		/// <param name="text"></param>
		/// <returns>true if the text should be displayed/editted as should be called Business Logic (i.e. name in xml != name displayed to user)</returns>
		public bool GetBusiniessLogicText(XmlNode node, bool forDisplay, out string text)
		{
			// xpath nodes count as rule nodes but are left out here, so they are not shown as
			// business logic.
			if (node != null && IsRuleNode(node) && !node.Name.Equals("xpath"))
			{
				text = "Enter Business Logic Here";
				string name = GetRuleNameFromNode(node);
				DataGridRule rule = GetRule(name);
				if (rule != null && !string.IsNullOrWhiteSpace(rule.Description))
					text = (forDisplay ? "Business Logic: " : "") + rule.Description;
				return true;
			}
			text = null;
			return false;
		}

		public static bool CanHaveName(XmlNode node)
		{
			if (node.NodeType != XmlNodeType.Element)
				return false;

			switch (node.Name)
			{
				case "Section":
				case "Condition":
				case "ConditionInverse":
				case "Iterator":
				case "ContentReference":
				case "ContentDependencies":
				case "UsedBy":
				case "Tagline":
				case "InstanceFormattingMetadata":
				case "Notice":
				case "Margins":
				case "SignatureSection":
				case "RestoreScope":
				case "SaveScope":
				case "Table":
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// The prefix for this node type.
		/// </summary>
		private string GetPrefixForNode(XmlNode node)
		{
			if (node.Name == "Condition" ||
				node.Name == "ConditionInverse")
			{
				return "COND.";
			}
			else if (node.Name == "Iterator")
			{
				return "ITR.";
			}
			else
				return null;
		}

		/// <summary>
		/// Gets the appropriate name for a node in the Edit Name popup.
		/// </summary>
		public string GetNameForEdit(XmlNode node)
		{
			if (!CanHaveName(node))
				return null;

			XmlNode attNode		= node.Attributes["entityName"];
			string name			= attNode != null ? attNode.Value : "";
			string prefix		= GetPrefixForNode(node);

			// Condition and Iterator names are shown without their COND. or ITR. prefix; for
			// example "COND.Age" is edited as "Age".
			if (prefix == null)
				return name;
			else if ( name.StartsWith( prefix ) )
				return name.Substring( prefix.Length );
			else
				return name;
		}

		public override List<Exception> GetContentErrors()
		{
			List<Exception> errorList = new List<Exception>();
			
			// Check for rule errors.
			errorList.AddRange(base.GetContentErrors());
	
			// Check scope errors in outline.
			errorList.AddRange(Outline.ValidateScopes());
		
			return errorList;
		}

		/// <summary>
		/// Unused rules are those the outline never names.
		/// </summary>
		public DataGridRule[] GetUnusedRules()
		{
			Dictionary<String, List<XmlNode>> ruleDict = Outline.GetRulesDictionary(true);

			List<DataGridRule> unusedRules = new List<DataGridRule>();
			for ( int i = 0; i < Rules.Count; i++ )
			{
				if ( ruleDict.ContainsKey(Rules[i].Name) == false )
					unusedRules.Add( Rules[i] );
			}

			return unusedRules.ToArray();
		}

		/// <summary>
		/// Undefined rules are names used in the outline that resolve to no rule; each is paired
		/// with the first node that uses it.
		/// </summary>
		public List<KeyValuePair<string, XmlNode>> GetUndefinedRules()
		{
			Dictionary<String, List<XmlNode>> ruleDict = Outline.GetRulesDictionary(true);

			List<KeyValuePair<string, XmlNode>> undefinedRules = new List<KeyValuePair<string, XmlNode>>();
			foreach ( string ruleName in ruleDict.Keys )
			{
				if ( GetRule( ruleName ) == null )
					undefinedRules.Add( new KeyValuePair<string, XmlNode>( ruleName, ruleDict[ruleName][0] ) );
			}

			return undefinedRules;
		}
		#endregion
	}
}
