// My.Settings of the VB project (its generated MySettings class and MySettingsProperty module):
// the user's last choices and paths, kept by the framework's user settings file. The paths'
// defaults are those of the README's try-out (the executable relative to the folder it starts in).
namespace Revision_History_Creator.My
{
    /// <summary>
    /// Every property below is user-scoped: it reads its attribute default until a value is set,
    /// and Save writes the values per user.
    /// </summary>
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// The one shared instance that Default and MySettingsProperty.Settings return;
        /// Synchronized makes access to its values thread-safe.
        /// </summary>
        private static readonly MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default
        {
            // Every caller shares this instance, so a value set in one place is seen everywhere
            // before any Save.
            get { return defaultInstance; }
        }

        // Mono saves a setting still at its attribute default as empty, which then replaces the
        // default; set to its own value, it is saved as it is.
        protected override void OnSettingsSaving(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
            // Reading PropertyValue loads the default into a value never set; assigning that same
            // object back clears UsingDefaultValue and marks the value changed, which is what gets
            // it written with its text.
            foreach (global::System.Configuration.SettingsPropertyValue value in PropertyValues)
            {
                object current = value.PropertyValue;
                if (value.UsingDefaultValue)
                {
                    value.PropertyValue = current;
                }
            }
            // The base raises SettingsSaving only after the loop, so its handlers see the values
            // already marked as set; they stay marked even if a handler cancels the save.
            base.OnSettingsSaving(sender, e);
        }

        /// <summary>
        /// An empty default makes the property read an empty string, not null, until it is set.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LineOfBusiness
        {
            // The indexer key must equal the property name, since the base finds the setting by
            // that name; a mismatch throws SettingsPropertyNotFoundException.
            get { return (string)this["LineOfBusiness"]; }
            set { this["LineOfBusiness"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RevisionLevel
        {
            get { return (string)this["RevisionLevel"]; }
            set { this["RevisionLevel"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Month
        {
            get { return (string)this["Month"]; }
            set { this["Month"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Year
        {
            get { return (string)this["Year"]; }
            set { this["Year"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string XSLFileName
        {
            get { return (string)this["XSLFileName"]; }
            set { this["XSLFileName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/tmp/Bririzo_RevHst/Output")]
        public string PathToOutput
        {
            get { return (string)this["PathToOutput"]; }
            set { this["PathToOutput"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("016_RevisionHistory/bin/Debug/net48/RevisionHistory.exe")]
        public string PathToExecutable
        {
            get { return (string)this["PathToExecutable"]; }
            set { this["PathToExecutable"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/tmp/Bririzo_RevHst/PreviousRelease")]
        public string PathToPreviousRepository
        {
            get { return (string)this["PathToPreviousRepository"]; }
            set { this["PathToPreviousRepository"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/tmp/Bririzo_RevHst/NewBuild")]
        public string PathToNewRepository
        {
            get { return (string)this["PathToNewRepository"]; }
            set { this["PathToNewRepository"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PathToCERepository
        {
            get { return (string)this["PathToCERepository"]; }
            set { this["PathToCERepository"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PathToCEOutputLocation
        {
            get { return (string)this["PathToCEOutputLocation"]; }
            set { this["PathToCEOutputLocation"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PathToCEExecutable
        {
            get { return (string)this["PathToCEExecutable"]; }
            set { this["PathToCEExecutable"] = value; }
        }
    }

    internal static class MySettingsProperty
    {
        /// <summary>
        /// Returns the same object as MySettings.Default, so a change made through either is seen
        /// by both and saved by one Save.
        /// </summary>
        internal static MySettings Settings
        {
            get { return MySettings.Default; }
        }
    }
}
