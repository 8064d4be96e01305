using System;
using System.Diagnostics;
using System.Collections.Generic;
using Requirements.Repository.Merge;
using System.Xml;
using Requirements.IO;

namespace Requirements
{
    /// <summary>
    /// Class for conveniently work with metadata
    /// </summary>
    [DebuggerDisplay("Id={Id},Type={Type},Organization={Organization}")]
    public class WKMetadata
    {
        #region Private variables

        /// <summary>
        /// Represents the properties of the Requirements parent node.
        /// </summary>
        private WKMetadataIO wkMetadataIO;

        #endregion

        #region Public properties

        /// <summary>
        /// This is the document element that the reader was built on. Replacing it does not rebind
        /// the reader.
        /// </summary>
        public XmlNode parentNode { get; set; }

        /// <summary>
        /// Object to manage the DC metadata.
        /// </summary>
        public DCMetadata dcMetadata { get; set; }

        /// <summary>
        /// A WKM metadata string that's used to initialize a WKM metadata document
        /// to use as an internal reference when new metadata needs to be created.
        /// </summary>
        private String wkmInitializer =
                    "<wkm:Metadata " +
                       "xmlns:wkm='http://schemas.CalreNex.com/Metadata/1.0/'/>";

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public WKMetadata()
        {
            // Initialize the wkm metadata values, to certain default values.
            var doc = new XmlDocument();
            // A fresh instance gets its own document, whose root is an empty metadata element.
            // This gives the reader an element to write to when new metadata is created.
            doc.LoadXml(wkmInitializer);
            // The same path as the XmlDocument constructor, so defaults are whatever the reader
            // returns for an empty element.
            initialize(doc);
        }

        /// <summary>
        /// Constructor, takes metadata from XML document
        /// </summary>
        /// <param name="reqDoc">the Requirements document</param>
        public WKMetadata(XmlDocument reqDoc)
        {
            // The properties are read from the root element of the supplied document. Later saves
            // write back into that same document.
            initialize(reqDoc);
        }

        #endregion

        #region Public Data Members...

        /// <summary>
        /// The Subject matter Expert that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String SMEName { get; set; }

        /// <summary>
        /// The Sme Title Position that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String SMETitlePosition { get; set; }

        /// <summary>
        /// The Sme Phone Number that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String SMEPhoneNumber { get; set; }

        /// <summary>
        /// The Sme Location that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String SMELocation { get; set; }

        /// <summary>
        /// The Document title that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String DocumentTitle { get; set; }

        /// <summary>
        /// The Document Sub title that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String DocumentSubTitle { get; set; }

        /// <summary>
        /// The Title Instructions that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String TitleInstructions { get; set; }

        /// <summary>
        /// The Document Category that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String DocumentCategory { get; set; }

        /// <summary>
        /// The Document Sub Category that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String DocumentSubCategory { get; set; }

        /// <summary>
        /// The Document Description that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String DocumentDescription { get; set; }

        /// <summary>
        /// The Legislative Need that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String LegislativeNeed { get; set; }

        /// <summary>
        /// The Law Type that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String LawType { get; set; }

        // Conditionally required parameter!
        /// <summary>
        /// The Line Of Business that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String LineOfBusiness { get; set; }

        // Conditionally required parameter!
        /// <summary>
        /// The Lob Other Desc that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String LobOtherDesc { get; set; }

        /// <summary>
        /// The Owner Type that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String OwnerType { get; set; }

        /// <summary>
        /// The Tagline Title that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String TaglineTitle { get; set; }

        /// <summary>
        /// The Document Base Name that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String ReqFileName { get; set; }

        /// <summary>
        /// The State Specific that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String StateSpecific { get; set; }      

        /// <summary>
        /// The Recordable that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool? IsRecordable { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Recordable Common File Name that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String RecordableCommonFileName { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Recordable Common File Instructions that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String RecordableCommonFileInstructions { get; set; }

        /// <summary>
        /// The Has Date And Parties that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool HasDateAndParties { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Uses Date And Parties Common File that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool UsesDateAndPartiesCommonFile { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Date And Parties Common File Name that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String DateAndPartiesCommonFileName { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Date And Parties Common File Instructions that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String DateAndPartiesCommonFileInstructions { get; set; }

