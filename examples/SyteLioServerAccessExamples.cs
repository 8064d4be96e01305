using System;
using SyteLio;
using SyteLio.ServerAccess;

namespace Examples
{
    /// <summary>002_SyteLioServerAccess: log in through the login dialog and use a service.</summary>
    public static class SyteLioServerAccessExamples
    {
        /// <summary>
        /// Logs in through the headless form of the login dialog to the server at the URL given (e.g.
        /// http://127.0.0.1:8085/), else to stubs/CdsServer started here; saves a normal text for each
        /// further argument and lists the normal texts of service 1.2.3. Needs a display (xvfb-run).
        /// </summary>
        public static void ServerAccessNormals(string[] args)
        {
            bool given = args.Length > 0 && args[0].StartsWith("http");
            CdsServer.CdsServer server = given ? null : new CdsServer.CdsServer().Start();
            try {
                // The host fills the dialog's lists (a fourth entry after the three built-in servers) and selects it.
                ServerAccessConfigDialog dialog = ServerAccessConfigDialog.getSingleton();
                dialog.Login = "demo";
                dialog.Password = "demo";
                dialog.Domain = "demo";
                dialog.setServer(given ? args[0] : server.BaseUrl);
                dialog.CustomerDisplayName = "Example";
                dialog.SelectedServerIndex = 3;
                bool loggedIn = dialog.doOk();
                Console.WriteLine(dialog.getMessage());
                if (!loggedIn) {
                    return;
                }
                NormalTextRepositoryServiceCache normals = dialog.getServerAccess().getNormalTextRepository();
                ObjectId service = ObjectIdTools.construct("1.2.3", null);
                for (int i = given ? 1 : 0; i < args.Length; i++) {
                    normals.saveNormalText(service, new NormalText { name = args[i], content = args[i] + "." });
                }
                foreach (NormalTextDescriptor normal in normals.listContent(service) ?? new NormalTextDescriptor[0]) {
                    Console.WriteLine(ObjectIdTools.toString(normal.objectId) + "  " + normal.description);
                }
            } finally {
                if (server != null) {
                    server.Dispose();
                }
            }
        }
    }
}
