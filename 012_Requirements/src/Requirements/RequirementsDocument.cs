using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using RequirementsAuthoringUIHelper;
using Requirements.Parsing.Analysis;
using Requirements.Precedence;
using requirementsWebService = RequirementsAuthoringWebServiceClient.requirementsWebService;
using Requirements.Repository;
using Requirements.Repository.Merge;
using System.Linq;
using ResourcesLib;
using Requirements.Properties;
using Requirements.IO;
using Tallenex.Cae.SaxonXformHelper;

namespace Requirements
{
    [DebuggerDisplay("Id={Id},Type={Type},Organization={Organization}")]
	public abstract class RequirementsDocument : IOverrideObject, IDirtyPropertyProvider, INotifyPropertyChanged
	{
		#region Constants and Member Variables

        public const string BririzoTxnURI = "http://schemas.docvendor.example/2004/BririzoTxn";
        public const string BririzoTxnShortName = "BririzoTxn";
        public const string VMPMISMOURI = "http://schemas.docvendor.example/2005/VMPMISMO";
        public const string VMPMISMOShortName = "VMPMISMO";
        public const string MdoUri = "http://www.mdovendor.example/schema/mdo";
        public const string MdoShortName = "MDO";
        
        public const string dublinCoreURI = "http://purl.org/dc/elements/1.1/";
        public const string wkmURI = "http://schemas.CalreNex.com/Metadata/1.0/";
        public const string xmlSchemaInstanceURI = "http://www.w3.org/2001/XMLSchema-instance";

        private XmlNode bfoFieldNameNode, busLogicNode, cusDataNode, fieldIDNode, formPageNode, fuidNode,
                        iterScopeNode, gDDNameNode, publicNameNode, subNameNode, enterpriseNodeNode;

		private bool mDirty;
    
		private string mDisplayName;

		private string mFormName;

		private string mId;

		protected Requirements.Parsing.Analysis.ptrLexerRule.Collection mLexerRules;

		protected Requirements.Parsing.Analysis.ptrParserLookaheadDFA.Collection mLookaheadDFAs;

		private string mOrganization;

		private bool mOverride;

		private bool mRestartingUpdateAllInheritedComponents;

		private string mRevisionDate;

		protected SchemaInterface.Schema mSchema;

		private string mState;

		private string mStyle;

		private ISynchronizeInvoke mSynchObject;

		private string mTransactionSchemaURI;

        private string mXTemplatePath;

        private WKMetadata mWkMetadata;

        private XmlNode outFormatNode, overflowNode, pkgsNode, ptrNode, ruleNameNode, ruleRowNode, seqNode, 
                        sugBusLogicNode, sugPTRNode;

		#endregion


		#region Abstract Methods and Properties

		// Returns the current document type ("Create", "Extract", etc).  Changing to this
		// as a Property because its more inline with other members of the Requirements Document.
		public abstract string Type { get; }

		// the collection of errors associated with this document.
		public abstract List<TokenError> TokenErrors { get; set; }

		/// <summary>
		/// Indicates which iterators in the document this rule is sotring data for.
		/// If the rule is not on an iterator it should return an empty list.
		/// </summary>
		public abstract List<string> GetIteratorScope(DataGridRule rule);

		public abstract List<Requirements.Parsing.Analysis.XPathInfo> GetXPaths();

		protected abstract IList<DiffItem> CompareRules(RequirementsDocument req);

		protected abstract void UpdateInheritedComponentsInternal(AnalysisCompleteArgs response, ref bool restart, ref bool abort);

		#endregion

		#region Requirements Document Members

		private readonly DeepObservableCollection<Note> m_notes = new DeepObservableCollection<Note>();

		private readonly Packages m_packages = new Packages();

		private readonly DeepObservableCollection<SchemaRequestRow> m_schemaRequestRows = new DeepObservableCollection<SchemaRequestRow>();

		private readonly DirtyPropertyProviderCollection<Transaction> m_transactions = new DirtyPropertyProviderCollection<Transaction>();
        
		// Rules for the request/response mapping.
		protected DeepObservableCollection<DataGridRule> m_rules = new DeepObservableCollection<DataGridRule>();


