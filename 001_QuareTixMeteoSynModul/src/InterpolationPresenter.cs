/*
 * Lets the user choose a new point on a web map, by clicking, postal code or city search, and
 * turns it into a new weather file by interpolation. Searches run on BackgroundWorkers that store
 * their results in _postalCodeSearchResult or _foundLocations. The completion handlers read those
 * fields on the UI thread, set markers through the map API and fill the view, and SelectedLocation
 * later finds the user's pick by Guid in _foundLocations. CreateWbv then runs the altitude lookup,
 * the time-zone lookup and the file creation in the background behind a splash form that shows
 * progress. On success it selects the new country, raises CountryIsUpdated and closes the parent
 * form; _country holds the country whose bounds the map shows.
 */
using QuareTix.Common;
using QuareTix.MeteoSynModul.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using log4net;
using log4net.ObjectRenderer;


namespace QuareTix.MeteoSynModul
{
    public class InterpolationPresenter : LocationPresenterBase, IPresenter
    {

        public static log4net.ILog log = log4net.LogManager.GetLogger(typeof (InterpolationPresenter));

        /// <summary>
        /// Set by the background work on failure, then read and reset on the UI thread by
        /// NoErrorOcurred.
        /// </summary>
        private bool _errorOccurred;
        private readonly IMapApi _mapApi;
        private readonly InterpolationView _view;
        private IList<ILocation> _foundLocations;
        /// <summary>
        /// Written by the worker and read by WbvCreated once the worker has finished.
        /// </summary>
        private Location _newLocation;
		private ILocation _postalCodeSearchResult;
        /// <summary>
        /// Set only by the CreateView overload of SetParent, and CloseParent needs it; the TabPage
        /// overload leaves it null.
        /// </summary>
        private CreateView _parent;
        private readonly SplashForm _splash = new SplashForm();
        private WebHelper webHelper;
        private Country _country;
        private CultureInfo cultureinfo;
        public CultureInfo CultureInfo
        {
            get => cultureinfo;
            set => cultureinfo = value;
        }

        private string _lang;
        public string lang
        {
            get => _lang;
            set => _lang = value;
        }

        public void CreateWbv(ILocation loc)
        {
            // The culture is captured here and applied on the worker thread, so that progress and
            // error texts taken from resources there use the chosen language.
            if (CultureInfo == null) CultureInfo = new CultureInfo("en");
            log.Debug(CultureInfo);
            var worker = new BackgroundWorker();

            // The splash stays up until WbvCreated hides it, whether the work succeeded or not.
            _splash.TopMost = true;
            _splash.Show();
            
            worker.DoWork += (s, e) => CreateWbvInBackground(worker, loc, CultureInfo);

            // Must be set before the work starts, because ReportProgress throws
            // InvalidOperationException otherwise.
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += ProgressChanged;
            worker.RunWorkerCompleted += WbvCreated;
            worker.RunWorkerAsync();
        }

