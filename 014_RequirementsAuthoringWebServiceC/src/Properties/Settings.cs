namespace RequirementsAuthoringWebServiceClient.Properties {
    // The settings of the web reference: the requirements web service's URL (user-scoped, so that the host can
    // point it at its server; in a config file under userSettings/RequirementsAuthoringWebServiceClient.Properties.Settings).
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8086/RequirementsWebService.asmx")]
        public string RequirementsAuthoringWebServiceClient_requirementsWebService_RequirementsWebService {
            get { return (string)this["RequirementsAuthoringWebServiceClient_requirementsWebService_RequirementsWebService"]; }
            set { this["RequirementsAuthoringWebServiceClient_requirementsWebService_RequirementsWebService"] = value; }
        }
    }
}
