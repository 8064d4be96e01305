using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Tallenex.Cae.SaxonXformHelper
{
    /// <summary>
    /// Class to change the behavior of the default XMLResolver.
    /// </summary>
    public class CaeXmlResolver : XmlUrlResolver
    {
        private Dictionary<string, string> substituteResources;
       

        public CaeXmlResolver()
        {
            this.BaseUri = null;
            // Starts with an empty map so that AddSubstituteResource works; the setter can replace
            // it with null, which makes GetEntity throw.
            this.substituteResources = new Dictionary<string, string>();
        }

        public Uri BaseUri { get; set; }

        public Dictionary<string, string> SubstituteResources
        {
            get { return this.substituteResources; }
            set { this.substituteResources = value; }
        }

        public void AddSubstituteResource(string originalName, string substituteName)
        {
            // Adding a file name that is already mapped throws.
            this.substituteResources.Add(originalName, substituteName);
        }
      
        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            // convert the path component to a local file path and use the FileInfo.Name
            // propery to return just the filename portion of the original URL.
            string tempString = absoluteUri.GetComponents(UriComponents.Path, UriFormat.SafeUnescaped);
            // Only the file name is kept and its directory is dropped, so every resource resolves
            // next to BaseUri. For example, "/a/b/x.xsl" becomes "x.xsl".
            string fileName = new FileInfo(tempString).Name;
            
                                                
            
            /// If the argument uri is one that the resolver recognizes,
            /// check whether the file which corresponds to that URI has a substitute
            /// file name (or arbitrary URL) specified in the substituteResources dictionary.
            /// If so, replace the file name with the substitute included in the setting.
            /// I do it this way rather than specifying the same path, with just the extension
            /// changed, because the path to the secondary stylesheet may be in completely different
            /// directory than the main stylesheet.
            if (substituteResources.ContainsKey(fileName))
            {
                fileName = (string)substituteResources[fileName];
            }

            // The "./" prefix makes a name that is not absolute relative, so it resolves against
            // BaseUri. A substitute that is an absolute URI replaces BaseUri entirely.
            Uri substituteUri;
            Uri tempUri = Uri.TryCreate(fileName, UriKind.Absolute, out substituteUri)
                ? ResolveUri(BaseUri, fileName)
                : ResolveUri(BaseUri, "./" + fileName);

            return base.GetEntity(tempUri, role, ofObjectToReturn);
        }
    }



}
