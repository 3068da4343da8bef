// Stand-in for the weather generator's engine (not in the files): minute irradiance spread over
// each hour by the sun's height, not the real stochastic minute model.
namespace telrolin
{
    public static class mngen
    {
        /// <summary>Fills ghmi for days 0..364 from Gh; each hour's mean stays that hour's value.</summary>
        public static void ktmin_gen2()
        {
            for (int day = 0; day < 365; day++)
            {
                for (int hour = 0; hour < 24; hour++)
                {
                    double sunSum = 0;
                    for (int minute = 0; minute < 60; minute++)
                    {
                        sunSum += Sonne.SinHeight(day, hour + (minute + 0.5) / 60);
                    }
                    for (int minute = 0; minute < 60; minute++)
                    {
                        double share = sunSum > 0 ? Sonne.SinHeight(day, hour + (minute + 0.5) / 60) * 60 / sunSum : 1;
                        globaldefinitions.ghmi[day, hour * 60 + minute] = (float)(globaldefinitions.Gh[day, hour] * share);
                    }
                }
            }
        }
    }
}