        /// <summary>
        /// The Has Signatures that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool HasSignatures { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Uses Signatures Common File that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool UsesSignaturesCommonFile { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Signatures Common File Name that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String SignaturesCommonFileName { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Signatures Common File Instructions that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String SignaturesCommonFileInstructions { get; set; }

        /// <summary>
        /// The Has Acknowledgments that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool HasAcknowledgments { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Uses Acknowledgments Common File that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool UsesAcknowledgmentsCommonFile { get; set; }  

        //Conditionally required parameter!
        /// <summary>
        /// The Acknowledgments Common File Name that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String AcknowledgmentsCommonFileName { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Acknowledgments Common File Instructions that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String AcknowledgmentsCommonFileInstructions { get; set; }

        /// <summary>
        /// The Agency Name Date that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String AgencyNameDate { get; set; }

        /// <summary>
        /// The Amended Date that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String AmendedDate { get; set; }

        /// <summary>
        /// The Column Count that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String ColumnCount { get; set; }

        /// <summary>
        /// The Revision Date that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String RevisionDate { get; set; }

        /// <summary>
        /// The Copyright that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String Copyright { get; set; }

        /// <summary>
        /// The Publisher that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String Publisher { get; set; }

        //Conditionally required parameter!
        /// <summary>
        /// The Additional Notes that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String AdditionalNotes { get; set; }

        /// <summary>
        /// The Packages that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public string Packages { get; set; }

        /// <summary>
        /// The Is Suggested that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool IsSuggested { get; set; }

        /// <summary>
        /// The Is Selected that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// The Suggested BL that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String SuggestedBL { get; set; }

        /// <summary>
        /// The Selection BL that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String SelectionBL { get; set; }

        /// <summary>
        /// The Is Multiple Instance that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public bool IsMultipleInstance { get; set; }

        /// <summary>
        /// The Multiple Instance Identifier that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String MultipleInstanceIdentifier { get; set; }

        /// <summary>
        /// The Instance Iterator BL that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String InstanceIteratorBL { get; set; }

        /// <summary>
        /// The Special Instance Instructions that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String SpecialInstanceInstructions { get; set; }

        /// <summary>
        /// The One Column Instructions that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String OneColumnInstructions { get; set; }

        /// <summary>
        /// The Two Column Instructions that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String TwoColumnInstructions { get; set; }

        /// <summary>
        /// The Mixed Column Instructions that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String MixedColumnInstructions { get; set; }

