/*
 * Exposes each "row" element under a "Notes" element of the given parent node as a set of string
 * properties: one attribute (readOnly) and many child elements. The base ReaderWriter supplies the
 * cursor behind them. To read, call read() to step through the rows; the properties then act on
 * the current row. To write, call addRecord(), which makes a new row that the properties target
 * until the next read(). Every getter and setter throws when no row is current.
 */
#region Using Directives

using System.Xml;
using System.Xml.XPath;

#endregion Using Directives

namespace Requirements.IO
{
    /// <summary>
    /// Isolate Xml ties in this class.
    /// </summary>
    ///
    /// Notes, data table
    /// readOnly, bool flag
    /// reqFileType, child element
    /// mandatoryChange, child element
    public class NotesIO : ReaderWriter
    {
        //properties
        public string readOnly
        {
            // The value is kept as an attribute on the row, not as a child element, and passes
            // through as raw text. A missing attribute gives "false", and a value such as "True"
            // is returned unchanged.
            get
            {
                return getAttribute("readOnly", "false");
            }
            set
            {
                // The attribute is created when it is absent and overwritten when present.
                setAttribute("readOnly", value);
            }
        }

        public string userName
        {
            get
            {
                // A missing userName element and an empty one both return "", so callers cannot
                // tell them apart.
                return getChildText("userName", "");
            }
            set
            {
                setChildText("userName", value);
            }
        }

        public string noteType
        {
            get
            {
                // The "Private" default applies only when the noteType element is absent; an empty
                // element still returns "".
                return getChildText("noteType", "Private");
            }
            set
            {
                // If noteType is missing, setChildText appends it, with no namespace, as the last
                // child of the row. Setting InnerText replaces any markup already inside the
                // element.
                setChildText("noteType", value);
            }
        }

        public string revisionDate
        {
            get
            {
                // Dates are plain text: nothing parses or checks their format on read or write.
                return getChildText("revisionDate", "");
            }
            set
            {
                setChildText("revisionDate", value);
            }
        }

        public string staticFormID
        {
            get
            {
                return getChildText("staticFormID", "");
            }
            set
            {
                setChildText("staticFormID", value);
            }
        }

        public string jurisdictionType
        {
            get
            {
                return getChildText("jurisdictionType", "");
            }
            set
            {
                setChildText("jurisdictionType", value);
            }
        }

        public string jurisdiction
        {
            get
            {
                return getChildText("jurisdiction", "");
            }
            set
            {
                setChildText("jurisdiction", value);
            }
        }

        public string sr
        {
            get
            {
                return getChildText("sr", "");
            }
            set
            {
                setChildText("sr", value);
            }
        }

        public string reqFileType
        {
            get
            {
                return getChildText("reqFileType", "");
            }
            set
            {
                setChildText("reqFileType", value);
            }
        }

        public string controlNumber
        {
            get
            {
                return getChildText("controlNumber", "");
            }
            set
            {
                setChildText("controlNumber", value);
            }
        }


        public string typeOfChange
        {
            get
            {
                return getChildText("typeOfChange", "");
            }
            set
            {
                setChildText("typeOfChange", value);
            }
        }

        public string note
        {
            get
            {
                // This returns InnerText, so any nested elements inside a note are flattened into
                // one string.
                return getChildText("note", "");
            }
            set
            {
                setChildText("note", value);
            }
        }

        public string mandatoryChange
        {
            get {
                return getChildText("mandatoryChange", "");
            }
            set {
                setChildText("mandatoryChange", value);
            }
        }

        public string effectiveDate {
            get {
                return getChildText("effectiveDate", "");
            }
            set {
                setChildText("effectiveDate", value);
            }
        }

        public string mandatoryChangeDescription {
            get {
                return getChildText("mandatoryChangeDescription", "");
            }
            set {
                setChildText("mandatoryChangeDescription", value);
            }
        }

        public string nonMandatoryChangeDescription {
            get {
                return getChildText("nonMandatoryChangeDescription", "");
            }
            set {
                setChildText("nonMandatoryChangeDescription", value);
            }
        }

        public string fieldLogicChangeType {
            get {
                return getChildText("fieldLogicChangeType", "");
            }
            set {
                setChildText("fieldLogicChangeType", value);
            }
        }

        public string reasonForChange {
            get {
                return getChildText("reasonForChange", "");
            }
            set {
                setChildText("reasonForChange", value);
            }
        }

        public string commonFileChanges {
            get {
                return getChildText("commonFileChanges", "");
            }
            set {
                setChildText("commonFileChanges", value);
            }
        }

        public string date {
            get {
                return getChildText("date", "");
            }
            set {
                // Like every setter here, this needs read() or addRecord() first, or it throws.
                setChildText("date", value);
            }
        }

        /// <summary>
        /// The "Notes/row" path is relative to parentNode and is not selected until the first read,
        /// count or EOF. addRecord() splits the path on '/', reuses the first existing Notes child
        /// or creates one, and then appends a new row each time.
        /// </summary>
        public NotesIO(XmlNode parentNode) : base(parentNode, "Notes/row")
        {
        }
    }
}
