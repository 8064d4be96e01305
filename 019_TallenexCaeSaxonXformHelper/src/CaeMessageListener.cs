using System;
using System.Collections.Generic;
using System.Linq;
using Saxon.Api;

namespace Tallenex.Cae.SaxonXformHelper
{
    /// <summary>
    /// Class used to collect runtime xsl:message messages.
    /// </summary>
    public class CaeMessageListener : IMessageListener
    {

        /// <summary>
        /// Message-handling method which adds each runtime message, keyed by its
        /// number and location, to a list of messages.
        /// </summary>
        /// <param name="content">The content of the message as an XdmNode object.</param>
        public void Message(XdmNode content, bool terminate, IXmlLocation location)
        {
            if (content != null)
            {
                // Messages that have no location, or no content, are dropped.
                if (location != null)
                {

                    // The key uses the current count, starting at 0, so keys are unique and show
                    // the order in which messages arrived. The location's BaseUri must not be
                    // null.
                    Messages.Add(String.Format("Message {0}:  Uri({1}) Line({2})", 
                        Messages.Count, location.BaseUri.ToString(), location.LineNumber), content.OuterXml);
                }
            }

        }

        public Dictionary<string, string> Messages { get { return this.messages; } }


        private Dictionary<string, string> messages = new Dictionary<string,string>();

    }

}
