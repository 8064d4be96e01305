using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;

using Saxon.Api;

namespace Tallenex.Cae.SaxonXformHelper
{
    /// <summary>
    /// Wrapper class which uses the Saxon .NET API to transform XML using an XSLT stylesheet..
    /// </summary>
    public class SaxonWrapper
    {
        private Uri baseUri;

        public SaxonWrapper()
        {
            // Every setting starts out null, so Stylesheet must be set before a transform can be
            // run.
            this.BaseUri = null;       
            this.InputParams = null;
            this.SubstituteResources = null;
            this.Stylesheet = null;
        }

      
        /// <summary>
        /// Gets or sets the named input parameters of the transform.
        /// </summary>
        public Dictionary<string, object> InputParams { get; set; }


        public Dictionary<string, string> SubstituteResources { get; set; }


        /// <summary>
        /// Gets and sets the effective base URI for the XML source.  This will affect the resolution 
        /// of relative URIs in XSL:IMPORT and XSL:INCLUDE elements if the resolver does not
        /// itself specify a base URI,and the resolver uses the value set here to do the resolution.
        /// </summary>
        public Uri BaseUri 
        {
            get { return this.baseUri; }

            set 
            {
                if (value != null && !value.AbsoluteUri.EndsWith("/"))
                {
                    this.baseUri = new Uri(value.AbsoluteUri + "/");
                }
                else
                {
                    this.baseUri = value;
                }
            }

        }

        /// <summary>
        /// Gets or sets the path to the stylesheet.
        /// </summary>
        public string Stylesheet { get; set; }
     
        /// <summary>
        /// Executes the transformation
        /// </summary>
        /// <param name="source">An XmlDocument containing the input XML.</param>
        /// <param name="destination">A reference to an XmlDestination object used to hold the
        /// results of the transformation.  If the object is null, a DOMDestination object by default.</param>
        public void ExecuteTransform(XmlDocument source, ref XmlDestination destination)
        {
            this.ExecuteTransform(source, ref destination, null, null);
        }

        /// <summary>
        /// Executes the transformation, passing secondary result documents to the handler.
        /// </summary>
        /// <param name="source">An XmlDocument containing the input XML.</param>
        /// <param name="destination">A reference to an XmlDestination object used to hold the
        /// results of the transformation.  If the object is null, a DOMDestination object by default.</param>
        /// <param name="handler">a CaeResultDocumentHandler object which collects secondary transformation results in memory.</param>
        /// <param name="listener">A CaeMessageListener object, used to collect runtime xsl:message messages.</param>
        public void ExecuteTransform(XmlDocument source, ref XmlDestination destination, 
            CaeResultDocumentHandler handler, CaeMessageListener listener)
        {

            if (source == null)
            {
                throw new SaxonWrapperException("The input document was null.");
            }

            // Each call creates a new processor, so no resolver or compiled state carries over
            // from one call to the next.
            Processor processor = new Processor();

            CaeXmlResolver resolver = new CaeXmlResolver();         
            if (this.BaseUri != null)
            {
                resolver.BaseUri = this.BaseUri;                
            }

            if (this.SubstituteResources != null)
            {
                resolver.SubstituteResources = this.SubstituteResources;
            }
                        
            processor.XmlResolver = resolver;

            XsltCompiler compiler = processor.NewXsltCompiler();
            // When no BaseUri is set, the resolver's BaseUri is null, so the compiler has no base
            // to work from.
            compiler.BaseUri = resolver.BaseUri;

            XsltTransformer transformer = null;


            try
            {
                // The stylesheet path is resolved against BaseUri and loaded through the resolver,
                // which can replace the main stylesheet by file name just as it does imported
                // ones.
                transformer = compiler.Compile(resolver.ResolveUri(this.BaseUri, this.Stylesheet)).Load();
            }
            catch (Exception ex)
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine("Stylesheet compilation failed:");
                message.Append(ex.Message);

                // Compilation failures carry no xsl:message output, because no listener has been
                // attached at this point.
                throw new SaxonWrapperException(message.ToString(), ex);
            }

            if (handler != null)
            {
                transformer.ResultDocumentHandler = handler;
            }

            if (listener == null)
            {
                listener = new CaeMessageListener();
            }
            transformer.MessageListener = listener;

            DocumentBuilder docBuilder = processor.NewDocumentBuilder();
            docBuilder.WhitespacePolicy = WhitespacePolicy.PreserveAll;

            // The source DOM is wrapped rather than copied, so it must not change while the
            // transform is running.
            XdmNode nodeIn = docBuilder.Wrap(source);
            transformer.InitialContextNode = nodeIn;
          
            if (this.InputParams != null)
            {
                 XdmAtomicValue value = null;
                 // As in SaxonDoc, any value that is not a string, bool, double, float, decimal or
                 // long is silently left out.
                 foreach (KeyValuePair<string, object> pair in this.InputParams)
                 {
                     if (pair.Value is string)
                     {
                         value = new XdmAtomicValue((string)pair.Value);
                     }
                     else if (pair.Value is bool)
                     {
                         value = new XdmAtomicValue((bool)pair.Value);
                     }
                     else if (pair.Value is double)
                     {
                         value = new XdmAtomicValue((double)pair.Value);
                     }
                     else if (pair.Value is float)
                     {
                         value = new XdmAtomicValue((float)pair.Value);
                     }
                     else if (pair.Value is decimal)
                     {
                         value = new XdmAtomicValue((decimal)pair.Value);
                     }
                     else if (pair.Value is long)
                     {
                         value = new XdmAtomicValue((long)pair.Value);
                     }
                     else
                     {
                         value = null;
                     }

                    if (value != null)
                    {
                        transformer.SetParameter(new QName("", "", pair.Key), value);
                    }
                 }
            }

            if (destination == null) 
            {
                // The new destination is given back to the caller through the ref parameter.
                destination = new DomDestination();                               
            }

            try
            {
                transformer.Run(destination);
            }
            catch (Exception ex)
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine("Transformation failed:");
                message.Append(ex.Message);

                throw new SaxonWrapperException(message.ToString(), ex, listener.Messages);
            }
        }
        
    }
}