        private void CreateWbvInBackground(BackgroundWorker backgroundWorker, ILocation loc, CultureInfo culture)
        {
            log.Debug("create wbv in background");
            try
            {
                // A failure to set the culture is only logged, and the work continues in the
                // thread's own culture.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            catch (Exception ex)
            {
                log.Debug(ex);
            }
            log.Debug(culture);
            // A thread's name can be set only once and pool threads are reused, so it is set only
            // while still unnamed.
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = "CreateWbvInBackground";
            }
            log.Debug(Thread.CurrentThread.Name);

            // The splash moves through 20, 60 and 80 percent, each step with its own resource
            // text.
            backgroundWorker.ReportProgress(20, Resources.InterpolationPresenter_CreateWbvInBackground_Calling_Webservice);
            var client = new GeoWebServices();
            loc.Alt = client.GetAltitudeFor(loc.Lat, loc.Lon);
            log.Debug("altitude = " + loc.Alt);
            // Any altitude below -450 is replaced with 100, and this includes the -999 failure
            // value, so file creation still goes ahead.
            if (loc.Alt < -450)
            {
                log.Error(loc.Alt + " for Lat :" + loc.Lat + " Lon :" + loc.Lon);
                loc.Alt = 100;
            }
            // Stored exactly as returned, so a failed lookup leaves -999 here.
            loc.TZone = client.GetTimeZoneFor(loc.Lat, loc.Lon);
            log.Debug("timezone=" + loc.TZone);
            
            // A two-letter code becomes three letters and other lengths pass through unchanged; an
            // exception up to this point, outside the inner try, ends the worker and reaches
            // WbvCreated as e.Error.
            if(loc.Country.Length == 2)
            {
                loc.Country = CountryModel.Iso2ToIso3(loc.Country);
            }
            log.Debug(loc.Country);
            backgroundWorker.ReportProgress(60,Resources.InterpolationPresenter_CreateWbvInBackground_Creating_WBV);
            try
            {
                log.Debug("resolve wbvreator");
                IWbvCreator wbvCreator = MeteoIoC.Resolve<IWbvCreator>();
                string wbvFile = wbvCreator.CreateWbvAndCorrectTZone(loc);
                // An empty or null path counts as failure and is sent to the catch below.
                if (String.IsNullOrEmpty(wbvFile)) throw new Exception();

                var locationModel = new WbvLocationModel();

                backgroundWorker.ReportProgress(80,Resources.InterpolationPresenter_CreateWbvInBackground_Moving_WBV);
                locationModel.ImportWbv(wbvFile);

                var wbvHeaderReader = new WbvHeaderReader();
                var wbvHeader = wbvHeaderReader.GetHeader(wbvFile);
                // The new location is built from the header of the created file, not from loc, and
                // keeps the file's path.
                _newLocation = WbvLocationMapper.WbvToLocation(wbvHeader);
                _newLocation.FileName = wbvFile;

				CountryModel.SetSelectedCountryHolder(loc.Country);
            }
            catch (Exception ex)
            {
                // The error is recorded and a notice raised instead of rethrowing, so WbvCreated
                // sees a normal completion and only the flag stops the success path.
                _errorOccurred = true;
                
                log.Error("CreateWbvInBackground failed", ex);
                DomainEvents.Raise(new Notice { Message = Resources.InterpolationPresenter_CreateWbvInBackground_Klimadaten_konnten_nicht_erzeugt_werden_ });
            }
        }

        /// <summary>
        /// Runs on the UI thread once the worker finishes; it always hides the splash, and closes
        /// the parent only on success. A failure outside the worker's own try is reported here.
        /// </summary>
        private void WbvCreated(object sender, RunWorkerCompletedEventArgs e)
        {
            _splash.Visible = false;
            if (e.Error != null)
            {
                log.Error("CreateWbvInBackground failed", e.Error);
                DomainEvents.Raise(new Notice { Message = Resources.InterpolationPresenter_CreateWbvInBackground_Klimadaten_konnten_nicht_erzeugt_werden_ });
            }
            else if (NoErrorOcurred())
                if (_newLocation != null)
                {
                    // The country of the new file becomes _country through SetSelectedCountry.
                    string country = _newLocation.Country;
                    SetSelectedCountry(country);

                    // The event carries the country of the city model's selected location, which
                    // must be set at this point; GMapPresenter answers it by reloading cities.
                    DomainEvents.Raise(new CountryIsUpdated { CountryCode = CityModel.SelectedLocationHolder.Country });
                    _view.CreateCompleted();
                    _view.Visible = false;
                    CloseParent();
                }
        }

        /// <summary>
        /// Reads and clears the flag in one step so that the next run starts clean; it returns true
        /// when the last run had no error.
        /// </summary>
        private bool NoErrorOcurred()
        {
            bool wasMarked = (!_errorOccurred);
            _errorOccurred = false;
            return wasMarked;
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The text passed with ReportProgress; it is null if the state is not a string.
            var userState = e.UserState as string;
            _splash.ProgressChanged(e.ProgressPercentage,userState);
        }

