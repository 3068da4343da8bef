/*
 * Looks up a place by country and postal code through the GeoServices web service named in
 * settings. It downloads JSON as UTF-8 with a ProxyfiedWebClient and deserializes it into a
 * PostalCodeSearchResult. The three lookups differ in how they deliver the outcome: a callback,
 * the whole result, or just its first location. On any failure they raise a Notice with the
 * service-unavailable text instead of throwing.
 */
using System;
using QuareTix.MeteoSynModul;
using Newtonsoft.Json;

namespace QuareTix.MeteoSynModul
{
    public class PostalCodeSearch
   {
       /// <summary>
       /// Country and plz go in unescaped as path segments: "CH" and "3000" give
       /// {GeoServices}/searchpostalcodesforcountry/CH/3000.
       /// </summary>
       public Uri GetPostalCodeSearchUri(string country, string plz)
       {
           string uri = Settings.Default.GeoServices + "/searchpostalcodesforcountry/{0}/{1}";
           var searchUri = new Uri(String.Format(uri, country, plz));
           return searchUri;
       }

       /// <summary>
       /// The handler always runs, receiving null when the download or parsing fails or when no
       /// postal code was found.
       /// </summary>
       public void SearchLocationFor(string country, string plz,PostalCodeSearchResultHandler resultHandler)
       {
           ProxyfiedWebClient client = new ProxyfiedWebClient();
           client.Encoding = System.Text.Encoding.UTF8;
           Location location = null;

           try
           {
               string content = client.DownloadString(this.GetPostalCodeSearchUri(country, plz));
               PostalCodeSearchResult searchResult =
                   JsonConvert.DeserializeObject<PostalCodeSearchResult>(content);
               location = searchResult.location;
           }
           catch (Exception )
           {
               DomainEvents.Raise(new Notice(){Message = Properties.Resources.RS_WebserviceNotAvailable});
           }    
           finally
           {
               client.Dispose();
           }
           // Called outside the try, so a failing handler is not called a second time.
           resultHandler.Invoke(location);
       }

       public delegate void PostalCodeSearchResultHandler(Location loc);

       /// <summary>
       /// Returns the whole result with every postal code, or null after raising the notice.
       /// </summary>
       public PostalCodeSearchResult GetPostalCodeSearchResult(string country, string plz)
       {
           ProxyfiedWebClient client = new ProxyfiedWebClient();
           client.Encoding = System.Text.Encoding.UTF8;
        

           try
           {
               string content = client.DownloadString(this.GetPostalCodeSearchUri(country, plz));
               PostalCodeSearchResult searchResult =
                   JsonConvert.DeserializeObject<PostalCodeSearchResult>(content);
               return searchResult;
           }
           catch (Exception)
           {
               DomainEvents.Raise(new Notice { Message = Properties.Resources.RS_WebserviceNotAvailable });
               return null;
           }
           finally
           {
               client.Dispose();
           }
       }

        /// <summary>
        /// Returns the first match's location directly. It gives null both on failure and when no
        /// postal code matched.
        /// </summary>
        public Location SearchLocationFor(string country, string plz)
        {
            ProxyfiedWebClient client = new ProxyfiedWebClient();
            client.Encoding = System.Text.Encoding.UTF8;
       
            try
            {
                string content = client.DownloadString(this.GetPostalCodeSearchUri(country, plz));
                PostalCodeSearchResult searchResult =
                    JsonConvert.DeserializeObject<PostalCodeSearchResult>(content);
                return searchResult.location;
            }
            catch (Exception)
            {
                DomainEvents.Raise(new Notice() { Message = Properties.Resources.RS_WebserviceNotAvailable });
                return null;
            }
            finally
            {
                client.Dispose();
            }
        }

       /// <summary>
       /// Forwards a parsed result on MessageBus&lt;PostalCodeSearchResult&gt; only when it
       /// contains postal codes.
       /// </summary>
       private void PostCodeSearchCompleted(object sender, System.Net.DownloadStringCompletedEventArgs e)
       {
           PostalCodeSearchResult result = JsonConvert.DeserializeObject<PostalCodeSearchResult>(e.Result);
           if (result.postalCodes.Length > 0)
           {
               MessageBus<PostalCodeSearchResult>.Instance.SendMessage(this, result);
           }
       }
   }
}
