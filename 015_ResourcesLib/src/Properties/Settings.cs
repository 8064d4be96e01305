/*
 * Exposes two application-scoped help paths through one shared settings instance. Each getter
 * reads its entry through the base indexer, which yields the attribute default unless the host's
 * config file supplies a value.
 */
namespace ResourcesLib.Properties {
    // Application settings read by resourceWrapper (help URLs); values can be overridden in the
    // host's config file under applicationSettings/ResourcesLib.Properties.Settings.
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        /// <summary>
        /// Built once in the static initializer; Synchronized wraps it so that threads sharing
        /// Default are serialized on access.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("help/Requirements.html")]
        public string helpURL {
            // The indexer key must match the property name exactly, or the lookup finds no
            // setting.
            get { return (string)this["helpURL"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("help/DocumentSetup.html")]
        public string helpDocumentSetupURL {
            get { return (string)this["helpDocumentSetupURL"]; }
        }
    }
}
