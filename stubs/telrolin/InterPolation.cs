// Stand-in for the weather generator's engine (not in the files): monthly means for a place from
// its coordinates with plain textbook formulas instead of the real interpolation between stations.
using System;

namespace telrolin
{
    public static class InterPolation
    {
        private const double SolarConstant = 1367;
        private const double Clearness = 0.5;
        private const float Wind = 3f;
        private const float DewPointSpread = 5f;

        /// <summary>Time zone in whole hours east of UTC from the longitude, 15 degrees an hour.</summary>
        public static void calc_timezone()
        {
            globaldefinitions.IZZone = (float)Math.Round(globaldefinitions.longitude / 15.0);
        }

        /// <summary>Fills every monthly row that was not imported; imported rows stay.</summary>
        public static void set_location_params()
        {
            bool coordinatesOnly = globaldefinitions.STyp == 5;
            double lat = globaldefinitions.latitude * Math.PI / 180;
            double absLat = Math.Abs(globaldefinitions.latitude);
            double annualT = 28 - 0.35 * absLat - 0.0065 * globaldefinitions.altitude;
            double seasonSign = globaldefinitions.latitude >= 0 ? 1 : -1;
            for (int month = 0; month < 12; month++)
            {
                int midDay = globaldefinitions.tnr[month + 1, 0] + 14;
                if (coordinatesOnly || !globaldefinitions.imp_gh)
                {
                    double decl = Sonne.Declination(midDay);
                    double cosSunset = Math.Max(-1, Math.Min(1, -Math.Tan(lat) * Math.Tan(decl)));
                    double sunset = Math.Acos(cosSunset);
                    double eccentricity = 1 + 0.033 * Math.Cos(2 * Math.PI * (midDay + 1) / 365.0);
                    double dailyH0 = 24 / Math.PI * SolarConstant * eccentricity
                        * (Math.Cos(lat) * Math.Cos(decl) * Math.Sin(sunset) + sunset * Math.Sin(lat) * Math.Sin(decl));
                    globaldefinitions.ghi[month] = (float)(Clearness * dailyH0 / 24);
                }
                if (coordinatesOnly || !globaldefinitions.imp_ta)
                {
                    double season = Math.Cos(2 * Math.PI * (midDay - 15) / 365.0);
                    globaldefinitions.tti[month] = (float)(annualT - seasonSign * 0.18 * absLat * season);
                }
                if (coordinatesOnly || !globaldefinitions.imp_ff)
                {
                    globaldefinitions.ffi[month] = Wind;
                }
                if (coordinatesOnly || !globaldefinitions.imp_td)
                {
                    globaldefinitions.tdi[month] = globaldefinitions.tti[month] - DewPointSpread;
                }
            }
            foreach (float[] monthly in new[] { globaldefinitions.ghi, globaldefinitions.tti, globaldefinitions.ffi, globaldefinitions.tdi })
            {
                float sum = 0;
                for (int month = 0; month < 12; month++)
                {
                    sum += monthly[month];
                }
                monthly[12] = sum / 12;
            }
        }
    }
}