        /// <summary>
        /// The X Template Rationale that's associated with a requirements, regularly
        /// objected to as a WKM metadata property.
        /// </summary>
        public String XTemplateRationale { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize from the requirements document
        /// </summary>
        /// <param name="reqDoc">the Requirements document</param>
        private void initialize(XmlDocument reqDoc)
        {
			// parentNode must be set before WKMetadataIO is built, because the reader is bound to
			// this element and later reads and writes go through it.
			parentNode = reqDoc.DocumentElement;
			// Every property below is taken from this reader, so the object starts as a snapshot
			// of the document element's metadata.
			wkMetadataIO = new WKMetadataIO(parentNode);
            // DC metadata is read from the whole document, not just from the parent element.
            dcMetadata = new DCMetadata(reqDoc);
            SMEName = wkMetadataIO.smeName;
            SMETitlePosition = wkMetadataIO.smeTitlePosition;
            SMEPhoneNumber = wkMetadataIO.smePhoneNumber;
            SMELocation = wkMetadataIO.smeLocation;
            DocumentTitle = wkMetadataIO.documentTitle;
            DocumentSubTitle = wkMetadataIO.documentSubTitle;
            TitleInstructions = wkMetadataIO.titleInstructions;
            DocumentCategory = wkMetadataIO.documentCategory;
            DocumentSubCategory = wkMetadataIO.documentSubCategory;
            DocumentDescription = wkMetadataIO.documentDescription;
            LegislativeNeed = wkMetadataIO.legislativeNeed;
            LawType = wkMetadataIO.lawType;
            LineOfBusiness = wkMetadataIO.lineOfBusiness;
            LobOtherDesc = wkMetadataIO.lobOtherDesc;
            OwnerType = wkMetadataIO.ownerType;
            TaglineTitle = wkMetadataIO.taglineTitle;
            ReqFileName = wkMetadataIO.reqFileName;
            StateSpecific = wkMetadataIO.stateSpecific;
            IsRecordable = wkMetadataIO.isRecordable;
            RecordableCommonFileName = wkMetadataIO.recordableCommonFileName;
            RecordableCommonFileInstructions = wkMetadataIO.recordableCommonFileInstructions;
            HasDateAndParties = wkMetadataIO.hasDateAndParties;
            UsesDateAndPartiesCommonFile = wkMetadataIO.usesDateAndPartiesCommonFile;
            DateAndPartiesCommonFileName = wkMetadataIO.dateAndPartiesCommonFileName;
            DateAndPartiesCommonFileInstructions = wkMetadataIO.dateAndPartiesCommonFileInstructions;
            Packages = wkMetadataIO.packages;
            HasSignatures = wkMetadataIO.hasSignatures;
            UsesSignaturesCommonFile = wkMetadataIO.usesSignaturesCommonFile;
            SignaturesCommonFileName = wkMetadataIO.signaturesCommonFileName;
            SignaturesCommonFileInstructions = wkMetadataIO.signaturesCommonFileInstructions;
            HasAcknowledgments = wkMetadataIO.hasAcknowledgments;
            UsesAcknowledgmentsCommonFile = wkMetadataIO.usesAcknowledgmentsCommonFile;
            AcknowledgmentsCommonFileName = wkMetadataIO.acknowledgmentsCommonFileName;
            AcknowledgmentsCommonFileInstructions = wkMetadataIO.acknowledgmentsCommonFileInstructions;
            AgencyNameDate = wkMetadataIO.agencyNameDate;
            AmendedDate = wkMetadataIO.amendedDate;
            ColumnCount = wkMetadataIO.columnCount;
            RevisionDate = wkMetadataIO.revisionDate;
            Copyright = wkMetadataIO.copyright;
            Publisher = wkMetadataIO.publisher;
            IsSuggested = wkMetadataIO.isSuggested;
            IsSelected = wkMetadataIO.isSelected;
            SuggestedBL = wkMetadataIO.suggestedBL;
            SelectionBL = wkMetadataIO.selectionBL;
            IsMultipleInstance = wkMetadataIO.isMultipleInstance;
            MultipleInstanceIdentifier = wkMetadataIO.multipleInstanceIdentifier;
            InstanceIteratorBL = wkMetadataIO.instanceIteratorBL;
            SpecialInstanceInstructions = wkMetadataIO.specialInstanceInstructions;
            OneColumnInstructions = wkMetadataIO.oneColumnInstructions;
            TwoColumnInstructions = wkMetadataIO.twoColumnInstructions;
            MixedColumnInstructions = wkMetadataIO.mixedColumnInstructions;
            AdditionalNotes = wkMetadataIO.addtionalNotes;
            XTemplateRationale = wkMetadataIO.xTemplateRationale;
        }

        /// <summary>
        /// Save the object into WKMetadata
        /// </summary>
        public void save()
        {
            // Writes this object's current property values back into the document it was loaded
            // from.
            save(this);
        }

        /// <summary>
        /// Save the object into WKMetadata
        /// </summary>
        public void save(WKMetadata src)
        {
            // Values are copied from src into the reader bound to this instance's own document.
            // Saving another instance's values writes them into this document, not into src's.
            wkMetadataIO.smeName = src.SMEName;
            wkMetadataIO.smeTitlePosition = src.SMETitlePosition;
            wkMetadataIO.smePhoneNumber = src.SMEPhoneNumber;
            wkMetadataIO.smeLocation = src.SMELocation;
            wkMetadataIO.documentTitle = src.DocumentTitle;
            wkMetadataIO.documentSubTitle = src.DocumentSubTitle;
            wkMetadataIO.titleInstructions = src.TitleInstructions;
            wkMetadataIO.documentCategory = src.DocumentCategory;
            wkMetadataIO.documentSubCategory = src.DocumentSubCategory;
            wkMetadataIO.documentDescription = src.DocumentDescription;
            wkMetadataIO.legislativeNeed = src.LegislativeNeed;
            wkMetadataIO.lawType = src.LawType;
            wkMetadataIO.lineOfBusiness = src.LineOfBusiness;
            wkMetadataIO.lobOtherDesc = src.LobOtherDesc;
            wkMetadataIO.ownerType = src.OwnerType;
            wkMetadataIO.taglineTitle = src.TaglineTitle;
            wkMetadataIO.reqFileName = src.ReqFileName;
            wkMetadataIO.stateSpecific = src.StateSpecific;
            wkMetadataIO.isRecordable = src.IsRecordable;
            wkMetadataIO.recordableCommonFileName = src.RecordableCommonFileName;
            wkMetadataIO.recordableCommonFileInstructions = src.RecordableCommonFileInstructions;
            wkMetadataIO.hasDateAndParties = src.HasDateAndParties;
            wkMetadataIO.usesDateAndPartiesCommonFile = src.UsesDateAndPartiesCommonFile;
            wkMetadataIO.dateAndPartiesCommonFileName = src.DateAndPartiesCommonFileName;
            wkMetadataIO.dateAndPartiesCommonFileInstructions = src.DateAndPartiesCommonFileInstructions;
            wkMetadataIO.packages = src.Packages;
            wkMetadataIO.hasSignatures = src.HasSignatures;
            wkMetadataIO.usesSignaturesCommonFile = src.UsesSignaturesCommonFile;
            wkMetadataIO.signaturesCommonFileName = src.SignaturesCommonFileName;
            wkMetadataIO.signaturesCommonFileInstructions = src.SignaturesCommonFileInstructions;
            wkMetadataIO.hasAcknowledgments = src.HasAcknowledgments;
            wkMetadataIO.usesAcknowledgmentsCommonFile = src.UsesAcknowledgmentsCommonFile;
            wkMetadataIO.acknowledgmentsCommonFileName = src.AcknowledgmentsCommonFileName;
            wkMetadataIO.acknowledgmentsCommonFileInstructions = src.AcknowledgmentsCommonFileInstructions;
            wkMetadataIO.agencyNameDate = src.AgencyNameDate;
            wkMetadataIO.amendedDate = src.AmendedDate;
            wkMetadataIO.columnCount = src.ColumnCount;
            wkMetadataIO.revisionDate = src.RevisionDate;
            wkMetadataIO.copyright = src.Copyright;
            wkMetadataIO.publisher = src.Publisher;
            wkMetadataIO.addtionalNotes = src.AdditionalNotes;
            wkMetadataIO.isSuggested = src.IsSuggested;
            wkMetadataIO.isSelected = src.IsSelected;
            wkMetadataIO.suggestedBL = src.SuggestedBL;
            wkMetadataIO.selectionBL = src.SelectionBL;
            wkMetadataIO.isMultipleInstance = src.IsMultipleInstance;
            wkMetadataIO.multipleInstanceIdentifier = src.MultipleInstanceIdentifier;
            wkMetadataIO.instanceIteratorBL = src.InstanceIteratorBL;
            wkMetadataIO.specialInstanceInstructions = src.SpecialInstanceInstructions;
            wkMetadataIO.oneColumnInstructions = src.OneColumnInstructions;
            wkMetadataIO.twoColumnInstructions = src.TwoColumnInstructions;
            wkMetadataIO.mixedColumnInstructions = src.MixedColumnInstructions;
            wkMetadataIO.xTemplateRationale = src.XTemplateRationale;
            // DC metadata is saved the same way, with src's values going into this instance's DC
            // object.
            dcMetadata.save(src.dcMetadata);
        }

        /// <summary>
        /// Compare WKMetadata to other WKMetadata
        /// </summary>
        /// <param name="otherWKMetadata"></param>
        /// <returns>List of differences</returns>
        public IList<DiffItem> CompareTo(WKMetadata otherWKMetadata)
        {
            // A field appears at most once in the result. An empty list means every compared field
            // matches.
            IList<DiffItem> differences = new List<DiffItem>();

            // String fields are compared with ==, which compares by value and is case sensitive. A
            // null and an empty string count as different.
            if (SMEName != otherWKMetadata.SMEName)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "SMEName"));
            }

