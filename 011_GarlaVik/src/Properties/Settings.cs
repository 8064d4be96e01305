/*
 * Holds three user-scoped settings on one shared instance. Each property reads and writes the base
 * class's value table under its own name, so the string key must stay equal to the property name,
 * and a value never saved reads as its DefaultSettingValue.
 */
using System.Configuration;

namespace GarlaVik.Properties
{
    /// <summary>
    /// The user's settings, kept between runs: saved by Main when it closes.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is locked; Default
        /// hands out only this one object.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool CloseProgressWhenFinished
        {
            get { return (bool)this["CloseProgressWhenFinished"]; }
            set { this["CloseProgressWhenFinished"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseSaxon
        {
            get { return (bool)this["UseSaxon"]; }
            set { this["UseSaxon"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("en")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }
    }
}
