/*
 * Per-user settings stored through ApplicationSettingsBase: each property reads and writes the
 * indexer entry of the same name and falls back to its DefaultSettingValue when nothing is saved.
 * UpgradeIfRequired uses the UpgradeRequired flag, true by default, so the base Upgrade runs until
 * a Save stores the flag as false.
 */
using System;
using System.Configuration;
namespace QuareTix.MeteoSynModul
{

    public class UserSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// The indexer key must match the property name exactly; an unknown key throws
        /// SettingsPropertyNotFoundException.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("c:\\temp\\")]
        public string WBVPath
        {
            get { return ((string)(this["WBVPath"])); }
            set { this["WBVPath"] = (value); }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastSelectedTab
        {
            get { return ((string)(this["LastSelectedTab"])); }
            set { this["LastSelectedTab"] = (value); }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Country
        {
            get { return ((string)(this["Country"])); }
            set { this["Country"] = (value); }
        }

        /// <summary>
        /// The true default means any settings store without a saved value reports that an upgrade
        /// is needed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("true")]
        public Boolean UpgradeRequired
        {
            get { return ((Boolean)(this["UpgradeRequired"])); }
            set { this["UpgradeRequired"] = (value); }
        }
        [UserScopedSetting()]
        [DefaultSettingValue("DEU")]
        public string LastSelectedCountry
        {
            get { return ((string)(this["LastSelectedCountry"])); }
            set { this["LastSelectedCountry"] = (value); }
        }
        [UserScopedSetting()]
        [DefaultSettingValue("hibernate.cfg.xml")]
        public string HibernatConfigFile
        {
            get { return ((string)(this["HibernatConfigFile"])); }
            set { this["HibernatConfigFile"] = (value); }
        }
        /// <summary>
        /// Upgrade runs first so earlier values are pulled in before the flag is cleared; without
        /// the Save, the flag would be true again at the next start.
        /// </summary>
        public void UpgradeIfRequired()
        {
            if (UpgradeRequired)
            {
                Upgrade(); // Upgrade the carefully saved settings 
                UpgradeRequired = false;
                Save();         // Save for the next run
            }
        }


    }
}