        public InterpolationPresenter(InterpolationView view, IMapApi mapApi, ICountryModel countryModel,
            ICitiesModel citiesModel, IMeteoSynApi meteoSynApi)
            : base(countryModel, citiesModel, meteoSynApi)
        {
            _mapApi = mapApi;
            _view = view;
            _view.AttachPresenter(this);
            webHelper = MeteoIoC.Resolve<WebHelper>();
            // The map address is MapUrl followed by the UI language code and "/new/", so a German
            // UI loads MapUrl plus "de/new/".
            string url = string.Format("{0}{1}{2}", Settings.Default.MapUrl, Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, "/new/");
            _view.SetBrowserUri(url);
            _view.SetCountries(countryModel.AllCountries);
        }

        public void SetParent(TabPage parent)
        {
            _view.Parent = parent;
        }

        public void SetParent(CreateView parent)
        {
            _parent = parent;
            _view.Parent = parent;
        }

        public  void ShowView()
        {
            _view.ClearMessageContainer();
            _view.RefreshMapBrowser();
            AreWeOnline();
            _view.ConfigGui();
            _view.Visible = true;
        }

        private bool AreWeOnline()
        {            
            if (!webHelper.MapServerIsReachable())
            {
                _view.SetOffLine();
                return false;
            }
            else
            {
                _view.SetOnline();
                return true;
            }
        }

        /// <summary>
        /// Throws if SetParent was never called with a CreateView.
        /// </summary>
        public void CloseParent()
        {
            _parent.Close();
        }

        public override void HideView(object s, EventArgs e)
        {
        }

        /// <summary>
        /// Relies on _country having been set by CountrySelected(Country), SetToContryHolder or the
        /// success path of CreateWbv.
        /// </summary>
        public void CountrySelected()
        {
            if (_country != null)
            {
                _view.SetSelectedCountry(_country.wmo3);
                SetBoundingForSelectedCountry();
            }
        }

        private void SetBoundingForSelectedCountry()
        {
            // Bounds are looked up by the two-letter code.
            var bound = CountryModel.GetBounding(_country.wmo2);
            _mapApi.SetBounds(bound);
        }

        public ICollection<Country> GetListOfCountries()
        {
            return CountryModel.AllCountries;
        }

        /// <summary>
        /// The parameter hides the field of the same name, so a search never changes the country
        /// shown on the map.
        /// </summary>
        public void PostalCodeSearch(Country _country, string text)
        {
            DomainEvents.Raise(new Notice { Message = "" });

            // Markers are cleared before the online check, so the map is emptied even when
            // offline.
            _mapApi.RemoveAllMarker();

            if (AreWeOnline())
            {
                if (text.Length > 1)
                {
                    var worker = new BackgroundWorker();
                    // The worker's own result is not used; SearchLocation writes the field that
                    // SearchSuccess reads afterwards.
                    worker.DoWork += (s, e) => SearchLocation(_country, text);
                    worker.RunWorkerCompleted += SearchSuccess;
                    worker.RunWorkerAsync();
                }
                else
                {
                    _view.HideBusyImage();
                }
            }
            else
            {
                _view.HideBusyImage();
            }
        }

        private void SearchSuccess(object sender, RunWorkerCompletedEventArgs e)
        {
            // The found point gets a fresh Guid here so SelectedLocation can match the id that
            // comes back from the view. A failed search shows as not found.
            if (e.Error == null && _postalCodeSearchResult != null)
            {
                _postalCodeSearchResult.ID = Guid.NewGuid();
                // Replaces the earlier results, so SelectedLocation can then match only this one
                // point.
                _foundLocations = new List<ILocation>(){_postalCodeSearchResult};

                _mapApi.RemoveAllMarker().BlockUpdate().
                        SetMarkerFor(_foundLocations).UnBlockUpdate();

                _view.SetPostalCodeSearchResult(_foundLocations);
            }
            else
            {
                DomainEvents.Raise(new Notice { Message = Resources.RS_ZipNotFound });
            }
            _view.HideBusyImage();
        }

        private void SearchLocation(Country _country, string text)
        {
            _mapApi.RemoveAllMarker();
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = "SearchLocation";
            }
            var postalCodeSearch = new PostalCodeSearch();
            _postalCodeSearchResult = postalCodeSearch.SearchLocationFor(_country.wmo2,text);
        }

