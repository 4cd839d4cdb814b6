using System.Configuration;

namespace Torrimex.Navsuite.DataCommon
{
    /// <summary>
    /// Reads the settings from the host program's appSettings.
    /// </summary>
    public class AppSettingsHelper
    {
        /// <summary>
        /// Gets the folder the page icons are kept in; it must end with a separator.
        /// </summary>
        public static string PageIconPath
        {
            get { return GetSetting("PageIconPath"); }
        }

        /// <summary>
        /// Gets the first part of every image resource key, for example "Standard".
        /// </summary>
        public static string ImageResourceBasePath
        {
            get { return GetSetting("ImageResourceBasePath"); }
        }

        /// <summary>
        /// Gets a setting by its key; an unset key reads as an empty string.
        /// </summary>
        internal static string GetSetting(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }
    }
}
