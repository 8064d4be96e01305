/*
 * Holds a static requirements document: an XTemplate XML copy, one set of iterator rules, one set
 * of instance display rules, and the inherited data rules, each of which maps a template field.
 * Field lists are read from the template's Pages and Fields, keyed by page, public name, BFO name
 * and Fuid, and hashed with MD5 so inherited templates can be compared. When precedence analysis
 * reports an inherited template as out of date, the field lists are compared, a subscriber is
 * asked how to merge, and rules are added, replaced or removed. Override state lives in the
 * template root's "override" attribute, and change events let subscribers confirm or cancel it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Collections.Specialized;

using Requirements.Repository.Merge;
using System.ComponentModel;
using System.Collections;
using Requirements.Parsing.Analysis;
using System.Security.Cryptography;
using Requirements.Precedence;
using Tallenex.Cae.SaxonXformHelper;

namespace Requirements
{
    public class StaticRequirementsDocument : RequirementsDocument
    {
        /// <summary>
        /// Both collections share one CollectionChanged handler, so added iterator and instance
        /// display rules are wired to this document the same way; property changes inside either
        /// subset go to InternalSubsetPropertyChanged.
        /// </summary>
        public StaticRequirementsDocument()
        {
            m_iteratorRules.CollectionChanged += new NotifyCollectionChangedEventHandler(m_iteratorRules_CollectionChanged);
            m_instanceDisplayRules.CollectionChanged += new NotifyCollectionChangedEventHandler(m_iteratorRules_CollectionChanged);
            this.InstanceDisplayRules.PropertyChanged += new PropertyChangedEventHandler(InternalSubsetPropertyChanged);
            this.IteratorRules.PropertyChanged += new PropertyChangedEventHandler(InternalSubsetPropertyChanged);
        }

        /// <summary>
        /// Owned template copy; SetXTemplate replaces its contents in place, so the readonly
        /// reference handed out by xTemplate stays valid across reloads.
        /// </summary>
        private readonly XmlDocument mXtmp = new XmlDocument();
        private readonly DeepObservableCollection<DataRule> m_instanceDisplayRules = new DeepObservableCollection<DataRule>();
        private readonly DeepObservableCollection<IteratorRule> m_iteratorRules = new DeepObservableCollection<IteratorRule>();

        private List<TokenError> mTokenErrors = new List<TokenError>();
        public override List<TokenError> TokenErrors
        {
            get { return mTokenErrors; }
            set { mTokenErrors = value; }
        }

        public override string Type { get { return "Static"; } }
        public XmlDocument xTemplate { get { return mXtmp; } }
        /// <summary>
        /// Reads the root's "override" attribute; a missing or non-boolean value gives false, since
        /// GetAttribute returns an empty string. The template must have a root element, or
        /// DocumentElement is null and the read throws.
        /// </summary>
        public bool XTemplateOverride
        {
            get
            {
                bool isOverride;
                if (!Boolean.TryParse(xTemplate.DocumentElement.GetAttribute("override"), out isOverride))
                {
                    return false;
                }
                return isOverride;
            }
            private set
            {
                // Nothing happens when the value is unchanged, so no confirmation or change event
                // is raised for a no-op.
                if (XTemplateOverride != value)
                {
                    if (this.ConfirmXTemplateOverrideChange != null)
                    {
                        // The first argument is null because turning the override on loads no
                        // other template; a handler can cancel through e.Cancel.
                        ConfirmXTemplateOverrideChangeArgs e = new ConfirmXTemplateOverrideChangeArgs(null, value, false, false);
                        this.ConfirmXTemplateOverrideChange(this, e);
                        if (e.Cancel) return;
                    }
                    SetXTemplateOverride(xTemplate, value);

                    if (this.XTemplateOverrideChanged != null) this.XTemplateOverrideChanged(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// MD5 field hash of the inherited document's template, taken when inheritance is set up,
        /// removed or merged; it is emptied when inheritance is broken.
        /// </summary>
        public string InheritedFieldHash { get; internal set; }

        public DeepObservableCollection<IteratorRule> IteratorRules
        {
            get { return m_iteratorRules; }
        }

        public DeepObservableCollection<DataRule> InstanceDisplayRules
        {
            get { return m_instanceDisplayRules; }
        }

        public event EventHandler<ConfirmXTemplateFieldMergeArgs> ConfirmXTemplateFieldMerge;
        public event EventHandler XTemplateOverrideChanged;
        public event EventHandler<ConfirmXTemplateOverrideChangeArgs> ConfirmXTemplateOverrideChange;

        /// <summary>
        /// Only Add and Remove are handled; other actions, such as the Reset raised by Clear, leave
        /// the rules' parent links as they were. Items are cast to DataGridRule, so both rule types
        /// must derive from it.
        /// </summary>
        void m_iteratorRules_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (DataGridRule rule in e.NewItems)
                {
                    // New rules get this document's lookahead DFAs, lexer rules and schema, so a
                    // rule added later analyses with the same tables as the existing ones.
                    rule.ParentOverrideObject = this;
                    rule.Analysis.LookaheadDFAs = mLookaheadDFAs;
                    rule.Analysis.LexerRules = mLexerRules;
                    rule.Schema = this.mSchema;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (DataGridRule rule in e.OldItems)
                {
                    // The parent link is cleared only if it still points here, so a rule already
                    // moved to another document keeps its new parent.
                    if (rule.ParentOverrideObject == this)
                    {
                        rule.ParentOverrideObject = null;
                    }
                }
            }
        }

        private static void SetXTemplateOverride(XmlDocument doc, bool isOverride)
        {
            // Writes "true" or "false" in lower case, which the getter's Boolean.TryParse reads
            // back.
            doc.DocumentElement.SetAttribute("override", isOverride.ToString().ToLower());
        }

        private void SetXTemplate(XmlDocument doc)
        {
            // The old content is cleared first, and ImportNode with deep = true copies the whole
            // root subtree. Later edits to the source document do not reach this copy, and only
            // the root element is carried over.
            mXtmp.RemoveAll();
            mXtmp.AppendChild(mXtmp.ImportNode(doc.DocumentElement, true));
        }

        public void AddXTemplateOverride(XmlDocument newXTemplate, bool force)
        {
            SetXTemplate(newXTemplate);
            AddXTemplateOverride(force);
        }

        /// <summary>
        /// With force the attribute is written directly, with no confirmation and no event from the
        /// setter; without force the setter asks subscribers and may be cancelled. In both paths
        /// XTemplateOverrideChanged is raised again at the end, even after a cancel.
        /// </summary>
        public void AddXTemplateOverride(bool force)
        {
            if (force)
            {
                SetXTemplateOverride(mXtmp, true);
            }
            else
            {
                this.XTemplateOverride = true; // This will ask the user for permission before changing the override status
            }
            if (this.XTemplateOverrideChanged != null) this.XTemplateOverrideChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reverts to the inherited template. force skips confirmation; a null inheritedObject
        /// keeps the current template and only clears the override flag.
        /// </summary>
        public void RemoveXTemplateOverride(ObjectStatusXTemplate inheritedObject, bool force)
        {
            if (!force)
            {
                XmlDocument xtemplateToLoad = null; // No xtemplate to load by default
                // The template that would be loaded is passed to the confirmation handler so it
                // can show or compare it before the change.
                if (inheritedObject != null) xtemplateToLoad = ((StaticRequirementsDocument)inheritedObject.InheritedDocument).xTemplate;
                // ask the user for confirmation
                ConfirmXTemplateOverrideChangeArgs args = new ConfirmXTemplateOverrideChangeArgs(xtemplateToLoad, false, false, false);
                // Like the property setter, the handler is only called when one is subscribed;
                // with no subscriber the removal goes ahead.
                if (this.ConfirmXTemplateOverrideChange != null) this.ConfirmXTemplateOverrideChange(this, args);
                if (args.Cancel) return;
            }

            if (inheritedObject != null)
            {
                // The inherited template is copied in and its field hash recorded, so later merges
                // can tell whether the parent's fields have changed since.
                SetXTemplate(((StaticRequirementsDocument)inheritedObject.InheritedDocument).xTemplate);
                InheritedFieldHash = ((StaticRequirementsDocument)inheritedObject.InheritedDocument).FieldHash;
            }
            SetXTemplateOverride(mXtmp, false);

            if (this.XTemplateOverrideChanged != null) this.XTemplateOverrideChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Dirty if the base or either rule subset is dirty; setting it pushes the same value to
        /// both subsets and the base.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                return base.Dirty || this.InstanceDisplayRules.Dirty || this.IteratorRules.Dirty;
            }
            set
            {
                this.InstanceDisplayRules.Dirty = value;
                this.IteratorRules.Dirty = value;
                base.Dirty = value;
            }
        }

        public override void SetSchema(SchemaInterface.Schema s)
        {
            base.SetSchema(s);

            // Both subsets get the new schema as well, matching what the CollectionChanged handler
            // gives newly added rules.
            foreach (DataGridRule rule in this.IteratorRules) rule.Schema = s;
            foreach (DataGridRule rule in this.InstanceDisplayRules) rule.Schema = s;
        }

        /// <summary>
        /// The rule argument is not used: every rule gets the first iterator rule's XPath contexts,
        /// and an empty IteratorRules throws.
        /// </summary>
        public override List<string> GetIteratorScope(DataGridRule rule)
        {
            return this.IteratorRules[0].GetXPathContexts();
        }

        /// <summary>
        /// The first iterator rule's XPaths are built with no context, and its contexts then scope
        /// the first instance display rule and every data rule. With no iterator rule the context
        /// list is empty.
        /// </summary>
        public override List<XPathInfo> GetXPaths()
        {
            List<XPathInfo> xpaths = new List<XPathInfo>();

            List<string> context;

            if (this.IteratorRules.Count > 0)
            {
                xpaths.AddRange(this.IteratorRules[0].GetXPaths(new List<string>()));
                context = this.IteratorRules[0].GetXPathContexts();
            }
            else
                context = new List<string>();

            if (this.InstanceDisplayRules.Count > 0)
                xpaths.AddRange(this.InstanceDisplayRules[0].GetXPaths(context));

            foreach (DataGridRule rule in this.Rules)
            {
                xpaths.AddRange(rule.GetXPaths(context));

                // mTokenErrors is appended to and not cleared here, so it grows on each call
                // unless replaced through the setter.
                mTokenErrors.AddRange(rule.TokenErrors);
            }

            return xpaths;
        }

        /// <summary>
        /// Finds the rule's position by PTR: the first instance display rule gets no suffix and the
        /// third gets "2", so an id of "Doc" gives "Doc_InstanceDisplayRule" and
        /// "Doc_InstanceDisplayRule2". A rule not in the list gets the list count as its suffix.
        /// </summary>
        public string GetNameForInstanceDisplayRule(DataGridRule rule)
        {
            int index = 0;
            foreach (DataGridRule r in this.InstanceDisplayRules)
            {
                if (r.PTR == rule.PTR) break;
                index++;
            }
            string suffix = "";
            if (index > 0) suffix = index.ToString();
            return this.TrimmedId + "_InstanceDisplayRule" + suffix;
        }

        /// <summary>
        /// Adds a template diff when the XML differs, marked Override if the other document
        /// overrides its template, then diffs the iterator and instance display subsets with
        /// Equals.
        /// </summary>
        public override IList<DiffItem> CompareTo(RequirementsDocument req)
        {
            List<DiffItem> list = new List<DiffItem>();
            list.AddRange(base.CompareTo(req));
            StaticRequirementsDocument doc = req as StaticRequirementsDocument;
            if (doc != null)
            {
                if (XmlCompare.diffNodes(this.xTemplate, doc.xTemplate))
                {
                    DiffItem item = new DiffItem(DiffType.XTemplate);
                    if (doc.XTemplateOverride) item.Override = true;
                    list.Add(item);
                }
                list.AddRange(RequirementsExtensions.Diff(this.IteratorRules, doc.IteratorRules, DiffType.StaticIterator, r => null, (l, r) => l.Equals(r)));
                list.AddRange(RequirementsExtensions.Diff(this.InstanceDisplayRules, doc.InstanceDisplayRules, DiffType.StaticInstanceDisplayName, r => null, (l, r) => l.Equals(r)));
            }
            return list;
        }

        /// <summary>
        /// Name and page must both match exactly; page is compared as a string. Every entry in
        /// Rules is cast to StaticDataRule in the foreach, so another rule type throws.
        /// </summary>
        public virtual StaticDataRule GetRule(string name, string page)
        {
            // First try to match the public name

            foreach (StaticDataRule rule in this.Rules)
                if ((rule.Name == name) && (rule.Page == page))
                    return rule;

            // Otherwise try matching the BFO name (which is stored in UniqueName)

            foreach (StaticDataRule rule in this.Rules)
                if ((rule.UniqueName == name) && (rule.Page == page))
                    return rule;

            return null;
        }

        /// <summary>
        /// Rules with IsReferenced set are left out on both sides, and the rest are paired by
        /// UniqueName.
        /// </summary>
        protected override IList<DiffItem> CompareRules(RequirementsDocument req)
        {
            IList<DataGridRule> referenceRules = new List<DataGridRule>();
            foreach (DataGridRule rule in req.Rules)
            {
                if (!rule.IsReferenced)
                {
                    referenceRules.Add(rule);
                }
            }
            IList<DataGridRule> currentRules = new List<DataGridRule>();
            foreach (DataGridRule rule in this.Rules)
            {
                if (!rule.IsReferenced)
                {
                    currentRules.Add(rule);
                }
            }

            return RequirementsExtensions.Diff(currentRules, referenceRules, DiffType.DataGridRule, r => r.UniqueName, (l, r) => l.Equals(r));
        }

        /// <summary>
        /// Recomputed on each read by parsing the template again, so it always reflects the current
        /// mXtmp.
        /// </summary>
        public string FieldHash
        {
            get
            {
                return BuildFieldHash(mXtmp);
            }
        }

        /// <summary>
        /// Returns fields sorted by the field list's own order, each with its page number (document
        /// order, starting at 1), public name, BFO name, Fuid, DataID and matching text or barcode
        /// target node.
        /// </summary>
        public static List<XTemplateField> GetFieldListFromXTemplate(XmlDocument doc)
        {
            //--------------------------------------------------------------------------
            // Copy namespaces from 'xfsl2' namespace... because that namespace may
            // not be explicitly defined ... want to minimize file modification as
            // much as possible
            //--------------------------------------------------------------------------
            XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
            // Every prefixed xmlns declaration anywhere in the document is registered, so prefixes
            // declared below the root still resolve; a default xmlns declaration has no prefix and
            // is not added.
            foreach (XmlNode node in doc.SelectNodes("descendant-or-self::*"))
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (attr.Prefix == "xmlns")
                    {
                        mgr.AddNamespace(attr.LocalName, attr.Value);
                    }
                }
            }

            //--------------------------------------------------------------------------
            // Acquire list of XTemplate fields
            //--------------------------------------------------------------------------
            CFieldList fieldList = new CFieldList();

            XmlNodeList pages = doc.DocumentElement.SelectNodes("descendant::Instance/Pages/Page", mgr);
            for (int i = 0; i < pages.Count; i++)
            {
                // Default is 1000 units per inch when CompositionInfo or its attribute is missing;
                // a non-numeric value makes int.Parse throw.
                int unitsPerInch = 1000;
                XmlElement cinfoNode = pages[i].SelectSingleNode("descendant::CompositionInfo") as XmlElement;
                if (cinfoNode != null && cinfoNode.HasAttribute("UnitsPerInch"))
                {
                    unitsPerInch = int.Parse(cinfoNode.Attributes["UnitsPerInch"].Value);
                }
                // Allowed vertical variance is an eighth of an inch: 1000 units per inch gives
                // 125. It is set again for each page on one shared list, so after the loop the
                // last page's value remains.
                int yVarianceAllowed = (int)((float)unitsPerInch * 0.125f);
                fieldList.yVariance = yVarianceAllowed;

                XmlNodeList fields = pages[i].SelectNodes("descendant::Field[@FieldName]", mgr);
                for (int j = 0; j < fields.Count; j++)
                {
                    string fieldName = fields[j].Attributes["FieldName"].Value;
                    // DataID and Fuid are read without checks, so a named field missing either
                    // attribute throws a NullReferenceException.
                    string dataID = fields[j].Attributes["DataID"].Value;
                    string fuid = fields[j].Attributes["Fuid"].Value;
                    
                    string publicName = null;
                    string bfoFieldName = null;
                    int k;
                    int start, end;
                    // A FieldName such as "PublicName:Foo;BFOFieldName:Bar" gives publicName "Foo"
                    // (start 11, ';' at 14) and bfoFieldName "Bar" (start 28, no later ';', so end
                    // is the string length 31). Without "PublicName:", both stay null and the
                    // fallbacks below apply.
                    if ((k = fieldName.IndexOf("PublicName:")) != -1)
                    {
                        publicName = "";
                        bfoFieldName = "";

                        start = k + "PublicName:".Length;
                        if ((end = fieldName.IndexOf(";", start + 1)) == -1)
                        {
                            end = fieldName.Length;
                        }
                        publicName = fieldName.Substring(start, end - start);

                        if ((k = fieldName.IndexOf("BFOFieldName:")) != -1)
                        {
                            start = k + "BFOFieldName:".Length;
                            if ((end = fieldName.IndexOf(";", start + 1)) == -1)
                            {
                                end = fieldName.Length;
                            }
                            bfoFieldName = fieldName.Substring(start, end - start);
                        }
                    }
                    // The target is looked up by Fuid on the same page, first as a TextTarget and
                    // then as a BarcodeTarget; it stays null if neither exists.
                    XmlNode textTarget = pages[i].SelectSingleNode("descendant::TextTarget[@Fuid='" + fuid + "']");
                    if (textTarget == null)
                    {
                        textTarget = pages[i].SelectSingleNode("descendant::BarcodeTarget[@Fuid='" + fuid + "']");
                    }

                    // If publicName or bfoFieldName are null then about it ... because
                    // we don't know how to resolve them well it seems that allowing
                    // publicName to be dataID and bfoFieldName to be fuid is the best
                    // we can do.
                    if (publicName == null || publicName.Length == 0)
                    {
                        // The fallback is the whole FieldName attribute, and for the BFO name the
                        // Fuid.
                        publicName = fieldName;
                    }
                    if (bfoFieldName == null || bfoFieldName.Length == 0)
                    {
                        bfoFieldName = fuid;
                    }
                    
                    // Pages are numbered by position, so the first Page element is page 1 whatever
                    // its own attributes say.
                    fieldList.Add(dataID, i + 1, publicName, bfoFieldName, fuid, textTarget, null);
                }
            }
            fieldList.Sort();
            return fieldList;
        }
        /// <param name="status">The status object that is merging; null if this merge doesn't have a status object to go along with it</param>
        public ConfirmXTemplateFieldMergeArgs CompareAndMergeFieldDifferences(XmlDocument otherXTemplate, XTemplateMergeTrigger trigger, ObjectStatusXTemplate status, bool newXTemplateOverrideValue)
        {
            // The old list is built from the current rules with an empty DataID and its own index
            // as order; a page that does not parse as an integer counts as page 1.
            List<XTemplateField> newFieldList = GetFieldListFromXTemplate(otherXTemplate);
            List<XTemplateField> oldFieldList = new List<XTemplateField>();
            int intPage;
            foreach (StaticDataRule rule in this.Rules)
            {
                intPage = int.TryParse(rule.Page, out intPage) ? intPage : 1;
                oldFieldList.Add(new XTemplateField("", intPage, rule.Name, rule.BFO, rule.Fuid, null, oldFieldList.Count, rule));
            }
            XTemplateFieldCompare compare = new XTemplateFieldCompare(oldFieldList, newFieldList);
            ConfirmXTemplateFieldMergeArgs args = new ConfirmXTemplateFieldMergeArgs(compare, trigger, status);

            // A subscriber reads the comparison and sets args.Action; only Merge changes the rules
            // here, and the args are returned so the caller can act on the other choices.
            if (this.ConfirmXTemplateFieldMerge != null) this.ConfirmXTemplateFieldMerge(this, args);

            if (args.Action == XTemplateMergeAction.Merge)
            {
                ResolveFieldDifferences(compare, newXTemplateOverrideValue);
            }
            return args;
        }

        /// <summary>
        /// Removed fields delete their rules, added fields create new rules, and changed fields
        /// replace the old rule with a clone carrying the new BFO, page and Fuid. All rules are
        /// then re-sorted to the new template's field order.
        /// </summary>
        private void ResolveFieldDifferences(XTemplateFieldCompare compare, bool newXTemplateOverrideValue)
        {
            List<XTemplateField> oldFieldList = compare.ListA;
            List<XTemplateField> newFieldList = compare.ListB;

            for (int i = 0; i < oldFieldList.Count; i++)
            {
                XTemplateField field = oldFieldList[i];
                if (compare.IsRemoved(field))
                {
                    this.Rules.Remove((DataGridRule)field.rule);
                }
            }
            // The new list is walked from the end; order does not matter for the result because
            // every rule is re-sorted afterwards.
            for (int i = newFieldList.Count-1; i >= 0; i--)
            {
                XTemplateField field = newFieldList[i];
                if (compare.IsAdded(field))
                {
                    StaticDataRule newRule = new StaticDataRule { 
                        Name = field.publicName, 
                        BFO = field.bfoFieldName, 
                        Page = field.pageNumber.ToString(), 
                        Fuid = field.fuid 
                    };
                    // A new rule is marked overridden only when this document overrides and the
                    // caller asks for the new template to be an override.
                    if (this.Override)
                    {
                        if (newXTemplateOverrideValue)
                            newRule.Override = true;
                    }
                    this.Rules.Add(newRule);
                }
                else if (compare.IsChanged(field))
                {
                    XTemplateField oldField = (XTemplateField)field.changeLink;
                    // The clone keeps the old rule's name and settings; it is added before the old
                    // rule is removed.
                    StaticDataRule newRule = (oldField.rule.Clone() as StaticDataRule);
                    newRule.BFO = field.bfoFieldName;
                    newRule.Page = field.pageNumber.ToString();
                    newRule.Fuid = field.fuid;
                    newRule.Override = oldField.rule.Override;
                    this.Rules.Add(newRule);
                    this.Rules.Remove((DataGridRule)oldField.rule);
                }
            }
            // Rules are copied out, sorted against the new field list, then cleared and re-added
            // so the collection follows the template order.
            List<StaticDataRule> fieldRules = new List<StaticDataRule>();
            foreach (StaticDataRule rule in this.Rules)
            {
                fieldRules.Add(rule);
            }
            XTemplateFieldSort fieldSort = new XTemplateFieldSort(newFieldList);
            fieldRules.Sort(fieldSort);
            this.Rules.Clear();
            foreach (DataGridRule rule in fieldRules)
            {
                this.Rules.Add(rule);
            }
        }

        private static string BuildFieldHash(XmlDocument xtemplate)
        {
            StringBuilder fieldSig = new StringBuilder();
            // Build a single string of critical XTemplate values which can then be hashed for comparison
            foreach (XTemplateField field in StaticRequirementsDocument.GetFieldListFromXTemplate(xtemplate))
            {
                fieldSig.Append(field.publicName + ":");
                fieldSig.Append((field.pageNumber) + ":");
                fieldSig.Append(field.fuid + ":");
            }

            MD5CryptoServiceProvider hashAlgorithm = new MD5CryptoServiceProvider();
            if (fieldSig.Length == 0)
            {
                return "";
            }
            string fieldSigStr = fieldSig.ToString();
            // The signature is ASCII-encoded, so non-ASCII characters in names all become '?'
            // before hashing.
            byte[] hashResult = hashAlgorithm.ComputeHash(Encoding.ASCII.GetBytes(fieldSigStr));
            fieldSig = new StringBuilder();
            for (int i = 0; i < hashResult.Length; i++)
            {
                // Each of the 16 MD5 bytes becomes two lowercase hex digits, giving a 32-character
                // string.
                fieldSig.AppendFormat("{0:x2}", hashResult[i]);
            }
            return fieldSig.ToString();
        }

        public IList<string> ContinuationPages
        {
            // Each rule's old continuation list is emptied, then every rule is given the same
            // value list instance.
            set
            {
                foreach (StaticDataRule rule in this.Rules)
                {
                    rule.Overflow.ContinuationPages.Clear();
                    rule.Overflow.ContinuationPages = value;
                }
            }
        }

        /// <summary>
        /// Distinct rule pages other than "1", in the order they first appear.
        /// </summary>
        public List<string> TotalPages()
        {
            List<string> TotalPages = new List<string>();
            foreach (StaticDataRule rule in this.Rules)
            {
                if (rule.Page != "1" && !TotalPages.Contains(rule.Page))
                {
                    TotalPages.Add(rule.Page);
                }
            }
            return TotalPages;
        }

        /// <summary>
        /// Distinct non-empty overflow pages across all rules, in first-seen order.
        /// </summary>
        public List<string> ContinuationPagesUsedForStaticDocuments()
        {
            List<string> ContinuationPages = new List<string>();
            foreach (StaticDataRule rule in this.Rules)
            {
                if (rule.Overflow.Page != null &&
                      rule.Overflow.Page.Length > 0 &&
                      !ContinuationPages.Contains(rule.Overflow.Page))
                {
                    ContinuationPages.Add(rule.Overflow.Page);
                }
            }
            return ContinuationPages;
        }

        protected override void UpdateInheritedComponentsInternal(AnalysisCompleteArgs response, ref bool restart, ref bool abort)
        {
            restart = false;
            abort = false;
            // The template is handled first: the merge is attempted only when the inherited
            // template is out of date, or overridden here but out of sync.
            ObjectStatusXTemplate statusXTemplate = response.FindXTemplateStatus();
            if (statusXTemplate != null)
            {
                bool doMerge = false;
                if (statusXTemplate.Status == PrecedenceObjectStatus.InheritedOutOfDate)
                {
                    doMerge = true;
                }
                else if (statusXTemplate.Status == PrecedenceObjectStatus.OverriddenAndOutOfSync)
                {
                    doMerge = true;
                }
                if (doMerge)
                {
                    XmlDocument xtemplate = ((StaticRequirementsDocument)statusXTemplate.InheritedDocument).xTemplate;
                    // The current override flag is passed so rules added by the merge are marked
                    // overridden when this document keeps its own template.
                    ConfirmXTemplateFieldMergeArgs args = CompareAndMergeFieldDifferences(xtemplate, XTemplateMergeTrigger.Inheritance, statusXTemplate, XTemplateOverride);
                    if (args.Action == XTemplateMergeAction.None)
                    {
                        // None means the subscriber resolved nothing, so the update cannot
                        // continue with mismatched fields.
                        throw new Exception("Couldn't update inherited components because there is an unresolved XTemplate discrepancy between precedence units.");
                    }
                    else if (args.Action == XTemplateMergeAction.AbortProcess)
                    {
                        abort = true;
                        return;
                    }
                    else if (args.Action == XTemplateMergeAction.BreakInheritance)
                    {
                        // Breaking inheritance detaches the parent, clears the override and hash,
                        // and aborts the update.
                        this.InitInheritedDocument(null);
                        this.Override = false;
                        this.InheritedFieldHash = "";
                        abort = true;
                        return;
                    }
                    else if (args.Action == XTemplateMergeAction.Merge)
                    {
                        // After merging, the inherited template is taken over, the override is
                        // cleared and the hash is refreshed. restart asks for analysis to run
                        // again, so the subset rules below are not updated on this pass.
                        SetXTemplate(xtemplate);
                        SetXTemplateOverride(mXtmp, false);
                        InheritedFieldHash = BuildFieldHash(mXtmp);
                        restart = true;
                        return;
                    }
                    else
                    {
                        throw new Exception("Unknown field merge action '" + args.Action + "'.");
                    }
                }
            }
            // An out-of-date instance display rule is replaced by a clone of the inherited rule,
            // or by a new empty rule when none is inherited, keeping exactly one entry.
            ObjectStatusDataGridRule statusInst = response.FindStatus(null, PrecedenceObjectType.InstanceDisplayNameRule);
            if (statusInst != null)
            {
                if (statusInst.Status == PrecedenceObjectStatus.InheritedOutOfDate)
                {
                    this.InstanceDisplayRules.Clear();
                    if (statusInst.InheritedRule != null)
                    {
                        this.InstanceDisplayRules.Add(statusInst.InheritedRule.Clone() as DataRule);
                    }
                    else
                    {
                        this.InstanceDisplayRules.Add(new DataRule());
                    }
                }
            }
            // The iterator rule is refreshed the same way as the instance display rule above.
            ObjectStatusDataGridRule statusIter = response.FindStatus(null, PrecedenceObjectType.InstanceIteratorRule);
            if (statusIter != null)
            {
                if (statusIter.Status == PrecedenceObjectStatus.InheritedOutOfDate)
                {
                    this.IteratorRules.Clear();
                    if (statusIter.InheritedRule != null)
                    {
                        this.IteratorRules.Add(statusIter.InheritedRule.Clone() as IteratorRule);
                    }
                    else
                    {
                        this.IteratorRules.Add(new IteratorRule());
                    }
                }
            }
        }

        /// <summary>
        /// With a parent, a precedence analysis is run on a wrapper for this document to find the
        /// inherited template and record its field hash; a missing template throws. In every case,
        /// including a null parent, the template and both rule subsets lose their override flags.
        /// </summary>
        public override void InitInheritedDocument(InheritedDocument inheritance)
        {
            base.InitInheritedDocument(inheritance);            
            if (inheritance != null)
            {
                InheritedDocument idoc = new InheritedDocument(this, this.Organization);
                idoc.Parent = inheritance;
                PrecedenceAnalysis analysis = new PrecedenceAnalysis();
                AnalysisCompleteArgs response = analysis.analyze(idoc);
                ObjectStatusXTemplate statusXTemplate = response.FindXTemplateStatus();
                if (statusXTemplate == null)
                {
                    throw new Exception("Couldn't find inherited XTemplate.");
                }
                InheritedFieldHash = ((StaticRequirementsDocument)statusXTemplate.InheritedDocument).FieldHash;
            }
            SetXTemplateOverride(mXtmp, false);
            foreach (Rule rule in this.IteratorRules)
            {
                rule.Override = false;
            }
            foreach (Rule rule in this.InstanceDisplayRules)
            {
                rule.Override = false;
            }
        }

        protected override void OnPrecedenceStatusAnalysisComplete(AnalysisCompleteArgs response)
        {
            // The inherited hash is filled in only when analysis succeeded, this document
            // overrides, and no hash has been recorded yet.
            if (response.Exception == null && Override && String.IsNullOrEmpty(InheritedFieldHash))
            {
                ObjectStatusXTemplate status = response.FindXTemplateStatus();
                if (status != null && status.InheritedDocument != null)
                {
                    StaticRequirementsDocument inheritedDoc = (StaticRequirementsDocument)status.InheritedDocument;
                    InheritedFieldHash = inheritedDoc.FieldHash;
                }
            }
            base.OnPrecedenceStatusAnalysisComplete(response);
        }

        /// <summary>
        /// Tags run on across all iterator rules, "Instance Rule 1", "Instance Rule 2" and so on;
        /// rules that return a null list are skipped.
        /// </summary>
        public List<XPathInfo> GetInstanceXPaths ()
        {
            List<XPathInfo> xpaths = new List<XPathInfo> ();

            int c = 1;
            foreach ( var list in from rule in IteratorRules select rule.GetXPaths ( new List<string> () ) into list where list != null select list )
            {
                foreach ( var xpath in list )
                    xpath.tag = "Instance Rule " + c++;

                xpaths.AddRange ( list );
            }

            return xpaths;
        }

        public List<XPathInfo> GetIteratorScopedXPaths ()
        {
            // all xpaths in the static rules are scoped to the iterator rule
            List<XPathInfo> xpaths = new List<XPathInfo>();

            // The first iterator rule must exist, or indexing the empty collection throws.
            List<string> context = IteratorRules[0].GetXPathContexts();

            foreach ( DataGridRule rule in Rules )
            {
                List<XPathInfo> list = rule.GetXPaths(context);
                // Each XPath is tagged with its rule's name so results can be traced back to the
                // rule.
                foreach ( XPathInfo xpath in list ) xpath.tag = rule.Name;

                xpaths.AddRange(list);
            }

            return xpaths;
        }
    }
}
