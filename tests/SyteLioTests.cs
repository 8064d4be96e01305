/*
 * Runs the library end to end as xUnit facts. Each fact builds fresh inputs from the helpers below
 * or the fixture file, passes them through one tools class, then parses or wraps the output and
 * asserts on it. The document facts follow one path: a job becomes a blank CDA string, the string
 * is parsed into an XmlDocument, and a typed wrapper reads it back. Conversions run between the
 * edit form, CDA R2 and R2 ballot 2 in both directions. The facts share only the read-only fixture
 * path. The culture fact sets the thread culture and restores it in a finally block.
 */
using System;
using System.IO;
using System.Xml;
using SyteLio;
using SyteLio.COMInterop;
using SyteLio.tools;
using Xunit;

namespace Tests
{
    /// <summary>001's document, model, property, vocabulary and crypto tools and its COM wrappers.</summary>
    public class SyteLioTests
    {
        /// <summary>
        /// The path is resolved against the test assembly's base directory, so the fixture is found
        /// whatever the current working directory is.
        /// </summary>
        private static readonly string CdsEdit = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "001", "CdsEdit.xml");
        /// <summary>
        /// Every coded value built here shares one code system, and its display name is the code
        /// plus " name". For example, "10210-3" gets "10210-3 name", which the section display-name
        /// assertion expects.
        /// </summary>
        private static CodedValue Code(string code) { return CodedValueTools.Construct(code, code + " name", "2.16.840.1.113883.6.1"); }

