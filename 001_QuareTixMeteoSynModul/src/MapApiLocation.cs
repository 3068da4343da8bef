/*
 * Pairs one location with a list of nearby locations; nearest stays null until set.
 */
using System.Collections.Generic;

namespace QuareTix.MeteoSynModul
{
    public class MapApiLocation
    {
        public MapApiLocation(ILocation loc)
        {
            location = loc;
        }

        public IList<ILocation> nearest { get; set; }

        public ILocation location { get; set; }
    }
}