		/// <summary>
		/// Constructor.
		/// </summary>
		public RequirementsDocument()
		{
			mDirty = false;
			m_rules.CollectionChanged += RulesCollectionChanged;

			m_packages.ParentOverrideObject = this;
			((INotifyCollectionChanged)m_packages.Rows).CollectionChanged += packageRows_CollectionChanged;

            mLexerRules = Requirements.Parsing.Analysis.ptrLexerRule.Collection.ReadFromXml(Requirements.Properties.Resources.ptrLexerLiteralMatches);
            mLookaheadDFAs = Requirements.Parsing.Analysis.ptrParserLookaheadDFA.Collection.ReadFromXml(Requirements.Properties.Resources.ptrParserLookaheadDFAs, mLexerRules);
            
            Transactions.PropertyChanged += InternalSubsetPropertyChanged;
            Notes.PropertyChanged += InternalSubsetPropertyChanged;
            Packages.Rows.PropertyChanged += InternalSubsetPropertyChanged;
            Rules.PropertyChanged += InternalSubsetPropertyChanged;
            SchemaRequestRows.PropertyChanged += InternalSubsetPropertyChanged;
		}

		/// <summary>
		/// Returns / Sets the name of the form API being documented.
		/// </summary>
		public string FormName
		{
			get { return mFormName; }
			set
			{
				mFormName = value;
				OnPropertyChanged("FormName");
			}
		}

		/// <summary>
		/// Returns / Sets the RevisionDate property.
		/// </summary>
		public string RevisionDate
		{
			get { return mRevisionDate; }
			set
			{
				this.mRevisionDate = value;
				OnPropertyChanged("RevisionDate");
			}
		}

		/// <summary>
		/// Returns / Sets the State (jurisdiction).
		/// </summary>
		public string State
		{
			get { return mState; }
			set
			{
				this.mState = value;
				OnPropertyChanged("State");
			}
		}

        /// <summary>
        /// Returns / Sets the TemplatePath property.  The TemplatePath indicates
        /// the organizations (and all inherited organizations) templates.
        /// </summary>
        public string XTemplatePath
        {
            get { return mXTemplatePath; }
            set
            {
                this.mXTemplatePath = value;
                OnPropertyChanged("XTemplatePath");
            }
        }

		/// <summary>
		/// Returns / Sets the display name.
		/// </summary>
		public string DisplayName
		{
			get { return mDisplayName; }
			set
			{
				mDisplayName = value;
				OnPropertyChanged("DisplayName");
			}
		}

		/// <summary>
		/// Returns / Sets the id (filename) for the document.
		/// </summary>
		public string Id
		{
			get { return mId; }
			set
			{
				mId = value;
				OnPropertyChanged("Id");
			}
		}

		/// <summary>
		/// Returns / Sets the organization for the document.
		/// </summary>
		public string Organization
		{
			get { return mOrganization; }
			set
			{
				mOrganization = value;
				OnPropertyChanged("Organization");
			}
		}

		/// <summary>
		/// Returns / Sets the style for the document.
		/// </summary>
		public string Style
		{
			get { return mStyle; }
			set
			{
				mStyle = value;
				OnPropertyChanged("Style");
			}
		}

		public DeepObservableCollection<Note> Notes
		{
			get { return m_notes; }
		}

		/// <summary>
		/// Collection of packages with their associated control rules.
		/// </summary>
		public Packages Packages
		{
			get { return m_packages; }
		}

		public DeepObservableCollection<SchemaRequestRow> SchemaRequestRows
		{
			get { return m_schemaRequestRows; }
		}

      
		/// <summary>
		/// Get control rules.  Add rules to the document, but do not edit them
		/// </summary>
		public DeepObservableCollection<DataGridRule> Rules
		{
			get { return m_rules; }
		}


		/// <summary>
		/// Collection of transactions that are included in the document.
		/// The primary transaction is the first in the collection.
		/// </summary>
		public DirtyPropertyProviderCollection<Transaction> Transactions
		{
			get { return m_transactions; }
		}

		/// <summary>
		/// Returns the namespace URI of the schema on which this document is based.
		/// </summary>
		public string TransactionSchemaURI
		{
			get { return mTransactionSchemaURI; }
			set
			{
				mTransactionSchemaURI = value;
				OnPropertyChanged("TransactionSchemaURI");
			}
		}

		/// <summary>
		/// Returns the short name of the schema on which this document is based.
		/// </summary>
		public string TransactionSchemaShortName
		{
			get
			{
				if (BririzoTxnURI == TransactionSchemaURI)
				{
					return BririzoTxnShortName;
				}
				else if (VMPMISMOURI == TransactionSchemaURI)
				{
					return VMPMISMOShortName;
				}
                else if (MdoUri == TransactionSchemaURI)
                {
                    return MdoShortName;
                }
				else
				{
					return "Unknown";
				}
			}
		}

