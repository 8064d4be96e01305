/*
 * Plain data classes that XmlSerializer maps to and from a release-note XML file: a document root
 * holding identifiers, plus lists of per-revision notes and rule differences.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RevisionHistory
{
    // Root element of the ReleaseNoteTemplate XML file.
    [XmlRoot("document")]
    public class ReleaseNoteTemplate
    {
        public string docId;
        public string name;
        public string reqId;
        /// <summary>
        /// Under the default XmlSerializer mapping, each list becomes a wrapper element named after
        /// the field, with one child element per item named after the item type.
        /// </summary>
        public List<DocNote> DocNotes;
        public List<RuleDiff> RuleDiffs;
    }

    public class DocNote
    {
        public string revisionDate;
        public string staticFormId;
        public string jurisdictionType;
        public string jurisdiction;
        public string serviceRequest;
        public string reqFileType;
        public string typeOfChange;
        public string description;
        public string mandatoryChange;
        public string effectiveDate;
        public string mandatoryChangeDescription;
        public string nonMandatoryChangeDescription;
        public string reasonForChange;

    }

    public class RuleDiff
    {
        public string ruleName;
        public string diffType;
        /// <summary>
        /// These booleans must appear as xsd:boolean values (true, false, 1 or 0), or
        /// deserialization fails.
        /// </summary>
        public bool businessLogicChanged;
        public bool ptrChanged;
        public string businessLogic;
        public string ptr;
        public string businessLogicBefore;
        public string businessLogicAfter;
        public string ptrBefore;
        public string ptrAfter;

    }
}
