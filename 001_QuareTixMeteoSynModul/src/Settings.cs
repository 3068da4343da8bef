/*
 * Holds the module's application-scoped colours and service addresses. Each value comes from the
 * application configuration file, or from its DefaultSettingValue when the file has none.
 */
using System.Configuration;
using System.Drawing;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// The module's colours and service addresses, with their defaults.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one shared instance so that reads from several threads are
        /// locked.
        /// </summary>
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return DefaultInstance; }
        }

        /// <summary>
        /// Application-scoped settings have no setter and cannot be saved at run time; the default
        /// text is turned into a Color by its type converter, here as red, green and blue values.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("236, 240, 245")]
        public Color BackColor { get { return (Color)this["BackColor"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("224, 224, 224")]
        public Color LightGrey { get { return (Color)this["LightGrey"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("0, 51, 102")]
        public Color DarkBlue { get { return (Color)this["DarkBlue"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("51, 102, 153")]
        public Color MiddleBlue { get { return (Color)this["MiddleBlue"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("202, 213, 226")]
        public Color LightBlue { get { return (Color)this["LightBlue"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("153, 180, 209")]
        public Color SelectionBlue { get { return (Color)this["SelectionBlue"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("0, 102, 204")]
        public Color ProgressbarColor { get { return (Color)this["ProgressbarColor"]; } }

        /// <summary>The map page; the code appends the language and "/".</summary>
        [ApplicationScopedSetting, DefaultSettingValue("http://tiles.meteo-host.example/map/")]
        public string MapUrl { get { return (string)this["MapUrl"]; } }

        /// <summary>The postal-code service; the code appends "/searchpostalcodesforcountry/...".</summary>
        [ApplicationScopedSetting, DefaultSettingValue("http://geo.meteo-host.example")]
        public string GeoServices { get { return (string)this["GeoServices"]; } }
    }
}
