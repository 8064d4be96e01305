/*
 * Exception raised by the wrapper classes for null input, failed stylesheet compilation and failed
 * transforms. The optional XslMessages dictionary carries xsl:message output collected by a
 * CaeMessageListener, keyed by message number and location; the two constructors that take no
 * dictionary leave it null.
 */
using System;
using System.Collections.Generic;
using Saxon.Api;

namespace Tallenex.Cae.SaxonXformHelper
{
    public class SaxonWrapperException : Exception
    {
        public SaxonWrapperException(string message, Exception innerException) : 
            base (message, innerException) 
        { 
            this.XslMessages = null; 
        }

        public SaxonWrapperException(string message) : 
            base (message) 
        { 
            this.XslMessages = null; 
        }

        public SaxonWrapperException(string message, Exception innerException, Dictionary<string, string> xslMessages) : 
            base (message, innerException) 
        {
            this.XslMessages = xslMessages;
        }

        public SaxonWrapperException(string message, Dictionary<string, string> xslMessages) : 
            base (message) 
        { 
            this.XslMessages = xslMessages;
        }


        /// <summary>
        /// May be null, and it holds the dictionary reference passed to the constructor, not a
        /// copy.
        /// </summary>
        public Dictionary<string, string> XslMessages { get; private set; }
      
     
    }

}
