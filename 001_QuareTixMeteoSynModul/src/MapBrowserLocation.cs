/*
 * Parses a string of latitude and longitude separated by '#', such as "46.95#7.45", into a new
 * Location named "New". The invariant culture requires a dot as the decimal separator.
 */
using System;
using System.Globalization;

namespace QuareTix.MeteoSynModul
{
    public class MapBrowserLocation
    {
        Location _city;

        public MapBrowserLocation(string Osm)
        {
            city = new Location();

            string[] values = Osm.Split('#');

            city.Lat = Convert.ToDouble(values[0], CultureInfo.InvariantCulture);
            city.Lon = Convert.ToDouble(values[1], CultureInfo.InvariantCulture);


            city.Name = "New";
        
        }

        public Location city
        {
            get {  return _city; }
            set { _city = value; }
        }
    }
}
