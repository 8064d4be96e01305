/*
 * Gathers the header fields and the section and sub-section text of a clinical document, then
 * turns them into a version 2.0 CDA XML string through HL7CdaV2. setSectionContent must run first,
 * because setSubSectionContent and both ReplaceSectionContent overloads index the arrays it
 * allocates. A section can also be taken whole from another CdsDocument: its XML component element
 * is stored in replaceSections_ and swapped into the generated DOM by getDoc, after the builder's
 * own section text has been written. initializeFrom fills the time, author, patient, work type and
 * custom properties from a Job.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Xml;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// Summary description for ClinicalDocumentTools.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true),PermissionSet(SecurityAction.InheritanceDemand,Name="FullTrust"), Serializable]
	[Guid("34B53083-1D6B-4800-95F9-0817A4421204")]
	public class ClinicalDocumentTools
	{
		private string title_;
		private CodedValue code_;
		private AuthorProfile author_;
		private Patient patient_;
		private Time effectiveTime_;
		private ObjectId documentId_;
		private ObjectId documentSetId_;
		private ObjectId mediaId_;

		/// <summary>
		/// The section arrays run in parallel by index, and each sub-section jagged array has one
		/// entry per section.
		/// </summary>
		private CodedValue workType_;
		private Property[] cProp_;
		private CodedValue[] sectionCodeArray_;
		private string[] sectionTitleArray_;
		private string[] sectionContentArray_;
		private CodedValue[][] subSectionCodeArray_;
		private string[][] subSectionTitleArray_;
		private string[][] subSectionContentArray_;

		/// <summary>
		/// Maps a section CodedValue to the component XmlElement taken from another document, and
		/// getDoc later splices it in.
		/// </summary>
		private Hashtable replaceSections_ = new Hashtable(); 

		public ClinicalDocumentTools()
		{
		}

		public string Title
		{
			set { title_ = value; }
			get { return title_; }
		}

		public CodedValue Code
		{
			get { return code_; }
			set { code_ = value; }
		}
		public AuthorProfile Author
		{
			get { return author_; }
			set { author_ = value; }
		}
		public Patient Patient
		{
			get { return patient_; }
			set { patient_ = value; }
		}
		public Time EffectiveTime
		{
			get { return effectiveTime_; }
			set { effectiveTime_ = value; }
		}
		public ObjectId DocumentId
		{
			get { return documentId_; }
			set { documentId_ = value; }
		}
		public ObjectId DocumentSetId
		{
			get { return documentSetId_; }
			set { documentSetId_ = value; }
		}
		public ObjectId MediaId
		{
			get { return mediaId_; }
			set { mediaId_ = value; }
		}

		public CodedValue Worktype
		{
			get { return workType_ ; }
			set { workType_ = value; }
		}

		public Property[] CustomProperties
		{
			get { return cProp_ ; }
			set { cProp_ = value; }
		}

		/// <summary>
		/// Add content to the document document
		/// </summary>
		public void setSectionContent(CodedValue[] sectionCodeArray, string[] sectionTitleArray, string[] sectionContentArray)
		{
			// All three arrays must have equal length, because entry i of each describes the same
			// section.
			if (sectionCodeArray.Length != sectionTitleArray.Length || sectionCodeArray.Length != sectionContentArray.Length)
			{
				throw new Exception("Arrays are of different size.");
			}

			// Stored swaps refer to the previous section set, so they are discarded when a new one
			// is given.
			replaceSections_.Clear();

			sectionCodeArray_ = sectionCodeArray;
			sectionTitleArray_ = sectionTitleArray;
			sectionContentArray_ = sectionContentArray;

			// Every section starts with empty, non-null sub-section arrays, so
			// setSubSectionContent and HL7CdaV2 always find an entry at each index.
			subSectionCodeArray_ = new CodedValue[sectionCodeArray.Length][];
			subSectionTitleArray_ = new string[sectionCodeArray.Length][];
			subSectionContentArray_ = new string[sectionCodeArray.Length][];
			for (int idx = 0; idx < sectionCodeArray.Length; ++idx)
			{
				subSectionCodeArray_[idx] = new CodedValue[0];
				subSectionTitleArray_[idx] = new string[0];
				subSectionContentArray_[idx] = new string[0];
			}
		}
			
		public void ReplaceSectionContent(CodedValue code, string content)
		{
			// A section matches on both code and codeSystem, and only the first match is changed.
			for (int idx = 0; idx < sectionCodeArray_.Length; ++idx)
			{
				if (sectionCodeArray_[idx].code == code.code && sectionCodeArray_[idx].codeSystem == code.codeSystem)
				{
					sectionContentArray_[idx] = content;

					// New text replaces the whole section, so its old sub-sections are dropped
					// too.
					subSectionCodeArray_[idx] = new CodedValue[0];
					subSectionTitleArray_[idx] = new string[0];
					subSectionContentArray_[idx] = new string[0];

					// A pending swap for the same section would overwrite the new text in getDoc.
					ArrayList stale = new ArrayList();
					foreach (CodedValue key in replaceSections_.Keys)
					{
						if (key.code == code.code && key.codeSystem == code.codeSystem)
						{
							stale.Add(key);
						}
					}
					foreach (object key in stale)
					{
						replaceSections_.Remove(key);
					}
					return;
				}
			}

			throw new Exception("Section with that code was not found.");
		}


		// *******************************************
		// To support CDS version 2.0
		// *******************************************

		private const string HL7_NAMESPACE = "urn:hl7-org:v3";
		private const string MM_NAMESPACE = "http://cdaextensions.example/cdaExtensions";

		public void ReplaceSectionContent(CodedValue code, CdsDocument cdsDoc)
		{
			bool found = false;
			int idx;
			// This loop only checks that the section exists in the builder's own arrays; the
			// content itself comes from cdsDoc.
			for (idx = 0; idx < sectionCodeArray_.Length; ++idx)
			{
				if (sectionCodeArray_[idx].code == code.code && sectionCodeArray_[idx].codeSystem == code.codeSystem)
				{
					found = true;
					break;
				}
			}

			if (!found)
			{
				throw new Exception("Section with that code was not found.");
			}


			XmlDocument newdoc = new XmlDocument();
			// With the resolver set to null, no external DTDs or entities are fetched while
			// parsing the incoming XML.
			newdoc.XmlResolver = null;
			newdoc.LoadXml(cdsDoc.content);

			XmlNamespaceManager ns = new XmlNamespaceManager(newdoc.NameTable);
			ns.AddNamespace("hl7", HL7_NAMESPACE);
			ns.AddNamespace("mm", MM_NAMESPACE);

			XmlElement root = (XmlElement)(newdoc.SelectSingleNode("/hl7:ClinicalDocument", ns));
			if (root != null)
			{
				// Get version of Cda doc
				
				string major = root.GetAttribute("mm:major");
				string minor = root.GetAttribute("mm:minor");
				if (major == null || minor == null)
				{
					throw new Exception("No version set on CdsDocument");
				}
				else if (major.Trim() == "2" && minor.Trim() == "0")
				{
					XmlElement sectionCode = findSectionCode(newdoc, ns, code);
					if (sectionCode == null)
					{
						throw new Exception("Section not found in CdsDocument");
					}

					// The code element sits inside section, and section sits inside component, so
					// two steps up reach the component that getDoc replaces.
					XmlElement sectionComponentNode = (XmlElement)(sectionCode.ParentNode.ParentNode);
					// Hashtable.Add throws if an equal key is already stored, so the same section
					// cannot be queued twice without an intervening text replace or
					// setSectionContent.
					replaceSections_.Add(code, sectionComponentNode);
				}
				else
				{
					throw new Exception("CdaDocument has not supported version: " + major + "." + minor);
				}
			}
			else
			{
				throw new Exception("No content found in CdsDocument");
			}
		}

		private static XmlElement findSectionCode(XmlDocument doc, XmlNamespaceManager ns, CodedValue code)
		{
			// Searches only the top-level sections of the structured body and returns the first
			// one whose code and codeSystem both match; a null code or codeSystem matches an empty
			// attribute value.
			foreach (XmlElement candidate in doc.SelectNodes("/hl7:ClinicalDocument/hl7:component/hl7:structuredBody/hl7:component/hl7:section/hl7:code", ns))
			{
				if (candidate.HasAttribute("code") && candidate.GetAttribute("code") == (code.code ?? "")
					&& candidate.HasAttribute("codeSystem") && candidate.GetAttribute("codeSystem") == (code.codeSystem ?? ""))
				{
					return candidate;
				}
			}
			return null;
		}

		/// <summary>
		/// Add content to the sub document
		/// </summary>
		public void setSubSectionContent(int sectionIndex, CodedValue[] subSectionCodeArray, string[] subSectionTitleArray, string[] subSectionContentArray)
		{
			if (subSectionCodeArray.Length != subSectionTitleArray.Length || subSectionCodeArray.Length != subSectionContentArray.Length)
			{
				throw new Exception("Arrays are of different size.");
			}

			// sectionIndex must fall within the arrays sized by setSectionContent, or the
			// assignment throws.
			subSectionCodeArray_[sectionIndex] = subSectionCodeArray;
			subSectionTitleArray_[sectionIndex] = subSectionTitleArray;
			subSectionContentArray_[sectionIndex] = subSectionContentArray;
		}

		
		public CdsDocument getCdsDocument(int major, int minor)
		{
			CdsDocument result = new CdsDocument();
			XmlDocument doc = getDoc(major, minor);
			result.content = doc.OuterXml;
			// OuterXml may lack an XML declaration, so one is prepended with a UTF-8 encoding and
			// a line break.
			if (!result.content.StartsWith("<?xml"))
			{
				result.content = string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>{0}{1}", Environment.NewLine, result.content);
			}

			return result;
		}

		/// <summary>
		/// Get the document in the extension NS format.
		/// </summary>
		private XmlDocument getDoc(int major, int minor)
		{
			if (major == 2 && minor == 0)
			{
				HL7CdaV2 doc = new HL7CdaV2();

				// Add data as given
				if (Title != null)
				{
					doc.Title = Title;
				}
				if (Code != null)
				{
					doc.Code = Code;
				}
				if (Author != null)
				{
					doc.Author = Author;
				}
				if (Patient != null)
				{
					doc.Patient = Patient;
				}
				if (EffectiveTime != null)
				{
					doc.EffectiveTime = EffectiveTime;
				}
				if (DocumentId != null)
				{
					doc.DocumentId = DocumentId;
				}
				if (DocumentSetId != null)
				{
					doc.DocumentSetId = DocumentSetId;
				}
				if (MediaId != null)
				{
					doc.MediaId = MediaId;
				}
				if (Worktype != null)
				{
					doc.Worktype = Worktype;
				}
				if (CustomProperties != null)
				{
					doc.CustomProperties = CustomProperties;
				}
				if (sectionCodeArray_ != null)
				{
					doc.setSectionContent(sectionCodeArray_, sectionTitleArray_, sectionContentArray_, subSectionCodeArray_, subSectionTitleArray_, subSectionContentArray_);
				}

				// The assumption here is that all existing nodes are carried over
				// If a node does not exist at all it will be created by HL7CdaV2
				
				XmlDocument mmDom = doc.AsXmlDom();
				XmlNamespaceManager ns = new XmlNamespaceManager(mmDom.NameTable);
				ns.AddNamespace("hl7", HL7_NAMESPACE);
				ns.AddNamespace("mm", MM_NAMESPACE);

				// Swaps run after AsXmlDom, so they override any text set for the same section
				// through setSectionContent.
				foreach (CodedValue replaceCode in replaceSections_.Keys)
				{
					XmlElement sectionCode = findSectionCode(mmDom, ns, replaceCode);
					if (sectionCode == null)
					{
						throw new Exception("Section not found in CdsDocument");
					}

					XmlElement sectionComponentNode = (XmlElement)(sectionCode.ParentNode.ParentNode);

					// The stored element belongs to another XmlDocument, so it must be
					// deep-imported before it can be inserted here.
					XmlElement newSection = (XmlElement)mmDom.ImportNode((XmlNode)replaceSections_[replaceCode], true);

					sectionComponentNode.ParentNode.ReplaceChild(newSection, sectionComponentNode);
				}

				return mmDom;
			}

			// Any version other than 2.0 is rejected, for example getCdsDocument(3, 0).
			throw new Exception("Not supported version: " + major + "." + minor);
		}

		#region AnyCore implementation

		public void initializeFrom(Job job)
		{
			// A job without a dictation time gets the current local time instead.
			EffectiveTime = job.dictationTime != null ? job.dictationTime : TimeTools.construct(DateTime.Now);

			ObjectId authorId = job.author;
			if (authorId != null)
			{
				AuthorProfile ap = new AuthorProfile();
				ap.objectId = authorId;

				Author = ap;
			}
			JobInfo jobInfo = job.jobInfo;
			if (jobInfo != null)
			{
				Patient p = new Patient();
				p.name = jobInfo.patientName;
				p.id = jobInfo.patientId;
				p.birthTime = jobInfo.patientDateOfBirth;
				if (jobInfo.patientGender != null)
				{
					CodedValue admingender = new CodedValue();
					admingender.code = jobInfo.patientGender;
					admingender.codeSystem = "2.16.840.1.113883.5.1"; // Coding schema for HL7 administrative gender 

					p.administrativeGenderCode = admingender;
				}

				// No values supplied set? Then ignore
				if (p.name != null || p.id != null || p.birthTime != null || p.administrativeGenderCode != null)
				{
					this.Patient = p;
				}

				// These two are copied even when null, which overwrites any work type or custom
				// properties set earlier.
				this.Worktype = jobInfo.worktype;
				this.cProp_ = jobInfo.clientInfo;
			}
		}
		#endregion
	}
}
