/*
 * Base presenter that links a country model, a cities model and the API. Choosing a country by
 * three-letter code selects it and loads its cities. Filtering first narrows cities by state, then
 * by search text. The view hooks are empty virtual methods for subclasses to fill.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using log4net;

namespace QuareTix.MeteoSynModul
{
    public class LocationPresenterBase
    {
        public readonly ICountryModel CountryModel;
        public ICitiesModel CityModel;
        public readonly IMeteoSynApi MeteoSynApi;

        public void SetSelectedCountry(Country selectedCountry)
        {
            CountryModel.SelectedCountryHolder = selectedCountry;
        }

        public LocationPresenterBase(ICountryModel countryModel, ICitiesModel citiesModel, IMeteoSynApi meteoSynApi)
        {
            CountryModel = countryModel;
            MeteoSynApi = meteoSynApi;
            CityModel = citiesModel;
        }

        /// <summary>
        /// Leaves all three models null, so the other members need a subclass to supply them first.
        /// </summary>
        public LocationPresenterBase()
        {
        }

        public virtual void CountrySelected(string selectedCountry)
        {
            CountryModel.SetSelectedCountryHolder(selectedCountry);

            if (CountryModel.SelectedCountryHolder != null)
            {
                // The cities are loaded only when the code matched a country; otherwise the
                // previous city list stays.
                CityModel.GetCitiesFor(CountryModel.SelectedCountryHolder.wmo3);
            }
        }

        public ICollection<Country> GetListOfCountries()
        {
            return CountryModel.AllCountries;
        }

        public void ShowInFolder(ILocation location)
        {
           FileHelper.OpenInExplorerAndSelect(location.FileName);
        }

        public List<ILocation> FilterCities(string search, string bundesland)
        {
            List<ILocation> cities = new List<ILocation>();
            try
            {
                // If filtering by state throws, all cities of the model are searched instead.
                cities = GetCitiesForState(bundesland);
            }
            catch(Exception)
            {
                cities = CityModel.Cities;
            }
            FilteredCities filteredCities = new FilteredCities(cities, search);
            // An empty result comes back as a plain new list, while matches come back as the
            // FilteredCities instance.
            if (filteredCities.Count == 0)
            {
                return new List<ILocation>();
            }
            return filteredCities;
        }

        public List<ILocation> GetCitiesForState(String state)
        {
            // An empty state, such as the blank first entry of the States list, means no state
            // filter.
            if (string.IsNullOrEmpty(state))
            {
                return CityModel.Cities;
            }
            var sub = new CitiesForState(CityModel.Cities, state);
            return sub;
        }

        public string GetDisplayMember()
        {
          // Maps "spa" to "esp", the same column CountryModel sorts by; other cultures get their
          // ISO code, e.g. "deu".
          if (Thread.CurrentThread.CurrentUICulture.ThreeLetterISOLanguageName == "spa") return "esp";
          return Thread.CurrentThread.CurrentUICulture.ThreeLetterISOLanguageName;
        }

        public virtual void HideView(object s, EventArgs e)
        {
        }

        public virtual void SetParent(TabPage parent)
        {
        }

        public virtual void ShowView()
        {
        }

        public virtual void SetSelectedCountryInView()
        {
        }

        public virtual void SetBoundingForSelectedCountry()
        {
        }

        public void RefreshCitiesModel()
        {
          CityModel.Refresh();
        }
    }
}
