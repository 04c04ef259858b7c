/*
 * Keeps the user-scoped DefaultLang setting, which defaults to "en-US", behind one synchronized
 * shared instance reached through Settings.Default.
 */
using System.Configuration;

namespace SMS_Utility.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("en-US")]
        public string DefaultLang
        {
            get { return (string)this["DefaultLang"]; }
            set { this["DefaultLang"] = value; }
        }
    }
}
