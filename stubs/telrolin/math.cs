// Stand-in for the weather generator's engine (not in the files): humidity from dew point.
using System;

namespace telrolin
{
    public static class math
    {
        /// <summary>Relative humidity in percent from dew point and air temperature (Magnus formula).</summary>
        public static float rhcalc(float td, float ta)
        {
            return (float)(100 * Saturation(td) / Saturation(ta));
        }

        private static double Saturation(double t)
        {
            return 6.112 * Math.Exp(17.62 * t / (243.12 + t));
        }
    }
}
