/*
 * Stores the user's location choice in the INI file at the configured config path, all under the
 * MeteoSyn section. It keeps the location's file name, its country and a true/false flag for the
 * last selection.
 */
namespace QuareTix.MeteoSynModul
{
    public class MeteoSynApi : IMeteoSynApi
    {
       
        private const string Country = "Country";
        private const string Selectedlocation = "SelectedLocation";
        private const string LastSelectionOk = "LastSelectionOk";
        private const string Meteosynmodul = "MeteoSyn";
        private readonly IniFileHelper _iniFile;

        public MeteoSynApi()
        {
        	string vesConfigPath = ConfigurationHelper.GetVesConfigPath();
            _iniFile = new IniFileHelper(vesConfigPath);
        }

        public void WriteSelectedLocation(ILocation location)
        {
            // A null location writes nothing, leaving both stored values as they were.
            if (location != null) {
                _iniFile.IniWriteValue(Meteosynmodul, Selectedlocation, location.FileName);
                _iniFile.IniWriteValue(Meteosynmodul, Country, location.Country);
            }
        }

        public string GetSelectedLocation()
        {
            return _iniFile.ReadValue(Meteosynmodul, Selectedlocation);
        }

        public string GetSelectedCountry()
        {
            // Passes "DEU" to the reader as a default argument for this key.
            return _iniFile.ReadValue(Meteosynmodul, Country, "DEU");
        }
        public void SetSelectedCountry(ILocation location)
        {
            _iniFile.IniWriteValue(Meteosynmodul, Country, location.Country);
        }

       /// <summary>
       /// The flag is stored as the text "true" or "false", not as a number.
       /// </summary>
       public void SetLastSelectionOk()
        {
            _iniFile.IniWriteValue(Meteosynmodul, LastSelectionOk, "true");
        }

        public void SetLastSelectionFalse()
        {
            _iniFile.IniWriteValue(Meteosynmodul, LastSelectionOk, "false");
        }
    }
}
