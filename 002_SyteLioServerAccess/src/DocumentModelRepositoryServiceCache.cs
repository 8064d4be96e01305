/*
 * Wraps a SOAP client for a document model repository web service, passing each public call to the
 * matching proxy method and adding logging, timing and error handling around it. The constructor
 * builds one proxy with pre-authenticated network credentials, and every later method uses that
 * shared instance. Each call follows the same path: a best-effort entry trace, a timed proxy call,
 * and a timing trace. If the proxy call throws, the exception is reported and the method returns
 * its default result instead; most methods also show the user a warning. When the DMLog setting is
 * true, most methods then write an extra trace of the request and response; nothing is kept
 * between calls, so every result comes straight from the server.
 */
using System;
using System.Data;
using System.Web.Services.Protocols;

using SyteLio.ErrorReporting;

using EvnoRex.Controls;
using EvnoRex.ConfigurationManager;


namespace SyteLio.ServerAccess {
  public class DocumentModelRepositoryServiceCache {
    /// <summary>
    /// The one proxy shared by all methods. It stays null if the constructor's creation step
    /// throws; every later proxy call then throws NullReferenceException inside its guarded block
    /// and is reported like a server failure.
    /// </summary>
    private WSDocumentModelRepositoryImplService docModels_;

    /// <summary>
    /// Creates the proxy for the given endpoint and attaches the credentials. A failure is reported
    /// and warned about instead of propagating, so construction itself always completes.
    /// </summary>
    public DocumentModelRepositoryServiceCache(string url, string userId, string userPwd) {

        try {
          this.docModels_ = new WSDocumentModelRepositoryImplService(url);
          docModels_.Credentials = new System.Net.NetworkCredential(userId, userPwd);
          // PreAuthenticate makes the client send the credentials with the first request instead
          // of waiting for an authentication challenge.
          docModels_.PreAuthenticate = true;
        } catch (System.Exception ex) {
          ErrorUtil.ReportSilentException(ex);
          Util.ShowWarningOnInternetException(ex,false);  // don't rethrow
        }

        try {
          // The DMLog setting is read as text with a default of "False". Convert.ToBoolean accepts
          // only true or false in any letter case, so a value such as "yes" throws
          // FormatException, which the catch below reports without failing the constructor.
          if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
            ErrorUtil.ReportSilentMsg("****DMLog: DocumentModelRepositoryCache initialized for " + url + " with User" + userId);
          }
        } catch (System.Exception ex) {
          ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
        }
    }

