/*
 * Keeps the locations lying strictly inside the rectangle between the border's south-west and
 * north-east corners, in input order.
 */
using System.Collections.Generic;

namespace QuareTix.MeteoSynModul
{
    public class CitiesInBorder : List<ILocation>
    {
        private Border _border;
        private List<ILocation> _temp = new List<ILocation>();

        public CitiesInBorder(List<ILocation> cities, Border border)
        {
            _border = border;
         
           _temp = new List<ILocation>();
            foreach (ILocation next in cities)
            {
                this.AddToTempIfNear(next);
           }
            this.AddRange(_temp);
        }


        private void AddToTempIfNear(ILocation next)
        {
            // Edges are excluded: with sw lat 47 and ne lat 55, a location at lat 55 fails. The
            // longitude range is a plain interval, so sw.lon must be below ne.lon.
            if (next.Lat < _border.ne.lat && next.Lat > _border.sw.lat && 
                next.Lon > _border.sw.lon && next.Lon < _border.ne.lon)
            {
                _temp.Add(next);
            } 
        }
    }
}
