/*
 * Plain data holders: a point with three coordinate fields, and a box given by its south-west and
 * north-east points.
 */
namespace QuareTix.MeteoSynModul
{
    public class Border
    {
        public Geo sw { get; set; }
        public Geo ne { get; set; }
    }

    public class Geo
    {
        public double lat;
        public double lng;
        public double lon;
    }
}
