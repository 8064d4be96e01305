/*
 * Holds one schema validation event: its severity, message, and the line and position taken from
 * the event's exception. The location is kept as an element path plus an optional attribute name,
 * which the xpath property joins on each read. updateXpath can replace the element path
 * afterwards.
 */
using System;

using System.Xml.Schema;

namespace SchemaInterface
{
    public class XmlValidationMessage
    {
        private XmlSeverityType mSeverity;
        private string mMessage;
        private string mXpath;
        private string mAttributeName;
        private int mLineNumber;
        private int mLinePosition;

        public XmlSeverityType severity
        {
            get { return mSeverity; }
        }

        public string message
        {
            get { return mMessage; }
        }

        public string xpath
        {
            get 
            {
                string xpath = mXpath;
                if (mAttributeName != null)
                {
                    if (!xpath.EndsWith("/"))
                        xpath += "/";
                    xpath += "@" + mAttributeName;
                }
                return xpath;
            }
        }

        public int lineNumber
        {
            get { return mLineNumber; }
        }

        public int linePosition
        {
            get { return mLinePosition; }
        }

        internal XmlValidationMessage(object sender, ValidationEventArgs e, string xpath, string attributeName)
        {
            try
            {
                mSeverity = e.Severity;
                mMessage = e.Message;
                mXpath = xpath;
                mAttributeName = attributeName;
                // The line data comes from e.Exception, so an event without an exception makes the
                // constructor throw; the catch rethrows it unchanged.
                mLineNumber = e.Exception.LineNumber;
                mLinePosition = e.Exception.LinePosition;
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal void updateXpath(string newXpath)
        {
            mXpath = newXpath;
        }

        public override string ToString()
        {
            // Example: "Error: /Root/Item/@id".
            return mSeverity.ToString() + ": " + xpath;
        }
    }
}
