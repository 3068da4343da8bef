// Stand-in for the weather generator's engine (not in the files): calendar and sun position with
// textbook formulas, for a 365-day year.
using System;

namespace telrolin
{
    public static class Sonne
    {
        private static readonly int[] Days = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        public static int DaysPerMonth(int month)
        {
            return Days[month];
        }

        /// <summary>Solar declination in radians on day of year 0..364 (Cooper).</summary>
        internal static double Declination(int dayOfYear)
        {
            return 23.45 * Math.PI / 180 * Math.Sin(2 * Math.PI * (284 + dayOfYear + 1) / 365.0);
        }

        /// <summary>
        /// Sine of the sun's height at a clock time (hours, local standard time of IZzoneProv),
        /// or 0 when the sun is below the horizon.
        /// </summary>
        internal static double SinHeight(int dayOfYear, double clockHour)
        {
            double solarHour = clockHour + globaldefinitions.longitude / 15.0 - globaldefinitions.IZzoneProv;
            double hourAngle = 15 * (solarHour - 12) * Math.PI / 180;
            double lat = globaldefinitions.latitude * Math.PI / 180;
            double decl = Declination(dayOfYear);
            double sinHeight = Math.Sin(lat) * Math.Sin(decl) + Math.Cos(lat) * Math.Cos(decl) * Math.Cos(hourAngle);
            return Math.Max(0, sinHeight);
        }
    }
}