		/// <summary>
		/// Returns the Id without the organization (or everything to the left
		/// of the first dot.
		/// </summary>
		public string TrimmedId
		{
			get
			{
				var id = Id;
				if (id.IndexOf('.') > -1)
				{
					id = id.Substring(id.IndexOf('.') + 1);
				}

				return id;
			}
		}

		/// <summary>
		/// The inherited document list used to evaluate if this document is inheriting components 
		/// from any others.
		/// </summary>
		public InheritedDocument InheritedDocuments { get; set; }

        /// <summary>
        /// The Einstein Metadata for the document.
        /// </summary>
        public WKMetadata wkMetadata
        {
            get { return mWkMetadata; }
            set { mWkMetadata = value; }
        }

        #endregion


        #region IDirtyPropertyprovider Members
        ///<summary>
        /// Determines whether the document has been modified.  Always returns true
        /// after setting it to true, but could return false if improperly set to
        /// false.  Setting this property will set dirty on the transactions, notes, 
        /// packages, and rules to the same value that it is set to (only if setting it
        /// to false).
        ///</summary>
        public virtual bool Dirty
        {
            get
            {
                return mDirty || Transactions.Dirty || Notes.Dirty || Packages.Dirty
                       || Rules.Dirty || SchemaRequestRows.Dirty;
            }
            set
            {
                if (value)
                {
                    mDirty = true;
                }
                else
                {
                    mDirty = value;

                    Transactions.Dirty = value;
                    Notes.Dirty = value;
                    Packages.Dirty = value;
                    Rules.Dirty = value;
                    SchemaRequestRows.Dirty = value;
                }

                OnPropertyChanged("Dirty");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


        #region IOverrideObject Members
        public bool Override 
		{
			get { return mOverride; }
			set
			{
				mOverride = value;
				OnPropertyChanged("Override");
			}
		}
        public IOverrideObject ParentOverrideObject { get; set; }
        public bool OverrideRequired 
        {
            get { return false; }
        } 
        public bool CanBeOverriden 
        {
            get { return true; }
        }
        #endregion

        #region Member Functions
       

        protected void InternalSubsetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Dirty")
            {
                Dirty = true;
            }

            OnPropertyChanged(e.PropertyName);
        }

        // This is the method to call when a property changes.
        protected void OnPropertyChanged(string propertyName)
        {
            if (propertyName != "Dirty")
            {
                Dirty = true;
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Create a copy of the current requirements document and return it.
        /// </summary>
        /// <returns>A copy of the current requirements document</returns>
        public RequirementsDocument Clone()
        {
            using (var ms = new MemoryStream())
            {
                var readerWriter = new XmlReqReaderWriter(ms);
                readerWriter.Write(this);
                ms.Flush();

                ms.Seek(0, SeekOrigin.Begin);
                var readerWriter2 = new XmlReqReaderWriter(ms);
                return readerWriter2.Read();
            }
        }

		void RulesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (DataGridRule r in e.NewItems)
				{
					r.ParentOverrideObject = this;
					r.Schema = mSchema;
					r.Analysis.LookaheadDFAs = mLookaheadDFAs;
					r.Analysis.LexerRules = mLexerRules;
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (DataGridRule r in e.OldItems)
				{
					if (r.ParentOverrideObject == this)
					{
						r.ParentOverrideObject = null;
					}
				}
			}
		}

		private void packageRows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (PackageRow r in e.NewItems)
				{
					r.SelectionRule.Schema = mSchema;
					r.SelectionRule.Analysis.LookaheadDFAs = mLookaheadDFAs;
					r.SelectionRule.Analysis.LexerRules = mLexerRules;
					r.SuggestionRule.Schema = mSchema;
					r.SuggestionRule.Analysis.LookaheadDFAs = mLookaheadDFAs;
					r.SuggestionRule.Analysis.LexerRules = mLexerRules;
				}
			}
		}

		public virtual void SetSchema(SchemaInterface.Schema s)
		{
			mSchema = s;
			foreach (var r in Rules)
			{
				r.Schema = s;
			}

			foreach (var r in Packages.Rows)
			{
				r.SelectionRule.Schema = mSchema;
				r.SuggestionRule.Schema = mSchema;
			}
		}

