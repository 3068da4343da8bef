/*
 * Wraps a Location for display. Name, Country, State, the coordinates, Gm, Tm and FileName read
 * through to the wrapped object on each access, so later changes to it show up. PCode, DSource,
 * GStart and GEnd are the view model's own properties; they start as null or 0 and are not filled
 * from the location here.
 */
namespace QuareTix.MeteoSynModul
{
    public class LocationViewModel
    {
        private readonly Location inner;

        public LocationViewModel(Location outer)
        {
            inner = outer;
        }
        
        public string Name
        {
            get { return inner.Name; }
        }

        public string Country
        {
            get { return inner.Country; }
        }

        public string State
        {
            get { return inner.State; }
        }

        public double Lat
        {
            get { return inner.Lat; }
        }

        public double Lon
        {
            get { return inner.Lon; }
        }

        public string PCode { get; set; }

        public string DSource { get; set; }

        public int GStart { get; set; }

        public int GEnd { get; set; }

        public double Gm
        {
            get { return inner.Gm; }
        }

        public double Tm
        {
            get { return inner.Tm; }
        }

        public string FileName
        {
            get { return inner.FileName; }
        }
    }
}
