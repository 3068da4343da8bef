/*
 * Presenter of the map tab: it keeps the country and location selection in the shared CountryModel
 * and CityModel from LocationPresenterBase, mirrors that selection into MapView and sends map
 * commands through the chained IMapApi calls. A country change loads that country's cities first,
 * then pushes country, cities, states, selected location and map bounds into the view. A
 * CountryIsUpdated event raised elsewhere, such as after a weather file import, reloads the cities
 * for that country code. The postal-code search runs on a BackgroundWorker and hands its result
 * back to ShowResults on completion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Presenter for the map tab with the browser map: keeps the view in step with the selected
    /// country and location and drives the map page through IMapApi.
    /// </summary>
    public class MapPresenter : LocationPresenterBase, IPresenter
    {
        private readonly MapView _view;
        private readonly IMapApi _mapApi;

        public MapPresenter(MapView view, IMapApi mapApi, ICountryModel countryModel,
            ICitiesModel citiesModel, IMeteoSynApi meteoSynApi)
            : base(countryModel, citiesModel, meteoSynApi)
        {
            _view = view;
            _mapApi = mapApi;
            _view.AttachPresenter(this);
            _view.SetCountries(countryModel.CountriesWithWeatherFiles);
            // The handler is registered once for each presenter instance, so the view follows any
            // country whose weather files change while the module runs.
            DomainEvents.Register<CountryIsUpdated>(s => SetCitiesInViewForSelectedCountry(s.CountryCode));
        }

        public override void HideView(object s, EventArgs e)
        {
            _view.Hide();
        }

        public override void SetParent(TabPage parent)
        {
            _view.Parent = parent;
        }

        /// <summary>An unreachable map server hides the map and offers a new check.</summary>
        public override void ShowView()
        {
            // The reachability check runs on every ShowView, so the online or offline state
            // follows the server each time the tab is shown.
            if (MeteoIoC.Resolve<WebHelper>().MapServerIsReachable())
            {
                _view.SetOnline();
            }
            else
            {
                _view.SetOffLine();
            }
            _view.Show();
            // Without a selected country the view is shown with no cities and no map bounds.
            if (CountryModel.SelectedCountryHolder == null) return;
            SetCitiesInViewForSelectedCountry(CountryModel.SelectedCountryHolder.wmo3);
        }

        private void SetCitiesInViewForSelectedCountry(string iso3)
        {
            // The cities must be loaded into CityModel before SetSelectedCountryInView, because
            // that method reads CityModel.Cities and CityModel.States.
            CityModel.GetCitiesFor(iso3);
            SetSelectedCountryInView();
            SetSelectedLocationInView();
        }

        public override void CountrySelected(string selectedCountry)
        {
            // The base class updates the selection first, so the view reads the new country.
            base.CountrySelected(selectedCountry);
            SetSelectedCountryInView();
        }

        public override void SetSelectedCountryInView()
        {
            if (CountryModel.SelectedCountryHolder == null) return;
            _view.SetSelectedCountry(CountryModel.SelectedCountryHolder);
            _view.SetCities(CityModel.Cities);
            _view.SetStates(CityModel.States);
            SetBoundingForSelectedCountry();
        }

        public void SetSelectedLocationInView()
        {
            if (CityModel.SelectedLocationHolder != null)
            {
                _view.SetSelectedLocation(CityModel.SelectedLocationHolder);
            }
        }

        public override void SetBoundingForSelectedCountry()
        {
            if (CountryModel.SelectedCountryHolder == null) return;
            _mapApi.SetBounds(CountryModel.GetBoundingForSelectedCountry());
        }

        /// <summary>Raises LocationIsSelected and marks the city on the map.</summary>
        public void SetSelectedCity(Location location)
        {
            DomainEvents.Raise(new LocationIsSelected { Location = location });
            CityModel.SelectedLocationHolder = location;
            // The order matters: markers are cleared, the city is set, the map is centred on it,
            // and only then is its marker added.
            _mapApi.RemoveAllMarker().SetCity(location).CenterMap().AddMarker();
        }

        /// <summary>Marks the cities nearest the given point and returns them.</summary>
        public List<ILocation> MarkNearestCities(Location city)
        {
            var nearest = new NearestCities(CityModel.Cities, city);
            _mapApi.RemoveAllMarker().SetMarkerFor(nearest);
            return nearest;
        }

        /// <summary>The page sends the id without braces; the matching city becomes the selection.</summary>
        public void GetCity(string id)
        {
            // The Guid constructor throws a FormatException when the id is not in a form it
            // accepts.
            var guid = new Guid("{" + id + "}");
            // Find gives null when no city has that id, so an unknown id leaves the selection
            // unchanged.
            Location location = (Location)CityModel.Cities.Find(l => l.ID == guid);
            if (location != null)
            {
                DomainEvents.Raise(new LocationIsSelected { Location = location });
                CityModel.SelectedLocationHolder = location;
            }
        }

        public void SetActualBorders(string jsBborder)
        {
        }

        /// <summary>Searches at least two characters in the background; the result and its nearest cities are marked.</summary>
        public void PostalCodeSearch(Country country, string text)
        {
            // An empty notice clears any message left by an earlier search.
            DomainEvents.Raise(new Notice { Message = "" });
            if (text.Length < 2)
            {
                _view.HideBusyImage();
                return;
            }
            var worker = new BackgroundWorker();
            // The search runs on the worker thread, using the country's two-letter code.
            worker.DoWork += (s, e) => e.Result = new PostalCodeSearch().SearchLocationFor(country.wmo2, text);
            worker.RunWorkerCompleted += (s, e) =>
            {
                // The error is checked before e.Result is read, because reading Result throws when
                // DoWork failed; a failed search takes the same not-found path as a null result.
                ShowResults(e.Error == null ? (ILocation)e.Result : null);
                // This is called on every completion, including when nothing was found.
                _view.SearchSuccess();
            };
            worker.RunWorkerAsync();
        }

        public void ShowResults(ILocation loc)
        {
            if (loc == null)
            {
                DomainEvents.Raise(new Notice { Message = Properties.Resources.RS_ZipNotFound });
                return;
            }
            var nearest = new NearestCities(CityModel.Cities, loc);
            MessageBus<MapApiLocation>.Instance.SendMessage(this, new MapApiLocation(loc) { nearest = nearest });
            // The view's city list is replaced by the cities nearest the found location.
            _view.SetCities(nearest);
        }

        public void ViewIsEntered()
        {
            // Countries are read again on each entry, so files imported in the meantime show up.
            _view.SetCountries(CountryModel.CountriesWithWeatherFiles);
            _view.SetSelectedCountry(CountryModel.SelectedCountryHolder);
        }

        public void AllowInterpolation(bool withInterpolation)
        {
            _view.ShowInterpolationButton(withInterpolation);
        }
    }
}