		public string GetNameForPackageRule(PackageRule rule)
		{
			var row = Packages.Rows.First(r => r.SelectionRule == rule || r.SuggestionRule == rule);
			if (row == null)
			{
				throw new Exception("A row containing the given package rule could not be found");
			}

			int rowIndex = Packages.Rows.IndexOf(row);
			string rowIndexString = "";
			if (rowIndex > 0)
			{
				rowIndexString = "_" + rowIndex.ToString();
			}
			if (row.SelectionRule == rule)
			{
                return TrimmedId + "_SelectionRule" + rowIndexString;
			}
			else
			{
                return TrimmedId + "_SuggestionRule" + rowIndexString;
			}
		}

		public string GetNameForInstanceRule(IteratorRule rule)
		{
			return TrimmedId + "_InstanceRule";
		}

		public virtual List<Exception> GetContentErrors()
		{
			var errors = new List<Exception>();

			if (!IsDocumentIdValid(Id))
			{
				errors.Add(new InvalidDocumentIdException(Id));
			}

			return errors;
		}

		public static bool IsDocumentIdValid(string id)
		{
			if (id == null || id.Length == 0) return false;

			foreach (var c in id)
			{
				if (!char.IsLetterOrDigit(c) && c != '-' && c != '_' && c != '.') return false;
			}

			return true;
		}

		public virtual DataGridRule GetRule(string name)
		{
			// First look for an exact name match.
			foreach (var rule in Rules)
			{
				if (rule.Name == name) return rule;
			}

			// If we didn't find a name match, then next try unique name.
			foreach (var rule in Rules)
			{
				if (rule.UniqueName == name) return rule;
			}

			return null;
		}