    /// <summary>
    /// Returns the abbreviation map text for the given id, or null if the call fails. Unlike the
    /// other lookups, it reports failures with no warning to the user and writes no DMLog trace.
    /// </summary>
    public string fetchAbbreviationMap(ObjectId oid){
      // The entry trace sits in an empty catch, so a failure while formatting the id can never
      // stop the service call that follows; the same pattern repeats in every method.
      try {
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.fetchAbbreviationMap oid=" + ObjectIdTools.toString(oid));
      } catch (Exception ex) {}
      // The elapsed time covers only the proxy call and its error handling. For example, t1 at
      // 10:00:00.000 and t2 at 10:00:00.250 log 250ms.
      DateTime t1 = DateTime.Now;
      string content = null;
      try {
         content = docModels_.fetchAbbreviationMap(oid);
      } catch (Exception ex) {
        ErrorUtil.ReportSilentException(ex);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.fetchAbbreviationMap: " + ts.TotalMilliseconds + "ms");
      return content;
    }

    /// <summary>
    /// Fetches the worktypes known for the id and returns null, with a network warning, when the
    /// call fails. A null result is distinct from an empty array, and the DMLog trace shows which
    /// one came back.
    /// </summary>
    public CodedValue[] listKnownWorktypes(ObjectId oid) {
      try {
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.listKnownWorktypes oid=" + ObjectIdTools.toString(oid));
      } catch (Exception ex) {}
      DateTime t1 = DateTime.Now;
      CodedValue[] codes = null;
      try {
        codes = docModels_.listKnownWorktypes(oid);
      } catch (Exception ex) {
        Util.ShowWarningOnInternetException(ex,true);
        ErrorUtil.ReportSilentException(ex);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.listKnownWorktypes: " + ts.TotalMilliseconds + "ms");
      try {
        if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
          ErrorUtil.ReportSilentMsg("****DMLog: listKnownWorktypes for " + ObjectIdTools.toString(oid));
          // A null array is logged on its own line because reading Length on it would throw and
          // end the trace.
          if(codes == null){
          ErrorUtil.ReportSilentMsg("****DMLog: --> returned null from server");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: --> returned " + codes.Length + " items");
            // Each entry is listed with its zero-based index; for example, three codes give lines
            // numbered 0., 1. and 2.
            for (int i = 0; i < codes.Length; i++) {
              ErrorUtil.ReportSilentMsg("****DMLog: --> " + i + ". code=" + codes[i].code + " codeSystem=" + codes[i].codeSystem + " displayName=" + codes[i].displayName);
            }
          }
        }
      } catch (System.Exception ex) {
        ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
      }

      return codes;
    }

    /// <summary>
    /// Forwards the location, worktype and speciality to the server's
    /// getMatchingCompleteModelParent and returns its DocumentModel, or null when the call fails.
    /// </summary>
    public DocumentModel getMatchingCompleteModelParent(ObjectId oid, CodedValue worktype, CodedValue speciality) {
      try {
        // This throws when worktype is null (reading its fields) or is not a SimpleCode (the
        // cast). The empty catch then skips only this trace, and the request still goes out.
        SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.getMatchingCompleteModelParent oid=" + ObjectIdTools.toString(oid) + "Worktype=" + ((SimpleCode)worktype).code + " " + ((SimpleCode)worktype).codeSystem + " " + worktype.displayName);        
      } catch (Exception ex) {}
      DateTime t1 = DateTime.Now;
      DocumentModel dm = null;
      try {
        dm = docModels_.getMatchingCompleteModelParent(oid, worktype, speciality);
      } catch (Exception ex) {
        Util.ShowWarningOnInternetException(ex,true);
        ErrorUtil.ReportSilentException(ex);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      try {
        SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.getMatchingCompleteModelParent: " + ts.TotalMilliseconds + "ms");
        // With a null dm, reading objectId throws here, so this line is skipped; the timing line
        // before it has already been written.
        SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>returned DocumentModel as OID=" + ObjectIdTools.toString(dm.objectId));
      } catch (Exception ex) {}
      // The full trace logs the request location, both codes and the returned model. Each nullable
      // part is checked first, so a null value prints a marker instead of aborting the rest of the
      // trace.
      try {
        if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
          ErrorUtil.ReportSilentMsg("****DMLog: getMatchingCompleteModelParent");
          ErrorUtil.ReportSilentMsg("****DMLog: Request Location: " + ObjectIdTools.toString(oid));
          if (worktype == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: Request Worktype = null");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: Request Worktype. code=" + worktype.code + " codeSystem=" + worktype.codeSystem + " displayName=" + worktype.displayName);
          }
          if (speciality == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: Request speciality = null");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: Request speciality. code=" + speciality.code + " codeSystem=" + speciality.codeSystem + " displayName=" + speciality.displayName);
          }
          if (dm == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: got null DM as result from server");
          } else {
            if (dm.worktype == null) {
              ErrorUtil.ReportSilentMsg("****DMLog: RETURN Worktype = null");
            } else {
              ErrorUtil.ReportSilentMsg("****DMLog: RETURN Worktype. code=" + dm.worktype.code + " codeSystem=" + dm.worktype.codeSystem + " displayName=" + dm.worktype.displayName);
            }
            ErrorUtil.ReportSilentMsg("****DMLog: RETURN oid = " + ObjectIdTools.toString(dm.objectId));
            // The model content is logged in full after a line break, so this trace can be large.
            ErrorUtil.ReportSilentMsg("****DMLog: RETURN content=\n" + dm.content);
          }
        }
      } catch (System.Exception ex) {
        ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
      }
      return dm;
    }

    /// <summary>
    /// Same flow as the parent lookup above, but forwarded to getMatchingCompleteModel. Here the
    /// timing line sits outside any try, and no returned-OID line is written outside the DMLog
    /// trace.
    /// </summary>
    public DocumentModel getMatchingCompleteModel(ObjectId oid, CodedValue worktype, CodedValue speciality) {
      try {
        // If worktype is null, the field reads throw and the empty catch skips the trace; the null
        // worktype is still passed to the server.
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.getMatchingCompleteModel oid=" + ObjectIdTools.toString(oid) + "code=" + worktype.code + " codeSystem=" + worktype.codeSystem + " displayName" + worktype.displayName);        
      } catch (Exception ex) {}
      DateTime t1 = DateTime.Now;
      DocumentModel dm = null;
      try {
        dm = docModels_.getMatchingCompleteModel(oid, worktype, speciality);
      } catch (Exception ex) {
        Util.ShowWarningOnInternetException(ex,true);
        ErrorUtil.ReportSilentException(ex);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.getMatchingCompleteModel: " + ts.TotalMilliseconds + "ms");
      try {
        if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
          ErrorUtil.ReportSilentMsg("****DMLog: getMatchingCompleteModel");
          ErrorUtil.ReportSilentMsg("****DMLog: Request Location: " + ObjectIdTools.toString(oid));
          if (worktype == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: Request Worktype = null");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: Request Worktype. code=" + worktype.code + " codeSystem=" + worktype.codeSystem + " displayName=" + worktype.displayName);
          }
          if (speciality == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: Request speciality = null");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: Request speciality. code=" + speciality.code + " codeSystem=" + speciality.codeSystem + " displayName=" + speciality.displayName);
          }
          if (dm == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: got null DM as result from server");
          } else {
            if (dm.worktype == null) {
              ErrorUtil.ReportSilentMsg("****DMLog: RETURN Worktype = null");
            } else {
              ErrorUtil.ReportSilentMsg("****DMLog: RETURN Worktype. code=" + dm.worktype.code + " codeSystem=" + dm.worktype.codeSystem + " displayName=" + dm.worktype.displayName);
            }
            ErrorUtil.ReportSilentMsg("****DMLog: RETURN oid = " + ObjectIdTools.toString(dm.objectId));
            ErrorUtil.ReportSilentMsg("****DMLog: RETURN content=\n" + dm.content);
          }
        }
      } catch (System.Exception ex) {
        ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
      }
      return dm;
    }

    /// <summary>
    /// Forwards to the server's getMatchingModel with the same arguments, the same null result on
    /// failure, and the same timing and DMLog trace as the two lookups above.
    /// </summary>
    public DocumentModel getMatchingModel(ObjectId oid, CodedValue worktype, CodedValue speciality) {
      try {
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.getMatchingModel oid=" + ObjectIdTools.toString(oid) + "code=" + worktype.code + " codeSystem=" + worktype.codeSystem + " displayName" + worktype.displayName);        
      } catch (Exception ex) {}
      DateTime t1 = DateTime.Now;
      DocumentModel dm = null;
      try {
        dm = docModels_.getMatchingModel(oid, worktype, speciality);
      } catch (Exception ex) {
        Util.ShowWarningOnInternetException(ex,true);
        ErrorUtil.ReportSilentException(ex);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      try {
        SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.getMatchingModel: " + ts.TotalMilliseconds + "ms");
        // As in the parent lookup, a null dm skips this OID line.
        SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>returned DocumentModel as OID=" + ObjectIdTools.toString(dm.objectId));
      } catch (Exception ex) {}
      try {
        if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
          ErrorUtil.ReportSilentMsg("****DMLog: getMatchingModel");
          ErrorUtil.ReportSilentMsg("****DMLog: Request Location: " + ObjectIdTools.toString(oid));
          if (worktype == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: Request Worktype = null");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: Request Worktype. code=" + worktype.code + " codeSystem=" + worktype.codeSystem + " displayName=" + worktype.displayName);
          }
          if (speciality == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: Request speciality = null");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: Request speciality. code=" + speciality.code + " codeSystem=" + speciality.codeSystem + " displayName=" + speciality.displayName);
          }
          if (dm == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: got null DM as result from server");
          } else {
            if (dm.worktype == null) {
              ErrorUtil.ReportSilentMsg("****DMLog: RETURN Worktype = null");
            } else {
              ErrorUtil.ReportSilentMsg("****DMLog: RETURN Worktype. code=" + dm.worktype.code + " codeSystem=" + dm.worktype.codeSystem + " displayName=" + dm.worktype.displayName);
            }
            ErrorUtil.ReportSilentMsg("****DMLog: RETURN oid = " + ObjectIdTools.toString(dm.objectId));
            ErrorUtil.ReportSilentMsg("****DMLog: RETURN content=\n" + dm.content);
          }
        }
      } catch (System.Exception ex) {
        ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
      }
      return dm;
    }


    /*
     * Replace &, <,>, ",  '  with &amp;  &lt; &gt; &quot; &apos;.  (so it will go over
     * to the server as acceptable xml)
     */
    private string sanitizeXmlString(string s) {
      // Null passes through unchanged, so an unset field stays null.
      if (s == null) return null;
      // The ampersand must be replaced first; otherwise the ampersands introduced by the later
      // entities would be escaped a second time. For example, "<" would become "&amp;lt;".
      string newold = s.Replace("&", "&amp;");
      // For example, Tom & "Jo" becomes Tom &amp; &quot;Jo&quot;. Text that already holds &lt; is
      // escaped again to &amp;lt;, so input must not be escaped beforehand.
      newold = newold.Replace("\"", "&quot;");
      newold = newold.Replace("\'", "&apos;");
      newold = newold.Replace("<", "&lt;");
      newold = newold.Replace(">", "&gt;");
      return newold;
    }
    /// <summary>
    /// Escapes, in place, the author, the description, the reason, and the code and code system of
    /// both the speciality and the worktype, then returns the same object it was given.
    /// authorSpeciality and worktype are read without a null check, so a missing one throws
    /// NullReferenceException and leaves the model partly escaped.
    /// </summary>
    private DocumentModel sanitizeXml(DocumentModel dm) {
      try {
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.sanitizeXml oid=" + ObjectIdTools.toString(dm.objectId));
      } catch (Exception ex) {}

      DateTime t1 = DateTime.Now;

      dm.author = sanitizeXmlString(dm.author);
      dm.authorSpeciality.code = sanitizeXmlString(dm.authorSpeciality.code);
      dm.authorSpeciality.codeSystem = sanitizeXmlString(dm.authorSpeciality.codeSystem);
      dm.description = sanitizeXmlString(dm.description);
      dm.reasonForChange = sanitizeXmlString(dm.reasonForChange);
      dm.worktype.code = sanitizeXmlString(dm.worktype.code);
      dm.worktype.codeSystem = sanitizeXmlString(dm.worktype.codeSystem);
      //content has already been sanitized by upper layers (and we want to send it out
      //as unescaped chacraters, so don't sanitize here
      
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.sanitizeXml: " + ts.TotalMilliseconds + "ms");


      return dm;
    }


    /// <summary>
    /// Sends the model, author and reason to the server under serviceOid and returns the id the
    /// server assigns. If saving fails, it returns null and the user gets a retry message box.
    /// </summary>
    public ObjectId persistModel(ObjectId serviceOid, DocumentModel dm, string author, string reason) {
      try {
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.persistModel oid=" + ObjectIdTools.toString(serviceOid));
        // These console lines cast the worktype to SimpleCode. A null dm or worktype, or another
        // CodedValue type, throws and is swallowed, so the save still runs.
        System.Console.WriteLine("WT Code = "+((SimpleCode)dm.worktype).code);
        System.Console.WriteLine("WT codeSystem="+((SimpleCode)dm.worktype).codeSystem);
        if(dm.worktype.displayName != null)
          System.Console.WriteLine("WT Dispname = "+dm.worktype.displayName);

      } catch (Exception ex) {}
      
      DateTime t1 = DateTime.Now;
      ObjectId oid = null;
      try {
        oid = docModels_.persistModel(serviceOid, dm, author, reason);
      } catch (Exception ex) {
        ErrorUtil.ReportSilentException(ex);
        // Unlike the lookups, a failed save shows a plain top-most message box instead of the
        // network warning.
        TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.",true);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      // The new id is logged with the elapsed time whether or not the save succeeded.
      ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.persistModel: " + ts.TotalMilliseconds + "ms  --> newOid=" + ObjectIdTools.toString(oid));
      try {
        // This trace writes the full content that was sent; a null dm would throw here and be
        // reported by the catch.
        if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
          ErrorUtil.ReportSilentMsg("****DMLog: persistModelContent for oid + " + ObjectIdTools.toString(serviceOid) + " =\n" + dm.content);
        }
      } catch (System.Exception ex) {
        ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
      }
      return oid;
    }

    /// <summary>
    /// Same flow as listKnownWorktypes, but forwarded to the server's listWorktypes: null with a
    /// warning on failure, and an indexed DMLog listing of each returned code.
    /// </summary>
    public CodedValue[] listWorktypes(ObjectId oid) {
      try {
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.listWorktypes oid=" + ObjectIdTools.toString(oid));
      } catch (Exception ex) {}
      DateTime t1 = DateTime.Now;
      CodedValue[] result = null;
      try {
        result = docModels_.listWorktypes(oid);
      } catch (Exception ex) {
        Util.ShowWarningOnInternetException(ex,true);
        ErrorUtil.ReportSilentException(ex);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.listWorktypes: " + ts.TotalMilliseconds + "ms");
      try {
        if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
          ErrorUtil.ReportSilentMsg("****DMLog: ListWorktypes for " + ObjectIdTools.toString(oid));
          if(result == null){
            ErrorUtil.ReportSilentMsg("****DMLog: --> returned null from server");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: --> returned " + result.Length + " items");
            for (int i = 0; i < result.Length; i++) {
              ErrorUtil.ReportSilentMsg("****DMLog: --> " + i + ". code=" + result[i].code + " codeSystem=" + result[i].codeSystem + " displayName=" + result[i].displayName);
            }
          }
        }
      } catch (System.Exception ex) {
        ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
      }

      return result;
    }

    /// <summary>
    /// Deletes one model by id. For one fixed root value, it refuses outright: a modal warning
    /// dialog is shown and the method returns before any logging or server call.
    /// </summary>
    public void deleteModel(ObjectId oid) {
      // The check compares only the root string, by content, so any id with this root is refused
      // whatever its other fields hold.
      if (oid.root == "2.16.840.1.113883.3.21") {
          TopMostOkMessageBox messageBox = new TopMostOkMessageBox();
          messageBox.Warning = true;
          messageBox.Text = "Cannot Delete";
          messageBox.Message =  "Cannot delete document models from the WelreVan root.  Please contact WelreVan support and report this message.";
          messageBox.ShowDialog();
          return;
      }

      try {
        if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
          ErrorUtil.ReportSilentMsg("****DMLog: deleteModel " + ObjectIdTools.toString(oid));
        }
      } catch (System.Exception ex) {
        ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
      }

      
      try {
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.deleteModel oid=" + ObjectIdTools.toString(oid));
      } catch (Exception ex) {}
      DateTime t1 = DateTime.Now;
      try {
        // check that the document exists on the server before attempting to delete it;
        // some environments throw an exception here which must be caught
        this.docModels_.getModel(oid);
        // Runs only if getModel returned without throwing.
        this.docModels_.deleteModel(oid);
      } catch (Exception ex) {
        ErrorUtil.ReportSilentException(ex);

        string suffix = "";
        // A failure in either the existence check or the delete lands here. When the fault message
        // names NoSuchElementException, the user is told the version may already have been
        // deleted, and that sentence is inserted before "Please try again."
        if(ex.Message.Contains("java.util.NoSuchElementException")){
          suffix = "The selected version of the Document Model may have already been deleted by another user.  ";
        }
        TopMostOkMessageBox.Show("Warning", "Could not delete data from the server.  " + suffix + "Please try again.",true);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.deleteModel: " + ts.TotalMilliseconds + "ms");
    }
    /// <summary>
    /// Deletes the models under root that match the worktype and speciality. It uses the same root
    /// refusal, existence check and error message as deleteModel; its existence check calls
    /// getModel on root itself.
    /// </summary>
    public void deleteModels(ObjectId root, CodedValue worktype, CodedValue speciality){
      if (root.root == "2.16.840.1.113883.3.21") {
          TopMostOkMessageBox messageBox = new TopMostOkMessageBox();
          messageBox.Warning = true;
          messageBox.Text = "Cannot Delete";
          messageBox.Message =  "Cannot delete document models from the WelreVan root.  Please contact WelreVan support and report this message.";
          messageBox.ShowDialog();
          return;
      }

      
      
      try {
        if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
          ErrorUtil.ReportSilentMsg("****DMLog: deleteModels root=" + ObjectIdTools.toString(root));
          if (worktype == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: Request Worktype = null");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: Request Worktype. code=" + worktype.code + " codeSystem=" + worktype.codeSystem + " displayName=" + worktype.displayName);
          }
          if (speciality == null) {
            ErrorUtil.ReportSilentMsg("****DMLog: Request speciality = null");
          } else {
            ErrorUtil.ReportSilentMsg("****DMLog: Request speciality. code=" + speciality.code + " codeSystem=" + speciality.codeSystem + " displayName=" + speciality.displayName);
          }
        }
      } catch (System.Exception ex) {
        ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
      }
      
      
      try {
        // worktype.code is read without a check, so a null worktype skips this trace, though it is
        // still forwarded to the server.
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.deleteModels wt=" + worktype.code + " OID=" + ObjectIdTools.toString(root));
      } catch (Exception ex) {}
      DateTime t1 = DateTime.Now;
      try {
        // check that the document exists on the server before attempting to delete it;
        // some environments throw an exception here which must be caught
        this.docModels_.getModel(root);
        this.docModels_.deleteModels(root, worktype, speciality);
      } catch (Exception ex) {
        ErrorUtil.ReportSilentException(ex);
        string suffix = "";
        if(ex.Message.Contains("java.util.NoSuchElementException")){
          suffix = "The Document Model may have already been deleted by another user.  ";
        }
        TopMostOkMessageBox.Show("Warning", "Could not delete data from the server.  " + suffix + "Please try again.",true);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.deleteModels: " + ts.TotalMilliseconds + "ms");
    }

    /// <summary>
    /// Returns the change-log text for the root, worktype and speciality, or null with a network
    /// warning when the call fails.
    /// </summary>
    public string getChangeLogHistory(ObjectId root, CodedValue worktype, CodedValue speciality) {

      try {
        // Only the worktype code is traced; a null worktype throws and the trace is skipped.
        ErrorUtil.ReportSilentMsg(">>>DocumentModelRepositoryServiceCache.getChangeLogHistory wt=" + worktype.code);
      } catch (Exception ex) {}
      DateTime t1 = DateTime.Now;
      string history = null;
      try {
        history = docModels_.getChangeLogHistory(root, worktype, speciality);
      } catch (Exception ex) {
        EvnoRex.Controls.Util.ShowWarningOnInternetException(ex, true);
        ErrorUtil.ReportSilentException(ex);
      }
      DateTime t2 = DateTime.Now;
      TimeSpan ts = t2 - t1;
      ErrorUtil.ReportSilentMsg(">>>>DocumentModelRepositoryServiceCache.getChangeLogHistory: " + ts.TotalMilliseconds + "ms");

      try {
        // When DMLog is on, only the bare prefix is written here; the history text itself is not
        // logged.
        if (Convert.ToBoolean(ConfigReader.GetValue("DMLog", "False"))) {
          ErrorUtil.ReportSilentMsg("****DMLog: ");
        }
      } catch (System.Exception ex) {
        ErrorUtil.ReportSilentMsg("exception during DMLog: " + ex.Message);
      }

      return history;
    }


  }

}
