/*
 * Builds a list of the cities whose postal code starts with the search text or whose name contains
 * it, both compared in upper case. The input order is kept, and each location is added at most
 * once because a postal-code match skips the name test. An empty search matches every city.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareTix.MeteoSynModul
{
    public class FilteredCities : List<ILocation>
    {
        public FilteredCities(List<ILocation> cities, string search)
        {

            string searchStrUpper = search.ToUpper();

            foreach (ILocation location in cities)
            {
                if (location.PCode != null && location.PCode.ToUpper().StartsWith(searchStrUpper))
                {
                    Add(location);
                    continue;
                }
                if (location.Name.ToUpper().Contains(searchStrUpper))
                {
                    Add(location);
                    continue;
                }
            }
        }
    }
}