		public string GetIteratorScopeText(DataGridRule rule)
		{
			List<string> iterScopes = null;
			if (rule != null)
			{
				iterScopes = GetIteratorScope(rule);
			}

			string iterScopeText = "";
			if (iterScopes == null || iterScopes.Count == 0)
			{
				iterScopeText += "None";
			}
			else
			{
				iterScopeText += string.Join(" | ", iterScopes.ToArray());
			}

			return "Iterator Scope: " + iterScopeText;
		}
        /// <summary>
        /// Compares this document with another and returns the differences.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public virtual IList<DiffItem> CompareTo(RequirementsDocument req)
        {
            var diffs = new List<DiffItem>();

            int x = Notes.Count;
            if (x != req.Notes.Count)
            {
                diffs.Add(new DiffItem(DiffType.Notes));
            }
            else
            {
                for (int i = 0; i < x; ++i)
                {
                    if (!Notes[i].Equals(req.Notes[i]))
                    {
                        diffs.Add(new DiffItem(DiffType.Notes));
                        break;
                    }
                }
            }

            if (this.wkMetadata != null && req.wkMetadata != null)
            {
                diffs.AddRange(this.wkMetadata.CompareTo(req.wkMetadata));
            }

            diffs.AddRange(Packages.CompareTo(req.Packages));

            if (DisplayName != req.DisplayName)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "DisplayName"));
            }
            if (FormName != req.FormName)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "FormName"));
            }
            if (Id != req.Id)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "Id"));
            }
            if (Organization != req.Organization)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "Organization"));
            }
            if (Override != req.Override)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "Override"));
            }
            if (RevisionDate != req.RevisionDate)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "RevisionDate"));
            }
            if (State != req.State)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "State"));
            }
            if (Style != req.Style)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "Style"));
            }
            if (TransactionSchemaURI != req.TransactionSchemaURI)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "TransactionSchemaURI"));
            }
            if (Type != req.Type)
            {
                diffs.Add(new DiffItem(DiffType.DocProps, "Type"));
            }

            diffs.AddRange(CompareRules(req));
            
            diffs.AddRange(Transactions.Diff(req.Transactions, DiffType.Transaction, t => t.Name,
                                             (l, r) => l.Equals(r)));

            return diffs;
        }

		#region Inherited Components Methods

		/// <summary>
		/// Get the status of the requirements document inheritance.
		/// </summary>
		/// <returns></returns>
		public AnalysisCompleteArgs GetPrecedenceStatus()
		{
			if (InheritedDocuments == null)
			{
				// Download the list of inherited documents and build the 'family tree'.
				PrecedenceDownload pd = new PrecedenceDownload();
				InheritedDocuments = pd.downloadInheritedDocument(Id, Organization);
			}

			if (InheritedDocuments == null)
			{
				throw new Exception("Couldn't build inherited document list.");
			}

			// Run the precedence analysis.
			AnalysisCompleteArgs results = AnalyzePrecedence(InheritedDocuments);
			OnPrecedenceStatusAnalysisComplete(results);

			return results;
		}

		/// <summary>
		/// Gets the inherited information and runs precedence analysis on the document.  Fires an event when the analysis is complete.
		/// </summary>
		/// <param name="synchObject">Any component that derives from System.ComponentModel.Component</param>
		public void GetPrecedenceStatusAsync(ISynchronizeInvoke synchObject)
		{
			mSynchObject = synchObject;

			if (InheritedDocuments == null)
			{
				PrecedenceDownload pd = new PrecedenceDownload();
				pd.DownloadComplete += PrecedenceDownload_DownloadComplete;
				// Download all the data for the inherited documents.
				pd.downloadInheritedDocumentAsync(Id, Organization, synchObject);
			}
			else
			{
				// Run the precedence analysis.
				AnalyzePrecedenceAsync(InheritedDocuments);
			}
		}

		/// <summary>
		/// Gets the cached result from the last time the PrecedenceStatusAnalysisComplete event fired.
		/// </summary>
		public AnalysisCompleteArgs PrecedenceAnalysisResponseCache { get; private set; }

		/// <summary>
		/// Invokes the PrecedenceStatusAnalysisComplete event.
		/// </summary>
		/// <param name="response">Results of the precedence inheritance analysis.</param>
		protected virtual void OnPrecedenceStatusAnalysisComplete(AnalysisCompleteArgs response)
		{
			PrecedenceAnalysisResponseCache = response;

			if (PrecedenceStatusAnalysisComplete != null)
			{
				if (mSynchObject != null)
				{
					bool invoked = false;
					try
					{
						// BeginInvoke could potentially cause a race condition, we'll use Invoke.
						mSynchObject.Invoke(new EventHandler<AnalysisCompleteArgs>(delegate(object sender, AnalysisCompleteArgs e)
						{
							invoked = true;
							PrecedenceStatusAnalysisComplete(sender, e);
						}), new object[] { this, response });
					}
					catch
					{
						if (invoked)
							throw;
						// If we are here, the form with the synch object was probably closed.
						PrecedenceStatusAnalysisComplete(this, response);
					}
				}
				else
				{
					PrecedenceStatusAnalysisComplete(this, response);
				}
			}
		}

		/// <summary>
		/// Fires when the precedence inheritance analysis is complete.
		/// </summary>
		public event System.EventHandler<AnalysisCompleteArgs> PrecedenceStatusAnalysisComplete;

		private void PrecedenceDownload_DownloadComplete(object sender, PrecedenceDownload.DownloadCompleteArgs e)
		{
			if (e.exception != null)
			{
				OnPrecedenceStatusAnalysisComplete(new AnalysisCompleteArgs(null, null, e.exception));
				// This will fire the AnalysisComplete event if we can't download the org file.
				return;
			}

			InheritedDocuments = e.organizationDocument;
			AnalyzePrecedenceAsync(InheritedDocuments);
		}

		private AnalysisCompleteArgs AnalyzePrecedence(InheritedDocument inheritedDocs)
		{
			var analysis = new PrecedenceAnalysis(Outline.VirtualNodes);

			// Add the current document w/Organization to the head of the tree.
			var currentDoc = new InheritedDocument(this, Organization);
			currentDoc.Parent = inheritedDocs;

			return analysis.analyze(currentDoc);
		}

		private void AnalyzePrecedenceAsync(InheritedDocument inheritedOrgDocs)
		{
			// Add the current document w/Organization to the head of the tree.
			var currentDoc = new InheritedDocument(this, Organization);
			currentDoc.Parent = inheritedOrgDocs;

			// Subscribe to the event so that we can notify UI's when the analysis is complete.
			var analysis = new PrecedenceAnalysis(Outline.VirtualNodes);
			analysis.AnalysisComplete += PrecedenceAnalysis_AnalysisComplete;

			analysis.analyzeAsync(currentDoc, mSynchObject);
		}

		private void PrecedenceAnalysis_AnalysisComplete(object sender, AnalysisCompleteArgs e)
		{
			OnPrecedenceStatusAnalysisComplete(e);
		}

		public void UpdateInheritedComponents(Organization owningOrganization)
		{
			UpdateInheritedComponents(InheritedDocument.Create(this, owningOrganization));
		}

		public bool UpdateInheritedComponents(InheritedDocument inherited)
		{
			if (!Override)
			{
				return false;
			}

			if (inherited == null)
			{
				throw new Exception("Couldn't get required inherited document data.");
			}

			var analysis = new PrecedenceAnalysis(Outline.VirtualNodes);
			AnalysisCompleteArgs results = analysis.analyze(inherited);

			bool restart = false;
			bool abort = false;
			UpdateInheritedComponentsInternal(results, ref restart, ref abort);
            DataGridRule r;

			if (abort)
			{
				return false;
			}
			else if (restart)
			{
				if (mRestartingUpdateAllInheritedComponents)
				{
					mRestartingUpdateAllInheritedComponents = false;
					throw new Exception("Multiple attempts to update inherited components were unsuccessful.");
				}
				try
				{
					mRestartingUpdateAllInheritedComponents = true;
					return UpdateInheritedComponents(inherited);
				}
				finally
				{
					mRestartingUpdateAllInheritedComponents = false;
				}
			}
			else
			{
				foreach (var s in results.StatusList)
				{
					if (s.Type == PrecedenceObjectType.DataGridRule && s.Status == PrecedenceObjectStatus.InheritedOutOfDate)
					{
						var drs = s as ObjectStatusDataGridRule;
						if (drs != null)
						{
							r = drs.InheritedRule.Clone() as DataGridRule;
							r.Override = false;
                            int indexOfOldRule = Rules.IndexOf(drs.CurrentRule);
                            if (indexOfOldRule != -1)
                            {
                                Rules.Insert(indexOfOldRule, r);
                            }
                            else
                            {
                                Rules.Add(r);
                            }

                            Rules.Remove(drs.CurrentRule);
						}
					}
				}

				Packages.UpdateInheritedComponents(results);

				// Now that we have updated the components reanalyze precedence to see if everything is happy.
				results = analysis.analyze(inherited);
				foreach (var s in results.StatusList)
				{
					if (s.Status == PrecedenceObjectStatus.InheritedOutOfDate)
					{
                        throw new Exception("Couldn't update all inherited components.");
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Sets the initial state of the document after it is inherited.
		/// </summary>
		/// <param name="inheritance"></param>
		public virtual void InitInheritedDocument(InheritedDocument inheritance)
		{
			// Override should always be on even on unchanged documents.
			Override = true;

            foreach (var drule in Rules)
            {
                drule.Override = false;
            }

			Packages.Override = false;
			foreach (var r in Packages.Rows)
			{
				r.Override = false;
				r.SelectionRule.Override = false;
				r.SuggestionRule.Override = false;
			}
		}

		#endregion

		/// <summary>
		/// Determines whether a rule in the grid uses the given public name.
		/// </summary>
		/// <returns></returns>
		public bool IsPublicNameInGrid(string publicName)
		{
			foreach (var r in Rules)
			{
				if (string.Equals(r.PublicName, publicName, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns a collection of rule attributes for saving in a search grid
		/// </summary>
		/// <returns></returns>
		public requirementsWebService.Field[][] GetRulesForSearchGrid()
		{
			var searchGridRules = new List<requirementsWebService.Field[]>();

			foreach (DataGridRule rule in Rules)
			{
				if (!rule.IsReferenced)
				{
					string name = rule.Name;
					string description = rule.Description;
					string ptr = rule.PTR;

					if (!string.IsNullOrEmpty(name) && (!string.IsNullOrEmpty(description) || !string.IsNullOrEmpty(ptr)))
					{
						searchGridRules.Add(new requirementsWebService.Field[6]);
						searchGridRules[searchGridRules.Count - 1][0] = new requirementsWebService.Field{ name = "DocumentID", value = "Current Document" };
						searchGridRules[searchGridRules.Count - 1][1] = new requirementsWebService.Field{ name = "DocumentName", value = "Current Document" };
						searchGridRules[searchGridRules.Count - 1][2] = new requirementsWebService.Field{ name = "RuleName", value = name };
						searchGridRules[searchGridRules.Count - 1][3] = new requirementsWebService.Field{ name = "Description", value = description };
						searchGridRules[searchGridRules.Count - 1][4] = new requirementsWebService.Field{ name = "Rule", value = ptr };
						searchGridRules[searchGridRules.Count - 1][5] = new requirementsWebService.Field{ name = "RuleHash", value = RuleComparing.getHashString(ptr ?? "") };
					}
				}
			}

			return searchGridRules.ToArray();
		}

    	private void createDataHeaders(XmlNode fieldDataNode)
        {
            XmlDocument dataGridDoc = fieldDataNode.OwnerDocument;
            ruleRowNode = fieldDataNode.AppendChild(dataGridDoc.CreateElement("DataGridRule"));

            seqNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("Seq.ID"));
            pkgsNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("Packages"));
            ruleNameNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("RuleName"));
            if (this as DynamicRequirementsDocument != null)
            {
                gDDNameNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("GDDName"));
                publicNameNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("PublicName"));
                subNameNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("SubstitutionName"));
                enterpriseNodeNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("EnterpriseName"));
            }
            if (this as StaticRequirementsDocument != null)
            {
                fieldIDNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("FieldID"));
                bfoFieldNameNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("BFOFieldName"));
                formPageNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("FormPage"));
            }
            busLogicNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("BusinessLogic"));
            ptrNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("ProductTechnicalRule"));
            iterScopeNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("IteratorScope"));

            if (this as StaticRequirementsDocument != null)
            {
                fuidNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("Fuid"));
                outFormatNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("OutputFormat"));
                overflowNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("Overflow"));
            }

            sugBusLogicNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("Suggested-BusinessLogic"));
            sugPTRNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("Suggested-ProductTechnicalRule"));
            cusDataNode = ruleRowNode.AppendChild(dataGridDoc.CreateElement("CustomData"));
        }
        public XmlDocument createFieldGrid()
        {
            XmlDocument dataGridDoc = new XmlDocument();
            XmlNode fieldDataNode = dataGridDoc.AppendChild(dataGridDoc.CreateElement("DataGridExport"));

            int i = 1;
            List<XTemplateField> fieldList = null;
            if (this as StaticRequirementsDocument != null)
            {
                var staticDocument = (StaticRequirementsDocument)(object)this;
                fieldList = StaticRequirementsDocument.GetFieldListFromXTemplate(staticDocument.xTemplate);
            }

            foreach (var rule in this.Rules)
            {
                createDataHeaders(fieldDataNode);

                seqNode.InnerText = i.ToString();
                ruleNameNode.InnerText = rule.Name;
                busLogicNode.InnerText = rule.Description;
                ptrNode.InnerText = rule.PTR;

                var iterScopeAndDescriptors = this.GetIteratorScope(rule);
                string scopeString = "";
                foreach (string s in iterScopeAndDescriptors)
                {
                    scopeString = scopeString + s + "\r\n";
                }
                this.iterScopeNode.InnerText = scopeString;

                if (rule as StaticDataRule != null)
                {
                    var ruleSDR = (StaticDataRule)(object)rule;

                    if (fieldList != null)
                    {
                        foreach (XTemplateField field in fieldList)
                        {
                            if (field.fuid == ruleSDR.Fuid)
                            {
                                fieldIDNode.InnerText = field.dataID;
                                break;
                            }
                        }
                    }

                    bfoFieldNameNode.InnerText = ruleSDR.BFO;
                    formPageNode.InnerText = ruleSDR.Page;
                    fuidNode.InnerText = ruleSDR.Fuid;
                    outFormatNode.InnerText = ruleSDR.OutputFormat;
                    if (ruleSDR.Overflow.Behavior != null || ruleSDR.Overflow.ForwardingMessage != null || ruleSDR.Overflow.Page != null || ruleSDR.Overflow.Title != null)
                    {
                        overflowNode.InnerText = "Behavior: " + ruleSDR.Overflow.Behavior + "\r\n" +
                                                  "Forwarding Message: " + ruleSDR.Overflow.ForwardingMessage + "\r\n" +
                                                  "Page: " + ruleSDR.Overflow.Page + "\r\n" +
                                                  "Overflow Description: " + ruleSDR.Overflow.Title + "";
                    }
                }
                else
                {
                    gDDNameNode.InnerText = rule.GDDName;
                    publicNameNode.InnerText = rule.PublicName;
                    subNameNode.InnerText = rule.SubstitutionName;
                    enterpriseNodeNode.InnerText = rule.EnterpriseName;
                }
                i++;
            }

            foreach (var row in this.Packages.Rows)
            {
                createDataHeaders(fieldDataNode);

                seqNode.InnerText = i.ToString();
                string pkgName = "";
                foreach (string s in row.PackageIds)
                {
                    pkgName = pkgName + s + "\r\n";
                }
                pkgsNode.InnerText = pkgName;

                ruleNameNode.InnerText = "Package Rule";
                busLogicNode.InnerText = row.SelectionDescription;
                ptrNode.InnerText = row.SelectionPTR;
                sugBusLogicNode.InnerText = row.SuggestionDescription;
                sugPTRNode.InnerText = row.SuggestionPTR;
                string customData = "";
                foreach (var x in row.CustomDataItems)
                {
                   customData = customData + "Name: " + x.Name + "  Value: " + x.Value + "\r\n";
                }
                cusDataNode.InnerText = customData;

                i++;
            }

            if (this as StaticRequirementsDocument != null)
            {
                var staticRequirements = (StaticRequirementsDocument)(object)this;

                foreach (var itRule in staticRequirements.IteratorRules)
                {
                    createDataHeaders(fieldDataNode);

                    seqNode.InnerText = i.ToString();
                    ruleNameNode.InnerText = "Instance Rule";
                    busLogicNode.InnerText = itRule.Description;
                    ptrNode.InnerText = itRule.PTR;

                    i++;
                }

                foreach (var dRule in staticRequirements.InstanceDisplayRules)
                {
                    createDataHeaders(fieldDataNode);

                    seqNode.InnerText = i.ToString();
                    ruleNameNode.InnerText = "Instance Display Rule";
                    busLogicNode.InnerText = dRule.Description;
                    ptrNode.InnerText = dRule.PTR;

                    i++;
                }

            }

            

            return dataGridDoc;
        }

        /// <summary>
        /// Gets the short name for the transaction schema for display purposes and returns it.
        /// </summary>
        /// <param name="uri">The transaction schema's namespace.</param>
        /// <returns>Short name for the schema, or null if the namespace is unknown.</returns>
        public static string GetShortNameForUri(string uri)
        {
            if (uri == RequirementsDocument.BririzoTxnURI)
            {
                return RequirementsDocument.BririzoTxnShortName;
            }
            if (uri == RequirementsDocument.VMPMISMOURI)
            {
                return RequirementsDocument.VMPMISMOShortName;
            }
            if (uri == RequirementsDocument.MdoUri)
            {
                return RequirementsDocument.MdoShortName;
            }

            return null;
        }


        public static string createHTMLView(RequirementsDocument reqDoc)
        {
            // The document file is the input, so that the stylesheet can list its rules.
            var file = new MemoryStream();
            new XmlReqReaderWriter(file).Write(reqDoc);
            SaxonDoc transformedDoc = new SaxonDoc(file.ToArray());
            reportMetadata(reqDoc, (Dictionary<string, object>)transformedDoc.InputParams);
            return transformedDoc.TransformToString(resourceWrapper.authoring2html, null, null);
        }

        public static void reportMetadata(RequirementsDocument reqDoc, Dictionary<string, object> inputParams)
        {
            inputParams["FormName"] = reqDoc.FormName;
            inputParams["DocumentDisplayName"] = reqDoc.DisplayName;
            inputParams["DocumentID"] = reqDoc.Id;
            inputParams["jurisdictionState"] = reqDoc.State.Replace(",", ", ");
            inputParams["TALLENEXStylesheet"] = reqDoc.Style;
            inputParams["schema"] = reqDoc.TransactionSchemaShortName;
            inputParams["Organization"] = reqDoc.Organization;

            if (reqDoc as Requirements.DynamicRequirementsDocument != null)
            {
                inputParams["docType"] = "dynamic";
            }

            if (reqDoc as Requirements.StaticRequirementsDocument != null)
            {
                inputParams["docType"] = "static";
                inputParams["xTemplate"] = reqDoc.XTemplatePath;
            }

            if (reqDoc.wkMetadata == null)
                return; // nothing more to do

            WKMetadata.loadArgumentList(inputParams, reqDoc.wkMetadata);
        }

        /// <summary>
        /// Gets all the XPaths for Selection and Suggestion rules on the document's packages (if any).
        /// </summary>
        /// <returns>All the XPaths for package rules on the document.</returns>
        public List<XPathInfo> GetPackageXPaths()
        {
            var infs = new List<XPathInfo>();
            foreach (var pRow in Packages.Rows)
            {
                infs.AddRange(pRow.SelectionRule.GetXPaths(new List<string>()));
                infs.AddRange(pRow.SuggestionRule.GetXPaths(new List<string>()));
            }

            return infs;
        }
        #endregion
    }

}
