/*
 * Wraps one DocumentModel whose content string is an XML document rooted at documentModelObject,
 * loading it into the XmlDocument contentDoc_ with the hl7 and mm prefixes bound in contentNSM.
 * Instance methods read and edit that DOM through XPath and create container elements such as
 * allowableSections, template and accountSpecifics on first write; the DocumentModel's content is
 * only rewritten from the DOM by getDocumentModel and createMergedModel. The static string tables
 * describe each account rule and abbreviation group, feed the listing methods, and seed lazily
 * built lookup lists that setters use to reject unknown names and values. createMergedModel opens
 * a second instance on a parent's content and copies this model's rules, sections, abbreviations,
 * misc specs and template body into it through the public setters. The major and minor elements
 * decide whether the template body element is spelled StructuredBody or structuredBody.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using SyteLio.tools;
namespace SyteLio.tools
{

	/**
	 * Title:        DocumentModelTools
	 * Description:  Handles creation and parsing of WelreVan DocumentModel objects. Use this class to modify the content attribute of an existing DocuemntModel object or to create a new one.
	 */
	[System.Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("99D426CD-D7FD-4bc0-955A-4E666A4E179C")]
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
	 public class DocumentModelTools
	{

		/// <summary>
		/// Legal values of the markUpSections attribute on allowableSections; setMarkUpSections
		/// compares against exactly these two strings with Equals and throws for anything else,
		/// null included.
		/// </summary>
		public const string SECTION_MARKUP_ALL = "all";
		public const string SECTION_MARKUP_ONLY_ALLOWABLE = "onlyAllowable";

		/// <summary>
		/// Intended values for the order attribute of template/sectionOrder; setSectionOrder stores
		/// whatever string it receives without comparing it against these.
		/// </summary>
		public const string SECTION_ORDERING_ASDICTATED = "asDictated";
		public const string SECTION_ORDERING_ASTEMPLATE = "asTemplate";

		/// <summary>
		/// Values written to the action attribute of template/operations/section;
		/// isLegalMergeOperation accepts exactly the strings held in MERGE_OPERATIONS, which lists
		/// these three.
		/// </summary>
		public const string MERGE_OPERATION_PREPEND = "prepend";
		public const string MERGE_OPERATION_APPEND = "append";
		public const string MERGE_OPERATION_REPLACE = "replace";

	   /// <summary>
	   /// Both section ordering values, in declaration order.
	   /// </summary>
	   public static readonly string[] SECTION_ORDERINGS = new string[]{
											SECTION_ORDERING_ASDICTATED,
											SECTION_ORDERING_ASTEMPLATE};
	   /// <summary>
	   /// Source list for the lazily built mergeOperations cache; the cache copies this array on
	   /// the first setMergeOperation call and is never rebuilt afterwards.
	   /// </summary>
	   public static readonly string[] MERGE_OPERATIONS = new string[]{
														MERGE_OPERATION_PREPEND,
														MERGE_OPERATION_APPEND,
														MERGE_OPERATION_REPLACE
												   };

	   /// <summary>
	   /// Human-readable text for each merge operation, matched to MERGE_OPERATIONS by index: entry
	   /// 0 describes prepend, 1 append, 2 replace, so the two arrays must be reordered together.
	   /// </summary>
	   public static readonly string[] MERGE_OPERATION_DESCRIPTIONS = new string[]{
																		"Prepend dictated content to template content",
																		"Append dictated content to template content",
																		"Replace template content with dictated content"
																		};

	   // Account Specific Rules

	   // AAMT Spacing Rule    
		public const string SPACING_FORMAT_RULE = "spacingFormat";
		/// <summary>
		/// The rule name declared just above is slot 0 of the rule's INFO array and is also the
		/// element name setAccountSpecificRule creates under accountRules. Slots 1 to 3 hold a
		/// display name, a description and an example like the three constants here;
		/// getAccountRuleDisplayNames, getAccountRuleDescriptions and getAccountRuleExamples read
		/// those slots by fixed index, so every INFO array must keep that layout.
		/// </summary>
		public const string SPACING_FORMAT_RULE_DISPLAYNAME = "AAMT Spacing Rules";
		public const string SPACING_FORMAT_RULE_DESC = "Formatting preferences for spacing to be applied at the end of sentences."; 
		public const string SPACING_FORMAT_RULE_EXAMPLE = "In the options column choose the spacing to be applied after punctuation marks (question marks, exclamation marks, periods etc.) Spacing may be applied as single space or double space between punctuation and the next sentence.";
			
		/// <summary>
		/// Each allowed value is stored verbatim as the text of the rule element; its _DISPLAYNAME
		/// partner is only returned for display and is not written into the document by this class.
		/// </summary>
		public const string SPACING_FORMAT_SINGLE = "single";
		public const string SPACING_FORMAT_SINGLE_DISPLAYNAME = "Single Space";
		
		public const string SPACING_FORMAT_DOUBLE = "double";
		public const string SPACING_FORMAT_DOUBLE_DISPLAYNAME = "Double Space";

		/// <summary>
		/// Layout shared by every rule INFO array: slot 0 rule name, 1 display name, 2 description,
		/// 3 example, then value and display-name pairs from slot 4 on. getAccountRuleValues
		/// derives the value count as (Length - 4) / 2; here 8 entries give (8 - 4) / 2 = 2 values,
		/// read from slots 4 and 6, with their display names in slots 5 and 7.
		/// </summary>
		public static readonly string[] SPACING_FORMAT_RULE_INFO = new string[]{
												 SPACING_FORMAT_RULE, 
												 SPACING_FORMAT_RULE_DISPLAYNAME, 
												 SPACING_FORMAT_RULE_DESC, 
												 SPACING_FORMAT_RULE_EXAMPLE,
												 SPACING_FORMAT_SINGLE,
												 SPACING_FORMAT_SINGLE_DISPLAYNAME,
												 SPACING_FORMAT_DOUBLE,
												 SPACING_FORMAT_DOUBLE_DISPLAYNAME
												 };	
		

		// cranial nerve format
		public const string CRANIAL_NERVE_FORMAT = "cranialNerveFormat";
		public const string CRANIAL_NERVE_FORMAT_DISPLAYNAME = "Cranial Nerve Number Format";
		public const string CRANIAL_NERVE_FORMAT_DESC = "Formatting for cranial nerve numbers";
		public const string CRANIAL_NERVE_FORMAT_EXAMPLE = "Arabic: cranial nerves 2-12 are intact\nRoman: cranial nerves II-XII are intact";
			   
		public const string CRANIAL_NERVE_FORMAT_ARABIC = "arabic";
		public const string CRANIAL_NERVE_FORMAT_ARABIC_DISPLAYNAME = "Arabic";
		
		public const string CRANIAL_NERVE_FORMAT_ROMAN = "roman";
		public const string CRANIAL_NERVE_FORMAT_ROMAN_DISPLAYNAME = "Roman";
		
		/// <summary>
		/// Same eight-slot layout as SPACING_FORMAT_RULE_INFO: two legal values, arabic and roman,
		/// in slots 4 and 6.
		/// </summary>
		public static readonly string[] CRANIAL_NERVE_FORMAT_INFO = new string[]{
												 CRANIAL_NERVE_FORMAT, 
												 CRANIAL_NERVE_FORMAT_DISPLAYNAME, 
												 CRANIAL_NERVE_FORMAT_DESC, 
												 CRANIAL_NERVE_FORMAT_EXAMPLE,
												 CRANIAL_NERVE_FORMAT_ARABIC,
												 CRANIAL_NERVE_FORMAT_ARABIC_DISPLAYNAME,
												 CRANIAL_NERVE_FORMAT_ROMAN,
												 CRANIAL_NERVE_FORMAT_ROMAN_DISPLAYNAME
												 };	

		// range format
		public const string RANGE_FORMAT = "rangeFormat";
		public const string RANGE_FORMAT_DISPLAYNAME = "Range Format";
		public const string RANGE_FORMAT_DESC = "Formatting preference for delimiters in a range";
		public const string RANGE_FORMAT_EXAMPLE = "";
			
		public const string RANGE_FORMAT_SYMBOLIC = "symbolic";
		public const string RANGE_FORMAT_SYMBOLIC_DISPLAYNAME = "symbolic";

		public const string RANGE_FORMAT_WRITTENNUMERIC = "writtenNumeric";
		public const string RANGE_FORMAT_WRITTENNUMERIC_DISPLAYNAME = "Written Numeric";

		public const string RANGE_FORMAT_WRITTENSPELLEDOUT = "writtenSpelledOut";
		public const string RANGE_FORMAT_WRITTENSPELLEDOUT_DISPLAYNAME = "Written Spelled Out";

		/// <summary>
		/// Ten slots, so (10 - 4) / 2 = 3 values; getAccountRuleValues returns them in this array's
		/// order, writtenNumeric, writtenSpelledOut, symbolic, not in the order the constants are
		/// declared above.
		/// </summary>
		public static readonly string[] RANGE_FORMAT_INFO = new string[]{
												 RANGE_FORMAT, 
												 RANGE_FORMAT_DISPLAYNAME, 
												 RANGE_FORMAT_DESC, 
												 RANGE_FORMAT_EXAMPLE,
												 RANGE_FORMAT_WRITTENNUMERIC,
												 RANGE_FORMAT_WRITTENNUMERIC_DISPLAYNAME,
												 RANGE_FORMAT_WRITTENSPELLEDOUT,
												 RANGE_FORMAT_WRITTENSPELLEDOUT_DISPLAYNAME,
												 RANGE_FORMAT_SYMBOLIC,
												 RANGE_FORMAT_SYMBOLIC_DISPLAYNAME
												 };	

		// date format
		public const string DATE_FORMAT = "dateFormat";
		public const string DATE_FORMAT_DISPLAYNAME = "Date Formatting";
		public const string DATE_FORMAT_DESC = "Formatting preference of which dates are reflected by default in the document.";
		public const string DATE_FORMAT_EXAMPLE = "Dictated Phrases:                                            A= \"January second two thousand nine\"    B= \"oh one oh two oh nine\"\n\nAs Dictated (Default):                                      A: January 2, 2010                                   B: 01/02/2010\nAlphanumeric (Ordinal day):                             A: January 2nd, 2010                                 B: January 2nd, 2010\nAlphanumeric (long form, day before month)    A: 2 January, 2010                                         B: 2 January, 2010\nAlphanumeric (Ordinal, No comma):                 A: January 2nd 2010                                  B: January 2nd 2010\nNumeric (2 digit years):                                    A: 01/02/09                                               B: 01/02/09\nNumeric (4 digit years):                                    A: 01/02/2010                                           B: 01/02/2010\nAlphanumeric (Short):                                      A: Jan 2, 2010                                           B: Jan 2, 2010\nAlphanumeric (Long):                                      A: January 2, 2010                                     B: January 2, 2010\nAlphanumeric (Short, No comma):                   A: Jan 2 2010                                            B: Jan 2 2010\nAlphanumeric (Long, No comma):                   A: January 2 2010                                      B: January 2 2010";

		public const string DATE_FORMAT_AS_DICTATED = "asDictated";
		public const string DATE_FORMAT_AS_DICTATED_DISPLAYNAME = "As dictated";

		public const string DATE_FORMAT_ALPHA_SHORT = "alphaShort";
		public const string DATE_FORMAT_ALPHA_SHORT_DISPLAYNAME = "Alphanumeric, short form";
		
		public const string DATE_FORMAT_ALPHA_ORDINAL = "alphaOrdinal";
		public const string DATE_FORMAT_ALPHA_ORDINAL_DISPLAYNAME = "Alphanumeric, ordinal day";
		
		public const string DATE_FORMAT_ALPHA_LONG = "alphaLong";
		public const string DATE_FORMAT_ALPHA_LONG_DISPLAYNAME = "Alphanumeric, long form";

		public const string DATE_FORMAT_ALPHA_LONG_LITTLE_ENDIAN = "alphaLongLittleEndian";
		public const string DATE_FORMAT_ALPHA_LONG_LITTLE_ENDIAN_DISPLAYNAME = "Alphanumeric, long form day comes before month";

		public const string DATE_FORMAT_ALPHA_SHORT_NO_COMMA = "alphaShortNoComma";
		public const string DATE_FORMAT_ALPHA_SHORT_NO_COMMA_DISPLAYNAME = "Alphanumeric, short form, no comma";
		
		public const string DATE_FORMAT_ALPHA_ORDINAL_NO_COMMA = "alphaOrdinalNoComma";
		public const string DATE_FORMAT_ALPHA_ORDINAL_NO_COMMA_DISPLAYNAME = "Alphanumeric, ordinal day, no comma";
		
		public const string DATE_FORMAT_ALPHA_LONG_NO_COMMA = "alphaLongNoComma";
		public const string DATE_FORMAT_ALPHA_LONG_NO_COMMA_DISPLAYNAME = "Alphanumeric, long form, no comma";

		public const string DATE_FORMAT_NUMERIC = "numeric";
		public const string DATE_FORMAT_NUMERIC_DISPLAYNAME = "Numeric form separated by slashes, 4 digit years";

		public const string DATE_FORMAT_NUMERIC_SHORT = "numericShort";
		public const string DATE_FORMAT_NUMERIC_SHORT_DISPLAYNAME="Numeric form separated by slashes, 2 digit years";
			

		/// <summary>
		/// Twenty-four slots give (24 - 4) / 2 = 10 legal date values; each DATE_FORMAT_* value
		/// constant appears here, with numericShort last.
		/// </summary>
		public static readonly string[] DATE_FORMAT_INFO = new string[]{
												 DATE_FORMAT, 
												 DATE_FORMAT_DISPLAYNAME, 
												 DATE_FORMAT_DESC, 
												 DATE_FORMAT_EXAMPLE,
												 DATE_FORMAT_AS_DICTATED,
												 DATE_FORMAT_AS_DICTATED_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_SHORT,
												 DATE_FORMAT_ALPHA_SHORT_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_ORDINAL,
												 DATE_FORMAT_ALPHA_ORDINAL_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_LONG,
												 DATE_FORMAT_ALPHA_LONG_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_LONG_LITTLE_ENDIAN,
												 DATE_FORMAT_ALPHA_LONG_LITTLE_ENDIAN_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_SHORT_NO_COMMA,
												 DATE_FORMAT_ALPHA_SHORT_NO_COMMA_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_ORDINAL_NO_COMMA,
												 DATE_FORMAT_ALPHA_ORDINAL_NO_COMMA_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_LONG_NO_COMMA,
												 DATE_FORMAT_ALPHA_LONG_NO_COMMA_DISPLAYNAME,
												 DATE_FORMAT_NUMERIC,
												 DATE_FORMAT_NUMERIC_DISPLAYNAME,
												 DATE_FORMAT_NUMERIC_SHORT,
												 DATE_FORMAT_NUMERIC_SHORT_DISPLAYNAME
												 };	

		// month day
		public const string MONTH_DAY_FORMAT = "monthDayFormat";
		public const string MONTH_DAY_FORMAT_DISPLAYNAME = "Dates (Month/Day only) Formatting";
		public const string MONTH_DAY_FORMAT_DESC= "Date preference in month/day format which are reflected by default in the document.";
		public const string MONTH_DAY_FORMAT_EXAMPLE = "Dictated Phrases:                                            A= \"January second\"    B= \"oh one oh two\"\n\nAs Dictated (Default):                                      A: January 2                B: 01/02\nAlphanumeric (Ordinal day):                             A: January 2nd               B: January 2nd\nAlphanumeric (long form, day before month)    A: 2 January                   B: 2 January\nAlphanumeric (Short, No comma):                   A: Jan 2                          B: Jan 2\nAlphanumeric (Long, No comma):                   A: January 2                   B: January 2\nAlphanumeric (Short):                                      A: Jan, 2                         B: Jan, 2\nAlphanumeric (Long):                                      A: January, 2                  B: January, 2\nNumeric separated by slashes:                       A: 01/02                         B: 01/02\nAlphanumeric (Ordinal day, no comma):         A: January 2nd                B: January 2nd";

		/// <summary>
		/// Reuses the DATE_FORMAT_* value strings instead of defining its own, so monthDayFormat
		/// accepts values spelled exactly like the dateFormat ones; DATE_FORMAT_NUMERIC_SHORT is
		/// not among them, so setAccountSpecificRule rejects numericShort for this rule.
		/// </summary>
		public static readonly string[] MONTH_DAY_FORMAT_INFO = new string[]{
												 MONTH_DAY_FORMAT, 
												 MONTH_DAY_FORMAT_DISPLAYNAME, 
												 MONTH_DAY_FORMAT_DESC, 
												 MONTH_DAY_FORMAT_EXAMPLE,
												 DATE_FORMAT_AS_DICTATED,
												 DATE_FORMAT_AS_DICTATED_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_ORDINAL,
												 DATE_FORMAT_ALPHA_ORDINAL_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_SHORT,
												 DATE_FORMAT_ALPHA_SHORT_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_ORDINAL,
												 DATE_FORMAT_ALPHA_ORDINAL_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_LONG,
												 DATE_FORMAT_ALPHA_LONG_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_LONG_LITTLE_ENDIAN,
												 DATE_FORMAT_ALPHA_LONG_LITTLE_ENDIAN_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_SHORT_NO_COMMA,
												 DATE_FORMAT_ALPHA_SHORT_NO_COMMA_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_ORDINAL_NO_COMMA,
												 DATE_FORMAT_ALPHA_ORDINAL_NO_COMMA_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_LONG_NO_COMMA,
												 DATE_FORMAT_ALPHA_LONG_NO_COMMA_DISPLAYNAME,
												 DATE_FORMAT_NUMERIC,
												 DATE_FORMAT_NUMERIC_DISPLAYNAME
												 };	

		// month year
		public const string MONTH_YEAR_FORMAT = "monthYearFormat";
		public const string MONTH_YEAR_FORMAT_DISPLAYNAME = "Dates (Month/Year only) Formatting";
		public const string MONTH_YEAR_FORMAT_DESC= "Date preference in month/year format which are reflected by default in the document.";
		public const string MONTH_YEAR_FORMAT_EXAMPLE = "Dictated Phrases:                                               A= \"January two thousand nine\"    B= \"oh one oh nine\"\n\nAs Dictated (Default):                                         A: January 2010                              B: 01/2010\nAlphanumeric (Long):                                         A: January, 2010                             B: January, 2010\nAlphanumeric (Long, No comma):                      A: January 2010                              B: January 2010\nNumeric, separated by slashes (2 digit years):    A: 01/09                                         B: 01/09\nNumeric, separated by slashes (4 digit years):    A: 01/2010                                     B: 01/2010\nAlphanumeric (Short):                                         A: Jan, 2010                                   B: Jan, 2010\nAlphanumeric (Short, No comma):                      A: Jan 2010                                    B: Jan 2010";

		/// <summary>
		/// Also reuses DATE_FORMAT_* strings: twenty slots give (20 - 4) / 2 = 8 values;
		/// alphaLongLittleEndian and alphaOrdinalNoComma are absent, so setAccountSpecificRule
		/// rejects them for monthYearFormat.
		/// </summary>
		public static readonly string[] MONTH_YEAR_FORMAT_INFO = new string[]{
												 MONTH_YEAR_FORMAT, 
												 MONTH_YEAR_FORMAT_DISPLAYNAME, 
												 MONTH_YEAR_FORMAT_DESC, 
												 MONTH_YEAR_FORMAT_EXAMPLE,
												 DATE_FORMAT_AS_DICTATED,
												 DATE_FORMAT_AS_DICTATED_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_SHORT,
												 DATE_FORMAT_ALPHA_SHORT_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_ORDINAL,
												 DATE_FORMAT_ALPHA_ORDINAL_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_LONG,
												 DATE_FORMAT_ALPHA_LONG_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_SHORT_NO_COMMA,
												 DATE_FORMAT_ALPHA_SHORT_NO_COMMA_DISPLAYNAME,
												 DATE_FORMAT_ALPHA_LONG_NO_COMMA,
												 DATE_FORMAT_ALPHA_LONG_NO_COMMA_DISPLAYNAME,
												 DATE_FORMAT_NUMERIC,
												 DATE_FORMAT_NUMERIC_DISPLAYNAME,
												 DATE_FORMAT_NUMERIC_SHORT,
												 DATE_FORMAT_NUMERIC_SHORT_DISPLAYNAME
												 };

		// height format
		public const string HEIGHT_FORMAT = "heightFormat";
		public const string HEIGHT_FORMAT_DISPLAYNAME = "Height";
		public const string HEIGHT_FORMAT_DESC = "Formatting preference that refers to the height measurement dictated and how it will be reflected on the report.";
		public const string HEIGHT_FORMAT_EXAMPLE = "Dictated Phrases:  A= height is five eight        B= height is six foot two inches\n\nAs dictated:\n\nA: height is 5' 8\"                     B: height is 6 feet 2 inches\n\nSymbolic:\nA: height is 5' 8\"                     B: height is 6' 2\"\n\nTextual:\nA: height is 5 feet 8 inches     B: height is 6 feet 2 inches\n\n                                                         Textual inches only if dictated:\nA: height is 5 feet 8                B: height is 6 feet 2 inches\n** This will always add feet but only add inches if dictated.";
			
		/// <summary>
		/// The stored value and its display name are both asDictated, so lists built from
		/// getAccountRuleValueDisplayNames show the raw value for this entry.
		/// </summary>
		public const string HEIGHT_FORMAT_AS_DICTATED = "asDictated";
		public const string HEIGHT_FORMAT_AS_DICTATED_DISPLAYNAME = "asDictated";

		public const string HEIGHT_FORMAT_SYMBOLIC = "symbolic";
		public const string HEIGHT_FORMAT_SYMBOLIC_DISPLAYNAME = "Symbolic (5'8\")";

		public const string HEIGHT_FORMAT_TEXTUAL = "textual";
		public const string HEIGHT_FORMAT_TEXTUAL_DISPLAYNAME = "Textual (3 feet 5 inches)";
	
		public const string HEIGHT_FORMAT_TEXTUAL_AS_DICTATED = "textualAsDictated";
		public const string HEIGHT_FORMAT_TEXTUAL_AS_DICTATED_DISPLAYNAME = "Textual inches only if dictated";

		/// <summary>
		/// Twelve slots give (12 - 4) / 2 = 4 height values: asDictated, symbolic, textual and
		/// textualAsDictated.
		/// </summary>
		public static readonly string[] HEIGHT_FORMAT_INFO = new string[]{
												 HEIGHT_FORMAT, 
												 HEIGHT_FORMAT_DISPLAYNAME, 
												 HEIGHT_FORMAT_DESC, 
												 HEIGHT_FORMAT_EXAMPLE,
												 HEIGHT_FORMAT_AS_DICTATED,
												 HEIGHT_FORMAT_AS_DICTATED_DISPLAYNAME, 
												 HEIGHT_FORMAT_SYMBOLIC,
												 HEIGHT_FORMAT_SYMBOLIC_DISPLAYNAME, 
												 HEIGHT_FORMAT_TEXTUAL,
												 HEIGHT_FORMAT_TEXTUAL_DISPLAYNAME, 
												 HEIGHT_FORMAT_TEXTUAL_AS_DICTATED,
												 HEIGHT_FORMAT_TEXTUAL_AS_DICTATED_DISPLAYNAME
												 };

		// measurement format
		public const string MEASUREMENT_FORMAT = "measurementFormat";
		public const string MEASUREMENT_FORMAT_DISPLAYNAME = "Measurement Format";
		public const string MEASUREMENT_FORMAT_DESC = "Formatting preference for space separators as dictated including all lengths, areas, volumes and weight measurements. (i.e.: 2 x 2 cm, 3.9 feet or 2 x 2cm, 3.9 feet)";
		public const string MEASUREMENT_FORMAT_EXAMPLE = "Space Separated:  2 x 2 cm, 3.9 feet\nDo not insert spaces:  2x2cm, 3.9fee";

		public const string MEASUREMENT_FORMAT_SPACE = "spaceSeparated";
		public const string MEASUREMENT_FORMAT_SPACE_DISPLAYNAME = "Space Separated";

		public const string MEASUREMENT_FORMAT_NO_SPACE = "nonSpaceSeparated";
		public const string MEASUREMENT_FORMAT_NO_SPACE_DISPLAYNAME = "Do not insert spaces";

		/// <summary>
		/// Two values, spaceSeparated and nonSpaceSeparated, in slots 4 and 6.
		/// </summary>
		public static readonly string[] MEASUREMENT_FORMAT_INFO = new string[]{
												 MEASUREMENT_FORMAT, 
												 MEASUREMENT_FORMAT_DISPLAYNAME, 
												 MEASUREMENT_FORMAT_DESC, 
												 MEASUREMENT_FORMAT_EXAMPLE,
												 MEASUREMENT_FORMAT_SPACE,
												 MEASUREMENT_FORMAT_SPACE_DISPLAYNAME, 
												 MEASUREMENT_FORMAT_NO_SPACE,
												 MEASUREMENT_FORMAT_NO_SPACE_DISPLAYNAME
												 };

		

		// ordinal format
		public const string ORDINAL_FORMAT = "ordinalFormat";   
		public const string ORDINAL_FORMAT_DISPLAYNAME = "Ordinal Format";
		public const string ORDINAL_FORMAT_DESC = "spelled out: e.g. 1st : first";
		public const string ORDINAL_FORMAT_EXAMPLE = "Abbreviate ordinals (e.g. 1st, 2nd)\nSpell out: Spell out ordinals (first, second)";

		/// <summary>
		/// Although the constant is named AS_DICTATED, the string it holds, and the one
		/// setAccountSpecificRule accepts for ordinalFormat, is numeric; callers must pass that
		/// string, not asDictated.
		/// </summary>
		public const string ORDINAL_FORMAT_AS_DICTATED = "numeric";
		public const string ORDINAL_FORMAT_AS_DICTATED_DISPLAYNAME = "Abbreviated (Numeric)";

		public const string ORDINAL_FORMAT_SPELLEDOUT = "spelledOut";
		public const string ORDINAL_FORMAT_SPELLEDOUT_DISPLAYNAME = "Spell out ordinals";

		/// <summary>
		/// Two values, numeric and spelledOut.
		/// </summary>
		public static readonly string[] ORDINAL_FORMAT_INFO = new string[]{
												 ORDINAL_FORMAT, 
												 ORDINAL_FORMAT_DISPLAYNAME, 
												 ORDINAL_FORMAT_DESC, 
												 ORDINAL_FORMAT_EXAMPLE,
												 ORDINAL_FORMAT_AS_DICTATED,
												 ORDINAL_FORMAT_AS_DICTATED_DISPLAYNAME,
												 ORDINAL_FORMAT_SPELLEDOUT,
												 ORDINAL_FORMAT_SPELLEDOUT_DISPLAYNAME
												 };

		// number format
		public const string NUMBER_FORMAT = "numberFormat";
		public const string NUMBER_FORMAT_DISPLAYNAME = "Number Format (Commas)";
		public const string NUMBER_FORMAT_DESC = "Formatting preference for the numeric display of text by default as dictated or if desired, formatted separated by a comma every 1000 digits (i.e.: 250055 or  250,055)";
		public const string NUMBER_FORMAT_EXAMPLE = "Dictated phrase:  \"platelets three hundred\"\n\nAs Dictated:   300\nNormalize to 1000th count:   300000";

		public const string NUMBER_FORMAT_AS_DICTATED = "asDictated";
		public const string NUMBER_FORMAT_AS_DICTATED_DISPLAYNAME = "As Dictated";

		public const string NUMBER_FORMAT_COMMA_SEPARATED = "commaSeparated";
		public const string NUMBER_FORMAT_COMMA_SEPARATED_DISPLAYNAME = "Separate every 1000 by comma";

		public const string NUMBER_FORMAT_COMMA_SEPARATED_GT9999 = "commaSeparatedGt9999";
		public const string NUMBER_FORMAT_COMMA_SEPARATED_GT9999_DISPLAYNAME = "Separate 1000s by comma for numbers greater than 9999";

		/// <summary>
		/// Ten slots give three values: asDictated, commaSeparated and commaSeparatedGt9999.
		/// </summary>
		public static readonly string[] NUMBER_FORMAT_INFO = new string[]{
												 NUMBER_FORMAT, 
												 NUMBER_FORMAT_DISPLAYNAME, 
												 NUMBER_FORMAT_DESC, 
												 NUMBER_FORMAT_EXAMPLE,
												 NUMBER_FORMAT_AS_DICTATED,
												 NUMBER_FORMAT_AS_DICTATED_DISPLAYNAME,
												 NUMBER_FORMAT_COMMA_SEPARATED,
												 NUMBER_FORMAT_COMMA_SEPARATED_DISPLAYNAME,
												 NUMBER_FORMAT_COMMA_SEPARATED_GT9999,
												 NUMBER_FORMAT_COMMA_SEPARATED_GT9999_DISPLAYNAME
												 };

		// patient name format
		public const string PATIENT_NAME_FORMAT = "patientNameFormat";
		public const string PATIENT_NAME_FORMAT_DISPLAYNAME = "Patient Name";
		public const string PATIENT_NAME_FORMAT_DESC = "Formatting rule for the name of the patient as dictated to indicate display of text and/or how its formatted in the report. The name can be replaced with the text \"the patient\" as a rule if desired";
		public const string PATIENT_NAME_FORMAT_EXAMPLE = "Dictated phrase: \"Mr. Robert Smith\"\n\nAs Dictated:  Mr. Robert Smith\nReplace name with \"the patient\":  the patient";
			
		public const string PATIENT_NAME_FORMAT_AS_DICTATED = "asDictated";
		public const string PATIENT_NAME_FORMAT_AS_DICTATED_DISPLAYNAME = "As dictated";
	
		public const string PATIENT_NAME_FORMAT_ANONYMOUS = "anonymous";
		public const string PATIENT_NAME_FORMAT_ANONYMOUS_DISPLAYNAME = "Replace with \"the patient\"";

		/// <summary>
		/// Two values, asDictated and anonymous.
		/// </summary>
		public static readonly string[] PATIENT_NAME_FORMAT_INFO = new string[]{
												 PATIENT_NAME_FORMAT, 
												 PATIENT_NAME_FORMAT_DISPLAYNAME, 
												 PATIENT_NAME_FORMAT_DESC, 
												 PATIENT_NAME_FORMAT_EXAMPLE,
												 PATIENT_NAME_FORMAT_AS_DICTATED,
												 PATIENT_NAME_FORMAT_AS_DICTATED_DISPLAYNAME,
												 PATIENT_NAME_FORMAT_ANONYMOUS,
												 PATIENT_NAME_FORMAT_ANONYMOUS_DISPLAYNAME
												 };

		// ampersand format
		public const string AMPERSAND_FORMAT = "ampersandFormat";
		public const string AMPERSAND_FORMAT_DISPLAYNAME = "Symbol: Ampersand (&)";
		public const string AMPERSAND_FORMAT_DESC = "Formatting preference for ampersand usage and how it will be formatted on the report.  The ampersand symbol is commonly used in some abbreviations (for example, D&C and H&H). ";
		public const string AMPERSAND_FORMAT_EXAMPLE = "Use Ampersand Symbol: D&C\nUse Text Format: \"D and C\"";
			
		public const string AMPERSAND_FORMAT_SYMBOLIC = "symbolic";
		public const string AMPERSAND_FORMAT_SYMBOLIC_DISPLAYNAME = "Use ampersand symbol (&) when appropriate";
	
		public const string AMPERSAND_FORMAT_TEXTUAL = "textual";
		public const string AMPERSAND_FORMAT_TEXTUAL_DISPLAYNAME = "Always use text format(\"and\")'";

		/// <summary>
		/// Ampersand, pound and percent rules all use the same two strings, symbolic and textual;
		/// they do not clash because legal values are looked up per rule name.
		/// </summary>
		public static readonly string[] AMPERSAND_FORMAT_INFO = new string[]{
												 AMPERSAND_FORMAT, 
												 AMPERSAND_FORMAT_DISPLAYNAME, 
												 AMPERSAND_FORMAT_DESC, 
												 AMPERSAND_FORMAT_EXAMPLE,
												 AMPERSAND_FORMAT_SYMBOLIC,
												 AMPERSAND_FORMAT_SYMBOLIC_DISPLAYNAME,
												 AMPERSAND_FORMAT_TEXTUAL,
												 AMPERSAND_FORMAT_TEXTUAL_DISPLAYNAME
												 };

		// pound format
		public const string POUND_FORMAT = "poundFormat";
		public const string POUND_FORMAT_DISPLAYNAME = "Symbol: Number (#)";
		public const string POUND_FORMAT_DESC = "Formatting preference for Number symbol usage and how it will be formatted on the report. The Number symbol is commonly used in some abbreviations (for example, #30 Vicodin).";
		public const string POUND_FORMAT_EXAMPLE = "Use Number Symbol: #30\nUse Text Format: \"number 30\"";

		public const string POUND_FORMAT_SYMBOLIC = "symbolic";
		public const string POUND_FORMAT_SYMBOLIC_DISPLAYNAME = "Use number symbol (#) when appropriate";
	
		public const string POUND_FORMAT_TEXTUAL = "textual";
		public const string POUND_FORMAT_TEXTUAL_DISPLAYNAME = "Always use text format(\"number\")'";

		/// <summary>
		/// Same two values as the ampersand rule, validated separately under poundFormat.
		/// </summary>
		public static readonly string[] POUND_FORMAT_INFO = new string[]{
												 POUND_FORMAT, 
												 POUND_FORMAT_DISPLAYNAME, 
												 POUND_FORMAT_DESC, 
												 POUND_FORMAT_EXAMPLE,
												 POUND_FORMAT_SYMBOLIC,
												 POUND_FORMAT_SYMBOLIC_DISPLAYNAME,
												 POUND_FORMAT_TEXTUAL,
												 POUND_FORMAT_TEXTUAL_DISPLAYNAME
												 };
		
		// percent format
		public const string PERCENT_FORMAT = "percentFormat";
		public const string PERCENT_FORMAT_DISPLAYNAME = "Symbol: Percent (%)";
		public const string PERCENT_FORMAT_DESC = "Formatting preference that reflects the numeric Formatting as dictated and how it will be formatted on the report.";
		public const string PERCENT_FORMAT_EXAMPLE = "Use Percentage Symbol: 30%\nUse Text Format: \"30 percent\"";

		public const string PERCENT_FORMAT_SYMBOLIC = "symbolic";
		public const string PERCENT_FORMAT_SYMBOLIC_DISPLAYNAME = "Use percent symbol (%)";
	
		public const string PERCENT_FORMAT_TEXTUAL = "textual";
		public const string PERCENT_FORMAT_TEXTUAL_DISPLAYNAME = "Use text format(\"percent\")'";

		/// <summary>
		/// Same two values again, validated under percentFormat.
		/// </summary>
		public static readonly string[] PERCENT_FORMAT_INFO = new string[]{
												 PERCENT_FORMAT, 
												 PERCENT_FORMAT_DISPLAYNAME, 
												 PERCENT_FORMAT_DESC, 
												 PERCENT_FORMAT_EXAMPLE,
												 PERCENT_FORMAT_SYMBOLIC,
												 PERCENT_FORMAT_SYMBOLIC_DISPLAYNAME,
												 PERCENT_FORMAT_TEXTUAL,
												 PERCENT_FORMAT_TEXTUAL_DISPLAYNAME
												 };


		// platelet count format
		public const string PLATELET_COUNT_FORMAT = "plateletCountFormat";
		public const string PLATELET_COUNT_FORMAT_DISPLAYNAME = "Platelet Count";
		public const string PLATELET_COUNT_FORMAT_DESC = "Formatting preference for the rule applied to the numeric display of text desired when the platelet count is dictated. Do you want the text to be displayed directly \"as dictated\" or calculated and shown as a \"normalized\" value?";
		public const string PLATELET_COUNT_FORMAT_EXAMPLE = "Dictated phrase:  \"platelets three hundred\"\n\nAs Dictated:   300\nNormalize to 1000th count:   300,000";

		public const string PLATELET_COUNT_FORMAT_AS_DICTATED = "asDictated";
		public const string PLATELET_COUNT_FORMAT_AS_DICTATED_DISPLAYNAME = "As dictated";

		public const string PLATELET_COUNT_FORMAT_NORMALIZE_1000 = "normalize1000";
		public const string PLATELET_COUNT_FORMAT_NORMALIZE_1000_DISPLAYNAME = "Normalize to 1000th count";

		/// <summary>
		/// Two values, asDictated and normalize1000.
		/// </summary>
		public static readonly string[] PLATELET_COUNT_FORMAT_INFO = new string[]{
												 PLATELET_COUNT_FORMAT, 
												 PLATELET_COUNT_FORMAT_DISPLAYNAME, 
												 PLATELET_COUNT_FORMAT_DESC, 
												 PLATELET_COUNT_FORMAT_EXAMPLE,
												 PLATELET_COUNT_FORMAT_AS_DICTATED,
												 PLATELET_COUNT_FORMAT_AS_DICTATED_DISPLAYNAME,
												 PLATELET_COUNT_FORMAT_NORMALIZE_1000,
												 PLATELET_COUNT_FORMAT_NORMALIZE_1000_DISPLAYNAME
												 };

		// header enabled
		public const string HEADER_ENABLED = "headerEnabled";
		public const string HEADER_ENABLED_DISPLAYNAME = "Header Sections";
		public const string HEADER_ENABLED_DESC = "Heuristic for header section creation. Warning: requires editor control V4.1.2380";
		public const string HEADER_ENABLED_EXAMPLE = "Yes: Run header heuristic and hide content of header section (default, legacy behavior)\nNo: Don't run header heuristic and header section appears as normal text (mostly for live processing)";

		/// <summary>
		/// These true and false strings do double duty: setAttributeOnOptionalElement writes them
		/// into the mergeAlways and mergeEmpty attributes, and getAttributeOnOptionalElement
		/// compares against HEADER_ENABLED_TRUE, so changing them changes how those flags are
		/// stored and read.
		/// </summary>
		public const string HEADER_ENABLED_TRUE = "true";
		public const string HEADER_ENABLED_TRUE_DISPLAYNAME = "Yes";
	 
		public const string HEADER_ENABLED_FALSE = "false";
		public const string HEADER_ENABLED_FALSE_DISPLAYNAME = "No";
	 
		/// <summary>
		/// Two values, true and false, as plain strings.
		/// </summary>
		public static readonly string[] HEADER_ENABLED_INFO = new string[]{
												 HEADER_ENABLED, 
												 HEADER_ENABLED_DISPLAYNAME, 
												 HEADER_ENABLED_DESC, 
												 HEADER_ENABLED_EXAMPLE,
												 HEADER_ENABLED_TRUE,
												 HEADER_ENABLED_TRUE_DISPLAYNAME,
												 HEADER_ENABLED_FALSE,
												 HEADER_ENABLED_FALSE_DISPLAYNAME
												 };

		// section title format
		public const string SECTION_TITLE_FORMAT = "sectionTitleFormat";
		public const string SECTION_TITLE_FORMAT_DISPLAYNAME = "Section Title Capitalization";
		public const string SECTION_TITLE_FORMAT_DESC = "Formatting preference for section title capitalizations. Do you want title text reflected in all capitals (i.e.: \"PHYSICAL EXAM\") or title case (\"Physical Exam\")?";
		public const string SECTION_TITLE_FORMAT_EXAMPLE = "Title case:   Physical Exam\nAll Capitals:  PHYSICAL EXAM";

		/// <summary>
		/// Title case is stored as initialCaps; the display name differs from the stored string.
		/// </summary>
		public const string SECTION_TITLE_FORMAT_TITLE_CASE = "initialCaps";
		public const string SECTION_TITLE_FORMAT_TITLE_CASE_DISPLAYNAME = "Title case";
	
		public const string SECTION_TITLE_FORMAT_ALL_CAPS = "allCaps";
		public const string SECTION_TITLE_FORMAT_ALL_CAPS_DISPLAYNAME = "All capitals";

		/// <summary>
		/// Two values, initialCaps and allCaps.
		/// </summary>
		public static readonly string[] SECTION_TITLE_FORMAT_INFO = new string[]{
												 SECTION_TITLE_FORMAT, 
												 SECTION_TITLE_FORMAT_DISPLAYNAME, 
												 SECTION_TITLE_FORMAT_DESC, 
												 SECTION_TITLE_FORMAT_EXAMPLE,
												 SECTION_TITLE_FORMAT_TITLE_CASE,
												 SECTION_TITLE_FORMAT_TITLE_CASE_DISPLAYNAME,
												 SECTION_TITLE_FORMAT_ALL_CAPS,
												 SECTION_TITLE_FORMAT_ALL_CAPS_DISPLAYNAME
												 };

		// subsection title format
		public const string SUBSECTION_TITLE_FORMAT = "subsectionTitleFormat";
		public const string SUBSECTION_TITLE_FORMAT_DISPLAYNAME = "Subsection Title Capitalization";
		public const string SUBSECTION_TITLE_FORMAT_DESC = "Formatting preference for subsection title capitalizations. Do you want title text reflected in all capitals (i.e.: \"PHYSICAL EXAM\") or title case (\"Physical Exam\")?";
		public const string SUBSECTION_TITLE_FORMAT_EXAMPLE = "Title case:   Physical Exam\nAll Capitals:  PHYSICAL EXAM";

		public const string SUBSECTION_TITLE_FORMAT_TITLE_CASE = "initialCaps";
		public const string SUBSECTION_TITLE_FORMAT_TITLE_CASE_DISPLAYNAME = "Title case";
	
		public const string SUBSECTION_TITLE_FORMAT_ALL_CAPS = "allCaps";
		public const string SUBSECTION_TITLE_FORMAT_ALL_CAPS_DISPLAYNAME = "All capitals";

		/// <summary>
		/// Same two strings as the section title rule, validated under subsectionTitleFormat.
		/// </summary>
		public static readonly string[] SUBSECTION_TITLE_FORMAT_INFO = new string[]{
												 SUBSECTION_TITLE_FORMAT, 
												 SUBSECTION_TITLE_FORMAT_DISPLAYNAME, 
												 SUBSECTION_TITLE_FORMAT_DESC, 
												 SUBSECTION_TITLE_FORMAT_EXAMPLE,
												 SUBSECTION_TITLE_FORMAT_TITLE_CASE,
												 SUBSECTION_TITLE_FORMAT_TITLE_CASE_DISPLAYNAME,
												 SUBSECTION_TITLE_FORMAT_ALL_CAPS,
												 SUBSECTION_TITLE_FORMAT_ALL_CAPS_DISPLAYNAME
												 };

		// section title normalization
		public const string SECTION_TITLE_NORMALIZATION = "sectionTitleNormalization";
		public const string SECTION_TITLE_NORMALIZATION_DISPLAYNAME = "Section Title";
		public const string SECTION_TITLE_NORMALIZATION_DESC = "Formatting preference for section titles that most closely represents your providers work flow";
		public const string SECTION_TITLE_NORMALIZATION_EXAMPLE = "Normalized/Standardized (default) will \"normalize\" the many varieties in which providers dictate titles for the same section to a standard form (hint: if no specific request regarding section titles has been made, select this option).\n\nNormalized according to Document Models maps section titles to those defined in customer specific document models. (requires customer M*Modal with work type specific allowable sections)\n\nAs Dictated generates section titles as they were dictated by the physician (no mapping or normalization takes place).";

		public const string SECTION_TITLE_NORMALIZATION_AS_DICTATED = "asDictated";
		public const string SECTION_TITLE_NORMALIZATION_AS_DICTATED_DISPLAYNAME = "As Dictated";
	
		public const string SECTION_TITLE_NORMALIZATION_NORMALIZED = "normalized";
		public const string SECTION_TITLE_NORMALIZATION_NORMALIZED_DISPLAYNAME = "Normalized section titles";

		/// <summary>
		/// Two values, asDictated and normalized.
		/// </summary>
		public static readonly string[] SECTION_TITLE_NORMALIZATION_INFO = new string[]{
												 SECTION_TITLE_NORMALIZATION, 
												 SECTION_TITLE_NORMALIZATION_DISPLAYNAME, 
												 SECTION_TITLE_NORMALIZATION_DESC, 
												 SECTION_TITLE_NORMALIZATION_EXAMPLE,
												 SECTION_TITLE_NORMALIZATION_AS_DICTATED,
												 SECTION_TITLE_NORMALIZATION_AS_DICTATED_DISPLAYNAME,
												 SECTION_TITLE_NORMALIZATION_NORMALIZED,
												 SECTION_TITLE_NORMALIZATION_NORMALIZED_DISPLAYNAME
												 };

		// subsection title normalization
		public const string SUBSECTION_TITLE_NORMALIZATION = "subsectionTitleNormalization";
		public const string SUBSECTION_TITLE_NORMALIZATION_DISPLAYNAME = "Subsection Title";
		public const string SUBSECTION_TITLE_NORMALIZATION_DESC = "Formatting preference for subsection titles that most closely represents your providers work flow";
		public const string SUBSECTION_TITLE_NORMALIZATION_EXAMPLE = "Normalized/Standardized (default) will \"normalize\" the many varieties in which providers dictate titles for the same subsection to a standard form (hint: if no specific request regarding subsection titles has been made, select this option).\n\nNormalized according to Document Models maps subsection titles to those defined in customer specific document models. (requires customer M*Modal with work type specific allowable sections)\n\nAs Dictated generates subsection titles as they were dictated by the physician (no mapping or normalization takes place).";

		public const string SUBSECTION_TITLE_NORMALIZATION_AS_DICTATED = "asDictated";
		public const string SUBSECTION_TITLE_NORMALIZATION_AS_DICTATED_DISPLAYNAME = "As Dictated";
	
		public const string SUBSECTION_TITLE_NORMALIZATION_NORMALIZED = "normalized";
		public const string SUBSECTION_TITLE_NORMALIZATION_NORMALIZED_DISPLAYNAME = "Normalized subsection titles";

		/// <summary>
		/// Same two strings as the section rule, validated under subsectionTitleNormalization.
		/// </summary>
		public static readonly string[] SUBSECTION_TITLE_NORMALIZATION_INFO = new string[]{
												 SUBSECTION_TITLE_NORMALIZATION, 
												 SUBSECTION_TITLE_NORMALIZATION_DISPLAYNAME, 
												 SUBSECTION_TITLE_NORMALIZATION_DESC, 
												 SUBSECTION_TITLE_NORMALIZATION_EXAMPLE,
												 SUBSECTION_TITLE_NORMALIZATION_AS_DICTATED,
												 SUBSECTION_TITLE_NORMALIZATION_AS_DICTATED_DISPLAYNAME,
												 SUBSECTION_TITLE_NORMALIZATION_NORMALIZED,
												 SUBSECTION_TITLE_NORMALIZATION_NORMALIZED_DISPLAYNAME
												 };
		
		// initial number format
		public const string INITIAL_NUMBER_FORMAT = "initialNumberFormat";
		public const string INITIAL_NUMBER_FORMAT_DISPLAYNAME = "Number Format (Start-of-Sentence)";
		public const string INITIAL_NUMBER_FORMAT_DESC = "Formatting for whole numbers at the beginning of sentences.";
		public const string INITIAL_NUMBER_FORMAT_EXAMPLE = "Numeric: 12 days ago the symptoms began to appear.\n\nSpelled out: Twelve days ago the symptoms began to appear.";

		public const string INITIAL_NUMBER_FORMAT_NUMERIC = "numeric";
		public const string INITIAL_NUMBER_FORMAT_NUMERIC_DISPLAYNAME = "Numeric";
	
		public const string INITIAL_NUMBER_FORMAT_SPELLED_OUT = "spelledOut";
		public const string INITIAL_NUMBER_FORMAT_SPELLED_OUT_DISPLAYNAME = "Spelled out";

		/// <summary>
		/// Two values, numeric and spelledOut; numeric is the same string the ordinal rule uses.
		/// </summary>
		public static readonly string[] INITIAL_NUMBER_FORMAT_INFO = new string[]{
												 INITIAL_NUMBER_FORMAT, 
												 INITIAL_NUMBER_FORMAT_DISPLAYNAME, 
												 INITIAL_NUMBER_FORMAT_DESC, 
												 INITIAL_NUMBER_FORMAT_EXAMPLE,
												 INITIAL_NUMBER_FORMAT_NUMERIC,
												 INITIAL_NUMBER_FORMAT_NUMERIC_DISPLAYNAME,
												 INITIAL_NUMBER_FORMAT_SPELLED_OUT,
												 INITIAL_NUMBER_FORMAT_SPELLED_OUT_DISPLAYNAME
												 };

		// subsection handling
		public const string SUBSECTION_HANDLING = "subsectionHandling";
		public const string SUBSECTION_HANDLING_DISPLAYNAME = "Subsection Handling";
		public const string SUBSECTION_HANDLING_DESC= "Formatting preference for subsection titles. Pseudo-subsections means that subsections are not treated in any special way, they just appear as running, text. Structural means that subsections are detected and structured in explicit form";
		public const string SUBSECTION_HANDLING_EXAMPLE = "As-Dictated Example:\n\nSpoken: heart has regular rate and rhythm neck is supple\nWritten: Heart has regular rate and rhythm. Neck is supple.\n\nStructural Example:\n\nSpoken: heart has regular rate and rhythm neck is supple\nWritten: Section title text will be encased within the colored lines in the editor display\n------------------\nHeart\n-----------------\nRegular rate and rhythm.\n----------------\nNeck\n----------------\nSupple.\n\nIt is recommended to set this to the Structural setting.\n\n\nPseudo-subsections Example:\n\nSpoken: heart has regular rate and rhythm neck is supple\nWritten: Heart: Regular rate and rhythm. Neck: Supple.";

		public const string SUBSECTION_HANDLING_STRUCTURAL = "structural";
		public const string SUBSECTION_HANDLING_STRUCTURAL_DISPLAYNAME = "Structural";

		/// <summary>
		/// The stored string verbatim is shown to users as Pseudo-subsections.
		/// </summary>
		public const string SUBSECTION_HANDLING_VERBATIM = "verbatim";
		public const string SUBSECTION_HANDLING_VERBATIM_DISPLAYNAME = "Pseudo-subsections";
	
		public const string SUBSECTION_HANDLING_ASDICTATED = "asDictated";
		public const string SUBSECTION_HANDLING_ASDICTATED_DISPLAYNAME = "As Dictated";

		/// <summary>
		/// Ten slots give three values: structural, verbatim and asDictated.
		/// </summary>
		public static readonly string[] SUBSECTION_HANDLING_INFO = new string[]{
												 SUBSECTION_HANDLING, 
												 SUBSECTION_HANDLING_DISPLAYNAME, 
												 SUBSECTION_HANDLING_DESC, 
												 SUBSECTION_HANDLING_EXAMPLE,
												 SUBSECTION_HANDLING_STRUCTURAL,
												 SUBSECTION_HANDLING_STRUCTURAL_DISPLAYNAME,
												 SUBSECTION_HANDLING_VERBATIM,
												 SUBSECTION_HANDLING_VERBATIM_DISPLAYNAME,
												 SUBSECTION_HANDLING_ASDICTATED,
												 SUBSECTION_HANDLING_ASDICTATED_DISPLAYNAME
												 };

		// temperature format
		public const string TEMPERATURE_FORMAT = "temperatureFormat";
		public const string TEMPERATURE_FORMAT_DISPLAYNAME = "Temperatures";
		public const string TEMPERATURE_FORMAT_DESC = "Formatting preference for dictated phrases within the document that reflect degreed measures for cardiac axis and temperatures.";
		public const string TEMPERATURE_FORMAT_EXAMPLE = "Dictated Phrases:  A= temperature is ninety six  B= temperature is ninety eight degrees\n\nUse word 'degrees' only when dictated:\nA: temperature is 96               B: temperature is 98 degrees \n\nUse degree symbol only when dictated:\nA: temperature is 96                B: temperature is 98° \n\nAlways. Add word 'degrees' even if not dictated\nA: temperature is 96 degrees  B: temperature is 98 degrees \n\nAlways. Add degree symbol even if not dictated  \nA: temperature is 96°               B: temperature is 98°";

		public const string TEMPERATURE_FORMAT_AS_DICTATED = "asDictated";
		public const string TEMPERATURE_FORMAT_AS_DICTATED_DISPLAYNAME = "As dictated";

		public const string TEMPERATURE_FORMAT_SYMBOLIC = "symbolic";
		public const string TEMPERATURE_FORMAT_SYMBOLIC_DISPLAYNAME = "Symbolic (degree symbol)";
	
		public const string TEMPERATURE_FORMAT_TEXTUAL = "textual";
		public const string TEMPERATURE_FORMAT_TEXTUAL_DISPLAYNAME = "Textual (word 'degrees')";
	
		public const string TEMPERATURE_FORMAT_SYMBOLIC_IF_DICTATED = "symbolicIfDictated";
		public const string TEMPERATURE_FORMAT_SYMBOLIC_IF_DICTATED_DISPLAYNAME = "Symbolic if dictated";

		public const string TEMPERATURE_FORMAT_TEXTUAL_IF_DICTATED = "textualIfDictated";
		public const string TEMPERATURE_FORMAT_TEXTUAL_IF_DICTATED_DISPLAYNAME = "Textual if dictated";

		/// <summary>
		/// Fourteen slots give (14 - 4) / 2 = 5 values: asDictated, symbolic, textual,
		/// symbolicIfDictated and textualIfDictated.
		/// </summary>
		public static readonly string[] TEMPERATURE_FORMAT_INFO = new string[]{
												 TEMPERATURE_FORMAT, 
												 TEMPERATURE_FORMAT_DISPLAYNAME, 
												 TEMPERATURE_FORMAT_DESC, 
												 TEMPERATURE_FORMAT_EXAMPLE,
												 TEMPERATURE_FORMAT_AS_DICTATED,
												 TEMPERATURE_FORMAT_AS_DICTATED_DISPLAYNAME,
												 TEMPERATURE_FORMAT_SYMBOLIC,
												 TEMPERATURE_FORMAT_SYMBOLIC_DISPLAYNAME,
												 TEMPERATURE_FORMAT_TEXTUAL,
												 TEMPERATURE_FORMAT_TEXTUAL_DISPLAYNAME,
												 TEMPERATURE_FORMAT_SYMBOLIC_IF_DICTATED,
												 TEMPERATURE_FORMAT_SYMBOLIC_IF_DICTATED_DISPLAYNAME,
												 TEMPERATURE_FORMAT_TEXTUAL_IF_DICTATED,
												 TEMPERATURE_FORMAT_TEXTUAL_IF_DICTATED_DISPLAYNAME
												 };

		// time format
		public const string TIME_FORMAT = "timeFormat";
		public const string TIME_FORMAT_DISPLAYNAME = "Time Formatting";
		public const string TIME_FORMAT_DESC = "Formatting preference of which time is reflected by default in the document.";
		public const string TIME_FORMAT_EXAMPLE = "As Dictated: ANY FORMAT\n\nNumeric 12h:  HH:MM am/pm  (1:00 pm)\nNumeric 24h:  HH:MM   (13:00)\nMilitary time:  HHMM hours  (1300 hours)";

		public const string TIME_FORMAT_AS_DICTATED = "asDictated";
		public const string TIME_FORMAT_AS_DICTATED_DISPLAYNAME = "As dictated";

		public const string TIME_FORMAT_NUMERIC12 = "numeric12";
		public const string TIME_FORMAT_NUMERIC12_DISPLAYNAME = "Numeric 12h:HH:MM am/pm";
	
		public const string TIME_FORMAT_NUMERIC24 = "numeric24";
		public const string TIME_FORMAT_NUMERIC24_DISPLAYNAME = "Numeric 24h:HH:MM";

		public const string TIME_FORMAT_MILITARY = "military";
		public const string TIME_FORMAT_MILITARY_DISPLAYNAME = "Military time: HHMM hours";

		/// <summary>
		/// Twelve slots give four values: asDictated, numeric12, numeric24 and military.
		/// </summary>
		public static readonly string[] TIME_FORMAT_INFO = new string[]{
												 TIME_FORMAT, 
												 TIME_FORMAT_DISPLAYNAME, 
												 TIME_FORMAT_DESC, 
												 TIME_FORMAT_EXAMPLE,
												 TIME_FORMAT_AS_DICTATED,
												 TIME_FORMAT_AS_DICTATED_DISPLAYNAME,
												 TIME_FORMAT_NUMERIC12,
												 TIME_FORMAT_NUMERIC12_DISPLAYNAME,
												 TIME_FORMAT_NUMERIC24,
												 TIME_FORMAT_NUMERIC24_DISPLAYNAME,
												 TIME_FORMAT_MILITARY,
												 TIME_FORMAT_MILITARY_DISPLAYNAME
												 };

		// dangerous abbreviations
		public const string DANGEROUS_ABBREVS = "dangerousAbbrevs";
		public const string DANGEROUS_ABBREVS_DISPLAYNAME = "Dangerous Abbreviation Rules";
		public const string DANGEROUS_ABBREVS_DESC = "Allows for application of JCAHO specific or to define customer-specific rules regarding the expansion of dangerous abbreviations. When customer-specific rules is selected, additional information is required (a list of all customer-specific dangerous abbreviations).";
		public const string DANGEROUS_ABBREVS_EXAMPLE = "Do not apply:  Do not apply these rules\n\nApply JCAHO Rules:  Refers to the guidelines set forth in the Do-Not-Use (DNU) list of dangerous abbreviations defined by the Joint Commission on Accreditation of Healthcare Organizations.  (If \"Apply\" is selected, the abbreviations specified in the respective dangerous abbreviation list are expanded to their recommended form.)  The JCAHO rules are:\n q.d., q.day, q.daily - daily\nq.o.d. - every other day\nq.h.s. - at bedtime\nIU(s) - international unit(s)\ncc - mL\nug - mcg\nApply Customer-Specific Rules:  Dangerous abbreviation rules specific to the particular customer (need to be provided)\n\nFor additional information go to this web page for the list of JCAHO abbreviations covered: http://www.jointcommission.org/PatientSafety/DoNotUseList/\n\nNOTE: If \"Apply\" is selected, the abbreviations specified in the respective dangerous abbreviation list are expanded to their recommended form.";

		public const string DANGEROUS_ABBREVS_JCAHO = "jcaho";
		public const string DANGEROUS_ABBREVS_JCAHOY_DISPLAYNAME = "Use JCAHO defined rules";

		public const string DANGEROUS_ABBREVS_CUSTOM = "custom";
		public const string DANGEROUS_ABBREVS_CUSTOMY_DISPLAYNAME = "Custom dangerous abbrev. rules";

		/// <summary>
		/// Only two values and no as-dictated option; to clear the rule, pass null to
		/// setAccountSpecificRule, which deletes the element.
		/// </summary>
		public static readonly string[] DANGEROUS_ABBREVS_INFO = new string[]{
												 DANGEROUS_ABBREVS, 
												 DANGEROUS_ABBREVS_DISPLAYNAME, 
												 DANGEROUS_ABBREVS_DESC, 
												 DANGEROUS_ABBREVS_EXAMPLE,
												 DANGEROUS_ABBREVS_JCAHO,
												 DANGEROUS_ABBREVS_JCAHOY_DISPLAYNAME,
												 DANGEROUS_ABBREVS_CUSTOM,
												 DANGEROUS_ABBREVS_CUSTOMY_DISPLAYNAME
												 };

		// list item marker
		public const string LIST_FORMAT = "listFormat";
		public const string LIST_FORMAT_DISPLAYNAME = "List Item Marker Format";
		public const string LIST_FORMAT_DESC = "Formatting for the marker that occurs prior to a list item.";
		public const string LIST_FORMAT_EXAMPLE = "Numeric: 1. item1 2. item2 3. item3  Bulleted: *item1 *item2 *item3";

		public const string LIST_FORMAT_AS_DICTATED = "asDictated";
		public const string LIST_FORMAT_AS_DICTATED_DISPLAYNAME = "As Dictated";

		public const string LIST_FORMAT_NUMBERED = "numbered";
		public const string LIST_FORMAT_NUMBERED_DISPLAYNAME = "Numbered";
	
		public const string LIST_FORMAT_BULLETED = "bulleted";
		public const string LIST_FORMAT_BULLETED_DISPLAYNAME = "Bulleted";

		/// <summary>
		/// Three values: asDictated, numbered and bulleted.
		/// </summary>
		public static readonly string[] LIST_FORMAT_INFO = new string[]{
												 LIST_FORMAT, 
												 LIST_FORMAT_DISPLAYNAME, 
												 LIST_FORMAT_DESC, 
												 LIST_FORMAT_EXAMPLE,
												 LIST_FORMAT_AS_DICTATED,
												 LIST_FORMAT_AS_DICTATED_DISPLAYNAME,
												 LIST_FORMAT_NUMBERED,
												 LIST_FORMAT_NUMBERED_DISPLAYNAME,
												 LIST_FORMAT_BULLETED,
												 LIST_FORMAT_BULLETED_DISPLAYNAME
												 };

		/// <summary>
		/// Master table of the 26 account rules; its order fixes the order of every getAccountRule*
		/// list and the order in which createMergedModel copies rules. Static field initializers
		/// run in textual order, so each INFO array referenced here must be declared above this
		/// field or its entry would still be null when the table is built.
		/// </summary>
		public static readonly string[][] ACCOUNT_SPECIFIC_RULES_INFO = new string[][]{
						 SPACING_FORMAT_RULE_INFO,
						 RANGE_FORMAT_INFO,
						 CRANIAL_NERVE_FORMAT_INFO,
                         MONTH_DAY_FORMAT_INFO,
                         MONTH_YEAR_FORMAT_INFO,
						 DATE_FORMAT_INFO,
						 HEIGHT_FORMAT_INFO,
						 MEASUREMENT_FORMAT_INFO,
						 NUMBER_FORMAT_INFO,
						 ORDINAL_FORMAT_INFO,
						 PATIENT_NAME_FORMAT_INFO,
						 PERCENT_FORMAT_INFO,
						 AMPERSAND_FORMAT_INFO,
						 POUND_FORMAT_INFO,
						 PLATELET_COUNT_FORMAT_INFO,
						 SECTION_TITLE_FORMAT_INFO,
						 SUBSECTION_TITLE_FORMAT_INFO,
						 SECTION_TITLE_NORMALIZATION_INFO,
						 SUBSECTION_TITLE_NORMALIZATION_INFO,
						 INITIAL_NUMBER_FORMAT_INFO,
						 SUBSECTION_HANDLING_INFO,
						 TEMPERATURE_FORMAT_INFO,
						 TIME_FORMAT_INFO,
						 DANGEROUS_ABBREVS_INFO,
						 HEADER_ENABLED_INFO,
						 LIST_FORMAT_INFO
	};

		// Abbreviation groups
		public	const string ABBREVIATION_GROUP_GENERAL = "general";
		public const string ABBREVIATION_GROUP_GENERAL_DISPLAYNAME = "General Abbreviation Rule";
		public const string ABBREVIATION_GROUP_GENERAL_DESC = "The formatting rule to be applied by default to all abbreviations as dictated by the dictator.";
		public const string ABBREVIATION_GROUP_GENERAL_EXAMPLE = "Dictated Phrases: A = \"performed CABG\"      B = \"performed coronary artery bypass graft\"\n\nIf you select As Dictated you will view:\nA: performed CABG        B: performed coronary artery bypass graft\n\n                                                               If you select Abbreviate:\nA: performed CABG        B: performed CABG\n\n                              If you select Expand:\nA: performed coronary artery bypass graft        B: performed coronary artery bypass graft";

		/// <summary>
		/// Slot 0, the group name, is the text addAbbreviationRuleGroup writes into the group
		/// element and isLegalAbbreviationRule checks against.
		/// </summary>
		public static readonly string[] ABBREVIATION_GROUP_GENERAL_INFO = new string[]{
														ABBREVIATION_GROUP_GENERAL,
														ABBREVIATION_GROUP_GENERAL_DISPLAYNAME,
														ABBREVIATION_GROUP_GENERAL_DESC,
														ABBREVIATION_GROUP_GENERAL_EXAMPLE
		};
		
		public const string ABBREVIATION_GROUP_DOSAGE = "dosage";
		public const string ABBREVIATION_GROUP_DOSAGE_DISPLAYNAME="Medication Directives/Routes Rule";
		public const string ABBREVIATION_GROUP_DOSAGE_DESC = "The formatting rule to be applied for all abbreviations as dictated by the dictator relating to medication directives and routes";
		public const string ABBREVIATION_GROUP_DOSAGE_EXAMPLE = "Dictated Phrases: A = \"p.r.n.\"      B = \"as needed\"\n\nIf you select As Dictated you will view:\nA: p.r.n.        B: as needed\n\n                         If you select Abbreviate:\nA: p.r.n.        B: p.r.n.\n\n                      If you select Expand:\nA: as needed        B: as needed";

		public static readonly string[] ABBREVIATION_GROUP_DOSAGE_INFO = new string[]{
														ABBREVIATION_GROUP_DOSAGE,
														ABBREVIATION_GROUP_DOSAGE_DISPLAYNAME,
														ABBREVIATION_GROUP_DOSAGE_DESC,
														ABBREVIATION_GROUP_DOSAGE_EXAMPLE
		};
		
		public const string ABBREVIATION_GROUP_LAB_MEASURE = "lab_measure";
		public const string ABBREVIATION_GROUP_LAB_MEASURE_DISPLAYNAME = "Lab Measures and Diagnostic Tests Rule";
		public const string ABBREVIATION_GROUP_LAB_MEASURE_DESC = "The formatting rule to be applied for all abbreviations as dictated by the dictator relating to patient laboratory result measurements and diagnostic test results.";
		public const string ABBREVIATION_GROUP_LAB_MEASURE_EXAMPLE = "Dictated Phrases: A= \"CBC\"      B= \"complete blood count\"\n\nIf you select As Dictated you will view:\nA: CBC        B: complete blood count\n\n                                  If you select Abbreviate:\nA: CBC        B: CBC\n\n                   If you select Expand:\nA: complete blood count        B: complete blood count";

		public static readonly string[] ABBREVIATION_GROUP_LAB_MEASURE_INFO = new string[]{
															ABBREVIATION_GROUP_LAB_MEASURE,
															ABBREVIATION_GROUP_LAB_MEASURE_DISPLAYNAME,
															ABBREVIATION_GROUP_LAB_MEASURE_DESC,
															ABBREVIATION_GROUP_LAB_MEASURE_EXAMPLE
		};
		
		public const string ABBREVIATION_GROUP_METRICMEASURES = "metricmeasures";
		public const string ABBREVIATION_GROUP_METRICMEASURES_DISPLAYNAME = "Metric Units of Measurement Rule";
		public const string ABBREVIATION_GROUP_METRICMEASURES_DESC = "The formatting rule to be applied for all abbreviations as dictated by the dictator relating to metric units of measure.";
		public const string ABBREVIATION_GROUP_METRICMEASURES_EXAMPLE = "Dictated Phrases: A= \"fifteen cm\"      B= \"twenty centimeters\"\n\nIf you select As Dictated you will view:\nA: 15 cm        B: 20 centimeters\n\n                        If you select Abbreviate:\nA: 15 cm        B: 20 cm\n\n                        If you select Expand:\nA: 15 centimeters        B: 20 centimeters";

		public static readonly string[] ABBREVIATION_GROUP_METRICMEASURES_INFO = new string[]{
																ABBREVIATION_GROUP_METRICMEASURES,
																ABBREVIATION_GROUP_METRICMEASURES_DISPLAYNAME,
																ABBREVIATION_GROUP_METRICMEASURES_DESC,
																ABBREVIATION_GROUP_METRICMEASURES_EXAMPLE
		};

		public const string ABBREVIATION_GROUP_NONMETRICMEASURES = "nonmetricmeasures";
		public const string ABBREVIATION_GROUP_NONMETRICMEASURES_DISPLAYNAME = "Non-Metric Units of Measurement";
		public const string ABBREVIATION_GROUP_NONMETRICMEASURES_DESC = "The formating rule to be applied for all abbreviations as dictated by the dictator relating to non-metric units of measure";
		public const string ABBREVIATION_GROUP_NONMETRICMEASURES_EXAMPLE = "Dictated Phrases: A= \"five ft\"      B= \"five feet\"\n\nIf you select As Dictated you will view:\nA: 5 ft        B: 5 feet\n\n                      If you select Abbreviate:\nA: 5 ft        B: 5 ft\n\n                      If you select Expand:\nA: 5 feet        B: 5 feet ";

		public static readonly string[] ABBREVIATION_GROUP_NONMETRICMEASURES_INFO = new string[]{
																ABBREVIATION_GROUP_NONMETRICMEASURES,
																ABBREVIATION_GROUP_NONMETRICMEASURES_DISPLAYNAME,
																ABBREVIATION_GROUP_NONMETRICMEASURES_DESC,
																ABBREVIATION_GROUP_NONMETRICMEASURES_EXAMPLE
		};
		
		public const string ABBREVIATION_GROUP_ORGANISMS = "organisms";
		public const string ABBREVIATION_GROUP_ORGANISMS_DISPLAYNAME = "Pathologic Organisms";
		public const string ABBREVIATION_GROUP_ORGANISMS_DESC = "The formatting rule to be applied for all abbreviations as dictated by the dictator relating to pathologic organisms.";
		public const string ABBREVIATION_GROUP_ORGANISMS_EXAMPLE = "Dictated Phrases: A= \"H.pylori\"      B= \"helicobacter pylori\"\n\nIf you select As Dictated you will see the following:\nA: H.pylori        B: helicobacter pylori\n\n                        If you select Abbreviate:\nA: H.pylori        B: H.pylori\n\n                        If you select Expand:\nA: helicobacter pylori        B: helicobacter pylori";

		public static readonly string[] ABBREVIATION_GROUP_ORGANISMS_INFO = new string[]{
														ABBREVIATION_GROUP_ORGANISMS,
														ABBREVIATION_GROUP_ORGANISMS_DISPLAYNAME,
														ABBREVIATION_GROUP_ORGANISMS_DESC,
														ABBREVIATION_GROUP_ORGANISMS_EXAMPLE
		};

		public const string ABBREVIATION_GROUP_SLANG = "slang";
		public const string ABBREVIATION_GROUP_SLANG_DISPLAYNAME = "Medical Slang Rule";
		public const string ABBREVIATION_GROUP_SLANG_DESC = "The formatting rule to be applied for all abbreviations as dictated by the dictator when medical \"slang\" words are  used in place of standard terminology (i.e.: meds, exam, …).";
		public const string ABBREVIATION_GROUP_SLANG_EXAMPLE = "Dictated Phrases: A = \"Afib\"      B = \"atrial fibrillation\"\n\nIf you select As Dictated you will view:\nA: Afib        B: atrial fibrillation\n\n                    If you select Abbreviate:\nA: Afib        B: Afib\n\n                    If you select Expand:\nA: atrial fibrillation        B: atrial fibrillation";

		public static readonly string[] ABBREVIATION_GROUP_SLANG_INFO = new string[]{
														ABBREVIATION_GROUP_SLANG,
														ABBREVIATION_GROUP_SLANG_DISPLAYNAME,
														ABBREVIATION_GROUP_SLANG_DESC,
														ABBREVIATION_GROUP_SLANG_EXAMPLE
		};

		/// <summary>
		/// Seven abbreviation groups. Each group INFO holds only four slots (name, display name,
		/// description, example) and no value pairs; the legal actions for every group come from
		/// ABBREVIATION_ACTIONS instead. Like the account table, it must stay below the arrays it
		/// references.
		/// </summary>
		public static readonly string[][] ABBREVIATION_GROUPS_INFO = new string[][]{
											ABBREVIATION_GROUP_GENERAL_INFO,
											ABBREVIATION_GROUP_DOSAGE_INFO,
											ABBREVIATION_GROUP_LAB_MEASURE_INFO,
											ABBREVIATION_GROUP_METRICMEASURES_INFO,
											ABBREVIATION_GROUP_NONMETRICMEASURES_INFO,
											ABBREVIATION_GROUP_ORGANISMS_INFO,
											ABBREVIATION_GROUP_SLANG_INFO
		};


		// actions
		public const string ABBREVIATION_ACTION_ABBREVIATE = "abbreviate";
		public const string ABBREVIATION_ACTION_ABBREVIATE_DISPLAYNAME = "Abbreviate";
		public const string ABBREVIATION_ACTION_EXPAND = "expand";
		public const string ABBREVIATION_ACTION_EXPAND_DISPLAYNAME = "Expand";
		/// <summary>
		/// The as-dictated action is stored as asSpoken, not asDictated;
		/// isLegalAbbreviationRuleAction accepts only the three strings in ABBREVIATION_ACTIONS.
		/// </summary>
		public const string ABBREVIATION_ACTION_AS_DICTATED = "asSpoken";
		public const string ABBREVIATION_ACTION_AS_DICTATED_DISPLAYNAME = "As dictated";

		public static readonly string[] ABBREVIATION_ACTIONS = new string[]{
											ABBREVIATION_ACTION_ABBREVIATE,
											ABBREVIATION_ACTION_EXPAND,
											ABBREVIATION_ACTION_AS_DICTATED
		};
	
		/// <summary>
		/// Display names matched to ABBREVIATION_ACTIONS by index.
		/// </summary>
		public static readonly string[] ABBREVIATION_ACTION_DISPLAYNAMES = new string[]{
												   ABBREVIATION_ACTION_ABBREVIATE_DISPLAYNAME,
												   ABBREVIATION_ACTION_EXPAND_DISPLAYNAME,
												   ABBREVIATION_ACTION_AS_DICTATED_DISPLAYNAME
		};
		  

		/// <summary>
		/// Lazily filled static caches shared by all instances: legalRuleNames holds the account
		/// rule names and legalRuleValueMap maps each rule name to an ArrayList of its legal
		/// values. Both are built from ACCOUNT_SPECIFIC_RULES_INFO on the first validation call and
		/// never rebuilt.
		/// </summary>
		private static System.Collections.ArrayList legalRuleNames = null;
		/// <summary>
		/// Keyed by rule name; isLegalAccountRuleNameValue reads it only after
		/// setAccountSpecificRule has passed the name through isLegalAccountRuleName, so on that
		/// path the lookup finds a list.
		/// </summary>
		private static System.Collections.Hashtable legalRuleValueMap = null;

		/// <summary>
		/// Group names taken from slot 0 of ABBREVIATION_GROUPS_INFO on first use by
		/// isLegalAbbreviationRule.
		/// </summary>
		private static System.Collections.ArrayList legalAbbreviationRuleNames = null;

		/// <summary>
		/// Copy of MERGE_OPERATIONS, filled on the first isLegalMergeOperation call.
		/// </summary>
		private static System.Collections.ArrayList mergeOperations = null;



		/// <summary>
		/// Seed content for a model created from a worktype: the root element with version 1, major
		/// 2 and minor 2. Those numbers make getStructuredBodyName return StructuredBody for new
		/// models, and the major and minor elements must exist because the version getters and
		/// setters read them without a null check.
		/// </summary>
		private const string emptyDocModel_ = "<?xml version='1.0' encoding='UTF-8'?>\n<documentModelObject>\n<version>1</version>\n<major>2</major><minor>2</minor></documentModelObject>\n";

		/// <summary>
		/// Bound to the hl7 prefix in every namespace manager here; allowable sections and template
		/// body elements are created in this namespace, so XPath must use hl7: for them, while
		/// documentModelObject's own children stay unqualified.
		/// </summary>
		private const string HL7_NAMESPACE = "urn:hl7-org:v3";
		/// <summary>
		/// Bound to the mm prefix; setTemplateTag puts state and status attributes in this
		/// namespace, and the root and template serializations declare it as xmlns:mm.
		/// </summary>
		private const string MM_NAMESPACE = "http://welrevan.com/cdaExtensions";

		/// <summary>
		/// Working DOM parsed from documentModel_.content; every edit lands here, and
		/// documentModel_.content stays stale until updateContentFromDom copies the root element
		/// back.
		/// </summary>
		private XmlDocument contentDoc_;
		/// <summary>
		/// Built over contentDoc_'s NameTable by updateDomFromContent; every XPath query with an
		/// hl7: or mm: step must pass it.
		/// </summary>
		private XmlNamespaceManager contentNSM;
		/// <summary>
		/// The model being edited; getDocumentModel returns this same reference after refreshing
		/// its content.
		/// </summary>
		private DocumentModel documentModel_;



		/// <summary>
		/// Factory for a new, empty model of the given worktype; the protected constructor rejects
		/// a worktype whose code or codeSystem is null or blank with ArgumentException.
		/// </summary>
		public static DocumentModelTools construct(CodedValue worktype, string description) {
			return new DocumentModelTools(worktype, description);
		}

		/**
		 * Constructor accepting an existing DocumentModel object to modify its content.
		 *
		 * Use the getDocumentModel() method to retrieve the modified data object.
		 */
		public static DocumentModelTools construct(DocumentModel documentModel) {
			  // The passed model must carry a worktype with non-blank code and codeSystem, and
			  // content rooted at documentModelObject; the constructor throws otherwise.
			  return new DocumentModelTools(documentModel);
		}

		/**
		 * Validates whether the passed DocumentModel has valid content by checking whether the required root tag is existing.
		 */
		public static bool validateDocumentModelContent(DocumentModel documentModel) {
				// Reads documentModel.content, so documentModel itself must not be null;
				// everything else is judged by the string overload.
				return validateDocumentModelContent(documentModel.content);
		}

		/**
		 * Validates whether the passed string is valid DocumentModel content by checking whether the required root tag is existing.
		 */
		public static bool validateDocumentModelContent(string content) {
			// Returns false rather than throwing for every failure: null or whitespace-only
			// content, malformed XML (the exception is caught), or a root element other than
			// documentModelObject. XmlResolver is cleared so the parse does not resolve external
			// resources. Only the root name is checked; no child element such as major or minor is
			// required.
			try {
				if (content == null || content.Trim().Length == 0) {
					return false;
				} else {
					XmlDocument contentDoc = new XmlDocument();
					contentDoc.XmlResolver = null;
					contentDoc.LoadXml(content);
					XmlNamespaceManager contentNSM = new XmlNamespaceManager(contentDoc.NameTable);
					contentNSM.AddNamespace("hl7", HL7_NAMESPACE);
					contentNSM.AddNamespace("mm", MM_NAMESPACE);
					if (contentDoc.SelectSingleNode("/documentModelObject", contentNSM) != null) { 
						return true;
					}
				}
			} catch (Exception ) {
				return false;
			}
			return false;
		}

		/**
		 * Returns the DocumentModel object created/modified by the DocumentModelTools.
		 */
		public DocumentModel getDocumentModel() {
			// Copies the DOM back into documentModel_.content on every call, so edits made since
			// the previous call become visible; a caller holding the returned object sees later
			// edits only after calling this again.
			updateContentFromDom();
			return this.documentModel_;
		}

		/**
		 * Applies the rules stored in this DocumentModelTools to a document model.
		 * The resulting document model is a merge of this and the input document model.
		 * 
		 * This does not modify this custom document model.
		 * The rules in the custom document model are a superset of those of default model 
		 */
		public DocumentModel createMergedModel(DocumentModel parent) {
			// Flushes this model's DOM to its content first, then builds a fresh DocumentModel
			// with description Automatically merged, this model's worktype and authorSpeciality,
			// and the parent's content as the starting point. parent.content must be valid model
			// XML or construct throws.
			updateContentFromDom();
			DocumentModel mergedDocModel = new DocumentModel();
			mergedDocModel.description = "Automatically merged";
			mergedDocModel.worktype = this.documentModel_.worktype;
			mergedDocModel.authorSpeciality = this.documentModel_.authorSpeciality;
			mergedDocModel.content = parent.content;

			// The five copy steps write into mergedDmt through its public setters, so each value
			// from this model replaces the parent's value under the same key, while parent entries
			// this model lacks survive. The order matters: setTemplateBody(string) registers any
			// template section not yet allowable under its template title, so copying this model's
			// allowable sections first keeps their own titles.
			DocumentModelTools mergedDmt = DocumentModelTools.construct(mergedDocModel);

			addSelfAsChildAccountSpec(mergedDmt);
			addSelfAsChildAllowableSections(mergedDmt);
			addSelfAsChildAbbreviations(mergedDmt);
			addSelfAsChildMiscSpec(mergedDmt);
			addSelfAsChildTemplate(mergedDmt);

			// Serializes the merged DOM through getDocumentModel. The copy steps only read this
			// instance's data, although getTemplateBody and addSelfAsChildTemplate briefly set an
			// xmlns:mm attribute while serializing.
			return mergedDmt.getDocumentModel();
		}

		/**
		 * Sets the attribute for markup of sections.
		 *
		 * Legal values are:
		 * 	- SECTION_MARKUP_ALL = "all"
		 * 	- SECTION_MARKUP_ONLY_ALLOWABLE = "onlyAllowable"
		 */
		public void setMarkUpSections(string markUp) {
			// Equals is called on the constant, so a null markUp simply fails the test and reaches
			// the throw. The allowableSections element is created on demand, empty, directly under
			// the root.
			if (SECTION_MARKUP_ALL.Equals(markUp) || SECTION_MARKUP_ONLY_ALLOWABLE.Equals(markUp)) {
				XmlElement allowableSectionsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/allowableSections", contentNSM);
				if (allowableSectionsXml == null) { // if not exists create
					XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
					allowableSectionsXml = contentDoc_.CreateElement("allowableSections");
					contentXml.AppendChild(allowableSectionsXml);
				}
				allowableSectionsXml.SetAttribute("markUpSections", markUp);
			} else {
				throw new System.Exception("illegal setting");
			}
		}

		/**
		 * Gets the attribute for markup of sections.
		 */
		public string getMarkUpSections() {
			// Returns null both when allowableSections is absent and when it lacks the attribute,
			// so callers cannot tell those cases apart.
			XmlElement allowableSectionsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/allowableSections", contentNSM);
			if (allowableSectionsXml == null) return null;
			XmlAttribute attr = allowableSectionsXml.Attributes["markUpSections"];
			if (attr == null) return null;
			return attr.Value;
		}

		/**
		 * Validates a list of sections against the defined list of allowable sections.
		 *
		 * The sections are passed as a space seperated list string
		 */ 
		private bool validateSections(string sectionsToValidateStr, XmlElement allowableSectionsXml) {

	  
			// Returns true only if every space-separated token of sectionsToValidateStr equals the
			// code attribute of some top-level allowable section; subsection codes are not
			// considered. Splitting uses a single space, so two consecutive spaces yield an empty
			// token. Any exception, such as a null input string, a null allowableSectionsXml or a
			// code element without a code attribute, is caught and reported as false. Example:
			// allowable codes A and B; "B A" passes, "A C" fails on C, and "" fails because the
			// empty token matches nothing.
			try {

			  // get the sections accordingly
			  string[] sectionsToValidateA = sectionsToValidateStr.Split(new char[] {' '});
						

			  // Codes are joined with trailing spaces, trimmed and split again; with no allowable
			  // sections this yields one empty string, so in that case only an empty input
			  // validates.
			  string sectionsOfAllowableSectionsStr = "";
			  foreach (XmlNode nodes in allowableSectionsXml.SelectNodes("hl7:component/hl7:section/hl7:code", contentNSM)) {
				sectionsOfAllowableSectionsStr += nodes.Attributes["code"].Value + " ";
			  }
			  sectionsOfAllowableSectionsStr = sectionsOfAllowableSectionsStr.Trim();
		
			  string[] sectionsOfAllowableSectionsA = sectionsOfAllowableSectionsStr.Split(new char[] {' '});

			  // now validate that all do exist in the allowableSectionsXml
			  foreach (string sectionOfSectionsToValidate in sectionsToValidateA) {
				if ((System.Array.IndexOf(sectionsOfAllowableSectionsA, sectionOfSectionsToValidate)) < 0)
				  return false;
			  }
		
			} catch (Exception) {
						return false;
			}
			return true;
	  
		}

		/**
		 * Sets a list of sections of which the content will never be merged with a custom DocumentModel.
		 *
		 * The sections are passed as a space seperated list string, based on the HL7 codes
		 */
		public void setDoNotInherit(string sections) {


		  // Replaces the whole doNotInherit attribute. When allowableSections does not exist yet,
		  // each section of the template's StructuredBody is first registered as allowable with an
		  // empty custom title, using its code, codeSystem and title text; a template section
		  // missing any of those makes the seeding throw. The path names StructuredBody literally,
		  // so a body spelled structuredBody seeds nothing.
		  XmlElement allowableSectionsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/allowableSections", contentNSM);

		  if (allowableSectionsXml == null) { // if not exists then create it based on the template

			XmlNodeList templateSectionXmls = contentDoc_.SelectNodes("/documentModelObject/template/hl7:StructuredBody/hl7:component/hl7:section", contentNSM);
			CodedValue cv;
			foreach (XmlNode templateSectionXml  in templateSectionXmls) {
			  cv = new CodedValue();
			  cv.code = templateSectionXml.SelectSingleNode("hl7:code", contentNSM).Attributes["code"].Value;
			  cv.codeSystem = templateSectionXml.SelectSingleNode("hl7:code", contentNSM).Attributes["codeSystem"].Value;
			  cv.displayName = templateSectionXml.SelectSingleNode("hl7:title", contentNSM).InnerText;
			  addAllowableSection(cv, "");
			}
			// Looked up again because addAllowableSection created the element; if the template had
			// no sections it is still null here, validateSections then returns false, and the
			// method throws.
			allowableSectionsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/allowableSections", contentNSM);
		  }
		  // Validation runs after seeding, so on failure the attribute is unchanged but any
		  // allowable sections seeded above stay in the DOM.
		  if (validateSections(sections, allowableSectionsXml)) {
			allowableSectionsXml.SetAttribute("doNotInherit", sections);
		  } else {
			throw new System.Exception("invalid list of sections");
		  }
		}

		/**
		 * Adds a list of sections of which the content will never be merged with a custom DocumentModel.
		 *
		 * The sections are passed as a space seperated list string, based on the HL7 codes
		 */
		public void addDoNotInherit(string sections) {


		  // Unlike setDoNotInherit, a missing allowableSections element is created empty rather
		  // than seeded from the template, so any non-empty section list then fails validation and
		  // throws, leaving the new empty element behind.
		  XmlElement allowableSectionsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/allowableSections", contentNSM);

		  if (allowableSectionsXml == null) { // if not exists create
			XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
			allowableSectionsXml = contentDoc_.CreateElement("allowableSections");
			contentXml.AppendChild(allowableSectionsXml);
		  } else { // exists
			// GetAttribute returns an empty string when the attribute is absent. New codes are
			// appended after a space without removing duplicates: existing "A" plus "B" becomes "A
			// B", and adding "A" again gives "A B A". The combined string is revalidated, and on
			// failure the stored value stays as it was.
			string originalSectionsStr = allowableSectionsXml.GetAttribute("doNotInherit");
			if (originalSectionsStr != null && originalSectionsStr.Length > 0) { // if already has some sections set just add the new one
			  sections = originalSectionsStr + " " + sections;
			}
		  }
		  if (validateSections(sections, allowableSectionsXml)) {
			allowableSectionsXml.SetAttribute("doNotInherit", sections);
		  } else {
			throw new System.Exception("invalid list of sections");
		  }
		}

		/**
		 * Gets list of sections that will never be merged with a custom DocumentModel.
		 *
		 * The sections are returned as a space seperated list string, based on the HL7 codes
		 */
		public string getDoNotInherit() {
			// Null when either the element or the attribute is missing; otherwise the raw
			// space-separated string.
			XmlElement allowableSectionsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/allowableSections", contentNSM);
			if (allowableSectionsXml == null) return null;
			XmlAttribute attr = allowableSectionsXml.Attributes["doNotInherit"];
			if (attr == null) return null;
			return attr.Value;
		}

		/**
		 * Adds/updates an allowable section.
		 *
		 * Supported section ids to be dictated are (note that these are the reconvenient formated values, the actual ids for these sections are reflected within the respective example template):
		 *
		 * History of Present Illness,
		 * Past Medical History,
		 * Past Surgical History,
		 * Habits,
		 * Family History,
		 * Review of Systems,
		 * Medications,
		 * Allergies,
		 * Physical Examination,
		 * Vital Signs,
		 * Physical Findings,
		 * Diagnostic Information,
		 * Assessment,
		 * Diagnosis,
		 * Mental Status,
		 * Laboratory Data,
		 * Radiological Data,
		 * Procedures,
		 * Plan,
		 * Discharge Summary,
		 * Summary,
		 * Interim Summary,
		 * Discharge Instructions,
		 * Instructions,
		 * Discharge Medications,
		 * Recommendations,
		 * Preoperative Diagnosis,
		 * Indications,
		 * Postoperative Diagnosis,
		 * Findings,
		 * Operation,
		 * Estimated Blood Loss,
		 * Specimens,
		 * Implants,
		 * Justification,
		 * Complications,
		 * Anesthesia
		 *
		 * @param sectionCode a CodedValue containing the code, codeSystem and displayname
		 *
		 * @param customTitle if not null, then this value is aclually reflected as title in the clinical document. Otherwise sectionCode.displayName will be used.
		 */
		public void addAllowableSection(CodedValue sectionCode, string customTitle) {
		  
		  // Creates allowableSections on first use. An existing entry is matched by code and
		  // codeSystem and emptied in place with RemoveAll, which also drops its subsections, so
		  // re-adding a section keeps its position but loses its allowable subsections. The finder
		  // needs exactly one match; if two entries already share the pair it reports none, and a
		  // further component is appended.
		  XmlElement allowableSectionsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/allowableSections", contentNSM);
		  XmlElement componentXml;
		  if (allowableSectionsXml == null) {
			XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
			allowableSectionsXml = contentDoc_.CreateElement("allowableSections");
			contentXml.AppendChild(allowableSectionsXml);
		  }
		  componentXml = findAllowableSectionForCodedValue(sectionCode);
		  if (componentXml != null) { // if already exists then remove
			componentXml.RemoveAll();
		  } else {
			componentXml = contentDoc_.CreateElement("component", HL7_NAMESPACE);
			allowableSectionsXml.AppendChild(componentXml);
		  }

		  // Rebuilds section, code and title in the hl7 namespace. displayName is written only
		  // when non-blank. A null customTitle becomes an empty title element; displayName is not
		  // substituted for it here.
		  XmlElement sectionXml = contentDoc_.CreateElement("section", HL7_NAMESPACE);
		  componentXml.AppendChild(sectionXml);

		  XmlElement codeXml = contentDoc_.CreateElement("code", HL7_NAMESPACE);
		  sectionXml.AppendChild(codeXml);
		  codeXml.SetAttribute("code", sectionCode.code);
		  codeXml.SetAttribute("codeSystem", sectionCode.codeSystem);
		  if (sectionCode.displayName != null && sectionCode.displayName.Trim().Length > 0) {
			codeXml.SetAttribute("displayName", sectionCode.displayName);
		  }
		  if (customTitle == null) customTitle = "";
		  XmlElement titleXml = contentDoc_.CreateElement("title", HL7_NAMESPACE);
		  XmlText titleTextXml = contentDoc_.CreateTextNode(customTitle);
		  titleXml.AppendChild(titleTextXml);
		  sectionXml.AppendChild(titleXml);
	  
		}

		/**
		 * Adds/updates an allowable subsection.
		 */
		public void addAllowableSubSection(CodedValue sectionCode, CodedValue subSectionCode, string customTitle) {
		  
		  // The parent must already be an allowable section or this throws. An existing subsection
		  // with the same code and codeSystem is emptied and rebuilt in place; otherwise a new
		  // component is appended inside the parent's hl7:section element, after the code and
		  // title already there.
		  XmlElement componentXml = findAllowableSectionForCodedValue(sectionCode);
		  if (componentXml == null) {
			throw new System.Exception("Section with code " + sectionCode.code + " not found");
		  }
		  XmlElement subComponentXml = findAllowableSubSectionForCodedValue(sectionCode, subSectionCode);


		  if (subComponentXml != null) { // if already exists then remove
			subComponentXml.RemoveAll();           
		  } else {			
			subComponentXml = componentXml.OwnerDocument.CreateElement("component", HL7_NAMESPACE);
			componentXml.SelectSingleNode("hl7:section", contentNSM).AppendChild(subComponentXml);
		  }

		  // Same section, code and title shape as addAllowableSection; a null customTitle is
		  // stored as an empty title.
		  XmlElement sectionXml = contentDoc_.CreateElement("section", HL7_NAMESPACE);
		  subComponentXml.AppendChild(sectionXml);

		  XmlElement codeXml = contentDoc_.CreateElement("code", HL7_NAMESPACE);
		  sectionXml.AppendChild(codeXml);
		  codeXml.SetAttribute("code", subSectionCode.code);
		  codeXml.SetAttribute("codeSystem", subSectionCode.codeSystem);
		  if (subSectionCode.displayName != null && subSectionCode.displayName.Trim().Length > 0) {
			codeXml.SetAttribute("displayName", subSectionCode.displayName);
		  }
		  if (customTitle == null) customTitle = "";
		  XmlElement titleXml = contentDoc_.CreateElement("title", HL7_NAMESPACE);
		  XmlText titleTextXml = contentDoc_.CreateTextNode(customTitle);
		  titleXml.AppendChild(titleTextXml);
		  sectionXml.AppendChild(titleXml);
	  
		}

		/**
		 * Removes an allowable section
		 */
		public void removeAllowableSection(CodedValue sectionCode) {


		  // Only the allowableSections entry is removed; template sections, doNotInherit codes and
		  // merge operations that mention the code are left alone. A missing or duplicated entry
		  // raises IndexOutOfRangeException, not a plain Exception.
		  XmlElement componentXml = findAllowableSectionForCodedValue(sectionCode);
		  if (componentXml != null) {
			componentXml.ParentNode.RemoveChild(componentXml);
		  } else {
			throw new System.IndexOutOfRangeException("section with code " + sectionCode.code + " not found");
		  }

		}

		/**
		 * Removes an allowable subsection
		 */
		public void removeAllowableSubSection(CodedValue sectionCode, CodedValue subSectionCode) {
		  

		 // The lookup fails, and the method throws, when the parent section is missing as well as
		 // when the subsection is.
		 XmlElement subComponentXml = findAllowableSubSectionForCodedValue(sectionCode, subSectionCode);
		
		  if (subComponentXml != null) {
			subComponentXml.ParentNode.RemoveChild(subComponentXml);
		  } else {
			throw new System.IndexOutOfRangeException("section/subsection with codes " + sectionCode.code + "/" + subSectionCode.code + " not found");
		  }


		}

		/**
		 * Returns a list of CodedValue elements of all allowable sections
		 */
		public CodedValue[] getAllowableSections() {
			// Returns top-level allowable sections in document order; each index lines up with
			// getAllowableSectionTitles called on the same array. An empty array comes back when
			// allowableSections is absent.
			XmlElement allowableSectionsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/allowableSections", contentNSM);
			if (allowableSectionsXml == null) return new CodedValue[] {}; // not defined yet -> so empty list

			XmlNodeList componentXmls = contentDoc_.SelectNodes("/documentModelObject/allowableSections/hl7:component/hl7:section", contentNSM);
		   	
			if (componentXmls == null) return new CodedValue[] {};
			CodedValue[] allowableSectionsA = new CodedValue[componentXmls.Count];
			for (int i = 0; i < allowableSectionsA.Length; i++) {
			  allowableSectionsA[i] = new CodedValue();
			  // Each attribute is read separately; displayName may remain null, but a missing or
			  // blank code or codeSystem on any entry aborts the whole call with an exception.
			  if (componentXmls[i].SelectSingleNode("hl7:code/@code", contentNSM) != null) { 
				allowableSectionsA[i].code = componentXmls[i].SelectSingleNode("hl7:code/@code", contentNSM).Value;
			  }
			  if (componentXmls[i].SelectSingleNode("hl7:code/@codeSystem", contentNSM) != null) { 
				allowableSectionsA[i].codeSystem = componentXmls[i].SelectSingleNode("hl7:code/@codeSystem", contentNSM).Value;
			  }
			  if (componentXmls[i].SelectSingleNode("hl7:code/@displayName", contentNSM) != null) { 
				allowableSectionsA[i].displayName = componentXmls[i].SelectSingleNode("hl7:code/@displayName", contentNSM).Value;
			  }
			  if ((allowableSectionsA[i].code == null) || (allowableSectionsA[i].code.Trim().Length == 0))
				throw new System.Exception("Illegal DocumentModel: could not find code in entry for allowable sections");
			  if ((allowableSectionsA[i].codeSystem == null) || (allowableSectionsA[i].codeSystem.Trim().Length == 0))
				throw new System.Exception("Illegal DocumentModel: could not find codeSystem in entry for allowable sections");
			}
			return allowableSectionsA;
		}

		/**
		 * Returns a list of corresponding titles of a list of sections - use this to get the titles of the sections returned by getAllowableSections() -> the index is the same
		 */
		public string[] getAllowableSectionTitles(CodedValue[] sectionCodeA) {
			// Looks each code up again instead of reading by position, so a code that is absent or
			// shared by two entries throws. A section without a title element yields null; an
			// empty title yields an empty string.
			string[] titles = new String[sectionCodeA.Length];
			for (int i = 0; i < titles.Length; i++) {
			  XmlElement componentXml = findAllowableSectionForCodedValue(sectionCodeA[i]);
			  if (componentXml == null) {
				throw new System.Exception("could not find section for code " + sectionCodeA[i].code);
			  }
			  XmlElement titleXml = (XmlElement) componentXml.SelectSingleNode("hl7:section/hl7:title", contentNSM);
			  if (titleXml == null) {
				titles[i] = null;
			  } else {
				titles[i] = titleXml.InnerText;
			  }
			}

			return titles;                        
		}

		/**
		 * Returns a list of CodedValue elements of all allowable subsections of a specific section
		 *
		 * @param sectionCode specifies the code of the section for which the allowable subsections has to be listed
		 */
		public CodedValue[] getAllowableSubSections(CodedValue sectionCode) {
			// The empty result for a missing allowableSections comes before the section lookup;
			// once the container exists, an unknown section throws. The finder returns the
			// component, hence the path starts with hl7:section.
			XmlElement allowableSectionsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/allowableSections", contentNSM);
			if (allowableSectionsXml == null) return new CodedValue[] {}; // not defined yet -> so empty list
			XmlElement sectionXml = findAllowableSectionForCodedValue(sectionCode);
			if (sectionXml == null) {
			  throw new System.Exception("could not find section with code " + sectionCode.code);
			}
			XmlNodeList subSectionXmls = sectionXml.SelectNodes("hl7:section/hl7:component/hl7:section", contentNSM);
			
			if (subSectionXmls == null) return new CodedValue[] {};
			CodedValue[] allowableSectionsA = new CodedValue[subSectionXmls.Count];
			for (int i = 0; i < allowableSectionsA.Length; i++) {
			  allowableSectionsA[i] = new CodedValue();
			  if (subSectionXmls[i].SelectSingleNode("hl7:code/@code", contentNSM) != null) { 
				allowableSectionsA[i].code = subSectionXmls[i].SelectSingleNode("hl7:code/@code", contentNSM).Value;
			  }
			  if (subSectionXmls[i].SelectSingleNode("hl7:code/@codeSystem", contentNSM) != null) { 
				allowableSectionsA[i].codeSystem = subSectionXmls[i].SelectSingleNode("hl7:code/@codeSystem", contentNSM).Value;
			  }
			  if (subSectionXmls[i].SelectSingleNode("hl7:code/@displayName", contentNSM) != null) { 
				allowableSectionsA[i].displayName = subSectionXmls[i].SelectSingleNode("hl7:code/@displayName", contentNSM).Value;
			  }
			  if ((allowableSectionsA[i].code == null) || (allowableSectionsA[i].code.Trim().Length == 0))
				throw new System.Exception("Illegal DocumentModel: could not find code in entry for allowable sections");
			  if ((allowableSectionsA[i].codeSystem == null) || (allowableSectionsA[i].codeSystem.Trim().Length == 0))
				throw new System.Exception("Illegal DocumentModel: could not find codeSystem in entry for allowable sections");
			}
			return allowableSectionsA;
		}

		/**
		 * Returns a list of corresponding titles of a list of subsections - use this to get the titles of the sections returned by getAllowableSubSections() -> the index is the same
		 */
		public string[] getAllowableSubSectionTitles(CodedValue sectionCode, CodedValue[] subSectionCodeA) {
			// Same per-code lookup as getAllowableSectionTitles, scoped to one parent section; a
			// missing or duplicated subsection throws.
			string[] titles = new String[subSectionCodeA.Length];
			for (int i = 0; i < titles.Length; i++) {
			  XmlElement subComponentXml = findAllowableSubSectionForCodedValue(sectionCode, subSectionCodeA[i]);
			  if (subComponentXml == null) {
				throw new System.Exception("could not find section/subsection for code " + sectionCode + "/" + subSectionCodeA[i].code);
			  }
			  XmlElement titleXml = (XmlElement) subComponentXml.SelectSingleNode("hl7:section/hl7:title", contentNSM);
			  if (titleXml == null) {
				titles[i] = null;
			  } else {
				titles[i] = titleXml.InnerText;
			  }
			}

			return titles;                        
		}

		/**
		 * Returns the sectionOrder element's value - currently only supports sectionOrder element of custom document model.
		 *
		 * Legal values are:
		 *
		 * 	- SECTION_ORDERING_ASDICTATED = "asDictated"
		 * 	- SECTION_ORDERING_ASTEMPLATE = "asTemplate"
		 *
		 */
		public string getSectionOrder() {
			// Null when template/sectionOrder is missing; an element without an order attribute
			// yields an empty string, because GetAttribute returns that for absent attributes.
			XmlElement orderXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/sectionOrder", contentNSM);
			if (orderXml == null) return null;
			return orderXml.GetAttribute("order");
		}

		/**
		 * Sets the sectionOrder value - you should always explicitly set the section order when setting a template.
		 *
		 * Legal values for the ordering are:
		 *
		 * 	- SECTION_ORDERING_ASDICTATED = "asDictated"
		 * 	- SECTION_ORDERING_ASTEMPLATE = "asTemplate"
		 *
		 * If the element is not existing yet, then it creates it. Also it creates the template element if that does not exist yet.
		 */
		public void setSectionOrder(string order) {
			// Creates template and sectionOrder as needed and overwrites order with any string
			// given.
			XmlElement templateXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template", contentNSM);
			if (templateXml == null) { // if not exists create 
			  XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
			  templateXml = contentDoc_.CreateElement("template");
			  contentXml.AppendChild(templateXml);
			}
			XmlElement orderXml = (XmlElement) templateXml.SelectSingleNode("sectionOrder", contentNSM);
			if (orderXml == null) {
			  orderXml = contentDoc_.CreateElement("sectionOrder");
			  templateXml.AppendChild(orderXml);
			}
			orderXml.SetAttribute("order", order);
		}

		/**
		 * Sets the body of the template and the list of template sections.

		 * Takes a list of CodedValue elements giving the list of the template sections in the right order.
		 *
		 * Also takes a list of corresonding section titles - the index must be the same as for the sectionCodeArray.
		 *
		 * Further it takes a list of corresponding section content - just plain text - NOT SCANML CDS SAVE FORMAT! if you do not now, what plain text is, then just pass NULL here
		 *
		 *
		 */

		public void setTemplateBody(CodedValue[] sectionCodeArray, string[] sectionTitleArray, string[] sectionContentArray) {
			// All three arrays are required and must be the same length; index i of each describes
			// the same section. The body element is named from the current version (StructuredBody
			// at 2.2, otherwise structuredBody), created if missing, or otherwise emptied with
			// RemoveAll before the sections are rebuilt in array order.
			if ((sectionCodeArray == null) || (sectionTitleArray == null) || (sectionContentArray == null)) {
			  throw new System.Exception("arguments must not be null");
			}
			if ((sectionCodeArray.Length != sectionTitleArray.Length)
				|| (sectionCodeArray.Length != sectionContentArray.Length)) {
			  throw new System.Exception("length of argument arrays don't match");
			}

			XmlElement templateXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template", contentNSM);
			if (templateXml == null) { // create if not exists
			  XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
			  templateXml = contentDoc_.CreateElement("template");
			  contentXml.AppendChild(templateXml);
			}	
				  
			XmlElement structuredBodyXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/hl7:" + getStructuredBodyName(), contentNSM);
			if (structuredBodyXml == null) { // not yet existing => creat it
			  structuredBodyXml = contentDoc_.CreateElement(getStructuredBodyName(), HL7_NAMESPACE);
			  templateXml.AppendChild(structuredBodyXml);
			} else { // else clear it first
			  structuredBodyXml.RemoveAll();
			}

			for (int i = 0; i < sectionCodeArray.Length; i++) {
			  // A section not yet allowable is registered with the title passed for it, which may
			  // be null and is then stored empty; sections already allowable keep their existing
			  // titles.
			  if (findAllowableSectionForCodedValue(sectionCodeArray[i]) == null) {
				addAllowableSection(sectionCodeArray[i], sectionTitleArray[i]);
			  }
			  // create component node for section
			  XmlElement componentXml = contentDoc_.CreateElement("component", HL7_NAMESPACE);
			  structuredBodyXml.AppendChild(componentXml);

			  XmlElement sectionXml = contentDoc_.CreateElement("section", HL7_NAMESPACE);
			  componentXml.AppendChild(sectionXml);

			  XmlElement codeXml = contentDoc_.CreateElement("code", HL7_NAMESPACE);
			  sectionXml.AppendChild(codeXml);
			  codeXml.SetAttribute("code", sectionCodeArray[i].code);
			  codeXml.SetAttribute("codeSystem", sectionCodeArray[i].codeSystem);
			  if (sectionCodeArray[i].displayName != null && sectionCodeArray[i].displayName.Trim().Length > 0) {
				codeXml.SetAttribute("displayName", sectionCodeArray[i].displayName);
			  }

			  // Title rule for the template: a non-blank passed title wins, else displayName, else
			  // an empty string. Example: title "  " with displayName Plan stores Plan.
			  string title = "";
			  if (sectionTitleArray[i] != null && sectionTitleArray[i].Trim().Length > 0) {
				title = sectionTitleArray[i];
			  } else {
				title = sectionCodeArray[i].displayName;
			  }
			  XmlElement titleXml = contentDoc_.CreateElement("title", HL7_NAMESPACE);
			  sectionXml.AppendChild(titleXml);
			  if (title == null) title = "";
			  titleXml.AppendChild(contentDoc_.CreateTextNode(title));

			  // Plain-text content is wrapped as text, paragraph and content elements; blank
			  // content adds no text element at all, so the section holds only code and title.
			  if (sectionContentArray[i] != null && sectionContentArray[i].Trim().Length > 0) {
				XmlElement textXml = contentDoc_.CreateElement("text", HL7_NAMESPACE);
				sectionXml.AppendChild(textXml);
				XmlElement paragraphXml = contentDoc_.CreateElement("paragraph", HL7_NAMESPACE);
				textXml.AppendChild(paragraphXml);
				XmlElement contentXml = contentDoc_.CreateElement("content", HL7_NAMESPACE);
				contentXml.AppendChild(contentDoc_.CreateTextNode(sectionContentArray[i]));
				paragraphXml.AppendChild(contentXml);
			  }
			}

			// The version follows the name the body element actually got: a body created as
			// StructuredBody keeps 2.2, one created as structuredBody sets 2.0, so
			// getStructuredBodyName keeps returning the name present in the DOM.
			if (templateXml.SelectSingleNode("hl7:StructuredBody", contentNSM) != null) {
			  setMajorVersion(2);
			  setMinorVersion(2);
			} else {
			  setMajorVersion(2);
			  setMinorVersion(0);
			}
			// Marks every unprefixed content element in the rebuilt body with mm:state normal and
			// mm:status template.
			setTemplateTag(structuredBodyXml);			
		}

		/**
		 * Sets the template in V2D format from a CDS document.
		 */
		public void setTemplateBody(CdsDocument document, CdaTools.Version version) {
			// Same as the three-argument overload with keepHidden false.
			setTemplateBody(document, false, version);
		}

		/**
		 * Sets the template in V2D format from a CDS document.
		 * 
		 * When keepHidden is set to true, the sections that have been set manually to hidden (e.g., for live dictation) will be left in as normal text.
		 */
		public void setTemplateBody(CdsDocument document, bool keepHidden, CdaTools.Version version) {
                        // Only the two listed CDA versions are converted; any other throws before
                        // anything is parsed or changed.
                        if (version != CdaTools.Version.V2 && version != CdaTools.Version.V2B2) {
					throw new System.Exception("Unsupported CDA Version");
			}

			CdaTools cdaTools = new CdaTools(version);		   

			string templateContent = document.content;
			// With keepHidden, the CDS content is parsed into a local document, styleCode="hidden"
			// is stripped from its content elements, and the reserialized XML is converted
			// instead; document.content itself is not reassigned.
			if (keepHidden) {
				//remove hidden - otherwise CDS2CDA will remove hidden sections 
				XmlDocument contentDoc  = new XmlDocument();
				contentDoc.XmlResolver = null;
				contentDoc.LoadXml(templateContent);
				removeHiddenTag((System.Xml.XmlNode) contentDoc.DocumentElement);
				templateContent = contentDoc.OuterXml;
			}
			
			// The converted ClinicalDocument is searched for the body under
			// component/bodyChoice/StructuredBody first, then component/structuredBody; if neither
			// exists an empty string is passed on, which removes the current template body and
			// leaves the template without one.
			XmlDocument templateDoc = cdaTools.convertCdsEditToCda(templateContent);
			XmlNode templateBodyNode = templateDoc.SelectSingleNode("/hl7:ClinicalDocument/hl7:component/hl7:bodyChoice/hl7:StructuredBody", contentNSM);
			if (templateBodyNode == null) {
			  templateBodyNode = templateDoc.SelectSingleNode("/hl7:ClinicalDocument/hl7:component/hl7:structuredBody", contentNSM);
			}
			String templateBodyAsXml = "";
			if (templateBodyNode != null) {
			  templateBodyAsXml = templateBodyNode.OuterXml;
			}

			setTemplateBody(templateBodyAsXml);
		}

		/**
		 * Sets the template directly by passing V2D structured body xml.
		 */
		public void setTemplateBody(string structuredCdaBodyAsXml) {
			// Creates template if needed and removes the current body, but only when it is spelled
			// StructuredBody; a structuredBody element stays in place. A null or blank argument
			// ends the call right after that removal, so it also serves to clear the template
			// body; the version elements are then not touched.
			XmlElement templateXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template", contentNSM);
			if (templateXml == null) { // create if not exists
			  XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
			  templateXml = contentDoc_.CreateElement("template");
			  contentXml.AppendChild(templateXml);
			}	

			// first remove the structured body in the document model
			XmlElement structuredBodyXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/hl7:StructuredBody", contentNSM);
			if (structuredBodyXml != null) {
			  templateXml.RemoveChild(structuredBodyXml);
			}

			if (structuredCdaBodyAsXml == null || structuredCdaBodyAsXml.Trim().Length == 0) {
			  return;
			}

			// The ClinicalDocument test is a plain substring match; when it hits, the string is
			// parsed and, if its root is hl7:ClinicalDocument with a component/structuredBody or
			// component/StructuredBody child, only that body is kept. Otherwise the string is used
			// unchanged.
			if (structuredCdaBodyAsXml.Contains("ClinicalDocument")) {
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(structuredCdaBodyAsXml);
				XmlNamespaceManager ns =  new XmlNamespaceManager(doc.NameTable);
				ns.AddNamespace("hl7", HL7_NAMESPACE);
				XmlNode clinicalDoc = doc.SelectSingleNode("hl7:ClinicalDocument", ns);

				if (clinicalDoc != null) {
						XmlNode bodyNode = doc.SelectSingleNode("hl7:ClinicalDocument/hl7:component/hl7:structuredBody", ns);
						if (bodyNode == null) 
						bodyNode = doc.SelectSingleNode("hl7:ClinicalDocument/hl7:component/hl7:StructuredBody", ns);
						if (bodyNode != null)  {
								structuredCdaBodyAsXml = bodyNode.OuterXml;
						}
				}
			}

			// ReadNode reads the first element after MoveToContent skips any declaration or
			// whitespace, creating the node in contentDoc_ so it can be appended there; the
			// reader's resolver is cleared as in the other parses.
			XmlTextReader xmlReader = new XmlTextReader(new StringReader(structuredCdaBodyAsXml));
			xmlReader.XmlResolver = null;
			xmlReader.MoveToContent();
			XmlNode structuredBodyClone = contentDoc_.ReadNode(xmlReader); // import the xml node to doc
			// Content elements are tagged before the node is appended.
			setTemplateTag(structuredBodyClone);
			templateXml.AppendChild(structuredBodyClone);

			// The version follows the name of the imported body exactly as in the array overload:
			// an hl7 StructuredBody keeps 2.2, anything else sets 2.0.
			if (templateXml.SelectSingleNode("hl7:StructuredBody", contentNSM) != null) {
			  setMajorVersion(2);
			  setMinorVersion(2);
			} else {
			  setMajorVersion(2);
			  setMinorVersion(0);
			}
			// Components are read from whichever body spelling is present.
			XmlNodeList componentNodes = templateXml.SelectNodes("hl7:StructuredBody/hl7:component", contentNSM);
			if (componentNodes.Count == 0) {
			  componentNodes = templateXml.SelectNodes("hl7:structuredBody/hl7:component", contentNSM);
			}
		  
			// and register all allowable sections not yet registered, because otherwise the template is not valid -> important if machine generated and following XML Schema
			foreach (XmlNode componentNode in componentNodes) {
			  // Each component's section must carry code, codeSystem and a title element, or
			  // reading them throws a NullReferenceException partway through registration, after
			  // the body has already been imported. Sections already allowable keep their existing
			  // allowable titles.
			  CodedValue cv = new CodedValue();
			  XmlNode codeAttr = componentNode.SelectSingleNode("hl7:section/hl7:code/@code", contentNSM);
			  cv.code = codeAttr.InnerText;
			  XmlNode codeSystemAttr = componentNode.SelectSingleNode("hl7:section/hl7:code/@codeSystem", contentNSM);
			  cv.codeSystem = codeSystemAttr.InnerText;

			  XmlNode titleElem = componentNode.SelectSingleNode("hl7:section/hl7:title", contentNSM);
			  String title = titleElem.InnerText;
			  if (findAllowableSectionForCodedValue(cv) == null) {
				addAllowableSection(cv, title);
			  }
			}
		}

		/**
		 * This function implements a purely heuristic solution to fix templates that have been generated by someone else or somewhere else. It opperates on and modifies the internal data sturcture of the DMT. It will replace all section and subsection IDs, so that is is guaranteed that a DocumentModelTools object internally handles the right IDs.
		 * 
		 */
		public void updateTemplateSections() {
		   // Rewrites codes and titles in the template so they agree with the allowable sections.
		   // A title-to-CodedValue map of allowable sections is built first; Hashtable.Add throws
		   // if two allowable sections share a title or a title is null. Top-level sections are
		   // updated first, then each section with a code has its subsections matched against that
		   // section's allowable subsections.
		   XmlNodeList sections = contentDoc_.SelectNodes("/documentModelObject/template/hl7:" + getStructuredBodyName() + "/hl7:component/hl7:section", contentNSM);

		   if (sections == null) return;

			CodedValue[] cvs = getAllowableSections();
			string[] titles = getAllowableSectionTitles(cvs);
			Hashtable ht = new Hashtable();
			for (int i = 0; i < cvs.Length; i++) {
			  ht.Add(titles[i], cvs[i]);
			}

		   // Sections must be processed before subsections, because the subsection pass looks up
		   // each parent by the code this step may just have written into it.
		   updateSections(sections, ht, null); // do sections first

		   foreach (XmlNode section in sections) {
			  XmlNode code = section.SelectSingleNode("hl7:code", contentNSM);
			  if (code != null) { // if none ... well invalid template but we are robust enough
				 XmlNodeList subsections = section.SelectNodes("hl7:component/hl7:section", contentNSM);
				 if (subsections != null) { // if none -> just move on (nothing left to do)
					// getAllowableSubSections throws when the section's code is not an allowable
					// section, including a section still coded 0, and that aborts the rest of the
					// update; the map is cleared and refilled for each section.
					CodedValue sectionCode = getCode((XmlElement) code);
					cvs = getAllowableSubSections(sectionCode);
					titles = getAllowableSubSectionTitles(sectionCode, cvs);
					ht.Clear();
					  for (int i = 0; i < cvs.Length; i++) {
					  ht.Add(titles[i], cvs[i]);
					}

					updateSections(subsections, ht, sectionCode);	    
				 }
			  }
		   }

		} 

		/// <summary>
		/// Missing attributes come back as empty strings rather than null; an empty code then
		/// matches only entries whose code attribute is itself empty.
		/// </summary>
		CodedValue getCode(XmlElement codeNode) {
		   CodedValue cv = new CodedValue();
		   if (codeNode.Attributes["code"] != null) {
			  cv.code = codeNode.Attributes["code"].Value;
		   } else {
			  cv.code = "";
		   }
		   if (codeNode.Attributes["codeSystem"] != null) {
			  cv.codeSystem = codeNode.Attributes["codeSystem"].Value;
		   } else {
			  cv.codeSystem = "";
		   }
		   if (codeNode.Attributes["displayName"] != null) {
			  cv.displayName = codeNode.Attributes["displayName"].Value;
		   } else {
			  cv.displayName = "";
		   }
		   return cv;
		}

		/// <summary>
		/// Two cases per section that has a code element. A code attribute of "0" is replaced by
		/// the code and codeSystem of the allowable entry whose title equals the section's title
		/// exactly; with no match it stays 0. Any other code is kept and the section's title is
		/// replaced by the allowable title for that code, or the allowable subsection title when
		/// parentCv is given. Example: a section coded 0 and titled Plan takes the code of the
		/// allowable section titled Plan.
		/// </summary>
		void updateSections(XmlNodeList sections, Hashtable codeMap, CodedValue parentCv) {
		   for (int i = 0; i < sections.Count; i++) {
			  XmlNode section = sections[i];
			  XmlNode code = section.SelectSingleNode("hl7:code", contentNSM);
			  XmlElement title = (XmlElement) section.SelectSingleNode("hl7:title", contentNSM);
			  
			  if (code != null) { // new section get code + title pair
				// The code attribute must exist, and so must codeSystem when a replacement
				// happens, since both are dereferenced directly.
				if (code.Attributes["code"].Value == "0") {
				  if (title != null && codeMap.ContainsKey(title.InnerText)) {
					 CodedValue cv = (CodedValue) codeMap[title.InnerText];
					 code.Attributes["code"].Value = cv.code;
					 code.Attributes["codeSystem"].Value = cv.codeSystem;
				  }
				} else if (code != null && title != null) { // updated section get new match for existing code id
				   CodedValue[] cvs = new CodedValue[1];
				   cvs[0] = getCode((XmlElement)code);
				   // A code that is not allowable, or allowable twice, makes the title lookup
				   // throw; the message goes to the console and the section keeps its title. A
				   // null title from the lookup, meaning an entry without a title element, also
				   // leaves it unchanged.
				   try {
					   String[] titles;
					   if (parentCv == null) {
					  titles = getAllowableSectionTitles(cvs);
				   } else {
					  titles = getAllowableSubSectionTitles(parentCv, cvs);
				   }
				   if (titles != null && titles[0] != null) {
					   title.InnerText = titles[0];
				   }
				   } catch (Exception) { // if cud not find code
					System.Console.WriteLine("couldnt find code " + cvs[0].code);
				   }
				}
			  }
		   }
		}

		/**
		 * Returns the raw template content as xml:
		 */
		public string getTemplateBody() {
			// Returns the whole template element, including sectionOrder, optional and operations
			// children, as one XML string; empty when there is no template. xmlns:mm is set for
			// the serialization so mm:state and mm:status come out with a declared prefix and is
			// removed afterwards, which also removes one the template already carried.
			XmlElement templateXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template", contentNSM);
			if (templateXml == null) {
			  return "";
			}
			templateXml.SetAttribute("xmlns:mm", MM_NAMESPACE);
			string res = templateXml.OuterXml;
			templateXml.RemoveAttribute("xmlns:mm");
			return res;
		}

		/**
		 * Returns an ordered list of all sections of the template (CodedValue array).
		 */
		public CodedValue[] getTemplateSections() {
			// Ordered like the body's components, with each index matching
			// getTemplateSectionTitles. Missing attributes become empty strings; a section with no
			// code element keeps a newly constructed CodedValue with nothing assigned.
			XmlNodeList sections = contentDoc_.SelectNodes("/documentModelObject/template/hl7:" + getStructuredBodyName() + "/hl7:component/hl7:section", contentNSM);
			if (sections == null) {
			  return new CodedValue[0];
			}
			CodedValue[] templateSectionsA = new CodedValue[sections.Count];
			for (int i = 0; i < templateSectionsA.Length; i++) {
			  templateSectionsA[i] = new CodedValue();
			  XmlNode section = sections[i];
			  XmlNode codeNode = section.SelectSingleNode("hl7:code", contentNSM);
			  if (codeNode == null) {
				// error!
			  } else {
			   if (codeNode.Attributes["code"] != null) { 
				 templateSectionsA[i].code = codeNode.Attributes["code"].Value;
			   } else {
				 templateSectionsA[i].code = "";
			   }
			   if (codeNode.Attributes["codeSystem"] != null) { 
				 templateSectionsA[i].codeSystem = codeNode.Attributes["codeSystem"].Value;
			   } else {
				 templateSectionsA[i].codeSystem = "";
			   }
			   if (codeNode.Attributes["displayName"] != null) { 
				 templateSectionsA[i].displayName = codeNode.Attributes["displayName"].Value;
			   } else {
				 templateSectionsA[i].displayName = "";
			   }
			  }
			}
			return templateSectionsA;
		}

		/**
		 * Returns an ordered list of all section titles in the template. The index between getTemplateSections() and getTemplateSectionTitles() corresponds.
		 */
		public string[] getTemplateSectionTitles() {
			// Same node order as getTemplateSections; a section without a title leaves null at its
			// index.
			XmlNodeList sections = contentDoc_.SelectNodes("/documentModelObject/template/hl7:" + getStructuredBodyName() + "/hl7:component/hl7:section", contentNSM);
			if (sections == null) {
			  return new string[0];
			}
			string[] titlesA = new string[sections.Count];
			for (int i = 0; i < titlesA.Length; i++) {
			  XmlNode section = sections[i];
			  XmlNode titleNode = section.SelectSingleNode("hl7:title", contentNSM);
			  if (titleNode != null) { 
				titlesA[i] = titleNode.InnerText;
			  }
			}
			return titlesA;
		}

		/**
		 * Returns all subsections of a section specified by index. 
		 *
		 * @param idx the position of wanted section (starting count with 0).
		 */
		public CodedValue[] getTemplateSubSections(int idx) {
			// The index counts top-level template sections from 0; an index at or past the count
			// returns null rather than throwing. Subsections are read with the same empty-string
			// defaults as getTemplateSections.
			XmlNodeList sections = contentDoc_.SelectNodes("/documentModelObject/template/hl7:" + getStructuredBodyName() + "/hl7:component/hl7:section", contentNSM);
			if (sections == null || idx>=sections.Count) {
			  return null;
			}
			XmlNodeList subsections = sections[idx].SelectNodes("hl7:component/hl7:section", contentNSM);
			if (subsections == null) {
			  return (new CodedValue[0]); 
			}
			CodedValue[] templateSubSectionsA = new CodedValue[subsections.Count];
			for (int i = 0; i < templateSubSectionsA.Length; i++) {
			  templateSubSectionsA[i] = new CodedValue();
			  XmlNode section = subsections[i];
			  XmlNode codeNode = section.SelectSingleNode("hl7:code", contentNSM);
			  if (codeNode == null) {
				// error!
			  } else {
			   if (codeNode.Attributes["code"] != null) { 
				 templateSubSectionsA[i].code = codeNode.Attributes["code"].Value;
			   } else {
				 templateSubSectionsA[i].code = "";
			   }
			   if (codeNode.Attributes["codeSystem"] != null) { 
				 templateSubSectionsA[i].codeSystem = codeNode.Attributes["codeSystem"].Value;
			   } else {
				 templateSubSectionsA[i].codeSystem = "";
			   }
			   if (codeNode.Attributes["displayName"] != null) { 
				 templateSubSectionsA[i].displayName = codeNode.Attributes["displayName"].Value;
			   } else {
				 templateSubSectionsA[i].displayName = "";
			   }
			  }
			}
			return templateSubSectionsA;
		}

		/**
		 * Returns a list of all subsection titles of a section specified by index. 
		 *
		 * @param idx the position of wanted section (starting count with 0).
		 */
		public string[] getTemplateSubSectionTitles(int idx) {
			// Null for an index at or past the count; a subsection without a title leaves null at
			// its index.
			XmlNodeList sections = contentDoc_.SelectNodes("/documentModelObject/template/hl7:" + getStructuredBodyName() + "/hl7:component/hl7:section", contentNSM);
			if (sections == null || idx>=sections.Count) {
			  return null;
			}
			XmlNodeList subsections = sections[idx].SelectNodes("hl7:component/hl7:section", contentNSM);
			if (subsections == null) {
			  return (new string[0]);
			}
			string[] titlesA = new string[subsections.Count];
			for (int i = 0; i < titlesA.Length; i++) {
			  XmlNode section = subsections[i];
			  XmlNode titleNode = section.SelectSingleNode("hl7:title", contentNSM);
			  if (titleNode != null) { 
				titlesA[i] = titleNode.InnerText;
			  }
			}
			return titlesA;
		}

		/**
		 * Returns a list of all titles of a given sections. 
		 *
		 * @param sectionCode the CodedValue of wanted section.
		 */
		public string[] getTemplateSectionsTitles(CodedValue sectionCode) {
			// Unlike the array overload, duplicates are allowed: one title per template section
			// with this code and codeSystem, in document order, with an empty string for a missing
			// title. A code absent from the template throws from findAllTemplateSectionsForCode.
			XmlElement[] sections = findAllTemplateSectionsForCode(sectionCode);
			if ((sections == null) || (sections.Length == 0)) {
			  throw new System.Exception("template section not found for given code");
			}
			string[] sectionsTitle = new string[sections.Length];
			for (int i = 0; i < sectionsTitle.Length; i++) {
			  XmlNode titleNode = sections[i].SelectSingleNode("hl7:title", contentNSM);
			  if (titleNode != null) { 
				sectionsTitle[i] = titleNode.InnerText;
			  } else {
				sectionsTitle[i] = "";
			  }
			}
			return sectionsTitle;
		}    

		/**
		 * Returns a list of all titles of a list of sections. 
		 *
		 * @param sectionCode a CodedValue array of wanted sections.
		 */
		public string[] getTemplateSectionsTitles(CodedValue[] sectionCodeA) {
			// Each code must occur exactly once in the template; zero or several matches throw
			// from findTemplateSectionForCode. Missing titles become empty strings.
			string[] titles = new string[sectionCodeA.Length];
			for (int i = 0; i < titles.Length; i++) {
			  XmlNode section = findTemplateSectionForCode(sectionCodeA[i]);
			  if (section == null) {
				throw new System.Exception("template section not found for given code");
			  }
			  XmlNode titleNode = section.SelectSingleNode("hl7:title", contentNSM);
			  if (titleNode != null) {
					titles[i] = titleNode.InnerText;
			  } else {
				titles[i] = "";
			  }
			}
			return titles;
		}   
	
		/**
		 * Returns all subsections of a given section. 
		 *
		 * @param sectionCode the code of wanted section.
		 */
		public CodedValue[] getTemplateSubSections(CodedValue sectionCode) {
			// A missing or duplicated section code throws from findTemplateSectionForCode.
			// Subsections are read with empty-string defaults for absent attributes.
			XmlNode section = findTemplateSectionForCode(sectionCode);
			if (section == null) {
			  return null;
			}
			XmlNodeList subsections = section.SelectNodes("hl7:component/hl7:section", contentNSM);
			if (subsections == null) {
			  return (new CodedValue[0]); 
			}
			CodedValue[] templateSubSectionsA = new CodedValue[subsections.Count];
			for (int i = 0; i < templateSubSectionsA.Length; i++) {
			  templateSubSectionsA[i] = new CodedValue();
			  XmlNode subSection = subsections[i];
			  XmlNode codeNode = subSection.SelectSingleNode("hl7:code", contentNSM);
			  if (codeNode == null) {
				// error!
			  } else {
			   if (codeNode.Attributes["code"] != null) { 
				 templateSubSectionsA[i].code = codeNode.Attributes["code"].Value;
			   } else {
				 templateSubSectionsA[i].code = "";
			   }
			   if (codeNode.Attributes["codeSystem"] != null) { 
				 templateSubSectionsA[i].codeSystem = codeNode.Attributes["codeSystem"].Value;
			   } else {
				 templateSubSectionsA[i].codeSystem = "";
			   }
			   if (codeNode.Attributes["displayName"] != null) { 
				 templateSubSectionsA[i].displayName = codeNode.Attributes["displayName"].Value;
			   } else {
				 templateSubSectionsA[i].displayName = "";
			   }
			  }
			}
			return templateSubSectionsA;
		}

		/**
		 * Returns a list of all titles of a subsection of a given section. 
		 *
		 * @param sectionCode the CodedValue of wanted section.
		 */
		public string[] getTemplateSubSectionsTitles(CodedValue sectionCode, CodedValue[] subSectionCodeA) {
			// Both the parent and each subsection must appear exactly once, otherwise the finders
			// throw; missing titles become empty strings.
			string[] titles = new string[subSectionCodeA.Length];
			for (int i = 0; i < titles.Length; i++) {
				XmlNode subsection = findTemplateSubSectionForCode(sectionCode, subSectionCodeA[i]);
				if (subsection == null) {
				throw new System.Exception("template subsection not found for given code");
				}
				XmlNode titleNode = subsection.SelectSingleNode("hl7:title", contentNSM);
				if (titleNode != null) {
						titles[i] = titleNode.InnerText;
				} else {
				titles[i] = "";
				}
			}
			return titles;
		}   

		/// <summary>
		/// Creates the worktype element only when none exists, so an existing element is left
		/// untouched even if its codes differ from the model's worktype. The codeSystem child is
		/// written before code.
		/// </summary>
		private void addWorktypeElement(string code, string codeSystem) {
		  XmlElement worktypeXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/worktype", contentNSM);
		  if (worktypeXml == null) {
			XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
			worktypeXml = contentDoc_.CreateElement("worktype");
			contentXml.AppendChild(worktypeXml);

			XmlElement codeSystemXml = contentDoc_.CreateElement("codeSystem");
			codeSystemXml.InnerText = codeSystem;
			worktypeXml.AppendChild(codeSystemXml);

			XmlElement codeXml = contentDoc_.CreateElement("code");
			codeXml.InnerText = code;
			worktypeXml.AppendChild(codeXml);

		  } 
		}

		/**
		 * Overrides the optional element.
		 *
		 * The optional element is part of the template section of the DocumentModel.
		 *
		 * This element holds optional element.
		 *
		 * here: mergeAlways
		 *
		 * example: <optional mergeAlways="true" />  
		 *
		 */
		public void setMergeAlways(bool mergeAlways) {
			// Stored as the string true or false on template/optional.
			setAttributeOnOptionalElement("mergeAlways", mergeAlways);
		}

		/**
		 * Overrides the optional element.
		 *
		 * The optional element is part of the template section of the DocumentModel.
		 *    
		 * This element holds optional element.
		 *
		 * here: mergeEmpty
		 *
		 * example: <optional mergeEmpty="true" />  
		 *
		 */
		public void setMergeEmpty(bool mergeEmpty) {
			// Stored the same way as mergeAlways, in its own attribute of the same element.
			setAttributeOnOptionalElement("mergeEmpty", mergeEmpty);
		}


		/// <summary>
		/// Creates template and template/optional on first use; other attributes and section
		/// children already on optional are kept. The strings written are HEADER_ENABLED_TRUE and
		/// HEADER_ENABLED_FALSE.
		/// </summary>
		private void setAttributeOnOptionalElement(string attributeName, bool attributeValue) {
		  XmlElement templateXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template", contentNSM);
		  if (templateXml == null) { // create if not exists
			XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
			templateXml = contentDoc_.CreateElement("template");
			contentXml.AppendChild(templateXml);
		  }

		  XmlElement optionalXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/optional", contentNSM);
		  if (optionalXml == null) { // create if not exists
			optionalXml = contentDoc_.CreateElement("optional");
			templateXml.AppendChild(optionalXml);
		  }
		  
		  if (attributeValue) {
			optionalXml.SetAttribute(attributeName, HEADER_ENABLED_TRUE);
		  } else {
			optionalXml.SetAttribute(attributeName, HEADER_ENABLED_FALSE);
		  }
		}

		/**
		 * Returns the mergeAlways value
		 *
		 */
		public bool getMergeAlways() {
			// False unless the stored attribute reads true.
			return getAttributeOnOptionalElement("mergeAlways");
		}

		/**
		 * Returns the mergeEmpty value
		 *
		 */
		public bool getMergeEmpty() {
			// False unless the stored attribute reads true.
			return getAttributeOnOptionalElement("mergeEmpty");
		}

		/**
		 * Returns the attribute value of the optional element. if not set or non existing returns false.
		 */
		private bool getAttributeOnOptionalElement(string attributeName) {
		  // Any missing level, template, optional or the attribute, reads as false. The stored
		  // text is lower-cased before comparison, so True or TRUE count as true while yes or 1 do
		  // not.
		  XmlElement templateXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template", contentNSM);
		  if (templateXml == null) { // not defined
			return false;
		  }

		  XmlElement optionalXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/optional", contentNSM);
		  if (optionalXml == null) { // not defined
			return false;
		  }
		  
		  if (optionalXml.Attributes[attributeName] == null) {
			return false;
		  }
		  
		  if (optionalXml.Attributes[attributeName].Value.ToLower() == HEADER_ENABLED_TRUE) {
			return true;
		  } 
		  return false;
		}

		/**
		 * Set a template section optional.
		 *
		 *
		 * If optional is set to false, then the content of the section of this template will only be used by the parser if provided by the dictated text.
		 *
		 * If optional is set to true, then the content of the section of this template will always be used. And when no text has been dictated, then the content can be anything. The core's default behavior is to add defaults, but the parser can be configured to use the above original content.
		 *
		 *
		 */
		public void setOptionalTemplateSection(CodedValue sectionCode, bool optional) {
		  // Optional sections are plain section elements under template/optional carrying only a
		  // code attribute; codeSystem is not stored, so two codes differing only in code system
		  // share one entry. Setting true twice adds nothing the second time; setting false
		  // removes the first matching entry.
		  XmlNode section = contentDoc_.SelectSingleNode("/documentModelObject/template/optional/section[@code='" + sectionCode.code + "']", contentNSM);
		  if (optional) {
			if (section == null) { // if not exist create
			  XmlElement templateXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template", contentNSM);
			  if (templateXml == null) { // create if not exists
				XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
				templateXml = contentDoc_.CreateElement("template");
				contentXml.AppendChild(templateXml);
			  }	
			  XmlElement optionalXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/optional", contentNSM);
			  if (optionalXml == null) {
				optionalXml = contentDoc_.CreateElement("optional");
				templateXml.AppendChild(optionalXml);
			  }
			  XmlElement sectionXml = contentDoc_.CreateElement("section");
			  sectionXml.SetAttribute("code", sectionCode.code);

			  optionalXml.AppendChild(sectionXml);
			}
		  } else {
			if (section != null) { // if exists remove
			  section.ParentNode.RemoveChild(section);
			}
		  }
		}

		/**
		 * Tests whether a template section is optional.
		 */
		public bool isOptionalTemplateSection(CodedValue sectionCode) {
		  // Matches by code alone, ignoring codeSystem.
		  XmlNode section = contentDoc_.SelectSingleNode("/documentModelObject/template/optional/section[@code='" + sectionCode.code + "']", contentNSM);
		  return (section != null);
		}

		/**
		 * Returns a list of CodedValue elements containing all template section codes that are optional
		 */
		public CodedValue[] listOptionalSections() {
		  // Because only codes are stored, each returned CodedValue gets the fixed codeSystem
		  // string MM-LOINC and repeats the code as its displayName.
		  XmlNodeList sections = contentDoc_.SelectNodes("/documentModelObject/template/optional/section", contentNSM);
		  if (sections == null) {
			return new CodedValue[0];
		  }
		  CodedValue[] res = new CodedValue[sections.Count];
		  for (int i = 0; i < res.Length; i++) {
			XmlElement section = (XmlElement) sections[i];
			res[i] = new CodedValue();
			res[i].code = section.Attributes["code"].InnerText;
			res[i].codeSystem = "MM-LOINC";
			res[i].displayName = section.Attributes["code"].InnerText;
		  }
		  return res;
		}
	
		/**
		 * Sets the merge operation of a specified template section. (section is specified by code - the code must be a LOINC code).
		 *
		 * @mergeOperation Specifies how the content of the dictated section should be added to the the content of the template section. Default value is "append".
		 *
		 * Legal values for the merge operation are:
		 *
		 * 	- MERGE_OPERATION_PREPEND = "prepend"
		 * 	- MERGE_OPERATION_APPEND = "append"
		 * 	- MERGE_OPERATION_REPLACE = "replace"
		 *
		 *	@throws Exception if an illegal merge operation has been passed.
		 */
		public void setMergeOperation(CodedValue sectionCode, string mergeOperation) {

		  // Validated first, so an illegal operation throws before any element is created. One
		  // entry per code is kept under template/operations; calling again only overwrites its
		  // action.
		  if (!isLegalMergeOperation(mergeOperation)) {
			throw new System.Exception("Illegal mergeOperation " + mergeOperation);
		  }

		  XmlElement templateXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template", contentNSM);
		  if (templateXml == null) { // create if not exists
			XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject", contentNSM);
			templateXml = contentDoc_.CreateElement("template");
			contentXml.AppendChild(templateXml);
		  }

		  XmlElement operationsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/operations", contentNSM);
		  if (operationsXml == null) {
			operationsXml = contentDoc_.CreateElement("operations");
			templateXml.AppendChild(operationsXml);
		  }

		  XmlElement sectionXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/operations/section[@code='" + sectionCode.code + "']", contentNSM);
		  if (sectionXml == null) {
			sectionXml = contentDoc_.CreateElement("section");
			sectionXml.SetAttribute("code", sectionCode.code);
			operationsXml.AppendChild(sectionXml);
		  }
		  
		  sectionXml.SetAttribute("action", mergeOperation);

		}
		/**
		 * Returns a list of all section codes for which a not default merge operation has been specified specified.
		 *
		 */
		public  CodedValue[] listMergeOperationSections() {

		  // Codes only, rebuilt with the same fixed codeSystem and code-as-displayName as
		  // listOptionalSections, in document order.
		  XmlNodeList sections = contentDoc_.SelectNodes("/documentModelObject/template/operations/section", contentNSM);
		  if (sections == null) {
			return new CodedValue[0];
		  }
		  CodedValue[] cvA = new CodedValue[sections.Count];
		  for (int i = 0; i < cvA.Length; i++) {
			XmlElement section = (XmlElement) sections[i];
			cvA[i] = new CodedValue();
			cvA[i].code = section.Attributes["code"].InnerText;
			cvA[i].codeSystem = "MM-LOINC";
			cvA[i].displayName = section.Attributes["code"].InnerText;
		  }
		  return cvA;
		}

		/**
		 * Removes the merge operation for the specified section. Means that the section will be implicitly handled as MERGE_OPERATION_APPEND when created by the parser.
		 */
		public void removeMergeOperation(CodedValue sectionCode) {
		// Throws when the code has no entry; the operations container remains even after its last
		// section is removed.
		XmlElement sectionXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/operations/section[@code='" + sectionCode.code + "']", contentNSM);
		  if (sectionXml == null) {
			throw new System.Exception("code " + sectionCode.code + " is not defined in the merge operations");
		  }
		  
		  sectionXml.ParentNode.RemoveChild(sectionXml);
		}

		/**
		 * Returns the merge operation for the specified section.
		 */
		public string getMergeOperation(CodedValue sectionCode) {

		  // Throws for a section without an explicit entry instead of returning the default, so
		  // check listMergeOperationSections first or fall back to getDefaultMergeOperation. An
		  // entry without an action attribute fails with a NullReferenceException.
		  XmlElement sectionXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/operations/section[@code='" + sectionCode.code + "']", contentNSM);
		  if (sectionXml == null) {
			throw new System.Exception("code " + sectionCode.code + " is not defined in the merge operations");
		  }

		  return sectionXml.Attributes["action"].InnerText;
		}
		
		/**
		 * Returns the defauold merge operation for sections.
		 *
		 * It returns the value: 
		 *
		 * 	- MERGE_OPERATION_APPEND = "append"
		 *
		 */
		public static string getDefaultMergeOperation() {
		  // The value assumed for sections without an operations entry; it is returned, not
		  // written into the document.
		  return MERGE_OPERATION_APPEND;
		}

		/**
		 * Returns an account specific rules as defined by ruleName. 
		 *
		 * Null if not set.
		 *
		 **/
		public string getAccountSpecificRule(string ruleName) {
			// The name is checked against the account table first, so an unknown name throws
			// rather than returning null. Null means unset at any level: no accountSpecifics, no
			// accountRules, or no element for this rule. The name serves directly as an XPath
			// step, which works because every legal name is a plain identifier.
			if (!isLegalAccountRuleName(ruleName)) {
				throw new System.Exception("Illegal ruleName " + ruleName);
			}
			
			XmlElement accountSpecificsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/accountSpecifics", contentNSM);
			if (accountSpecificsXml == null) return null; // not defined yet
			XmlElement accountRulesXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/accountSpecifics/accountRules", contentNSM);
			if (accountRulesXml == null) return null; // not defined yet
			XmlElement ruleXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/accountSpecifics/accountRules/" + ruleName, contentNSM);
			if (ruleXml == null) return null; // not defined yet

			return ruleXml.InnerText;
		}

		/**
		 * Set an account specific rules as defined by ruleName. 
		 *
		 * The values that can be legally passed can be obtained via getAccountRuleNames() for legal ruleNames and via getAccountRuleValues(ruleName) for a legal value for a certain rule.
		 *
		 * @throws Exception if ruleName or ruleValue illegal.
		 * 
		 */
		public void setAccountSpecificRule(string ruleName, string ruleValue) {
		  // A null ruleValue means remove: it skips value validation, returns early without
		  // creating missing containers, and deletes the rule element if present, leaving any
		  // now-empty containers in place. A non-null value must be one of
		  // getAccountRuleValues(ruleName); an existing element is emptied and given the new text.
		  // Example: timeFormat with military produces accountSpecifics/accountRules/timeFormat
		  // containing military, while timeFormat with noon throws.
		  if (!isLegalAccountRuleName(ruleName)) {
			throw new System.Exception("Illegal ruleName " + ruleName);
		  }
		  if (ruleValue != null && !isLegalAccountRuleNameValue(ruleName, ruleValue)) {
			throw new System.Exception("Illegal ruleValue " + ruleValue + " for ruleName " + ruleName);
		  }
		  XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject");
		  XmlElement accountSpecificsXml = (XmlElement) contentXml.SelectSingleNode("accountSpecifics", contentNSM);
		  if (accountSpecificsXml == null) {
			if (ruleValue == null) // if to be removed anyway -> just leave
			  return;
			accountSpecificsXml = contentDoc_.CreateElement("accountSpecifics");
			contentXml.AppendChild(accountSpecificsXml);
		  }
		  XmlElement accountRulesXml = (XmlElement) accountSpecificsXml.SelectSingleNode("accountRules", contentNSM);
		  if (accountRulesXml == null) {
			if (ruleValue == null) // if to be removed anyway -> just leave
			  return;
			accountRulesXml = contentDoc_.CreateElement("accountRules");
			accountSpecificsXml.AppendChild(accountRulesXml);
		  }
		  XmlElement ruleXml = (XmlElement) accountRulesXml.SelectSingleNode(ruleName, contentNSM);
		  if (ruleXml == null) {
			if (ruleValue == null) // if to be removed anyway -> just leave
			  return;
			ruleXml = contentDoc_.CreateElement(ruleName);
			accountRulesXml.AppendChild(ruleXml);
		  } else { // if set then remove first
			if (ruleValue == null) {
			  accountRulesXml.RemoveChild(ruleXml);
			  return;
			} else {
			  ruleXml.RemoveAll();
			}
		  }
		  ruleXml.AppendChild(contentDoc_.CreateTextNode(ruleValue));
		}

		/**
		 * Lists the names of all legal account specific rules that can be applied to documents spawned using a document model file built by this DocumentModelTools
		 */
		public static string[] getAccountRuleNames() {
			// Slot 0 of every table entry in table order: 26 names, from spacingFormat to
			// listFormat.
			string[] accountRuleNames = new string[ACCOUNT_SPECIFIC_RULES_INFO.Length];
			for (int i = 0; i < ACCOUNT_SPECIFIC_RULES_INFO.Length; i++) {
			  accountRuleNames[i] = ACCOUNT_SPECIFIC_RULES_INFO[i][0];
			}
			return accountRuleNames;
		}

		/**
		 * Lists the display names of all legal account specific rules that can be applied to documents spawned using a document model file built by this DocumentModelTools
		 */
		public static string[] getAccountRuleDisplayNames() {
			// Slot 1 of every table entry, index-aligned with getAccountRuleNames.
			string[] accountRuleDisplayNames = new string[ACCOUNT_SPECIFIC_RULES_INFO.Length];
			for (int i = 0; i < ACCOUNT_SPECIFIC_RULES_INFO.Length; i++) {
			  accountRuleDisplayNames[i] = ACCOUNT_SPECIFIC_RULES_INFO[i][1];
			}
			return accountRuleDisplayNames;
		}

		/**
		 * Lists the descriptions of all legal account specific rules that can be applied to documents spawned using a document model file built by this DocumentModelTools
		 */
		public static string[] getAccountRuleDescriptions() {
			// Slot 2 of every table entry, index-aligned with getAccountRuleNames.
			string[] accountRuleDescriptions = new string[ACCOUNT_SPECIFIC_RULES_INFO.Length];
			for (int i = 0; i < ACCOUNT_SPECIFIC_RULES_INFO.Length; i++) {
			  accountRuleDescriptions[i] = ACCOUNT_SPECIFIC_RULES_INFO[i][2];
			}
			return accountRuleDescriptions;
		}

		/**
		 * Lists the examples of all legal account specific rules that can be applied to documents spawned using a document model file built by this DocumentModelTools
		 */
		public static string[] getAccountRuleExamples() {
			// Slot 3 of every table entry, index-aligned with getAccountRuleNames.
			string[] accountRuleDescriptions = new string[ACCOUNT_SPECIFIC_RULES_INFO.Length];
			for (int i = 0; i < ACCOUNT_SPECIFIC_RULES_INFO.Length; i++) {
			  accountRuleDescriptions[i] = ACCOUNT_SPECIFIC_RULES_INFO[i][3];
			}
			return accountRuleDescriptions;
		}

		/**
		 * Lists all legal values for a spedific account specific rule. 
		 *
		 * If not legal value list has been defined it will be interpreted by the parser as free text - means it will be interpreted verbatim.
		 *
		 * @param ruleName a legal ruleName - see getAccountRuleNames(). 
		 * 
		 * @return list of legal values
		 * @throws Exception if an illegal ruleName has been passed.
		 */
		public static string[] getAccountRuleValues(string ruleName) {
			// Linear search on slot 0, where C# string == compares contents. The value count is
			// (Length - 4) / 2 and values sit at slots 4, 6, 8 and so on. Example:
			// TIME_FORMAT_INFO has 12 slots, so n = 4 and slots 4, 6, 8 and 10 give asDictated,
			// numeric12, numeric24 and military. An unknown name throws.
			string[] info = null;
			for (int i = 0; i < ACCOUNT_SPECIFIC_RULES_INFO.Length; i++) {
			  if (ACCOUNT_SPECIFIC_RULES_INFO[i][0] == ruleName) {
				info = ACCOUNT_SPECIFIC_RULES_INFO[i];
				break;
			  }
			}
			if (info == null) {
			  throw new System.Exception("Rule with name " + ruleName + " not found");
			}
			// now extract only the account ruleValues
			int n = (info.Length - 4) / 2;
			string[] ruleValues = new string[n];
			for (int i = 0; i < ruleValues.Length; i++) {
			  ruleValues[i] = info[4 + (i * 2)];
			}
			return ruleValues;
		}

		/**
		 * Lists all legal account specific rule values display names for a spedific account specific rule. 
		 *
		 * If not legal value list has been defined it will be interpreted by the parser as free text - means it will be interpreted verbatim.
		 *
		 * @param ruleName a legal ruleName - see getAccountRuleNames(). 
		 * 
		 * @return list of legal values
		 * @throws Exception if an illegal ruleName has been passed.
		 */
		public static string[] getAccountRuleValueDisplayNames(string ruleName) {
			// Same search and count, one slot later: display names sit at 5, 7, 9 and so on, so
			// index i here matches index i of getAccountRuleValues for the same rule.
			string[] info = null;
			for (int i = 0; i < ACCOUNT_SPECIFIC_RULES_INFO.Length; i++) {
			  if (ACCOUNT_SPECIFIC_RULES_INFO[i][0] == ruleName) {
				info = ACCOUNT_SPECIFIC_RULES_INFO[i];
				break;
			  }
			}
			if (info == null) {
			  throw new System.Exception("Rule with name " + ruleName + " not found");
			}
			// now extract only the account rule value display names
			int n = (info.Length - 4) / 2;
			string[] ruleValues = new string[n];
			for (int i = 0; i < ruleValues.Length; i++) {
			  ruleValues[i] = info[4 + (i * 2) + 1];
			}
			return ruleValues;
		}

		/**
		 * Adds a Miscellaneous Specification - miscSpec hereafter :-)
		 *
		 * @param keyName The key defines the search string that triggers this misc spec.
		 *
		 * @param description The description is the string that is inserted into the dictation if the key is matched.
		 *
		 * @throws Exception if an illegal value has been passed.
		 */
		public void addMiscSpec(string keyName, string description) {
			
			// Both arguments are required. accountSpecifics, miscSpecs and specs are created on
			// demand. A key that already exists, by exact text match, has its value replaced;
			// otherwise a new miscSpec with key text and value is appended. The description is
			// stored in a CDATA section, so markup characters in it are kept literally.
			if (keyName == null || description == null) {
			  throw new System.Exception("arguments must not be null");
			}
			XmlElement contentXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject");
			XmlElement accountSpecificsXml = (XmlElement) contentXml.SelectSingleNode("accountSpecifics", contentNSM);
			if (accountSpecificsXml == null) {
			  accountSpecificsXml = contentDoc_.CreateElement("accountSpecifics");
			  contentXml.AppendChild(accountSpecificsXml);
			}
			XmlElement miscSpecsXml = (XmlElement) accountSpecificsXml.SelectSingleNode("miscSpecs", contentNSM);
			if (miscSpecsXml == null) {
			  miscSpecsXml = contentDoc_.CreateElement("miscSpecs");
			  accountSpecificsXml.AppendChild(miscSpecsXml);
			}
			XmlElement specsXml = (XmlElement) miscSpecsXml.SelectSingleNode("specs", contentNSM);
			if (specsXml == null) {
			  specsXml = contentDoc_.CreateElement("specs");
			  miscSpecsXml.AppendChild(specsXml);
			}

			XmlElement keyXml = findMiscSpecKey(keyName);
			if (keyXml != null) { 
			  XmlElement miscSpecXml = (XmlElement) keyXml.ParentNode;
			  XmlElement valueXml = (XmlElement) miscSpecXml.SelectSingleNode("value", contentNSM);
			  valueXml.RemoveAll();
			  valueXml.AppendChild(contentDoc_.CreateCDataSection(description));
			} else {
			  XmlElement miscSpecXml = contentDoc_.CreateElement("miscSpec");
			  specsXml.AppendChild(miscSpecXml);
			  keyXml = contentDoc_.CreateElement("key");
			  keyXml.AppendChild(contentDoc_.CreateTextNode(keyName));
			  miscSpecXml.AppendChild(keyXml);
			  XmlElement valueXml = contentDoc_.CreateElement("value");
			  valueXml.AppendChild(contentDoc_.CreateCDataSection(description));
			  miscSpecXml.AppendChild(valueXml);
			}    
		}

		/**
		 * Returns the defined description for a miscSpec specified by key name. 
		 *
		 * @param keyName the search key of the wanted miscSpec.
		 */
		public string getMiscSpec(string keyName) {
		  // Returns the value element's InnerText, which yields the CDATA text; a missing key
		  // throws.
		  XmlElement keyXml = findMiscSpecKey(keyName);
		  if (keyXml == null) {
			throw new System.Exception("key '" + keyName + "' not found");
		  }
		  XmlElement valueXml = (XmlElement) keyXml.ParentNode.SelectSingleNode("value", contentNSM);
		  
		  return valueXml.InnerText;
		}

		/**
		 * Removes a miscSpec. 
		 *
		 * @param keyName the key name of the spec to be deleted.
		 */
		public void removeMiscSpec(string keyName) {
		  // Removes the whole miscSpec, key and value; the specs container remains even when
		  // emptied.
		  XmlElement keyXml = findMiscSpecKey(keyName);
		  if (keyXml == null) {
			throw new System.Exception("key '" + keyName + "' not found");
		  }
		  XmlElement miscSpecXml = (XmlElement) keyXml.ParentNode;
		  miscSpecXml.ParentNode.RemoveChild(miscSpecXml);
		}

		/**
		 * Returns the list of all miscSpec keys as string[].
		 */
		public string[] listMiscSpecKeys() {
		  // Keys in document order; addMiscSpec updates existing keys rather than adding a second
		  // entry.
		  XmlNodeList keyXmlA = contentDoc_.SelectNodes("/documentModelObject/accountSpecifics/miscSpecs/specs/miscSpec/key", contentNSM);
		  if (keyXmlA == null) {
			return new string[0];
		  }
		  string[] keyArr = new string[keyXmlA.Count];
		  for (int i = 0; i < keyArr.Length; i++) {
			keyArr[i] = keyXmlA[i].InnerText;
		  }
		  return keyArr;
		}

		/**
		 * Adds a new or updates an existing abbreviation rule group.  
		 *
		 *
		 * @param group a legal group name: legal values are:
		 * 						-  "general" (General Abbreviation Rule)
		 * 						-  "dosage" (Medication Directives/Routes Rule)
		 * 						-  "lab_measure" (Lab Measures and Diagnostic Tests Rule)
		 * 						-  "metricmeasures" (Metric Units of Measurement Rule)
		 * 						-  "nonmetricmeasures" (Non-Metric Units of Measurement)
		 * 						-  "organisms" (Pathologic Organisms)
		 * 						-  "slang" (Medical Slang Rule)
		 *
		 * @param action a legal action string - "abbreviate", "expand" or "asSpoken".
		 * @param sectionCodeArray a list of CodedValues that specify sections for which the setting is valid. If null, then significance will be ignored. 
		 *
		 * @throws Exception if illegal values have been passed.
		 */
		public void addAbbreviationRuleGroup(string group, string action, CodedValue[] sectionCodeArray) {
			// Both names are checked first. At most one entry per group and action pair is kept:
			// an earlier entry for the same pair is removed and a new one appended at the end of
			// rules, while entries of the same group with other actions stay, so a group can carry
			// several actions. accountSpecifics, abbreviationSpecs and rules are created on
			// demand.
			if (!isLegalAbbreviationRule(group)) {
				throw new System.Exception("Illegal group name " + group);
			} 
			if (!isLegalAbbreviationRuleAction(action)) {
				throw new System.Exception("Illegal action name " + action);
			} 

			XmlElement abbreviationGroupXml = findAbbreviationGroup(group, action);
			if (abbreviationGroupXml != null) { // if already exists then remove
				abbreviationGroupXml.ParentNode.RemoveChild(abbreviationGroupXml);
			}

			XmlElement accountSpecificsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/accountSpecifics");
			if (accountSpecificsXml == null) {
			  accountSpecificsXml = contentDoc_.CreateElement("accountSpecifics");
			  contentDoc_.SelectSingleNode("/documentModelObject").AppendChild(accountSpecificsXml);
			}
			XmlElement abbreviationSpecs = (XmlElement) accountSpecificsXml.SelectSingleNode("abbreviationSpecs");
			if (abbreviationSpecs == null) {
			  abbreviationSpecs = contentDoc_.CreateElement("abbreviationSpecs");
			  accountSpecificsXml.AppendChild(abbreviationSpecs);
			}
			XmlElement rulesXml = (XmlElement) abbreviationSpecs.SelectSingleNode("rules");
			if (rulesXml == null) {
			  rulesXml = contentDoc_.CreateElement("rules");
			  abbreviationSpecs.AppendChild(rulesXml);
			}
			XmlElement arg = contentDoc_.CreateElement("abbreviationRuleGroup");
			rulesXml.AppendChild(arg);

			XmlElement groupXml = contentDoc_.CreateElement("group");
			groupXml.AppendChild(contentDoc_.CreateTextNode(group));

			arg.AppendChild(groupXml);

			XmlElement actionXml = contentDoc_.CreateElement("action");
			actionXml.AppendChild(contentDoc_.CreateTextNode(action));
			arg.AppendChild(actionXml);

			// A null sectionCodeArray writes no inSections element; an empty array writes an empty
			// one. Only each section's code is stored, not its codeSystem.
			if (sectionCodeArray != null) {
			  XmlElement inSectionsXml = contentDoc_.CreateElement("inSections");
			  arg.AppendChild(inSectionsXml);
			  for (int i = 0; i < sectionCodeArray.Length; i++) {
				XmlElement inSectionXml = contentDoc_.CreateElement("string");
				inSectionXml.AppendChild(contentDoc_.CreateTextNode(sectionCodeArray[i].code));
				inSectionsXml.AppendChild(inSectionXml);
			  }
			}
		}

		/**
		 * List all actions for which there are abbreviationRules for a specified group defined. API user can use this to perfrom a full removal/reset of a abbrevation rule group with all the actions defined.
		 *
		 * @param group a legal group name: legal values are:
		 * 						-  "general" (General Abbreviation Rule)
		 * 						-  "dosage" (Medication Directives/Routes Rule)
		 * 						-  "lab_measure" (Lab Measures and Diagnostic Tests Rule)
		 * 						-  "metricmeasures" (Metric Units of Measurement Rule)
		 * 						-  "nonmetricmeasures" (Non-Metric Units of Measurement)
		 * 						-  "organisms" (Pathologic Organisms)
		 * 						-  "slang" (Medical Slang Rule)
		 *
		 * @throws Exception if illegal values or unset group has been passed.
		 */
		public string[] getActionsForAbbreviationRuleGroup(string group) {
			// One action per stored entry of the group, in document order; a legal group with no
			// entries throws rather than returning an empty array.
			if (!isLegalAbbreviationRule(group)) {
				throw new System.Exception("Illegal group name " + group);
			} 
			XmlElement[] rules = findAbbreviationGroups(group);
			if (rules.Length == 0) {
			  throw new System.Exception("group " + group + " not set");
			}
			string[] res = new string[rules.Length];
			for (int i = 0; i < rules.Length; i++) {
			  res[i] = rules[i].SelectSingleNode("action").InnerText;
			}
			return res;
		}

		/**
		 * List all sections for which there are abbreviationRules for a specified group/action combination.
		 *
		 * @param group a legal group name: legal values are:
		 * 						-  "general" (General Abbreviation Rule)
		 * 						-  "dosage" (Medication Directives/Routes Rule)
		 * 						-  "lab_measure" (Lab Measures and Diagnostic Tests Rule)
		 * 						-  "metricmeasures" (Metric Units of Measurement Rule)
		 * 						-  "nonmetricmeasures" (Non-Metric Units of Measurement)
		 * 						-  "organisms" (Pathologic Organisms)
		 * 						-  "slang" (Medical Slang Rule)
		 *
		 * @param action a legal action string - "abbreviate", "expand" or "asSpoken".
		 *
		 * @return list of section codes. If null, then no section specific rule has been specified => it is interpreted like a rule for all sections.
		 *
		 * @throws Exception if illegal values have been passed or no abbreviation rule for specified group and action is defined.
		 */
		public CodedValue[] getSectionsForAbbreviationRuleGroup(string group, string action) {
			// Both names must be legal and the pair must be stored, or this throws. Codes are read
			// back from inSections with the fixed codeSystem MM-LOINC and the code repeated as
			// displayName. When the entry has no inSections element, SelectNodes yields an empty
			// list, so the result is an empty array.
			if (!isLegalAbbreviationRule(group)) {
				throw new System.Exception("Illegal group name " + group);
			} 
			if (!isLegalAbbreviationRuleAction(action)) {
				throw new System.Exception("Illegal action name " + action);
			} 

			XmlElement ruleXml = findAbbreviationGroup(group, action);
			if (ruleXml == null) {
			  throw new System.Exception("group " + group + " with action " + action + " not set");
			}
			XmlNodeList sectionXmlA = ruleXml.SelectNodes("inSections/string", contentNSM);
			if (sectionXmlA == null) {
			  return null;
			}
			CodedValue[] sectionCVArr = new CodedValue[sectionXmlA.Count];
			for (int i = 0; i < sectionCVArr.Length; i++) {
			  sectionCVArr[i] = new CodedValue();
			  sectionCVArr[i].code = sectionXmlA[i].InnerText;
			  sectionCVArr[i].displayName = sectionXmlA[i].InnerText;
			  sectionCVArr[i].codeSystem = "MM-LOINC";
			}
			return sectionCVArr;
		}

		/**
		 * Removed an abbreviation rule group for a specified group and action combination.
		 *
		 * @param group a legal group name: legal values are:
		 * 						-  "general" (General Abbreviation Rule)
		 * 						-  "dosage" (Medication Directives/Routes Rule)
		 * 						-  "lab_measure" (Lab Measures and Diagnostic Tests Rule)
		 * 						-  "metricmeasures" (Metric Units of Measurement Rule)
		 * 						-  "nonmetricmeasures" (Non-Metric Units of Measurement)
		 * 						-  "organisms" (Pathologic Organisms)
		 * 						-  "slang" (Medical Slang Rule)
		 *
		 * @param action a legal action string - "abbreviate", "expand" or "asSpoken".
		 *
		 * @throws Exception if illegal values have been passed or no abbreviation rule for specified group and action is defined.
		 */
		public void removeAbbreviationRuleGroup(string group, string action) {
			// Removes only the entry for this pair; other actions of the group stay.
			if (!isLegalAbbreviationRule(group)) {
				throw new System.Exception("Illegal group name " + group);
			} 
			if (!isLegalAbbreviationRuleAction(action)) {
				throw new System.Exception("Illegal action name " + action);
			} 

			XmlElement arg = findAbbreviationGroup(group, action);
			if (arg == null) {
			  throw new System.Exception("group " + group + " with action " + action + " not set");
			}

			arg.ParentNode.RemoveChild(arg);
		}

		/**
		 * Lists all groups for which there are abbreviationRules defined.
		 *
		 */
		public  string[] listAbbreviationRuleGroups() {
			// Distinct group names in order of first appearance, de-duplicated with
			// ArrayList.Contains.
			ArrayList groups = new ArrayList();
			XmlNodeList ruleXmlL = contentDoc_.SelectNodes("/documentModelObject/accountSpecifics/abbreviationSpecs/rules/abbreviationRuleGroup", contentNSM);
			foreach (XmlElement ruleXml in ruleXmlL) {
			  string group = ruleXml.SelectSingleNode("group").InnerText;
			  if (!groups.Contains(group)) {
				groups.Add(group);
			  }
			}
			string[] res = new string[groups.Count];
			for (int i = 0; i < res.Length; i++) {
			  res[i] = (string) groups[i];
			}
			return res;
		}

		/**
		 * Adds a new or updates an existing single abbreviation rule setting.  
		 *
		 *
		 * @param abbreviation the abbreviation - complete word or string bounded by puntuation or 'an' empty space, ex: q.i.d. 
		 *
		 * @param action a legal action string - "abbreviate", "expand" or "asSpoken".
		 * @param sectionCodeArray a list of CodedValues that specify sections for which the setting is valid. If null, then significance will be ignored. 
		 *
		 * @throws Exception if illegal values have been passed.
		 */
		public void addAbbreviationRuleSingle(string abbreviation, string action, CodedValue[] sectionCodeArray) {
			// Only the action is validated; the abbreviation text is stored as given and matched
			// later by exact string equality. As with groups, only the entry with the same
			// abbreviation and action is replaced, and inSections is written only for a non-null
			// array.
			if (!isLegalAbbreviationRuleAction(action)) {
				throw new System.Exception("Illegal action name " + action);
			} 

			XmlElement abbreviationSingleXml = findAbbreviationSingle(abbreviation, action);
			if (abbreviationSingleXml != null) { // if already exists then remove
				abbreviationSingleXml.ParentNode.RemoveChild(abbreviationSingleXml);
			}

			XmlElement accountSpecificsXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/accountSpecifics");
			if (accountSpecificsXml == null) {
			  accountSpecificsXml = contentDoc_.CreateElement("accountSpecifics");
			  contentDoc_.SelectSingleNode("/documentModelObject").AppendChild(accountSpecificsXml);
			}
			XmlElement abbreviationSpecs = (XmlElement) accountSpecificsXml.SelectSingleNode("abbreviationSpecs");
			if (abbreviationSpecs == null) {
			  abbreviationSpecs = contentDoc_.CreateElement("abbreviationSpecs");
			  accountSpecificsXml.AppendChild(abbreviationSpecs);
			}
			XmlElement rulesXml = (XmlElement) abbreviationSpecs.SelectSingleNode("rules");
			if (rulesXml == null) {
			  rulesXml = contentDoc_.CreateElement("rules");
			  abbreviationSpecs.AppendChild(rulesXml);
			}
			XmlElement arg = contentDoc_.CreateElement("abbreviationRuleSingle");
			rulesXml.AppendChild(arg);

			XmlElement groupXml = contentDoc_.CreateElement("item");
			groupXml.AppendChild(contentDoc_.CreateTextNode(abbreviation));

			arg.AppendChild(groupXml);

			XmlElement actionXml = contentDoc_.CreateElement("action");
			actionXml.AppendChild(contentDoc_.CreateTextNode(action));
			arg.AppendChild(actionXml);

			if (sectionCodeArray != null) {
			  XmlElement inSectionsXml = contentDoc_.CreateElement("inSections");
			  arg.AppendChild(inSectionsXml);
			  for (int i = 0; i < sectionCodeArray.Length; i++) {
				XmlElement inSectionXml = contentDoc_.CreateElement("string");
				inSectionXml.AppendChild(contentDoc_.CreateTextNode(sectionCodeArray[i].code));
				inSectionsXml.AppendChild(inSectionXml);
			  }
			}
		}

		/**
		 * List all actions for which there are abbreviationRules for a specified abbreviation defined. API user can use this to perfrom a full removal/reset of an abbrevation rule with all the actions defined.
		 *
		 * @param abbreviation the searchstring the abbreviation - complete word or string bounded by puntuation or 'an' empty space, ex: q.i.d. 
		 *
		 * @throws Exception if illegal values or unset abbreviation has been passed.
		 */
		public string[] getActionsForAbbreviationRuleSingle(string abbreviation) {
			// Matches item text exactly; an abbreviation with no entries throws.
			XmlElement[] rules = findAbbreviationSingles(abbreviation);
			if (rules.Length == 0) {
			  throw new System.Exception("abbreviation " + abbreviation + " not set");
			}
			string[] res = new string[rules.Length];
			for (int i = 0; i < rules.Length; i++) {
			  res[i] = rules[i].SelectSingleNode("action").InnerText;
			}
			return res;
		}

		/**
		 * List all sections for which there are abbreviationRules for a specified abbreviation/action combination.
		 *
		 * @param abbreviation the search string - abbreviation - complete word or string bounded by puntuation or 'an' empty space, ex: q.i.d. 
		 *
		 * @param action a legal action string - "abbreviate", "expand" or "asSpoken".
		 *
		 * @return list of section codes. If null, then no section specific rule has been specified => it is interpreted like a rule for all sections.
		 *
		 * @throws Exception if illegal values have been passed or no abbreviation rule for specified abbreviation and action is defined.
		 */
		public CodedValue[] getSectionsForAbbreviationRuleSingle(string abbreviation, string action) {
			// The action must be legal and the abbreviation and action pair must be stored, or
			// this throws; codes come back with the fixed codeSystem and code-as-displayName.
			if (!isLegalAbbreviationRuleAction(action)) {
				throw new System.Exception("Illegal action name " + action);
			} 

			XmlElement ruleXml = findAbbreviationSingle(abbreviation, action);
			if (ruleXml == null) {
			  throw new System.Exception("abbreviation " + abbreviation + " with action " + action + " not set");
			}
			XmlNodeList sectionXmlA = ruleXml.SelectNodes("inSections/string", contentNSM);
			if (sectionXmlA == null) {
			  return null;
			}
			CodedValue[] sectionCVArr = new CodedValue[sectionXmlA.Count];
			for (int i = 0; i < sectionCVArr.Length; i++) {
			  sectionCVArr[i] = new CodedValue();
			  sectionCVArr[i].code = sectionXmlA[i].InnerText;
			  sectionCVArr[i].displayName = sectionXmlA[i].InnerText;
			  sectionCVArr[i].codeSystem = "MM-LOINC";
			}
			return sectionCVArr;
		}

		/**
		 * Removed an abbreviation rule for a specified abbreviation and action combination.
		 *
		 * @param abbreviation the search string - abbreviation (complete word or string bounded by puntuation or 'an' empty space, ex: q.i.d.).
		 *
		 * @param action a legal action string - "abbreviate", "expand" or "asSpoken".
		 *
		 * @throws Exception if illegal values have been passed or no abbreviation rule for specified abbreviation and action is defined.
		 */
		public void removeAbbreviationRuleSingle(string abbreviation, string action) {
			// Removes only the entry for this abbreviation and action; other actions for the same
			// abbreviation stay.
			if (!isLegalAbbreviationRuleAction(action)) {
				throw new System.Exception("Illegal action name " + action);
			} 

			XmlElement arg = findAbbreviationSingle(abbreviation, action);
			if (arg == null) {
			  throw new System.Exception("abbreviation " + abbreviation + " with action " + action + " not set");
			}

			arg.ParentNode.RemoveChild(arg);
		}

		/**
		 * Returns all groups names for abbreviation rules.
		 *
		 */
		public static string[] getAbbreviationRuleGroupNames() {
		  // Slot 0 of the seven groups in table order, from general to slang.
		  string[] groupNames = new string[ABBREVIATION_GROUPS_INFO.Length];
		  for (int i = 0; i < ABBREVIATION_GROUPS_INFO.Length; i++) {
			groupNames[i] = ABBREVIATION_GROUPS_INFO[i][0];
		  }
		  return groupNames;
		}

		/**
		 * Lists all singles for which there are abbreviationRules defined.
		 *
		 */
		public  string[] listAbbreviationRuleSingle() {
			// Distinct abbreviation items in order of first appearance.
			ArrayList singles = new ArrayList();
			XmlNodeList ruleXmlL = contentDoc_.SelectNodes("/documentModelObject/accountSpecifics/abbreviationSpecs/rules/abbreviationRuleSingle", contentNSM);
			foreach (XmlElement ruleXml in ruleXmlL) {
			  string single = ruleXml.SelectSingleNode("item").InnerText;
			  if (!singles.Contains(single)) {
				singles.Add(single);
			  }
			}

			string[] res = new string[singles.Count];
			for (int i = 0; i < res.Length; i++) {
			  res[i] = (string) singles[i];
			}
			return res;
		}

		/**
		 * Returns all display names for abbreviation rules.
		 *
		 */
		public static string[] getAbbreviationRuleGroupDisplayNames() {
		  // Slot 1 of each group, index-aligned with getAbbreviationRuleGroupNames.
		  string[] groupNames = new string[ABBREVIATION_GROUPS_INFO.Length];
		  for (int i = 0; i < ABBREVIATION_GROUPS_INFO.Length; i++) {
			groupNames[i] = ABBREVIATION_GROUPS_INFO[i][1];
		  }
		  return groupNames;
		}

		/**
		 * Returns all descriptive text for the abbreviation rules.
		 *
		 */
		public static string[] getAbbreviationRuleGroupDescriptions() {
		  // Slot 2 of each group, index-aligned with getAbbreviationRuleGroupNames.
		  string[] groupNames = new string[ABBREVIATION_GROUPS_INFO.Length];
		  for (int i = 0; i < ABBREVIATION_GROUPS_INFO.Length; i++) {
			groupNames[i] = ABBREVIATION_GROUPS_INFO[i][2];
		  }
		  return groupNames;
		}

		/**
		 * Returns all example text for the abbreviation rules.
		 *
		 */
		public static string[] getAbbreviationRuleGroupExamples() {
		  // Slot 3 of each group, index-aligned with getAbbreviationRuleGroupNames.
		  string[] groupNames = new string[ABBREVIATION_GROUPS_INFO.Length];
		  for (int i = 0; i < ABBREVIATION_GROUPS_INFO.Length; i++) {
			groupNames[i] = ABBREVIATION_GROUPS_INFO[i][3];
		  }
		  return groupNames;
		}

		 
		/// <summary>
		/// Rejects a worktype whose code or codeSystem is null or blank. The model starts from
		/// emptyDocModel_, and the DOM must be loaded before addWorktypeElement runs, since that
		/// method queries contentDoc_.
		/// </summary>
		protected DocumentModelTools(CodedValue worktype, string description) {
			if (worktype.code == null || worktype.code.Trim().Length == 0) {
			  throw new System.ArgumentException("code of worktype is not set correct");
			}
			if (worktype.codeSystem == null || worktype.codeSystem.Trim().Length == 0) {
			  throw new System.ArgumentException("codeSystem of worktype is not set correct");
			}

			this.documentModel_ = new DocumentModel();
			documentModel_.description = description;
			documentModel_.worktype = worktype;
			documentModel_.authorSpeciality = null;
			documentModel_.content = emptyDocModel_;
			updateDomFromContent();
			addWorktypeElement(worktype.code, worktype.codeSystem);
		}

		/// <summary>
		/// Checks run from the model down to the worktype's code and codeSystem, each with its own
		/// ArgumentException message. updateDomFromContent throws for blank content and lets
		/// XmlException escape for malformed XML; the root check then rejects any other root
		/// element.
		/// </summary>
		protected DocumentModelTools(DocumentModel documentModel) {
			if (documentModel == null) {
			  throw new System.ArgumentNullException("documentModel is null");
			}
			if (documentModel.worktype == null) {
			  throw new System.ArgumentException("worktype of the documentModel is not set");
			}
			if (documentModel.worktype.code == null || documentModel.worktype.code.Trim().Length == 0) {
			  throw new System.ArgumentException("code of worktype of the documentModel is not set correct");
			}
			if (documentModel.worktype.codeSystem == null || documentModel.worktype.codeSystem.Trim().Length == 0) {
			  throw new System.ArgumentException("codeSystem of worktype of the documentModel is not set correct");
			}
			this.documentModel_ = documentModel;
			updateDomFromContent();
			if (contentDoc_ == null || contentDoc_.SelectSingleNode("/documentModelObject", contentNSM) == null) {
			 throw new System.ArgumentException("Document model content is invalid: does not start with /documentModelObject node");
			}
			// reset mm:state and mm:status attributes to normal, Template (just in case)
			XmlElement structuredBodyXml = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/hl7:" + getStructuredBodyName(), contentNSM);
			// Any existing template body has its content elements re-marked as normal template
			// content, whatever state or status they carried in the stored content.
			if (structuredBodyXml != null) {
			  setTemplateTag(structuredBodyXml);
			}
			
			// Adds a worktype element only when the content lacks one; an existing one is kept
			// exactly as stored.
			addWorktypeElement(documentModel.worktype.code, documentModel.worktype.codeSystem);
		}

		/// <summary>
		/// contentDoc_ is nulled first, so after a failed load the instance has no DOM.
		/// PreserveWhitespace keeps whitespace nodes so the content round-trips without
		/// reformatting. addNamespaceMM runs before the namespace manager is built and adds an
		/// xmlns:mm attribute to the root when missing; that attribute then becomes part of the
		/// content on the next save.
		/// </summary>
		private void updateDomFromContent() {
		  this.contentDoc_ = null;
		  if (this.documentModel_.content == null || this.documentModel_.content.Trim().Length == 0) {
			throw new System.Exception("DocumentModel has no content");
		  }
		
		  this.contentDoc_ = new XmlDocument();
		  this.contentDoc_.XmlResolver = null;
		  this.contentDoc_.PreserveWhitespace = true;
		  this.contentDoc_.LoadXml(this.documentModel_.content);
		  addNamespaceMM();
		  this.contentNSM = new XmlNamespaceManager(contentDoc_.NameTable);
		  this.contentNSM.AddNamespace("hl7", HL7_NAMESPACE);
		  this.contentNSM.AddNamespace("mm", MM_NAMESPACE);
		}

		  /**
		   * Finds the definition of an allowable sections for a code/codeSystem pair
		   */
		private XmlElement findAllowableSectionForCodedValue(CodedValue sectionCode) {
		  // Requires exactly one code element whose code and codeSystem attributes both equal the
		  // given pair; none or several give null. Returns the code's grandparent, the
		  // hl7:component, which is why callers reach the title through hl7:section/hl7:title.
		  string xpath = "/documentModelObject/allowableSections/hl7:component/hl7:section/hl7:code[@code='" 
			+ sectionCode.code + "' and @codeSystem='" 
			+ sectionCode.codeSystem + "']";
		  XmlNodeList sectionCodeNodes = contentDoc_.SelectNodes(xpath, contentNSM);
		  if (sectionCodeNodes == null || sectionCodeNodes.Count != 1) {
			return null;
		  }
		  
		  return (XmlElement) sectionCodeNodes[0].ParentNode.ParentNode;
		}

		/// <summary>
		/// The search is scoped to the parent component found above; returns the subsection's
		/// component, with the same exactly-one rule and null otherwise.
		/// </summary>
		private XmlElement findAllowableSubSectionForCodedValue(CodedValue sectionCode, CodedValue subSectionCode) {
		  XmlElement sectionXml = this.findAllowableSectionForCodedValue(sectionCode);
		  if (sectionXml == null) {
			return null;
		  }
		  string xpath = "hl7:section/hl7:component/hl7:section/hl7:code[@code='" 
			+ subSectionCode.code + "' and @codeSystem='" 
			+ subSectionCode.codeSystem + "']";

		  XmlNodeList subSectionCodeNodes = sectionXml.SelectNodes(xpath, contentNSM);

		  if (subSectionCodeNodes == null || subSectionCodeNodes.Count != 1) {
			return null;
		  }
		  
		  return (XmlElement) subSectionCodeNodes[0].ParentNode.ParentNode;
		}

		/**
		 * Finds the section element stored in the DocumentModel or null
		 */
		private  XmlElement findTemplateSectionForCode(CodedValue cv) {
			// Unlike the allowable finders, this throws for zero or several matches instead of
			// returning null, and returns the hl7:section itself, the code's parent, so callers
			// read hl7:title directly.
			XmlNodeList componentNodes = contentDoc_.SelectNodes("/documentModelObject/template/hl7:" + getStructuredBodyName() + "/hl7:component/hl7:section/hl7:code[@code='" 
															 + cv.code + "' and @codeSystem='" 
															 + cv.codeSystem + "']", contentNSM);   
		  if (componentNodes == null || componentNodes.Count == 0) {
			throw new System.Exception("code not found");
		  }
		  if (componentNodes.Count > 1) {
			throw new System.Exception("code is used multiple times");
		  }
		  return (XmlElement) componentNodes[0].ParentNode;
		}

		/**
		 * Finds the section element stored in DocumentModel - returns a list of sections with the same codes.
		 */
		private  XmlElement[] findAllTemplateSectionsForCode(CodedValue cv) {
			// All matching sections in document order; throws only when none match.
			XmlNodeList componentNodes = contentDoc_.SelectNodes("/documentModelObject/template/hl7:" + getStructuredBodyName() + "/hl7:component/hl7:section/hl7:code[@code='" 
															 + cv.code + "' and @codeSystem='" 
															 + cv.codeSystem + "']", contentNSM);   
		  if (componentNodes == null || componentNodes.Count == 0) {
			throw new System.Exception("code not found");
		  } 
		  XmlElement[] sections = new XmlElement[componentNodes.Count];
		  for (int i = 0; i < sections.Length; i++) {
			sections[i] = (XmlElement) componentNodes[i].ParentNode;
		  }
		  return sections;
		}

		/**
		 * Finds the subsection element stored in the DocumentModel or null
		 */
		private  XmlElement findTemplateSubSectionForCode(CodedValue cv, CodedValue subCV) {

		  // The parent must match exactly once, then the subsection exactly once among that
		  // parent's direct subsections; each failure throws.
		  XmlElement section = findTemplateSectionForCode(cv);
		  XmlNodeList componentNodes = section.SelectNodes("hl7:component/hl7:section/hl7:code[@code='" 
															 + subCV.code + "' and @codeSystem='" 
															 + subCV.codeSystem + "']", contentNSM);
		  if (componentNodes == null || componentNodes.Count == 0) {
			throw new System.Exception("code not found");
		  }
		  if (componentNodes.Count > 1) {
			throw new System.Exception("code is used multiple times");
		  }
		  return (XmlElement) componentNodes[0].ParentNode;
		}
  
		/// <summary>
		/// Filled once from getAccountRuleNames; later calls only scan the ArrayList with Contains.
		/// </summary>
		private static bool isLegalAccountRuleName(string ruleName) {
		  if (legalRuleNames == null) {
			legalRuleNames = new ArrayList();
			string[] lr = getAccountRuleNames();
			foreach (string r in lr) {
			  legalRuleNames.Add(r);
			}
		  }
		  return legalRuleNames.Contains(ruleName);
		}

		/// <summary>
		/// Filled once from MERGE_OPERATIONS; null or unknown strings return false.
		/// </summary>
		private static bool isLegalMergeOperation(string operation) {
		  if (mergeOperations == null) {
			mergeOperations = new ArrayList();
			foreach (string op in MERGE_OPERATIONS) {
			  mergeOperations.Add(op);
			}
		  }
		  return mergeOperations.Contains(operation);
		}

		
		/// <summary>
		/// Built once for all rules: each name maps to an ArrayList of its legal values from
		/// getAccountRuleValues. The lookup expects ruleName to be legal, as setAccountSpecificRule
		/// checks that first; an unknown name would leave legalValues null. Hashtable.Add would
		/// throw if two table entries shared a name.
		/// </summary>
		private bool isLegalAccountRuleNameValue(string ruleName, string ruleValue) {
		  if (legalRuleValueMap == null) {
			legalRuleValueMap = new Hashtable();
			string[] lr = getAccountRuleNames();
			ArrayList alr;
			foreach (string r in lr) {
			  alr = new ArrayList();
			  legalRuleValueMap.Add(r, alr);
			  string[] values = getAccountRuleValues(r);
			  foreach(string value in values) {
				alr.Add(value); 
			  }
			}
		  }
		  ArrayList legalValues = (ArrayList) legalRuleValueMap[ruleName];
		  return legalValues.Contains(ruleValue);
		}

		/// <summary>
		/// Exact, case-sensitive comparison of each key's text; returns the key element, whose
		/// parent is the miscSpec.
		/// </summary>
		private XmlElement findMiscSpecKey(string keyName) {
		  XmlNodeList keyXmlA = contentDoc_.SelectNodes("/documentModelObject/accountSpecifics/miscSpecs/specs/miscSpec/key", contentNSM);
		  if (keyXmlA == null) {
			return null;
		  }
		  string[] keyArr = new string[keyXmlA.Count];
		  for (int i = 0; i < keyArr.Length; i++) {
			if (keyXmlA[i].InnerText == keyName) {
			  return (XmlElement) keyXmlA[i];
			}
		  }
		  return null;
		}

		/// <summary>
		/// First entry whose group and action texts both equal the arguments; each entry must have
		/// group and action children.
		/// </summary>
		private XmlElement findAbbreviationGroup(string group, string action) {
			XmlNodeList ruleXmlL = contentDoc_.SelectNodes("/documentModelObject/accountSpecifics/abbreviationSpecs/rules/abbreviationRuleGroup", contentNSM);
			foreach (XmlElement ruleXml in ruleXmlL) {
			  string actualGroup = ruleXml.SelectSingleNode("group").InnerText;
			  string actualAction = ruleXml.SelectSingleNode("action").InnerText;
			  if (group == actualGroup && action == actualAction) {
				return ruleXml;
			  }
			}
			return null;
		}

		/// <summary>
		/// Every entry of the group in document order; an empty array when none exist.
		/// </summary>
		private XmlElement[] findAbbreviationGroups(string group) {
			ArrayList rules = new ArrayList();
			XmlNodeList ruleXmlL = contentDoc_.SelectNodes("/documentModelObject/accountSpecifics/abbreviationSpecs/rules/abbreviationRuleGroup", contentNSM);
			foreach (XmlElement ruleXml in ruleXmlL) {
			  string actualGroup = ruleXml.SelectSingleNode("group").InnerText;
			  if (group == actualGroup) {
				rules.Add(ruleXml);
			  }
			}
			XmlElement[] res = new XmlElement[rules.Count];
			for (int i = 0; i < res.Length; i++) {
			  res[i] = (XmlElement) rules[i];
			}
			return res;
		}

		/// <summary>
		/// First entry whose item and action texts both equal the arguments.
		/// </summary>
		private XmlElement findAbbreviationSingle(string item, string action) {
			XmlNodeList ruleXmlL = contentDoc_.SelectNodes("/documentModelObject/accountSpecifics/abbreviationSpecs/rules/abbreviationRuleSingle", contentNSM);
			foreach (XmlElement ruleXml in ruleXmlL) {
			  string actualItem = ruleXml.SelectSingleNode("item").InnerText;
			  string actualAction = ruleXml.SelectSingleNode("action").InnerText;
			  if (item == actualItem && action == actualAction) {
				return ruleXml;
			  }
			}
			return null;
		}

		/// <summary>
		/// Every entry with this item text in document order.
		/// </summary>
		private XmlElement[] findAbbreviationSingles(string item) {
			ArrayList rules = new ArrayList();
			XmlNodeList ruleXmlL = contentDoc_.SelectNodes("/documentModelObject/accountSpecifics/abbreviationSpecs/rules/abbreviationRuleSingle", contentNSM);
			foreach (XmlElement ruleXml in ruleXmlL) {
			  string actualItem = ruleXml.SelectSingleNode("item").InnerText;
			  if (item == actualItem) {
				rules.Add(ruleXml);
			  }
			}
			XmlElement[] res = new XmlElement[rules.Count];
			for (int i = 0; i < res.Length; i++) {
			  res[i] = (XmlElement) rules[i];
			}
			return res;
		}

		/// <summary>
		/// Filled once from getAbbreviationRuleGroupNames, then checked with Contains.
		/// </summary>
		private bool isLegalAbbreviationRule(string group) {
		  if (legalAbbreviationRuleNames == null) {
			legalAbbreviationRuleNames = new ArrayList();
			string[] lr = getAbbreviationRuleGroupNames();
			foreach (string r in lr) {
			  legalAbbreviationRuleNames.Add(r);
			}
		  }
		  return legalAbbreviationRuleNames.Contains(group);
		}

		/// <summary>
		/// Linear check against the three action strings using string equality; null is rejected.
		/// </summary>
		private bool isLegalAbbreviationRuleAction(string action) {
		  for (int i = 0; i < ABBREVIATION_ACTIONS.Length; i++) {
			if (action == ABBREVIATION_ACTIONS[i]) {
			  return true;
			}
		  }
		  return false;
		}

		/// <summary>
		/// Copies each account rule this model sets; the target validates every value again, so a
		/// stored value outside the table makes the merge throw. Rules this model leaves unset keep
		/// the parent's value.
		/// </summary>
		private void addSelfAsChildAccountSpec(DocumentModelTools mergedDmt) {
			// copy settings for account rules

			string[] ruleNames = getAccountRuleNames();
			string ruleValue;
			foreach (string ruleName in ruleNames) {
			  ruleValue = getAccountSpecificRule(ruleName);
			  if (ruleValue != null) {
				mergedDmt.setAccountSpecificRule(ruleName, ruleValue);
			  }
			}
		}

		/// <summary>
		/// Each allowable section is re-added with its title; if the parent already has it,
		/// addAllowableSection empties that entry, dropping the parent's subsections for it, and
		/// then only this model's subsections are added back. Parent sections this model lacks
		/// remain.
		/// </summary>
		private void addSelfAsChildAllowableSections(DocumentModelTools mergedDmt) {
			// copy settings for allowable sections
			CodedValue[] allowableSections = getAllowableSections();
			string[] allowableSectionTitles = getAllowableSectionTitles(allowableSections);
			for (int i = 0; i < allowableSections.Length; i++) {
			  mergedDmt.addAllowableSection(allowableSections[i], allowableSectionTitles[i]);
			  CodedValue[] subSections = this.getAllowableSubSections(allowableSections[i]);
			  string[] subSectionTitles = this.getAllowableSubSectionTitles(allowableSections[i], subSections);
			  for (int j = 0; j < subSections.Length; j++) {
				mergedDmt.addAllowableSubSection(allowableSections[i], subSections[j], subSectionTitles[j]);
			  }
			} 
		}

		/// <summary>
		/// Singles: each abbreviation and action of this model replaces the same pair in the
		/// target, while other actions the target holds for that abbreviation stay.
		/// </summary>
		private void addSelfAsChildAbbreviations(DocumentModelTools mergedDmt) {
			// copy settings for abbreviations
			string[] selfSingles = this.listAbbreviationRuleSingle();
			foreach (string selfSingle in selfSingles) {
			  string[] actions = this.getActionsForAbbreviationRuleSingle(selfSingle);
			  foreach (string action in actions) {
				CodedValue[] sections = this.getSectionsForAbbreviationRuleSingle(selfSingle, action);
				mergedDmt.addAbbreviationRuleSingle(selfSingle, action, sections);
			  }
			}
			
			// Groups are handled more strictly: for a group present in both, every action the
			// target has for it is removed first, so afterwards the group carries exactly this
			// model's actions and section lists.
			ArrayList childAbbrs = new ArrayList(mergedDmt.listAbbreviationRuleGroups()); // converting to ArrayList to make checking more efficient
			string[] selfGroups = listAbbreviationRuleGroups();
			foreach (string group in selfGroups) {
			  if (childAbbrs.Contains(group)) {
				string[] actionsToRemove = mergedDmt.getActionsForAbbreviationRuleGroup(group);
				foreach (string actionToRemove in actionsToRemove) {
				  mergedDmt.removeAbbreviationRuleGroup(group, actionToRemove);
				}
			  }
			  string[] actions = getActionsForAbbreviationRuleGroup(group);
			  foreach (string action in actions) {
				 mergedDmt.addAbbreviationRuleGroup(group, action, getSectionsForAbbreviationRuleGroup(group, action));
			  }
			}
		}


		/// <summary>
		/// Each key overwrites the same key in the target; target keys absent here stay.
		/// </summary>
		private void addSelfAsChildMiscSpec(DocumentModelTools mergedDmt) {
			// copy settings for Miscellaneous Specifications
			string[] allMiscSpecKeys = listMiscSpecKeys();
			foreach (string allMiscSpecKey in allMiscSpecKeys) {
			  mergedDmt.addMiscSpec(allMiscSpecKey, getMiscSpec(allMiscSpecKey));
			}
		}

		/// <summary>
		/// Runs only when this model has a template element. Only the body element is passed on,
		/// serialized with a temporary xmlns:mm declaration so its mm attributes resolve when
		/// setTemplateBody parses it; sectionOrder, optional, operations and the mergeAlways and
		/// mergeEmpty flags are not copied and stay as in the parent. A template without a body
		/// yields an empty string, and setTemplateBody then removes the parent's body.
		/// </summary>
		private void addSelfAsChildTemplate(DocumentModelTools mergedDmt) {
			// copy settings for template body
			string bodyXml = getTemplateBody();
			if (bodyXml.Trim().Length > 0) {
				// Only the body element of the template is passed on, not the template element.
				XmlElement bodyElem = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/template/hl7:" + getStructuredBodyName(), contentNSM);
				bodyXml = "";
				if (bodyElem != null) {
					bool addedMM = !bodyElem.HasAttribute("xmlns:mm");
					if (addedMM) bodyElem.SetAttribute("xmlns:mm", MM_NAMESPACE);
					bodyXml = bodyElem.OuterXml;
					if (addedMM) bodyElem.RemoveAttribute("xmlns:mm");
				}
				mergedDmt.setTemplateBody(bodyXml);
			} 
		}

		/// <summary>
		/// GetAttribute returns an empty string when the attribute is absent, so an existing
		/// declaration with any value is left alone.
		/// </summary>
		private void addNamespaceMM() {
			
			string v = this.contentDoc_.DocumentElement.GetAttribute("xmlns:mm");
			if (v.Length == 0) {
				this.contentDoc_.DocumentElement.SetAttribute("xmlns:mm", MM_NAMESPACE);
			}
		}

		/// <summary>
		/// Recurses over element children; an element matches by qualified Name, so only unprefixed
		/// content elements are tagged. mm:state becomes normal and mm:status template, overwriting
		/// previous values.
		/// </summary>
		private void setTemplateTag(XmlNode node) {
		  if (node == null) return;
		  foreach (XmlNode c in node.ChildNodes) {
			if (c is XmlElement) {
			  XmlElement e = (XmlElement)c;
			  if (e.Name == "content") {
				  e.SetAttribute("state", MM_NAMESPACE, "normal");
				e.SetAttribute("status", MM_NAMESPACE, "template");
			  }
			  setTemplateTag(c);
			}
		  }
		}

		/// <summary>
		/// Removes mm:state from every unprefixed content element below node, leaving mm:status in
		/// place.
		/// </summary>
		private void removeNormalTag(XmlNode node) {
		  if (node == null) return;
		  foreach (XmlNode c in node.ChildNodes) {
			if (c is XmlElement) {
			  XmlElement e = (XmlElement)c;
			  if (e.Name == "content") {
				if (e.HasAttribute("state", MM_NAMESPACE)) {	
				  e.RemoveAttribute("state", MM_NAMESPACE);
			
				}
			  }
			  removeNormalTag(c);
			}
		  }
		}

		/// <summary>
		/// Removes styleCode only when it equals hidden exactly; a value combining hidden with
		/// other tokens is left alone.
		/// </summary>
		private void removeHiddenTag(XmlNode node) {
		if (node == null) return;
		foreach (XmlNode c in node.ChildNodes) {
			if (c is XmlElement) {
				XmlElement e = (XmlElement)c;
				if (e.Name == "content") {
					if ((e.HasAttribute("styleCode")) && (e.Attributes["styleCode"].Value == "hidden")) {	
						e.RemoveAttribute("styleCode");
					}
				}
				removeHiddenTag(c);
			}
		}
	}

	  /// <summary>
	  /// Only major 2 with minor 2 maps to StructuredBody; any other pair, such as 2.0, maps to
	  /// structuredBody. Both version elements must exist.
	  /// </summary>
	  private string getStructuredBodyName() {
		if (getMinorVersion() == 2 && getMajorVersion() == 2) {
		  return "StructuredBody";
		} else {
		  return "structuredBody";
		}
	  }

	/// <summary>
	/// Convert.ToInt16 throws for non-numeric text, and a missing minor element throws when its
	/// text is read.
	/// </summary>
	private int getMinorVersion() {
		XmlElement minor = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/minor", contentNSM);
		return System.Convert.ToInt16(minor.InnerText);
	}

	  /// <summary>
	  /// Writes the number as text; the element must already exist, as emptyDocModel_ provides for
	  /// new models.
	  /// </summary>
	  private void setMinorVersion(int v) {

		XmlElement minor = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/minor", contentNSM);
		minor.InnerText = System.Convert.ToString(v);
	  }

	  /// <summary>
	  /// Reads the major element with the same parsing and failure cases as getMinorVersion.
	  /// </summary>
	  private int getMajorVersion() {
		XmlElement minor = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/major", contentNSM);
		return System.Convert.ToInt16(minor.InnerText);
	  }

	   /// <summary>
	   /// Writes the major number as text into the existing element.
	   /// </summary>
	   private void setMajorVersion(int v) {

		XmlElement minor = (XmlElement) contentDoc_.SelectSingleNode("/documentModelObject/major", contentNSM);
		minor.InnerText = System.Convert.ToString(v);
	  }

		/// <summary>
		/// A path without a leading slash, evaluated on the document node, selects the root
		/// element; its OuterXml excludes the XML declaration, so saved content has none, and it
		/// carries the xmlns:mm attribute added on load.
		/// </summary>
		private void updateContentFromDom() {
			this.documentModel_.content = contentDoc_.SelectSingleNode("documentModelObject").OuterXml;
		}

	}

}
