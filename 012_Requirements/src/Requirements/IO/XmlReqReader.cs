/*
 * Copies data from IO reader objects into requirements document models: dynamic, static, screen
 * definition and interfaces documents. Each public Read method creates a new document and then
 * calls private readers. Each reader loops a cursor-style read() until it returns false, building
 * one model object per row. Readers typed on DocumentStaticIO or DocumentIO also serve the dynamic
 * path, since a DocumentDynamicIO is passed to them. XML subtrees are deep-copied with ImportNode
 * into new XmlDocuments, so the models never hold nodes owned by the source document. The one
 * field, the rule-name lookup, is shared only within a single dynamic data grid read.
 */
using System;
using System.Collections.Generic;
using System.Xml;


namespace Requirements.IO
{
    #region Document Manipulation Classes

    /// <summary>
    /// Maps the IO readers of a requirements file onto document models. Each dynamic read builds
    /// the rule node lookup from its own outline.
    /// </summary>
    internal class XmlReqReader
    {
        /// <summary>
        /// Built lazily from the outline on each dynamic data grid read, so every document read
        /// by the same instance looks up rule names in its own outline.
        /// </summary>
        private Dictionary<string, List<XmlNode>> mRuleNodeDictionary;

        /// <summary>
        /// Builds a dynamic document in a fixed order. The outline must be assigned before
        /// ReadDynamicDataGrid runs, because that reader looks up each rule name in doc.Outline;
        /// moving the grid read above the outline copy would leave it no outline to search.
        /// </summary>
        public DynamicRequirementsDocument ReadDynamicDoc(DocumentDynamicIO io)
        {
            DynamicRequirementsDocument doc = new DynamicRequirementsDocument();

            ReadDocumentProps(io, doc);
            ReadNotes(io, doc);
            ReadPackageRows(io, doc);
            ReadInstances(io, doc);
            ReadSchemaRequests(io, doc);
            ReadPrintSettings(io, doc);
            doc.Outline = new Outline();
            doc.Outline.Document = new System.Xml.XmlDocument();
            doc.Outline.Document.PreserveWhitespace = true;
            doc.Outline.Document.AppendChild(doc.Outline.Document.ImportNode(io.instancesNode, true));
            // Metadata is attached only when the source document carries it; otherwise wkMetadata
            // keeps whatever value the new document starts with.
            if (WKMetadata.HasMetadata(io.xmlDocument))
            {
                doc.wkMetadata = new WKMetadata(io.xmlDocument);
            }
            ReadDynamicDataGrid(io, doc);
            ReadTransactions(io, doc);

            return doc;
        }

        /// <summary>
        /// Static documents get no outline; instead they read instance rules, display rules, the
        /// static data grid and the xtemplate. Metadata is checked last, after all readers have
        /// run.
        /// </summary>
        public StaticRequirementsDocument ReadStaticDoc(DocumentStaticIO io)
        {
            StaticRequirementsDocument doc = new StaticRequirementsDocument();

            ReadDocumentProps(io, doc);
            ReadNotes(io, doc);
            ReadStaticInstanceRules(io, doc);
            ReadStaticInstanceDisplayRules(io, doc);
            ReadPackageRows(io, doc);
            ReadStaticDataGrid(io, doc);
            ReadTransactions(io, doc);
            ReadXtmp(io, doc);
            if (WKMetadata.HasMetadata(io.xmlDocument))
            {
                doc.wkMetadata = new WKMetadata(io.xmlDocument);
            }
            return doc;
        }

        /// <summary>
        /// A screen definition carries only its id, a deep copy of the pages subtree as its
        /// outline, and optional metadata.
        /// </summary>
        public ScreenDefinition ReadScreenDefinitions(DocumentScreenDefIO io)
        {
            ScreenDefinition doc = new ScreenDefinition();
            doc.Id = io.documentID;
            doc.Outline = new Outline();
            doc.Outline.Document = new System.Xml.XmlDocument();
            doc.Outline.Document.PreserveWhitespace = true;
            doc.Outline.Document.AppendChild(doc.Outline.Document.ImportNode(io.pagesNode, true));
            if (WKMetadata.HasMetadata(io.xmlDocument))
            {
                doc.wkMetadata = new WKMetadata(io.xmlDocument);
            }
            return doc;
        }

