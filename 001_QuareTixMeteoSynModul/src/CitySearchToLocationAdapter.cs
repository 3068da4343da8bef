/*
 * Builds a Location from a geonames entry's name, coordinates and country code, with a fresh
 * random Guid as ID each time.
 */
using System;

namespace QuareTix.MeteoSynModul
{
    internal class CitySearchToLocationAdapter : Location
    {
        public CitySearchToLocationAdapter(Geonames geonames)
        {
            Name = geonames.name;
            Lat = geonames.Lat;
            Lon = geonames.Lon;
            Country = geonames.CountryCode;
            ID = Guid.NewGuid();
        }
    }
}
