/*
 * Wraps a remote user-manager service proxy and keeps in-memory caches for group lists, account
 * lists, accounts by object id, and accounts by service object plus login. Read methods look up a
 * timestamp table and call the service again when the entry is missing or older than
 * Cache.OutdateMin minutes. Write methods first mark related entries stale, by setting their
 * timestamp to DateTime.MinValue or by clearing whole tables, and then call the service. Service
 * failures are reported and often shown in a warning box, so callers get null, false or an empty
 * result instead of an exception. Static helpers fetch and save the signed-in user's account
 * through the configuration dialog singleton. They also store named UI settings either in the
 * account's preference list or, when there is no account, in a local file.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Web.Services;
using System.Web;
using EvnoRex;
using EvnoRex.ConfigurationManager;
using EvnoRex.Controls;

namespace SyteLio.ServerAccess
{
    /// <summary>
    /// UserManagerServiceCache wraps the remote user manager service;
    /// all calls are synchronous and thus act like a local call
    /// </summary>
	public class UserManagerServiceCache
	{
		/// <summary>
		/// Assigned only in the constructor and used by every instance method; each service call
		/// below sits in a try block that catches Exception.
		/// </summary>
		WSUserManagerImplService userManagerSet_;

        /// <summary>
        /// Cache for listAccounts: the time table holds when each key was fetched, the map holds
        /// the result, and the update method always replaces both together under the string form of
        /// the oid.
        /// </summary>
        Hashtable listAccountsTime_ = new Hashtable();
        Hashtable listAccountsMap_ = new Hashtable();

        /// <summary>
        /// Cache for getUserAccount, keyed and kept in step the same way as the listAccounts pair.
        /// </summary>
        Hashtable getUserAccountTime_ = new Hashtable();
        Hashtable getUserAccountMap_ = new Hashtable();

        /// <summary>
        /// Cache for listGroups, with the same time-plus-map layout.
        /// </summary>
        Hashtable listGroupsTime_ = new Hashtable();
        Hashtable listGroupsMap_ = new Hashtable();

        /// <summary>
        /// Two-level cache for getUserAccountFor: service object oid to a Hashtable of login to
        /// UserAccount. It has no timestamps, and it uses the ObjectId itself as key rather than
        /// its string form, so matching relies on ObjectId equality.
        /// </summary>
        Hashtable userAccountHash = new Hashtable();

        /// <summary>
        /// Never throws: any failure while building the proxy or reading the timeout is reported
        /// and shown as a warning, and the object is still constructed.
        /// </summary>
        public UserManagerServiceCache( string url, string userId, string userPwd )
		{
            try
            {
                userManagerSet_ = new WSUserManagerImplService( url );
                userManagerSet_.Credentials = new NetworkCredential(userId, userPwd);
                userManagerSet_.PreAuthenticate = true;
                // The timeout comes from the "Timeout" configuration value, defaulting to "30000".
                // A non-numeric value makes Convert.ToInt32 throw, which lands in the catch after
                // the proxy and credentials are already set.
                userManagerSet_.Timeout = Convert.ToInt32( ConfigReader.GetValue("Timeout", "30000") );
            }
            catch (Exception e)
            {
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                Util.ShowWarningOnInternetException(e, false);
            }
		}

        /// <summary>
        /// Checks the per-login cache first and calls the service only on a miss. Only non-null
        /// results are stored, so a login the service does not know is asked for again on every
        /// call. Stored accounts never expire, and no method in this class removes them.
        /// </summary>
        public UserAccount getUserAccountFor(ObjectId serviceObjectOid, string login)
        {
            try
            {
                // The trace call has its own try so that any exception while building or writing
                // the message is swallowed and the real work still runs; every public method
                // repeats this pattern.
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.getUserAccountFor " + ObjectIdTools.toString(serviceObjectOid) + " " + login);
            }
            catch (Exception ne) { }
            UserAccount ret = null;
            DateTime now = DateTime.Now;

            if (userAccountHash.ContainsKey(serviceObjectOid))
            {
                Hashtable structAccounts = (Hashtable)userAccountHash[serviceObjectOid];             
                if (structAccounts.Contains(login))
                {
                    ret = (UserAccount)structAccounts[login];
                }

            }
            else
            {
                // Creates the inner table up front so the cast further down never sees a missing
                // entry.
                userAccountHash.Add(serviceObjectOid, new Hashtable());
            }

            if (ret == null)
            {
                try
                {
                    ret = userManagerSet_.getUserAccountFor(serviceObjectOid, login);
                    if (ret != null)
                    {
                        Hashtable structAccounts = (Hashtable)userAccountHash[serviceObjectOid];
                        // Add cannot meet a duplicate login here, because a stored account would
                        // already have set ret and skipped this block.
                        structAccounts.Add(login, ret);
                    }
                }
                catch (Exception e)
                {
                    // On failure ret stays null and nothing is cached, so the next call tries the
                    // service again.
                    Util.ShowWarningOnInternetException(e, true);
                    ErrorReporting.ErrorUtil.ReportSilentException(e);
                }
            }
            // Elapsed wall-clock time is logged the same way by each public method.
            DateTime now2 = DateTime.Now;
            TimeSpan span = now2 - now;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.getUserAccountFor: "+span.TotalMilliseconds+"ms");
            return ret;

        }

        /// <summary>
        /// Touches no cache; a failure is reported and shown as a save warning, and the caller is
        /// not told.
        /// </summary>
        public void resetPassword(ObjectId oid, string pwd)
		{
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.resetPassword " + ObjectIdTools.toString(oid));
            }
            catch (Exception ne) { }
            DateTime now = DateTime.Now;
            try
            {
                userManagerSet_.resetPassword( oid, pwd );
            }
            catch (Exception e)
            {
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
            }
            DateTime now2 = DateTime.Now;
            TimeSpan span = now2 - now;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.resetPassword: "+span.TotalMilliseconds+"ms");
		}

        /// <summary>
        /// Returns the service's answer, or false when the call throws, so a rejected password and
        /// a failed call look the same to the caller.
        /// </summary>
        public bool changePassword(ObjectId oid, string oldPwd, string newPwd)
        {
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.changePassword " + ObjectIdTools.toString(oid));
            }
            catch (Exception ne) { }
            DateTime now = DateTime.Now;
            bool success = false;
            try
            {
                success = userManagerSet_.changePassword(oid, oldPwd, newPwd);
            }
            catch (Exception e)
            {
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
            }
            DateTime now2 = DateTime.Now;
            TimeSpan span = now2 - now;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.changePassword " + (success? "succeeded" : "failed") + ": " + span.TotalMilliseconds + "ms");
            return success;
        }

        public ObjectId saveUserAccount(ObjectId oid, UserAccount ua)
        {
            try
            {
                // Inside this try, a null ua throws while reading objectId and is swallowed; the
                // save below still runs.
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.saveUserAccount " + ObjectIdTools.toString(oid) + " " + ObjectIdTools.toString(ua.objectId));
            }
            catch (Exception ne) { }
            DateTime now = DateTime.Now;

            // Marks the account list of the container oid stale before saving, so the next
            // listAccounts call for that oid refetches. This only has an effect if that list was
            // cached before.
            outdateListAccountsCache( ObjectIdTools.toString( oid ) );
            ObjectId ret = null;
            try
            {
                ret = userManagerSet_.saveUserAccount(oid, ua);
            }
            catch (Exception e)
            {
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
            }
            // Marks the cached single account stale under the id the service returned, so
            // getUserAccount refetches it.
            outdateGetUserAccountCache(ObjectIdTools.toString(ret));

            ObjectId res = ret;
            DateTime now2 = DateTime.Now;
            TimeSpan span = now2 - now;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.saveUserAccount: "+span.TotalMilliseconds+"ms");
            return res;
		}

		/// <summary>
		/// Clears every cached account list, for all oids, before deleting. The getUserAccount and
		/// getUserAccountFor caches are left as they are.
		/// </summary>
		public void deleteUserAccount( ObjectId oid )
		{
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.deleteUserAccount " + ObjectIdTools.toString(oid));
            }
            catch (Exception ne) { }
            DateTime now = DateTime.Now;

            listAccountsTime_.Clear();
            listAccountsMap_.Clear();
            try
			{
                userManagerSet_.deleteUserAccount( oid );
			}
			catch(Exception e)
			{
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                TopMostOkMessageBox.Show("Warning", "Could not delete data from the server.  Please try again.", true);
			}
            DateTime now2 = DateTime.Now;
            TimeSpan span = now2 - now;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.deleteUserAccount: "+span.TotalMilliseconds+"ms");
		}

        /// <summary>
        /// Mirrors saveUserAccount for groups: the group list of the container oid is marked stale
        /// before the save.
        /// </summary>
        public ObjectId saveUserGroup(ObjectId oid, UserGroup ug)
        {
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.saveuserGroup " + ObjectIdTools.toString(oid) + " " + ObjectIdTools.toString(ug.objectId));
            }
            catch (Exception ne) { }
            DateTime now = DateTime.Now;

            outdateListGroupsCache( ObjectIdTools.toString( oid ) );
            
            ObjectId res = null;
			try
			{
                res = userManagerSet_.saveUserGroup(oid, ug);
			}
			catch( Exception e )
			{
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                TopMostOkMessageBox.Show( "Warning", "Could not save data to the server.  Please try again.", true);
			}
            DateTime now2 = DateTime.Now;
            TimeSpan span = now2 - now;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.saveUserGroup: " + span.TotalMilliseconds + "ms");
            return res;
		}

        /// <summary>
        /// Clears all cached group lists before deleting, as deleteUserAccount does for account
        /// lists.
        /// </summary>
        public void deleteUserGroup(ObjectId oid)
        {
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.deleteUserGroup " + ObjectIdTools.toString(oid));
            }
            catch (Exception ne) { }
            DateTime now = DateTime.Now;

            listGroupsTime_.Clear();
            listGroupsMap_.Clear();
			try
			{
                userManagerSet_.deleteUserGroup(oid);
			}
			catch(Exception e)
			{
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                TopMostOkMessageBox.Show("Warning", "Could not delete data from the server.  Please try again.", true);
			}
            DateTime now2 = DateTime.Now;
            TimeSpan span = now2 - now;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.deleteUserGroup: "+span.TotalMilliseconds+"ms");
        }

        /// <summary>
        /// Refetches when the entry is missing or when it is strictly older than Cache.OutdateMin
        /// minutes. If OutdateMin were 5, an entry fetched 6 minutes ago (6 &gt; 5) is refetched,
        /// and one fetched exactly 5 minutes ago is not.
        /// </summary>
        public ContentDescriptor[] listGroups( ObjectId oid )
		{
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.listGroups " + ObjectIdTools.toString(oid));
            }
            catch (Exception ne) { }
            DateTime now = DateTime.Now;

            string key = ObjectIdTools.toString( oid );
            DateTime now_ = DateTime.Now;
            if (listGroupsTime_.Contains(key))
            {
                DateTime time = (DateTime)listGroupsTime_[key];
                TimeSpan diff = now_.Subtract(time);
                if (diff.TotalMinutes > Cache.OutdateMin)
                    updateListGroupsCache(oid);
            }
            else
            {
                updateListGroupsCache(oid);
            }
            // A failed fetch stores null, so null is returned here and keeps being returned until
            // the entry goes stale.
            ContentDescriptor[] ret = (ContentDescriptor[])listGroupsMap_[key];
            DateTime now2 = DateTime.Now;
            TimeSpan span = now2 - now;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.listGroups: "+span.TotalMilliseconds+"ms");
            return ret;
		}

        /// <summary>
        /// The fetch time is taken before the service call and stored even when the call fails, so
        /// a failure is cached as null for a full period.
        /// </summary>
        void updateListGroupsCache(ObjectId oid)
        {
            string key = ObjectIdTools.toString( oid );
            DateTime now = DateTime.Now;
			ContentDescriptor[] ret = null;
			try
			{
                ret = userManagerSet_.listGroups(oid);
			}
			catch( Exception e )
			{
                Util.ShowWarningOnInternetException(e, true);
                ErrorReporting.ErrorUtil.ReportSilentException(e);
			}
            // Hashtable.Add throws on an existing key, so each entry is removed before it is
            // re-added.
            if (listGroupsTime_.ContainsKey(key))
                listGroupsTime_.Remove(key);
            listGroupsTime_.Add(key, now);
            if (listGroupsMap_.ContainsKey(key))
                listGroupsMap_.Remove(key);
            listGroupsMap_.Add(key, ret);
        }

        /// <summary>
        /// Only entries already present are touched, since a missing key already forces a fetch.
        /// DateTime.MinValue makes the age so large that the next read always exceeds
        /// Cache.OutdateMin.
        /// </summary>
        void outdateListGroupsCache( string key )
        {
            if (listGroupsTime_.Contains(key))
            {
                listGroupsTime_.Remove(key);
                listGroupsTime_.Add(key, DateTime.MinValue );
            }
        }

        /// <summary>
        /// With bypassCache true the service is always called and the cached entry is overwritten,
        /// so later non-bypassing calls see the fresh value.
        /// </summary>
        public UserAccount getUserAccount(ObjectId oid, bool bypassCache)
        {
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.getUserAccount " + ObjectIdTools.toString(oid));
            }
            catch (Exception ne) { }
            DateTime now = DateTime.Now;

            string key = ObjectIdTools.toString(oid);
            DateTime now_ = DateTime.Now;
            // When bypassCache is false and an entry exists, the cached account is returned
            // unless it is older than Cache.OutdateMin minutes, in which case it is fetched again.
            if (!bypassCache && getUserAccountTime_.Contains(key))
            {
                DateTime time = (DateTime)getUserAccountTime_[key];
                TimeSpan diff = now_.Subtract(time);
                if (diff.TotalMinutes > Cache.OutdateMin)
                    updateGetUserAccountCache(oid);
            }
            else
            {
                updateGetUserAccountCache(oid);
            }
            UserAccount ret = (UserAccount)getUserAccountMap_[key];
            DateTime now2 = DateTime.Now;
            TimeSpan span = now2 - now;
            // The value logged after CacheHit= is the bypassCache argument.
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.getUserAccount: "+span.TotalMilliseconds+"ms _ CacheHit="+Convert.ToString(bypassCache));
            return ret;
		}

        /// <summary>
        /// Same replace-both-tables pattern as updateListGroupsCache; on failure a warning box is
        /// shown and null is cached with the current time.
        /// </summary>
        void updateGetUserAccountCache(ObjectId oid)
        {
            string key = ObjectIdTools.toString( oid );
            DateTime now = DateTime.Now;
			UserAccount ret = null;
			try
			{
                ret = userManagerSet_.getUserAccount(oid);
			}
			catch( Exception e )
			{
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}
            if (getUserAccountTime_.ContainsKey(key))
                getUserAccountTime_.Remove(key);
            getUserAccountTime_.Add(key, now);
            if (getUserAccountMap_.ContainsKey(key))
                getUserAccountMap_.Remove(key);
            getUserAccountMap_.Add(key, ret);
        }

        void outdateGetUserAccountCache(string key)
        {
            if (getUserAccountTime_.Contains(key))
            {
                getUserAccountTime_.Remove(key);
                getUserAccountTime_.Add(key, DateTime.MinValue);
            }
        }

        /// <summary>
        /// The whole lookup sits in a try. An unexpected exception here is reported without the
        /// silent flag and yields an empty array. A service failure inside the update is caught
        /// there instead, so this method returns the cached null.
        /// </summary>
        public AccountDescriptor[] listAccounts( ObjectId oid )
        {
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>UserManagerServiceCache.listAccounts " + ObjectIdTools.toString(oid));
            }
            catch (Exception ne) { }
            DateTime now = DateTime.Now;
            try
            {

                string key = ObjectIdTools.toString(oid);
                DateTime now_ = DateTime.Now;
                if (listAccountsTime_.Contains(key))
                {
                    DateTime time = (DateTime)listAccountsTime_[key];
                    TimeSpan diff = now_.Subtract(time);
                    if (diff.TotalMinutes > Cache.OutdateMin)
                        updateListAccountsCache(oid);
                }
                else
                {
                    updateListAccountsCache(oid);
                }
                AccountDescriptor[] ret = (AccountDescriptor[])listAccountsMap_[key];
                DateTime now2 = DateTime.Now;
                TimeSpan span = now2 - now;
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>UserManagerServiceCache.listAccounts: "+span.TotalMilliseconds+"ms");
                return ret;
            }
            catch (Exception e)
            {
                ErrorReporting.ErrorUtil.ReportException(e);
                return new AccountDescriptor[0];
            }
        }

        /// <summary>
        /// Same pattern as the other update methods; a failed call shows a warning box and caches
        /// null.
        /// </summary>
        void updateListAccountsCache(ObjectId oid)
        {
            string key = ObjectIdTools.toString( oid );
            DateTime now = DateTime.Now;
			AccountDescriptor[] ret = null;
			try
			{
                ret = userManagerSet_.listAccounts(oid);
			}
			catch( Exception e )
			{
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}
            if (listAccountsTime_.ContainsKey(key))
                listAccountsTime_.Remove(key);
            listAccountsTime_.Add(key, now);
            if (listAccountsMap_.ContainsKey(key))
                listAccountsMap_.Remove(key);
            listAccountsMap_.Add(key, ret);
        }

        /// <summary>
        /// Public, unlike the other outdate methods, so other classes can also force the next
        /// listAccounts call for a key to refetch.
        /// </summary>
        public void outdateListAccountsCache( string key )
        {
            if (listAccountsTime_.Contains(key))
            {
                listAccountsTime_.Remove(key);
                listAccountsTime_.Add(key, DateTime.MinValue );
            }
        }



        /// <summary>
        /// Resolves the shared service cache, login and customer from the configuration dialog
        /// singleton and looks the account up through the per-login cache. Any exception is
        /// reported and null is returned.
        /// </summary>
        public static UserAccount getUserAccountForCurrentUser()
        {
            UserManagerServiceCache usm = ServerAccessConfigDialog.getSingleton().getServerAccess().getUserManagerImplService();
            string login = ServerAccessConfigDialog.getSingleton().Login;
            ObjectId serviceObjectOid = ObjectIdTools.construct(ServerAccessConfigDialog.getSingleton().Customer);
            try
            {
                UserAccount ua = usm.getUserAccountFor(serviceObjectOid, login);
                if (ua != null)
                    return ua;
            }
            catch (Exception ne)
            {
                ErrorReporting.ErrorUtil.ReportSilentException(ne);
            }
            return null;
        }

        /// <summary>
        /// Saves only when the current user's account can be found, and then saves the passed ua,
        /// not the found one, under the customer's service object oid. If no account is found
        /// nothing happens and nothing is reported. The per-login cache is not updated by this
        /// save.
        /// </summary>
        public static void saveUserAccountForCurrentUser(UserAccount ua)
        {
            UserManagerServiceCache usm = ServerAccessConfigDialog.getSingleton().getServerAccess().getUserManagerImplService();
            string login = ServerAccessConfigDialog.getSingleton().Login;
            ObjectId serviceObjectOid = ObjectIdTools.construct(ServerAccessConfigDialog.getSingleton().Customer);

            try
            {
                UserAccount ua_ = usm.getUserAccountFor(serviceObjectOid, login);
                if (ua_ != null)
                {
                    usm.saveUserAccount(serviceObjectOid, ua);
                    return ;
                }
            }
            catch (Exception ne)
            {
                ErrorReporting.ErrorUtil.ReportSilentException(ne);
            }
        }

        /// <summary>
        /// With an account, returns the preference named PREF_UI_NAME only if the version check
        /// passes, otherwise null. For example, preferences {("UIVer","3"),("Grid","x")} with label
        /// "UIVer", version "3" and name "Grid" give "x", while version "4" gives null. Without an
        /// account, it reads the local layout file and returns "" when the file is missing or
        /// empty.
        /// </summary>
        public static string loadUserSetting(
            UserAccount ua,
            string PREF_UI_VERSION_LABEL,
            string PREF_UI_VERSION,
            string PREF_UI_NAME)
        {
            
            if (ua != null)
            {
                if (checkUIVersion(PREF_UI_VERSION_LABEL, PREF_UI_VERSION, ua))
                {
                    if (((UserSettings)ua).preferences != null)
                    {
                        foreach (Property prop in ((UserSettings)ua).preferences)
                        {
                            if (prop.name == PREF_UI_NAME)
                            {
                                // The first property with a matching name wins.
                                return ((object)prop.value).ToString();
                            }
                        }
                    }
                }
            }
            else
            {
                string fileName = getLayoutFilename(PREF_UI_VERSION_LABEL, PREF_UI_VERSION, PREF_UI_NAME);
                if (!File.Exists(fileName) || new FileInfo(fileName).Length == 0)
                {
                    return "";
                }
                else
                {
                    // Returns the whole file content as one string.
                    System.IO.TextReader tr = new StreamReader(fileName);
                    string layout = tr.ReadToEnd();
                    tr.Close();
                    return layout;
                }
            }
            return null;
        }

        /// <summary>
        /// With an account, only the in-memory preferences are changed; nothing is sent to the
        /// server here, so a separate save such as saveUserAccountForCurrentUser is needed. Without
        /// an account, the local layout file is overwritten.
        /// </summary>
        public static void saveUserSetting(UserAccount ua,
            string PREF_UI_VERSION_LABEL,
            string PREF_UI_VERSION,
            string PREF_UI_NAME,
            string PREF_UI_VALUE)
        {
            
            if (ua != null)
            {
                // The version label is written along with the value so that a later
                // loadUserSetting with the same version passes checkUIVersion.
                addUserProperty(ua, PREF_UI_VERSION_LABEL, PREF_UI_VERSION);
                addUserProperty(ua, PREF_UI_NAME, PREF_UI_VALUE);
            }
            else
            {
                string fileName = getLayoutFilename(PREF_UI_VERSION_LABEL, PREF_UI_VERSION, PREF_UI_NAME);
                System.IO.TextWriter tr = new StreamWriter(fileName, false);
                tr.Write(PREF_UI_VALUE);
                tr.Close();
            }
        }
        /// <summary>
        /// Creates the directory tree as a side effect, so callers can open the returned path for
        /// writing at once. The path uses the dialog's Domain, not its Customer.
        /// </summary>
        static string getLayoutFilename(string PREF_UI_VERSION_LABEL, string PREF_UI_VERSION, string PREF_UI_NAME)
        {
            string login = ServerAccessConfigDialog.getSingleton().Login;
            string customer = ServerAccessConfigDialog.getSingleton().Domain;
            // Local layouts are stored under a path that combines version label, version, setting
            // name, domain and login. For example, label "UI", version "2", name "Grid", domain
            // "acme" and login "bob" give ...\EvnoRex CDS\Layout\UI 2\Grid\acme\bob.dat.
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EvnoRex CDS";
            dir += @"\Layout";
            dir = dir + @"\" + PREF_UI_VERSION_LABEL + " " + PREF_UI_VERSION;
            dir = dir + @"\" + PREF_UI_NAME;
            dir = dir + @"\" + customer;
            Directory.CreateDirectory(dir);
            string ret = dir + @"\" + login + ".dat";
            return ret;
        }
        /// <summary>
        /// Only the first property named PREF_UI_VERSION_LABEL decides the result, using an exact
        /// string comparison. Null preferences or a missing label give false.
        /// </summary>
        static bool checkUIVersion( string PREF_UI_VERSION_LABEL, string PREF_UI_VERSION, UserAccount ua)
        {
            Property[] plist = ((UserSettings)ua).preferences;
            if (plist == null)
                return false;
            foreach (Property p in plist)
            {
                if (p.name == PREF_UI_VERSION_LABEL)
                {
                    return ((object)p.value).ToString() == PREF_UI_VERSION;
                }
            }
            return false;
        }

        /// <summary>
        /// Every property that already has the name gets the new value; otherwise one property is
        /// appended. A null list becomes a one-element array.
        /// </summary>
        static void addUserProperty(UserAccount ua, string propName, string propVal)
        {
            Property[] plist = ((UserSettings)ua).preferences;
            if (plist == null)
            {
                plist = new Property[1];
                plist[0] = new Property();
                plist[0].name = propName;
                plist[0].value = propVal;
                ((UserSettings)ua).preferences = plist;
            }
            else
            {
                bool found = false;
                foreach (Property p in plist)
                {
                    if (p.name == propName)
                    {
                        found = true;
                        p.value = propVal;
                    }
                }
                if (!found)
                {
                    // Arrays cannot grow, so the list is copied into one that is one longer. For
                    // example, 2 existing properties give a 3-element array with the new property
                    // at index 2.
                    Property[] newPlist = new Property[plist.Length + 1];
                    for (int i = 0; i < plist.Length; i++)
                    {
                        newPlist[i] = plist[i];
                    }
                    newPlist[plist.Length] = new Property();
                    newPlist[plist.Length].name = propName;
                    newPlist[plist.Length].value = propVal;
                    ((UserSettings)ua).preferences = newPlist;
                }
                else
                {
                    ((UserSettings)ua).preferences = plist;
                }
            }
        }
    }

}
