using System;
using System.Linq;
using System.Configuration;

namespace AODD {
    class AppSettings {
        /// <summary>
        /// Lists the values by index only, not by key.
        /// </summary>
        public static void showAppSettings() {
            System.Collections.Specialized.NameValueCollection appSettings =
                    ConfigurationManager.AppSettings;

            for (int i = 0; i < appSettings.Count; i++) {
                Console.WriteLine("Nr.{0} - Wert: {1}", i, appSettings[i]);
            }
        }


        /// <summary>
        /// Reads the config file itself: under Mono, RefreshSection does not reload the appSettings
        /// that ConfigurationManager has cached, so a character added later would not be found.
        /// </summary>
        public static KeyValueConfigurationCollection getSettings() {
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
        }

        public static string getSetting(String key) {
            KeyValueConfigurationElement setting = getSettings()[key];
            return setting == null ? null : setting.Value;
        }

        /// <summary>
        /// Adds the key only when it is absent and returns false otherwise, so an existing value is
        /// never overwritten. Saving writes to the executable's own config file.
        /// </summary>
        public static bool addSetting(String key, String value) {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (!config.AppSettings.Settings.AllKeys.Contains(key)) {
                config.AppSettings.Settings.Add(key, value);
                config.Save(ConfigurationSaveMode.Modified);
                // Without this refresh, ConfigurationManager.AppSettings (showAppSettings) would
                // keep returning the values cached before the save; getSetting reads the file.
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            return false;

        }
    }
}