        public void CitySearch(Country country, string text)
        {
            DomainEvents.Raise(new Notice { Message = "" });
            
            _mapApi.RemoveAllMarker();

            if (AreWeOnline())
            {
                if (text.Length > 1)
                {
                    var worker = new BackgroundWorker();
                    worker.DoWork += (s, e) => SearchCity(country, text);
                    worker.RunWorkerCompleted += CitysearchSuccess;
                    worker.RunWorkerAsync();
                }
                else
                {
                    _view.HideBusyImage();
                }
            }
            else
            {
                _view.HideBusyImage();
            }
        }

        private void CitysearchSuccess(object sender, RunWorkerCompletedEventArgs e)
        {
            // Success needs a non-empty list; a failed or empty search raises the nothing-found
            // notice instead of setting markers.
            if (e.Error == null && _foundLocations != null && _foundLocations.Count > 0)
            {
                _mapApi.RemoveAllMarker().
                    SetMarkerFor(_foundLocations).
                    CenterMap();
                _view.SearchSuccess();
            }
            else
            {
                DomainEvents.Raise(new Notice { Message = Resources.RS_NothingFound });
            }
            _view.HideBusyImage();
        }

        private void SearchCity(Country country, string text)
        {
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = "SearchCity";
            }
            var citySearcher = new CitySearcher();
            // Replaces the earlier results, and SelectedLocation matches against them later.
            _foundLocations = citySearcher.SearchLocationFor(country.wmo2,text);
        }

        /// <summary>
        /// Needs a finished search, because the loop throws while _foundLocations is still null;
        /// each match selects its country and sends the location to the view.
        /// </summary>
        public void SelectedLocation(string id)
        {
            foreach (var location in  _foundLocations)
            {
                if (location.ID.Equals(new Guid("{" + id + "}")))
                {
                    SetSelectedCountry(CountryModel.Iso2ToIso3(location.Country));
                    _view.SetLocation(location);
                }
            }
        }

        /// <summary>
        /// Builds a Country that carries only its two codes, which is enough for the bounds lookup.
        /// </summary>
        private void SetSelectedCountry(string country)
        {
            var c = new Country();
            c.wmo3 = country;
            c.wmo2 = CountryModel.Iso3ToIso2(c.wmo3);
            _country = c;
        }

        /// <summary>
        /// A null country is ignored; otherwise it becomes _country and the map moves to its
        /// bounds.
        /// </summary>
        public void CountrySelected(Country country)
        {
            if(country == null) return;
            _country = country;
            var bound = CountryModel.GetBounding(_country.wmo2);
            _mapApi.SetBounds(bound);
        }

        /// <summary>
        /// newloc is the JSON of a point clicked on the map; the service answers with plain text
        /// whose first two characters are taken as the country code.
        /// </summary>
        public void NewMapLocation(string newloc)
        {
            var location = JsonConvert.DeserializeObject<Location>(newloc);
            var proxifiedWebClient = new ProxyfiedWebClient();
            string uri = string.Format(CultureInfo.InvariantCulture, "http://ws.geonames.net/countryCode?" + "lat={0}&lng={1}&username=GEONAMES_USERNAME", location.Lat, location.Lon);
            try
            {
                var iso2 = proxifiedWebClient.DownloadString(uri);
                location.Country = CountryModel.Iso2ToIso3(iso2.Substring(0,2));
            }
            catch (Exception)
            {
                // Any failure, including an answer shorter than two characters, marks the country
                // as "---".
                location.Country = "---";
            }
            // Gets a fresh Guid so the view can refer to the point by its id.
            location.ID = Guid.NewGuid();
            _view.SetLocation(location);
            _view.SetSelectedCountry(location.Country);
        }

        public void SetToContryHolder()
        {
            // Takes the model's selected country, which may be null.
            _country = CountryModel.SelectedCountryHolder;
        }

        public void SetTextInPopup(string text)
        {
            _mapApi.SetTextInPopup(text);
        }
    }
}
