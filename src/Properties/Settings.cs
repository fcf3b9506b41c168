/*
 * Holds the program's named settings, each read and written through the ApplicationSettingsBase
 * indexer by its property name. Default hands every caller the same synchronized instance.
 * User-scoped properties have setters and typed defaults from their attributes. Application-scoped
 * properties are getters only.
 */
namespace Prideno.Properties
{
    /// <summary>
    /// The program's settings: user settings (saved per user by Save) and application settings
    /// (read only). The URL settings point at this machine; set them to the product's server where
    /// one is run.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that several threads can use the one shared object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("de-DE")]
        public string CultureInfo
        {
            // The indexer returns the stored value or, when none is stored, the attribute default
            // converted to the property type, here "de-DE".
            get { return ((string)(this["CultureInfo"])); }
            set { this["CultureInfo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastFilePath
        {
            get { return ((string)(this["LastFilePath"])); }
            set { this["LastFilePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPrinter
        {
            get { return ((string)(this["LastPrinter"])); }
            set { this["LastPrinter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MailTo
        {
            get { return ((string)(this["MailTo"])); }
            set { this["MailTo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DE")]
        public string Market
        {
            get { return ((string)(this["Market"])); }
            set { this["Market"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public double Scaling
        {
            // The default "100" is converted from text to the double 100.
            get { return ((double)(this["Scaling"])); }
            set { this["Scaling"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250")]
        public string SplitterLocationNavigation
        {
            // The splitter location is kept as text, defaulting to "250", so callers must parse it
            // themselves.
            get { return ((string)(this["SplitterLocationNavigation"])); }
            set { this["SplitterLocationNavigation"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialLicense
        {
            // Application-scoped values have no setter here and default to an empty string.
            get { return ((string)(this["InitialLicense"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost")]
        public string ProductWebsiteUrl
        {
            // Read-only like the other application settings. Changing it means changing the
            // configuration, not calling a setter.
            get { return ((string)(this["ProductWebsiteUrl"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/catalog/")]
        public string UpdateUrlMasterCatalog
        {
            get { return ((string)(this["UpdateUrlMasterCatalog"])); }
        }
    }
}
