/*
 * Holds a meteo path and an interpolation flag, and reads or writes the "WBV" value of the shared
 * ves_config.ini under the section named by IniKey. GetWbvPath falls back to the system temp
 * folder when the stored value is not an existing directory. SetWbvPath writes the chosen path
 * back under the same section.
 */
using System.Linq;
using System.IO;

namespace QuareTix.MeteoSynModul
{
    public class ConfigObj
    {
        public const string IniKeyMeteo1 = "MeteoSyn";
        public const string IniKeyMeteo2 = "MeteoSyn";


        private string meteoPath;
        public string MeteoPath
        {
            set { meteoPath = value; }
            get { return meteoPath; }
        }

        private bool withInterPolation;
        public bool WithInterPolation
        {
            set { withInterPolation = value; }
            get { return withInterPolation; }
        }


        public string IniKey
        {
            get 
            { 
                // Both constants are "MeteoSyn", so either branch yields the same section name.
                return (WithInterPolation == true) ? IniKeyMeteo1 : IniKeyMeteo2;
            }
        }

        public string GetWbvPath()
        {
            // get from ves config file
            string vespath = ConfigurationHelper.GetVesConfigPath();
            var commonConfig = new IniFileHelper(vespath);

            var pathString = commonConfig.ReadValue(IniKey, "WBV");

            // Directory.Exists is false for null, empty or missing paths, so any unusable stored
            // value leads to the temp folder.
            if(!Directory.Exists(pathString) )
            {
                pathString = Path.GetTempPath();
            }

            return pathString;
        }

        public void SetWbvPath(string selectedPath)
        {
            string vespath = ConfigurationHelper.GetVesConfigPath();
            var commonConfig = new IniFileHelper(vespath);
            commonConfig.IniWriteValue(IniKey, "WBV", selectedPath);
        }
    }
}