        /// <summary>
        /// Same shape as ReadScreenDefinitions, but the outline is copied from the sessions
        /// subtree.
        /// </summary>
        public InterfacesDocument ReadInterfaces(DocumentInterfacesIO io)
        {
            InterfacesDocument doc = new InterfacesDocument();
            doc.Id = io.documentID;
            doc.Outline = new Outline();
            doc.Outline.Document = new System.Xml.XmlDocument();
            doc.Outline.Document.PreserveWhitespace = true;
            doc.Outline.Document.AppendChild(doc.Outline.Document.ImportNode(io.sessionsNode, true));
            if (WKMetadata.HasMetadata(io.xmlDocument))
            {
                doc.wkMetadata = new WKMetadata(io.xmlDocument);
            }
            return doc;
        }

        /// <summary>
        /// Takes the base RequirementsDocument so that both static and dynamic documents share this
        /// header copy.
        /// </summary>
        private void ReadDocumentProps(DocumentStaticIO io, RequirementsDocument doc)
        {
            doc.DisplayName = io.documentDisplayName;
            doc.Organization = io.organization;
            doc.Override = io.overRide;
            doc.FormName = io.formName;
            doc.Id = io.documentID;
            doc.Style = io.documentStyle;
            doc.RevisionDate = io.revisionDate;
            doc.State = io.state;
            doc.TransactionSchemaURI = io.transactionSchemaUri;
            doc.XTemplatePath = io.xtemplatePath;
        }

        /// <summary>
        /// Each row's ruleType selects the concrete rule class. Its ruleName finds the matching
        /// outline nodes, from which the display names are bound, and then the grid columns are
        /// copied onto the rule.
        /// </summary>
        private void ReadDynamicDataGrid(DocumentDynamicIO io, DynamicRequirementsDocument doc)
        {
            DocumentDynamicIO.DataGridIO rulesIO = io.getDataGridIO();
            // Reset so this document builds its own lookup from its own outline; without it, a
            // second document read by the same instance would search the first document's outline.
            mRuleNodeDictionary = null;
            while (rulesIO.read())
            {
                DataGridRule rule;
                switch (rulesIO.ruleType)
                {
                    case "DataItem":
                        rule = new DataRule();
                        break;
                    case "Condition":
                        rule = new ConditionRule();
                        break;
                    case "Iterator":
                        rule = new IteratorRule();
                        break;
                    default:
                        // An unrecognised type aborts the whole read, so the partly filled
                        // document is never returned.
                        throw new Exception("Unknown rule type: " + rulesIO.ruleType);
                }                               

                // Built lazily on the first row, so a document with an empty grid never builds the
                // lookup.
                if (mRuleNodeDictionary == null)
                {
                    mRuleNodeDictionary = doc.Outline.GetRulesDictionary(true);
                }

                List<XmlNode> nodeList;
                // When the name is absent from the outline, TryGetValue leaves nodeList null,
                // which BindMiscData treats as "nothing to bind".
                mRuleNodeDictionary.TryGetValue(rulesIO.ruleName, out nodeList);
                BindMiscData(nodeList, rule);

                rule.Description = rulesIO.description;
                rule.IsReferenced = rulesIO.referencedContent;
                rule.Name = rulesIO.ruleName;
                rule.PTR = rulesIO.rule;
                rule.ShouldGenerate = rulesIO.generate;
                rule.RuleSourceDocuments = rulesIO.ruleSourceDocuments.Trim();
                rule.Override = rulesIO.overRide;
                doc.Rules.Add(rule);

            }
        }

        /// <summary>
        /// Only the first matching node is considered, and only if it is a "Data" element. Each of
        /// the four name attributes is copied only when present, so a missing attribute leaves the
        /// rule's existing value untouched.
        /// </summary>
        private void BindMiscData(List<XmlNode> nodeList, DataGridRule rule)
        {
            if (nodeList != null && nodeList.Count > 0 && nodeList[0].Name == "Data")
            {
                if (nodeList[0].Attributes["GDDName"] != null && nodeList[0].Attributes["GDDName"].Name == "GDDName")
                {
                    rule.GDDName = nodeList[0].Attributes["GDDName"].Value;
                }
                if (nodeList[0].Attributes["PublicName"] != null && nodeList[0].Attributes["PublicName"].Name == "PublicName")
                {
                    rule.PublicName = nodeList[0].Attributes["PublicName"].Value;
                }
                if (nodeList[0].Attributes["SubstitutionName"] != null && nodeList[0].Attributes["SubstitutionName"].Name == "SubstitutionName")
                {
                    rule.SubstitutionName = nodeList[0].Attributes["SubstitutionName"].Value;
                }
                if (nodeList[0].Attributes["EnterpriseName"] != null && nodeList[0].Attributes["EnterpriseName"].Name == "EnterpriseName")
                {
                    rule.EnterpriseName = nodeList[0].Attributes["EnterpriseName"].Value;
                }
            }
        }

