/*
 * One location with twelve monthly slots each for G, T, F and H, every slot starting at -999 as a
 * no-value marker until a converter fills it. IrradiationUnit defaults to daily Wh/m2. The
 * properties hand out the arrays themselves, so callers fill them in place.
 */
namespace QuareTix.MeteoSynModul
{
    public class LocationWithMonthlyValues
    {
        public Location location;
        public double[] G
        {
            get { return _g; }
            set { _g = value; }
        }

        public double[] T
        {
            get { return _t; }
            set { _t = value; }
        }

        public double[] F
        {
            get { return _f; }
            set { _f = value; }
        }

        public double[] H
        {
            get { return _h; }
            set { _h = value; }
        }

        public IrradiationUnit IrradiationUnit;

        public LocationWithMonthlyValues()
        {
            location = new Location();
            // Index 0 is January; months no converter writes stay at -999.
            _g = new[] { -999.0, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999 };
            _t = new[] { -999.0, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999 };
            _f = new[] { -999.0, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999 };
            _h = new[] { -999.0, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999 };
            IrradiationUnit = IrradiationUnit.Whd_m2;
        }

        private double[] _g;
        private double[] _t;
        private double[] _f;
        private double[] _h;
    }
}
