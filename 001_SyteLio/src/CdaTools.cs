/*
 * Converts clinical documents between an editing form and CDA XML through embedded XSLT
 * stylesheets, and builds blank seed documents from job data. Each conversion loads its input with
 * external resolution turned off. It then replaces any XML-Encryption EncryptedData blocks with
 * their decrypted XML, applies a cleaner stylesheet, and finally applies a version stylesheet
 * chosen by the instance's Version. The stylesheets are read from manifest resources on first use
 * and cached per instance behind double-checked locking on one static lock. Decryption keys come
 * from passphrases added at run time or from built-in resources, both looked up by a hash string.
 */
using System;
using System.IO;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Collections;
using System.Xml;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace SyteLio
{
	/// <summary>
	/// One instance is fixed to one CDA version for its life; that version picks both the version
	/// stylesheet and the seed class, and each instance caches its own parsed stylesheets.
	/// </summary>
	[Serializable]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	[ComVisible(true),ClassInterface(ClassInterfaceType.AutoDual),Guid("4368DB72-FC96-4f28-8953-A4F8CC2AEDAE")]
	public class CdaTools {
		/// <summary>
		/// V2 makes conversions run the R2B2-to-R2 stylesheet and seeds an HL7CdaV2; V2B2 runs the
		/// R2-to-R2B2 stylesheet and seeds an HL7CdaV2B2.
		/// </summary>
		[Serializable, ComVisible(true)]public enum Version { V2, V2B2 };
	    private Version version_;

		/// <summary>
		/// Static, so stylesheet loading in every instance waits on this one lock, even though each
		/// instance fills its own fields.
		/// </summary>
		static private object syncRoot_ = new object();
	    /// <summary>
	    /// volatile lets the unlocked null check in the load methods see a document that another
	    /// thread published; null means not loaded yet.
	    /// </summary>
	    private volatile XPathDocument basicCleaner_ = null;
	    private volatile XPathDocument completeCleaner_ = null;
		private volatile XPathDocument conformerR2B2toR2_;
		private volatile XPathDocument conformerR2toR2B2_;
		private static String XML_ENCRYPTION = "http://www.w3.org/2001/04/xmlenc#";
		/// <summary>
		/// Maps the hash string of a passphrase to its key bytes; AddCdsEncryptionKey fills it and
		/// getCdsEncryptionKey reads it.
		/// </summary>
		private Hashtable keys_ = new Hashtable();

		public CdaTools(Version cdaVersion)
		{
			version_ = cdaVersion;
		}

		public Version CdaVersion { get { return version_; } }
		
		/// <summary>
		/// The hash is the value that EncryptedData blocks quote in their EncryptionMethod id
		/// attribute, so the passphrase itself is not needed at decrypt time. Adding the same
		/// passphrase twice throws ArgumentException, because Hashtable.Add refuses a duplicate
		/// key.
		/// </summary>
		public void AddCdsEncryptionKey(string passpharase)
		{
			byte[] key = CryptoTools.generateKey(passpharase);
			string hash = CryptoTools.hashMD5(passpharase);
			keys_.Add(hash, key);
		}

		/// <summary>
		/// Added keys take precedence over built-in ones: a hash found in keys_ returns at once,
		/// otherwise the resource string for that hash is base64-decoded, and null tells
		/// decryptCDSEdit that the id is unknown.
		/// </summary>
		private byte[] getCdsEncryptionKey(string hash)
		{
			if(keys_.ContainsKey(hash))
			{
				return (byte[])keys_[hash];
			}

			//check the built-in keys
			string res = Resources.getString(hash);
			if(res!=null)
			{
				return CryptoTools.base64decode(res);
			}

			return null;
		}

		public XmlDocument convertCdsEditToCda(Stream editStream)
		{
			return convertCdsEditToCda(editStream,false);
		}

		/// <summary>
		/// Whitespace is preserved so text layout passes through the stylesheets unchanged, and a
		/// null XmlResolver keeps Load from fetching external DTDs or entities. This path uses the
		/// basic cleaner.
		/// </summary>
		public XmlDocument convertCdsEditToCda(Stream editStream, bool keepHiddenElements)
		{
			if(editStream == null)
				throw new ArgumentNullException("Stream editStream");

			XmlDocument edit = new XmlDocument();
			edit.XmlResolver=null;
			edit.PreserveWhitespace=true;
			edit.Load(editStream);

			return convertCdsEditToCda(edit,false,keepHiddenElements);
		}

		public XmlDocument convertCdsEditToCda(string cdsEdit)
		{
			return convertCdsEditToCda(cdsEdit,false);
		}

		/// <summary>
		/// Same as the stream overload but parses a string; LoadXml throws XmlException on
		/// malformed input.
		/// </summary>
		public XmlDocument convertCdsEditToCda(string cdsEdit,bool keepHiddenElements)
		{
			if(cdsEdit == null)
				throw new ArgumentNullException("String cdsEdit");

			XmlDocument edit = new XmlDocument();
			edit.XmlResolver=null;
			edit.PreserveWhitespace=true;
			edit.LoadXml(cdsEdit);

			return convertCdsEditToCda(edit,false,keepHiddenElements);
		}

		public XmlDocument convertCdsEditToCdaStrict(Stream editStream)
		{
			return convertCdsEditToCdaStrict(editStream,false);
		}

		/// <summary>
		/// Only valid for V2 instances. The input is first conformed to V2, then run through the
		/// complete cleaner, and the private convertCdsEditToCda then makes one more version pass.
		/// </summary>
		public XmlDocument convertCdsEditToCdaStrict(Stream editStream, bool keepHiddenElements)
		{
			if(editStream == null)
				throw new ArgumentNullException("Stream editStream");

			if(version_ == Version.V2B2)
				throw new InvalidOperationException("output must be CDA V2. Please instantiate cdaTools class with Version.V2");

			XmlDocument edit = new XmlDocument();
			edit.XmlResolver=null;
			edit.PreserveWhitespace=true;
			edit.Load(editStream);

			// Runs before cleaning so the complete cleaner sees V2 markup; this pass also decrypts
			// any EncryptedData blocks.
			edit = this.convertCdaToCda(edit);

			return convertCdsEditToCda(edit,true,keepHiddenElements);
		}

		/// <summary>
		/// Brings an existing CDA stream to this instance's version, decrypting first; no cleaner
		/// runs.
		/// </summary>
		public XmlDocument convertCdaToCda(Stream editStream)
		{
			if(editStream == null)
				throw new ArgumentNullException("Stream editStream");
			XmlDocument cda = new XmlDocument();
			cda.XmlResolver=null;
			cda.PreserveWhitespace=true;
			cda.Load(editStream);
			return convertCdaToCda(cda);
		}

		/// <summary>
		/// Edits the document in place. Each EncryptedData element must hold exactly one
		/// EncryptionMethod whose id names a known key, and exactly one non-empty CipherValue. Any
		/// breach throws ArgumentException, and blocks replaced before the failure stay replaced.
		/// </summary>
		private void decryptCDSEdit(XmlDocument cdsEdit)
		{
			XmlElement cda = cdsEdit.DocumentElement;
			if(cda==null)
				throw new System.ArgumentException("ClinicalDocument root missing");

			XmlNodeList encElems = cda.GetElementsByTagName("EncryptedData",XML_ENCRYPTION);

			//loop through all enc elements
			if(encElems!=null)
			{
				// GetElementsByTagName returns a live list, so replacing an element removes it
				// from the list. Walking from the last index down keeps the earlier, unvisited
				// positions unchanged: with 3 blocks, i runs 2, 1, 0 and each replace only shrinks
				// the tail.
				for(int i=encElems.Count-1;i>=0;i--)
				{
					XmlElement encElem = (XmlElement)encElems.Item(i);
		
					XmlNodeList encTypes = encElem.GetElementsByTagName("EncryptionMethod",XML_ENCRYPTION);

					if(encTypes==null || encTypes.Count==0)
						throw new System.ArgumentException("EncryptionMethod Missing");

					if(encTypes.Count>1)
						throw new System.ArgumentException("Expects only one EncryptionMethod per EncryptedData element");

					XmlElement encType = (XmlElement)encTypes.Item(0);

					// GetAttribute returns an empty string when id is absent, so the Length test
					// is the check that catches a missing id.
					string encoding = encType.GetAttribute("id");
					if(encoding==null || encoding.Length==0)
						throw new System.ArgumentException("Encryption id missing from EncryptionMethod element");

					byte[] key = getCdsEncryptionKey(encoding);
					if(key==null)
						throw new System.ArgumentException("Unkown key ID " + encoding);

					XmlNodeList cipherValues = encElem.GetElementsByTagName("CipherValue",XML_ENCRYPTION);
					if(cipherValues==null || cipherValues.Count==0)
						throw new System.ArgumentException("CipherValue Missing");

					if(cipherValues.Count>1)
						throw new System.ArgumentException("Expects only one CipherValue per EncryptedData element");

					XmlElement cipherValue = (XmlElement)cipherValues.Item(0);
					string cipherText = cipherValue.InnerText;
					if(cipherText == null || cipherText.Length == 0)
						throw new System.ArgumentException("CipherValue is empty");

					// The decrypted text must be well-formed XML with a single root element,
					// because it is loaded below as a whole document.
					string plainText = CryptoTools.decrypt3des(cipherText, key);
					if(plainText == null || plainText.Length == 0)
						throw new System.ArgumentException("Decrypted CipherValue is empty");

					try
					{
						//package the plain text XML into a document
						XmlDocument plainTextDoc = new XmlDocument();
						plainTextDoc.XmlResolver = null;
						plainTextDoc.LoadXml(plainText);
						XmlElement plainTextElem = plainTextDoc.DocumentElement;

						//import the plain text XML into our clinical document
						XmlNode import = cdsEdit.ImportNode(plainTextElem,true);

						//replace the encrpyted portion with the clear text
						XmlNode parentNode = encElem.ParentNode;
						parentNode.ReplaceChild(import,encElem);
					}
					catch(XmlException e)
					{
						throw new System.ArgumentException("Decrypted CipherValue is not proper XML",e);
					}
				}
			}
		}

	    /// <summary>
	    /// Order matters here. Decryption runs before the cleaner so the stylesheet sees clear XML,
	    /// and the cleaned output then goes through convertCdaToCda to reach this instance's
	    /// version. removeAllmmExtensions chooses the complete cleaner over the basic one.
	    /// </summary>
	    private XmlDocument convertCdsEditToCda(XmlDocument cdsEdit, bool removeAllmmExtensions, bool keepHiddenElements)
	    {
			//locate the CdsEdit to CDA conversion stylesheet
			XPathDocument conformer = null;
			if(removeAllmmExtensions==true)
			{
				conformer = loadCompleteCdaCleaner();
				if(conformer == null)
					throw new System.Exception("Complete CdsEdit to Cda conversion resource missing");
			}
			else
			{
				conformer = loadBasicCdaCleaner();
				if(conformer == null)
					throw new System.Exception("Basic CdsEdit to Cda conversion resource missing");
			}

			decryptCDSEdit(cdsEdit);

			// The stylesheet is compiled anew on every call from the cached XPathDocument; only
			// the parsed source is reused.
			XslTransform trans = new XslTransform();
			trans.Load(conformer.CreateNavigator(), null, null);

			XmlDocument output = new XmlDocument();
			output.PreserveWhitespace=true;
			{
				XsltArgumentList pList = new XsltArgumentList();
				// The stylesheet receives the string "true" or "false" in the empty namespace, not
				// a boolean.
				pList.AddParam("keepHiddenElements",string.Empty,keepHiddenElements?"true":"false");
				// Transform returns an XmlReader over the result, which Load consumes; the null
				// resolver stops the stylesheet from loading external documents.
				output.Load(trans.Transform(cdsEdit, pList, (XmlResolver)null));
			}

			output = this.convertCdaToCda(output);
			
			return output;
		}

	    /// <summary>
	    /// A V2 instance upgrades R2B2 input and a V2B2 instance downgrades R2 input. It decrypts
	    /// again before transforming, so it also accepts documents that still hold EncryptedData.
	    /// </summary>
	    private XmlDocument convertCdaToCda(XmlDocument cdsEdit)
	    {
			//locate the CDA version conversion stylesheet
			XPathDocument conformer = null;
			if(version_ == Version.V2)
			{
				conformer = loadCdaConformerR2B2toR2();
				if(conformer == null)
					throw new System.Exception("Cda R2B2 to R2 conversion resource missing");
			}
			else if(version_ == Version.V2B2)
			{
				conformer = loadCdaConformerR2toR2B2();
				if(conformer == null)
					throw new System.Exception("Cda R2 to R2B2 conversion resource missing");
			}
			else
			{
				throw new System.Exception("Requested version conversion unsupported");
			}

			decryptCDSEdit(cdsEdit);

			XslTransform trans = new XslTransform();
			trans.Load(conformer.CreateNavigator(), null, null);

			XmlDocument output = new XmlDocument();
			output.PreserveWhitespace=true;
			output.Load(trans.Transform(cdsEdit, null, (XmlResolver)null));
			
			return output;
		}

		/// <summary>
		/// Builds the seed XML for a new document. If the job has no dictation time, the current
		/// local time is written back into job.dictationTime, so later calls with the same job
		/// reuse that stamp. A null job throws NullReferenceException.
		/// </summary>
		public string generateBlankDocument(Job job)
		{
			HL7Cda seed;
			if(version_ == Version.V2B2)
			{
				seed = new HL7CdaV2B2();
			}
			else if(version_ == Version.V2)
			{
				seed = new HL7CdaV2();
			}
			else
			{
				throw new System.Exception("Illegal CDA version " + version_);
			}
            
			//set time stamp
			Time time = job.dictationTime;
			if(null == time)
			{
				time = TimeTools.construct(System.DateTime.Now);

				job.dictationTime = time;
			}
			seed.EffectiveTime = job.dictationTime;

			//set dictator
			ObjectId dictatorId = job.author;
			// With no author on the job, seed.Author is left unassigned.
			if(dictatorId != null)
			{
				AuthorProfile authorInfo = new AuthorProfile();
				authorInfo.objectId = dictatorId;
				seed.Author = authorInfo;
			}

			//fill in job info
			JobInfo info = job.jobInfo;
			if(info != null)
			{
				//add patient
				Patient p = new Patient();
				p.name = info.patientName;
				p.id = info.patientId;
				p.birthTime = info.patientDateOfBirth;
				if(info.patientGender != null)
				{
					CodedValue gender = new CodedValue();
					gender.code = info.patientGender;
					// The gender string is used unchanged as the code under this fixed code system
					// and is not checked against any list.
					gender.codeSystem = "2.16.840.1.113883.5.1";
					p.administrativeGenderCode = gender;
				}
				// A Patient is attached only when at least one of name, id, birth time or gender
				// is set; for example, a JobInfo with only a worktype leaves seed.Patient
				// unassigned.
				if(p.name != null || p.id != null || p.birthTime != null || p.administrativeGenderCode != null)
				{
					seed.Patient = p;
				}

				//worktype
				seed.Worktype = info.worktype;

				//clientinfo
				if(info.clientInfo != null)
				{
					seed.CustomProperties = info.clientInfo;
				}
			}

			// Every blank document starts at version 1.
			seed.VersionNumber = 1;
			
			return seed.AsXmlString();
		}

		private void validateCda(XmlDocument cda)
		{
			throw new System.Exception("Not implemented yet");
		}

		/// <summary>
		/// Double-checked loading: the resource stream is opened before the lock and closed in
		/// finally even when another thread filled the field first, so a thread that loses the race
		/// only wastes one open.
		/// </summary>
		private XPathDocument loadCompleteCdaCleaner()
		{
			if(completeCleaner_ == null)
			{
				Stream cdaCleanerStream = getCompleteCdaCleanerResource();
				try
				{
					lock(syncRoot_)
					{
						if(completeCleaner_ == null)
						{
							completeCleaner_ = new XPathDocument(cdaCleanerStream);
						}
					}
				}
				finally
				{
					cdaCleanerStream.Close();
				}
			}

			return completeCleaner_;
		}

		/// <summary>
		/// Throws instead of returning null when the manifest lacks the resource, so the load
		/// methods never receive a null stream.
		/// </summary>
		private Stream getCompleteCdaCleanerResource()
		{
			//find resource name
			string resName = getResource(version_, "CDA_Cleaner_Complete.xsl");
			if(resName == null)
				throw new System.Exception("No resource for CompleteCdaCleaner, version " + version_);

			//get reference to resource
			Assembly execAsm = this.GetType().Assembly;
			Stream resStream = execAsm.GetManifestResourceStream(resName);
			if(resStream == null)
				throw new System.Exception("CompleteCdaCleaner resource missing");

			return resStream;
		}

		/// <summary>
		/// Same pattern as loadCompleteCdaCleaner, caching the basic cleaner.
		/// </summary>
		private XPathDocument loadBasicCdaCleaner()
		{
			if(basicCleaner_ == null)
			{
				Stream cdaCleanerStream = getBasicCdaCleanerResource();
				try
				{
					lock(syncRoot_)
					{
						if(basicCleaner_ == null)
						{
							basicCleaner_ = new XPathDocument(cdaCleanerStream);
						}
					}
				}
				finally
				{
					cdaCleanerStream.Close();
				}
			}

			return basicCleaner_;
		}

		private Stream getBasicCdaCleanerResource()
		{
			//find resource name
			string resName = getResource(version_, "CDA_Cleaner_Basic.xsl");
			if(resName == null)
				throw new System.Exception("No resource for BasicCdaCleaner, version " + version_);

			//get reference to resource
			Assembly execAsm = this.GetType().Assembly;
			Stream resStream = execAsm.GetManifestResourceStream(resName);
			if(resStream == null)
				throw new System.Exception("BasicCdaCleaner resource missing");

			return resStream;
		}

		/// <summary>
		/// Same pattern, caching the stylesheet used by V2 instances.
		/// </summary>
		private XPathDocument loadCdaConformerR2B2toR2()
		{
			if(conformerR2B2toR2_ == null)
			{
				Stream ccr2b2to2Stream = getCdaR2B2toR2Resource();
				try
				{
					lock(syncRoot_)
					{
						if(conformerR2B2toR2_ == null)
						{
							conformerR2B2toR2_ = new XPathDocument(ccr2b2to2Stream);
						}
					}
				}
				finally
				{
					ccr2b2to2Stream.Close();
				}
			}

			return conformerR2B2toR2_;
		}

		/// <summary>
		/// Same pattern, caching the stylesheet used by V2B2 instances.
		/// </summary>
		private XPathDocument loadCdaConformerR2toR2B2()
		{
			if(conformerR2toR2B2_ == null)
			{
				Stream ccr2b2to2Stream = getCdaR2toR2B2Resource();
				try
				{
					lock(syncRoot_)
					{
						if(conformerR2toR2B2_ == null)
						{
							conformerR2toR2B2_ = new XPathDocument(ccr2b2to2Stream);
						}
					}
				}
				finally
				{
					ccr2b2to2Stream.Close();
				}
			}

			return conformerR2toR2B2_;
		}

		private Stream getCdaR2B2toR2Resource()
		{
			//find resource name
			string resName = getResource(version_, "UpdateCDA_r2b2_to_r2.xslt");
			if(resName == null)
				throw new System.Exception("No resource for R2B2toR2");

			//get reference to resource
			Assembly execAsm = this.GetType().Assembly;
			Stream resStream = execAsm.GetManifestResourceStream(resName);
			if(resStream == null)
				throw new System.Exception("Cda R2B2toR2 resource missing");

			return resStream;
		}

		private Stream getCdaR2toR2B2Resource()
		{
			//find resource name
			string resName = getResource(version_, "DowngradeCDA_r2_to_r2b2.xslt");
			if(resName == null)
				throw new System.Exception("No resource for CdaR2toR2B2");

			//get reference to resource
			Assembly execAsm = this.GetType().Assembly;
			Stream resStream = execAsm.GetManifestResourceStream(resName);
			if(resStream == null)
				throw new System.Exception("Cda R2toR2B2 resource missing");

			return resStream;
		}

		/// <summary>
		/// The stream holds the UTF-8 bytes and starts at position 0, ready for the Stream
		/// overloads; a null string throws ArgumentNullException from GetBytes.
		/// </summary>
		public static Stream stringToStream(string str)
		{
			byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(str);
			MemoryStream strStr = new MemoryStream(strBytes);
			return strStr;
		}

		private string getResource(Version v, string res)
		{
			string[] xs = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
			foreach ( string s in xs ) {
				Console.WriteLine( "!{0}", s );
			}
			// The result is this prefix followed by res, for example
			// "SyteLio.cda.xslt.CDA_Cleaner_Basic.xsl", and it is never null.
			string ret = "SyteLio.cda.xslt.";
			ret += res;

			return ret;
		}

		private XmlDocument transform(XmlDocument doc, XmlDocument stylesheet)
		{
			XmlDocument Result = null;
	    
			//Load the Xslt.
			XslTransform style = new XslTransform();
			style.Load(stylesheet, null, null);

			//Params list
			XsltArgumentList xslParams = new XsltArgumentList();

			//transform doc
			MemoryStream ms = new MemoryStream(100000);
			try
			{
				style.Transform(doc, xslParams, ms, null);
				ms.Seek(0, SeekOrigin.Begin);

				//Load it into an XmlDocument instance
				Result = new XmlDocument();
				Result.PreserveWhitespace=true;
				Result.Load(ms);
			}
			finally
			{
				//close the output stream
				ms.Close();
			}

			return Result;
		}
	}
}