        /// <summary>
        /// One ProfileInstance per row. Its substitution items come from a nested reader obtained
        /// from the current row, so they are read before the outer reader advances.
        /// </summary>
        private void ReadInstances(DocumentDynamicIO io, DynamicRequirementsDocument doc)
        {
            ProfileInstanceIO profInstIO = io.getOutlineProfileInstanceIO();
            while (profInstIO.read())
            {
                ProfileInstance profInst = new ProfileInstance();
                profInst.Name = profInstIO.name;
                profInst.Profile = ProfileSet.Parse(profInstIO.profile);
                profInst.OutputName = profInstIO.outputName;

                SubstitutionItemIO signitureIO = profInstIO.GetSubstitutionIO();
                while (signitureIO.read())
                {
                    SubstitutionItem sig = new SubstitutionItem();
                    sig.Name = signitureIO.Name;
                    sig.Value = signitureIO.Value;
                    profInst.SubstitutionItems.Add(sig);
                }

                doc.ProfileInstances.Add(profInst);
            }
        }

        /// <summary>
        /// Copies note columns one-to-one, with two date columns handled differently.
        /// </summary>
        private void ReadNotes(DocumentStaticIO io, RequirementsDocument doc)
        {
            NotesIO notesIO = io.getNotesIO();
            while (notesIO.read())
            {
                Note note = new Note();
                note.Author = notesIO.userName;
                note.NoteType = notesIO.noteType;
                note.RevisionDate = notesIO.revisionDate;
                note.StaticFormId = notesIO.staticFormID;
                note.JurisdictionType = notesIO.jurisdictionType;
                note.Jurisdiction = notesIO.jurisdiction;
                note.ServiceRequest = notesIO.sr;
                note.ReqFileType = notesIO.reqFileType;
                note.ControlNumber = notesIO.controlNumber;
                note.TypeOfChange = notesIO.typeOfChange;
                note.Description = notesIO.note;
                note.MandatoryChange = notesIO.mandatoryChange;

                // The effective date is kept as the original string only if DateTime.TryParse
                // accepts it; an empty or unparseable value becomes null instead.
                DateTime temp; 
                if (!DateTime.TryParse(notesIO.effectiveDate, out temp))
                {
                    note.EffectiveDate = null;
                }
                else
                {
                    note.EffectiveDate = notesIO.effectiveDate;
                }
                note.MandatoryChangeDescription = notesIO.mandatoryChangeDescription;
                note.NonMandatoryChangeDescription = notesIO.nonMandatoryChangeDescription;
                note.FieldLogicChangeType = notesIO.fieldLogicChangeType;
                note.ReasonForChange = notesIO.reasonForChange;
                note.CommonFileChanges = notesIO.commonFileChanges;
                // Unlike the effective date, this uses DateTime.Parse, so an unparseable value
                // throws and aborts the read.
                note.LastUpdatedDate = DateTime.Parse(notesIO.date);
                note.ReadOnly = notesIO.readOnly;
                doc.Notes.Add(note);
            }
        }

        /// <summary>
        /// Straight column-to-property copy, one SchemaRequestRow per row; only the dynamic path
        /// calls it.
        /// </summary>
        private void ReadSchemaRequests(DocumentIO io, RequirementsDocument doc)
        {
            DocumentIO.SchemaRequestIO schemaRequestIO = io.getSchemaRequestIO();
            while(schemaRequestIO.read())
            {
                var request = new SchemaRequestRow();
                request.Status = schemaRequestIO.status;
                request.Requester = schemaRequestIO.requester;
                request.SR = schemaRequestIO.sr;
                request.ChangeType = schemaRequestIO.changeType;
                request.Schema = schemaRequestIO.schema;
                request.ProposedSchemaPath = schemaRequestIO.proposedSchemaPath;
                request.FormID = schemaRequestIO.formID;
                request.FieldName = schemaRequestIO.fieldName;
                request.Description = schemaRequestIO.description;
                request.DataType = schemaRequestIO.dataType;
                request.PossibleValues = schemaRequestIO.possibleValues;
                request.PossibleValueStateLimitation = schemaRequestIO.possibleValueStateLimitation;
                request.AdditionalNotes = schemaRequestIO.additionalNotes;
                request.ApprovedSchemaPath = schemaRequestIO.approvedSchemaPath;
                doc.SchemaRequestRows.Add(request);
            }
        }

