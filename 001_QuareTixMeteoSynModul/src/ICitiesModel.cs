/*
 * Contract for a country's locations and states that also holds the selected location, a flag
 * saying whether it changed, lookup of one city, and a reload through Refresh.
 */
using System.Collections.Generic;

namespace QuareTix.MeteoSynModul
{
    public interface ICitiesModel
    {
        List<ILocation> Cities { get; set; }
        List<string> States { get; set; }
        ILocation SelectedLocationHolder { get; set; }
        bool SelectedLocationsIsChanged { get; set; }
        List<ILocation> GetCitiesFor(string country, string path);
        List<ILocation> GetCitiesFor(string country);
        void SetSelectedLocationHolder(string selectedLocation);
        void Refresh();
        ILocation GetCity(string country, string city);
    }
}
