/*
 * Keeps the locations of one country, read from a location repository in name order, along with
 * the distinct non-empty states among them and the currently selected location. The constructor
 * loads the country reported by the API and selects the location whose file name matches the API's
 * selected location, falling back to the one named "Berlin". GetCitiesFor caches by country and
 * queries only when the country changes, while Refresh always reloads the last country. Assigning
 * a selection raises a changed flag, which the constructor clears once its own initial selection
 * is made.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Resources;
using QuareTix.MeteoSynModul.Properties;
using log4net;
using Newtonsoft.Json;
using NHibernate.Criterion;
using Rhino.Commons;

namespace QuareTix.MeteoSynModul
{
    [DebuggerDisplay("{Cities[0].Country} {Cities[0].Name}")]
    public class CitiesModel : ICitiesModel
    {
        public static ILog log = LogManager.GetLogger(typeof(CitiesModel));
        private string _lastCountry;
        private readonly IRepository<Location> _repLocation;
        private ILocation _selectedLocationHolder;
        private List<ILocation> _cities;
        private bool _selectedLocationsIsChanged;
        private List<string> _states;

        public CitiesModel(IMeteoSynApi meteoSynApi,IRepository<Location> repLocation)
        {
            _repLocation = repLocation;
            States = new List<string>();
            // Failures are caught inside GetCitiesFor, so a failed first load leaves Cities null,
            // which is why the selection below is guarded.
            GetCitiesFor(meteoSynApi.GetSelectedCountry());
            var filename = meteoSynApi.GetSelectedLocation();
            if (Cities != null)
                SelectedLocationHolder =
                    Cities.Find(
                        l => l.FileName == filename) ??
                    Cities.Find(l => l.Name == "Berlin");
             // The setter marks any non-null selection as a change, so this reset keeps the
             // constructor's own selection from counting as one.
             SelectedLocationsIsChanged = false;

        }
        public List<ILocation> Cities
        {
            get { return _cities; }
            set { _cities = value; }
        }

        public bool SelectedLocationsIsChanged
        {
            get { return _selectedLocationsIsChanged; }
            set { _selectedLocationsIsChanged = value; }
        }

        public List<string> States
        {
            get { return _states; }
            set { _states = value; }
        }

        public ILocation SelectedLocationHolder
        {
            get { return _selectedLocationHolder; }
            set
            {
                _selectedLocationHolder = value;

                // Only null clears the flag; reassigning the same non-null location still sets it
                // to true.
                if (value == null)
                {
                    SelectedLocationsIsChanged = false;
                }
                else
                {
                    SelectedLocationsIsChanged = true;
                }
            }
        }

        /// <summary>
        /// An empty or null country defaults to "DEU". The database is queried only when the
        /// country differs from the last one, so repeated calls return the cached list. On failure
        /// an empty list is returned, Cities keeps its previous value and the next call tries again.
        /// </summary>
        public List<ILocation> GetCitiesFor(string country, string path)
        {
            if (string.IsNullOrEmpty(country))
            {
                country = "DEU";
            }
            try
            {
                // Example: GetCitiesFor("") and then GetCitiesFor("DEU") query once, because the
                // empty country becomes "DEU" and matches _lastCountry on the second call.
                if (country != _lastCountry)
                {
                    GetAll(country);
                    _lastCountry = country;
                }
                return Cities;
            }
            catch (Exception ex)
            {
                log.Debug(ex);
                return new List<ILocation>();
            }
        }

        public void Refresh()
        {
            GetAll(_lastCountry);
        }
        /// <summary>
        /// Rebuilds both Cities and States from scratch on each call, inside its own unit of work.
        /// </summary>
        private void GetAll(string country)
        {
            ICollection<Location> locations;
            using (UnitOfWork.Start())
            {
                locations = _repLocation.FindAll(Order.Asc("Name"), Restrictions.Eq("Country", country));
            }
            var list = new List<ILocation>();
            States = new List<string>();
            foreach (var location in locations)
            {
                list.Add(location);
                // Locations without a state stay in Cities but add nothing to States; states keep
                // their first-seen order, which follows the name order of the locations.
                if (String.IsNullOrEmpty(location.State))
                {
                    continue;
                }
                if (!States.Contains(location.State))
                {
                    States.Add(location.State);
                }
            }
            Cities = list;
            if (States.Count > 0 && States[0] == null) States.RemoveAt(0);
            // Prepends an empty entry when any state exists, e.g. ["A", "B"] becomes ["", "A",
            // "B"]; GetCitiesForState treats an empty state as no filter.
            if (States.Count > 0 && States[0] != "")
            {
                States.Insert(0, "");
            }
        }
        public List<ILocation> GetCitiesFor(String country)
        {
            return GetCitiesFor(country, "");
        }

        public void SetSelectedLocationHolder(string selectedLocation)
        {
            if (Cities != null)
            {
                // Find yields null when no file name matches, and the flag is still forced to true
                // afterwards, overriding the setter's false.
                SelectedLocationHolder = Cities.Find(l => l.FileName == selectedLocation);
                SelectedLocationsIsChanged = true;
            }
          
        }

        public ILocation GetCity(string country, string city)
        {
            // Compares names case-insensitively and returns the first match, or null when none
            // matches.
            return Cities.Find(l => l.Name.ToLower() == city.ToLower()); 
        }
    }
}
