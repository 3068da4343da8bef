/*
 * Holds a deserialized geonames search response; location adapts the first entry into a Location
 * and gives null when the array is empty.
 */
namespace QuareTix.MeteoSynModul
{
    internal class CitySearchResult
    {
        public Geonames[] geonames { get; set; }


        public Location location
        {
            get
            {
                if (geonames.Length > 0)
                {
                    return new CitySearchToLocationAdapter(geonames[0]);
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
