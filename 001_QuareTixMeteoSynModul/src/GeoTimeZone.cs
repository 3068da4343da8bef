/*
 * Receives the time-zone JSON answer: Newtonsoft maps gmtOffset, countryCode and status onto these
 * properties, and GeoWebServices treats any non-null status as an error carrying the service's
 * message.
 */
using Newtonsoft.Json;

namespace QuareTix.MeteoSynModul
{
    public class GeoTimeZone
    {
        private double _tZone;
        private string _iso2;
        private status _status;

        [JsonProperty(PropertyName = "gmtOffset")]
        public double TZone
        {
            get { return _tZone; }
            set { _tZone = value; }
        }

        [JsonProperty(PropertyName = "countryCode")]
        public string iso2
        {
            get { return _iso2; }
            set { _iso2 = value; }
        }

        [JsonProperty(PropertyName = "status")]
        public status status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
