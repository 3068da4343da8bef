/*
 * Filters locations to those whose State equals the given state, compared after ToUpper on both
 * sides; locations with a null State are skipped, and when none match, all input locations are
 * kept instead.
 */
using System.Collections.Generic;

namespace QuareTix.MeteoSynModul
{
    public class CitiesForState : List<ILocation>
    {
        public CitiesForState(List<ILocation> cities, string state)
        {
            string upperState = state.ToUpper();
            foreach (ILocation location in cities)
            {
                if (location.State != null)
                {
                    if (location.State.ToUpper().Equals(upperState))
                    {
                        this.Add(location);
                    }
                }
            }
            if (this.Count == 0)
            {
                this.AddRange(cities);
            }
        }
    }
}
