/*
 * Calls geonames web services through a ProxyfiedWebClient for country bounding boxes and for the
 * time-zone offset and altitude at a point, then deserializes the JSON with Newtonsoft. The two
 * point queries never throw: on an error status or any exception they return -999 and record the
 * outcome in ResultIsOk and LastErrorMessage. Those two values therefore describe only the latest
 * point query. The bounding-box calls have no such handling, so download or parse errors reach the
 * caller.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace QuareTix.MeteoSynModul
{
	public class GeoWebServices
    {
        /// <summary>
        /// Overwritten by each point query; the bounding-box calls never touch it or resultIsOk.
        /// </summary>
        private string lastErrorMessage;
        private bool resultIsOk;
        
        public bool ResultIsOk
        {
			get { return resultIsOk;}
        }

        public string LastErrorMessage
        {
			get { return lastErrorMessage;}
        }


		public CountryBoundingBox[] GetBoxesForAllCountries()
        {
			// Passes an empty code, so the query goes out with a blank country parameter.
			return GetBoundings("");
        }

        private CountryBoundingBox[] GetBoundings(string iso2)
        {
			var proxifiedWebClient = new ProxyfiedWebClient();
			// Only the country code is formatted in, so the current culture has no effect here,
			// unlike in the coordinate URIs.
			var uri = string.Format("http://ws.geonames.net/countryInfoJSON?" + "formatted=true&lang=en&country={0}&style=full" + "&username=GEONAMES_USERNAME", iso2);
			var json = proxifiedWebClient.DownloadString(uri);
			var searchResult = JsonConvert.DeserializeObject<CountryBoundingBoxSearchResult>(json);
			
			return searchResult.CountryBoundings;
        }

		public CountryBoundingBox[] GetBoxForCountry(string iso2) 
		{
			return GetBoundings(iso2);
		}

        public double GetTimeZoneFor(double lat, double lon)
        {
            try
            {
                var proxifiedWebClient = new ProxyfiedWebClient();
                Uri uri = GetTimeZoneUri(lat, lon);
                var json = proxifiedWebClient.DownloadString(uri);
                var timezone = JsonConvert.DeserializeObject<GeoTimeZone>(json);
                // A missing status object is the sign of success; the offset is returned and
                // ResultIsOk is set to true.
                if (timezone.status == null)
                {
                    resultIsOk = true;
                    return timezone.TZone;
                }
                else
                {
                    resultIsOk = false;
                    lastErrorMessage = timezone.status.message;
                    // -999 is the failure value; callers must check ResultIsOk or the value itself
                    // before using the result.
                    return -999;
                }
            }
            catch (Exception exc)
            {
                lastErrorMessage = exc.Message;
                resultIsOk = false;
                return -999;
            }
        }

        private Uri GetTimeZoneUri(double lat, double lon)
        {
            string uriString = "http://ws.geonames.net/timezoneJSON?" +
                "formatted=true&lat={0}&lng={1}&style=full" +
                "&username=GEONAMES_USERNAME";
            // InvariantCulture keeps a decimal point in the coordinates: a latitude of 47.5 stays
            // "47.5" even under a culture that writes "47,5".
            var uri = new Uri(
                string.Format(CultureInfo.InvariantCulture, uriString, lat, lon));
            return uri;
        }

        public double GetAltitudeFor(double lat, double lon)
        {
            try
            {
                var proxifiedWebClient = new ProxyfiedWebClient();
                Uri uri = GetTopoSearchUri(lat, lon);
                string json = proxifiedWebClient.DownloadString(uri);
                var topoSearchResult = JsonConvert.DeserializeObject<TopoResult>(json);
                if (topoSearchResult.status == null)
                {
                    resultIsOk = true;
                    // Success is detected the same way as for the time zone; Alt is the altitude
                    // value from the answer.
                    return topoSearchResult.Alt;
                }
                else
                {
                    resultIsOk = false;
                    lastErrorMessage = topoSearchResult.status.message;
                    return -999;
                }
            }
            catch (Exception exc)
            {
                lastErrorMessage = exc.Message;
                resultIsOk = false;
                return -999;
            }
        }

        private Uri GetTopoSearchUri(double lat, double lon)
        {
            string uriString = "http://ws.geonames.net/gtopo30JSON?" +
                "formatted=true&lat={0}&lng={1}&style=full" +
                "&username=GEONAMES_USERNAME";
            var uri = new Uri(
                string.Format(CultureInfo.InvariantCulture, uriString, lat, lon));
            return uri;
        }       
    }
}
