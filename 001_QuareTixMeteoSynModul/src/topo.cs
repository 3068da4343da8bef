/*
 * TopoResult is a Json.NET target for an elevation lookup: gtopo30 maps to Alt, lat to Lat, lng to
 * Lon, and a nested status object carries a message string.
 */
using Newtonsoft.Json;


namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Json.NET fills the public field message directly, since it maps public fields as well as
    /// properties.
    /// </summary>
    public class status {
        public string message;
    }

    public class TopoResult
    {
        private double gtopo30Field;
        private double latField;
        private double lngField;
        private status statusField;


        /// <summary>
        /// A missing gtopo30 key leaves Alt at 0.
        /// </summary>
        [JsonProperty(PropertyName = "gtopo30")]
        public double Alt
        {
            get { return this.gtopo30Field; }
            set { this.gtopo30Field = value; }
        }
        [JsonProperty(PropertyName = "lat")]
        public double Lat
        {
            get { return this.latField; }
            set { this.latField = value; }
        }

        [JsonProperty(PropertyName = "lng")]
        public double Lon
        {
            get { return this.lngField; }
            set { this.lngField = value; }
        }
        [JsonProperty(PropertyName = "status")]
        public status status
        {
            get { return statusField; }
            set { statusField = value; }
        }
    }
}
