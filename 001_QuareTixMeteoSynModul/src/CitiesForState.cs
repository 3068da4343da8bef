using System.Collections.Generic;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Cities in the given state, compared case-insensitively; if none match, the full list is used
    /// instead of an empty one.
    /// </summary>
    public class CitiesForState : List<ILocation>
    {
        public CitiesForState(List<ILocation> cities, string state)
        {
            string _state = state.ToUpper();
            foreach (ILocation _location in cities)
            {
                if (_location.State != null)
                {
                    if (_location.State.ToUpper().Equals(_state))
                    {
                        this.Add(_location);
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
