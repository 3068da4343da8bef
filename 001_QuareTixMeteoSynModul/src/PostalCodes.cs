/*
 * PostalCodes is a target type for Json.NET deserialization: each JsonProperty attribute binds a
 * JSON key to a property, renaming several on the way (adminName1 to State, postalCode to ZipCode,
 * placeName to Location, lng to Lon). The admin-name and admin-code values are kept here but not
 * copied by PostalCodeToLocationAdapter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace QuareTix.MeteoSynModul
{
    public class PostalCodes
    {
        private string _state;
        private string _adminName2;
        private string _adminName3;
        private string _adminCode1;
        private string _zipCode;
        private string _countryCode;
        private string _location;
        private double _lat;
        private double _lon;

        /// <summary>
        /// State is filled from adminName1, not from adminCode1, which is stored separately below.
        /// </summary>
        [JsonProperty(PropertyName = "adminName1")]
        public string State { get { return this._state; } set { this._state = value; } }
        [JsonProperty(PropertyName = "adminName2")]
        public string adminName2 { get { return this._adminName2; } set { this._adminName2 = value; } }
        [JsonProperty(PropertyName = "adminName3")]
        public string adminName3 { get { return this._adminName3; } set { this._adminName3 = value; } }
        [JsonProperty(PropertyName = "adminCode1")]
        public string adminCode1 { get { return this._adminCode1; } set { this._adminCode1 = value; } }
        [JsonProperty(PropertyName = "postalCode")]
        public string ZipCode { get { return this._zipCode; } set { this._zipCode = value; } }
        [JsonProperty(PropertyName = "countryCode")]
        public string CountryCode { get { return this._countryCode; } set { this._countryCode = value; } }
        [JsonProperty(PropertyName = "placeName")]
        public string Location { get { return this._location; } set { this._location = value; } }
        /// <summary>
        /// A key absent from the JSON leaves the coordinate at 0, which cannot be told apart from a
        /// real zero latitude or longitude.
        /// </summary>
        [JsonProperty(PropertyName = "lat")]
        public double Lat { get { return this._lat; } set { this._lat = value; } }
        [JsonProperty(PropertyName = "lng")]
        public double Lon { get { return this._lon; } set { this._lon = value; } }
    }
}