        /// <summary>
        /// LoadXml throws on malformed input, so a bad generated string fails the test here, before
        /// any assertion runs.
        /// </summary>
        private static XmlDocument Load(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// Builds a new job on each call because the facts mutate it. Generation fills
        /// dictationTime, and one fact sets patientId.
        /// </summary>
        private static Job NewJob()
        {
            EntityNamePart family = new EntityNamePart { partType = EntityNameTools.FAM, text = "Lee" };
            Job job = new Job { author = ObjectIdTools.construct("1.2.3", "dr7") };
            job.jobInfo = new JobInfo { patientGender = "F", worktype = Code("11488-4"), patientName = new EntityName { entityNamePart = new[] { family } } };
            // Order matters here: the time property comes first, and the blank-document fact reads
            // it back as CustomProperties[0].
            job.jobInfo.clientInfo = new[] { PropertyTools.createProperty("visit", TimeTools.createTime("20240102")), PropertyTools.createProperty("ward", "B2") };
            return job;
        }

        [Fact]
        public void BlankDocumentCarriesTheJob()
        {
            Job job = NewJob();
            // generateBlankDocument returns an XML string. It is parsed, then wrapped so its
            // fields can be read as typed values.
            HL7CdaV2 cda = new HL7CdaV2(Load(new CdaTools(CdaTools.Version.V2).generateBlankDocument(job)));
            // NewJob never sets dictationTime, so this passes only if generation writes it into
            // the job it was given. The next line checks that the value equals the document's
            // effective time.
            Assert.NotNull(job.dictationTime);
            Assert.Equal(job.dictationTime.time, cda.EffectiveTime.time);
            Assert.Equal("dr7", cda.Author.objectId.extension);
            Assert.Equal("Lee", cda.Patient.name.entityNamePart[0].text);
            // The job supplies only "F" as the gender, so this code system comes from the
            // generator.
            Assert.Equal("2.16.840.1.113883.5.1", cda.Patient.administrativeGenderCode.codeSystem);
            Assert.Equal("11488-4", cda.Worktype.code);
            Assert.Equal(1, cda.VersionNumber);
            Assert.Equal("20240102", ((Time)cda.CustomProperties[0].value).time);

            HL7CdaV2B2 ballot2 = new HL7CdaV2B2(Load(new CdaTools(CdaTools.Version.V2B2).generateBlankDocument(NewJob())));
            // The ballot 2 wrapper reports minor version 2 for a document generated with the V2B2
            // tools.
            Assert.Equal(2, ballot2.VersionMinor);
            Assert.Equal("Lee", ballot2.Patient.name.entityNamePart[0].text);
        }

        [Fact]
        public void CdsEditConvertsToCleanCda()
        {
            CdaTools tools = new CdaTools(CdaTools.Version.V2);
            // The CDA elements sit in a default namespace, so an XPath 1.0 name without a prefix
            // would match nothing. The prefixes registered here are needed by every query below.
            XmlNamespaceManager ns = new XmlNamespaceManager(new NameTable());
            ns.AddNamespace("hl7", "urn:hl7-org:v3");
            ns.AddNamespace("mm", "http://welrevan.com/cdaExtensions");

            XmlDocument cda = tools.convertCdsEditToCda(File.ReadAllText(CdsEdit));
            // Assert.Single works on the XmlNodeList as an enumerable and passes only for exactly
            // one matching component.
            Assert.Single(cda.SelectNodes("//hl7:structuredBody/hl7:component", ns));
            Assert.NotNull(cda.SelectSingleNode("//hl7:patientRole/hl7:patient", ns));
            Assert.NotNull(cda.SelectSingleNode("//mm:media", ns));
            // The default conversion keeps the extension namespace and stamps the root with minor
            // "0".
            Assert.Equal("0", cda.DocumentElement.GetAttribute("minor", "http://welrevan.com/cdaExtensions"));

            // With the extra argument set to true, the Notes section's text reads "aside".
            cda = tools.convertCdsEditToCda(File.ReadAllText(CdsEdit), true);
            Assert.Equal("aside", cda.SelectSingleNode("//hl7:section[hl7:title='Notes']/hl7:text", ns).InnerText);

            // The using block closes the fixture stream once the strict conversion has read it.
            using (Stream edit = File.OpenRead(CdsEdit)) {
                cda = tools.convertCdsEditToCdaStrict(edit);
            }
            // The union matches any element or attribute in the extension namespace, so null means
            // the strict output has none of either.
            Assert.Null(cda.SelectSingleNode("//mm:*|//@mm:*", ns));
            // The V2B2 tools refuse strict conversion with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new CdaTools(CdaTools.Version.V2B2).convertCdsEditToCdaStrict(File.OpenRead(CdsEdit)));

            // R2 back to R2 ballot 2.
            XmlDocument r2b2 = new CdaTools(CdaTools.Version.V2B2).convertCdaToCda(CdaTools.stringToStream(cda.OuterXml));
            // Ballot 2 structure differs from R2: the body sits under bodyChoice/StructuredBody,
            // and the patient element is patientPatient.
            Assert.NotNull(r2b2.SelectSingleNode("//hl7:bodyChoice/hl7:StructuredBody/hl7:component", ns));
            Assert.NotNull(r2b2.SelectSingleNode("//hl7:patientRole/hl7:patientPatient", ns));
        }

        [Fact]
        public void CdaConversionKeepsThePatientId()
        {
            Job job = NewJob();
            job.jobInfo.patientId = ObjectIdTools.construct("1.2.9", "mrn-5");
            string r2 = new CdaTools(CdaTools.Version.V2).generateBlankDocument(job);
            // stringToStream turns the R2 string into the stream that convertCdaToCda reads. This
            // converts R2 to ballot 2, and the next step converts it back.
            XmlDocument r2b2 = new CdaTools(CdaTools.Version.V2B2).convertCdaToCda(CdaTools.stringToStream(r2));
            Assert.Equal("mrn-5", new HL7CdaV2B2(r2b2).Patient.id.extension);
            XmlDocument back = new CdaTools(CdaTools.Version.V2).convertCdaToCda(CdaTools.stringToStream(r2b2.OuterXml));
            Assert.Equal("mrn-5", new HL7CdaV2(back).Patient.id.extension);
            Assert.Equal("Lee", new HL7CdaV2(back).Patient.name.entityNamePart[0].text);
        }

        [Fact]
        public void ClinicalDocumentReadsBackThroughHL7Cda()
        {
            ClinicalDocumentTools tools = new ClinicalDocumentTools();
            // The worktype asserted later comes from the job copied in here, not from a separate
            // setter.
            tools.initializeFrom(NewJob());
            tools.Title = "Consultation";
            tools.MediaId = ObjectIdTools.construct("1.2.3", "m1");
            // The three arrays run in parallel: index i gives section i's code, title and text.
            tools.setSectionContent(new[] { Code("10164-2"), Code("10210-3") }, new[] { "History", "Exam" }, new[] { "Chest pain.", "Normal." });
            // Only the section with this code changes, and its new text appears in the serialized
            // wrapper.
            tools.ReplaceSectionContent(Code("10210-3"), "Abnormal.");
            CdsDocument document = tools.getCdsDocument(2, 0);

            HL7CdaV2 cda = new HL7CdaV2(Load(document.content));
            Assert.Equal("Consultation", cda.Title);
            Assert.Equal("m1", cda.MediaId.extension);
            Assert.Equal("11488-4", cda.Worktype.code);
            Assert.Contains("Abnormal.", cda.AsXmlString());

            // A section taken over from another 2.0 document.
            ClinicalDocumentTools other = new ClinicalDocumentTools();
            other.setSectionContent(new[] { Code("10164-2") }, new[] { "History" }, new[] { "No pain." });
            // This overload takes the matching section from the other document. The next
            // getCdsDocument call then shows that document's text.
            tools.ReplaceSectionContent(Code("10164-2"), other.getCdsDocument(2, 0));
            Assert.Contains("No pain.", tools.getCdsDocument(2, 0).content);
            // New text for the same section replaces the pending swap.
            tools.ReplaceSectionContent(Code("10164-2"), "Pain again.");
            string again = tools.getCdsDocument(2, 0).content;
            Assert.Contains("Pain again.", again);
            Assert.DoesNotContain("No pain.", again);
            // The content was captured before the later replacements, and its section code keeps
            // the display name from the Code helper.
            Assert.Equal("10210-3 name", Load(document.content).SelectSingleNode("//*[local-name()='section']/*[local-name()='code'][@code='10210-3']/@displayName").Value);
            // An id with only a root yields a null extension rather than an exception.
            Assert.Null(new HL7CdaV2(Load("<ClinicalDocument xmlns='urn:hl7-org:v3'><id root='1.2.3'/></ClinicalDocument>")).DocumentId.extension);
            // Assert.Throws matches the exact type, so the call must throw Exception itself, not a
            // subclass, for an unknown section code.
            Assert.Throws<Exception>(() => tools.ReplaceSectionContent(Code("0000-0"), "x"));

            // A title, code or name set again replaces the earlier one, in both CDA forms.
            HL7CdaV2B2 b2 = new HL7CdaV2B2();
            EntityNamePart given = new EntityNamePart { partType = EntityNameTools.GIV, text = "Ann", qualifier = new[] { "BR", "CL" } };
            Patient patient = new Patient { name = new EntityName { entityNamePart = new[] { given } } };
            // Each second assignment replaces the first on both wrappers, so both titles read "B".
            cda.Title = "A"; cda.Title = "B"; b2.Title = "A"; b2.Title = "B";
            cda.Worktype = Code("11488-4"); b2.Worktype = Code("11488-4");
            // The chained assignment gives both wrappers the same value. Its null code system and
            // display name replace the earlier ones instead of being merged with them.
            cda.Worktype = b2.Worktype = CodedValueTools.Construct("34117-2", null, null);
            cda.Patient = b2.Patient = patient;
            foreach (CodedValue worktype in new[] { cda.Worktype, b2.Worktype }) {
                Assert.Null(worktype.codeSystem);
                Assert.Null(worktype.displayName);
            }
            Assert.Equal(new[] { "B", "B" }, new[] { cda.Title, b2.Title });
            // The qualifiers survive in order through both wrappers.
            Assert.Equal(new[] { "BR", "CL" }, cda.Patient.name.entityNamePart[0].qualifier);
            Assert.Equal(new[] { "BR", "CL" }, b2.Patient.name.entityNamePart[0].qualifier);
        }

        [Fact]
        public void DocumentModelIsEditedAndMerged()
        {
            DocumentModelTools parentTools = DocumentModelTools.construct(Code("11488-4"), "parent");
            parentTools.setTemplateBody(new[] { Code("10164-2") }, new[] { "History" }, new[] { "Chest pain." });
            // The child never sets this rule, yet the merged model returns it, so account rules
            // are inherited from the parent.
            parentTools.setAccountSpecificRule(DocumentModelTools.DATE_FORMAT, DocumentModelTools.DATE_FORMAT_NUMERIC);
            DocumentModel parent = parentTools.getDocumentModel();
            Assert.True(DocumentModelTools.validateDocumentModelContent(parent));
            // This string overload returns false for content whose root is not a document model.
            Assert.False(DocumentModelTools.validateDocumentModelContent("<other/>"));

            DocumentModelTools child = DocumentModelTools.construct(Code("11488-4"), "child");
            // The template sections are derived from the fixture's body: here exactly one code.
            child.setTemplateBody(new CdsDocument { content = File.ReadAllText(CdsEdit) }, CdaTools.Version.V2);
            Assert.Equal(new[] { "10164-2" }, Array.ConvertAll(child.getTemplateSections(), c => c.code));
            child.addAllowableSection(Code("10210-3"), "Exam");
            child.addDoNotInherit("10164-2");
            Assert.Equal("10164-2", child.getDoNotInherit());
            child.setMergeOperation(Code("10164-2"), DocumentModelTools.MERGE_OPERATION_APPEND);
            child.addAbbreviationRuleGroup(DocumentModelTools.ABBREVIATION_GROUP_DOSAGE, DocumentModelTools.ABBREVIATION_ACTION_EXPAND, new[] { Code("10164-2") });
            Assert.Equal(DocumentModelTools.MERGE_OPERATION_APPEND, child.getMergeOperation(Code("10164-2")));
            Assert.Contains(DocumentModelTools.ABBREVIATION_GROUP_DOSAGE, child.listAbbreviationRuleGroups());

            // createMergedModel combines the child with the parent, and construct wraps the result
            // for reading. It holds the parent's rule, the child's abbreviation group and
            // allowable section, and one template section, because the code both share is not
            // doubled.
            DocumentModelTools merged = DocumentModelTools.construct(child.createMergedModel(parent));
            Assert.Equal(DocumentModelTools.DATE_FORMAT_NUMERIC, merged.getAccountSpecificRule(DocumentModelTools.DATE_FORMAT));
            Assert.Contains(DocumentModelTools.ABBREVIATION_GROUP_DOSAGE, merged.listAbbreviationRuleGroups());
            Assert.Contains("10210-3", Array.ConvertAll(merged.getAllowableSections(), c => c.code));
            Assert.Equal(new[] { "10164-2" }, Array.ConvertAll(merged.getTemplateSections(), c => c.code));
        }

        [Fact]
        public void PropertiesRoundTripThroughXml()
        {
            XmlDocument doc = new XmlDocument();
            // doc serves only as the owner document for the element that toXml builds. fromXml
            // then reads the element back.
            Property time = PropertyTools.fromXml(PropertyTools.toXml(doc, PropertyTools.createProperty("at", TimeTools.createTime("20240102"))));
            Assert.Equal("20240102", ((Time)time.value).time);
            XmlElement objectId = PropertyTools.toXml(doc, new Property { name = "id", type = PropertyTools.OBJECTID_TYPE, value = ObjectIdTools.construct("1.2.3", "x") });
            Assert.Equal("x", ((ObjectId)PropertyTools.fromXml(objectId).value).extension);
            // Changing the type to "string" while the payload stays an object id makes fromXml
            // throw ArgumentException.
            objectId.SetAttribute("type", "string");
            Assert.Throws<ArgumentException>(() => PropertyTools.fromXml(objectId));

            // An ObjectId written into a CDA's custom properties reads back.
            HL7CdaV2 cda = new HL7CdaV2();
            // No type is set on this property, yet the object id reads back through
            // CustomProperties.
            cda.CustomProperties = new[] { new Property { name = "visit", value = ObjectIdTools.construct("1.2.3", "v9") } };
            Assert.Equal("v9", ((ObjectId)cda.CustomProperties[0].value).extension);

            // A double is written with a '.' whatever the culture, and reads back.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so finding "1.5" shows the writer is
            // culture-invariant. The finally block restores the thread's culture for the facts
            // that follow.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
            try {
                cda.CustomProperties = new[] { PropertyTools.createProperty("dose", 1.5) };
                Assert.Contains("value=\"1.5\"", cda.AsXmlString());
                Assert.Equal(1.5, (double)cda.CustomProperties[0].value);
            } finally {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void VocabularyEntriesCheckCodesAndCodeSystems()
        {
            // With null as the third argument, the entry starts in the active state.
            VocabularyEntry entry = VocabularyEntryTools.construct("A01", "Cholera", null);
            Assert.Equal(VocabularyEntryTools.STATE_ACTIVE, entry.state);
            Assert.True(VocabularyEntryTools.checkCodeSystemName("1.2.3@Codes"));
            // A letter in the dotted part before '@' makes the name fail, as does a slash after it
            // in the next check.
            Assert.False(VocabularyEntryTools.checkCodeSystemName("1.x@Codes"));
            Assert.False(VocabularyEntryTools.checkCodeSystemName("1.2.3@Co/des"));
            // An empty code is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => VocabularyEntryTools.construct("", "none", null));
        }

        [Fact]
        public void CryptoHashesAndTripleDes()
        {
            // The hashes come back as Base64. The 16 bytes of MD5 give 24 characters ending "==",
            // and the 20 bytes of SHA-1 give 28 characters ending "=".
            Assert.Equal("XrY7u+Ae7tCTyyK7j1rNww==", CryptoTools.hashMD5("hello world"));
            Assert.Equal("Kq5sNclPz7QV2+lfQIuc6R7oRu0=", CryptoTools.hashSHA1("hello world"));
            byte[] key = CryptoTools.toBytes("0123456789abcdefghijklmn");
            // The ciphertext must differ from the input, and decrypting it with the same key must
            // give the input back.
            string secret = CryptoTools.encrypt3des("<p>text</p>", key);
            Assert.NotEqual("<p>text</p>", secret);
            Assert.Equal("<p>text</p>", CryptoTools.decrypt3des(secret, key));
        }

        [Fact]
        public void ComWrappersWorkAsPlainClasses()
        {
            // The COM wrapper classes are created and called here as ordinary .NET objects.
            PostalAddressToolsCOM addresses = new PostalAddressToolsCOM();
            PostalAddress address = addresses.construct("1 Main St", null, "Springfield", "IL", "62701");
            Assert.Equal("1 Main St", addresses.getLine(address, 1));
            // Lines are numbered from 1, and the null second line passed to construct reads back
            // as null.
            Assert.Null(addresses.getLine(address, 2));
            Assert.Equal("Springfield", addresses.getCity(address));
            Assert.Equal("62701", addresses.getZip(address));
            // ToString joins code, name and system with '^'.
            Assert.Equal("A01^Cholera^1.2", new CodedValueToolsCOM().ToString(new CodedValueToolsCOM().Construct2("A01", "Cholera", "1.2")));
            // For this key, getString2 returns the fallback passed in.
            Assert.Equal("fallback", new ResourcesCOM().getString2("IV", "fallback"));
            // An int argument produces a property of integer type.
            Assert.Equal(PropertyTools.INTEGER_TYPE, new PropertyToolsCOM().createProperty2("n", 3).type);
            Assert.Equal(DocumentModelTools.MERGE_OPERATION_APPEND, new DocumentModelToolsCOMFactory().getDefaultMergeOperation());
        }
    }
}
