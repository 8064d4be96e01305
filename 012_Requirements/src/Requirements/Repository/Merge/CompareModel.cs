/*
 * Holds three versions of one requirements document or content item (common base, incoming input,
 * existing repository copy) together with the list of differences found between them, and applies
 * the user's chosen action for each difference to the existing object in place. ProcessUserInput
 * walks the differences in order: it either flags existing parts as overridden, copies individual
 * parts from a private clone of the input, or defers outline content differences to MergeContent,
 * which rebuilds the existing outline in a single pass at the end. Before that final content
 * merge, the rules of a static document are re-sorted into xTemplate field order. The Dirty flag
 * is raised by any change to the difference list or to an item's Action, and ProcessUserInput
 * clears it once it finishes. GetDiffDescription and its helpers only build display labels and
 * change nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml;

namespace Requirements.Repository.Merge
{
    /// <summary>
    /// Only the ObservableCollection created by either constructor is watched for Dirty tracking,
    /// so a list assigned later through the public Differences setter is not observed.
    /// </summary>
    public class CompareModel
    {
        /// <summary>
        /// A single handler instance is attached to every DiffItem that is added to Differences and
        /// detached from each one that is removed, so Action changes on any item can raise Dirty.
        /// </summary>
        private PropertyChangedEventHandler mDiffItemPropertyChanged;

        /// <summary>
        /// Indicates which type of object is being compared. Currently only Requirements Documents are supported.
        /// May be expanded to other object types in the future.
        /// </summary>
        public ObjectType CompareType { get; set; }

        /// <summary>
        /// Holds the original document that all other documents were based off.
        /// </summary>
        public Object CommonBase { get; set; }

        /// <summary>
        /// Holds the information that we are checking into the repository.
        /// </summary>
        public Object Input { get; set; }

        /// <summary>
        /// Holds the information in the repository to which we are checking in.
        /// </summary>
        public Object Existing { get; set; }

        /// <summary>
        /// Holds the information in the repository when we get it prior to performing the comparison.
        /// This is used in caes the repository is updated by another client while we are in the process of merging.
        /// We can compare all subsequent revisions to this known state and offer user input to confirm changes.
        /// </summary>
        public Object OriginalExisting { get; set; }

        /// <summary>
        /// Holds the results of the parse of the three objects. This is an
        /// ordered structure by logical order of their appearance within the objects.
        /// </summary>
        public IList<DiffItem> Differences { get; set; }

        /// <summary>
        /// Indicates a change has been made since the last processing of the user inputs
        /// </summary>
        public bool Dirty { get; private set; }

        /// <summary>
        /// Sets up a comparison of requirements documents; ProcessUserInput then casts Input and
        /// Existing to RequirementsDocument and merges into Existing.
        /// </summary>
        public CompareModel(RequirementsDocument commonBase, RequirementsDocument input, RequirementsDocument existing)
        {
            CompareType = ObjectType.RequirementsDocument;
            CommonBase = commonBase;
            Input = input;
            Existing = existing;
            // The collection starts empty, so setting the item handler on the following lines
            // still happens before any item can be added and hooked.
            ObservableCollection<DiffItem> oc = new ObservableCollection<DiffItem>();
            oc.CollectionChanged += new NotifyCollectionChangedEventHandler(diffCollection_CollectionChanged);
            Differences = oc;
            mDiffItemPropertyChanged = new PropertyChangedEventHandler(item_PropertyChanged);
        }

        /// <summary>
        /// Sets up a comparison of content items; for this type, ProcessUserInput only copies
        /// Contents from Input to Existing.
        /// </summary>
        public CompareModel(ContentItem commonBase, ContentItem input, ContentItem existing)
        {
            CompareType = ObjectType.ContentItem;
            CommonBase = commonBase;
            Input = input;
            Existing = existing;
            ObservableCollection<DiffItem> oc = new ObservableCollection<DiffItem>();
            oc.CollectionChanged += new NotifyCollectionChangedEventHandler(diffCollection_CollectionChanged);
            Differences = oc;
            mDiffItemPropertyChanged = new PropertyChangedEventHandler(item_PropertyChanged);
        }

        /// <summary>
        /// Keeps item subscriptions in step with the collection so that only DiffItems currently in
        /// the list can mark the model dirty.
        /// </summary>
        private void diffCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is null for removals and resets, so it is checked before hooking.
            if (e.NewItems != null)
            {
                foreach (DiffItem diff in e.NewItems)
                {
                    diff.PropertyChanged += mDiffItemPropertyChanged;
                }
            }
            // OldItems is null for plain additions, so it is checked before unhooking.
            if (e.OldItems != null)
            {
                foreach (DiffItem diff in e.OldItems)
                {
                    diff.PropertyChanged -= mDiffItemPropertyChanged;
                }
            }

            // Any add, remove, replace or move counts as a change that the user inputs must be
            // processed again for.
            Dirty = true;
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of Action matters, because Action is the one item property that
            // ProcessUserInput reads to choose what to merge.
            if (e.PropertyName == "Action")
            {
                Dirty = true;
            }
        }

        /// <summary>
        /// Determines if the diff item can have both user choices (incoming AND existing)
        /// </summary>
        /// <param name="diff"></param>
        /// <returns></returns>
        public bool IsUseBothAllowed(DiffItem diff)
        {
            // These rules match what the merge code accepts: Recursive throws on UseBoth for
            // outline elements other than Section or SignatureSection, and MergeDataGridRule
            // throws on UseBoth unless the input is dynamic.
            if (diff.Area == DiffType.Notes) return true;
            if (diff.Area == DiffType.Section) return true;
            // For example, a DataGridRule difference on a static document returns false, because
            // keeping both rules needs the dynamic document's rule renaming.
            if (diff.Area == DiffType.DataGridRule && Input is DynamicRequirementsDocument) return true;
            return false;
        }

        /// <summary>
        /// Applies every difference's chosen action to Existing in place, reading incoming values
        /// from a clone of Input, then reorders static rules and merges the deferred outline
        /// content; it throws if any difference still has no action.
        /// </summary>
        public void ProcessUserInput()
        {
            // Clone input so that changes do not survive in the cache
            RequirementsDocument input = Input as RequirementsDocument;
            // The clone matters because some merges change the input itself, such as
            // MergeDataGridRule renaming a rule; for a content item compare, input stays null and
            // the loop reads Input directly.
            if (input != null) input = input.Clone();
            // Don't need to clone output, as it is not yet being cached
            RequirementsDocument output = Existing as RequirementsDocument;

            // Outline content differences are gathered here and merged together after the loop, so
            // the outline is rebuilt only once, after all other parts are in place.
            List<DiffItem> contentDiffs = new List<DiffItem>();

            foreach (DiffItem diff in Differences)
            {
                // Any differences earlier in the list have already been applied to Existing when
                // this throws, because Existing is changed in place as the loop goes.
                if (diff.Action == DiffAction.None)
                {
                    throw new Exception("Unable to process object. User chose no action for one or more differences.");
                }

                // check high-level content
                if (CompareType == ObjectType.ContentItem)
                {
                    ContentItem ciInput = (ContentItem)Input;
                    ContentItem ciExisting = (ContentItem)Existing;

                    // Every action other than UseExisting, including UseBoth, takes the incoming
                    // contents whole.
                    if (diff.Action != DiffAction.UseExisting)
                    {
                        ciExisting.Contents = ciInput.Contents;
                    }
                }
                else if (CompareType == ObjectType.RequirementsDocument)
                {
                    // Special case for override properties
                    if (diff.Action == DiffAction.UseExisting)
                    {
                        // Keeping the existing side changes data only when the existing document
                        // is an override: the matching existing parts are marked as overridden,
                        // and a document that is not an override is left as it is.
                        if (output.Override)
                        {
                            // Everything except XTemplate override is associated with Rule objects
                            Rule rule = null;

                            // All override properties that are specific to statics are added to this variable
                            StaticRequirementsDocument staticDoc = output as StaticRequirementsDocument;
                            // Set the appropriate override flags in our working doc, using the diff chosen properties
                            switch (diff.Area)
                            {
                                // For a static data rule, the kept existing rule takes Fuid and
                                // BFO from the incoming rule that has the same name and page; this
                                // cast requires the input to be static whenever the existing rule
                                // is a StaticDataRule.
                                case DiffType.DataGridRule:
                                    rule = output.GetRule(diff.Id);
                                    if (rule is StaticDataRule)
                                    {
                                        StaticDataRule sd = (StaticDataRule)rule;
                                        StaticRequirementsDocument doc = (StaticRequirementsDocument)input;
                                        Rule otherRule = doc.GetRule(sd.Name, sd.Page);
                                        if (otherRule is StaticDataRule)
                                        {
                                            StaticDataRule other = (StaticDataRule)otherRule;
                                            sd.Fuid = other.Fuid;
                                            sd.BFO = other.BFO;
                                        }
                                    }
                                    break;
                                case DiffType.SelectionRule:
                                    // For package rule differences, Id holds a zero-based row
                                    // index; a non-numeric Id makes Int32.Parse throw.
                                    int selectionRuleRowNum = Int32.Parse(diff.Id);
                                    rule = output.Packages.Rows[selectionRuleRowNum].SelectionRule;
                                    break;
                                case DiffType.SuggestionRule:
                                    int suggestionRuleRowNum = Int32.Parse(diff.Id);
                                    rule = output.Packages.Rows[suggestionRuleRowNum].SuggestionRule;
                                    break;
                                case DiffType.StaticInstanceDisplayName:
                                    // staticDoc is null for a dynamic document, so this case and
                                    // the iterator and xTemplate cases assume a static document;
                                    // only the first rule in each list is used.
                                    if (staticDoc.InstanceDisplayRules.Count > 0)
                                    {
                                        rule = staticDoc.InstanceDisplayRules[0];
                                    }
                                    break;
                                case DiffType.StaticIterator:
                                    if (staticDoc.IteratorRules.Count > 0)
                                    {
                                        rule = staticDoc.IteratorRules[0];
                                    }
                                    break;
                            }
                            // Rules that are already overridden are not forced again; when no rule
                            // was found, nothing is changed.
                            if (rule != null && !rule.Override) rule.ForceOverride();

                            // Package rows and the package tab are kept by setting their own
                            // Override flags rather than through a rule.
                            switch (diff.Area)
                            {
                                case DiffType.PackageRow:
                                    int packageRowNum = Int32.Parse(diff.Id);
                                    output.Packages.Rows[packageRowNum].Override = true;
                                    break;
                                case DiffType.Packages:
                                    output.Packages.Override = true;
                                    break;
                            }

                            if (diff.Area == DiffType.XTemplate)
                            {
                                staticDoc.AddXTemplateOverride(true);
                            }

                            // Handle the Dynamic portion
                            XmlNode node = null;
                            // Dynamic documents additionally mark the matching outline element,
                            // found by area name or by section ID.
                            DynamicRequirementsDocument outDoc = output as DynamicRequirementsDocument;
                            if (outDoc != null)
                            {
                                switch (diff.Area)
                                {
                                    case DiffType.Prolog:
                                    case DiffType.Body:
                                    case DiffType.Epilog:
                                    case DiffType.Instances:
                                        // The XPath uses the enum name as the element name, so for
                                        // example Area Body selects the first Body element
                                        // anywhere in the outline.
                                        node = outDoc.Outline.Document.SelectSingleNode("//" + diff.Area.ToString());
                                        break;
                                    case DiffType.Section:
                                        // Sections are matched by their ID attribute anywhere in
                                        // the outline, and the first match wins.
                                        node = outDoc.Outline.Document.SelectSingleNode("//*[@ID='" + diff.Id + "']");
                                        break;
                                }
                                // Elements that are already overrides are skipped so that
                                // AddOverride runs only once per element.
                                if (node != null && !Outline.IsOverride(node)) // added this check to limit overrides to those added by user
                                    outDoc.Outline.AddOverride(node, true, true);
                            }
                        }
                    }
                    else
                    {
                        // UseIncoming, UseBoth and Automatic differences are merged from the
                        // cloned input here; an area with no case here, such as ContentItem,
                        // changes nothing.
                        switch (diff.Area)
                        {
                            case DiffType.Body:
                            case DiffType.Epilog:
                            case DiffType.Instances:
                            case DiffType.Prolog:
                            case DiffType.Section:
                                // Content areas are only queued here; they are applied by
                                // MergeContent after the loop.
                                contentDiffs.Add(diff);
                                break;
                            case DiffType.DataGridRule:
                                MergeDataGridRule(input, output, diff);
                                break;
                            case DiffType.DocProps:
                                MergeProperties(input, output);
                                break;
                            case DiffType.PackageRow:
                                MergePackageRow(input, output, diff.Id);
                                break;
                            case DiffType.Packages:
                                MergePackages(input, output);
                                break;
                            case DiffType.ProfileInstance:
                                MergeProfileInstance(input, output, diff.Id);
                                break;
                            case DiffType.SelectionRule:
                                MergeSelectionRule(input, output, diff.Id);
                                break;
                            case DiffType.StaticInstanceDisplayName:
                                MergeStaticInstanceDisplayName(input, output);
                                break;
                            case DiffType.StaticIterator:
                                MergeStaticIterator(input, output);
                                break;
                            case DiffType.SuggestionRule:
                                MergeSuggestionRule(input, output, diff.Id);
                                break;
                            case DiffType.Transaction:
                                MergeTransaction(input, output, diff.Id);
                                break;

                            case DiffType.Notes:
                                MergeNotes(input, output, diff);
                                break;

                            case DiffType.XTemplate:
                                MergeXTemplate(input, output);
                                break;
                        }
                    }

                }
            }

            // Merges can append rules at the end of the list, so the rules of a static document
            // are put back into the order their fields appear in the xTemplate.
            if (output is StaticRequirementsDocument)
            {
                StaticRequirementsDocument doc = (StaticRequirementsDocument)output;

                // The xTemplate is read after the loop, so a template merged by MergeXTemplate
                // decides the order.
                List<XTemplateField> fields = StaticRequirementsDocument.GetFieldListFromXTemplate(doc.xTemplate);

                List<StaticDataRule> rules = new List<StaticDataRule>();

                // Each rule is cast to StaticDataRule here, so a rule of any other type in a
                // static document's Rules would throw InvalidCastException.
                foreach (StaticDataRule rule in doc.Rules)
                {
                    rules.Add(rule);
                }

                XTemplateFieldSort sorter = new XTemplateFieldSort(fields);

                // The rules are sorted in a separate list and then reinserted, because Rules is
                // cleared and rebuilt from the sorted list.
                rules.Sort(sorter);

                doc.Rules.Clear();

                foreach (DataGridRule rule in rules)
                {
                    doc.Rules.Add(rule);
                }
            }

            // Merge all dynamic content, from one document and overlap into the other.
            if (contentDiffs.Count() > 0)
            {
                // Only content differences whose action was not UseExisting reach this point;
                // MergeContent casts both documents to DynamicRequirementsDocument.
                MergeContent(input, output, contentDiffs);
            }

            // clear the dirty flag
            Dirty = false;
        }

        /// <summary>
        /// Builds a display label for a difference from its area, and for some areas also from its
        /// Id or Name; any area not listed returns "N/A".
        /// </summary>
        public String GetDiffDescription(DiffItem item)
        {
            switch (item.Area)
            {
                case DiffType.Instances:
                    return "Instances Element";
                case DiffType.Prolog:
                    return "Prolog Element";
                case DiffType.Body:
                    return "Body Element";
                case DiffType.Epilog:
                    return "Epilog Element";
                case DiffType.Section:
                    // The section name is appended only when present, for example "Section Element
                    // - Intro" for a name of "Intro".
                    return "Section Element" + (!string.IsNullOrEmpty(item.Name) ? " - " + item.Name : "");
                case DiffType.DataGridRule:
                    return GetRuleDescription(item);
                case DiffType.SuggestionRule:
                case DiffType.SelectionRule:
                    return GetPackageRuleDescription(item);
                case DiffType.DocProps:
                    return "Document Property - " + item.Id;
                case DiffType.ContentItem:
                    return GetContentItemDescription();
                case DiffType.StaticInstanceDisplayName:
                    return "Static Instance Display Name Rule";
                case DiffType.StaticIterator:
                    return "Static Iterator Rule";
                case DiffType.Transaction:
                    return "Transaction - " + item.Id;
                case DiffType.XTemplate:
                    return "xTemplate";
                case DiffType.ProfileInstance:
                    return "Profile Instance - " + item.Id;
                case DiffType.Packages:
                    return "Packages Tab";
                case DiffType.PackageRow:
                    return GetPackageRowDescription(item);
                case DiffType.Notes:
                    return "Notes";
                default:
                    return "N/A";
            }
        }

        /// <summary>
        /// Prefixes the rule type taken from the first of the base, input and existing documents
        /// that still has the rule; all three are cast to RequirementsDocument, so this applies
        /// only to document compares.
        /// </summary>
        private String GetRuleDescription(DiffItem item)
        {
            String type = "";

            // find the first document that has the rule (some may have been deleted).
            DataGridRule[] rules = new DataGridRule[] { ((RequirementsDocument)CommonBase).GetRule(item.Id),
                                                        ((RequirementsDocument)Input).GetRule(item.Id),
                                                        ((RequirementsDocument)Existing).GetRule(item.Id) };

            // The loop checks base, then input, then existing, so a rule deleted on one side still
            // gets its type from another; when no document has the rule, the label is just "Rule -
            // " followed by the Id.
            foreach (DataGridRule rule in rules)
            {
                if (rule != null)
                {
                    type = rule.Type + " ";
                    break;
                }
            }

            return type + "Rule - " + item.Id;
        }

        private string GetPackageRuleDescription(DiffItem item)
        {
            string description = "Package ";

            if (item.Area == DiffType.SelectionRule)
            {
                description += "Selection Rule";
            }
            else // assume suggestion rule
            {
                description += "Suggestion Rule";
            }

            int row;
            // When the Id is not a number, the label has no row suffix.
            if (!Int32.TryParse(item.Id, out row)) return description;

            // Rows are shown one-based, so an Id of "0" gives "Package Selection Rule - Row 1".
            return description + " - Row " + (row + 1);
        }

        private string GetPackageRowDescription(DiffItem item)
        {
            string description = "Package Row";

            int row;
            // For example, Id "2" gives "Package Row 3", and a non-numeric Id leaves just "Package
            // Row".
            if (Int32.TryParse(item.Id, out row))
            {
                description += " " + (row + 1);
            }

            return description;
        }

        /// <summary>
        /// Uses the first non-empty Name among the base, input and existing items, in that order;
        /// if none has a name, the label is just "Content Item".
        /// </summary>
        private String GetContentItemDescription()
        {
            String description = "Content Item";

            // find the first document that has the content item (some may have been deleted).
            ContentItem[] contents = new ContentItem[] { CommonBase as ContentItem,
                                                         Input as ContentItem, 
                                                         Existing as ContentItem };

            foreach(ContentItem item in contents)
            {
                if (item != null && !String.IsNullOrEmpty(item.Name))
                {
                    description += " - " + item.Name;
                    break;
                }
            }

            return description;
        }

        /// <summary>
        /// Takes the input content areas and merges them into the existing outline with proper overrides
        /// </summary>
        /// <param name="input">Requirements document containing the content to merge.</param>
        /// <param name="existing">Requirements document to merge changes into.</param>
        /// <param name="contentDiffs">List of Diff Items that are perpetuating from the incoming side.</param>
        private void MergeContent(RequirementsDocument input, RequirementsDocument existing, IList<DiffItem> contentDiffs)
        {
            // A new outline document is built from a shallow copy of the existing root, and
            // Recursive fills in each virtual element from the incoming or the existing outline.
            XmlDocument doc = new XmlDocument();
            // Whitespace is preserved so that the text nodes copied from both outlines keep their
            // layout in the rebuilt document.
            doc.PreserveWhitespace = true;

            DynamicRequirementsDocument incoming = (DynamicRequirementsDocument)input;
            DynamicRequirementsDocument current = (DynamicRequirementsDocument)existing;

            Dictionary<String, XmlNode> incomingVirtualMap = new Dictionary<string, XmlNode>();
            Dictionary<String, XmlNode> existingVirtualMap = new Dictionary<string, XmlNode>();

            // Recursive looks up both maps by an element's ID attribute, or by its local name when
            // the element has no ID.
            XmlCompare.MapVirtualNodes(incoming.Outline.Document.DocumentElement, incomingVirtualMap);
            XmlCompare.MapVirtualNodes(current.Outline.Document.DocumentElement, existingVirtualMap);

            // The root is copied without children; Recursive fills it in and then descends into
            // the children it receives.
            XmlNode rootNode = doc.ImportNode(current.Outline.Document.DocumentElement, false);

            // The incoming map is passed as the left map and the existing map as the right map, so
            // a matching difference takes the incoming version and every other element keeps the
            // existing one.
            Recursive(rootNode, incomingVirtualMap, existingVirtualMap, contentDiffs, incoming, current);

            doc.AppendChild(rootNode);
            
            // The rebuilt document replaces the existing outline's document as a whole.
            current.Outline.Document = doc;
        }

        /// <summary>
        /// Recurses the node and replaces all user chosen support nodes across to the output node
        /// </summary>
        /// <param name="node">Node to replace and recurse children.</param>
        /// <param name="leftMap">Map of virtual nodes from "left" tree (because this is rooted at the first tree)</param>
        /// <param name="rightMap">Map of virtual nodes from "right tree"</param>
        /// <param name="diffs">Collection of user chosen differences.</param>
        /// <param name="incoming">Dynamic document being checked in and source of input content.</param>
        private void Recursive(XmlNode node, Dictionary<string, XmlNode> leftMap, Dictionary<string, XmlNode> rightMap, 
                               IList<DiffItem> diffs, DynamicRequirementsDocument incoming, DynamicRequirementsDocument existing)
        {
            // Only virtual elements are replaced here; every other node keeps the content it
            // already has, and the recursion simply descends into its children.
            if (Outline.IsVirtual(node))
            {
                bool diffFound = false;
                string id;
                DiffItem userDiff = null;

                XmlElement elem = node as XmlElement;

                // GetAttribute returns an empty string when the attribute is missing, so elements
                // with no ID fall through to matching by local name.
                string nodeId = elem.GetAttribute("ID");
                if (nodeId != null && nodeId != String.Empty)
                {
                    id = nodeId;
                    foreach (DiffItem diff in diffs)
                    {
                        if (diff.Id == nodeId)
                        {
                            diffFound = true;
                            userDiff = diff;
                            break;
                        }
                    }
                }
                else
                {
                    // An element with no ID is matched to a difference whose Area name equals its
                    // local name, for example a Prolog element with the Prolog difference.
                    id = node.LocalName;
                    foreach (DiffItem diff in diffs)
                    {
                        if (diff.Area.ToString() == id)
                        {
                            diffFound = true;
                            userDiff = diff;
                            break;
                        }
                    }
                }

                XmlNode replacement;

                // A chosen difference takes the node from the left map, which is the incoming
                // outline.
                if (diffFound)
                {
                    leftMap.TryGetValue(id, out replacement);
                }
                else
                {
                    // Without a chosen difference, the node from the right map, which is the
                    // existing outline, is kept.
                    rightMap.TryGetValue(id, out replacement); 
                    if (replacement == null) // in the case of delete operations, there won't be a node, so we need to reset it to the left hand source (it will just be a copy).
                    {
                        leftMap.TryGetValue(id, out replacement);
                    }
                }

                if (replacement != null)
                {
                    // The copy carries only childless stubs of its virtual children, which the
                    // loop at the end of this method then fills in from the maps.
                    XmlNode n1 = CopyNoVirtuals(node.OwnerDocument, replacement);

                    // UseBoth keeps two copies of the element: the right map's version is inserted
                    // as a new sibling before this node, and this node receives the left map's
                    // version after it passes through ImportContentElement.
                    if (userDiff != null && userDiff.Action == DiffAction.UseBoth)
                    {
                        // Make sure we are dealing with a section or signature section
                        if (replacement.Name != "Section" && replacement.Name != "SignatureSection")
                        {
                            throw new System.ApplicationException("Can only choose both nodes for Section and SignatureSection elements.");
                        }

                        XmlNode incomingNode;
                        // When the right map has no node for this id, UseBoth falls back to a
                        // single copy of the left map's node.
                        if (rightMap.TryGetValue(id, out incomingNode)) // can be null on delete operations
                        {
                            // The new sibling element is inserted before the current node, so the
                            // right map's copy appears first in document order.
                            XmlNode container = node.OwnerDocument.CreateElement(node.Name);
                            node.ParentNode.InsertBefore(container, node);
                            // The sibling's virtual children are stubs, so each one is resolved at
                            // once by recursing through them.
                            CopyNode(container, CopyNoVirtuals(node.OwnerDocument, incomingNode));
                            foreach (XmlNode containerChild in container.ChildNodes)
                            {
                                Recursive(containerChild, leftMap, rightMap, diffs, incoming, existing);
                            }

                            // The left map's element goes through the existing document's
                            // ImportContentElement before it is copied in, and the result replaces
                            // the plain copy made earlier.
                            n1 = node.OwnerDocument.ImportNode(existing.ImportContentElement(incoming, (XmlElement)replacement), true);
                        }
                    }

                    // The node keeps its place in the tree and takes the attributes and children
                    // of the replacement.
                    CopyNode(node, n1);

                }
            }

            // This also covers the virtual stubs just moved in, so nested virtual elements are
            // resolved at every depth.
            foreach (XmlNode child in node.ChildNodes)
            {
                Recursive(child, leftMap, rightMap, diffs, incoming, existing);
            }
        }

        /// <summary>
        /// Makes the destination take all of the source's attributes and children;
        /// XmlNode.AppendChild moves each child out of its current parent, so the source ends up
        /// empty.
        /// </summary>
        private void CopyNode(XmlNode destination, XmlNode source)
        {
            // overlap the attributes
            destination.Attributes.RemoveAll();
            // Walking backward and prepending each attribute keeps the source attribute order, for
            // example a, b, c becomes c, then b c, then a b c.
            for (int i = source.Attributes.Count - 1; i >= 0; i--)
            {
                destination.Attributes.Prepend(source.Attributes[i]);
            }

            // Each AppendChild takes the first child away from the source, so this loop stops once
            // every child has been moved.
            while (source.FirstChild != null)
            {
                destination.AppendChild(source.FirstChild);
            }
        }

        /// <summary>
        /// Deep-copies a node into the given document, except that each virtual child is copied
        /// only as an element with its attributes and no content.
        /// </summary>
        private XmlNode CopyNoVirtuals(XmlDocument doc, XmlNode node)
        {
            // ImportNode with deep set to false copies an element's attributes but not its
            // children, which are added one by one below.
            XmlNode replace = doc.ImportNode(node, false);

            foreach (XmlNode child in node.ChildNodes)
            {
                // Virtual children become stubs, because their content is later taken from the
                // incoming or the existing map by Recursive.
                if (Outline.IsVirtual(child))
                {
                    replace.AppendChild(doc.ImportNode(child, false));
                }
                else
                {
                    replace.AppendChild(CopyNoVirtuals(doc, child));
                }
            }

            return replace;
        }

        /// <summary>
        /// The same row index is read from both documents, so the row must exist in each; an index
        /// out of range or a non-numeric Id throws.
        /// </summary>
        private void MergeSuggestionRule(RequirementsDocument input, RequirementsDocument output, string id)
        {
            int row = Int32.Parse(id);
            output.Packages.Rows[row].SuggestionRule = input.Packages.Rows[row].SuggestionRule;
        }

        private void MergeSelectionRule(RequirementsDocument input, RequirementsDocument output, string id)
        {
            int row = Int32.Parse(id);
            output.Packages.Rows[row].SelectionRule = input.Packages.Rows[row].SelectionRule;
        }

        /// <summary>
        /// Rules are matched by UniqueName in both documents; either side may be missing, which
        /// covers rules that were added or deleted.
        /// </summary>
        private void MergeDataGridRule(RequirementsDocument input, RequirementsDocument output, DiffItem diff)
        {
            // The incoming rule comes from the cloned input, so renaming it below does not touch
            // the Input property.
            DataGridRule incomingRule = input.Rules.Where(r => r.UniqueName == diff.Id).FirstOrDefault();
            DataGridRule existingRule = output.Rules.Where(r => r.UniqueName == diff.Id).FirstOrDefault();

            // UseBoth keeps the existing rule and adds the incoming one under a new, unused name.
            if (diff.Action == DiffAction.UseBoth)
            {
                if (!(input is DynamicRequirementsDocument))
                {
                    throw new System.ApplicationException("Keeping both rules is only allowed in Dynamic documents.");
                }

                // With no incoming rule, keeping both leaves the stored rule as it is.
                if (incomingRule == null) return;

                string type = null;

                // The rule type for the new ID is taken from the name prefix; for example, a name
                // that starts with "ITR." gives "Iterator", and any other prefix throws.
                if (incomingRule.Name.StartsWith("COND.")) type = "Condition";
                else if (incomingRule.Name.StartsWith("ITR.")) type = "Iterator";
                else if (incomingRule.Name.StartsWith("DTA.")) type = "Data";
                else throw new System.ApplicationException(string.Format("Unknown rule prefix '{0}'.", incomingRule.Name));

                int id = -1;

                // The next ID comes from the output document's ID manager and is then advanced
                // until the name is also unused in the input.
                string newName = ((DynamicRequirementsDocument)output).ElementIdManager.GetNextRuleID(type, out id);
                // The name must also be free among the incoming rules, which later diffs still add.
                while (input.GetRule(newName) != null)
                {
                    string prefix;
                    newName = ((DynamicRequirementsDocument)output).ElementIdManager.GetNextRuleID(type, id, true, out id, out prefix);
                }

                ((DynamicRequirementsDocument)input).RenameRule(incomingRule.Name, newName);
                // The renamed incoming rule is appended after all existing rules.
                output.Rules.Add(incomingRule);
            }
            else // find the rule we want to keep, and keep it.
            {
                int existingIndex = -1;
                // The existing rule is removed when it is not an override, or when it is an
                // override and the user chose UseIncoming; its index is kept so the incoming rule
                // can take the same place.
                if ((existingRule != null && !existingRule.Override) || (existingRule != null && existingRule.Override && diff.Action == DiffAction.UseIncoming))
                {
                    existingIndex = output.Rules.IndexOf(existingRule);
                    output.Rules.RemoveAt(existingIndex); // erase the original.
                }
                if (incomingRule != null)
                {
                    // With any other action, such as Automatic, an overridden existing rule is
                    // kept and the incoming rule is dropped.
                    if ((existingRule != null && existingRule.Override && diff.Action != DiffAction.UseIncoming)) // never override existing rule
                    {
                        return;
                    }

                    // For example, an existing rule at index 4 is replaced at index 4, so rule
                    // order is kept; a rule that exists only in the input is appended at the end,
                    // and if the input has no such rule the existing one stays deleted.
                    if (existingIndex != -1)
                        output.Rules.Insert(existingIndex, incomingRule);
                    else
                        output.Rules.Add(incomingRule); // didn't exist in the target and didn't exist in the existing.
                }
            }
        }

        /// <summary>
        /// Replaces only the package IDs and custom data items of the row at the given index with
        /// the input row's entries; the row's other settings are left unchanged.
        /// </summary>
        private void MergePackageRow(RequirementsDocument input, RequirementsDocument output, String id)
        {
            int packageRowNum = Int32.Parse(id);

            // Update the Rows.
            output.Packages.Rows[packageRowNum].PackageIds.Clear();
            IList<string> pkgs = input.Packages.Rows[packageRowNum].PackageIds;
            foreach (string pkg in pkgs)
            {
                output.Packages.Rows[packageRowNum].PackageIds.Add(pkg);
            }

            output.Packages.Rows[packageRowNum].CustomDataItems.Clear();
            IList<CustomDataItem> customDataItems = input.Packages.Rows[packageRowNum].CustomDataItems;
            foreach (CustomDataItem item in customDataItems)
            {
                output.Packages.Rows[packageRowNum].CustomDataItems.Add(item);
            }
        }

        /// <summary>
        /// Replaces every package row with the input's row objects, in the input's order.
        /// </summary>
        private void MergePackages(RequirementsDocument input, RequirementsDocument output)
        {
            output.Packages.Rows.Clear();
            foreach (PackageRow row in input.Packages.Rows)
            {
                output.Packages.Rows.Add(row);
            }
        }

        private void MergeNotes(RequirementsDocument input, RequirementsDocument output, DiffItem diff)
        {
            // UseBoth keeps the stored notes and adds incoming notes whose hash does not match any
            // stored one; notes that differ but share a hash are dropped. Automatic takes the
            // incoming notes as UseIncoming does.
            if (diff.Action == DiffAction.None || diff.Action == DiffAction.UseIncoming || diff.Action == DiffAction.Automatic)
            {
                output.Notes.Clear();
                foreach (Note note in input.Notes)
                {
                    output.Notes.Add(note);
                }
            }
            else if (diff.Action == DiffAction.UseBoth)
            {
                // The stored note hashes are loaded first, so HashSet.Add returns false for any
                // incoming note whose hash is already present.
                HashSet<int> exitingNoteCodes = new HashSet<int>();
                foreach (Note note in output.Notes)
                {
                    exitingNoteCodes.Add(MergeNoteHelper.GetHashCode(note));
                }
                foreach (Note note in input.Notes)
                {
                    int code = MergeNoteHelper.GetHashCode(note);
                    // Because each added hash also goes into the set, two incoming notes with the
                    // same hash are added only once.
                    if (exitingNoteCodes.Add(code)) // add the note only if it does not already exist
                    {
                        output.Notes.Add(note);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the document-level properties, including the Override flag, from the input;
        /// properties not listed here keep their existing values.
        /// </summary>
        private void MergeProperties(RequirementsDocument input, RequirementsDocument output)
        {
            output.DisplayName = input.DisplayName;
            output.FormName = input.FormName;
            output.Organization = input.Organization;
            output.Override = input.Override;
            output.RevisionDate = input.RevisionDate;
            output.State = input.State;
            output.Style = input.Style;
            output.TransactionSchemaURI = input.TransactionSchemaURI;
            output.XTemplatePath = input.XTemplatePath;
        }

        /// <summary>
        /// Transactions are matched by Name; the incoming one is appended at the end rather than
        /// put back in the old position, and if the input has none, the existing transaction is
        /// deleted.
        /// </summary>
        private void MergeTransaction(RequirementsDocument input, RequirementsDocument output, String id)
        {
            Transaction inputTransactions = input.Transactions.Where(t => t.Name == id).FirstOrDefault();
            Transaction existingTransactions = output.Transactions.Where(t => t.Name == id).FirstOrDefault();

            // we'll assume for now that only the override flags have been changed, but nothing within the transaction.
            if (null != existingTransactions) output.Transactions.Remove(existingTransactions);
            if (null != inputTransactions) output.Transactions.Add(inputTransactions);
        }

        /// <summary>
        /// Replaces the output's whole xTemplate content with a deep copy of the input's root
        /// element.
        /// </summary>
        private void MergeXTemplate(RequirementsDocument input, RequirementsDocument output)
        {
            StaticRequirementsDocument inDoc = (StaticRequirementsDocument)input;
            StaticRequirementsDocument outDoc = (StaticRequirementsDocument)output;

            XmlNode root = outDoc.xTemplate.ImportNode(inDoc.xTemplate.DocumentElement, true);
            // An XmlDocument allows only one document element, so the old root must be removed
            // before the imported one is appended.
            outDoc.xTemplate.RemoveChild(outDoc.xTemplate.DocumentElement);
            outDoc.xTemplate.AppendChild(root);
        }

        /// <summary>
        /// Replaces the output's profile instance with the given Name by the input's one, appending
        /// it at the end; when the input has none, the existing instance is deleted.
        /// </summary>
        private void MergeProfileInstance(RequirementsDocument input, RequirementsDocument output, String id)
        {
            DynamicRequirementsDocument input2 = new DynamicRequirementsDocument();
            DynamicRequirementsDocument output2 = new DynamicRequirementsDocument();
            output2 = (DynamicRequirementsDocument)output;
            input2 = (DynamicRequirementsDocument)input;
            ProfileInstance inputInstance = null;
            ProfileInstance existingInstance = null;

            // The loops do not stop at the first match, so the last instance with a matching name
            // is used in each document.
            foreach (ProfileInstance pi in input2.ProfileInstances)
            {
                if (pi.Name == id)
                {
                    inputInstance = pi;
                }
            }

            foreach (ProfileInstance pi in output2.ProfileInstances)
            {
                if (pi.Name == id)
                {
                    existingInstance = pi;
                }
            }

            // The existing instance is removed before the incoming one is added, so the list never
            // holds both under the same name.
            if (null != existingInstance)
            {
                output2.ProfileInstances.Remove(existingInstance);
            }

            if (null != inputInstance)
            {
                output2.ProfileInstances.Add(inputInstance);
            }
        }

        /// <summary>
        /// Replaces the first iterator rule of the output with the input's first iterator rule; if
        /// the input has none, the output's first one is removed.
        /// </summary>
        private void MergeStaticIterator(RequirementsDocument input, RequirementsDocument output)
        {
            StaticRequirementsDocument inDoc = (StaticRequirementsDocument)input;
            StaticRequirementsDocument outDoc = (StaticRequirementsDocument)output;

            // clear out and replace the rule (there can only be one).
            if (outDoc.IteratorRules.Count > 0) outDoc.IteratorRules.RemoveAt(0);

            if (inDoc.IteratorRules.Count > 0) 
            {
                outDoc.IteratorRules.Add(inDoc.IteratorRules[0]);
            }
        }

        /// <summary>
        /// Replaces the first instance display rule of the output with the input's first one; if
        /// the input has none, the output's first one is removed.
        /// </summary>
        private void MergeStaticInstanceDisplayName(RequirementsDocument input, RequirementsDocument output)
        {
            StaticRequirementsDocument inDoc = (StaticRequirementsDocument)input;
            StaticRequirementsDocument outDoc = (StaticRequirementsDocument)output;

            // clear out and replace the rule (there can only be one).
            if (outDoc.InstanceDisplayRules.Count > 0) outDoc.InstanceDisplayRules.RemoveAt(0);

            if (inDoc.InstanceDisplayRules.Count > 0)
            {
                outDoc.InstanceDisplayRules.Add(inDoc.InstanceDisplayRules[0]);
            }
        }
    }
}
