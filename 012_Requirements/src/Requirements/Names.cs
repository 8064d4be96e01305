/*
 * Holds shared string constants for XML element and attribute names, marker prefixes and tags used
 * across the requirements model. XML names match case-sensitively, so every value must stay
 * exactly as written, including the lowercase ones and those that differ from their constant
 * names.
 */
using System.Collections.Generic;

namespace Requirements
{
    public class Names
    {
        /// <summary>
        /// Lists element names for mixed content. They repeat the values of kNodeNameData,
        /// Emphasis, DefinedTerm, DocumentReference, Subscript, Superscript, Hyperlink,
        /// InlineGraphic, ImageReference, Symbol, Xref and XrefTarget as literals, so a change to
        /// one of those constants must be copied here by hand.
        /// </summary>
        public static readonly string[] MixedContentMembers = { "Data", "Emphasis", "DefinedTerm", "DocumentReference", "Subscript", "Superscript", "Hyperlink", "InlineGraphic", "ImageReference", "Symbol", "Xref", "XrefTarget" };

        /// <summary>
        /// Instances is the element that DocumentDynamicIO reads under Outline.
        /// </summary>
        public const string kNodeNameInstances = "Instances";
        public const string kNodeNameInstance = "Instance";
        public const string kNodeNameCondition = "Condition";
        public const string kNodeNameConditionInverse = "ConditionInverse";
        public const string kNodeNameNote = "Note";
        public const string kNodeNameIterator = "Iterator";
        public const string kNodeNameSection = "Section";
        public const string kNodeNameData = "Data";
        public const string kNodeNameEmphasis = "Emphasis";
        public const string kNodeNameDefinedTerm = "DefinedTerm";
        public const string kNodeNameDocumentReference = "DocumentReference";
        public const string kNodeNameInstanceDocumentRef = "InstanceDocumentRef";
        public const string kNodeNamePara = "Para";
        public const string kNodeNamePhrase = "Phrase";
        public const string kNodeNameAddressBlock = "AddressBlock";
        public const string kNodeNameChoose = "Choose";
        public const string kNodeNameOtherwise = "Otherwise";
        public const string kNodeNameTitleInfo = "TitleInfo";
        public const string kNodeNameTitle = "Title";
        public const string kNodeNameSubTitle = "SubTitle";
        public const string kNodeNameIndividualName = "IndividualName";
        public const string kNodeNameProlog = "Prolog";
        public const string kNodeNameEpilog = "Epilog";
        public const string kNodeNameBody = "Body";
        public const string kNodeNameInstanceFormattingMetadata = "InstanceFormattingMetadata";
        public const string kNodeNameList = "List";
        public const string kNodeNameFormalPara = "FormalPara";
        public const string kNodeNameFragmentedPara = "FragmentedPara";
        public const string kNodeNameMarker = "Marker";
        public const string kNodeNameListItem = "ListItem";
        public const string kNodeNameRole = "Role";
        public const string kNodeNameDocument = "Document";
        public const string kNodeNameInactiveContent = "InactiveContent";
        public const string kNodeNameInlineGraphic = "InlineGraphic";
        public const string kNodeNameContentReference = "ContentReference";
        /// <summary>
        /// The stored name is UsedBy, not ContentUsedBy.
        /// </summary>
        public const string kNodeNameContentUsedBy = "UsedBy";
        /// <summary>
        /// This is the element that DocumentDynamicIO strips from Instances subtrees.
        /// </summary>
        public const string kNodeNameContentDependencies = "ContentDependencies";
        public const string kNodeNameTagline = "Tagline";
        public const string kNodeNameNotice = "Notice";
        public const string kNodeNameXref = "Xref";
        public const string kNodeNameXrefTarget = "XrefTarget";

        public const string kNodeNameMargins = "Margins";

        /// <summary>
        /// Lowercase, matching the attribute that DataGridIO.overRide reads and writes.
        /// </summary>
        public const string kNodeNameOverride = "override";

        public const string kNodeNameSigSection = "SignatureSection";

        /// <summary>
        /// This and the source and destination names further down start lowercase, unlike most
        /// element names here.
        /// </summary>
        public const string kNodeNameEntityName = "entityName";
        public const string kNodeNameMetadata = "Metadata";
        public const string kNodeNameRestoreScope = "RestoreScope";
        public const string kNodeNameSaveScope = "SaveScope";
        public const string kNodeNameTable = "Table";
        public const string kNodeNameHyperlink = "Hyperlink";
        public const string kNodeNameImageReference = "ImageReference";
        public const string kNodeNameSymbol = "Symbol";

        public const string kNodeNameSubscript = "Subscript";
        public const string kIDString = "ID";
        public const string kNodeNameFontPosture = "FontPosture";
        public const string kNodeNameFontWeight = "FontWeight";
        public const string kNodeNameLevel = "Level";
        public const string kNodeNameFontSize = "FontSize";
        public const string kNodeNameUnderline = "Underline";
        /// <summary>
        /// The value uses a capital T, StrikeThrough, unlike the constant's name.
        /// </summary>
        public const string kNodeNameStrikethrough = "StrikeThrough";
        /// <summary>
        /// The value spells out Capitalization, although the constant is named Caps.
        /// </summary>
        public const string kNodeNameCaps = "Capitalization";
        public const string kNodeNameSuperscript = "Superscript";
        public const string kNodeNameSourceDocumentID = "sourceDocumentID";
        public const string kNodeNameSourceID = "sourceID";
        public const string kNodeNameSourceDescription = "sourceDescription";
        public const string kNodeNameDestinationDocumentID = "destinationDocumentID";

        public const string kNodeNameProfile = "profile";
        public const string kNodeNameSubName = "SubstitutionName";

        /// <summary>
        /// These three prefixes each end with a dot, which is part of the value.
        /// </summary>
        public const string kConditionPrefix = "COND.";
        public const string kIteratorPrefix = "ITR.";
        public const string kDataPrefix = "DTA.";

        /// <summary>
        /// Both tags end with a colon, which is part of the value.
        /// </summary>
        public const string kPublicNameTag = "PublicName:";
        public const string kBFOFieldNameTag = "BFOFieldName:";

        /// <summary>
        /// The last five constants are fixed identifiers compared as exact text, so their case and
        /// underscores matter.
        /// </summary>
        public const string kBririzoStandard = "BririzoStandard";
        public const string kTallenexStyleGuide = "TALLENEX_StyleGuide";
        public const string kTallenexCommercialModified = "TALLENEX_StyleGuide_Commercial_ModifiedStandard";
        public const string kTallenexCommercial = "TALLENEX_StyleGuide_Commercial_Standard";
        public const string kTallenexFannieFreddie = "TALLENEX_StyleGuide_FannieFreddie";
    }
}
