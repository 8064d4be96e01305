// Stand-in for the CDS server (see CdsServer.cs): the UserManager service. It keeps user accounts and
// user groups per service id (see ItemSetService), finds an account by its login, and keeps each
// account's password for resetPassword and changePassword (no password set is the empty one).
using System.Linq;

namespace CdsServer
{
    public class UserManagerService : ItemSetService
    {
        private const string Accounts = "UserManager.account", Groups = "UserManager.group";

        public UserManagerService() : base("UserManager")
        {
            Operations["getUserAccountFor"] = request => OfService(Accounts, request).FirstOrDefault(a => (string)Field(a.Data, "login") == Text(request, "login"))?.Data;
            Operations["getUserAccount"] = request => Find(Accounts, request, false)?.Data;
            Operations["saveUserAccount"] = request => Save(Accounts, request).Id;
            Operations["deleteUserAccount"] = request => { Delete(Accounts, request); return Void; };
            Operations["listAccounts"] = request => OfService(Accounts, request).Select(Descriptor).ToList();
            Operations["saveUserGroup"] = request => Save(Groups, request).Id;
            Operations["deleteUserGroup"] = request => { Delete(Groups, request); return Void; };
            Operations["listGroups"] = request => OfService(Groups, request).Select(Descriptor).ToList();
            Operations["resetPassword"] = request => { Find(Accounts, request, true).Values["password"] = Text(request, "password"); return Void; };
            Operations["changePassword"] = request => {
                StoredItem account = Find(Accounts, request, true);
                object password;
                lock (account) {
                    if ((string)(account.Values.TryGetValue("password", out password) ? password : "") != (Text(request, "oldPassword") ?? "")) {
                        return false;
                    }
                    account.Values["password"] = Text(request, "newPassword");
                    return true;
                }
            };
        }
    }
}