        /// <summary>
        /// The packages-level override flag is set once, then each row becomes a PackageRow with
        /// its ids, two rules and custom data items.
        /// </summary>
        private void ReadPackageRows(DocumentStaticIO io, RequirementsDocument doc)
        {
            doc.Packages.Override = io.packagesOverride;
            DocumentStaticIO.PackageRulesIO rulesIO = io.getPackageRulesIO();
            while (rulesIO.read())
            {
                PackageRow tempRow = new PackageRow();
                tempRow.Override = rulesIO.overRide;
                string[] myPackageIds = rulesIO.packageIds;
                // A null id array leaves the row's PackageIds empty rather than failing.
                if (myPackageIds != null)
                {
                    foreach (string id in myPackageIds)
                    {
                        tempRow.PackageIds.Add(id);
                    }
                }

                // Both rules of the row are given doc.Packages as their parent override object
                // before their own fields are copied.
                tempRow.SelectionRule.ParentOverrideObject = doc.Packages;
                tempRow.SuggestionRule.ParentOverrideObject = doc.Packages;

                ReadPkgRule(rulesIO.getSelectionRuleIO, tempRow.SelectionRule);
                ReadPkgRule(rulesIO.getSuggestionRuleIO, tempRow.SuggestionRule);

                // Each key/value pair becomes one CustomDataItem, added in the dictionary's
                // enumeration order.
                Dictionary<string, string> customDataItems = rulesIO.getCustomDataItemIO.customDataItems;
                foreach (KeyValuePair<string, string> kvp in customDataItems)
                {
                    tempRow.CustomDataItems.Add(new CustomDataItem(kvp.Key, kvp.Value));
                }

                doc.Packages.Rows.Add(tempRow);
            }
        }

        /// <summary>
        /// Shared by the selection and suggestion rules of a package row; it copies the same four
        /// fields for each.
        /// </summary>
        private void ReadPkgRule(DocumentStaticIO.RuleIO ruleIO, Rule rule)
        {
            rule.Description = ruleIO.description;
            rule.PTR = ruleIO.rule;
            rule.ShouldGenerate = ruleIO.generate;
            rule.Override = ruleIO.overRide;
        }

        /// <summary>
        /// Uses if rather than while, so only the first settings row is read. With no row,
        /// PrintSettings is left unassigned.
        /// </summary>
        private void ReadPrintSettings(DocumentDynamicIO io, DynamicRequirementsDocument doc)
        {
            PrintSettingsIO printSettingsIO = io.getOutlinePrintSettingsIO();
            if (printSettingsIO.read())
            {
                doc.PrintSettings = new PrintSettings();
                doc.PrintSettings.BottomMargin = printSettingsIO.marginBottom;
                doc.PrintSettings.IsLandscape = printSettingsIO.landscape;
                doc.PrintSettings.LeftMargin = printSettingsIO.marginLeft;
                doc.PrintSettings.PaperHeight = printSettingsIO.paperHeight;
                doc.PrintSettings.PaperName = printSettingsIO.paperName;
                doc.PrintSettings.PaperType = printSettingsIO.paperType;
                doc.PrintSettings.PaperWidth = printSettingsIO.paperWidth;
                doc.PrintSettings.RightMargin = printSettingsIO.marginRight;
                doc.PrintSettings.TopMargin = printSettingsIO.marginTop;
            }
        }

        /// <summary>
        /// One StaticDataRule per grid row, including its overflow settings.
        /// </summary>
        private void ReadStaticDataGrid(DocumentStaticIO io, StaticRequirementsDocument doc)
        {
            DocumentStaticIO.DataGridIO rulesIO = io.getDataGridIO();
            while (rulesIO.read())
            {
                StaticDataRule rule = new StaticDataRule();
                rule.Description = rulesIO.description;
                // Falls back to the public name when the rule name is null or empty.
                if (!String.IsNullOrEmpty(rulesIO.ruleName))
                {
                    rule.Name = rulesIO.ruleName;
                }
                else
                {
                    rule.Name = rulesIO.publicName;
                }
                rule.PTR = rulesIO.rule;
                rule.Fuid = rulesIO.fuid;
                rule.Page = rulesIO.formPage;
                rule.BFO = rulesIO.bfoFieldName;
                // "Block" and "In line" are mapped to "String". The mapped value is also written
                // back into the reader's field, not just onto the rule.
                if (rulesIO.outputFormat.Equals("Block") || rulesIO.outputFormat.Equals("In line"))
                {
                    rulesIO.outputFormat = "String";
                }
                rule.OutputFormat = rulesIO.outputFormat;
                rule.Override = rulesIO.overRide;
                rule.SuppressUI = rulesIO.suppressUI;


                ReadOverFlow(rulesIO, rule);

                rule.ShouldGenerate = rulesIO.generate;
                rule.RuleSourceDocuments = rulesIO.ruleSourceDocuments;
                doc.Rules.Add(rule);
            }

        }

