/*
 * Reads settings from a bracket-sectioned text configuration file, and every call rereads the
 * whole file. Each lookup splits the text on '[' so that each piece begins with a section header.
 * It picks a piece by a keyword that the piece contains or starts with, then splits that piece
 * into lines, skipping lines that hold ']' (the header among them) and, in most lookups, lines
 * starting with ';'. getXSLFriendlynames fills the stylesheet list that getXSLfilename and
 * getXSLParameters read. It must run before them, because until then that list is null.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;

namespace GarlaVik
{
    class XSLConfig
    {
        /// <summary>
        /// Every method rereads this file, so edits on disk show up on the next call.
        /// </summary>
        private string _configPath;

        /// <summary>
        /// Raw lines of the HTML section in file order, filled only by getXSLFriendlynames; the int
        /// overloads index into this order.
        /// </summary>
        private ArrayList _xsltfiles;
        /// <summary>
        /// Rebuilt on each getTargetScripts call.
        /// </summary>
        private ArrayList _targetScripts;

        #region Public methods

        #region Constructor
        public XSLConfig(string configPath)
        {
            _configPath = configPath;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Takes the first TABS line starting with tabname and reads its value after '=' through
        /// Convert.ToInt32 and then Convert.ToBoolean, so any nonzero number means true. For
        /// example, "Input=1\r" gives 1 and so true, and "Input=0" gives false. Without a TABS
        /// section or a matching line the result is false, and a non-numeric value makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public bool DisplayScriptTab(string tabname)
        {
            bool retVal = false;

            string type;

            string nocontent = File.ReadAllText(_configPath);

            string[]_nocontent1 = nocontent.Split('[');

            foreach (string _nc in _nocontent1)
            {
                if (_nc.Contains("TABS"))
                {
                    string[] _alist = _nc.Split('\n');

                    foreach (string _a in _alist)
                    {
                        // This is a prefix match, so tabname "Out" also matches "Output=1".
                        if ((_a.Length > 3) && (!_a.StartsWith(";")) && (!_a.Contains("]")) && (_a.StartsWith(tabname)))
                        {
                            string[] _xslp = _a.Replace("\r", "").Split('=');
                            type = _xslp[1];
                            int tabval = Convert.ToInt32(type);

                            retVal = Convert.ToBoolean(tabval);

                            break;
                        }
                    }
                    // Only the first piece containing TABS is searched, even when no line in it
                    // matched.
                    break;
                }
            }
            return retVal;
        }

        #region getTargetScripts
        /// <summary>
        /// Function:   getTargetScripts()
        /// Purpose:    Extract the list of input/output tab options
        /// </summary>
        /// <param></param>
        /// <returns>ArrayList</returns>
        public ArrayList getTargetScripts()
        {
            // Lines are kept whole, not split or trimmed, so with CRLF endings each entry still
            // ends in '\r'.
            _targetScripts = new ArrayList();
            string xsldetails = File.ReadAllText(_configPath);
            string[] _xsldetails = xsldetails.Split('[');

            foreach (string _f in _xsldetails)
            {
                if (_f.Contains("SCRIPTS"))
                {
                    string[] _files = _f.Split('\n');

                    foreach (string name in _files)
                    {
                        if ((name.Length > 3) && (!name.StartsWith(";")) && (!name.Contains("]")))
                        {

                            _targetScripts.Add(name);

                        }
                    }
                    break;
                }
            }
            return _targetScripts;
        }
        #endregion

        #region getXSLParameters
        /// <summary>
        /// Function:   getXSLParameters(string)
        /// Purpose:    Extract any param Name/values associated with the XSL
        /// </summary>
        /// <param name="fileDescription">String, XSL File name</param>
        /// <returns>Hashtable</returns>
        public Hashtable getXSLParameters(string fileDescription)
        {
            // Uses the first stylesheet entry that starts with fileDescription and holds both ':'
            // and ','. It splits that entry's second '=' field on ',' and turns each piece with
            // ':' into a trimmed key and value. For example, " codebook.xsl, lang:en, mode:full\r"
            // gives lang=en and mode=full, and the stylesheet name is skipped because it has no
            // ':'. If nothing matches, the table comes back empty.
            Hashtable retVal = new Hashtable();

            foreach (string _x in _xsltfiles)
            {
                if ((_x.StartsWith(fileDescription)) && (_x.Contains(":")) && (_x.Contains(",")))
                {
                    string[] _xslp = _x.Split('=');

                    string _xsltparms = _xslp[1];

                    if (_xsltparms.Contains(","))
                    {
                        string[] _xp1 = _xsltparms.Split(',');

                        foreach (string _xp2 in _xp1)
                        {
                            if (_xp2.Contains(":"))
                            {
                                string[] _xp3 = _xp2.Split(':');

                                // Hashtable.Add throws on a repeated key, and only the text before
                                // a second ':' becomes the value.
                                retVal.Add(_xp3[0].Trim(), _xp3[1].Trim());
                            }
                        }
                    }
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Parses the same way for the entry at fileIndex, which follows the order that
        /// getXSLFriendlynames returned names in. An index outside the list makes ArrayList throw.
        /// </summary>
        public Hashtable getXSLParameters(int fileIndex)
        {
            Hashtable retVal = new Hashtable();

            string _x = _xsltfiles[fileIndex].ToString();

            string[] _xslp = _x.Split('=');

            string _xsltparms = _xslp[1];

            // Put xsltparms in hash table rather than as a single string
            if (_xsltparms.Contains(","))
            {
                string[] _xp1 = _xsltparms.Split(',');

                foreach (string _xp2 in _xp1)
                {
                    if (_xp2.Contains(":"))
                    {
                        string[] _xp3 = _xp2.Split(':');

                        retVal.Add(_xp3[0].Trim(), _xp3[1].Trim());
                    }
                }
            }
            return retVal;
        }
        #endregion

        #region getXSLfilename
        /// <summary>
        /// Function:   getXSLfilename()
        /// Purpose:    Extract the XSL stylesheet associated with the picklist index
        /// </summary>
        /// <param name="XSLfiledesc">String, A description of the XSL file</param>
        /// <returns>String</returns>
        public string getXSLfilename(string XSLfiledesc)
        {
            // Returns the second '=' field of the first entry starting with XSLfiledesc, cut at
            // its first comma and trimmed, which also drops a trailing '\r'. For example,
            // "Codebook = codebook.xsl, lang:en" gives "codebook.xsl", and an entry without
            // parameters gives its whole value. If nothing matches, it returns "".
            string retVal = "";
            foreach (string x in _xsltfiles)
            {
                if (x.StartsWith(XSLfiledesc))
                {
                    string[] _xslp = x.Split('=');

                    string _xslname = _xslp[1];
                    if (_xslname.Contains(","))
                    {
                        string[] _xp1 = _xslname.Split(',');
                        retVal = _xp1[0];
                    }
                    else
                    {
                        retVal = _xslname;
                    }
                    break;
                }
            }
            return retVal.Trim();
        }

        public string getXSLfilename(int fileIndex)
        {
            string retVal = "";

            string x = _xsltfiles[fileIndex].ToString();

            string[] _xslp = x.Split('=');

            string _xslname = _xslp[1];
            if (_xslname.Contains(","))
            {
                string[] _xp1 = _xslname.Split(',');

                retVal = _xp1[0];
            }
            else
            {
                retVal = _xslname;
            }
            

            return retVal.Trim();
        }
        #endregion

        #region getXSLFriendlynames
        /// <summary>
        /// Function:   getXSLFriendlynames()
        /// Purpose:    Extract the list of descriptions for the XSL stylesheets from the config file
        /// </summary>
        /// <param name="language">String, the currently selected eligible language</param>
        /// <returns>ArrayList</returns>
        public ArrayList getXSLFriendlynames(string language)
        {
            // Rebuilds the stylesheet list from the first piece containing "HTML" and returns one
            // display name per kept line in the same order, so a picklist position equals the
            // index the int overloads take. When the file is missing, the list is still reset and
            // left empty.
            ArrayList retVal = new ArrayList();
            _xsltfiles = new ArrayList();

            if (File.Exists(_configPath))
            {
                string xsldetails = File.ReadAllText(_configPath);

                string[] _xsldetails = xsldetails.Split('[');

                foreach (string _f in _xsldetails)
                {
                    // This allows removal of the XSL stylesheet buttons section of a custom configuration file.
                    if (_f.Contains("HTML"))
                    {
                        string[] _files = _f.Split('\n');

                        foreach (string _name in _files)
                        {
                            // A line left out here is left out of both lists, so they stay
                            // aligned.
                            if ((_name.Length > 4) && (!_name.StartsWith(";")) && (!_name.Contains("]")))
                            {
                                string[] _xsl = _name.Split('=');

                                string _keyName = _xsl[0];
                                _xsltfiles.Add(_name);
                               
                                // For "en" the key before '=' is shown as it is; any other
                                // language looks up a translation, which rereads the file once per
                                // entry.
                                if (language.Equals("en")) { retVal.Add(_keyName.Trim()); } else 
                                { 
                                    retVal.Add(getLanguageFriendlyName(_keyName.Trim(), language)); 
                                }
                            }
                        }
                        break;
                    }
                }
            }
            return retVal;
        }

        #region getLanguageFriendlyName
        /// <summary>
        /// Function:   getLanguageFriendlyName()
        /// Purpose:    Extract the description names for the XSL stylesheets from the config file
        /// </summary>
        /// <param name="name">String, the XSL filename</param>
        /// <param name="language">String, the currently selected eligible language</param>
        /// <returns>String</returns>
        private string getLanguageFriendlyName(string name, string language)
        {
            // Returns the translation of name from the section headed "[NAMES=" plus language, or
            // name itself when that section or a line for it is missing. The text is cut at the
            // first such header, so a line "Codebook=Kodebok\r" gives "Kodebok" for "Codebook".
            string retVal = name;

            // This is the only lookup that decodes the file with Encoding.Default.
            string xsldetails = new StreamReader(_configPath, Encoding.Default).ReadToEnd();
            int namesIndex = xsldetails.IndexOf("[NAMES=" + language);
            if (namesIndex < 0) return retVal;
            xsldetails = xsldetails.Substring(namesIndex);

            string[] _xsldetails = xsldetails.Split('[');

            foreach (string x in _xsldetails)
            {
                if (x.Contains("NAMES=" + language))
                {
                    string[] _files = x.Split('\n');

                    foreach (string _n in _files)
                    {
                        // Comment lines are not skipped here, and the first line starting with
                        // name wins.
                        if (_n.StartsWith(name))
                        {
                            string[] _xsl = _n.Split('=');

                            retVal = _xsl[1];
                            retVal = retVal.Replace("\r", "").Trim();
                            break;
                        }
                    }
                    break;
                }
            }
            return retVal;
        }
        #endregion
        #endregion

        #region getHelpFile
        /// <summary>
        /// Function:   getHelpFile()
        /// Purpose:    Extract the HTML help file specified in the configuration file
        /// </summary>
        /// <param>None</param>
        /// <returns>String</returns>
        public string getHelpFile()
        {
            // No loop breaks here, so the last qualifying line of the last piece containing "HELP"
            // is returned with '\r' removed. It returns "" when the file or such a line is
            // missing.
            string retVal = "";
            if (File.Exists(_configPath))
            {
                string help = new StreamReader(_configPath).ReadToEnd();

                string[] _helpfile = help.Split('[');

                foreach (string x in _helpfile)
                {
                    if (x.Contains("HELP"))
                    {
                        string[] _files = x.Split('\n');

                        foreach (string _f in _files)
                        {
                            if ((_f.Length > 4) && (!_f.StartsWith(";")) && (!_f.Contains("]")))
                            {
                                retVal = _f.Replace("\r", "");
                            }
                        }
                    }
                }
            }
            return retVal;
        }
        #endregion

        #region getDescription
        /// <summary>
        /// Function:   getDescription()
        /// Purpose:    Extract the description of the configuration file purpose (for display)
        /// </summary>
        /// <param name="language">String, the currently selected eligible language</param>
        /// <returns>String</returns>
        public string getDescription(string language)
        {
            // Appends every line longer than two characters from each section whose header starts
            // with "DESCRIPTION=" plus language, removing '\r' but adding no separator. For
            // example, "Line one\r" and "Line two\r" give "Line oneLine two". Lines starting with
            // ';' are kept, and several matching sections are joined in file order.
            string retVal = "";
            if (File.Exists(_configPath))
            {
                string config = new StreamReader(_configPath).ReadToEnd();

                string[] _desc = config.Split('[');

                foreach (string x in _desc)
                {
                    if (x.StartsWith("DESCRIPTION="+language))
                    {
                        string[] _files = x.Split('\n');

                        foreach (string _f in _files)
                        {
                            if (!_f.Contains("]"))
                            {
                                if (_f.Length > 2)
                                {
                                    retVal = retVal + _f.Replace("\r", "");
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }
        #endregion

        #endregion

        #endregion
    }
}
