/*
 * Looks up places by country and name through the geonames JSON search service and turns the hits
 * into Location objects. The list overload returns every hit, or null when the download or parsing
 * fails. The callback overload passes only the first hit, or null, and raises a Notice on failure.
 * Both build their request with GetCountryCodeSearchUri and dispose their web client in finally.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using QuareTix.MeteoSynModul.Properties;

namespace QuareTix.MeteoSynModul
{
    public class CitySearcher 
    {
        /// <summary>
        /// Returns an empty list when the service finds nothing, so null means failure only; the
        /// client's TimeOut is set to 5000 first.
        /// </summary>
        public IList<ILocation> SearchLocationFor(string country, string plz)
        {
            var client = new ProxyfiedWebClient();
            client.TimeOut = 5000;
            client.Encoding = Encoding.UTF8;
            try
            {
              
                var result = client.DownloadString(GetCountryCodeSearchUri(country, plz));
                CitySearchResult loc = JsonConvert.DeserializeObject<CitySearchResult>(result);
                IList<ILocation> locations = GetLocationsFromResult(loc);
                return locations;
            }
            catch (Exception )
            {
                return null;
            }
            finally
            {
                client.Dispose();
            }
        }

        private IList<ILocation> GetLocationsFromResult(CitySearchResult loc)
        {
            IList<ILocation> locations = new List<ILocation>();
            foreach (var geo in loc.geonames)
            {
                locations.Add(new CitySearchToLocationAdapter(geo));
            }
            return locations;
        }

        /// <summary>
        /// country is inserted as given, and the request asks for at most 10 rows in the SHORT
        /// style.
        /// </summary>
        public Uri GetCountryCodeSearchUri(string country, string city)
        {
            string uriFormat = "http://ws.geonames.net/searchJSON?country={0}&name={1}&maxRows=10&style=SHORT&username=YOUR_GEONAMES_USERNAME";
            // The name is escaped, so spaces, & or # in it stay part of the name.
            var uri = new Uri(string.Format(uriFormat, country, Uri.EscapeDataString(city)));
            return uri;
        }


        public delegate void CityCodeSearchResultHandler(Location loc);

        /// <summary>
        /// The handler is invoked exactly once, with null both when nothing was found and after a
        /// failure.
        /// </summary>
        public void SearchLocationFor(string country, string city, CityCodeSearchResultHandler resultHandler)
        {
            var client = new ProxyfiedWebClient();
            Location location = null;
            try
            {
                var result = client.DownloadString(GetCountryCodeSearchUri(country, city));
                CitySearchResult loc = JsonConvert.DeserializeObject<CitySearchResult>(result);
                location = loc.location;
            }
            catch (Exception)
            {
                DomainEvents.Raise(new Notice(){Message = Resources.RS_WebserviceNotAvailable});
            }
            finally
            {
                client.Dispose();
            }
            // Called outside the try, so a failing handler is not called a second time.
            resultHandler.Invoke(location);
        }

        /// <summary>
        /// Publishes the parsed result on the message bus only when it holds at least one entry.
        /// </summary>
        private void CitySearchCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            CitySearchResult loc = JsonConvert.DeserializeObject<CitySearchResult>(e.Result);
            if (loc.geonames.Length > 0)
            {
                MessageBus<CitySearchResult>.Instance.SendMessage(this, loc);
            }
        }

    }
}