            if (SMETitlePosition != otherWKMetadata.SMETitlePosition)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "SMETitlePosition"));
            }

            if (SMEPhoneNumber != otherWKMetadata.SMEPhoneNumber)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "SMEPhoneNumber"));
            }

            if (SMELocation != otherWKMetadata.SMELocation)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "SMELocation"));
            }

            if (DocumentTitle != otherWKMetadata.DocumentTitle)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "DocumentTitle"));
            }

            if (DocumentSubTitle != otherWKMetadata.DocumentSubTitle)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "DocumentSubTitle"));
            }

            if (TitleInstructions != otherWKMetadata.TitleInstructions)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "TitleInstructions"));
            }

            if (DocumentCategory != otherWKMetadata.DocumentCategory)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "DocumentCategory"));
            }

            if (DocumentSubCategory != otherWKMetadata.DocumentSubCategory)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "DocumentSubCategory"));
            }

            if (DocumentDescription != otherWKMetadata.DocumentDescription)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "DocumentDescription"));
            }

            if (LegislativeNeed != otherWKMetadata.LegislativeNeed)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "LegislativeNeed"));
            }

            if (LawType != otherWKMetadata.LawType)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "LawType"));
            }

            if (LineOfBusiness != otherWKMetadata.LineOfBusiness)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "LineOfBusiness"));
            }

            if (LobOtherDesc != otherWKMetadata.LobOtherDesc)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "LobOtherDesc"));
            }

            if (OwnerType != otherWKMetadata.OwnerType)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "OwnerType"));
            }

            if (TaglineTitle != otherWKMetadata.TaglineTitle)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "TaglineTitle"));
            }

            if (ReqFileName != otherWKMetadata.ReqFileName)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "ReqFileName"));
            }

            if (StateSpecific != otherWKMetadata.StateSpecific)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "StateSpecific"));
            }

            // Lifted comparison on bool? treats null against true or false as a difference, and
            // null against null as equal.
            if ( IsRecordable != otherWKMetadata.IsRecordable ||
               (IsRecordable == null && otherWKMetadata.IsRecordable != null))
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "IsRecordable"));
            }

            if (RecordableCommonFileName != otherWKMetadata.RecordableCommonFileName)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "RecordableCommonFileName"));
            }

            if (RecordableCommonFileInstructions != otherWKMetadata.RecordableCommonFileInstructions)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "RecordableCommonFileInstructions"));
            }

            // Plain bool fields cannot be null, so a missing value has already become false when
            // read.
            if (HasDateAndParties != otherWKMetadata.HasDateAndParties)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "HasDateAndParties"));
            }

            if (UsesDateAndPartiesCommonFile != otherWKMetadata.UsesDateAndPartiesCommonFile)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "UsesDateAndPartiesCommonFile"));
            }

            if (DateAndPartiesCommonFileName != otherWKMetadata.DateAndPartiesCommonFileName)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "DateAndPartiesCommonFileName"));
            }

            if (DateAndPartiesCommonFileInstructions != otherWKMetadata.DateAndPartiesCommonFileInstructions)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "DateAndPartiesCommonFileInstructions"));
            }

            // Packages is compared as a single string, so a reordered list still shows up as a
            // difference.
            if (Packages != otherWKMetadata.Packages)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "Packages"));
            }

            if (HasSignatures != otherWKMetadata.HasSignatures)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "HasSignatures"));
            }

            if (UsesSignaturesCommonFile != otherWKMetadata.UsesSignaturesCommonFile)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "UsesSignaturesCommonFile"));
            }

            if (SignaturesCommonFileName != otherWKMetadata.SignaturesCommonFileName)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "SignaturesCommonFileName"));
            }

            if (SignaturesCommonFileInstructions != otherWKMetadata.SignaturesCommonFileInstructions)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "SignaturesCommonFileInstructions"));
            }

            if (HasAcknowledgments != otherWKMetadata.HasAcknowledgments)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "HasAcknowledgments"));
            }

            if (UsesAcknowledgmentsCommonFile != otherWKMetadata.UsesAcknowledgmentsCommonFile)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "UsesAcknowledgmentsCommonFile"));
            }

            if (AcknowledgmentsCommonFileName != otherWKMetadata.AcknowledgmentsCommonFileName)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "AcknowledgmentsCommonFileName"));
            }

            if (AcknowledgmentsCommonFileInstructions != otherWKMetadata.AcknowledgmentsCommonFileInstructions)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "AcknowledgmentsCommonFileInstructions"));
            }

            if (AgencyNameDate != otherWKMetadata.AgencyNameDate)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "AgencyNameDate"));
            }

            if (AmendedDate != otherWKMetadata.AmendedDate)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "AmendedDate"));
            }

            if (ColumnCount != otherWKMetadata.ColumnCount)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "ColumnCount"));
            }

            if (RevisionDate != otherWKMetadata.RevisionDate)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "RevisionDate"));
            }

            if (Copyright != otherWKMetadata.Copyright)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "Copyright"));
            }

            if (Publisher != otherWKMetadata.Publisher)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "Publisher"));
            }

            if (IsSuggested != otherWKMetadata.IsSuggested)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "IsSuggested"));
            }

            if (IsSelected != otherWKMetadata.IsSelected)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "IsSelected"));
            }

            if (SuggestedBL != otherWKMetadata.SuggestedBL)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "SuggestedBL"));
            }

            if (SelectionBL != otherWKMetadata.SelectionBL)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "SelectionBL"));
            }

            if (IsMultipleInstance != otherWKMetadata.IsMultipleInstance)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "IsMultipleInstance"));
            }

            if (MultipleInstanceIdentifier != otherWKMetadata.MultipleInstanceIdentifier)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "MultipleInstanceIdentifier"));
            }

            if (InstanceIteratorBL != otherWKMetadata.InstanceIteratorBL)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "InstanceIteratorBL"));
            }

            if (SpecialInstanceInstructions != otherWKMetadata.SpecialInstanceInstructions)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "SpecialInstanceInstructions"));
            }

            if (OneColumnInstructions != otherWKMetadata.OneColumnInstructions)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "OneColumnInstructions"));
            }

            if (TwoColumnInstructions != otherWKMetadata.TwoColumnInstructions)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "TwoColumnInstructions"));
            }

            if (MixedColumnInstructions != otherWKMetadata.MixedColumnInstructions)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "MixedColumnInstructions"));
            }

            // AdditionalNotes is compared near the end here, while the reader fills it last in
            // initialize. The order of the list follows this method and not the properties.
            if (AdditionalNotes != otherWKMetadata.AdditionalNotes)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "AdditionalNotes"));
            }

            // DC metadata is not compared, so differences only there produce no entry.
            if (XTemplateRationale != otherWKMetadata.XTemplateRationale)
            {
                differences.Add(new DiffItem(DiffType.WKMetadata, "XTemplateRationale"));
            }

            // Each DiffItem carries the property name as written here. Renaming a property without
            // changing the string breaks the link between the two.
            return differences;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Take the meta data from it and load into input params string dictionary
        /// </summary>
        public static void loadArgumentList(Dictionary<String, Object> inputParams, WKMetadata wkMetadata)
        {
            // Keys are template parameter names and do not all match the property names. Their
            // casing differs too, as with "SMEName" against "documentTitle", so templates must use
            // exactly these keys.
            inputParams["SMEName"] = wkMetadata.SMEName;
            inputParams["SMETitlePosition"] = wkMetadata.SMETitlePosition;
            inputParams["SMEPhoneNumber"] = wkMetadata.SMEPhoneNumber;
            inputParams["SMELocation"] = wkMetadata.SMELocation;
            inputParams["documentTitle"] = wkMetadata.DocumentTitle;
            inputParams["documentSubTitle"] = wkMetadata.DocumentSubTitle;
            inputParams["titleInstructions"] = wkMetadata.TitleInstructions;
            inputParams["documentCategory"] = wkMetadata.DocumentCategory;
            inputParams["documentSubCategory"] = wkMetadata.DocumentSubCategory;
            inputParams["documentDescription"] = wkMetadata.DocumentDescription;
            inputParams["legislativeNeed"] = wkMetadata.LegislativeNeed;
            inputParams["lawType"] = wkMetadata.LawType;
            // Line of business becomes a readable list. For example "A,Other" with LobOtherDesc
            // "X" becomes "A, Other - X". Commas are spaced first, and then every "Other" in the
            // result gets the description appended.
            inputParams["LOBs"] = wkMetadata.LineOfBusiness.Replace(",", ", ").Replace("Other", "Other - " + wkMetadata.LobOtherDesc);
            inputParams["ownerType"] = wkMetadata.OwnerType;
            inputParams["taglineTitle"] = wkMetadata.TaglineTitle;
            // ReqFileName is exposed to templates under the key "ReqName".
            inputParams["ReqName"] = wkMetadata.ReqFileName;
            inputParams["stateSpecific"] = wkMetadata.StateSpecific;
            // A nullable value is passed through, so templates may receive null for IsRecordable.
            inputParams["isRecordable"] = wkMetadata.IsRecordable;
            inputParams["recordableCommonFileName"] = wkMetadata.RecordableCommonFileName;
            inputParams["recordableCommonFileInstructions"] = wkMetadata.RecordableCommonFileInstructions;
            // Boolean flags are stored as boxed bool values, not strings.
            inputParams["hasDateAndParties"] = wkMetadata.HasDateAndParties;
            inputParams["usesDateAndPartiesCommonFile"] = wkMetadata.UsesDateAndPartiesCommonFile;
            inputParams["dateAndPartiesCommonFileName"] = wkMetadata.DateAndPartiesCommonFileName;
            inputParams["dateAndPartiesCommonFileInstructions"] = wkMetadata.DateAndPartiesCommonFileInstructions;
            inputParams["packages"] = wkMetadata.Packages;
            inputParams["hasSignatures"] = wkMetadata.HasSignatures;
            inputParams["usesSignaturesCommonFile"] = wkMetadata.UsesSignaturesCommonFile;
            inputParams["signaturesCommonFileName"] = wkMetadata.SignaturesCommonFileName;
            inputParams["signaturesCommonFileInstructions"] = wkMetadata.SignaturesCommonFileInstructions;
            inputParams["hasAcknowledgments"] = wkMetadata.HasAcknowledgments;
            inputParams["usesAcknowledgmentsCommonFile"] = wkMetadata.UsesAcknowledgmentsCommonFile;
            inputParams["acknowledgmentsCommonFileName"] = wkMetadata.AcknowledgmentsCommonFileName;
            inputParams["acknowledgmentsCommonFileInstructions"] = wkMetadata.AcknowledgmentsCommonFileInstructions;
            inputParams["agencyNameDate"] = wkMetadata.AgencyNameDate;
            inputParams["amendedDate"] = wkMetadata.AmendedDate;
            inputParams["columnCount"] = wkMetadata.ColumnCount;
            inputParams["revisionDate"] = wkMetadata.RevisionDate;
            inputParams["copyright"] = wkMetadata.Copyright;
            inputParams["publisher"] = wkMetadata.Publisher;
            inputParams["isSuggested"] = wkMetadata.IsSuggested;
            inputParams["isSelected"] = wkMetadata.IsSelected;
            inputParams["suggestedBL"] = wkMetadata.SuggestedBL;
            inputParams["selectionBL"] = wkMetadata.SelectionBL;
            inputParams["isMultipleInstance"] = wkMetadata.IsMultipleInstance;
            inputParams["multipleInstanceIdentifier"] = wkMetadata.MultipleInstanceIdentifier;
            inputParams["instanceIteratorBL"] = wkMetadata.InstanceIteratorBL;
            inputParams["specialInstanceInstructions"] = wkMetadata.SpecialInstanceInstructions;
            inputParams["oneColumnInstructions"] = wkMetadata.OneColumnInstructions;
            inputParams["twoColumnInstructions"] = wkMetadata.TwoColumnInstructions;
            inputParams["mixedColumnInstructions"] = wkMetadata.MixedColumnInstructions;
            inputParams["additionalNotes"] = wkMetadata.AdditionalNotes;
            inputParams["xTemplateRationale"] = wkMetadata.XTemplateRationale;
        }

        #endregion

		/// <summary>
		/// Builds a reader over the root element only to count its entries. The document's loaded
		/// state is not changed.
		/// </summary>
		internal static bool HasMetadata(XmlDocument reqDoc)
		{
			// The check covers the root element only, the same element initialize reads from.
			XmlNode parentNode = reqDoc.DocumentElement;
			WKMetadataIO wkMetadataIO = new WKMetadataIO(parentNode);
			// check if the document has some metadata
			return 0 < wkMetadataIO.count;
		}
	}

}
