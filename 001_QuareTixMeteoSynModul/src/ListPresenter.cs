/*
 * Drives a list view of weather-file locations. It fills the view with countries, loads the
 * selected country's cities, states and selected location from the city model, and turns view
 * actions into model calls and domain events. The constructor registers for CountryIsUpdated so
 * that later country updates reload the view. Most refresh paths read
 * CountryModel.SelectedCountryHolder, so they need a selected country.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul
{
    public class ListPresenter : LocationPresenterBase, IPresenter
    {
        private readonly ListView _view;

        public ListPresenter(ListView view, ICountryModel countryModel, ICitiesModel citiesModel, IMeteoSynApi meteoSynApi)
            : base(countryModel, citiesModel, meteoSynApi)
        {
            _view = view;
            _view.AttachPresenter(this);
            _view.SetCountries(CountryModel.CountriesWithWeatherFiles);
            DomainEvents.Register<CountryIsUpdated>(s => SetCitiesInViewForSelectedCountry(s.CountryCode));
            // Without a stored country nothing more is loaded, since the steps below read the
            // selected country.
            if (countryModel.SelectedCountryHolder == null) return;
            CountrySelected(countryModel.SelectedCountryHolder.wmo3);
            SetSelectedLocation();
        }

        public void HideView(Object s, EventArgs e)
        {
            _view.Hide();
        }

        public void SetParent(TabPage parent)
        {
            _view.Parent = parent;
        }

        public void ShowView()
        {
            _view.Show();
            if (CountryModel.SelectedCountryHolder == null) return;
            RefreshSelectedCountryInView();
        }

        /// <summary>
        /// Loading the cities must come before SetCities and SetStates, which read the freshly
        /// loaded lists of the city model.
        /// </summary>
        public void RefreshSelectedCountryInView()
        {
            _view.SetSelectedCountry(CountryModel.SelectedCountryHolder);
            CityModel.GetCitiesFor(CountryModel.SelectedCountryHolder.wmo3);
            _view.SetCities(CityModel.Cities);
            _view.SetStates(CityModel.States);
            _view.SetSelectedLocation(CityModel.SelectedLocationHolder);
        }

        private void SetSelectedLocation()
        {
            // Picks the first city of the selected country; with no match the view's selection is
            // left as it was.
            var lastloc = CityModel.Cities.Find(l => l.Country == CountryModel.SelectedCountryHolder.wmo3);
            if(lastloc!=null)
            {
            	_view.SetSelectedLocation(lastloc);
            }
        }
        public void CountrySelected(Country selectedCountry)
        {
            CountryModel.SelectedCountryHolder = selectedCountry;
            SetCitiesInViewForSelectedCountry(CountryModel.SelectedCountryHolder.wmo3);
        }

        /// <summary>
        /// RefreshSelectedCountryInView loads again for the selected country, so the view ends with
        /// that country's cities even when iso3 names another.
        /// </summary>
        private void SetCitiesInViewForSelectedCountry(String iso3)
        {
            CityModel.GetCitiesFor(iso3);
            RefreshSelectedCountryInView();
        }

        public void PropagadeSelectedCity(Location location)
        {
            DomainEvents.Raise(new LocationIsSelected { Location = location});

        }

        public void ViewIsEntered()
        {
            _view.SetCountries(CountryModel.CountriesWithWeatherFiles);
            _view.SetSelectedCountry(CountryModel.SelectedCountryHolder);
        }

        public void AllowInterpolation(bool withInterpolation)
        {
            _view.ShowInterpolationButton(withInterpolation);
        }

        /// <summary>
        /// The model is refreshed before the event with a null location is raised, so listeners
        /// clear their selection.
        /// </summary>
        public void Delete(Location loc)
        {
            var wbv = MeteoIoC.Resolve<WbvLocationModel>();
            wbv.DeleteLocation(loc);
            CityModel.Refresh();
            DomainEvents.Raise(new LocationIsSelected() { Location = null });
        }

        public bool LocationFileExists(Location loc)
        {
            return File.Exists(loc.FileName);
        }
    }
}
