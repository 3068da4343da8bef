/*
 * Collects locations near a given one by widening a square window. Starting at 0.5 degrees, each
 * pass adds 0.1 and rescans all cities, stopping at eight or more matches or at 5 degrees. The
 * result keeps the last pass, can exceed eight, and includes the city itself if it is in the list.
 */
using System.Collections.Generic;
using System;

namespace QuareTix.MeteoSynModul
{
    public class NearestCities : List<ILocation>
    {
        ICollection<ILocation> temp = new List<ILocation>();

        public NearestCities (List<ILocation> AllCities, ILocation city)
        {
            for (double distance = 0.5; temp.Count < 8 && distance < 5; distance += 0.1)
            {
                temp = new List<ILocation>();
                foreach(ILocation next in AllCities)
                {
                    AddToTempIfNear(next, city, distance);
                }
            }

            AddRange(temp);
        }


        private void AddToTempIfNear(ILocation next, ILocation city, double distance)
        {
            if (Math.Abs(next.Lat - city.Lat) < distance && Math.Abs(next.Lon - city.Lon) < distance)
            {
                temp.Add(next);
            }
        }
    }
}
