/*
 * Compares one requirements document against the chain of parent documents it inherits from, and
 * classifies each item as Overridden, InheritedUpToDate, InheritedOutOfDate or New; the template
 * can also be OverriddenAndOutOfSync. analyze runs the work on the caller's thread and returns the
 * result, while analyzeAsync runs the same worker on a thread-pool thread and reports only through
 * AnalysisComplete. The worker first cuts the parent chain, then checks unreferenced rules and the
 * packages with their rows and rules. After that it checks virtual outline nodes for a dynamic
 * document, or the iterator rule, the display-name rule and the template for a static one. Each
 * status method follows Parent links upward until an ancestor marks the matching item as override,
 * or the chain ends, and compares the current item with the one found there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Schema = SchemaInterface;
using System.Threading;

namespace Requirements.Precedence
{
    /// <summary>
    /// mAsync and mInvokeObject are overwritten by each call to analyze or analyzeAsync, so the
    /// mode in effect is the one set by the most recent call on this instance.
    /// </summary>
    class PrecedenceAnalysis
    {
        /// <summary>
        /// Raised only in async mode, once on success and once with the exception on failure. It
        /// carries the feedback gathered so far.
        /// </summary>
        public event EventHandler<AnalysisCompleteArgs> AnalysisComplete;

        /// <summary>
        /// Set only by analyzeAsync. When it is non-null, invokeAnalysisComplete marshals the event
        /// through it; when it is null, the event is raised on the worker thread.
        /// </summary>
        private ISynchronizeInvoke mInvokeObject;
        /// <summary>
        /// When true, the worker reports through AnalysisComplete and swallows failures into the
        /// event args; when false, failures are wrapped and rethrown to the caller of analyze.
        /// </summary>
        private bool mAsync;
        /// <summary>
        /// Element names treated as virtual: outlines of dynamic documents are searched for them,
        /// and DiffOverrideNodes empties them before comparing.
        /// </summary>
        private IList<string> mVirtualNodes;

        /// <summary>
        /// Uses the shared Outline.VirtualNodes list as the set of virtual element names.
        /// </summary>
        public PrecedenceAnalysis()
            : this(Outline.VirtualNodes)
        { }

        /// <summary>
        /// The list is stored as given, and later lookups read it directly.
        /// </summary>
        public PrecedenceAnalysis(IList<string> virtualNodes)
        {
            mVirtualNodes = virtualNodes;
        }

        /// <summary>
        /// Returns at once, with the document passed as the work-item state. The worker's return
        /// value is discarded on this path, so results arrive only through AnalysisComplete.
        /// </summary>
        public void analyzeAsync(InheritedDocument currentDocument, ISynchronizeInvoke invokeObject)
        {
            mInvokeObject = invokeObject;
            mAsync = true;
            ThreadPool.QueueUserWorkItem(analyzeAsyncThread, currentDocument);
        }

        private void analyzeAsyncThread(object o)
        {
            // A state that is not an InheritedDocument becomes null here. The exception that
            // follows is raised inside the worker's try block, so it is reported through the event
            // rather than thrown.
            InheritedDocument currentDocument = o as InheritedDocument;
            analyzeWorker(currentDocument);        
        }

        public AnalysisCompleteArgs analyze(InheritedDocument currentDocument)
        {
            // Synchronous mode: nothing is raised through AnalysisComplete, and any failure
            // reaches the caller as an exception wrapping the original one.
            mAsync = false;
            return analyzeWorker(currentDocument);
        }

        /// <summary>
        /// Builds the list in a fixed order: unreferenced data-grid rules, then the package
        /// entries, then either the virtual outline nodes (dynamic) or the iterator rule,
        /// display-name rule and template (static). Any exception from a status method stops the
        /// scan at that point.
        /// </summary>
        private AnalysisCompleteArgs analyzeWorker(InheritedDocument currentDocument)
        {
            // Must run before any status method, because they all follow Parent links. This call
            // can permanently shorten the chain held by the document objects.
            VerifyInheritanceChain(currentDocument);

            // Collects results across all steps. On failure the partial list is handed to the
            // event together with the exception.
            List<ObjectStatus> feedbackList = new List<ObjectStatus>();
            try
            {
                foreach (DataGridRule rule in currentDocument.RequirementsDoc.Rules)
                {
                    // Rules marked IsReferenced are left out of the analysis entirely.
                    if (!rule.IsReferenced)
                        feedbackList.Add(GetStatusOfRule(rule, currentDocument, PrecedenceObjectType.DataGridRule));
                }
                // Packages may add one entry, or a row entry plus two rule entries per row,
                // depending on GetStatusOfPackages.
                GetStatusOfPackages(currentDocument.RequirementsDoc.Packages, currentDocument, feedbackList);
                
                if(currentDocument.RequirementsDoc is DynamicRequirementsDocument)
                {
                    DynamicRequirementsDocument dynDoc = (DynamicRequirementsDocument)currentDocument.RequirementsDoc;
                    foreach (string virtualNode in mVirtualNodes)
                    {
                        // Searches the whole outline of the current document with
                        // descendant-or-self, so nested virtual nodes are each analyzed as well as
                        // their containers.
                        foreach(XmlNode node in dynDoc.Outline.Document.SelectNodes("descendant-or-self::" + virtualNode))
                        {
                            // Only analyze virtual nodes that are not referenced.
                            if (null == node.SelectSingleNode("ancestor::ContentReference"))
                                feedbackList.Add(GetStatusOfNode(node, currentDocument));
                        }
                    }
                    // The async result is raised here inside the try. The method still goes on to
                    // return its own args at the end.
                    if (mAsync)
                        invokeAnalysisComplete(new AnalysisCompleteArgs(feedbackList, currentDocument, null));
                }
                else if (currentDocument.RequirementsDoc is StaticRequirementsDocument)
                {
                    StaticRequirementsDocument statDoc = (StaticRequirementsDocument)currentDocument.RequirementsDoc;
                    // Only the first iterator rule and the first display-name rule are analyzed;
                    // GetStatusOfRule compares them with the first entry of the same list in each
                    // ancestor.
                    if(statDoc.IteratorRules.Count > 0) 
                    {
                        feedbackList.Add(GetStatusOfRule(statDoc.IteratorRules[0], currentDocument, PrecedenceObjectType.InstanceIteratorRule));
                    }

                    if(statDoc.InstanceDisplayRules.Count > 0)
                    {
                        feedbackList.Add(GetStatusOfRule(statDoc.InstanceDisplayRules[0], currentDocument, PrecedenceObjectType.InstanceDisplayNameRule));
                    }
                    // The template is always checked for a static document. It throws if any
                    // document left in the chain is not static.
                    feedbackList.Add(GetStatusOfXTemplate(currentDocument));
                    if (mAsync)
                        invokeAnalysisComplete(new AnalysisCompleteArgs(feedbackList, currentDocument, null));
                }
                else
                {
                    // Caught by the handler below, so in async mode this message reaches the event
                    // instead of the caller.
                    throw new Exception("Unknown type of document.");
                }
            }
            catch (Exception exc)
            {
                // Async mode passes the partial list and the original exception to the event; sync
                // mode throws a new exception with the original as its inner exception.
                if(mAsync)
                    invokeAnalysisComplete(new AnalysisCompleteArgs(feedbackList, currentDocument, exc));
                else
                    throw new Exception("Unable to analyze precedence", exc);
            }
            
            // Reached on success in both modes and after an async failure. The exception field of
            // this returned value is always null.
            return new AnalysisCompleteArgs(feedbackList, currentDocument, null);
        }

        /// <summary>
        /// Walks up from doc to the first parent whose RequirementsDoc.Override is false, keeps
        /// that parent, and sets its Parent to null so the walk ends there. Example: with
        /// doc→A(Override true)→B(false)→C, cur=doc passes over A, then at cur=A the parent B fails
        /// the test and B.Parent becomes null, leaving doc→A→B.
        /// </summary>
        private void VerifyInheritanceChain(InheritedDocument doc)
        {
            InheritedDocument cur = doc;
            while (cur != null)
            {
                if (cur.Parent != null &&
                    !cur.Parent.RequirementsDoc.Override)
                {
                    // This changes the shared document objects, not a copy, so later analyses see
                    // the shortened chain too.
                    cur.Parent.Parent = null;
                    break;
                }
                cur = cur.Parent;
            }
        }

        /// <summary>
        /// Finds the same element in each ancestor's outline by name, and by ID when the current
        /// node has one. It stops at the first ancestor whose copy has override="true", compared
        /// case-insensitively, and then classifies the current node against that copy.
        /// </summary>
        private ObjectStatusNode GetStatusOfNode(XmlNode currentNode, InheritedDocument currentDoc)
        {
            XmlNode selectedNode = null;
            XmlAttribute attr;
            InheritedDocument firstOverride = null;

            // firstOverride ends as the ancestor where the walk stopped, or as the topmost
            // ancestor when no copy is marked override.
            InheritedDocument cur = currentDoc.Parent;
            while (cur != null)
            {
                firstOverride = cur;
                DynamicRequirementsDocument dynDoc = cur.RequirementsDoc as DynamicRequirementsDocument;
                // Every ancestor reached must be dynamic. A static parent aborts the whole
                // analysis through the worker's handler.
                if (dynDoc == null)
                    throw new Exception("Inherited document is not dynamic.");

                attr = currentNode.Attributes["ID"];
                // Example: <Section ID="S1"> builds descendant-or-self::Section[@ID='S1']. Without
                // an ID attribute, the first element of that name in the ancestor's outline is
                // used.
                if (attr != null)
                    selectedNode = dynDoc.Outline.Document.SelectSingleNode("descendant-or-self::" + currentNode.Name + "[@ID='" + attr.Value + "']");
                else
                    selectedNode = dynDoc.Outline.Document.SelectSingleNode("descendant-or-self::" + currentNode.Name);
        
                // selectedNode is reassigned on every pass, so when the walk runs off the top it
                // holds the topmost ancestor's match, or null.
                if (selectedNode != null)
                {
                    attr = selectedNode.Attributes["override"];
                    if (attr != null && string.Equals(attr.Value, "true", StringComparison.OrdinalIgnoreCase))
                        break;
                }
                cur = cur.Parent;
            }

            // Only true when currentDoc has no parent. The status then depends only on the node's
            // own override flag, and no source organization is named.
            if (firstOverride == null)
            {
                if (Outline.IsOverride(currentNode))
                    return new ObjectStatusNode(currentNode,
                                    (DynamicRequirementsDocument)currentDoc.RequirementsDoc,
                                    null,
                                    "N/A",
                                    null,
                                    PrecedenceObjectStatus.Overridden);
                else
                    return new ObjectStatusNode(currentNode,
                                    (DynamicRequirementsDocument)currentDoc.RequirementsDoc,
                                    null,
                                    "N/A",
                                    null,
                                    PrecedenceObjectStatus.InheritedUpToDate);
        
            }
            // With a match, the node's own override="true" wins over any difference. Otherwise
            // DiffOverrideNodes decides between out of date and up to date.
            if (selectedNode != null)
            {
                attr = currentNode.Attributes["override"];
                if (attr != null && string.Equals(attr.Value, "true", StringComparison.OrdinalIgnoreCase))
                    return new ObjectStatusNode(currentNode,
                                    (DynamicRequirementsDocument)currentDoc.RequirementsDoc,
                                    selectedNode,
                                    firstOverride.OrganizationName,
                                    firstOverride.RequirementsDoc,
                                    PrecedenceObjectStatus.Overridden);
                else if (DiffOverrideNodes(currentNode, selectedNode, mVirtualNodes, true))
                    return new ObjectStatusNode(currentNode,
                                    (DynamicRequirementsDocument)currentDoc.RequirementsDoc,
                                    selectedNode,
                                    firstOverride.OrganizationName,
                                    firstOverride.RequirementsDoc,
                                    PrecedenceObjectStatus.InheritedOutOfDate);
                else
                    return new ObjectStatusNode(currentNode,
                                    (DynamicRequirementsDocument)currentDoc.RequirementsDoc,
                                    selectedNode,
                                    firstOverride.OrganizationName,
                                    firstOverride.RequirementsDoc,
                                    PrecedenceObjectStatus.InheritedUpToDate);
            }
            else
                return new ObjectStatusNode(currentNode,
                                    (DynamicRequirementsDocument)currentDoc.RequirementsDoc,
                                    selectedNode,
                                    currentDoc.OrganizationName,
                                    currentDoc.RequirementsDoc,
                                    PrecedenceObjectStatus.New);
        }

        /// <summary>
        /// Works like GetStatusOfNode for rules. Data-grid rules are matched by Name in dynamic
        /// ancestors and by Page and Fuid in static ones, while instance rules use the ancestor's
        /// first iterator or display-name rule. The walk stops at the first match whose Override is
        /// set.
        /// </summary>
        private ObjectStatusDataGridRule GetStatusOfRule(DataGridRule currentRule,
                                                        InheritedDocument currentDoc, 
                                                        PrecedenceObjectType objectType)
        {
            DataGridRule ruleToCheck = null;
            InheritedDocument firstOverride = null;

            InheritedDocument cur = currentDoc.Parent;
            while (cur != null)
            {
                firstOverride = cur;
                RequirementsDocument parentDoc = cur.RequirementsDoc;

                //Update ruleToCheck
                ruleToCheck = null;

                // Data-grid rules are matched by the type of each ancestor document; the other
                // object types assume every ancestor is static.
                if(objectType == PrecedenceObjectType.DataGridRule)
                {
                    // Parent doc is dynamic
                    if (parentDoc is DynamicRequirementsDocument)
                    {
                        DeepObservableCollection<DataGridRule> rules = parentDoc.Rules;

                        // Name matching is an exact string comparison, and only the first matching
                        // rule in the ancestor is used.
                        IEnumerable<DataGridRule> ruleList = rules.Where(r => r.Name == currentRule.Name);
                        if (ruleList.Count() > 0)
                            ruleToCheck = ruleList.First();
                    }
                    else if (parentDoc is StaticRequirementsDocument)
                    {
                        // A static ancestor can only be compared with a StaticDataRule, so any
                        // other rule type aborts the analysis.
                        StaticDataRule sRule = currentRule as StaticDataRule;
                        if (sRule == null)
                            throw new Exception("Document contains a rule that is not static.");

                        // Each rule in the static ancestor is cast to StaticDataRule while it is
                        // enumerated, and the first one with equal Page and Fuid is taken.
                        foreach (StaticDataRule iRule in parentDoc.Rules)
                        {
                            if (iRule.Page == sRule.Page && iRule.Fuid == sRule.Fuid)
                            {
                                ruleToCheck = iRule;
                                break;
                            }
                        }
                    }
                    else
                        throw new Exception("Unknown type of document.");
                }
                else
                {
                    // A direct cast, so a dynamic ancestor in the chain throws
                    // InvalidCastException for the instance rule types.
                    StaticRequirementsDocument statDoc = 
                        (StaticRequirementsDocument)parentDoc;

                    if (objectType == PrecedenceObjectType.InstanceDisplayNameRule)
                    {
                        if (statDoc.InstanceDisplayRules.Count > 0)
                            ruleToCheck = statDoc.InstanceDisplayRules[0];
                    }
                    else if(objectType == PrecedenceObjectType.InstanceIteratorRule)
                    {
                        if (statDoc.IteratorRules.Count > 0)
                            ruleToCheck = statDoc.IteratorRules[0];
                    }
                    else
                        throw new Exception("Unknown rule location.");
                }
                // An ancestor rule marked Override ends the walk. A missing or non-override rule
                // lets it continue, and the match from the last ancestor visited is kept.
                if (ruleToCheck != null && ruleToCheck.Override)
                    break;

                cur = cur.Parent;
            }

            // No parent at all: the status comes from the rule's own Override flag, with "N/A" as
            // the source.
            if (firstOverride == null)
            {
                if (currentRule.Override)
                    return new ObjectStatusDataGridRule(currentRule,
                                                         null,
                                                         "N/A",
                                                         null,
                                                         PrecedenceObjectStatus.Overridden,
                                                         objectType);
                else
                    return new ObjectStatusDataGridRule(currentRule,
                                                         null,
                                                         "N/A",
                                                         null,
                                                         PrecedenceObjectStatus.InheritedUpToDate,
                                                         objectType);
                
            }
            // Override beats content. Otherwise Equals(ruleToCheck, true) decides whether the
            // inherited copy has drifted. When no ancestor had a match, the rule is New and is
            // attributed to the current document.
            if (ruleToCheck != null)
            {
                if (currentRule.Override)
                    return new ObjectStatusDataGridRule(currentRule,
                                                         ruleToCheck,
                                                         firstOverride.OrganizationName,
                                                         firstOverride.RequirementsDoc,
                                                         PrecedenceObjectStatus.Overridden,
                                                         objectType);
                else if (!currentRule.Equals(ruleToCheck, true))
                    return new ObjectStatusDataGridRule(currentRule,
                                                         ruleToCheck,
                                                         firstOverride.OrganizationName,
                                                         firstOverride.RequirementsDoc,
                                                         PrecedenceObjectStatus.InheritedOutOfDate,
                                                         objectType);
                else
                    return new ObjectStatusDataGridRule(currentRule,
                                                         ruleToCheck,
                                                         firstOverride.OrganizationName,
                                                         firstOverride.RequirementsDoc,
                                                         PrecedenceObjectStatus.InheritedUpToDate,
                                                         objectType);
            }
            else
                return new ObjectStatusDataGridRule(currentRule,
                                                     ruleToCheck,
                                                     currentDoc.OrganizationName,
                                                     currentDoc.RequirementsDoc,
                                                     PrecedenceObjectStatus.New,
                                                     objectType);
        }

        /// <summary>
        /// When the current packages are overridden, a single Overridden entry is added and nothing
        /// else. Otherwise the ancestor found by the walk supplies the comparison: different row
        /// counts or different package-id sets give one InheritedOutOfDate entry. Only when those
        /// match are the row entries and the two rule entries for each row added.
        /// </summary>
        private void GetStatusOfPackages(Packages pkgs, InheritedDocument currentDoc, List<ObjectStatus> feedbackList)
        {
            if (pkgs.Override)
            {
                feedbackList.Add(new ObjectStatusPackages(pkgs, 
                                                          currentDoc.OrganizationName, 
                                                          currentDoc.RequirementsDoc, 
                                                          PrecedenceObjectStatus.Overridden));
                return;
            }

            InheritedDocument firstOverride = null;

            // Find if a parent overrides the packages
            InheritedDocument cur = currentDoc.Parent;
            while (cur != null)
            {
                firstOverride = cur;
                // Also stops at the root. firstOverride is therefore the topmost ancestor when
                // none overrides, and it is null only without a parent.
                if (firstOverride.RequirementsDoc.Packages.Override ||
                    firstOverride.Parent == null)
                    break;
                cur = cur.Parent;
            }
            // Set both for a row-count mismatch and for any row whose PackageIds differ, despite
            // the name.
            bool suggestionsAreDifferentSize = false;
            Packages curPackages = currentDoc.RequirementsDoc.Packages;
            Packages parentPackages = null;
            if (firstOverride != null)
            {
                parentPackages = firstOverride.RequirementsDoc.Packages;
                // Counts must match before the loop below, because it indexes parentPackages.Rows
                // with the current row index.
                if (firstOverride.RequirementsDoc.Packages.Rows.Count != currentDoc.RequirementsDoc.Packages.Rows.Count)
                    suggestionsAreDifferentSize = true;
                else
                {
                    for (int i = 0; i < curPackages.Rows.Count; i++)
                    {
                        // Compared as unordered sets: ["a","b"] against ["b","a"] counts as equal.
                        if (!StringListsAreEqual(curPackages.Rows[i].PackageIds,
                                                parentPackages.Rows[i].PackageIds))
                            suggestionsAreDifferentSize = true;
                    }
                }

                if (suggestionsAreDifferentSize)
                {
                    feedbackList.Add(new ObjectStatusPackages(currentDoc.RequirementsDoc.Packages,
                                                              firstOverride.OrganizationName,
                                                              firstOverride.RequirementsDoc,
                                                              PrecedenceObjectStatus.InheritedOutOfDate));
                    return;
                }
            }
            // With no parent, parentPackages stays null. Non-override rows then get no row entry,
            // but still get their two rule entries.
            for (int i = 0; i < curPackages.Rows.Count; i++)
            {
                if (curPackages.Rows[i].Override)
                {
                    // Overridden rows are reported against the parent row at the same index, which
                    // is in range because the row counts matched above.
                    if (parentPackages != null)
                        feedbackList.Add(new ObjectStatusPackageRow(i,
                                                                    curPackages.Rows[i],
                                                                    parentPackages.Rows[i],
                                                                    firstOverride.OrganizationName,
                                                                    firstOverride.RequirementsDoc,
                                                                    PrecedenceObjectStatus.Overridden));
                    else
                        feedbackList.Add(new ObjectStatusPackageRow(i,
                                                                    curPackages.Rows[i],
                                                                    null,
                                                                    "",
                                                                    null,
                                                                    PrecedenceObjectStatus.Overridden));
                }
                else
                {
                    // GetStatusOfPackageRow runs its own walk. That walk also stops on a row-level
                    // override, so it may compare against a different ancestor than firstOverride
                    // here.
                    if (parentPackages != null)
                        feedbackList.Add(GetStatusOfPackageRow(curPackages.Rows[i], i, currentDoc));
                }

                // The selection and suggestion rules are reported for every row, whatever the
                // row's own status.
                feedbackList.Add(
                    GetStatusOfPackageRule(curPackages.Rows[i].SelectionRule, 
                                           i, 
                                           currentDoc, 
                                           ObjectStatusPackageRule.PackageRuleType.Selection));
                feedbackList.Add(
                    GetStatusOfPackageRule(curPackages.Rows[i].SuggestionRule, 
                                           i, 
                                           currentDoc, 
                                           ObjectStatusPackageRule.PackageRuleType.Suggestion));
            }
        }

        /// <summary>
        /// Compares a row's selection or suggestion rule with the rule at the same row index in
        /// each ancestor. The walk stops at an overriding rule or at an ancestor whose whole
        /// Packages is overridden, then classifies the rule as the other status methods do.
        /// </summary>
        private ObjectStatusPackageRule GetStatusOfPackageRule(
            PackageRule currentRule, 
            int packageRowIndex, 
            InheritedDocument currentDoc, 
            ObjectStatusPackageRule.PackageRuleType type)
        {
            PackageRule compareRule = null;
            InheritedDocument firstOverride = null;

            InheritedDocument cur = currentDoc.Parent;
            while (cur != null)
            {
                firstOverride = cur;
                RequirementsDocument parentDoc = cur.RequirementsDoc;

                // An ancestor with fewer rows gives no rule to compare. If the walk ends there,
                // the rule is reported as New.
                if (packageRowIndex < parentDoc.Packages.Rows.Count)
                {
                    if (type == ObjectStatusPackageRule.PackageRuleType.Selection)
                        compareRule = parentDoc.Packages.Rows[packageRowIndex].SelectionRule;
                    else // Suggestion
                        compareRule = parentDoc.Packages.Rows[packageRowIndex].SuggestionRule;
                }
                else
                    compareRule = null;

                // && binds tighter than ||, so this reads (compareRule != null &&
                // compareRule.Override) || parentDoc.Packages.Override. A package-level override
                // stops the walk even when the row is missing.
                if (compareRule != null && compareRule.Override || 
                    parentDoc.Packages.Override)
                    break;
                cur = cur.Parent;
            }

            // No parent: the status comes from the rule's own Override flag alone.
            if (firstOverride == null)
            {
                if (currentRule.Override)
                    return new ObjectStatusPackageRule(type,
                                                       packageRowIndex,
                                                        currentRule,
                                                         null,
                                                         "N/A",
                                                         null,
                                                         PrecedenceObjectStatus.Overridden);
                else
                    return new ObjectStatusPackageRule(type,
                                                       packageRowIndex,
                                                        currentRule,
                                                         null,
                                                         "N/A",
                                                         null,
                                                         PrecedenceObjectStatus.InheritedUpToDate);

            }
            // Same precedence as for data-grid rules: override first, then Equals(compareRule,
            // true) for drift, and New against the current document when nothing was found.
            if (compareRule != null)
            {
                if (currentRule.Override)
                    return new ObjectStatusPackageRule(type,
                                                       packageRowIndex,
                                                        currentRule,
                                                         compareRule,
                                                         firstOverride.OrganizationName,
                                                         firstOverride.RequirementsDoc,
                                                         PrecedenceObjectStatus.Overridden);
                else if (!currentRule.Equals(compareRule, true))
                    return new ObjectStatusPackageRule(type,
                                                       packageRowIndex,
                                                        currentRule,
                                                         compareRule,
                                                         firstOverride.OrganizationName,
                                                         firstOverride.RequirementsDoc,
                                                         PrecedenceObjectStatus.InheritedOutOfDate);
                else
                    return new ObjectStatusPackageRule(type,
                                                       packageRowIndex,
                                                        currentRule,
                                                         compareRule,
                                                         firstOverride.OrganizationName,
                                                         firstOverride.RequirementsDoc,
                                                         PrecedenceObjectStatus.InheritedUpToDate);
            }
            else
                return new ObjectStatusPackageRule(type,
                                                    packageRowIndex,
                                                     currentRule,
                                                     compareRule,
                                                     currentDoc.OrganizationName,
                                                     currentDoc.RequirementsDoc,
                                                     PrecedenceObjectStatus.New);
        }

        /// <summary>
        /// Compares one package row with the row at the same index up the chain. The walk stops at
        /// an overriding row or at an overriding Packages. Drift is judged only on CustomDataItems,
        /// by count and then pairwise Equals in order.
        /// </summary>
        private ObjectStatusPackageRow GetStatusOfPackageRow(
            PackageRow currentRule,
            int packageRowIndex, 
            InheritedDocument currentDoc)
        {
            InheritedDocument firstOverride = null;
            PackageRow compareRow = null;

            bool rowsAreDifferent = false;
            InheritedDocument cur = currentDoc.Parent;
            while (cur != null)
            {
                firstOverride = cur;
                RequirementsDocument parentDoc = cur.RequirementsDoc;

                // The row is read by index from every ancestor visited that has that many rows.
                if (packageRowIndex < parentDoc.Packages.Rows.Count)
                    compareRow = parentDoc.Packages.Rows[packageRowIndex];
                else
                    compareRow = null;

                // Same precedence as in GetStatusOfPackageRule: either an overriding row or a
                // whole-Packages override ends the walk.
                if (compareRow != null && compareRow.Override ||
                    parentDoc.Packages.Override)
                    break;
                
                cur = cur.Parent;
            }

            // Only reachable when currentDoc has no parent. GetStatusOfPackages calls this method
            // only when a parent's packages exist.
            if (firstOverride == null)
            {
                if (currentRule.Override)
                    return new ObjectStatusPackageRow(packageRowIndex, 
                                                        currentRule,
                                                         null,
                                                         "N/A",
                                                         null,
                                                         PrecedenceObjectStatus.Overridden);
                else
                    return new ObjectStatusPackageRow(packageRowIndex,
                                                        currentRule,
                                                         null,
                                                         "N/A",
                                                         null,
                                                        PrecedenceObjectStatus.InheritedUpToDate);
            }
            if (compareRow != null)
            {
                // An overridden row is reported as Overridden without comparing its data items.
                if (currentRule.Override)
                    return new ObjectStatusPackageRow(packageRowIndex,
                                                        currentRule,
                                                         compareRow,
                                                         firstOverride.OrganizationName,
                                                         firstOverride.RequirementsDoc,
                                                         PrecedenceObjectStatus.Overridden);
                else
                {
                    // Example: three items here and two in the parent is out of date at once. With
                    // equal counts, the first unequal pair at the same position sets the flag and
                    // stops the loop.
                    if (currentRule.CustomDataItems.Count != compareRow.CustomDataItems.Count)
                        rowsAreDifferent = true;
                    else
                    {
                        for (int i = 0; i < currentRule.CustomDataItems.Count; i++)
                        {
                            if (!currentRule.CustomDataItems[i].Equals(
                                 compareRow.CustomDataItems[i]))
                            {
                                rowsAreDifferent = true;
                                break;
                            }
                        }
                    }
                    if(rowsAreDifferent)
                        return new ObjectStatusPackageRow(packageRowIndex,
                                                        currentRule,
                                                         compareRow,
                                                         firstOverride.OrganizationName,
                                                         firstOverride.RequirementsDoc,
                                                         PrecedenceObjectStatus.InheritedOutOfDate);
                    else
                        return new ObjectStatusPackageRow(packageRowIndex,
                                                currentRule,
                                                 compareRow,
                                                 firstOverride.OrganizationName,
                                                 firstOverride.RequirementsDoc,
                                                 PrecedenceObjectStatus.InheritedUpToDate);
                }
            }
            else
                return new ObjectStatusPackageRow(packageRowIndex,
                                                    currentRule,
                                                     compareRow,
                                                     firstOverride.OrganizationName,
                                                     firstOverride.RequirementsDoc,
                                                     PrecedenceObjectStatus.New);
        }

        /// <summary>
        /// Requires the current document and every ancestor reached to be static. Walks to the
        /// first ancestor with XTemplateOverride, or to the root. An overridden template is checked
        /// by field hash, and an inherited one by comparing the two template document elements.
        /// </summary>
        private ObjectStatusXTemplate GetStatusOfXTemplate(InheritedDocument currentDoc)
        {
            InheritedDocument firstOverride = null;

            StaticRequirementsDocument curDoc = currentDoc.RequirementsDoc as StaticRequirementsDocument ;
            if (curDoc == null)
                throw new Exception("Document is not static.");

            bool currentXTemplateOverride = curDoc.XTemplateOverride;

            InheritedDocument cur = currentDoc.Parent;
            while (cur != null)
            {
                firstOverride = cur;
                StaticRequirementsDocument statDoc = cur.RequirementsDoc as StaticRequirementsDocument;
                if (statDoc == null)
                    throw new Exception("Inherited document is not static.");

                if (statDoc.XTemplateOverride)
                    break;
                cur = cur.Parent;
            }
            // No parent: the status comes from the document's own XTemplateOverride flag alone.
            if (firstOverride == null)
            {
                if (currentXTemplateOverride)
                    return new ObjectStatusXTemplate(
                        curDoc,
                            "N/A",
                             null,
                             PrecedenceObjectStatus.Overridden);
                else
                    return new ObjectStatusXTemplate(
                        curDoc,
                            "N/A",
                             null,
                             PrecedenceObjectStatus.InheritedUpToDate);
            }

            string hash;
            if (currentXTemplateOverride)
            {
                // A null or empty InheritedFieldHash skips the hash check, so the template is
                // reported as plain Overridden.
                if (!String.IsNullOrEmpty(curDoc.InheritedFieldHash))
                {
                    StaticRequirementsDocument firstOverrideStatDoc =
                        firstOverride.RequirementsDoc as StaticRequirementsDocument;
                    hash = firstOverrideStatDoc.FieldHash;
                    // A stored inherited hash that no longer equals the source ancestor's current
                    // FieldHash marks the override as out of sync with its source.
                    if (curDoc.InheritedFieldHash != hash)
                    {
                        return new ObjectStatusXTemplate(
                            curDoc,
                            firstOverride.OrganizationName,
                            firstOverride.RequirementsDoc,
                            PrecedenceObjectStatus.OverriddenAndOutOfSync);
                    }
                }
                return new ObjectStatusXTemplate(
                    curDoc,
                    firstOverride.OrganizationName,
                    firstOverride.RequirementsDoc,
                    PrecedenceObjectStatus.Overridden);
            }
            else
            {
                // The template is not overridden, so it is compared with the source ancestor's
                // template, passing the same "override" name list that DiffOverrideNodes uses. A
                // true result means they differ.
                bool requiresUpdate = XmlCompare.diffNodes(
                    curDoc.xTemplate.DocumentElement,
                    ((StaticRequirementsDocument)firstOverride.RequirementsDoc).xTemplate.DocumentElement,
                    true,
                    true,
                    new string[] { "override" },
                    null,
                    null,
                    null
                    );
                if (requiresUpdate)
                    return new ObjectStatusXTemplate(
                        curDoc,
                        firstOverride.OrganizationName,
                        firstOverride.RequirementsDoc,
                        PrecedenceObjectStatus.InheritedOutOfDate);
                else
                    return new ObjectStatusXTemplate(
                        curDoc,
                        firstOverride.OrganizationName,
                        firstOverride.RequirementsDoc,
                        PrecedenceObjectStatus.InheritedUpToDate);
            }
        }

        /// <summary>
        /// Treats the lists as sets of equal length: equal counts plus mutual containment. Example:
        /// ["a","a","b"] and ["a","b","b"] both have three entries and contain each other's values,
        /// so they count as equal.
        /// </summary>
        private bool StringListsAreEqual(IList<string> a, IList<string> b)
        {
            if (a.Count != b.Count)
                return false;

            // Verify every string in A is also in B
            foreach (string s in a)
            {
                if (!b.Contains(s))
                    return false;
            }

            // Verify every string in B is also in A
            foreach (string s in b)
            {
                if (!a.Contains(s))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing without subscribers. With an invoke object, the handler runs through
        /// Invoke, which waits for the handler to finish on the object's thread.
        /// </summary>
        private void invokeAnalysisComplete(AnalysisCompleteArgs resp)
        {
            if (AnalysisComplete != null)
            {
                if (mInvokeObject != null)
                {
                    // Tells apart a failure of Invoke itself, which falls back to a direct raise
                    // on this thread, from an exception thrown by a handler, which is rethrown.
                    bool invoked = false;
                    try
                    {
                        mInvokeObject.Invoke(new EventHandler<AnalysisCompleteArgs>(delegate(object sender, AnalysisCompleteArgs e)
                        {
                            invoked = true;
                            AnalysisComplete(sender, e);
                        }), new object[] { this, resp });
                    }
                    catch
                    {
                        if (invoked)
                            throw;
                        AnalysisComplete(this, resp);
                    }
                }
                else
                {
                    AnalysisComplete(this, resp);
                }
            }
        }

        /// <summary>
        /// Returns true when the two nodes differ once nested virtual nodes and ContentReference
        /// contents are emptied and unmatched formatting IDs are dropped; override attributes are
        /// passed in the ignore list. Only descendants are emptied, so the two root nodes keep
        /// their own attributes and direct content.
        /// </summary>
        public static bool DiffOverrideNodes(XmlNode nodeA, 
                                            XmlNode nodeB, 
                                            IList<string> virtualNodes,
                                            bool ignoreWhitespace)
        {
            // Deep imports into a scratch document, so the removals below change only copies and
            // leave both outlines untouched.
            XmlDocument tmpDoc = new XmlDocument();
            XmlNode node;
            node = tmpDoc.ImportNode(nodeA, true);
            RemoveVirtualDescendants(node, virtualNodes, true);
            XmlNode newNode;
            newNode = tmpDoc.ImportNode(nodeB, true);
            RemoveVirtualDescendants(newNode, virtualNodes, true);

            // If an ID is missing from the parent instance's formatting metadata then we can safely ignore the ID
            removeMismatchedElementIDs("InstanceFormattingMetadata", node, newNode);

            // The "override" name is passed in the string array, and
            // XmlCompare.PhraseTextNodeCompare is supplied as the text-node comparer.
            return XmlCompare.diffNodes(node, newNode, ignoreWhitespace, true, new String[] { "override" }, null, null, XmlCompare.PhraseTextNodeCompare);
        }

        /// <summary>
        /// If the element with elementName contains an ID attribute that is not in the other signature, remove the ID attribute
        /// </summary>
        /// <param name="elementName">Name of the element</param>
        /// <param name="nodeA">fragment to look for the element name</param>
        /// <param name="nodeB">fragment to look for the element name</param>
        private static void removeMismatchedElementIDs(string elementName, XmlNode nodeA, XmlNode nodeB)
        {
            // Example: if nodeA has InstanceFormattingMetadata ID="x" and nodeB has no such
            // element with ID "x", the ID attribute is removed from nodeA's copy.
            foreach (XmlNode iFormatNode in nodeA.SelectNodes("descendant-or-self::" + elementName + "[@ID]"))
            {
                if (nodeB.SelectSingleNode("descendant-or-self::" + elementName + "[@ID='" + iFormatNode.Attributes["ID"].Value + "']") == null)
                {
                    // ID is not found in documentB, remove the ID from documentA
                    iFormatNode.Attributes.RemoveNamedItem("ID");
                }
            }

            // The second pass runs after the first pass's removals, so it checks nodeB's IDs
            // against what is left in nodeA.
            foreach (XmlNode iFormatNode in nodeB.SelectNodes("descendant-or-self::" + elementName + "[@ID]"))
            {
                if (nodeA.SelectSingleNode("descendant-or-self::" + elementName + "[@ID='" + iFormatNode.Attributes["ID"].Value + "']") == null)
                {
                    // ID is not found in documentA, remove the ID from documentB
                    iFormatNode.Attributes.RemoveNamedItem("ID");
                }
            }
        }

        /// <summary>
        /// Walks children from last to first. Each virtual child, or ContentReference child when
        /// the flag is set, is emptied and trimmed of attributes but kept in place. Any other child
        /// that has children is searched recursively.
        /// </summary>
        private static void RemoveVirtualDescendants(XmlNode contextNode, IList<string> virtualNodes, bool removeContentReferenceContents)
        {
            if (contextNode.ChildNodes == null || contextNode.ChildNodes.Count == 0)
                return;

            for (int i = contextNode.ChildNodes.Count - 1; i > -1; i--)
            {
                XmlNode child = contextNode.ChildNodes[i];
                if (virtualNodes.Contains(child.Name) ||
                    (removeContentReferenceContents && child.Name == "ContentReference"))
                {
                    // Removes every child node, text included, so only the element and its kept
                    // attributes take part in the comparison.
                    while (child.FirstChild != null)
                    {
                        child.RemoveChild(child.FirstChild);
                    }
                    // Remove all but the 'ID' attribute to ensure that other attributes do not cause unnecessary out-of-date problems.
                    // If we want to show out-of-date rules with different attributes we'll need to revisit this.
                    for (int j = child.Attributes.Count - 1; j >= 0; j--)
                    {
                        // ID, sourceDocumentID and sourceDescription are kept. Every other
                        // attribute is removed, scanning from the end so each RemoveAt leaves the
                        // lower indexes valid.
                        if (child.Attributes[j].Name != "ID" &&
                            child.Attributes[j].Name != "sourceDocumentID" &&
                            child.Attributes[j].Name != "sourceDescription")
                        {
                            child.Attributes.RemoveAt(j);
                        }
                    }
                    // The element is already emptied, so recursing into it would find nothing.
                    continue;
                }
                else if (child.ChildNodes != null && child.ChildNodes.Count > 0)
                {
                    RemoveVirtualDescendants(child, virtualNodes, removeContentReferenceContents);
                }
            }
        }
    }
}
