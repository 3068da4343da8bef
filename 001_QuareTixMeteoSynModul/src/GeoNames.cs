/*
 * Maps one entry of a geonames JSON result; the attributes bind the JSON keys name, lat, lng and
 * countryCode, with lng landing in Lon.
 */
using Newtonsoft.Json;

namespace QuareTix.MeteoSynModul
{
    public class Geonames
    {
        [JsonProperty(PropertyName = "name")]
        public string name { get; set; }

        [JsonProperty(PropertyName = "lat")]
        public double Lat { get; set; }

        [JsonProperty(PropertyName = "lng")]

        public double Lon { get; set; }

        [JsonProperty(PropertyName = "countryCode")]

        public string CountryCode { get; set; }
    }
}