        /// <summary>
        /// Copies the overflow settings of the current grid row.
        /// </summary>
        private void ReadOverFlow(DocumentStaticIO.DataGridIO overFlowIO, StaticDataRule rule)
        {
            DocumentStaticIO.OverFlowDataItemsIO backupOverflowIO = overFlowIO.getOverflowIO;
            rule.Overflow.Behavior = backupOverflowIO.behavior;
            rule.Overflow.ForwardingMessage = backupOverflowIO.forwardingMessage;
            rule.Overflow.Page = backupOverflowIO.page;
            rule.Overflow.Title = backupOverflowIO.title;
            // Target is set only when a value exists, and only the exact, case-sensitive text
            // "true" gives true; for example "True" or "1" gives false. A null target leaves the
            // rule's existing value.
            if (backupOverflowIO.target != null)
            {
                rule.Overflow.Target = (backupOverflowIO.target.Equals("true") ? true : false);
            }
        }

        /// <summary>
        /// Display rules are stored as DataRule objects in InstanceDisplayRules.
        /// </summary>
        private void ReadStaticInstanceDisplayRules(DocumentStaticIO io, StaticRequirementsDocument doc)
        {
            DocumentStaticIO.InstanceDisplayRulesIO rulesIO = io.getInstanceDisplayRulesIO();
            while (rulesIO.read())
            {
                DataRule rule = new DataRule();
                rule.Description = rulesIO.description;
                rule.PTR = rulesIO.rule;
                rule.ShouldGenerate = rulesIO.generate;
                rule.Override = rulesIO.overRide;
                doc.InstanceDisplayRules.Add(rule);
            }
        }

        /// <summary>
        /// Instance rules are stored as IteratorRule objects in IteratorRules.
        /// </summary>
        private void ReadStaticInstanceRules(DocumentStaticIO io, StaticRequirementsDocument doc)
        {
            DocumentStaticIO.InstanceRulesIO rulesIO = io.getInstanceRulesIO();
            while (rulesIO.read())
            {
                IteratorRule rule = new IteratorRule();
                rule.Description = rulesIO.description;
                rule.PTR = rulesIO.rule;
                rule.ShouldGenerate = rulesIO.generate;
                rule.Override = rulesIO.overRide;
                doc.IteratorRules.Add(rule);
            }
        }

        /// <summary>
        /// Each transaction gets its own deep-copied XmlDocument. Dirty is cleared because the copy
        /// matches what was just read.
        /// </summary>
        private void ReadTransactions(DocumentStaticIO io, RequirementsDocument doc)
        {
            DocumentIO.TransactionXmlIO transactionXmlIO = io.getTransactionXmlIO();
            while (transactionXmlIO.read())
            {
                Transaction transaction = new Transaction();
                transaction.Name = transactionXmlIO.name;
                transaction.Document = new XmlDocument();
                transaction.Document.PreserveWhitespace = true;
                transaction.Document.AppendChild(transaction.Document.ImportNode(transactionXmlIO.transactionRootNode, true));
                transaction.Dirty = false;
                doc.Transactions.Add(transaction);
            }
        }

        /// <summary>
        /// Each row replaces doc.xTemplate's content and InheritedFieldHash, so with several rows
        /// only the last one remains.
        /// </summary>
        private void ReadXtmp(DocumentStaticIO io, StaticRequirementsDocument doc)
        {
            DocumentIO.XtmpXmlIO xtmpXmlIO = io.getXtmpXmlIO();
            while (xtmpXmlIO.read())
            {
                Xtemplate myXmlObject = new Xtemplate();
                myXmlObject.XtemplateXml = new XmlDocument();
                myXmlObject.XtemplateXml.PreserveWhitespace = true;
                myXmlObject.XtemplateXml.AppendChild(myXmlObject.XtemplateXml.ImportNode(xtmpXmlIO.xtmpRootNode, true));
                // The Xtemplate object is only a staging copy. Its XML is passed to the document
                // as an OuterXml string, and the object itself is not kept.
                doc.xTemplate.InnerXml = myXmlObject.XtemplateXml.OuterXml;
                doc.InheritedFieldHash = xtmpXmlIO.InheritedFieldHash;
            }
        }

    }
    #endregion

}
