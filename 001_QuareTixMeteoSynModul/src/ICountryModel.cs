/*
 * Contract for country data: countries with weather files and all countries, the selected country
 * and location, conversion between iso2 and iso3 codes, and bounding boxes by iso2 code or for the
 * selected country.
 */
using System.Collections.Generic;

namespace QuareTix.MeteoSynModul
{
    public interface ICountryModel
    {
        List<Country> CountriesWithWeatherFiles { get; set; }
        List<Country> AllCountries { get; set; }
        Country SelectedCountryHolder { get; set; }

        Location SelectedLocationHolder { get; set; }
        bool SelectedLocationChanged { get; }
        Bounding GetBounding(string iso2);
        string Iso2ToIso3(string iso2);
        string Iso3ToIso2(string iso3);
        void SetSelectedCountryHolder(string selectedCountry);
        Bounding GetBoundingForSelectedCountry();
    }
}
