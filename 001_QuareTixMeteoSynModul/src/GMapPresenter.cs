/*
 * Drives a map view of the locations that have weather files, filling it with countries, the
 * selected country's cities and states, its bounds and the selected location, all taken from the
 * country and city models held by the base class. A country change arrives either through
 * CountrySelected or as a CountryIsUpdated domain event, and both end with the view refreshed from
 * the models. Postal-code searches run on a BackgroundWorker, and the found point is broadcast
 * over the message bus on the UI thread together with its nearest cities. Choosing a location
 * raises LocationIsSelected and records it in the city model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Rhino.Commons;


namespace QuareTix.MeteoSynModul
{
    public class GMapPresenter : LocationPresenterBase, IPresenter
    {
        private readonly GMapView _view;

        public GMapPresenter(GMapView view, IMapApi mapApi, ICountryModel countryModel,
            ICitiesModel citiesModel, IMeteoSynApi meteoSynApi)
            : base(countryModel, citiesModel, meteoSynApi)
        {

            _view = view;

            // Attached before any data is pushed, so the view can call back into this presenter
            // from its setters.
            _view.AttachPresenter(this);
                       
            _view.SetCountries(countryModel.CountriesWithWeatherFiles);
            // InterpolationPresenter raises CountryIsUpdated after it creates a new file, so this
            // reloads the cities for that file's country.
            DomainEvents.Register<CountryIsUpdated>(
                (s) => SetCitiesInViewForSelectedCountry(s.CountryCode));

        }

        private void SetSelectedLocationInView()
        {
            if (CityModel.SelectedLocationHolder != null)
            {
                _view.SetSelectedLocation(CityModel.SelectedLocationHolder);
            }
        }

        public override void HideView(object s, EventArgs e)
        {
            _view.Hide();
        }

        public override void SetParent(TabPage parent)
        {
            _view.Parent = parent;
        }

        public override void ShowView()
        {
            // Resolved and checked on every show, so the online and offline state follows the map
            // server each time the view opens.
            var webHelper = MeteoIoC.Resolve<WebHelper>();

            if (!webHelper.MapServerIsReachable())
            {
                _view.SetOffLine();
            }
            else
            {
                _view.SetOnline();
            }

            _view.Show();

            // With no selected country, the view opens without its cities, country or bounds being
            // refreshed.
            if (CountryModel.SelectedCountryHolder == null) return;
            SetCitiesInViewForSelectedCountry(CountryModel.SelectedCountryHolder.wmo3);
            SetSelectedCountryInView();
        }

        private void SetCitiesInViewForSelectedCountry(string iso3)
        {
            // The count check only guards this first call, because SetSelectedCountryInView below
            // passes the list again, empty or not, whenever a country is selected.
            CityModel.GetCitiesFor(iso3);

            if (CityModel.Cities.Count > 0)
            {
				_view.SetCities(CityModel.Cities);
            }
            SetSelectedCountryInView();
            SetSelectedLocationInView();
            SetBoundingForSelectedCountry();
        }

        public override void CountrySelected(string selectedCountry)
        {
            base.CountrySelected(selectedCountry);
            SetSelectedCountryInView();
        }

        /// <summary>
        /// Does nothing while no country is selected; otherwise it pushes the country, its cities,
        /// its states and its bounds.
        /// </summary>
        public override void SetSelectedCountryInView()
        {
            if (CountryModel.SelectedCountryHolder != null)
            {
                _view.SetSelectedCountry(CountryModel.SelectedCountryHolder);
				_view.SetCities(CityModel.Cities);
				_view.SetStates(CityModel.States);
                SetBoundingForSelectedCountry();
            }
        }

        public override void SetBoundingForSelectedCountry()
        {
            if (CountryModel.SelectedCountryHolder == null) return;
            
            var boundingOfSelectedCountry = CountryModel.GetBoundingForSelectedCountry();
 
            _view.SetBounds(boundingOfSelectedCountry);
        }

        public List<ILocation> GetCitiesInBorder(Border border)
        {
            return new CitiesInBorder(CityModel.Cities, border);
        }

        public void InitMap(ILocation city)
        {
        }

        public void MarkCity(ILocation city)
        {
            _view.MarkLocation(city);
        }

		public List<ILocation> MarkNearestCities(Location city)
        {
            // The nearest cities are computed from the model's current city list, so they depend
            // on which country was loaded last.
            var closestCities = new NearestCities(CityModel.Cities, city);
            SetMarkersFromList(closestCities);
            return closestCities;
        }

        public void PostalCodeSearch(Country country, string text)
        {
            // Clears any earlier notice before the new search starts.
            DomainEvents.Raise(new Notice { Message = "" });

            // Searching needs at least two characters; shorter text only hides the busy image, and
            // null text throws.
            if (text.Length > 1)
            {
                var worker = new BackgroundWorker();
                // SearchLocation runs on a worker thread and hands its result over as the worker's
                // own result, so a later search cannot overwrite it.
                worker.DoWork += (s, e) => e.Result = SearchLocation(country, text);
                worker.RunWorkerCompleted += SearchSuccess;
                worker.RunWorkerAsync();
            }
            else
            {
                _view.HideBusyImage();
            }
        }

        /// <summary>
        /// RunWorkerCompleted runs on the thread that started the worker when that is the UI
        /// thread, so the view can be updated here.
        /// </summary>
        private void SearchSuccess(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed search shows as not found.
            ShowResults(e.Error == null ? (ILocation)e.Result : null);
            _view.SearchSuccess();
        }

        private ILocation SearchLocation(Country country, string text)
        {
            var postalCodeSearch = new PostalCodeSearch();
            // The search uses the country's two-letter code.
            return postalCodeSearch.SearchLocationFor(country.wmo2,text);
        }

        public void ShowResults(ILocation loc)
        {
            // Null stands for both a search with no match and a failed search.
            if (loc == null)
            {
                DomainEvents.Raise(new Notice { Message = Properties.Resources.RS_ZipNotFound });
                _view.HideBusyImage();
            }
            else
            {
                // The found point travels with its nearest cities over the message bus, and the
                // view then shows only those nearest cities instead of the whole country.
                var ml = new MapApiLocation(loc);
                var nearest = new NearestCities(CityModel.Cities, loc);
                ml.nearest = nearest;
                MessageBus<MapApiLocation>.Instance.SendMessage(null, ml);
                MessageBus<NotBusyMessage>.Instance.SendMessage(this, new NotBusyMessage());
                _view.SetCities(nearest);
            }
        }

        public void SetActualBorders(string jsBborder)
        {
        }

        public void MarkCitiesInMap(IList<ILocation> cities)
        {
        }

        public void SetMarkersFromList(IList<ILocation> nearestCities)
        {
        }

        /// <summary>
        /// The event is raised before the model is updated, so handlers that read
        /// SelectedLocationHolder still see the previous location.
        /// </summary>
        public void SetSelectedCity(Location location)
        {
            DomainEvents.Raise(new LocationIsSelected { Location = location });
            MarkCity(location);
            CityModel.SelectedLocationHolder = location;
        }

        /// <summary>
        /// The id arrives without braces and is wrapped for the Guid parser, which throws on
        /// malformed text; the loop does not stop at a match, and unlike SetSelectedCity no marker
        /// is set.
        /// </summary>
        public void GetCity(string id)
        {
            foreach (Location location in CityModel.Cities)
            {
                if (location.ID.Equals(new Guid("{" + id + "}")))
                {
                    DomainEvents.Raise(new LocationIsSelected { Location = location });
                    CityModel.SelectedLocationHolder = location;
                }
            }
        }

        /// <summary>
        /// Reloads the country list each time the view is entered.
        /// </summary>
        public void ViewIsEntered()
        {
            _view.SetCountries(CountryModel.CountriesWithWeatherFiles);
        }

        public void AllowInterpolation(bool withInterpolation)
        {
            _view.ShowInterpolationButton(withInterpolation);
        }
    }
}
