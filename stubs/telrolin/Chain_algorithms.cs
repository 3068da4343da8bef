// Stand-in for the weather generator's engine (not in the files): hourly series from the monthly
// means with the sun's height and a plain daily temperature swing, not the real stochastic model.
using System;

namespace telrolin
{
    public static class Chain_algorithms
    {
        private const double DailySwing = 4;
        private const int WarmestHour = 14;

        /// <summary>
        /// Fills Gh, ta, ff, tatp and rh for days 0..364, and the spare day 365 with day 0 (the year
        /// wraps). Throws with code 1 (interpolation not possible) for coordinates off the globe,
        /// and 3 (hourly irradiance not possible) when a month has irradiance but no hour of sun to
        /// carry it; the series then hold -999, so no earlier call's hours are handed back.
        /// </summary>
        public static void Calculate()
        {
            foreach (float[,] series in Series())
            {
                for (int day = 0; day < 366; day++)
                {
                    for (int hour = 0; hour < 24; hour++)
                    {
                        series[day, hour] = -999f;
                    }
                }
            }
            if (Math.Abs(globaldefinitions.latitude) > 90 || Math.Abs(globaldefinitions.longitude) > 180)
            {
                throw new Exception("1");
            }
            for (int month = 0; month < 12; month++)
            {
                int firstDay = globaldefinitions.tnr[month + 1, 0];
                int days = Sonne.DaysPerMonth(month);
                double sunSum = 0;
                for (int day = firstDay; day < firstDay + days; day++)
                {
                    for (int hour = 0; hour < 24; hour++)
                    {
                        sunSum += Sonne.SinHeight(day, hour + 0.5);
                    }
                }
                if (sunSum <= 0 && globaldefinitions.ghi[month] > 0)
                {
                    throw new Exception("3");
                }
                double scale = sunSum > 0 ? globaldefinitions.ghi[month] * days * 24 / sunSum : 0;
                for (int day = firstDay; day < firstDay + days; day++)
                {
                    for (int hour = 0; hour < 24; hour++)
                    {
                        globaldefinitions.Gh[day, hour] = (float)(scale * Sonne.SinHeight(day, hour + 0.5));
                        float temperature = (float)(globaldefinitions.tti[month] + DailySwing * Math.Cos(2 * Math.PI * (hour - WarmestHour) / 24));
                        globaldefinitions.ta[day, hour] = temperature;
                        globaldefinitions.ff[day, hour] = globaldefinitions.ffi[month];
                        globaldefinitions.tatp[day, hour] = Math.Min(globaldefinitions.tdi[month], temperature);
                        globaldefinitions.rh[day, hour] = math.rhcalc(globaldefinitions.tatp[day, hour], temperature);
                    }
                }
            }
            foreach (float[,] series in Series())
            {
                for (int hour = 0; hour < 24; hour++)
                {
                    series[365, hour] = series[0, hour];
                }
            }
        }

        private static float[][,] Series()
        {
            return new[] { globaldefinitions.Gh, globaldefinitions.ta, globaldefinitions.ff, globaldefinitions.tatp, globaldefinitions.rh };
        }
    }
}
