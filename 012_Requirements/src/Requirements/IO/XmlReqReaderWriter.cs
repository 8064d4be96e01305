/*
 * Read loads the whole stream as XML, lets DocumentIO.create wrap it in the IO class for its kind,
 * and passes that to the matching XmlReqReader method. Write goes the other way: it picks a
 * builder by the document's runtime type, and the builder fills a fresh DocumentIO section by
 * section before it is saved to the stream. Every builder follows one pattern: get a section's IO,
 * call addRecord for each item, then set that item's fields, which go to the record just added.
 * WriteRule fills fields only, so its callers add or choose the record first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Requirements.IO
{
	/// <summary>
	/// Reads a requirements document file from a stream and writes one to it (§ the file shapes of
	/// DocumentIO and its readers). Read picks the document kind from the file; Write is its
	/// inverse, so that a written document reads back equal. The stream is left open.
	/// </summary>
	public class XmlReqReaderWriter
	{
		/// <summary>
		/// Read loads from the stream's current position to its end.
		/// </summary>
		private readonly Stream mStream;

		public XmlReqReaderWriter(Stream stream)
		{
			mStream = stream;
		}

		/// <summary>A freshly read document is not dirty.</summary>
		public RequirementsDocument Read()
		{
			XmlDocument xml = new XmlDocument();
			// Whitespace nodes are kept, so text and indentation inside outlines, transactions and
			// templates come back unchanged when the document is written again.
			xml.PreserveWhitespace = true;
			xml.Load(mStream);
			DocumentIO io = DocumentIO.create(xml);

			XmlReqReader reader = new XmlReqReader();
			RequirementsDocument doc;
			// Each test picks one reader. Anything unmatched is cast to DocumentStaticIO, so an IO
			// of another kind throws InvalidCastException here.
			if (io is DocumentInterfacesIO)
				doc = reader.ReadInterfaces((DocumentInterfacesIO)io);
			else if (io is DocumentScreenDefIO)
				doc = reader.ReadScreenDefinitions((DocumentScreenDefIO)io);
			else if (io is DocumentDynamicIO)
				doc = reader.ReadDynamicDoc((DocumentDynamicIO)io);
			else
				doc = reader.ReadStaticDoc((DocumentStaticIO)io);
			doc.Dirty = false;
			return doc;
		}

		public void Write(RequirementsDocument doc)
		{
			DocumentIO io;
			// InterfacesDocument and ScreenDefinition are cast to DynamicRequirementsDocument, so
			// they are dynamic documents too. Testing them first keeps them away from the full
			// dynamic writer and writes them as bare outline files.
			if (doc is InterfacesDocument || doc is ScreenDefinition)
				io = WriteOutlineFile((DynamicRequirementsDocument)doc);
			else if (doc is DynamicRequirementsDocument)
				io = WriteDynamicDoc((DynamicRequirementsDocument)doc);
			else
				io = WriteStaticDoc((StaticRequirementsDocument)doc);
			io.save(mStream);
		}

		/// <summary>Screen definitions and interfaces are their outline (root Pages or Sessions).</summary>
		private DocumentIO WriteOutlineFile(DynamicRequirementsDocument doc)
		{
			XmlDocument xml = new XmlDocument();
			xml.PreserveWhitespace = true;
			// ImportNode with deep set to true copies the outline root into the new document, so
			// writing leaves the document's own outline untouched.
			xml.AppendChild(xml.ImportNode(doc.Outline.Document.DocumentElement, true));
			WriteMetadata(xml, doc);
			if (doc is InterfacesDocument)
				return new DocumentInterfacesIO(xml);
			return new DocumentScreenDefIO(xml);
		}

		private DocumentIO WriteDynamicDoc(DynamicRequirementsDocument doc)
		{
			DocumentDynamicIO io = new DocumentDynamicIO();
			WriteDocumentProps(io, doc);
			WriteNotes(io, doc);
			WritePackageRows(io, doc);
			WriteProfileInstances(io, doc);
			WriteSchemaRequests(io, doc);
			WritePrintSettings(io, doc);
			io.instancesNode = doc.Outline.Document.DocumentElement;
			WriteMetadata(io.xmlDocument, doc);

			DocumentDynamicIO.DataGridIO rulesIO = io.getDataGridIO();
			// Every rule must be a DataGridRule; any other type throws InvalidCastException at the
			// foreach cast.
			foreach (DataGridRule rule in doc.Rules)
			{
				rulesIO.addRecord();
				rulesIO.ruleName = rule.Name;
				rulesIO.ruleType = rule.Type;
				rulesIO.referencedContent = rule.IsReferenced;
				WriteRule(rulesIO, rule);
				rulesIO.ruleSourceDocuments = rule.RuleSourceDocuments;
			}
			WriteTransactions(io, doc);
			return io;
		}

		private DocumentIO WriteStaticDoc(StaticRequirementsDocument doc)
		{
			DocumentStaticIO io = new DocumentStaticIO();
			WriteDocumentProps(io, doc);
			WriteNotes(io, doc);

			// Iterator rules are stored as the instance rules, and display rules go in their own
			// section, each through WriteRules.
			WriteRules(io.getInstanceRulesIO(), doc.IteratorRules);
			WriteRules(io.getInstanceDisplayRulesIO(), doc.InstanceDisplayRules);

			WritePackageRows(io, doc);

			DocumentStaticIO.DataGridIO rulesIO = io.getDataGridIO();
			// The same cast rule as in the dynamic grid applies: each rule must be a
			// StaticDataRule.
			foreach (StaticDataRule rule in doc.Rules)
			{
				rulesIO.addRecord();
				rulesIO.ruleName = rule.Name;
				// A null PublicName is skipped instead of being passed to the setter.
				if (rule.PublicName != null)
					rulesIO.publicName = rule.PublicName;
				rulesIO.bfoFieldName = rule.BFO;
				rulesIO.formPage = rule.Page;
				rulesIO.fuid = rule.Fuid;
				rulesIO.outputFormat = rule.OutputFormat;
				rulesIO.suppressUI = rule.SuppressUI;
				WriteRule(rulesIO, rule);
				rulesIO.ruleSourceDocuments = rule.RuleSourceDocuments;

				// Only what is set, so that a rule without overflow gets no overflow element.
				DocumentStaticIO.OverFlowDataItemsIO overflowIO = rulesIO.getOverflowIO;
				OverflowDataItem overflow = rule.Overflow;
				if (overflow.Behavior != null) overflowIO.behavior = overflow.Behavior;
				if (overflow.ForwardingMessage != null) overflowIO.forwardingMessage = overflow.ForwardingMessage;
				if (overflow.Page != null) overflowIO.page = overflow.Page;
				if (overflow.Title != null) overflowIO.title = overflow.Title;
				// Target is a flag: only true is written, as the text "true".
				if (overflow.Target) overflowIO.target = "true";
			}

			WriteTransactions(io, doc);

			// An xTemplate without a root element counts as no template, so no xtmp record is
			// added and InheritedFieldHash is not written.
			if (doc.xTemplate.DocumentElement != null)
			{
				DocumentIO.XtmpXmlIO xtmpIO = io.getXtmpXmlIO();
				xtmpIO.addRecord();
				xtmpIO.xtmpRootNode = doc.xTemplate.DocumentElement;
				xtmpIO.InheritedFieldHash = doc.InheritedFieldHash;
			}
			WriteMetadata(io.xmlDocument, doc);
			return io;
		}

		/// <summary>
		/// This is also called with a DocumentDynamicIO, which therefore derives from
		/// DocumentStaticIO; the fields both kinds share are written here.
		/// </summary>
		private void WriteDocumentProps(DocumentStaticIO io, RequirementsDocument doc)
		{
			io.documentDisplayName = doc.DisplayName;
			io.organization = doc.Organization;
			io.overRide = doc.Override;
			io.formName = doc.FormName;
			io.documentID = doc.Id;
			io.documentStyle = doc.Style;
			io.revisionDate = doc.RevisionDate;
			io.state = doc.State;
			io.transactionSchemaUri = doc.TransactionSchemaURI;
			io.xtemplatePath = doc.XTemplatePath;
		}

		/// <summary>
		/// One notes record is written per note, in the document's order.
		/// </summary>
		private void WriteNotes(DocumentStaticIO io, RequirementsDocument doc)
		{
			NotesIO notesIO = io.getNotesIO();
			foreach (Note note in doc.Notes)
			{
				notesIO.addRecord();
				notesIO.readOnly = note.ReadOnly;
				notesIO.userName = note.Author;
				notesIO.noteType = note.NoteType;
				notesIO.revisionDate = note.RevisionDate;
				notesIO.staticFormID = note.StaticFormId;
				notesIO.jurisdictionType = note.JurisdictionType;
				notesIO.jurisdiction = note.Jurisdiction;
				notesIO.sr = note.ServiceRequest;
				notesIO.reqFileType = note.ReqFileType;
				notesIO.controlNumber = note.ControlNumber;
				notesIO.typeOfChange = note.TypeOfChange;
				notesIO.note = note.Description;
				notesIO.mandatoryChange = note.MandatoryChange;
				notesIO.effectiveDate = note.EffectiveDate;
				notesIO.mandatoryChangeDescription = note.MandatoryChangeDescription;
				notesIO.nonMandatoryChangeDescription = note.NonMandatoryChangeDescription;
				notesIO.fieldLogicChangeType = note.FieldLogicChangeType;
				notesIO.reasonForChange = note.ReasonForChange;
				notesIO.commonFileChanges = note.CommonFileChanges;
				// Round-trip format: DateTime.Parse reads back the same instant.
				notesIO.date = note.LastUpdatedDate.ToString("o");
			}
		}

		private void WritePackageRows(DocumentStaticIO io, RequirementsDocument doc)
		{
			io.packagesOverride = doc.Packages.Override;
			DocumentStaticIO.PackageRulesIO rowsIO = io.getPackageRulesIO();
			foreach (PackageRow row in doc.Packages.Rows)
			{
				rowsIO.addRecord();
				rowsIO.overRide = row.Override;
				// The ids are copied into a new array for the setter.
				rowsIO.packageIds = row.PackageIds.ToArray();
				WritePkgRule(rowsIO.getSelectionRuleIO, row.SelectionRule);
				WritePkgRule(rowsIO.getSuggestionRuleIO, row.SuggestionRule);

				// Items are gathered by name, so a repeated name keeps its last value: items A=1
				// and then A=2 write only A=2.
				var customDataItems = new Dictionary<string, string>();
				foreach (CustomDataItem item in row.CustomDataItems)
					customDataItems[item.Name] = item.Value;
				rowsIO.getCustomDataItemIO.customDataItems = customDataItems;
			}
		}

		/// <summary>A rule as the reader makes it of a missing element is left out.</summary>
		private void WritePkgRule(IRule ruleIO, Rule rule)
		{
			// The reader's default rule has no description, no PTR, generate on and override off.
			// A rule equal to that on all four is not written, and any one difference, such as
			// only Override being set, writes it in full.
			if (rule.Description != null || rule.PTR != null || !rule.ShouldGenerate || rule.Override)
				WriteRule(ruleIO, rule);
		}

		/// <summary>A record for each rule.</summary>
		private static void WriteRules<T>(T rulesIO, IEnumerable<Rule> rules) where T : ReaderWriter, ISimpleRuleIO
		{
			// The constraint lets one routine use addRecord from ReaderWriter and the rule fields
			// from ISimpleRuleIO.
			foreach (Rule rule in rules)
			{
				rulesIO.addRecord();
				WriteRule(rulesIO, rule);
			}
		}

		/// <summary>
		/// Fills the fields only; the caller must already have added or positioned the record they
		/// go to.
		/// </summary>
		private static void WriteRule(ISimpleRuleIO ruleIO, Rule rule)
		{
			ruleIO.description = rule.Description;
			ruleIO.rule = rule.PTR;
			ruleIO.ruleHash = rule.RuleHash;
			ruleIO.generate = rule.ShouldGenerate;
			ruleIO.overRide = rule.Override;
		}

		private void WriteProfileInstances(DocumentDynamicIO io, DynamicRequirementsDocument doc)
		{
			ProfileInstanceIO profileIO = io.getOutlineProfileInstanceIO();
			foreach (ProfileInstance instance in doc.ProfileInstances)
			{
				profileIO.addRecord();
				profileIO.name = instance.Name;
				// A missing profile is written as an empty string.
				profileIO.profile = instance.Profile == null ? "" : instance.Profile.ToString();
				profileIO.outputName = instance.OutputName;
				// Taken after addRecord, so GetSubstitutionIO returns the items under the new
				// profileInstance, which it finds as newNode.
				SubstitutionItemIO itemIO = profileIO.GetSubstitutionIO();
				foreach (SubstitutionItem item in instance.SubstitutionItems)
				{
					itemIO.addRecord();
					itemIO.Name = item.Name;
					itemIO.Value = item.Value;
				}
			}
		}

		/// <summary>
		/// Called only for dynamic documents here, although it accepts any DocumentIO.
		/// </summary>
		private void WriteSchemaRequests(DocumentIO io, RequirementsDocument doc)
		{
			DocumentIO.SchemaRequestIO requestIO = io.getSchemaRequestIO();
			foreach (SchemaRequestRow request in doc.SchemaRequestRows)
			{
				requestIO.addRecord();
				requestIO.status = request.Status;
				requestIO.requester = request.Requester;
				requestIO.sr = request.SR;
				requestIO.changeType = request.ChangeType;
				requestIO.schema = request.Schema;
				requestIO.proposedSchemaPath = request.ProposedSchemaPath;
				requestIO.formID = request.FormID;
				requestIO.fieldName = request.FieldName;
				requestIO.description = request.Description;
				requestIO.dataType = request.DataType;
				requestIO.possibleValues = request.PossibleValues;
				requestIO.possibleValueStateLimitation = request.PossibleValueStateLimitation;
				requestIO.additionalNotes = request.AdditionalNotes;
				requestIO.approvedSchemaPath = request.ApprovedSchemaPath;
			}
		}

		private void WritePrintSettings(DocumentDynamicIO io, DynamicRequirementsDocument doc)
		{
			PrintSettings settings = doc.PrintSettings;
			// Without print settings, no printSettings element is written.
			if (settings == null)
				return;
			PrintSettingsIO settingsIO = io.getOutlinePrintSettingsIO();
			// One record is added, and the nine values are set on it.
			settingsIO.addRecord();
			settingsIO.marginBottom = settings.BottomMargin;
			settingsIO.landscape = settings.IsLandscape;
			settingsIO.marginLeft = settings.LeftMargin;
			settingsIO.paperHeight = settings.PaperHeight;
			settingsIO.paperName = settings.PaperName;
			settingsIO.paperType = settings.PaperType;
			settingsIO.paperWidth = settings.PaperWidth;
			settingsIO.marginRight = settings.RightMargin;
			settingsIO.marginTop = settings.TopMargin;
		}

		private void WriteTransactions(DocumentStaticIO io, RequirementsDocument doc)
		{
			// Shared by the static and dynamic writers; each transaction gets a record holding its
			// name and its document's root element.
			DocumentIO.TransactionXmlIO transactionIO = io.getTransactionXmlIO();
			foreach (Transaction transaction in doc.Transactions)
			{
				transactionIO.addRecord();
				transactionIO.name = transaction.Name;
				transactionIO.transactionRootNode = transaction.Document.DocumentElement;
			}
		}

		/// <summary>WKMetadata.save writes the document's metadata values into the file being written.</summary>
		private void WriteMetadata(XmlDocument xml, RequirementsDocument doc)
		{
			// A document without metadata writes none; otherwise its values are copied into xml.
			if (doc.wkMetadata != null)
				new WKMetadata(xml).save(doc.wkMetadata);
		}
	}
}
